/*
 * Error popup that names itself DownLoadError, docks centred under ui_popup_place and quits on
 * ExitApplication.
 */
using UnityEngine;

public class DownLoadError : MonoBehaviour {

	void Start () {
		name = "DownLoadError";
		transform.SetParent(GameObject.Find("ui_popup_place").transform);
		transform.localPosition = Vector2.zero;
		transform.localScale = Vector2.one;
	}

	public void ExitApplication()
	{
		Application.Quit();
	}
}
