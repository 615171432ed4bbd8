/*
 * Parses N from this button's name "btnNpc_N" and sends SelectNpcButton(N) to its grandparent
 * transform.
 */
using UnityEngine;

public class AlbumButtonNPC : MonoBehaviour {

	public void OnClickThis() {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		int childNo = int.Parse (name.Replace ("btnNpc_", string.Empty));
		gameObject.transform.parent.parent.SendMessage("SelectNpcButton", childNo);
	}
}
