/*
 * Album help popup: shows the downloaded "tuto_album" image. Close clears albumFirstFlg and saves,
 * so AlbumManager stops opening it.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlbumDiscription : MonoBehaviour {

	public Image bg;
	private GameData gameData;

	void Awake () {
		this.gameData = GameObject.Find("GameData").GetComponent <GameData>();
		DownloadFileController.Instance.SetSprite( this.bg, "tuto_album" );
	}
	
	void Start () {
		transform.SetParent (GameObject.Find (Constant.MAIN_PARENT_POPUP).transform, false);
	}

	public void Close(){
		gameData.albumFirstFlg = false;
		gameData.Save();
		Destroy(this.gameObject);
	}
}
