/*
 * Error popup that centres itself under the scene's Canvas on Start and destroys itself, with a
 * sound, when confirmed.
 */
using UnityEngine;

public class NameErrorWindow : MonoBehaviour {

	void Start () {
		name = "NameErrorWindow";
		transform.parent = GameObject.Find("Canvas").transform;
		transform.localScale = Vector2.one;
		transform.localPosition = Vector2.zero;
	}

	public void SelectYes() {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		Destroy(this.gameObject);
	}
}
