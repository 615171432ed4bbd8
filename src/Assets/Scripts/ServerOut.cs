/*
 * Server failure popup. While the DownLoad pref is still 0, it says files could not be fetched and
 * closing quits. Otherwise it says the check failed, and closing continues through
 * FileDownLoader.NextScene with the local files.
 */
using UnityEngine;
using UnityEngine.UI;

public class ServerOut : MonoBehaviour {

	private GameObject game;
	private GameData gameData;

	public Text text;

	// Use this for initialization
	void Awake () {
		transform.SetParent(GameObject.Find("ui_popup_place").transform);
		transform.localPosition = Vector2.zero;
		transform.localScale = Vector2.one;
	}

	void Start(){
		//インスタンス化
		game = GameObject.FindGameObjectWithTag("GameData");
		gameData = game.GetComponent<GameData>();
		
		//初回かどうか
		string str;
		if(PlayerPrefs.GetInt ("DownLoad", 0) == 0 ){
			//ファイル取れねぇ
			str = "サーバが不安定になっているため\n\nファイルのダウンロードが\n\nできませんでした。\n\nご迷惑をおけして\n\n申し訳ありませんが、時間を空けて\n\n再度試してみてください。";
		}else{
			//チェックできなかった
			str = "サーバが不安定になっているため\n\n最新ファイルのチェックが\n\nできませんでした。\n\nご迷惑をおかけして\n\n申し訳ございません。\n\nダウンロード済みのファイルで\n\nゲームを開始します。";
		}
		text.text = str;
	}
	
	/// <summary>
	/// ウィンドウを閉じる
	/// </summary>
	public void CloseWindow(){
		if(PlayerPrefs.GetInt ("DownLoad", 0) == 0 ){
			//ファイル取れねぇ
			Application.Quit();
		}else{
			// Depends on the downloader having renamed itself FileDownLoad in its Start.
			GameObject.Find("FileDownLoad").GetComponent<FileDownLoader>().NextScene();
		}
	}
}
