/*
 * Drives the album's per-character detail popup: a character preview with clothes, room and face
 * sheets that slide up from below, plus screenshot sharing. Awake moves the window under the popup
 * parent and caches GameData, KakinItemController and DownloadFileController. InitDaughterDetail
 * must run next, because it builds the clothes list, spawns the character that ChangeCostume and
 * ChangeFace change, and creates the sheets. Item buttons call ChangeCostume and ChangeReform,
 * which record the selection that GetSelectCostumeNo and GetSelectReformNo read back. activeTab
 * records which sheet is up, so ChangeActiveTab can toggle or swap sheets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class AlbumDetail : MonoBehaviour {
    private GameData gameData;
    private GameObject gameManager;
    
    private KakinItemController kakinItemController;
    private DownloadFileController downloadFileController;
    
    //画像プレハブ
    public GameObject clothParts;
    public GameObject roomParts;
    public GameObject faceParts;
    public GameObject charactorPlace;
    
    //セットするグループオブジェクト
    public GameObject clothSetObject;
    public GameObject reformSetObject;
    public GameObject faceSetObject;
    
    public Button decideBtn;
    
    //各装飾アイテム
    private GameObject clothSet;
    private GameObject reformSet;
    private GameObject faceSet;
    private GameObject chara;
    
    //各選択データ
    private KakinClothesItemData selectClothData;
    /// <summary>
    /// selectClothData and selectReformData stay null until the first ChangeCostume or ChangeReform
    /// call, and the matching Get...No method reports 0 until then.
    /// </summary>
    private KakinReformItemData selectReformData;
    
    //キャラクター番号
    private int charaNo;
    
    //アクティブタブ状態
    private enum TAB
    {
        CLOTH,   //服装タブ
        REFORM,  //リフォームタブ
        FACE,    //表情タブ
        NONE,    //どれもアクティブじゃない
        
    };
    /// <summary>
    /// Records which sheet is currently raised; NONE means all sheets are down.
    /// </summary>
    private TAB activeTab;
    
    void Awake()
    {
        this.name = Constant.GO_ALBUM_DAUGHTER_DETAIL_WINDOW;
        this.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform, false);
        
        gameData = GameObject.FindGameObjectWithTag ("GameData").GetComponent <GameData>();
        this.gameManager = GameObject.FindGameObjectWithTag ("GameManager");
        
        this.kakinItemController = this.gameManager.GetComponent<KakinItemController>();
        this.downloadFileController = this.gameManager.GetComponent<DownloadFileController>();
        
        // Starting at NONE makes the first ChangeActiveTab take the default branch, which only
        // raises a sheet.
        this.activeTab = TAB.NONE;
    }
    
    //初期化
    public void InitDaughterDetail( int charNo )
    {
        this.charaNo = charNo;
        
        // Fills the controller's girlStepClothesDataList for this character; AlbumClothScrollView
        // reads that list when it sizes and fills its items.
        this.kakinItemController.CreateGirlStepClothesList( charNo );
        

        //キャラクター作成
        this.chara = UnityEngine.Object.Instantiate( UnityEngine.Resources.Load( Constant.CHARA_PREFAB + "chara" + charNo ) ) as GameObject;
        // The prefab loaded above is CHARA_PREFAB + "chara" + charNo, so charNo 2 loads "chara2".
        // The fixed name and parent set here place it in the preview slot.
        this.chara.name = "albumDetailChara";
        this.chara.transform.SetParent( this.charactorPlace.transform, false );
        this.chara.GetComponent<CharactorTap>().SetCharaNo( 0 ); //0 = デフォルトの表情
        
        this.CreateSheets();

        // The room background starts at the built-in bg_home_0, the same image ChangeReform uses
        // for reform item 0.
        this.transform.Find("detailFrame/roombg").gameObject.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<UnityEngine.Sprite>( Constant.REFROM_IMG_PATH + "bg_home_0") ;
    }
    
    //タブごとのシート作成
    private void CreateSheets()
    {
        //服装
        this.clothSet = Object.Instantiate( this.clothParts );
        this.clothSet.transform.SetParent(this.clothSetObject.transform, false );
        
        //リフォーム
        this.reformSet = Object.Instantiate( this.roomParts );
        this.reformSet.transform.SetParent(this.reformSetObject.transform, false );
    }
    
    //アクティブタブ
    public void ChangeActiveTab( int tabNo )
    {
        //アクティブにするシートオブジェクト
        GameObject setObject;
        // 0 selects the clothes sheet, 1 the reform sheet, and any other number the face sheet.
        if ( tabNo == 0 )
        {
            setObject = this.clothSetObject;
        }
        else if ( tabNo == 1 )
        {
            setObject = this.reformSetObject;
        }
        else
        {
            setObject = this.faceSetObject;
        }
        
        //一番上に持ってくる
        setObject.transform.SetAsLastSibling();
        
        // Pressing the tab whose sheet is already up lowers that sheet and leaves no tab active.
        // Pressing another tab lowers the current sheet and raises the new one. With no tab
        // active, the new sheet is only raised. Example: clothes up and tabNo 1 lowers the clothes
        // sheet, raises reform, and sets activeTab to REFORM.
        switch ( this.activeTab )
        {
            case TAB.CLOTH:  //服装
                //服装タブだった場合
                if ( tabNo == 0 )
                {
                    //既にアクティブなタブを選択したので格納処理
                    this.FadeOutSheet( this.clothSetObject );
                    
                    //タブ状態を未選択に
                    this.activeTab = TAB.NONE;
                }
                else //他のタブだった場合
                {
                    //前のタブ格納
                    this.FadeOutSheet( this.clothSetObject );
                    
                    //新しいタブを表示
                    this.FadeInSheet( setObject );
                    
                    this.SetActiveTab( tabNo );
                }
                break;
                
            case TAB.REFORM:  //リフォーム
                //リフォームタブだった場合
                if ( tabNo == 1 )
                {
                    //既にアクティブなタブを選択したので格納処理
                    this.FadeOutSheet( this.reformSetObject );
                    
                    //タブ状態を未選択に
                    this.activeTab = TAB.NONE;
                }
                else //他のタブだった場合
                {
                    //前のタブ格納
                    this.FadeOutSheet( this.reformSetObject );
                    
                    //新しいタブを表示
                    this.FadeInSheet( setObject );
                    
                    this.SetActiveTab( tabNo );
                }
                break;
                
            case TAB.FACE:  //表情
                //表情タブだった場合
                if ( tabNo == 2 )
                {
                    //既にアクティブなタブを選択したので格納処理
                    this.FadeOutSheet( this.faceSetObject );
                    
                    //タブ状態を未選択に
                    this.activeTab = TAB.NONE;
                }
                else //他のタブだった場合
                {
                    //前のタブ格納
                    this.FadeOutSheet( this.faceSetObject );
                    
                    //新しいタブを表示
                    this.FadeInSheet( setObject );
                    
                    this.SetActiveTab( tabNo );
                }
                break;
                
            default:   //未選択だった
                //新しいタブを表示
                this.FadeInSheet( setObject );
                
                this.SetActiveTab( tabNo );
                break;
        }
    }
    
    //アクティブなタブ状態の変更
    private void SetActiveTab( int tabNo )
    {
        // Numbers outside 0 to 2 map to NONE.
        switch ( tabNo )
        {
            case 0:
                this.activeTab = TAB.CLOTH;
                break;
                
            case 1:
                this.activeTab = TAB.REFORM;
                break;
                
            case 2:
                this.activeTab = TAB.FACE;
                break;
                
            default:
                this.activeTab = TAB.NONE;
                break;
        }
    }
    
    //すべてのタブを閉じる
    private void CloseAllTab()
    {
        // Lowers all three sheets; activeTab is left unchanged.
        this.FadeOutSheet( this.clothSetObject );
        this.FadeOutSheet( this.reformSetObject );
        this.FadeOutSheet( this.faceSetObject );
    }
    
    //シートをフェードイン
    private void FadeInSheet( GameObject obj )
    {
        // Tweens only the local y to -76.6 over 0.3 seconds, which is the raised position.
        // FadeOutSheet uses the same tween with -255, the lowered position.
        var hash = new Hashtable();
        hash.Add( "y", -76.6f );
        hash.Add( "time", 0.3f );
        hash.Add( "easetype", iTween.EaseType.easeInOutQuint );
        hash.Add( "islocal", true );
        iTween.MoveTo( obj, hash );
    }
    
    //シートをフェードアウト
    private void FadeOutSheet( GameObject obj )
    {
        // Lowered position; x and z keep their current values.
        var hash = new Hashtable();
        hash.Add( "y", -255f );
        hash.Add( "time", 0.3f );
        hash.Add( "easetype", iTween.EaseType.easeInOutQuint );
        hash.Add( "islocal", true );
        iTween.MoveTo( obj, hash );
    }
    
    //服装選択
    public void ChangeCostume( KakinClothesItemData data )
    {
        this.selectClothData = data;
        
        Image body = this.chara.transform.Find("CharactorBody").gameObject.GetComponent<Image>();
        // Item 0 is the default body loaded from Resources. Other items load through
        // DownloadFileController under a key such as "chara_1_body_3" for character 1 and item 3.
        if (data.itemNo == 0)
        {
            body.sprite = Resources.Load<Sprite>(Constant.CHARACTOR_BODY_PATH + "chara" + this.charaNo + "body_full");
        }
        else
        {
            this.downloadFileController.SetSprite( body, "chara_" + this.charaNo.ToString() + "_body_" + data.itemNo );
        }
    }
    
    //リフォーム選択
    public void ChangeReform( KakinReformItemData data )
    {
        this.selectReformData = data;
        UnityEngine.UI.Image bg = this.transform.Find("detailFrame/roombg").gameObject.GetComponent<Image>();

        Debug.Log(data.itemNo);

        // Item 0 is the built-in room. Other items load through DownloadFileController, so item 4
        // uses "bg_home_4".
        if (data.itemNo == 0)
        {
            bg.sprite = Resources.Load<Sprite>( Constant.REFROM_IMG_PATH + "bg_home_0");
        }
        else
        {
            this.downloadFileController.SetSprite( bg, "bg_home_" + data.itemNo );
        }
    }


    //表情ボタンを押す
    public void ChangeFace( int faceNo )
    {
        SoundManager.Instance.PlaySE( SoundManager.ENUM_SE.SELECT, 0.7f );

        //適応
        var charactorTap = this.chara.GetComponent <CharactorTap>();
        
        charactorTap.AlbumChangeFace( faceNo );
    }

    //選択中の服装番号
    public int   GetSelectCostumeNo()
    {
        if ( this.selectClothData == null )
        {
            return  0;
        }
        
        return this.selectClothData.itemNo;
    }
    
    //選択中のリフォーム番号
    public int   GetSelectReformNo()
    {
        if ( this.selectReformData == null )
        {
            return  0;
        }
        
        return this.selectReformData.itemNo;
    }


    //twitter共有
    public void OnClickShare()
    {
        // Runs as a coroutine so it can wait between capturing the screenshot and sharing it.
        StartCoroutine(ShareProcess());
    }

    IEnumerator ShareProcess()
    {
        // Google Analytics ログ送信
        if ( GoogleAnalytics.instance )
        {
            GoogleAnalytics.instance.LogEvent("Album" , "AlbumShare");
        }

        SoundManager.Instance.PlaySE ( SoundManager.ENUM_SE.SELECT, 0.7f );

        //シェアする画像生成
        string  msg = string.Empty;
        string path = string.Empty;
        string url = string.Empty;
        
        // The capture is written to a file. The half-second wait below gives it time to be written
        // before its path under persistentDataPath is passed to SocialConnector.
        Application.CaptureScreenshot ("image.png" );
        
        //スクリーンショット書き込み待ち
        yield return new WaitForSeconds (0.5f);
        
        //スクリーンショットのファイルパス
        path =  Application.persistentDataPath + "/image.png";
        
        // Random.Range with ints excludes the upper bound, so the index can be any value from 0 to
        // Length - 1.
        int rand = Random.Range( 0, Constant.TWTSTRING_ALBUM_MSG.Length );
        string randomMsg = Constant.TWTSTRING_ALBUM_MSG[rand];
        
        //シェアメッセージ作成
        msg = Constant.TWTSTRING_ALBUM_DETAIL + randomMsg + "\r\n";
        
        //URL
        url = Constant.TWITTER_URL_ANDROID;
        
        SocialConnector.Share (msg, url, path );
    }

    //クローズ
    public void OnClickClose()
    {
        Destroy( this.gameObject );
    }
}
