/*
 * Plays the main story scene. It picks one of three story texts by the active girl's age, puts her
 * name into it and sets its background. It then fades in from black, scrolls the text to a set
 * height, fades back to black and calls Skip. Skip moves the lower panel in, passes game time and
 * destroys this object; it is also public for direct use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainStoryController : MonoBehaviour 
{
    public GameObject story_1;
    public GameObject story_2;
    public GameObject story_3;
    public GameObject fadeOutObj;
    public Image fadeOut;
    public Image mainStroryBg;

    GameData gameData;
    GameManager gameManager;

    void Awake()
    {
        gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }


    void Start()
    {
        SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.OPENING,0.6f,true);

        float scrollPos = 0.0f;
        GameObject activeStory = null;
        // Age 13 and every age other than 15 or 17 use story 1. Each case has its own scroll
        // target y.
        switch(gameData.activeGirl.age)
        {
            case 13:
                story_1.SetActive(true);
                // Every "[娘]" placeholder in the text is replaced with the girl's name.
                story_1.GetComponent<Text>().text = story_1.GetComponent<Text>().text.Replace("[娘]", gameData.activeGirl.name);
                scrollPos = 1840;
                activeStory = this.story_1;
                DownloadFileController.Instance.SetSprite(mainStroryBg, "mainstory_1");
                break;
            case 15:
                story_2.SetActive(true);
                story_2.GetComponent<Text>().text = story_2.GetComponent<Text>().text.Replace("[娘]", gameData.activeGirl.name);
                scrollPos = 1440;
                activeStory = this.story_2;
                DownloadFileController.Instance.SetSprite(mainStroryBg, "mainstory_2");
                break;
            case 17:
                story_3.SetActive(true);
                story_3.GetComponent<Text>().text = story_3.GetComponent<Text>().text.Replace("[娘]", gameData.activeGirl.name);
                scrollPos = 1520;
                activeStory = this.story_3;
                DownloadFileController.Instance.SetSprite(mainStroryBg, "mainstory_3");
                break;
            default:
                story_1.SetActive(true);
                story_1.GetComponent<Text>().text = story_1.GetComponent<Text>().text.Replace("[娘]", gameData.activeGirl.name);
                scrollPos = 1840;
                activeStory = this.story_1;
                DownloadFileController.Instance.SetSprite(mainStroryBg, "mainstory_1");
                break;
        }

        StartCoroutine(FadeInMainStory(scrollPos,activeStory));
    }

    IEnumerator FadeInMainStory(float endPosition,GameObject scrollStory)
    {
        this.fadeOutObj.SetActive(true);
        Hashtable hash = new Hashtable();
        hash.Add("from", 1.0f);
        hash.Add("to", 0.0f);
        hash.Add("time", 3.0f);
        hash.Add("onupdate", "ProcFadeOut");
        iTween.ValueTo(this.gameObject, hash);

        // The wait matches the 3 s tween, so the overlay is hidden only after it has fully
        // cleared.
        yield return new WaitForSeconds(3.0f);

        this.fadeOutObj.SetActive(false);
        ScrollStory(endPosition,scrollStory);

    }

    void ScrollStory(float position,GameObject obj)
    {
        Hashtable hash = new Hashtable();
        hash.Add("y", position);
        // The tween uses a speed rather than a time, so the scroll duration depends on how far the
        // text has to move.
        hash.Add("speed", 50.0f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);
        // iTween calls this method by name on this object when the scroll ends.
        hash.Add("oncomplete", "FadeOutMainStory");
        hash.Add("oncompletetarget", this.gameObject);
        iTween.MoveTo(obj, hash);
    }

    IEnumerator FadeOutMainStory()
    {
        this.fadeOutObj.SetActive(true);
        Hashtable hash = new Hashtable();
        hash.Add("from", 0.0f);
        hash.Add("to", 1.0f);
        hash.Add("time", 3.0f);
        hash.Add("onupdate", "ProcFadeOut");
        iTween.ValueTo(this.gameObject, hash);

        // The wait runs one second past the 3 s fade, so the screen stays black briefly before
        // Skip.
        yield return new WaitForSeconds(4.0f);
        Skip();
    }

    void ProcFadeOut(float value)
    {
        // Black with the given alpha: 1 covers the screen fully and 0 is fully clear.
        fadeOut.color = new Color(0,0,0,value);
    }

    public void Skip()
    {
        GameObject.Find("Set_UI").GetComponent<UIManager>().MoveUnderPanel(Constant.PANEL_TO_INOUT.TO_IN);
        gameManager.PassTime();
        Destroy(this.gameObject);
    }
}//@clzz end
