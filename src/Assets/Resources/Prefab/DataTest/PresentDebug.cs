/*
 * Debug helper that spawns the event popup under the main popup parent, gives it the first event
 * row of the current language sheet and starts the birthday event.
 */
using UnityEngine;

public class PresentDebug : MonoBehaviour {

    public GameObject presentPref;
    public GameObject eventPref;

	public void CreatePresent(){
				GameObject eventset = Instantiate(eventPref);
				eventset.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform);
				EventData eventData = GameObject.Find("GameManager").GetComponent<EventController>().eventData;
				int localType = GameObject.Find("GameData").GetComponent<LocalizeData>().localType;
				eventset.GetComponent<EventManager>().SetEventData(eventData.sheets[localType].list[0]);
				eventset.GetComponent<EventManager>().BirthDayEvent();
				// SetParent keeps the world transform, so local scale is set back to 1 after
				// parenting.
				eventset.transform.localScale = new Vector2(1,1);
	}
}
