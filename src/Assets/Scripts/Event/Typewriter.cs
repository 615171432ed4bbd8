/*
 * Reveals dialogue lines one character at a time into a UI Text and blinks an arrow when each line
 * is complete. initMessage must run before StartMessage. PushMsgBox either finishes the current
 * line or advances to the next, and after the last line it tells a tagged TutorialManager to
 * continue.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// タイプライター演出.
/// </summary>
public class Typewriter : MonoBehaviour {

	[SerializeField, Tooltip("表示するテキスト")]
	public Text text;
	[SerializeField, Tooltip("１文字を表示するまでの待機時間")]
	public float stringTime;

	string[] messageAry;																	// 表示文配列
	int part;																			// 現在の表示文番目
	string allText;																		// 表示する1つの文章

	private float timer;

	[SerializeField]
	public GameObject msgArrow;

	private int i;
	private bool typewriteFlg;
	private bool arrowFlg;
	private bool eventFlg;
	private bool eventBattleFlg = true;
	private bool eventDanceFlg = true;
	private bool eventEndFlg;
	private int eventChoise;
	private bool tutoFlg;

	public Text charName;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake () {
		typewriteFlg = false;
	}

	/// <summary>
	/// Inits the message.
	/// </summary>
	/// <param name="msgText">Message text.</param>
	public void initMessage(string[] msgText) {
		messageAry = msgText;
		part = 0;
	}

	/// <summary>
	/// Start the message.
	/// </summary>
	public void StartMessage () {

		allText = messageAry [part];
		text.text = string.Empty;

		// An [NPC] line is not shown: the text after its first ':' becomes the speaker name, and
		// the next entry starts in its place.
		if(allText.StartsWith("[") && allText.StartsWith("[NPC]")) {
			string[] split = allText.Split(new char[]{':'});
			charName.text = split[1];
			part++;
			StartMessage();
		}
		else {
			i = 0;
			typewriteFlg = true;
			arrowFlg = false;
			// Stops the previous line's blink and hides the arrow again.
			iTween.Stop(this.gameObject);
			msgArrow.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		}
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {

		// テキスト表示中は経過時間をカウントする
		if( typewriteFlg ) {
			
			timer += Time.deltaTime;

			// 指定時間を超えたら1文字表示して経過時間をリセット
			if( timer >= stringTime ) {
				timer = 0.0f;
				// The first tick shows an empty prefix, so "abc" shows "", "a", "ab", "abc" and
				// then stops once i is 4.
				text.text = allText.Substring( 0, i );
				i++;
			}

			// 文章の最後まで行ったら
			if( i > allText.Length ) {
				// 文字送りを停止
				typewriteFlg = false;
				// 点滅エフェクト
				Hashtable hash = new Hashtable();
				hash.Add ("from",0.0f);
				hash.Add ("to", 1.0f);
				hash.Add ("easetype", iTween.EaseType.linear);
				hash.Add ("time",1.0f);
				hash.Add ("onupdate", "FadeArrow");
				hash.Add("looptype", iTween.LoopType.pingPong);
				// Loops a 0 to 1 value each second, which is fed to FadeArrow as the arrow's
				// alpha.
				iTween.ValueTo (this.gameObject, hash);
			}
		}
	}

	/// <summary>
	/// メッセージ矢印の表示
	/// </summary>
	/// <param name="value"></param>
	private void FadeArrow(float value) 
	{
		msgArrow.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, value);
	}

	/// <summary>
	/// Pushs the message box.
	/// </summary>
	public void PushMsgBox() {

		if(typewriteFlg && i != allText.Length) {
			// 文字送り中に画面押したら強制的に文章を表示する
			i = allText.Length-1;
		} else {
			arrowFlg = true;
			part++;

			// 表示文終了
			if( part >= messageAry.Length ) {
				// tutoFlg lets the tutorial advance only once until InitTutoFlg clears it.
				if( GameObject.FindGameObjectWithTag("Tutorial") && !tutoFlg ) {
					tutoFlg = true;
					GameObject.FindGameObjectWithTag("Tutorial").GetComponent<TutorialManager>().NextTutorial();
				}
			} 
			//次の文章へ
			else {
				StartMessage();
			}
		}
	}

	public void InitTutoFlg() {
		tutoFlg = false;
	}
}
