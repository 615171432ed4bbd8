/*
 * Runs the album window, where each of five tabs swaps in a newly instantiated sheet prefab. Awake
 * names the window, places it under the main window parent and caches GameData. Start shows the
 * help popup while albumFirstFlg is set, then opens the daughter sheet. OnClickTab leads into
 * SelectTab, which ignores the tab already shown, instantiates the new sheet and removes every
 * other sheet under SetBase by name. It then gives each tab's Animator either a selected or a
 * normal trigger.
 */
using UnityEngine;
using UnityEngine.UI;

/* アルバム管理スクリプト */
public class AlbumManager : MonoBehaviour
{
    /// <summary>
    /// Values 0 to 4 match the tab numbers passed to OnClickTab and index Constant.ALBUM_SET_NAME.
    /// NONE is used only before the first selection.
    /// </summary>
    private enum ACTIVE_SHEET
    {
        DAUGHTER = 0,    //娘
        ITEMS,    //アイテム
        NPCS,     //仲良し
        HISTORY,  //思い出
        ENDING,  //エンディング
        
        NONE,    //なし
    };
    
    
    //アニメの出現位置
    private const float POSITION_X_READY = 480f;
    private const float POSITION_X_ENABLE = 0f;
    private const float POSITION_X_DISABLE = -480f;
    
    //アニメの速さ
    private const float WINDOW_MOVE_SPEED = 0.3f;

    //ゲームデータ
    private GameObject game;
    private GameData gameData;
    
    //タブ
    public Image[] tabs;
    
    //アクティブセット
    private ACTIVE_SHEET    activeSheet;
    
    //娘シート
    public GameObject daughterSetPref;
    
    //アイテムシート
    public GameObject itemsSetPref;
    
    //仲良しシート
    public GameObject npcsSetPref;

    //思い出シート
    public GameObject historySetPref;

	// エンディングシート
	public GameObject endingSetPref;

    //シートを出すオブジェクト
    public GameObject SetBase;
    
    //説明文
    public GameObject albumDiscription;
    
    void Awake()
    {
        this.name = Constant.GO_MAIN_ALBUM_WINDOW;
        
        this.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_WINDOW).transform,  false);
        
        
        game = GameObject.FindGameObjectWithTag ("GameData");
        gameData = game.GetComponent <GameData>();
        
        // Google Analytics ログ送信
        if( GoogleAnalytics.instance )
        {
            GoogleAnalytics.instance.LogScreen( "Album" );
        }
    }
    
    void Start()
    {
        // AlbumDiscription.Close clears this flag, so the help popup keeps appearing until it has
        // been closed once.
        if ( this.gameData.albumFirstFlg )
        {
            Instantiate (this.albumDiscription);
        }
        
        // Setting NONE first keeps SelectTab from skipping the daughter tab as already active.
        this.activeSheet = ACTIVE_SHEET.NONE;
        this.SelectTab( (int)ACTIVE_SHEET.DAUGHTER );
    }
    
    //アルバムタブをクリック
    private void SetAlbumTab()
    {
        // tabs must hold five Images in ACTIVE_SHEET order, each with an Animator that has the
        // Alb_Tab_* triggers. In each case exactly one tab gets its Select trigger and the other
        // four get Normal. With NONE, no trigger is set.
        switch ( this.activeSheet )
        {
            case ACTIVE_SHEET.DAUGHTER:         //娘シート
                
                this.tabs[0].GetComponent<Animator>().SetTrigger("Alb_Tab_Daughter_Select");
                this.tabs[1].GetComponent<Animator>().SetTrigger("Alb_Tab_Item_Normal");
                this.tabs[2].GetComponent<Animator>().SetTrigger("Alb_Tab_Npcs_Normal");
                this.tabs[3].GetComponent<Animator>().SetTrigger("Alb_Tab_History_Normal");
				this.tabs[4].GetComponent<Animator>().SetTrigger("Alb_Tab_Ending_Normal");
                
                break;
                
            case ACTIVE_SHEET.ITEMS:            //アイテムシート
                
                this.tabs[0].GetComponent<Animator>().SetTrigger("Alb_Tab_Daughter_Normal");
                this.tabs[1].GetComponent<Animator>().SetTrigger("Alb_Tab_Item_Select");
                this.tabs[2].GetComponent<Animator>().SetTrigger("Alb_Tab_Npcs_Normal");
                this.tabs[3].GetComponent<Animator>().SetTrigger("Alb_Tab_History_Normal");
				this.tabs[4].GetComponent<Animator>().SetTrigger("Alb_Tab_Ending_Normal");
                
                break;
                
            case ACTIVE_SHEET.NPCS:             //仲良しシート
                
                this.tabs[0].GetComponent<Animator>().SetTrigger("Alb_Tab_Daughter_Normal");
                this.tabs[1].GetComponent<Animator>().SetTrigger("Alb_Tab_Item_Normal");
                this.tabs[2].GetComponent<Animator>().SetTrigger("Alb_Tab_Npcs_Select");
                this.tabs[3].GetComponent<Animator>().SetTrigger("Alb_Tab_History_Normal");
				this.tabs[4].GetComponent<Animator>().SetTrigger("Alb_Tab_Ending_Normal");
                
                break;
                
            case ACTIVE_SHEET.HISTORY:             //思い出シート
                
                this.tabs[0].GetComponent<Animator>().SetTrigger("Alb_Tab_Daughter_Normal");
                this.tabs[1].GetComponent<Animator>().SetTrigger("Alb_Tab_Item_Normal");
                this.tabs[3].GetComponent<Animator>().SetTrigger("Alb_Tab_History_Select");
                this.tabs[2].GetComponent<Animator>().SetTrigger("Alb_Tab_Npcs_Normal");
				this.tabs[4].GetComponent<Animator>().SetTrigger("Alb_Tab_Ending_Normal");
                
                break;

			case ACTIVE_SHEET.ENDING:             //エンディングシート

				this.tabs[0].GetComponent<Animator>().SetTrigger("Alb_Tab_Daughter_Normal");
				this.tabs[1].GetComponent<Animator>().SetTrigger("Alb_Tab_Item_Normal");
				this.tabs[2].GetComponent<Animator>().SetTrigger("Alb_Tab_Npcs_Normal");
				this.tabs[3].GetComponent<Animator>().SetTrigger("Alb_Tab_History_Normal");
				this.tabs[4].GetComponent<Animator>().SetTrigger("Alb_Tab_Ending_Select");

				break;
        }
        
    }
    
    //娘シートを作成
    private void MakeDaughterSet()
    {
        Instantiate(this.daughterSetPref);
    }
    
    //アルバムタブをクリック
    public void OnClickTab( int tabNo )
    {
        SoundManager.Instance.PlaySE( SoundManager.ENUM_SE.SELECT, 0.7f );
        this.SelectTab( tabNo );
    }
    
    //タブを選択処理
    private void SelectTab( int tabNo )
    {
        ACTIVE_SHEET activeTab;
        // Any number other than 0 to 3, such as 4 or 7, selects the ending sheet.
        switch ( tabNo )
        {
            case 0:     //娘シート
                activeTab = ACTIVE_SHEET.DAUGHTER;
                break;
                
            case 1:     //アイテムシート
                activeTab = ACTIVE_SHEET.ITEMS;
                break;
                
            case 2:     //仲良しシート
                activeTab = ACTIVE_SHEET.NPCS;
                break;
                
            case 3:     //思い出シート
                activeTab = ACTIVE_SHEET.HISTORY;
                break;
                
            default:     //エンディングシート
                activeTab = ACTIVE_SHEET.ENDING;
                break;
        }
        
        //選択されたタブ状態と現状が同じならスルー
        if ( this.activeSheet == activeTab )
        {
            // Clicking the open tab again ends here, so its sheet is not instantiated a second
            // time.
            return;
        }
        
        
        //選択されたタブ状態に切り替え
        this.activeSheet = activeTab;
        
        //選択
        switch ( tabNo )
        {
            case 0:     //娘シート
                GameObject set = Instantiate(this.daughterSetPref);
                // Index 0 moves the new sheet to the front of its sibling list, which in a UI
                // hierarchy draws it beneath later siblings.
                set.transform.SetSiblingIndex( 0 );
                break;
                
            case 1:     //アイテムシート
                GameObject itemset = Instantiate(this.itemsSetPref);
                itemset.transform.SetSiblingIndex( 0 );
                break;
                
            case 2:     //仲良しシート
                GameObject npcset = Instantiate(this.npcsSetPref);
                npcset.transform.SetSiblingIndex( 0 );
                break;
                
            case 3:     //思い出シート
                GameObject historyset = Instantiate(this.historySetPref);
                historyset.transform.SetSiblingIndex( 0 );
                break;

            default:     //エンディングシート
                GameObject endingset = Instantiate(this.endingSetPref);
                endingset.transform.SetSiblingIndex( 0 );
                break;
        }
        
        // Runs after instantiation, so any child of SetBase named for the new sheet is kept and
        // the old sheets are removed.
        this.FadeActiveSet( this.activeSheet );
        this.SetAlbumTab();
    }
    
    //新しいシートの表示前に過去のシートを削除する処理
    private void FadeActiveSet( ACTIVE_SHEET nextSheet )
    {
        // GetComponentInChildren<Transform> returns SetBase's own Transform, so the loop walks
        // SetBase's direct children.
        foreach (Transform child in this.SetBase.GetComponentInChildren<Transform>())
        {
            
            // A child survives only if its name equals the ALBUM_SET_NAME entry for the next
            // sheet; every other child is destroyed.
            if ( child.gameObject.name != Constant.ALBUM_SET_NAME[(int)nextSheet] )
            {
                Destroy( child.gameObject );
            }
        }
    }
    
    //シートを非表示
    private void HideSheet( GameObject obj )
    {
        obj.SetActive( false );
    }
    
    private void DestroyWindow()
    {
        // Switches back to the MAIN background music before the window is destroyed.
        SoundManager.Instance.PlayBGM( SoundManager.ENUM_BGM.MAIN, 0.6f, true );
        Destroy( this.gameObject );
    }
}
