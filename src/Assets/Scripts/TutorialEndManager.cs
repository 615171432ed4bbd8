/*
 * End-of-tutorial panel. Awake attaches it under Set_UI. Close re-enables TopButton, clears
 * tutoFlg_adv, saves, and destroys the panel.
 */
using UnityEngine;

public class TutorialEndManager : MonoBehaviour {

	private GameData gameData;

	void Awake(){
		this.transform.SetParent (GameObject.Find ("Set_UI").transform);
		this.transform.localPosition = Vector2.zero;
		this.transform.localScale = Vector2.one;

		gameData = GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData> ();
	}

	public void Close(){
		GameObject.Find ("BOTTOMUI").transform.Find ("TopButton").gameObject.GetComponent<UnityEngine.UI.Button>().enabled = true;
		gameData.saveData.tutoFlg_adv = false;
		gameData.Save ();
		Destroy (gameObject);
	}

}
