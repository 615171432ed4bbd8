/*
 * Runs the background shop. A tapped row sets selectNo as an index into crystalReformDataList,
 * loads that background from a file into the preview, and enables decide. DecideButtonProcess then
 * opens a shortage popup or a KakinReformAlert, whose Yes calls BuyReformBg by name. BuyReformBg
 * spends the crystals cached earlier, records itemNo in gameData.reformList, removes the entry,
 * saves and rebuilds the row parts. Index 0 is never shown as a row and is treated as a random
 * choice in the preview.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.IO;

public class KakinReformWindow : MonoBehaviour {
    private GameObject game;
    private GameData gameData;

    private KakinItemController kakinItemController;

    public GameObject decideBtn;
    public GameObject shortageAlert;
    public GameObject reformAlert;
    public Transform charaPlace;

    public GameObject reformParts;//模様替え
    public GameObject selectBgObj;//選択中の背景
    public Image selectBgImg;//選択中の背景

    /// <summary>
    /// This is an index into crystalReformDataList, which matches the button's btnNo because
    /// buttons start counting at 1.
    /// </summary>
    private int selectNo = 0;
    private bool decideFlg = false;
    private int reform_crystal = 0;
    public int selectBtnNo = 0;

// 初期化処理
    void Awake()
    {
		game = GameObject.FindGameObjectWithTag("GameData");
		gameData = game.GetComponent<GameData>();
        kakinItemController = GameObject.FindGameObjectWithTag("GameManager").GetComponent<KakinItemController>();

		if(GoogleAnalytics.instance){
			GoogleAnalytics.instance.LogScreen("KakinReform");
		}
    }

	// 実行開始
	void Start () {
		// KakinReformAlert finds the window through this name when it sends SetReformBg or
		// BuyReformBg.
		this.name = Constant.GO_MAIN_KAKINREFORM_WINDOW;

		// Named "reformParts" so BuyReformBg can find this instance by name and replace it after a
		// purchase.
		GameObject parts = Instantiate(reformParts);
		parts.transform.SetParent(this.gameObject.transform, false);
		parts.name = "reformParts";
		selectBgObj.SetActive(false);
		decideBtn.GetComponent<Button>().enabled = false;
    }

    //戻るボタンを押したときの処理
    public void ReturnKakinselect()
    {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		GameObject window = GameObject.Find(Constant.GO_MAIN_SHOP_SELECT_WINDOW);
		window.GetComponent<ShopSelectWindow>().BtnActive();
		Hashtable ht = new Hashtable();
		ht.Add("y", 854f);
		ht.Add("time", 0.2f);
		ht.Add("islocal", true);		
        ht.Add("easetype", iTween.EaseType.linear);
        ht.Add("oncompletetarget", gameObject);
        ht.Add("oncomplete", "DestroyWindow");
        iTween.MoveTo(gameObject, ht);
		
		ht = new Hashtable();
		ht.Add("y", 0f);
		ht.Add("time", 0.2f);
		ht.Add("islocal", true);		
		ht.Add("easetype", iTween.EaseType.linear);
		iTween.MoveTo(window, ht);
    }

	private void DestroyWindow()
	{
		Destroy (this.gameObject);
	}

	//ボタンを押したときの処理
	public void SelectButton(int btnNo){
		//情報行列にボタン番号を入れ直して、描き直す	
		selectNo = btnNo;
			
		ChangeReform();
		decideBtn.GetComponent<Button>().enabled = true;
	}

	//背景着せ替えの表示
	private void ChangeReform(){
		// Stopping by name before starting means only the latest selection's load can still set
		// the preview image.
		StopCoroutine("ChangeReformProc");
		StartCoroutine("ChangeReformProc");
	}

	private IEnumerator ChangeReformProc(){
		// Index 0 loads no image and leaves the preview as it was.
		if(selectNo == 0){//ランダム選択
		}else{//背景選択
            string path = Constant.WITTE_FILE_PATH;
			KakinReformItemData itemData = (KakinReformItemData)kakinItemController.crystalReformDataList[selectNo];
            // For itemNo 4, for example, the file is "bg_home_4.png". Its existence is checked
            // under persistentDataPath, but it is read through Constant.WITTE_FILE_PATH. A missing
            // file leaves the preview unchanged.
            string reformName = "bg_home_" + itemData.itemNo + ".png";
            if (System.IO.File.Exists(Application.persistentDataPath + "/" + reformName))
            {
                WWW www = new WWW(path + reformName);
                // Yields one frame at a time until the WWW request finishes.
                while (www.isDone == false)
                    yield return null;

                Texture2D tex2D = www.textureNonReadable;
                // The sprite covers the whole texture, with the pivot at the bottom-left corner.
                Sprite texture_sprite = Sprite.Create(tex2D, new Rect(0, 0, tex2D.width, tex2D.height), Vector2.zero);
				selectBgImg.sprite = texture_sprite;
				selectBgObj.SetActive(true);
		    }
        }
	}

	//フラグによって、決定ボタンの画像を変える
	public void ChangeButton(bool flg){
		// True shows the "change" image and false the "buy" image; the value is kept in decideFlg.
		decideFlg = flg;
		if(decideFlg){
			decideBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>(Constant.KAKIN_IMG_PATH + "kakinRoom_button_change");
		}else{
			decideBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>(Constant.KAKIN_IMG_PATH + "kakinRoom_button_buy");
		}
	}

	//決定ボタンを押したときの処理
    public void DecideButtonProcess()
    {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		KakinReformItemData itemData = (KakinReformItemData)kakinItemController.crystalReformDataList[selectNo];
		reform_crystal = itemData.buyCrystalNum;

		//クリスタルが足りない場合は「足りません」ポップアップを出す
		if (gameData.crystal < reform_crystal) {

			GameObject alert = Instantiate (shortageAlert);
			alert.GetComponent<KakinShopAlert>().text.text = "クリスタルの原石が足りません" + "\r\n\r\nクリスタルショップに\r\n行きますか？";
        }
        else
        {
			GameObject alert = Instantiate (reformAlert);
			alert.GetComponent<KakinReformAlert>().SetMsg(itemData.itemName);
        }
	}

    //模様替え購入処理
    public void BuyReformBg(){
        //購入処理
        gameData.crystal -= reform_crystal;
        selectBtnNo  = 0;

        //ここで、クリスタルショップの購入処理を行う。
		KakinReformItemData itemData = (KakinReformItemData)kakinItemController.crystalReformDataList[selectNo];

		if(GoogleAnalytics.instance){
			GoogleAnalytics.instance.LogEvent("模様替え購入", itemData.itemName);//Googleアナリティクス模様替え
		}

        //クリスタルショップで使う番号を変更しないように注意
        gameData.reformList.Add(itemData.itemNo);

		//今購入した背景をリストから外す
		kakinItemController.crystalReformDataList.RemoveAt(selectNo);

		gameData.crystalReformDataList = kakinItemController.crystalReformDataList;

		gameData.SaveAllData();

		//購入した背景を削除
        Destroy(GameObject.Find("reformParts"));
        
        //模様替えをセット
		GameObject parts = Instantiate(reformParts);
		parts.transform.SetParent(this.gameObject.transform, false);
		parts.name = "reformParts";
		selectBgObj.SetActive(false);
        decideBtn.GetComponent<Button>().enabled = false;
    }

	public void SelectInfo(int btnNo){
		selectBtnNo = btnNo;
	}
}
