/*
 * Types out ending text one character at a time. initMessage stores the lines, StartMessage begins
 * the current one, Update reveals a longer prefix every stringTime seconds, and PushMsgBox either
 * completes the line or advances to the next. Lines starting with "[BG]" are split on ':' and
 * passed to the EndingWindow's SetEndingImg instead of being typed. After the last line, endingFlg
 * ensures ShowEndingName is called only once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EndingTypeWriterForAlbum : MonoBehaviour
{
	public Text text;
	public float stringTime;

	private GameObject endingWindow;

	private string[] messageAry;
	private int part;
	private string allText;
	private float timer;
	private int i;
	private bool typewriteFlg;
	private bool arrowFlg;
	private bool endingFlg;

	void Awake()
	{
		typewriteFlg = false;
		endingWindow = GameObject.Find("EndingWindow");
	}

	public void initMessage(string[] msgText)
	{
		messageAry = msgText;
		part = 0;
	}

	public void StartMessage()
	{
		allText = messageAry[part];
		text.text = string.Empty;

		//開始行にBGが指定されていた場合の処理
		if (allText.StartsWith("[") && allText.StartsWith("[BG]"))
		{
			string[] bgAry = allText.Split(":"[0]);
			endingWindow.GetComponent<EndingManagerForAlbum>().SetEndingImg(bgAry); //EndingBGのSprite変更、及び遅延表示
			part++;
			// Recursing moves straight on, so several "[BG]" lines in a row are all applied before
			// typing starts.
			StartMessage();
		}
		else
		{
			i = 0;
			typewriteFlg = true;
			arrowFlg = false;
			iTween.Stop(gameObject);
		}
	}

	void Update()
	{
		if (typewriteFlg)
		{
			timer += Time.deltaTime;
			if (timer >= stringTime)
			{
				timer = 0;
				text.text = allText.Substring(0, i);
				i++;
			}
			// Substring(0, i) is shown before i++, so the full text appears on the tick where i
			// equals Length, and the check then fires once i is one past it.
			if (i > allText.Length)
			{
				typewriteFlg = false;

				Hashtable ht = new Hashtable();
				ht.Add("from", 0f);
				ht.Add("to", 1f);
				ht.Add("easetype", iTween.EaseType.linear);
				ht.Add("time", 1f);
				ht.Add("onupdate", "FadeArrow");
				ht.Add("looptype", iTween.LoopType.pingPong);
				iTween.ValueTo(gameObject, ht);
			}
		}
	}

	private void FadeArrow(float value)
	{
	}

	/// <summary>
	/// objectがクリックされた時の処理。
	/// </summary>
	public void PushMsgBox()
	{
		//文章がまだ流れきっていなかった場合、全文表示させる
		if (typewriteFlg && i != allText.Length)
		{
			// Moving i near the end lets the next two ticks finish the line instead of waiting for
			// every character.
			i = allText.Length - 1;
		}
		else
		{
			arrowFlg = true;
			part++;
			if (part >= messageAry.Length)
			{
				if (!endingFlg)
				{
					endingFlg = true;
					GameObject.Find("EndingWindow").GetComponent<EndingManagerForAlbum>().ShowEndingName();
				}
			}
			else
			{
				StartMessage();
			}
		}
	}
}
