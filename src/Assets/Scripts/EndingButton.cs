/*
 * Plays the select sound and asks the history panel, found by its set name, to replay its ending.
 */
using UnityEngine;

public class EndingButton : MonoBehaviour
{

	/// <summary>
	/// ボタンが選択された時の処理
	/// </summary>
	public void SelectEndingButton()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
		GameObject.Find(Constant.ALBUM_SET_NAME[(int)Constant.ALBUM_SETS.HIST]).GetComponent<AlbumHistorySet>().StartEndingReplay();
	}
}
