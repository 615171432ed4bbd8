using UnityEngine;

public class EndingButton : MonoBehaviour
{

	/// <summary>
	/// ボタンが選択された時の処理
	/// </summary>
	public void SelectEndingButton()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
		GameObject.Find(Constant.GO_ALBUM_HISTORY_WINDOW).GetComponent<AlbumHistorySet>().StartEndingReplay();
	}
}
