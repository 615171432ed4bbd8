/*
 * Plays the select sound, takes N from this button's name "btnItem_N" and asks ItemController to
 * show item N.
 */
using UnityEngine;

public class AlbumButtonItem : MonoBehaviour {

	public void SelectThisButton() {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		int childNo = int.Parse(name.Replace("btnItem_", string.Empty));
		GameObject.FindGameObjectWithTag("GameData").GetComponent<ItemController>().ShowItemDetailFromItemNo(childNo);
	}
}
