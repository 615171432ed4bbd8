/*
 * Controls the fifth phase background. It fades in, and ChangeBg fades it out over 1 s, swaps the
 * sprite to ph5bg2 and fades it back in. A final fade-out is followed by destruction 1 s later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class OpeningPh5 : MonoBehaviour {

	public Image bg;
	public Sprite ph5bg2;

	public void FadeIn () {
		Hashtable textFadeInHash = new Hashtable ();
		textFadeInHash.Add ("from", 0.0f);
		textFadeInHash.Add ("to", 1.0f);
		textFadeInHash.Add ("time", 1.0f);
		textFadeInHash.Add ("onupdate", "FadeImage");
		iTween.ValueTo (gameObject, textFadeInHash);
	}

	public void FadeOut () {
		Hashtable textFadeInHash = new Hashtable ();
		textFadeInHash.Add ("to", 0.0f);
		textFadeInHash.Add ("from", 1.0f);
		textFadeInHash.Add ("time", 1.0f);
		textFadeInHash.Add ("onupdate", "FadeImage");
		iTween.ValueTo (gameObject, textFadeInHash);
	}

	public void ChangeBg() {
		StartCoroutine (ProcChangeBg ());
	}

	private IEnumerator ProcChangeBg () {
		FadeOut ();
		// The sprite is replaced only after the 1 s fade-out has finished, so the swap itself is
		// never visible.
		yield return new WaitForSeconds (1f);
		bg.sprite = ph5bg2;
		FadeIn ();
	}

	public void EndPhase () {
		FadeOut ();
		Invoke ("DestroyPhase", 1f);
	}

	void DestroyPhase()
	{
		Destroy (gameObject);
	}

	void FadeImage(float value)
	{
		bg.color = new Color(1f, 1f, 1f,value);
	}

}
