/*
 * Plays a fade sequence through chained iTween ValueTo callbacks. The black background fades in
 * over 1 s, then the white text over 3 s. After a 2 s hold, the text fades out over 1 s while the
 * background takes 1.1 s, and then the object destroys itself. Each step names the next method as
 * its oncomplete, so renaming one breaks the chain.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BeforeEndingManager : MonoBehaviour {

	public Image img;
	public Text text;

	// Use this for initialization
	void Start () {
		transform.localPosition = Vector2.zero;
		transform.localScale = Vector2.one;

		// Both start fully transparent so nothing shows before the first tween frame.
		img.color = new Color(0, 0, 0, 0);
		text.color = new Color(1, 1, 1, 0);

		Hashtable hash = new Hashtable();
		hash.Add("from", 0.0f);
		hash.Add("to", 1.0f);
		hash.Add("time", 1.0f);
		hash.Add("onupdate", "ShowBg");
		hash.Add("oncompletetarget", this.gameObject);
		hash.Add("oncomplete", "ShowMessageProc");
		hash.Add("easetype", iTween.EaseType.linear);
		iTween.ValueTo(gameObject, hash);
	}

  private void ShowMessageProc(){
			
		Hashtable hash = new Hashtable();
		hash.Add("from", 0.0f);
		hash.Add("to", 1.0f);
		hash.Add("time", 3.0f);
		hash.Add("onupdate", "ShowMessage");
		hash.Add("oncompletetarget", this.gameObject);
		hash.Add("oncomplete", "HideWindow");
		hash.Add("easetype", iTween.EaseType.linear);
		iTween.ValueTo(gameObject, hash);
      
  }

	/// <summary>
	/// 背景表示
	/// </summary>
	private void ShowBg(float value){
		img.color = new Color(0, 0, 0, value);
	}
	
  //1フレーム幅表示を明るくする
	private void ShowMessage(float value){
	text.color = new Color(1, 1, 1, value);
	}

	/// <summary>
	/// ウィンドウを消す
	/// </summary>
	private IEnumerator HideWindow(){
		// Holds the fully shown message for 2 s before both fades start.
		yield return new WaitForSeconds(2.0f);
		
		Hashtable hash = new Hashtable();
		hash.Add("from", 1.0f);
		hash.Add("to", 0.0f);
		hash.Add("time", 1.1f);
		hash.Add("onupdate", "ShowBg");
		hash.Add("oncompletetarget", this.gameObject);
		hash.Add("oncomplete", "DestroyWindow");
		hash.Add("easetype", iTween.EaseType.linear);
		iTween.ValueTo(gameObject, hash);
        
		//文字は先に徐々に暗く
		Hashtable messageHash = new Hashtable();
 		// This tween has no oncomplete. Only the background tween, 0.1 s longer, calls
 		// DestroyWindow, so the text is already clear when the object goes.
 		messageHash.Add("from", 1.0f);
		messageHash.Add("to", 0.0f);
		messageHash.Add("time", 1f);
		messageHash.Add("onupdate", "ShowMessage");
		messageHash.Add("easetype", iTween.EaseType.linear);
		iTween.ValueTo(gameObject, messageHash);
	}

	/// <summary>
	/// ウィンドウを破棄
	/// </summary>
	private void DestroyWindow(){
		Destroy(this.gameObject);
	}
}
