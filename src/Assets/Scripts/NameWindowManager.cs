/*
 * Confirmation popup that parents itself to the Canvas and shows the name field's current text. On
 * submit it stores that text as the active girl's name and loads GameMain; cancel only destroys
 * the popup. The text is copied as typed, with no trimming or length check.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameWindowManager : MonoBehaviour {
	private NameMakingManager nameMaking;
	private string girlName = string.Empty;
	public Text nametxt;
	void Start () {
		name = "NameWindow";
		transform.parent = GameObject.Find("Canvas").transform;
		transform.localScale = new Vector2(1.0f, 1.0f);
		transform.localPosition = new Vector2(0.0f, 0.0f);
		
		nameMaking = GameObject.Find("Canvas").GetComponent<NameMakingManager>();
		girlName = GameObject.Find("nameInputField").GetComponent<InputField>().text; 
		nametxt.text = girlName;
	}

	public void PushNameWindowSubmit () {
		GameData gamedata = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		gamedata.activeGirl.name = girlName;

		Application.LoadLevel("GameMain");
	}

	public void PushNameWindowCancel () {
		Destroy(gameObject);
	}
}
