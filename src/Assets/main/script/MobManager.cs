/*
 * Controls one enemy in the adventure battle as a state machine over WALK, ATTACK and DAMAGE.
 * Start looks up AdventureBattleProc and AdventureResultData on the AdventureProc object, parents
 * the enemy under "mobSet", and calls InitialMob to place it and load its stage sprites. While the
 * proc's actionActiveFlg is set, each Update moves the enemy left. Crossing the attack line
 * removes it from the proc's monster list and starts an attack. A switch to DAMAGE through
 * ChangeStatus pays out money, may drop a chest, and flies the enemy away before it is destroyed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// 冒険バトル　敵キャラ管理
/// </summary>
public class MobManager : MonoBehaviour
{
    // 敵状態
    public enum MOB_STATUS
    {
        WALK,    //移動
        DAMAGE,  //ダメージ
        ATTACK,  //攻撃
    };

    private AdventureBattleProc advProc;
    private AdventureResultData advResult;

    //敵キャラパーティクルプレハブ
    public GameObject coinPref;

    //宝箱プレハブ
    public GameObject boxPref;

    //スタート位置
    private Vector2 START_POSI = new Vector2( 350f, 0f );

    /// <summary>
    /// Enemies whose local x drops below -300 are destroyed in Update.
    /// </summary>
    private float outMobX = -300.0f;

    //敵キャラ画像ファイルのパス
	private string[] ADV_MONSTER_IMAGE_PATH = new string[]{
        "AdventureMob/stage0/", "AdventureMob/stage1/",
        "AdventureMob/stage2/", "AdventureMob/stage3/", "AdventureMob/stage4/" };

    //敵キャラ各状態のファイル名
    private string[] ADV_MONSTER_IMAGE_WALK_FILE = new string[]{"walk0", "walk1"};
    private string[] ADV_MONSTER_IMAGE_ATTACK_FILE = new string[]{"attack0", "attack1"};

    //画像のリソース
    private Sprite[] walkSprite = new Sprite[2];
    private Sprite[] attackSprite = new Sprite[2];

    public Image mobImage;
    public Image arrowImage;

    private int stage;
    /// <summary>
    /// InitialMob picks mobNo from 0 up to this value minus 1.
    /// </summary>
    public static int ADV_MONSTER_TYPES_INSTAGE = 2;
    private int mobNo;

    /// <summary>
    /// Set by SetArrow to a value from 0 to 3, the index of the arrow sprite shown.
    /// </summary>
    public int arrowDir;
    public Sprite[] arrowSprites;

    /// <summary>
    /// Seconds per animation frame: walk frames change every 0.2 and attack frames every 0.4.
    /// </summary>
    private float walkTime = 0.2f;
    private float damageTime = 0.8f;
    private float attackTime = 0.4f;

    private float   actionTimer;
    private int actionFrame;

    private bool rangeOutFlg;
    private bool deathFlg;

    //スピード
    private float scrollSpeed;

    // 攻撃範囲のX座標
    private float[] ATTACK_RANGE_X = new float[]{ -55.0f, 24.2f };

    //種類ごとの報酬金
    private int[] MOB_MONEY = new int[]{ 10, 12, 14, 16 };

    private int attackPower = 10;

    //状態
    private MOB_STATUS stats;

    void Start()
    {
        advProc = GameObject.FindGameObjectWithTag( "AdventureProc" ).GetComponent<AdventureBattleProc>();
        advResult = GameObject.FindGameObjectWithTag( "AdventureProc" ).GetComponent<AdventureResultData>();

        this.transform.SetParent( GameObject.Find( "mobSet" ).transform, false );

        // The speed is copied once here, so later changes to advProc.scrollSpeed do not affect an
        // enemy that already exists.
        scrollSpeed = advProc.scrollSpeed;
        //初期位置
        this.InitialMob();

        //ステータス
        stats = MOB_STATUS.WALK;
    }


    /**
     * 初期化
     */
    public void InitialMob()
    {
        stats = MOB_STATUS.WALK;

        // Starts at local (350, 0), to the right of the attack line at x = -55.
        this.transform.localPosition = START_POSI;
        
        //ステージ取得
        stage = advResult.GetStage();
        
        //種類
        mobNo = Random.Range( 0, ADV_MONSTER_TYPES_INSTAGE );

        //画像設定
        this.SetMobSprite();

        this.SetArrow();
    }

    /**
     * 画像
     */
    private void SetMobSprite()
    {
        for ( int i = 0; i < walkSprite.Length; i++ )
        {
            // Stage 1 with mobNo 0 gives "AdventureMob/stage1/0/walk0". stage must index
            // ADV_MONSTER_IMAGE_PATH, so it must be 0 to 4.
            this.walkSprite[i] = Resources.Load<Sprite>( ADV_MONSTER_IMAGE_PATH[stage]+ mobNo +"/" + this.ADV_MONSTER_IMAGE_WALK_FILE[i] );
        }

        for ( int i = 0; i < attackSprite.Length; i++ )
        {
            this.attackSprite[i] = Resources.Load<Sprite>( ADV_MONSTER_IMAGE_PATH[stage]+ mobNo +"/" + this.ADV_MONSTER_IMAGE_ATTACK_FILE[i] );
        }
    }
    
    //矢印アイコンのセット
    private void SetArrow()
    {
        // Random.Range with ints excludes 4, so arrowDir is 0 to 3 and arrowSprites needs at least
        // four sprites.
        arrowDir = Random.Range( 0, 4 );
        arrowImage.sprite = arrowSprites[arrowDir];
    }
    
    /**
     * ステータス変更時のリセット
     */
    public void ChangeStatus( MOB_STATUS afterStat )
    {
        // Every state change restarts the frame timer and the animation at frame 0.
        this.stats = afterStat;

        actionTimer = 0.0f;

        actionFrame = 0;

    }

    void Update()
    {
        Vector3 pos = this.transform.localPosition;
        // Destroy takes effect at the end of the frame, so the rest of this Update still runs.
        if ( pos.x < this.outMobX )
        {
            this.DestroyMob();
        }

        //攻撃フラグ
        if ( !this.rangeOutFlg )
        {
            // Runs once per enemy. Crossing x = -55, the first ATTACK_RANGE_X value, removes the
            // enemy from the proc's list, hides its arrow and starts the attack.
            if ( this.transform.localPosition.x < ATTACK_RANGE_X[0] )
            {
                this.rangeOutFlg = true;

                //入力アニメ用の配列削除
                GameObject.FindGameObjectWithTag( "AdventureProc" ).GetComponent<AdventureBattleProc>().RemoveFirstMonsterToArray(this.gameObject);
                arrowImage.enabled = false;

                this.ChangeStatus( MOB_STATUS.ATTACK );
            }
        }

        //ダメージフラグ
        if ( this.deathFlg )
        {
            // Once ActionDamage has run, the enemy only waits for its tween to finish and destroy
            // it.
            return;
        }

        //スクロールアクション中
        if ( !this.advProc.actionActiveFlg )
        {
            // While actionActiveFlg is false, the enemy holds its position and its animation
            // stops.
            return;
        }


        //状態で分岐
        switch ( this.stats )
        {
            case MOB_STATUS.WALK:
              
                this.ActionWalk();
                
                break;

            case MOB_STATUS.DAMAGE:

                // No code in this class sets DAMAGE; it arrives through the public ChangeStatus.
                // This removal and ActionDamage run on one frame only, because ActionDamage sets
                // deathFlg.
                GameObject.FindGameObjectWithTag( "AdventureProc" ).GetComponent<AdventureBattleProc>().RemoveFirstMonsterToArray( this.gameObject );
                arrowImage.enabled = false;

                this.ActionDamage();
                break;

            case MOB_STATUS.ATTACK:

                this.ActionAttack();
                break;
        }

    }

    /**
     * 移動
     */
    private void ActionWalk()
    {
        transform.Translate( Vector2.left * scrollSpeed * Time.deltaTime );

        this.ChangeSprite( this.walkSprite[this.actionFrame] );

        //アニメ
        this.actionTimer += Time.deltaTime;

        // With walkTime 0.2, the two walk frames alternate every 0.2 seconds and wrap back to
        // frame 0.
        if ( this.walkTime <= this.actionTimer  )
        {
            this.actionTimer = 0.0f;

            this.actionFrame++;

            //初期コマに戻す
            if ( this.actionFrame >= this.walkSprite.Length )
            {
                this.actionFrame = 0;
            }
        }
    }

    /// <summary>
    /// The reward is picked from MOB_MONEY by stage, not by enemy type, so stage 2 pays 14.
    /// </summary>
    private void ActionDamage()
    {
        this.deathFlg = true;

        //パーティクル生成
        GameObject.Instantiate( this.coinPref, this.transform.localPosition, Quaternion.identity );

        //お金加算
        this.advResult.AddMoney( MOB_MONEY[this.stage] );

        // Random.Range(0, 101) yields 0 to 100, and a box drops when the roll is below
        // ADV_BOX_PERCENT_ENEMY. A value of 10 means 10 chances in 101.
        if ( Random.Range( 0, 101 ) < Constant.ADV_BOX_PERCENT_ENEMY )
        {
            Instantiate( this.boxPref, transform.localPosition, Quaternion.identity );
            advResult.AddChest();
        }

        // Flies the enemy to local (415, 573) over one second, then calls DestroyMob on itself
        // through iTween's oncomplete.
        var hash = new Hashtable();
        hash.Add( "x", 415f );
        hash.Add( "y", 573f );
        hash.Add( "time", 1f );
        hash.Add( "oncompletetarget", this.gameObject );
        hash.Add( "oncomplete", "DestroyMob" );
        hash.Add( "islocal", true );
        iTween.MoveTo( this.gameObject, hash );
    }

    //アクション・攻撃
    private void ActionAttack()
    {
        //アニメ　
        this.ChangeSprite( this.attackSprite[this.actionFrame] );
        // An attacking enemy keeps moving left at half the scroll speed.
        transform.Translate( Vector2.left * scrollSpeed * Time.deltaTime * 0.5f );

        this.actionTimer += Time.deltaTime;
        if ( this.attackTime <= this.actionTimer )
        {
            this.actionTimer = 0.0f;

            this.actionFrame++;

            //ダメージ
            if ( this.actionFrame == this.attackSprite.Length-1 )
            {
                // With two attack frames, this fires when frame 1 is reached, 0.4 seconds into the
                // attack, and deals attackPower 10 once per attack.
                GameObject.FindGameObjectWithTag( "AdventureProc" ).GetComponent<AdventureBattleProc>().MonsterAttack( this.attackPower );
            }


            //初期コマに戻す
            if ( this.actionFrame >= this.attackSprite.Length )
            {
                // The attack ends after frame 1 has shown for another 0.4 seconds. ChangeStatus
                // then resets the frame to 0 for walking.
                this.actionFrame = this.attackSprite.Length-1;

                //状態
                this.ChangeStatus( MOB_STATUS.WALK);


            }
        }
    }

    /**
     * 画像変更
     */
    private void ChangeSprite( Sprite sprite )
    {
        this.mobImage.sprite = sprite;
        // SetNativeSize makes each frame draw at its sprite's own pixel size.
        this.mobImage.SetNativeSize();
    }

    /**
     * Mob削除
     */
    private void DestroyMob()
    {
        Destroy( this.gameObject );
    }
}
