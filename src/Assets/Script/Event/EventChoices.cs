/*
 * Fills up to five choice buttons from an event row, then reports the clicked choice number to the
 * EventManager on EventWindow and removes itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EventChoices : MonoBehaviour {
    private EventData.Param eventDataParam;

    public GameObject choices_1;
    public GameObject choices_2;
    public GameObject choices_3;
    public GameObject choices_4;
    public GameObject choices_5;

    private GameData gameData;

    void Awake () {
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
	}

    public void SetChoicesData(EventData.Param occurEventData)
    {
        eventDataParam = occurEventData;

        // 主人公の名前表記に変更
        string[] choices = eventDataParam.choices.Replace("[娘]", gameData.activeGirl.name).Split('/');

		// Choices are '/'-separated, with "-" for a hidden slot; slots past the split length are
		// hidden too, so "Yes/No/-" shows two buttons and hides slots 3 to 5. The first two slots
		// are read without a length check, so the text needs at least one '/'.
		if(choices[0] != "-"){
			choices_1.transform.Find("choices_1_txt").GetComponent<Text>().text = choices[0];
		}else{
			choices_1.SetActive(false);
		}
		if(choices[1] != "-"){
			choices_2.transform.Find("choices_2_txt").GetComponent<Text>().text = choices[1];
		}else{
			choices_2.SetActive(false);
		}
		if(choices.Length >= 3){
			if(choices[2] != "-"){
				choices_3.transform.Find("choices_3_txt").GetComponent<Text>().text = choices[2];
			}else{
				choices_3.SetActive(false);
			}
		}else{
			choices_3.SetActive(false);
		}
		if(choices.Length >= 4){
			if(choices[3] != "-"){
				choices_4.transform.Find("choices_4_txt").GetComponent<Text>().text = choices[3];
			}else{
				choices_4.SetActive(false);
			}
		}else{
			choices_4.SetActive(false);
		}
		if(choices.Length >= 5){
			if(choices[4] != "-"){
				choices_5.transform.Find("choices_5_txt").GetComponent<Text>().text = choices[4];
			}else{
				choices_5.SetActive(false);
			}
		}else{
			choices_5.SetActive(false);
		}
    }

    /// <summary>
    /// 選択肢を選択したときの処理.
    /// </summary>
    /// <param name="choiceNo">Choice no.</param>
    public void Choices_Click(int choiceNo)
    {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT,0.7f);
        // The result reaches ChoiseResult before this window goes, since Destroy is deferred to
        // the end of the frame.
        GameObject.Find ("EventWindow").GetComponent<EventManager> ().ChoiseResult (choiceNo);
        Destroy(gameObject);
	}

}
