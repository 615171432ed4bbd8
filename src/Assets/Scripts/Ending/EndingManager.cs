/*
 * Plays one ending. StartEnding chooses the music, saves the game with the ending flag set, loads
 * the localized title and text row for the ending id, and hands the pages to the EndingTypeWriter
 * on messageBox. SetEndingImg fades in a background. ShowEndingName chains iTween fades: "fin."
 * fades in, then the black overlay, then EndingEndProcess records the unlock, saves all data and
 * loads the NameMaking scene. unlockEnding carries the ending id from StartEnding to that last
 * step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EndingManager : MonoBehaviour {
    public GameObject ending;
    public EndingData endingData;

    public Image endingBg;
    public Text endingText;
	public GameObject black;

    public GameObject messageBox;

    public Text endingTitle;

    public GameObject bgFilter;

    GameObject game;
    GameData gameData;
    LocalizeData localize;
    DownloadFileController downloadFileController;

    int unlockEnding;

    string endingName;
    Text endingNameTxt;

    private void Awake() {
        this.name = "EndingWindow";
        // Parents the window under ui_popup_place and resets its local position and scale, so the
        // instantiated prefab sits in the popup area whatever its prefab transform was.
        this.transform.SetParent(GameObject.Find("ui_popup_place").transform);
        this.transform.localPosition = Vector2.zero;
        this.transform.localScale = Vector2.one;

        game = GameObject.FindGameObjectWithTag("GameData");
        gameData = game.GetComponent<GameData>();
        localize = gameData.GetComponent<LocalizeData>();
        downloadFileController = GameObject.FindGameObjectWithTag("GameManager").GetComponent<DownloadFileController>();
    }

	// Use this for initialization
	void Start () {
	}

    public void StartEnding(int endingLine) {
        if (endingLine == (int)EndingSelectManager.END_NAME.BRAVE) {
            SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.ENDING_TRUE, 0.6f, true);
        } else if (endingLine == (int)EndingSelectManager.END_NAME.BAD_1 || endingLine == (int)EndingSelectManager.END_NAME.BAD_2) {
            SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.ENDING_BAD, 0.6f, true);
        } else {
            SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.ENDING_NORMAL, 0.6f, true);
        }

        gameData.endingFlg = true;
        gameData.Save();
        unlockEnding = endingLine;

        ending.SetActive(true);
        // The ending id picks the sheet row here and the unlockEndingData slot later, so the rows
        // in EndingData must follow EndingSelectManager.END_NAME order.
        EndingData.Param endingParam = endingData.sheets[localize.localType].list[endingLine];

        endingName = endingParam.end_message;
        endingTitle.text = endingName;

        if (GoogleAnalytics.instance) {
            GoogleAnalytics.instance.LogEvent("Ending", endingParam.end_message);
        }
        // Each '\n' in the sheet text starts a new typewriter page. Line breaks inside a page come
        // from the [改行] token, which ChangeGirlName replaces afterwards.
        string[] middleText = endingParam.message.Split('\n');

        middleText = ChangeGirlName(middleText);
        messageBox.GetComponent<EndingTypeWriter>().initMessage(middleText);
        messageBox.GetComponent<EndingTypeWriter>().StartMessage();
    }
    public void SetEndingImg(string[] bgName)
    {
        downloadFileController.SetSprite(endingBg, bgName[1]);

        endingBg.color = new Color(1f, 1f, 1f, 0f);
        endingBg.enabled = true;
        Hashtable hash = new Hashtable();
        hash.Add("from", 0.0f);
        hash.Add("to", 1.0f);
        hash.Add("time", 1.5f);
        hash.Add("onupdate", "FadeEndgingBg");
        iTween.ValueTo(gameObject, hash);

        // Three or more entries select the tall 480x854 layout with the filter overlay; fewer
        // select the short 480x385 layout without it. The sprite is always taken from bgName[1],
        // so the array needs at least two entries.
        if (bgName.Length >= 3)
        {
            endingBg.GetComponent<RectTransform>().sizeDelta = new Vector2(480, 854);
            bgFilter.SetActive(true);

        }
        else
        {
            endingBg.GetComponent<RectTransform>().sizeDelta = new Vector2(480, 385);
            bgFilter.SetActive(false);
        }
    }
	void FadeEndgingBg(float value){
		endingBg.color = new Color(1f,1f,1f,value);
	}
    public void ShowEndingName() {
        // Disabling the Button stops messageBox from taking clicks while the closing fades run.
        messageBox.GetComponent<Button>().enabled = false;
        messageBox.transform.Find("message").gameObject.SetActive(false);
        messageBox.transform.Find("endText").gameObject.SetActive(true);
        endingNameTxt = messageBox.transform.Find("endText").gameObject.GetComponent<Text>();
        endingNameTxt.text = "fin.";

        Hashtable hash = new Hashtable();
        hash.Add("from", 0.0f);
        hash.Add("to", 1.0f);
        hash.Add("time", 1f);
        hash.Add("onupdate", "FadeInEndingName");
        hash.Add("oncompletetarget", gameObject);
        hash.Add("oncomplete", "ShowBlack");
        hash.Add("easetype", iTween.EaseType.linear);
        iTween.ValueTo(gameObject, hash);
    }
    void FadeInEndingName(float value) {
        endingNameTxt.GetComponent<Text>().color = new Color(0f, 0, 0f, value);
    }

	public void ShowBlack(){
        black.SetActive(true);
        Hashtable hash = new Hashtable();
		hash.Add("from",0.0f);
		hash.Add("to",1.0f);
		hash.Add("time",2f);
		hash.Add("onupdate","SplashWhiteBg");
		hash.Add("oncompletetarget",gameObject);
		hash.Add("oncomplete","EndingEndProcess");
		hash.Add("easetype",iTween.EaseType.linear);
		iTween.ValueTo(gameObject,hash);
	}
	void SplashWhiteBg(float value){
		black.GetComponent<Image>().color = new Color(0f,0f,0f,value);
	}

	IEnumerator EndingEndProcess() {
		// The unlock and the girl's end data are written before SaveAllData, so the save includes
		// them. The half-second waits space out the flag changes, the save and the scene load.
		gameData.unlockEndingData[unlockEnding] = true;
		gameData.EndGirlData(unlockEnding);
		gameData.endingFlg = false;
		yield return new WaitForSeconds(0.5f);
		gameData.SaveAllData();
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("NameMaking");
	}

    private string[] ChangeGirlName(string[] text) {
        string[] retValue = new string[text.Length];

        for (int i = 0; i < text.Length; ++i) {
            // Every [娘] token becomes gameData.activeGirl.name and every [改行] token becomes a
            // newline. The result goes into a new array and the input is left as it was.
            retValue[i] = text[i].Replace("[娘]", gameData.activeGirl.name);
            retValue[i] = retValue[i].Replace("[改行]", "\n");
        }

        return retValue;
    }
}
