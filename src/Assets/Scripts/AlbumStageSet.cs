/*
 * Builds the album's board of stage buttons, paged by age. Page 0 shows one centred button, and
 * every later page shows five buttons in a cross layout. Awake parents the panel and draws page 0.
 * The prev and next handlers change the page without wrapping and then redraw. Each button's name
 * and sprite use a global stage number, and SelectStageButton opens the detail window with the
 * number it is given.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// アルバムの本編ストーリーにセットするスクリプト
/// </summary>
public class AlbumStageSet : MonoBehaviour
{

	//娘の今
	public GameObject daughterButon; //ストーリー用ボタン
	public GameObject btnPrev;  //ページ送りボタン（前）
	public GameObject btnNext;  //ページ送りボタン（次）
	public Text lblAge;  //年齢ラベル

	public GameObject stageDetailWindow;

	//娘の今　各ボタンの位置情報（ひとつしかない場合）
	private Vector2 POSITION_BUTTON_ONE = new Vector2(0f, 0f);
	//娘の今　各ボタンの位置情報（５つの場合）
	private Vector2[] POSITION_BUTTON_FIVE = { new Vector2(0f, 0f), new Vector2(-110f, 110f), new Vector2(-110f, -110f), new Vector2(110f, 110f), new Vector2(110f, -110f) };

	private GameObject game;
	private GameData gameData;
	private int page;

	
	/// <summary>
	/// Awake処理(オブジェクト生成時に呼ばれる)
	/// 使用する変数の初期化
	/// </summary>
	void Awake()
	{
		name = Constant.ALBUM_SET_NAME[(int) Constant.ALBUM_SETS.DAUGHTER];

		game = GameObject.FindGameObjectWithTag("GameData");
		gameData = game.GetComponent<GameData>();

		transform.SetParent(GameObject.Find("SetBase").transform, false);

		page = 0;
		if (GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("AlbumDaughter");
		}
		MakeDaughterPage();
	}

	#region "娘の今、ページ移動"
	/// <summary>
	/// ページ送りボタンタップ処理
	/// </summary>
	public void SelectPrevButton()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
		page--;
		MakeDaughterPage();
	}

	/// <summary>
	/// ページ送りボタンタップ処理
	/// </summary>
	public void SelectNextButton()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
		page++;
		MakeDaughterPage();
	}

	/// <summary>
	/// 娘の今ページ作成
	/// </summary>
	private void MakeDaughterPage()
	{
		foreach (Transform n in GameObject.Find("stageBtnBase").transform)
		{
			Destroy(n.gameObject);
		}

		if (page == 0)
		{
			btnPrev.SetActive(false);
		}
		else
		{
			btnPrev.SetActive(true);
		}
		// Hiding Next at ALB_MAX_STAGE_PAGE and Prev at page 0 is what keeps page inside
		// ALB_AGE_STRINGS and unlockStageData, since the handlers do not clamp it.
		if (page == Constant.ALB_MAX_STAGE_PAGE)
		{
			btnNext.SetActive(false);
		}
		else
		{
			btnNext.SetActive(true);
		}
		lblAge.text = Constant.ALB_AGE_STRINGS[page];

		if (page == 0)
		{
			GameObject tmp = Instantiate(daughterButon) as GameObject;
			tmp.transform.SetParent(GameObject.Find("stageBtnBase").transform, false);
			tmp.transform.localPosition = POSITION_BUTTON_ONE;
			tmp.GetComponent<Image>().sprite = Resources.Load<Sprite>(Constant.ALBUM_DAUGHTER_FILE + "0");
			tmp.name = "btnDaughter_0";
		}
		else
		{
			for (int i = 0; i < 5; i++)
			{
				GameObject tmp = Instantiate(daughterButon) as GameObject;
				tmp.transform.SetParent(GameObject.Find("stageBtnBase").transform, false);
				tmp.transform.localPosition = POSITION_BUTTON_FIVE[i];
				// The global stage number is (page - 1) * 5 + slot + 1, so page 2 slot 0 is stage
				// 6; the single button on page 0 is stage 0.
				tmp.name = "btnDaughter_" + ((page - 1) * 5 + (i + 1));
				// unlockStageData is indexed by page minus one and by slot; locked stages load the
				// same sprite name with an "_s" suffix and get a disabled button.
				if (gameData.unlockStageData[page - 1, i])
				{	
					tmp.GetComponent<Image>().sprite = Resources.Load<Sprite>(Constant.ALBUM_DAUGHTER_FILE + ((page-1) * 5 + (i+1)));
					tmp.GetComponent<Button>().enabled = true;
				}
				else
				{
					tmp.GetComponent<Image>().sprite = Resources.Load<Sprite>(Constant.ALBUM_DAUGHTER_FILE + ((page - 1) * 5 + (i + 1)) + "_s");
					tmp.GetComponent<Button>().enabled = false;
				}
			}
		}
	}

	//娘の今、ステージボタン選択
	public void SelectStageButton(int stepNo)
	{
		GameObject tmp = Instantiate(stageDetailWindow) as GameObject;
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
		tmp.GetComponent<AlbumDetail>().InitDaughterDetail(stepNo);
	}

	#endregion
}
