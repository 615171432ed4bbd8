/*
 * Controls the crest image of the first opening phase. FadeIn and FadeOut tween its alpha over 1 s
 * through FadeImage, and only FadeOut destroys the object, once its tween completes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class OpeningPh1Monsyou : MonoBehaviour {

	public Image monsyou;

	public void FadeIn () {
		Hashtable textFadeInHash = new Hashtable ();
		textFadeInHash.Add ("from", 0.0f);
		textFadeInHash.Add ("to", 1.0f);
		textFadeInHash.Add ("time", 1.0f);
		textFadeInHash.Add ("onupdate", "FadeImage");
		iTween.ValueTo (gameObject, textFadeInHash);
	}

	public void FadeOut () {
		Hashtable textFadeOutHash = new Hashtable ();
		textFadeOutHash.Add ("to", 0.0f);
		textFadeOutHash.Add ("from", 1.0f);
		textFadeOutHash.Add ("time", 1.0f);
		textFadeOutHash.Add ("onupdate", "FadeImage");
		// The completion callback is sent to this same object, so DestroyPhase runs after alpha
		// reaches 0.
		textFadeOutHash.Add ("oncompletetarget", gameObject);
		textFadeOutHash.Add ("oncomplete", "DestroyPhase");
		iTween.ValueTo (gameObject, textFadeOutHash);
	}

	void DestroyPhase()
	{
		Destroy (gameObject);
	}
	void FadeImage(float value)
	{
		monsyou.color = new Color(1f, 1f, 1f,value);
	}
}
