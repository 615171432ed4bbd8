/*
 * Shows a popup board under the ui_popup_place object, with one text for notice lines and an
 * optional second panel that pairs lines with a link. Start renames and reparents the board.
 * SelectYes opens the stored link, and SelectNo or CloseWindow destroys the board.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoBoard : MonoBehaviour
{
	public Text messageText;
	
	public GameObject koukokuSet;
	
	public Text koukokuMsgText;
	
	
	private string koukokuUrl;
	
	
	

	void Start()
	{
		name = "InfoBoardWindow";
		transform.SetParent(GameObject.Find("ui_popup_place").transform, false);
	}
	
	
	public void MakeInfoBoard(bool msgflg, string[] messages)
	{
		string messageStr = string.Empty;
		
		if (messages == null)
		{
			return;
		}
		
		// The loop starts at index 1, so messages[0] is never shown; each remaining line ends with
		// CRLF.
		for (int i = 1; i < messages.Length; i++)
		{
			messageStr = messageStr + messages[i] + "\r\n";
		}
		
		messageText.text = messageStr;
	}
	
	
	
	public void MakeKoukokuBoard(string url, string[] messages)
	{
		koukokuSet.SetActive(true);
		koukokuUrl = url;
		string messageStr = string.Empty;

		for (int i = 0; i < messages.Length; i++)
		{
			messageStr = messageStr + messages[i] + "\r\n";
		}
		
		koukokuMsgText.text = messageStr;
	}
	
	
	public void SelectYes()
	{
		Application.OpenURL(koukokuUrl);
	}
	
	
	public void SelectNo()
	{
		// Finds the board by the name that Start assigns, so renaming it in Start would stop this
		// lookup from finding it.
		Destroy (GameObject.Find("InfoBoardWindow"));
	}
	

	public void CloseWindow()
	{
		Destroy (this.gameObject);
	}
	
	// Update is called once per frame
	void Update()
	{
	}
}
