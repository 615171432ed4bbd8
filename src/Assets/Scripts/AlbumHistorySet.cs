/*
 * Shows the history of one saved daughter record from gameData.saveData.girlsArray. Awake keeps
 * the array and parents the panel, Start selects the last record, and SelectDaughter switches to
 * another index. Each selection first hides the optional stage and ending images, then re-enables
 * only those whose saved values are non-zero. The selected record's name and ending index are kept
 * so that StartEndingReplay can pass them to the replay prefab; EndingButton reaches that method
 * by finding this panel through its set name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AlbumHistorySet : MonoBehaviour
{
	private GameData gameData;
	private ArrayList musumeDataArry;

	// 選択したキャラ.
	public int musumeNo;

	public Text activeDaughterName;
	public Image[] activeDaughterStages;
	public Image activeDaughterEnding;

	private string charaNameToEnding;
	private int charaEndingNo;

	public GameObject endingReviewPref;
	public GameObject statusWindowPref;

	public GameObject historyScrollView;
	public GameObject itemBase;

	/// <summary>
	/// 生成したキャラクターの情報を格納
	/// </summary>
	public SaveData.GirlsData activeHistoryGirl = null;

	/// <summary>
	/// Awake処理(オブジェクト生成時に呼ばれる)
	/// </summary>
	void Awake()
	{
		name = Constant.ALBUM_SET_NAME[(int) Constant.ALBUM_SETS.HIST];

		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		musumeDataArry = gameData.saveData.girlsArray;

		transform.SetParent(GameObject.Find("SetBase").transform, false);

		if (GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("AlbumHistory");
		}
	}
	// Use this for initialization
	void Start()
	{
		// Defaults to the last record in the array.
		musumeNo = musumeDataArry.Count - 1;
		MakeMusumeList();
	}
	//choice
  	public void SelectDaughter(int no)
	{
		// Clears every tagged selector first; the tapped HistoryButton re-enables its own selector
		// after this returns.
		ResetSelector();
		musumeNo = no;
		MakeMusumeList();
	}

	/// <summary>
	/// 娘リスト生成
	/// </summary>
	private void MakeMusumeList()
	{
		activeHistoryGirl = (SaveData.GirlsData)musumeDataArry[musumeNo];
		int step = activeHistoryGirl.step;
		int stage01 = activeHistoryGirl.stage_1;
		int stage02 = activeHistoryGirl.stage_2;
		int stage03 = activeHistoryGirl.stage_3;
		int ending = activeHistoryGirl.ending;

		// Hides stage slots 1 to 3 and the ending image, so images from the previous selection do
		// not linger when the new record holds zeros.
		ResetMusumePlace();

		activeDaughterName.text = activeHistoryGirl.name;
		charaNameToEnding = activeHistoryGirl.name;
		charaEndingNo = activeHistoryGirl.ending;

		//ここから各初期化-------------------------
		activeDaughterStages[0].sprite = Resources.Load<Sprite>(Constant.ALBUM_HISTORY_UPPER_LIST_FILE + 0);

		// Stage sprites share one numbered sequence: slot 0 always uses index 0, stage_1 uses its
		// value directly, stage_2 adds 5 and stage_3 adds 10, so stage_2 = 3 loads index 8.
		if (activeHistoryGirl.stage_1 != 0)
		{
			activeDaughterStages[1].enabled = true;
			activeDaughterStages[1].sprite = Resources.Load<Sprite>(Constant.ALBUM_HISTORY_UPPER_LIST_FILE + activeHistoryGirl.stage_1);
		}

		if (activeHistoryGirl.stage_2 != 0)
		{
			activeDaughterStages[2].enabled = true;
			activeDaughterStages[2].sprite = Resources.Load<Sprite>(Constant.ALBUM_HISTORY_UPPER_LIST_FILE + (5 + activeHistoryGirl.stage_2));
		}
		if (activeHistoryGirl.stage_3 != 0)
		{
			activeDaughterStages[3].enabled = true;
			activeDaughterStages[3].sprite = Resources.Load<Sprite>(Constant.ALBUM_HISTORY_UPPER_LIST_FILE + (10 + activeHistoryGirl.stage_3));
		}
		// The values 0 and 99 show no ending image; any other value loads the two-digit ending
		// sprite, so ending 4 loads the suffix "04".
		if (activeHistoryGirl.ending != 0 && activeHistoryGirl.ending != 99)
		{
			activeDaughterEnding.enabled = true;
			activeDaughterEnding.sprite = Resources.Load<Sprite>(Constant.ALBUM_ENDING_FILE + activeHistoryGirl.ending.ToString("00"));
		}
	}


	//娘情報初期化
	private void ResetMusumePlace()
	{
		activeDaughterStages[1].enabled = false;
		activeDaughterStages[2].enabled = false;
		activeDaughterStages[3].enabled = false;
		activeDaughterEnding.enabled = false;
	}

	/// <summary>
	/// 娘リストのセレクター消去
	/// </summary>
	private void ResetSelector()
	{
		// Selectors are found by tag across the whole scene, not only within this panel.
		GameObject[] sel = GameObject.FindGameObjectsWithTag("AlbumHistorySelector");
		foreach (GameObject n in sel)
		{
			n.GetComponent<Image>().enabled = false;
		}
	}

	/// <summary>
	/// タイトルを選択した時の処理
	/// </summary>
	public void OnClickStatusWindow()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
		GameObject tmp = Instantiate(statusWindowPref) as GameObject;
	}

	//エンディング再生する
	public void StartEndingReplay()
	{
		GameObject tmp = Instantiate(endingReviewPref) as GameObject;
		tmp.GetComponent<EndingManagerForAlbum>().StartEnding(charaEndingNo, charaNameToEnding);
	}
}
