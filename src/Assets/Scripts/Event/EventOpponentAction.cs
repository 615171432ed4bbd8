/*
 * Drives an opponent mini character during an event as a small state machine. SetSprite(int) loads
 * every animation frame for one enemy type from Resources, and Update then calls one Action method
 * per frame for the current state. ChangeStatus is the only place that switches state, and it
 * resets the frame index and timer so each state starts at its first frame. Wait and walk loop,
 * attack and damage play once and fall back to wait, and victory and lose hold one sprite and
 * destroy the object after three seconds. MoveStartPosition walks the character to its start x
 * with iTween and returns it to wait on arrival.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventOpponentAction : MonoBehaviour 
{
    //アクションの種類
    public enum ENEMY_ACTION
    {
        WAIT,
        WALK,
        ATTACK,
        DAMAGE,
        VICTORY,
        LOSE
    }

    public Image charaImg;

    private ENEMY_ACTION action;
    /// <summary>
    /// Index into the current state's sprite array. ChangeStatus resets it to 0, so switching away
    /// from a longer animation never indexes past the end of the new one.
    /// </summary>
    private int actionFrame;
    /// <summary>
    /// Seconds since the last frame change. For victory and lose it counts from entering the state
    /// toward the destroy time.
    /// </summary>
    private float actionTimer;
    private float attackTimer;

    private Sprite[] sprite_wait;
    private Sprite[] sprite_walk;
    private Sprite[] sprite_attack;
    private Sprite[] sprite_damage;
    private Sprite sprite_victory;
    private Sprite sprite_lose;

    private Vector2 startPosition = new Vector2(100, 170);

    /// <summary>
    /// Seconds per frame. Wait has 6 frames, so one cycle takes 6 × 0.2 = 1.2 s, and walk takes 10
    /// × 0.1 = 1.0 s. Attack plays once in 6 × 0.05 = 0.3 s and damage in 4 × 0.05 = 0.2 s.
    /// </summary>
    private float waitChangeTime = 0.2f;
    private float walkChangeTime = 0.1f;
    private float attackChangeTime = 0.05f;
    private float damageChangeTime = 0.05f;
    private float victoryTime = 3.0f;
    private float loseTime = 3.0f;
    private float sitTime = 0.5f;
    private float trapTime = 1.5f;

    private float attackTime = 0.2f;	

    private string MINICHARA_DIR = "MiniChara/Event/YearEnemy/";
    /// <summary>
    /// The names climb and then step back (0,1,2,3,2,1), so looping the array plays a
    /// back-and-forth cycle with no jump from the last frame to the first; walk uses the same
    /// pattern.
    /// </summary>
    private string[] MINICHARA_FILES_WAIT = { "wait_0", "wait_1", "wait_2", "wait_3", "wait_2", "wait_1" };
    private string[] MINICHARA_FILES_WALK = { "walk_0", "walk_1", "walk_2", "walk_3", "walk_4", "walk_5", "walk_4", "walk_3", "walk_2", "walk_1" };
    private string[] MINICHARA_FILES_ATTACK = { "attack_0", "attack_1", "attack_2", "attack_3", "attack_4", "attack_5" };
    private string[] MINICHARA_FILES_DAMAGE = { "damage_0", "damage_1", "damage_2", "damage_3" };
    private string MINICHARA_FILE_VICTORY = "win";
    private string MINICHARA_FILE_LOSE = "lose";

    private GameData gameData;

	// Use this for initialization
	void Awake () 
    {
	}

    /// <summary>
    /// 敵の画像を設定する
    /// </summary>
    /// <param name="enemyType">Enemy type.</param>
    public void SetSprite(int enemyType)
    {
        //待機
        sprite_wait = new Sprite[MINICHARA_FILES_WAIT.Length];
        // Each path is MINICHARA_DIR + enemyType + "/" + frame name, so every enemy type needs its
        // own folder holding all the listed files. A file that is not found leaves a null entry in
        // the array.
        for (int i = 0; i < MINICHARA_FILES_WAIT.Length; i++)
        {
            sprite_wait[i] = Resources.Load<Sprite>(MINICHARA_DIR + enemyType.ToString() + "/" + MINICHARA_FILES_WAIT[i]);
        }

        //歩く
        sprite_walk = new Sprite[MINICHARA_FILES_WALK.Length];
        for (int i = 0; i < MINICHARA_FILES_WALK.Length; i++)
        {
            sprite_walk[i] = Resources.Load<Sprite>(MINICHARA_DIR + enemyType.ToString() + "/" + MINICHARA_FILES_WALK[i]);
        }

        //攻撃
        sprite_attack = new Sprite[MINICHARA_FILES_ATTACK.Length];
        for (int i = 0; i < MINICHARA_FILES_ATTACK.Length; i++)
        {
            sprite_attack[i] = Resources.Load<Sprite>(MINICHARA_DIR + enemyType.ToString() + "/" + MINICHARA_FILES_ATTACK[i]);
        }

        //被ダメ
        sprite_damage = new Sprite[MINICHARA_FILES_DAMAGE.Length];
        for (int i = 0; i < MINICHARA_FILES_DAMAGE.Length; i++)
        {
            sprite_damage[i] = Resources.Load<Sprite>(MINICHARA_DIR + enemyType.ToString() + "/" + MINICHARA_FILES_DAMAGE[i]);
        }

        //勝利
        sprite_victory = Resources.Load<Sprite>(MINICHARA_DIR + enemyType.ToString() + "/" + MINICHARA_FILE_VICTORY);

        //敗北
        sprite_lose = Resources.Load<Sprite>(MINICHARA_DIR + enemyType.ToString() + "/" + MINICHARA_FILE_LOSE);
    }
	
	void Start () 
    {
        // Update reads sprite_wait from the first frame in this state, so SetSprite(int) has to be
        // called before the first Update.
        action = ENEMY_ACTION.WAIT;
	
	}

    void Update()
    {
        switch (action)
        {
            case ENEMY_ACTION.WAIT:
                ActionWait();
                break;

            case ENEMY_ACTION.WALK:
                ActionWalk();
                break;

            case ENEMY_ACTION.ATTACK:
                ActionAttack();
                break;

            case ENEMY_ACTION.DAMAGE:
                ActionDamage();
                break;

            case ENEMY_ACTION.VICTORY:
                ActionVictory();
                break;

            case ENEMY_ACTION.LOSE:
                ActionLose();
                break;

            default:
                break;
        }

    }

    /// <summary>
    /// 状態を変更する
    /// </summary>
    /// <param name="toAction">To action.</param>
    public void ChangeStatus(ENEMY_ACTION toAction)
    {
        actionTimer = 0.0f;
        actionFrame = 0;

        //状態を更新
        action = toAction;
    }

    /// <summary>
    /// 待機
    /// </summary>
    void ActionWait()
    {
        //アニメーションを設定
        SetSprite(sprite_wait[actionFrame]);

        actionTimer += Time.deltaTime;
        // The timer is reset to 0 rather than reduced, so at most one frame advance happens per
        // Update and any extra time is dropped. A 0.5 s hitch in wait still moves on only one
        // frame.
        if (actionTimer >= waitChangeTime)
        {
            actionTimer = 0.0f;
            actionFrame++;
            if (actionFrame >= MINICHARA_FILES_WAIT.Length)
            {
                actionFrame = 0;
            }
        }
    }

    /// <summary>
    /// 歩く
    /// </summary>
    void ActionWalk()
    {
        //アニメーションを設定
        SetSprite(sprite_walk[actionFrame]);

        actionTimer += Time.deltaTime;
        if (actionTimer >= walkChangeTime)
        {
            actionTimer = 0.0f;
            actionFrame++;
            if (actionFrame >= MINICHARA_FILES_WALK.Length)
            {
                actionFrame = 0;
            }
        }
    }

    /// <summary>
    /// 攻撃
    /// </summary>
    void ActionAttack()
    {
        //アニメーションを設定
        SetSprite(sprite_attack[actionFrame]);

        actionTimer += Time.deltaTime;
        if (actionTimer >= attackChangeTime)
        {
            actionTimer = 0.0f;
            actionFrame++;
            // After the last attack frame, ChangeStatus switches to wait and sets the frame back
            // to 0. The next Update therefore reads sprite_wait[0] rather than an index past the
            // attack array.
            if (actionFrame >= sprite_attack.Length)
            {
                //待機に移行する
                ChangeStatus(ENEMY_ACTION.WAIT);
            }
        }
    }

    /// <summary>
    /// 被ダメ
    /// </summary>
    void ActionDamage()
    {
        //アニメーションを設定
        SetSprite(sprite_damage[actionFrame]);

        actionTimer += Time.deltaTime;
        if (actionTimer >= damageChangeTime)
        {
            actionTimer = 0.0f;
            actionFrame++;
            if (actionFrame >= sprite_damage.Length)
            {
                //待機に移行する
                ChangeStatus(ENEMY_ACTION.WAIT);
            }
        }
    }

    /// <summary>
    /// 勝利
    /// </summary>
    void ActionVictory()
    {
        SetSprite(sprite_victory);

        actionTimer += Time.deltaTime;
        // The timer keeps growing once this state is entered, so the object is destroyed on the
        // first Update at or beyond three seconds.
        if (actionTimer >= victoryTime)
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// 敗北
    /// </summary>
    void ActionLose()
    {
        SetSprite(sprite_lose);

        actionTimer += Time.deltaTime;
        if (actionTimer >= loseTime)
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// 歩き終了
    /// </summary>
    public void StopChara()
    {
        // MoveStartPosition names this method as the iTween oncomplete callback, and iTween calls
        // it by name, so renaming it stops the switch back to wait.
        ChangeStatus(ENEMY_ACTION.WAIT);
    }

    /// <summary>
    /// ジャンプ停止
    /// </summary>
    public void StopJump()
    {
        // Stops any tween on the image object and sets its local y back to 0 while keeping x, so a
        // cut-off jump does not leave the image raised.
        iTween.Stop(charaImg.gameObject);
        charaImg.gameObject.transform.localPosition = new Vector2(charaImg.gameObject.transform.localPosition.x, 0.0f);
    }

	/// <summary>
	/// 今の状態をかえる
	/// </summary>
	public void MoveStartPosition()
	{
		// Switching to walk first makes the walk frames play for the whole move.
		ChangeStatus(ENEMY_ACTION.WALK);

		// Moves only local x to startPosition.x, linearly over 2 s, and then calls StopChara on
		// this object.
		iTween.MoveTo(this.gameObject, iTween.Hash("x", startPosition.x , "time", 2.0f, "islocal", true,
			"easetype", iTween.EaseType.linear, 
			"oncompletetarget", this.gameObject, "oncomplete", "StopChara"));    
	}

    /// <summary>
    /// ミニキャラを設定する
    /// </summary>
    /// <param name="sprite">Sprite.</param>
    void SetSprite(Sprite sprite)
    {
        charaImg.sprite = sprite;
        // Frames can differ in pixel size, so the Image is resized to each new sprite's native
        // size.
        charaImg.SetNativeSize();
    }
}
