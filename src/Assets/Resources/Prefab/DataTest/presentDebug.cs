using UnityEngine;

public class PresentDebug : MonoBehaviour {

    public GameObject presentPref;
    public GameObject eventPref;

	public void CreatePresent(){
				GameObject eventset = Instantiate(eventPref);
				eventset.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform);
				eventset.GetComponent<EventManager>().BirthDayEvent();
				eventset.transform.localScale = new Vector2(1,1);
	}
}
