/*
 * Plays the opening story and then moves on to name entry. Start hides the caption and starts
 * Opening, which runs the five phase coroutines one after another. Each phase instantiates its own
 * image prefab under imgFieldTransform and mixes calls on that prefab's component with
 * ViewStoryString. ViewStoryString shows one caption row at a time and advances the shared step
 * index. When the fifth phase ends, SkipOpening marks the opening as seen in GameData and loads
 * the NameMaking scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class OpeningManager : MonoBehaviour {

	/// <summary>
	/// Caption source: only sheets[0] is read. Its list must hold at least 24 rows, the total
	/// number of ViewStoryString calls across the five phases (3+5+6+6+4), or indexing throws.
	/// </summary>
	public OpeningData openingData;
	public Text openingText;

	public Transform imgFieldTransform;

	public GameObject[] imgPhase1Objec;
	public GameObject[] imgPhase2Objec;
	public GameObject[] imgPhase3Objec;
	public GameObject[] imgPhase4Objec;
	public GameObject[] imgPhase5Objec;

	/// <summary>
	/// Row index into sheets[0].list. It is advanced by one at the end of each ViewStoryString, so
	/// captions appear in call order across all phases.
	/// </summary>
	private int step;
	public bool testflg;

	/// <summary>
	/// White with zero alpha, so the caption stays invisible until the first fade-in.
	/// </summary>
	private static Color COLOR_NONE = new Color (1, 1, 1, 0);

	// Use this for initialization
	void Start () {
		openingText.color = COLOR_NONE;
		if (!testflg) {
			SoundManager.Instance.PlayBGM (SoundManager.ENUM_BGM.OPENING, 0.6f, true);
		}
		StartCoroutine("Opening");
	}

	private IEnumerator Opening () {
		DateTime nowDate1 = DateTime.Now;	//実行前時間
		DateTime nowDate2;					//実行後時間

		// Each yield waits for the whole phase coroutine. The fade-outs at phase ends are only
		// started, not awaited, so the previous image may still be fading while the next phase's
		// prefab appears.
		yield return StartCoroutine("OpeningPhase1");
		yield return StartCoroutine("OpeningPhase2");
		yield return StartCoroutine("OpeningPhase3");
		yield return StartCoroutine("OpeningPhase4");
		yield return StartCoroutine("OpeningPhase5");
		nowDate2 = DateTime.Now;						//  実行後の時間
		TimeSpan timeSpan = nowDate2 - nowDate1;		//  可動時間計算用

		SkipOpening ();
	}

	// MONSYOU
	private IEnumerator OpeningPhase1 () {
		yield return new WaitForSeconds (0.5f);
		var ph1Obj = Instantiate (imgPhase1Objec [0]);
		ph1Obj.transform.SetParent (imgFieldTransform, false);

		yield return ViewStoryString ();
		yield return ViewStoryString ();
		ph1Obj.GetComponent<OpeningPh1Monsyou> ().FadeIn ();
		yield return ViewStoryString ();
		ph1Obj.GetComponent<OpeningPh1Monsyou> ().FadeOut ();
		yield return new WaitForSeconds (0.5f);
	}

	// SCROLL
	private IEnumerator OpeningPhase2 () {
		var ph2Obj = Instantiate (imgPhase2Objec [0]);
		ph2Obj.transform.SetParent (imgFieldTransform, false);

		yield return ViewStoryString ();
		// The scroll starts after the first caption and runs on its own for 18 s while the next
		// four captions play.
		ph2Obj.GetComponent<OpeningPh2Bg> ().StartScroll (18.0f);
		yield return ViewStoryString ();
		yield return ViewStoryString ();
		yield return ViewStoryString ();
		yield return ViewStoryString ();
		ph2Obj.GetComponent<OpeningPh2Bg> ().FadeOut ();
	}

	private IEnumerator OpeningPhase3 () {
		var ph3Obj = Instantiate (imgPhase3Objec [0]);
		ph3Obj.transform.SetParent (imgFieldTransform, false);

		yield return ViewStoryString ();
		yield return ViewStoryString ();
		ph3Obj.GetComponent<OpeningPh3> ().ChangeBgGyokuza();
		yield return ViewStoryString ();
		yield return ViewStoryString ();
		yield return ViewStoryString ();
		yield return ViewStoryString ();
		ph3Obj.GetComponent<OpeningPh3> ().EndPhase3 ();
	}

	private IEnumerator OpeningPhase4 () {
		var ph4Obj = Instantiate (imgPhase4Objec [0]);
		ph4Obj.transform.SetParent (imgFieldTransform, false);

		ph4Obj.GetComponent<OpeningPh4> ().FadeIn ();
		yield return ViewStoryString ();
		yield return ViewStoryString ();
		yield return ViewStoryString ();
		yield return ViewStoryString ();
		yield return ViewStoryString ();
		yield return ViewStoryString ();
		ph4Obj.GetComponent<OpeningPh4> ().EndPhase ();
	}

	private IEnumerator OpeningPhase5 () {
		var ph5Obj = Instantiate (imgPhase5Objec [0]);
		ph5Obj.transform.SetParent (imgFieldTransform, false);

		ph5Obj.GetComponent<OpeningPh5> ().FadeIn ();
		yield return ViewStoryString ();
		ph5Obj.GetComponent<OpeningPh5> ().ChangeBg();
		yield return ViewStoryString ();
		yield return ViewStoryString ();
		ph5Obj.GetComponent<OpeningPh5> ().EndPhase ();
		yield return ViewStoryString ();
	}

	//だんだんテキストを表示する
	void FadeText(float value)
	{
		openingText.color = new Color(1f, 1f, 1f,value);
	}

	/// <summary>
	/// One call takes 2.5 s plus the row's Time: a 1 s fade-in, Time seconds fully shown, then a 1
	/// s fade-out and a 0.5 s gap. Example: Time 3 gives 5.5 s per caption.
	/// </summary>
	private IEnumerator ViewStoryString () {
		openingText.text = openingData.sheets [0].list [ step ].Story;

		//オープニングテキスト表示
		Hashtable textFadeInHash = new Hashtable ();
		textFadeInHash.Add ("from", 0.0f);
		textFadeInHash.Add ("to", 1.0f);
		textFadeInHash.Add ("time", 1.0f);
		textFadeInHash.Add ("easetype", iTween.EaseType.linear);
		textFadeInHash.Add ("onupdate", "FadeText");
		// iTween sends each tweened alpha to FadeText on this GameObject every frame.
		iTween.ValueTo (gameObject, textFadeInHash);
		yield return new WaitForSeconds (1.0f);
		yield return new WaitForSeconds (openingData.sheets [0].list [step].Time);

		//オープニングテキスト消去
		Hashtable textFadeOutHash = new Hashtable ();
		textFadeOutHash.Add ("to", 0.0f);
		textFadeOutHash.Add ("from", 1.0f);
		textFadeOutHash.Add ("time", 1.0f);
		textFadeOutHash.Add ("easetype", iTween.EaseType.linear);
		textFadeOutHash.Add ("onupdate", "FadeText");
		iTween.ValueTo (gameObject, textFadeOutHash);
		// The 1.5 s wait covers the 1 s fade-out and leaves 0.5 s of blank text before step moves
		// to the next row.
		yield return new WaitForSeconds (1.5f);
		step++;
	}

	/// <summary>
	/// Requires an object tagged GameData. It sets openinged before loading NameMaking.
	/// </summary>
	public void SkipOpening()
	{
		GameData gameData = GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData> ();
		gameData.openinged = true;
		SceneManager.LoadScene ("NameMaking");
	}
}
