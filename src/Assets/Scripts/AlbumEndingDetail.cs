/*
 * A popup that parents itself under the popup layer at unit scale and the origin. SetEnding shows
 * an ending image and remembers its index, so ReplayEnding can start the replay prefab for that
 * ending. CloseAlbumDetail plays the select sound and destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlbumEndingDetail : MonoBehaviour {

	public Image spriteEnding;
	public Text title;
	public GameObject endingReplaySet;

	private int endingNo;

	/// <summary>
	/// Awake処理(オブジェクト生成時に呼ばれる)
	/// 使用する変数の初期化
	/// </summary>
	void Awake()
	{
		name = Constant.GO_ALBUM_ENDING_WINDOW;
		transform.SetParent(GameObject.Find("ui_popup_place").transform);
		transform.localScale = Vector2.one;
		transform.localPosition = Vector2.zero;
	}

	public void SetEnding (int no) {
		// The index is zero-padded to two digits, so ending 3 loads the resource path ending in
		// "03".
		Sprite sp = Resources.Load<Sprite>(Constant.ALBUM_FILE_ENDING + (no.ToString("00")));
		spriteEnding.sprite = sp;
		Resources.UnloadAsset(sp);
		endingNo = no;
	}

	public void CloseAlbumDetail()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
		Destroy(gameObject);
	}
	/// <summary>
	/// エンディングの再生
	/// </summary>
	public void ReplayEnding()
	{
		GameObject tmp = Instantiate(endingReplaySet) as GameObject;
		tmp.GetComponent<EndingManagerForAlbum>().StartEnding(endingNo, "妹");
	}
}
