/*
 * Builds the album's paged grid of ending buttons. Awake names the panel and parents it under
 * SetBase. Start computes the last page index, draws the first page and shows the unlock
 * percentage. The prev and next handlers wrap the page around before redrawing. Unlocked endings
 * get their own image and a live button, while locked ones get a shared back sprite and a disabled
 * button. SelectEndingButton is the handler name that AlbumButtonEnding sends when tapped.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// アルバムのエンディングにセットするスクリプト
/// </summary>
public class AlbumEndingSet : MonoBehaviour
{
	/// <summary>
	/// Buttons per page, which is also the page stride, so page 1 covers endings 6 to 11.
	/// </summary>
	const int ENDING_IN_PAGE = 6;

	//各エンディングのボタン
	public GameObject albEndingButon;
	public GameObject btnPrev;  //ページ送りボタン（前）
	public GameObject btnNext;  //ページ送りボタン（次）
	public GameObject endingDetailWindow;
	public Sprite endingBackSprite;
	public Text lblComp;

	private GameObject game;
	private GameData gameData;
	private int page;
	private int maxPage;

	/// <summary>
	/// Awake処理(オブジェクト生成時に呼ばれる)
	/// 使用する変数の初期化
	/// </summary>
	void Awake()
	{
		name = Constant.ALBUM_SET_NAME[(int) Constant.ALBUM_SETS.ENDING];

		game = GameObject.FindGameObjectWithTag("GameData");
		gameData = game.GetComponent<GameData>();

		transform.SetParent(GameObject.Find("SetBase").transform, false);

		lblComp.text = "0 %";
		page = 0;

		if (GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("AlbumEnding");
		}
	}

	// Use this for initialization
	void Start()
	{
		// Integer division gives the last zero-based page; for example 13 endings give (13 - 1) /
		// 6 = 2, so pages 0 to 2 hold 6, 6 and 1 buttons.
		maxPage = Mathf.FloorToInt((Constant.MAX_ENDING_COUNT - 1)/ENDING_IN_PAGE);
		MakeEndingPage();

		int cnt = 0;
		for (int i = 0; i < gameData.unlockEndingData.Length; i++)
		{
			if(gameData.unlockEndingData[i])
			{
				cnt++;
			}
		}
		// Rounds the unlocked share up, so 1 unlocked out of 12 shows 9 % (8.33 rounded up).
		lblComp.text = Mathf.CeilToInt(((float)cnt / (float)gameData.unlockEndingData.Length) * 100).ToString() + " %";
	}

	#region "エンディング、ページ移動"
	/// <summary>
	/// ページ送りボタンタップ処理
	/// </summary>
	public void SelectPrevButton()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
		page--;
		if (page < 0)
		{
			page = maxPage;
		}
		MakeEndingPage();
	}

	/// <summary>
	/// ページ送りボタンタップ処理
	/// </summary>
	public void SelectNextButton()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
		page++;
		if (page > maxPage)
		{
			page = 0;
		}
		MakeEndingPage();
	}
	#endregion

	/// <summary>
	/// エンディングページ作成
	/// </summary>
	private void MakeEndingPage()
	{
		foreach (Transform n in GameObject.Find("endingBtnBase").transform)
		{
			Destroy(n.gameObject);
		}

		// Walks this page's slice of indices and stops at MAX_ENDING_COUNT, so the last page can
		// be partly filled.
		for (int i = (page * ENDING_IN_PAGE); i < ((page * ENDING_IN_PAGE) + ENDING_IN_PAGE); i++)
		{
			if (i >= Constant.MAX_ENDING_COUNT)
			{
				return;
			}
			GameObject tmp = Instantiate(albEndingButon) as GameObject;
			tmp.transform.SetParent(GameObject.Find("endingBtnBase").transform, false);
			// The name carries the index that AlbumButtonEnding parses back out when the button is
			// tapped.
			tmp.name = "btnEnding_" + i;
			if (gameData.unlockEndingData[i])
			{
				tmp.GetComponent<Image>().sprite = Resources.Load<Sprite>(Constant.ALBUM_ENDING_FILE + i.ToString("00"));
				tmp.GetComponent<Button>().enabled = true;
			}
			else
			{
				tmp.GetComponent<Image>().sprite = endingBackSprite;
				tmp.GetComponent<Button>().enabled = false;
			}
		}
	}

	/// <summary>
	/// エンディング選択処理
	/// </summary>
	public void SelectEndingButton(int endingNo)
	{
		GameObject tmp = Instantiate(endingDetailWindow) as GameObject;
		tmp.GetComponent<EndingManagerForAlbum>().StartEnding(endingNo, "妹");
	}
}
