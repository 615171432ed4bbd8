/*
 * Drives the background of the second opening phase. It fades itself in over 1 s as soon as it
 * starts. StartScroll moves the bg image independently, and FadeOut returns alpha to 0 and then
 * destroys the whole object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class OpeningPh2Bg : MonoBehaviour {

	public Image bg;

	void Start () {
		Hashtable textFadeInHash = new Hashtable ();
		textFadeInHash.Add ("from", 0.0f);
		textFadeInHash.Add ("to", 1.0f);
		textFadeInHash.Add ("time", 1.0f);
		textFadeInHash.Add ("onupdate", "FadeInBG");
		iTween.ValueTo (gameObject, textFadeInHash);
	}

	public void StartScroll (float time) {
		Hashtable speedHash = new Hashtable ();
		// Targets local y 385 and leaves x unchanged; the duration comes from the caller (18 s
		// from OpeningManager).
		speedHash.Add ("y", 385f);
		speedHash.Add ("time", time);
		speedHash.Add ("easetype", iTween.EaseType.linear);
		speedHash.Add ("islocal", true);
		iTween.MoveTo (bg.gameObject, speedHash);
	}

	public void FadeOut () {
		Hashtable textFadeInHash = new Hashtable ();
		textFadeInHash.Add ("to", 0.0f);
		textFadeInHash.Add ("from", 1.0f);
		textFadeInHash.Add ("time", 1.0f);
		textFadeInHash.Add ("onupdate", "FadeInBG");
		textFadeInHash.Add ("oncompletetarget", gameObject);
		textFadeInHash.Add ("oncomplete", "DestroyBg");
		iTween.ValueTo (gameObject, textFadeInHash);
	}

	void DestroyBg()
	{
		Destroy (gameObject);
	}

	void FadeInBG(float value)
	{
		bg.color = new Color(1f, 1f, 1f,value);
	}
}
