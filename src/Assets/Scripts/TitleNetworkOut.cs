/*
 * Offline popup. With no finished download (DownLoad pref 0) it says the first download is
 * impossible and closing quits. Otherwise it announces limited offline play, and closing hands
 * over to FileDownLoader.NextScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleNetworkOut : MonoBehaviour {

	public Text text;

	private GameObject game;
	private GameData gameData;

	// Use this for initialization
	void Awake () {
		// Docking happens in Awake, so the popup is in place before Start sets its text.
		transform.SetParent(GameObject.Find("ui_popup_place").transform);
		transform.localPosition = Vector2.zero;
		transform.localScale = Vector2.one;

	}

	void Start () {
		
		//インスタンス化
		game = GameObject.FindGameObjectWithTag("GameData");
		gameData = game.GetComponent<GameData>();

		SetMsg();
	}

	/// <summary>
	/// テキストをセット
	/// </summary>
	void SetMsg(){
		//初回かどうか
		if(PlayerPrefs.GetInt ("DownLoad", 0) == 0 ){
			//ファイル取れねぇ
			text.text = "ネットワークに接続できないため、\r\n初回ダウンロードが行えません。\r\n通信環境の良い場所で\r\n再度ゲームを起動してください。";
		}else{
			//オフラインプレイOK
			text.text = "ネットワークに接続できないため、\r\n一部機能を制限してゲームを起動します。";
		}
	}

	/// <summary>
	/// ウィンドウを閉じる
	/// </summary>
	public void CloseWindow(){
		if(PlayerPrefs.GetInt ("DownLoad", 0) == 0 ){
			//ファイル取れねぇ
			Application.Quit();
		}else{
			GameObject.Find("FileDownLoad").GetComponent<FileDownLoader>().NextScene();
		}
	}
}
