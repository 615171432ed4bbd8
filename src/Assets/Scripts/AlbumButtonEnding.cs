/*
 * Parses the ending index from this button's name and sends it to its grandparent's
 * SelectEndingButton handler.
 */
using UnityEngine;

public class AlbumButtonEnding : MonoBehaviour
{

	/// <summary>
	/// ボタンが選択された時の処理
	/// </summary>
	public void OnClickThisButton()
	{
		int endingNo = int.Parse(name.Replace("btnEnding_", string.Empty));
		transform.parent.gameObject.transform.parent.SendMessage("SelectEndingButton", endingNo);
	}
}
