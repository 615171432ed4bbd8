/*
 * A news window for the title screen. It downloads a text file whose first line is a version tag
 * and whose other lines are the message, stores the tag under startnewinfo and shows the message.
 * It then downloads a second file holding an optional link. A non-blank link shows closeButtonSet2
 * and keeps the URL for OnClickDownload; an error or a blank link shows closeButtonSet1 instead.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class TitleInfoWindow : MonoBehaviour {

	//// Editor Settings

	public GameObject closeButtonSet1;
	public GameObject closeButtonSet2;
	public Text infoText;

	//// Private

	private string titleNewInfoFile;
	private string titleNewInfoUrlFile;
	private string downloadUrl;
	private bool newInfoUrlFlg;

	/// <summary>
	/// This is the same PlayerPrefs key that TitleManager compares against when deciding whether to
	/// open this window.
	/// </summary>
	private string START_NEWINFO_SAVEFILE = "startnewinfo";

	//// Methods

	void Awake () {
		name = "TitleInfoWindow";
		transform.SetParent(GameObject.Find("TitleInfoPlace").transform, false);
	}

	void Start () {
		StartCoroutine ("ShowStartInfo");
	}

	private void ShowStartInfo () {
		titleNewInfoFile = Constant.TITLE_NEW_INFO_ANDROID;
		titleNewInfoUrlFile = Constant.TITLE_NEW_URL_ANDROID;
		StartCoroutine (GetInfoForNetwork (titleNewInfoFile, titleNewInfoUrlFile));
	}

	private IEnumerator GetInfoForNetwork (string newInfol, string newInfoUrl) {
		//情報取得
		WWW www = new WWW(newInfol);
		yield return www;

		bool newInfoFlg = true;
		string infoTextString = String.Empty;
		if(!String.IsNullOrEmpty(www.error)) {
			newInfoFlg = false;
			OnClickClose ();
		}

		if (newInfoFlg) {
			if ((www.text == null) || (www.text.Trim () == string.Empty)) {
				newInfoFlg = false;
				OnClickClose ();
				yield break;
			}

			string [] newInfoStringArray = www.text.Split(new char[]{'\n'});
			// Example: a body of v3, Hello and World on three lines stores v3 and displays Hello
			// and World, each followed by CRLF.
			PlayerPrefs.SetString(START_NEWINFO_SAVEFILE,  newInfoStringArray[0]);
			Debug.Log(newInfoStringArray[0]);

			for (int i = 1; i < newInfoStringArray.Length; i++) {
				infoTextString += newInfoStringArray[i] + "\r\n";
			}
			infoText.text = infoTextString;
		}

		//情報取得
		www = new WWW(newInfoUrl);
		yield return www;

		string url = www.text;
		if(!String.IsNullOrEmpty(www.error)) {
			closeButtonSet1.SetActive (true);
			yield break;
		}

		if (url.Trim () != String.Empty) {
			closeButtonSet2.SetActive (true);
			downloadUrl = url;
		} else {
			closeButtonSet1.SetActive (true);
		}
	}
	/// <summary>
	/// Dws情報更新ボタン（URLへ飛ばす）
	/// </summary>
	public void OnClickDownload () {
		SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.SELECT, 0.7f);
		Application.OpenURL (downloadUrl);
	}

	/// <summary>
	/// Windowを閉じる
	/// </summary>
	public void OnClickClose () {
		SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.SELECT, 0.7f);
		Destroy (gameObject);
	}
}
