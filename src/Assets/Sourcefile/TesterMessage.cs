/*
 * A popup that attaches itself to ui_popup_place at unit scale. On OK it calls
 * GameData.EndGirlData(99), then loads NameMaking.
 */
using UnityEngine;

public class TesterMessage : MonoBehaviour {

	void Awake () {
		transform.SetParent( GameObject.Find("ui_popup_place").transform);
		transform.localScale = Vector2.one;
		transform.localPosition = Vector2.zero;
	}

	public void SelectOK () {
		GameData gameData = GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData> ();
		gameData.EndGirlData (99);
		Application.LoadLevel ("NameMaking");
	}
}
