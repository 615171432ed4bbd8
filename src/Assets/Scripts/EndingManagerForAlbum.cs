/*
 * Plays one ending as a popup. StartEnding picks the BGM, reads the ending's title and message
 * lines from the localized sheet, substitutes the character name and hands the lines to the
 * EndingTypeWriterForAlbum on messageBox. The typewriter calls back SetEndingImg for background
 * lines and ShowEndingName after the last line. From there, iTween chains a fade-in of "fin." and
 * then a fade to black, after which EndingEndProcess reveals the close button. The object renames
 * itself "EndingWindow" because the typewriter finds it by that name, and OnClickClose restores
 * the main BGM and destroys it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// アルバムからエンディングを再生する場合用
/// </summary>
public class EndingManagerForAlbum : MonoBehaviour {

	public GameObject ending;
	public EndingData endingData;

	public Image endingBg;
	public Text endingText;
	public GameObject black;

	public GameObject messageBox;
	public Text endingTitle;
	public GameObject bgFilter;

	private GameObject game;
	private GameData gameData;
	private LocalizeData localize;

	int unlockEnding;
	public GameObject btnClose;
	string endingName;
	Text endingNameTxt;
	bool closeFlg;

	/// <summary>
	/// Awake処理(オブジェクト生成時に呼ばれる)
	/// </summary>
	void Awake()
	{
		name = "EndingWindow";
		transform.SetParent(GameObject.Find("ui_popup_place").transform, false);

		game = GameObject.FindGameObjectWithTag("GameData");
		gameData = game.GetComponent<GameData>();
		localize = gameData.GetComponent<LocalizeData>();
	}

	// Use this for initialization
	void Start()
	{

	}

	/// <summary>
	/// Ending 2 uses the true-ending track, endings 5 and 6 use the bad-ending track, and every
	/// other ending uses the normal track.
	/// </summary>
	public void StartEnding(int endingLine, string name = "妹")
	{
		//音楽再生
		if(endingLine == 2)
		{
			SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.ENDING_TRUE);
		}
		else if(endingLine == 5 || endingLine == 6)
		{
			SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.ENDING_BAD);
		}
		else
		{
			SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.ENDING_NORMAL);
		}

		unlockEnding = endingLine;

		ending.SetActive(true);

		// endingLine indexes the rows of the sheet for the current language, so it must lie within
		// that list.
		EndingData.Param param = endingData.sheets[localize.localType].list[unlockEnding];
		endingName = param.end_message;
		endingTitle.text = endingName;

		// Each newline-separated line becomes one typewriter page; lines starting with "[BG]" are
		// used as background commands rather than shown as text.
		string[] msg = param.message.Split('\n');
		msg = ChangeGirlName(msg, name);
		messageBox.GetComponent<EndingTypeWriterForAlbum>().initMessage(msg);
		messageBox.GetComponent<EndingTypeWriterForAlbum>().StartMessage();
	}

	//エンディングの画像を設定
	public void SetEndingImg(string[] bgName)
	{
		// bgName is a "[BG]" line split on ':'; element 1 is the image name, and a third element
		// selects the tall 480x854 layout with the filter instead of the 480x385 one.
		DownloadFileController.Instance.SetSprite(endingBg, bgName[1]);
		
		endingBg.color = new Color(1f, 1f, 1f, 0f);
		endingBg.enabled = true;
		if (bgName.Length >= 3)
		{
			endingBg.GetComponent<RectTransform>().sizeDelta = new Vector2(480.0f, 854.0f);
			bgFilter.SetActive(true);
		}
		else
		{
			endingBg.GetComponent<RectTransform>().sizeDelta = new Vector2(480.0f, 385.0f);
			bgFilter.SetActive(false);
		}

		// Fades the background alpha from 0 to 1 over 1.5 s by calling FadeEndgingBg on each
		// update.
		Hashtable ht = new Hashtable();
		ht.Add("from", 0f);
		ht.Add("to", 1f);
		ht.Add("time", 1.5f);
		ht.Add("onupdate", "FadeEndgingBg");
		iTween.ValueTo(gameObject, ht);
	}
	private void FadeEndgingBg(float value)
	{
		endingBg.color = new Color(1f, 1f, 1f, value);
	}


	/// <summary>
	/// 終了テキストを表示する(フェードインして表示)
	/// </summary>
	public void ShowEndingName()
	{
		messageBox.GetComponent<Button>().enabled = false;
		messageBox.transform.Find("message").gameObject.SetActive(false);
		messageBox.transform.Find("endText").gameObject.SetActive(true);
		endingNameTxt = messageBox.transform.Find("endText").gameObject.GetComponent<Text>();
		endingNameTxt.text = "fin.";

		// After a linear 1 s fade of the text, oncomplete calls ShowBlack on this object.
		Hashtable ht = new Hashtable();
		ht.Add("from", 0f);
		ht.Add("to", 1f);
		ht.Add("time", 1f);
		ht.Add("onupdate", "FadeInEndingName");
		ht.Add("oncompletetarget", gameObject);
		ht.Add("oncomplete", "ShowBlack");
		ht.Add("easetype", iTween.EaseType.linear);
		iTween.ValueTo(gameObject, ht);
	}

	private void FadeInEndingName(float value)
	{
		endingNameTxt.GetComponent<Text>().color = new Color(0f, 0f, 0f, value);
	}

	public void ShowBlack()
	{
		black.SetActive(true);

		// Fades the black overlay in over 2 s, then shows the close button through
		// EndingEndProcess.
		Hashtable ht = new Hashtable();
		ht.Add("from", 0f);
		ht.Add("to", 1f);
		ht.Add("time", 2f);
		ht.Add("onupdate", "SplashWhiteBg");
		ht.Add("oncompletetarget", gameObject);
		ht.Add("oncomplete", "EndingEndProcess");
		ht.Add("easetype", iTween.EaseType.linear);
		iTween.ValueTo(gameObject, ht);
	}

	private void SplashWhiteBg(float value)
	{
		black.GetComponent<Image>().color = new Color(0f, 0f, 0f, value);
	}

	private void HideWhite()
	{
		black.SetActive(false);
	}

	/// <summary>
	/// エンディングが完全に終わったら
	/// </summary>
	private void EndingEndProcess()
	{
		btnClose.SetActive(true);
	}

	/// <summary>
	/// 「タイトルへ戻る」を選択した時の処理
	/// </summary>
	public void OnClickClose()
	{
		SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.MAIN);
		Destroy(gameObject);
	}

	//テキストの"[娘]"をキャラクター名に書き変えるメソッド。
	private string[] ChangeGirlName(string[] text, string charaName)
	{
		string[] temp = new string[text.Length];
		//textの全行から 【[娘]→キャラクター名】、【[改行]→\n】に。
		for (int i = 0; i < text.Length; i++)
		{
			//"[娘]"から"キャラクター名"に書き換える。
			temp[i] = text[i].Replace("[娘]", charaName);
			//"[改行]"を改行コードに。
			temp[i] = temp[i].Replace("[改行]", "\n");
		}
		return temp;
	}

}
