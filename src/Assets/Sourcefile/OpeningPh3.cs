/*
 * Runs the third opening phase. On Start the close image fades in over 1 s; when that completes,
 * the background is made fully opaque and the close image fades out and is destroyed, which
 * reveals the background. ChangeBgGyokuza fades the background out, swaps in gyokuzaImg after 1 s
 * and fades it back in. EndPhase3 fades the background out and destroys the object 1 s later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class OpeningPh3 : MonoBehaviour {

	public GameObject ph3Img_close;
	public GameObject ph3ImgBg;

	/// <summary>
	/// Both are cached in Start from the two child objects, and every fade callback relies on them
	/// already being set.
	/// </summary>
	private  Image closeImg;
	private Image bgImg;
	public Sprite gyokuzaImg;

	void Start () {
		closeImg = ph3Img_close.GetComponent<Image> ();
		bgImg = ph3ImgBg.GetComponent<Image> ();

		Hashtable textFadeInHash = new Hashtable ();
		textFadeInHash.Add ("from", 0.0f);
		textFadeInHash.Add ("to", 1.0f);
		textFadeInHash.Add ("time", 1.0f);
		textFadeInHash.Add ("onupdate", "FadeStart");
		textFadeInHash.Add ("oncompletetarget", gameObject);
		textFadeInHash.Add ("oncomplete", "OpenImageIn");
		iTween.ValueTo (gameObject, textFadeInHash);
	}

	public void ChangeBgGyokuza () {
		StartCoroutine (ProcChangeBg ());
	}

	private IEnumerator ProcChangeBg () {
		FadeOutBg ();
		// The wait matches the 1 s fade, so the sprite changes while the image is invisible.
		yield return new WaitForSeconds (1f);
		bgImg.sprite = gyokuzaImg;
		FadeInBg ();
	}

	public void FadeOutClose () {
		Hashtable textFadeInHash = new Hashtable ();
		textFadeInHash.Add ("from", 1.0f);
		textFadeInHash.Add ("to", 0.0f);
		textFadeInHash.Add ("time", 1.0f);
		textFadeInHash.Add ("onupdate", "FadeClose");
		textFadeInHash.Add ("oncompletetarget", gameObject);
		textFadeInHash.Add ("oncomplete", "DestroyClose");
		iTween.ValueTo (gameObject, textFadeInHash);
	}

	public void FadeOutBg () {
		Hashtable fadeHash = new Hashtable ();
		fadeHash.Add ("from", 1.0f);
		fadeHash.Add ("to", 0.0f);
		fadeHash.Add ("time", 1.0f);
		fadeHash.Add ("onupdate", "FadeBg");
		iTween.ValueTo (gameObject, fadeHash);
	}

	public void FadeInBg () {
		Hashtable fadeHash = new Hashtable ();
		fadeHash.Add ("from", 0.0f);
		fadeHash.Add ("to", 1.0f);
		fadeHash.Add ("time", 1.0f);
		fadeHash.Add ("onupdate", "FadeBg");
		iTween.ValueTo (gameObject, fadeHash);
	}

	void DestroyBg()
	{
		Destroy (gameObject);
	}

	void DestroyClose()
	{
		Destroy (ph3Img_close);
	}

	void FadeStart(float value)
	{
		closeImg.color = new Color(1f, 1f, 1f,value);
	}

	void FadeClose (float value) {
		closeImg.color = new Color(1f, 1f, 1f,value);
	}

	void FadeBg (float value) {
		bgImg.color = new Color(1f, 1f, 1f,value);
	}

	void OpenImageIn () {
		bgImg.color = new Color(1f, 1f, 1f,1);
		FadeOutClose ();
	}

	public void EndPhase3 () {
		FadeOutBg ();
		// The delay equals the fade length, so the object is removed just as alpha reaches 0.
		Invoke ("DestroyPh3", 1f);
	}

	void DestroyPh3()
	{
		Destroy (gameObject);
	}
}
