/*
 * Shows the results gathered in AdventureResultData on the process window, optionally multiplies
 * the money through a rewarded-ad flow, and on close commits money and items to the save data. The
 * ad path runs OnClickMovieReward, then ShowWUPWindow opens GoldWUPWindow, whose close calls
 * ReflectMovieReward to animate the bonus. OnClickClose reads resultData before it destroys the
 * process window that owns that data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class AdventureResult : MonoBehaviour {

	private	ItemController	itemController;

    private const float once_doon_bairitu = 0.3f; //ダブル報酬時の一揺れの上下幅 (2倍で例えると1倍上に画面が揺れて 1倍下に画面が揺れる）

	public Text txtMaxCombo;
	public Text txtPerfect;
	public Text txtNice;
	public Text txtMiss;
	public Text txtMoney;

    public GameObject btnClose;


    public GameObject itemSet;
	public GameObject btnReward;
	public GameObject resultGoldWUPWindow;
	public Transform itemBaseTrans;
	private AdventureResultData resultData;

	void Awake(){
        // Disabling vSync lets targetFrameRate take effect, so the result screen runs capped at 25
        // frames per second.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 25;

        // GoldWUPWindow finds this window by this exact name.
        name = "AdventureResultWindow";
		transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform, false);

		itemController	= GameObject.FindGameObjectWithTag("GameData").GetComponent<ItemController>();
		resultData		= GameObject.Find(Constant.GO_ADV_PROC_WINDOW).GetComponent<AdventureResultData>();

        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("AdventureResult");
        }
    }

	void Start(){
		
		// "n0" formats with group separators and no decimals, so 12345 shows as 12,345.
		txtMaxCombo.text = resultData.maxCombo.ToString("n0");
		txtPerfect.text = resultData.perfect.ToString("n0");
		txtNice.text	= resultData.nice.ToString("n0");
		txtMiss.text	= resultData.miss.ToString("n0");

        txtMoney.text = resultData.money.ToString("n0");

        //アイテムを配置する
		foreach(SaveData.MyItemData itemDetail in resultData.items){
			GameObject item = Instantiate(itemSet);
			item.transform.SetParent(GameObject.Find("advResultItemBase").transform,false);
			item.transform.Find("itemIcon").GetComponent<Image>().sprite		= Resources.Load<Sprite>(Constant.ICON_ITEM_DIR + itemDetail.itemDetail.icon);        // アイコンのセット
			item.transform.Find("itemName").GetComponent<Text>().text			= itemDetail.itemDetail.item_name;
		}
	}

    public void OnClickMovieReward()
    {
        UnityAdsManager UnityAdsManager = GameObject.FindGameObjectWithTag("AdManager").GetComponent<UnityAdsManager>();
        UnityAdsManager.ShowUnityAdsAdvWUp();
    }

    public void ShowWUPWindow()
    {
        Instantiate(resultGoldWUPWindow);
    }

    public void ReflectMovieReward()
    {
        // Both buttons are locked so the reward button cannot be pressed again and the window
        // cannot close mid-animation; close is re-enabled at the end of AnimationReward.
        btnReward.SetActive(false);
        btnClose.GetComponent<Button>().enabled = false;

        StartCoroutine(AnimationReward());
    }
    private IEnumerator AnimationReward()
    {
        // The integer Random.Range excludes its upper bound, so the money is bumped 5 to 10 times.
        int rand = Random.Range(5, 11);

        TypefaceAnimator goldTextAnimation = txtMoney.gameObject.GetComponent<TypefaceAnimator>();
        // Computed once from the starting money, so each step adds the same amount: 100 gold gives
        // 30 per step and ends between 250 and 400.
        int halfGold = Mathf.FloorToInt(resultData.money * once_doon_bairitu);
        Debug.Log(halfGold);

        for(int i = 0; i < rand; i++)
        {
            //Textの値をhalf_money分ドンする
            Hashtable hash = new Hashtable();
            hash.Add("from", resultData.money);
            hash.Add("to", resultData.money + halfGold);
            hash.Add("time", goldTextAnimation.duration);
            hash.Add("onupdate", "ChangeAnimationGold");
            // iTween calls ChangeAnimationGold by name on every update to show the counting value.
            iTween.ValueTo(gameObject, hash);

            // The stored total is raised at once, so ReflectStatus commits the boosted amount even
            // while the text is still counting.
            resultData.money += halfGold;

            goldTextAnimation.Play();

            SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUIIN);

            //アニメーション時間待ち
            yield return new WaitForSeconds(goldTextAnimation.duration);      
        }

        btnClose.GetComponent<Button>().enabled = true;
    }

    //アニメーション用　ゴールド表示変更
    private void ChangeAnimationGold(float value)
    {
        txtMoney.text = value.ToString("n0");
    }

    public void OnClickClose(){
		//状態の反映処理
		ReflectStatus();

		GameData gameData			= GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();

		// During the tutorial the tutorial manager is notified instead of counting the run and
		// stamping the last adventure time.
		if(GameObject.FindGameObjectWithTag("Tutorial")){
			GameObject.FindGameObjectWithTag("Tutorial").GetComponent<TutorialManager>().AdvResultEnd();
		} else {
            gameData.adventureCount++;
            gameData.advLastDate = System.DateTime.Now;   
        }

        SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.MAIN);
        GameObject.Find("GameManager").GetComponent<GameManager>().ChangeBtnAdvToCharge();
        GameObject.FindGameObjectWithTag("UI").GetComponent<UIManager>().MoveUnderPanel(Constant.PANEL_TO_INOUT.TO_IN);
        GameObject.FindGameObjectWithTag("UI").GetComponent<UIManager>().activeContent = UIManager.MAIN_BUTTON.HOME;
        GameObject.Find("GameManager").GetComponent<AchieveManager>().AchieveCheckAfterAdventure();

        // Saved after ReflectStatus and the counters, so the gained money, items and count are
        // written together.
        gameData.Save();
        Destroy(GameObject.Find(Constant.GO_ADV_PROC_WINDOW));
        Destroy(this.gameObject);
    }

	//現在の獲得情報を反映
	private void ReflectStatus(){
		//GameDataの参照
		GameData gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		SaveData.GirlsData activeGirl = gameData.activeGirl;

		//お金の反映
		gameData.money																 += resultData.money;

		//アイテム処理
		for(int i = 0;i < resultData.items.Count; i++){
            SaveData.MyItemData itemDetail = resultData.items[i];
            itemController.LootItemToBag(itemDetail);
		}
	}
}
