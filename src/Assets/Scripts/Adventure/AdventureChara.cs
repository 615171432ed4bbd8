/*
 * Animates the player's mini character in the adventure battle by swapping frames on its UI Image
 * according to a CHARA_ACTION state. Awake caches the battle process and game data, then loads
 * each frame set from a Resources subfolder picked by the adventure class type; Update then runs
 * the handler for the current state every frame. Other code drives the character through
 * ChangeStatus, which restarts the frame and timer. One-shot attack and damage animations hand
 * control back to STOP when the battle process reports a boss, and to RUN otherwise. StopJump
 * cancels iTween motion and puts the image back on the ground line.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdventureChara : MonoBehaviour {

    private enum ATTACK_DIR { UP, MIDDLE, DOWN };
    public enum CHARA_ACTION { RUN, ATTACK_UP, ATTACK_MIDDLE, ATTACK_DOWN, DAMAGE, STOP, VICTORY, LOOSE };

    private AdventureBattleProc advbtlProc;

    private GameData gameData;
    private SaveData.GirlsData girlData;

    private Image charaImg;

    /// <summary>
    /// Prefer ChangeStatus over assigning this directly, because only ChangeStatus also resets
    /// actionFrame and actionTimer to the start of the new animation.
    /// </summary>
    public CHARA_ACTION action;


    /// <summary>
    /// actionFrame indexes the sprite array of the current state, and actionTimer counts seconds
    /// since the last frame advance; ChangeStatus zeroes both.
    /// </summary>
    private int actionFrame;
    private float actionTimer;
    /// <summary>
    /// At 0.1 s per frame, the five run frames loop every 0.5 s; at 0.05 s per frame, a five-frame
    /// attack lasts about 0.25 s; the single damage frame is held for 0.2 s.
    /// </summary>
    private float walkChangeTime = 0.1f;
    private float attackTimer;
    private float attackChangeTime = 0.05f;
    private float damageChangeTime = 0.2f;

    private float victoryTime = 0.5f;
    private float sitTime = 0.5f;

    private float trapTime = 1.5f;

    private float attackTime = 0.2f;

    private Sprite sprite_stop;
    private Sprite[] sprite_run;
    private Sprite[] sprite_attack_up;
    private Sprite[] sprite_attack_middle;
    private Sprite[] sprite_attack_down;
    private Sprite[] sprite_damage;
    private Sprite[] sprite_victory;
    private Sprite[] sprite_lose;

    #region sprite配列
    /// <summary>
    /// Frames are loaded from MINICHARA_DIR + class type + "/" + file name, so class type 2 with
    /// "run0" loads "MiniChara/Adventure/2/run0".
    /// </summary>
    private string MINICHARA_DIR = "MiniChara/Adventure/";
    private string MINICHARA_FILE_STOP = "stop";
    private string[] MINICHARA_FILES_RUN = { "run0", "run1", "run2", "run3", "run4" };
    private string[] MINICHARA_FILES_ATTACK_UP = { "attack_up0", "attack_up1", "attack_up2", "attack_up3", "attack_up4" };
    private string[] MINICHARA_FILES_ATTACK_MIDDLE = { "attack_middle0", "attack_middle1", "attack_middle2", "attack_middle3", "attack_middle4" };
    private string[] MINICHARA_FILES_ATTACK_DOWN = { "attack_down0", "attack_down1", "attack_down2", "attack_down3", "attack_down4" };
    private string[] MINICHARA_FILES_DAMAGE = { "damage" };
    private string[] MINICHARA_FILES_VICTORY = { "win" };
    private string[] MINICHARA_FILES_LOSE = { "lose" };
    #endregion

    void Awake()
    {
        // Both lookups need objects tagged "AdventureProc" and "GameData" to already exist in the
        // scene when this component wakes.
        advbtlProc = GameObject.FindGameObjectWithTag("AdventureProc").GetComponent<AdventureBattleProc>();
        gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();

        girlData = gameData.activeGirl;

        charaImg = GetComponent<Image>();

        // Sprites are loaded in Awake, so they exist before Start sets STOP and before the first
        // Update draws a frame.
        SetSprite();
    }

    private void SetSprite()
    {
        // Resources.Load returns null for a missing file, which would leave the Image without a
        // sprite for that frame.
        int classType = gameData.GetAdventureClassType();

        sprite_stop = Resources.Load<Sprite>(MINICHARA_DIR + classType + "/" + MINICHARA_FILE_STOP);

        sprite_run = new Sprite[MINICHARA_FILES_RUN.Length];
        for(int i = 0 ; i < MINICHARA_FILES_RUN.Length ; i++)
        {
            Debug.Log(MINICHARA_DIR + classType + "/" + MINICHARA_FILES_RUN[i]);
            sprite_run[i] = Resources.Load<Sprite>(MINICHARA_DIR + classType + "/" + MINICHARA_FILES_RUN[i]);
        }

        sprite_attack_up = new Sprite[MINICHARA_FILES_ATTACK_UP.Length];
        for(int i = 0 ; i < MINICHARA_FILES_ATTACK_UP.Length ; i++)
        {
            sprite_attack_up[i] = Resources.Load<Sprite>(MINICHARA_DIR + classType + "/" + MINICHARA_FILES_ATTACK_UP[i]);
        }

        sprite_attack_middle = new Sprite[MINICHARA_FILES_ATTACK_MIDDLE.Length];
        for(int i = 0 ; i < MINICHARA_FILES_ATTACK_MIDDLE.Length ; i++)
        {
            sprite_attack_middle[i] = Resources.Load<Sprite>(MINICHARA_DIR + classType + "/" + MINICHARA_FILES_ATTACK_MIDDLE[i]);
        }

        sprite_attack_down = new Sprite[MINICHARA_FILES_ATTACK_DOWN.Length];
        for(int i = 0 ; i < MINICHARA_FILES_ATTACK_DOWN.Length ; i++)
        {
            sprite_attack_down[i] = Resources.Load<Sprite>(MINICHARA_DIR + classType + "/" + MINICHARA_FILES_ATTACK_DOWN[i]);
        }

        sprite_damage = new Sprite[MINICHARA_FILES_DAMAGE.Length];
        for(int i = 0 ; i < MINICHARA_FILES_DAMAGE.Length ; i++)
        {
            sprite_damage[i] = Resources.Load<Sprite>(MINICHARA_DIR + classType + "/" + MINICHARA_FILES_DAMAGE[i]);
        }

        sprite_victory = new Sprite[MINICHARA_FILES_VICTORY.Length];
        for(int i = 0 ; i < MINICHARA_FILES_VICTORY.Length ; i++)
        {
            sprite_victory[i] = Resources.Load<Sprite>(MINICHARA_DIR + classType + "/" + MINICHARA_FILES_VICTORY[i]);
        }

        sprite_lose = new Sprite[MINICHARA_FILES_LOSE.Length];
        for(int i = 0 ; i < MINICHARA_FILES_LOSE.Length ; i++)
        {
            sprite_lose[i] = Resources.Load<Sprite>(MINICHARA_DIR + classType + "/" + MINICHARA_FILES_LOSE[i]);
        }
    }

    void Start () {
        // Start runs after Awake, so sprite_stop is already loaded when ActionStop first draws it.
        action = CHARA_ACTION.STOP;
    }

    public void ChangeStatus(CHARA_ACTION toAction)
    {
        actionTimer = 0f;
        actionFrame = 0;
        action = toAction;
    }

    void Update () {
        switch(action)
        {
            case CHARA_ACTION.STOP:     ActionStop();break;
            case CHARA_ACTION.RUN:	    ActionRun();break;
            case CHARA_ACTION.ATTACK_UP:      ActionAttack(ATTACK_DIR.UP);break;
            case CHARA_ACTION.ATTACK_MIDDLE:      ActionAttack(ATTACK_DIR.MIDDLE);break;
            case CHARA_ACTION.ATTACK_DOWN:      ActionAttack(ATTACK_DIR.DOWN);break;
            case CHARA_ACTION.DAMAGE:   ActionDamage();break;
            case CHARA_ACTION.VICTORY:  ActionVictory();break;
            case CHARA_ACTION.LOOSE:    ActionLose();break;
        }
    }

    private void ActionRun()
    {
        // The frame is drawn before the timer advances, so the first frame shown after
        // ChangeStatus is frame 0.
        SetSprite(sprite_run[actionFrame]);

        actionTimer += Time.deltaTime;
        // Once 0.1 s has passed, the frame moves on and wraps after the fifth, e.g. frame 4 goes
        // back to 0, giving an endless run loop.
        if(actionTimer >= walkChangeTime)
        {
            actionTimer = 0f;
            actionFrame++;
            if(actionFrame >= MINICHARA_FILES_RUN.Length)
            {
                actionFrame = 0;
            }
        }
    }

    /// <summary>
    /// Draws the frame for the given direction and advances every 0.05 s; after the last frame, the
    /// attack ends.
    /// </summary>
    private void ActionAttack(ATTACK_DIR dir)
    {
        switch(dir)
        {
            case ATTACK_DIR.UP:    SetSprite(sprite_attack_up[actionFrame]);break;
            case ATTACK_DIR.MIDDLE:    SetSprite(sprite_attack_middle[actionFrame]);break;
            case ATTACK_DIR.DOWN:    SetSprite(sprite_attack_down[actionFrame]);break;
        }
        actionTimer += Time.deltaTime;

        if(actionTimer >= attackChangeTime)
        {
            actionTimer = 0f;
            actionFrame++;
            // The end test uses the up-attack frame count for all three directions; each direction
            // lists five files, so they all end on the same frame.
            if(actionFrame >= sprite_attack_up.Length)
            {
                // bossFlg decides the resting state, so during a boss fight the character stands
                // still between actions instead of running.
                if(advbtlProc.bossFlg)
                {
                    ChangeStatus(CHARA_ACTION.STOP);
                }
                else
                {
                    ChangeStatus(CHARA_ACTION.RUN);
                }
            }
        }
    }

    /// <summary>
    /// Holds the single damage frame for 0.2 s, then returns to STOP or RUN the same way an attack
    /// does.
    /// </summary>
    private void ActionDamage()
    {
        SetSprite(sprite_damage[actionFrame]);

        actionTimer += Time.deltaTime;
        if(actionTimer >= damageChangeTime)
        {
            actionTimer = 0f;
            actionFrame++;
            if(actionFrame >= sprite_damage.Length)
            {
                if(advbtlProc.bossFlg)
                {
                    ChangeStatus(CHARA_ACTION.STOP);
                }
                else
                {
                    ChangeStatus(CHARA_ACTION.RUN);
                }
            }
        }
    }

    private void ActionStop()
    {
        actionTimer += Time.deltaTime;
        SetSprite(sprite_stop);
    }

    /// <summary>
    /// Victory and lose show frame 0 of their one-frame sets and stay there until another
    /// ChangeStatus.
    /// </summary>
    private void ActionVictory()
    {
        actionTimer += Time.deltaTime;
        SetSprite(sprite_victory[actionFrame]);
    }

    private void ActionLose()
    {
        actionTimer += Time.deltaTime;
        SetSprite(sprite_lose[actionFrame]);
    }

    private void SetSprite(Sprite sprite)
    {
        charaImg.sprite = sprite;
        // SetNativeSize resizes the Image to the new sprite's pixel size, so frames with different
        // dimensions display unscaled.
        charaImg.SetNativeSize();
    }

    //ジャンプを止める
    public void StopJump()
    {
        // Stops every iTween on the image object, then sets local y to 0 while keeping x, landing
        // the character wherever it was in the jump.
        iTween.Stop(charaImg.gameObject);
        charaImg.gameObject.transform.localPosition = new Vector2(charaImg.gameObject.transform.localPosition.x, 0f);
    }
}
