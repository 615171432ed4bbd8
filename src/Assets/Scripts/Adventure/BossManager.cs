/*
 * Runs the boss encounter of an adventure stage. The boss walks in from the right until it reaches
 * BATTLE_POSI, asks the battle process to show the boss gauge, and starts the fight two seconds
 * later. From then on, Update spawns BossArrow prompts at random intervals, and when the arrows
 * counted by BossArrow reach ATTACK_PICH it plays an attack that calls MonsterAttack. Player hits
 * arrive through ActionDamage, which scales the damage and passes it to the battle process. Once
 * the state is DEATH, the boss pays out coins and maybe a chest, clears the arrows, then flies off
 * before BattleEnd.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BossManager : MonoBehaviour {

	private AdventureBattleProc advBtlProc;
    private AdventureResultData advResult;
    private GameData gameData;

    public GameObject coinPref;
    public GameObject boxPref;

    public Image mobImage;
    //mobのステージ
    private int stage;
    //mob保持用
    private int mobNo;

    public GameObject bossArrowPref;
    //スプライトアニメ用
    private float actionTimer;
    private int actionFrame;
    //攻撃判定の座標
    private float[] ATTACK_RANGE_X = { -55f, 24.2f };
    private bool rangeOutFlg;
    public GameObject damageTextPref;
    private int hp;
    private Vector2 START_POSI = new Vector2(350f, 0f);
    //戦闘直前のポジション
    private Vector2 BATTLE_POSI = new Vector2(100f, 0f);
    private MOB_STATUS stats;
    public enum MOB_STATUS { WALK, BATTLE, ATTACK, DAMAGE, DEATH }
    //登場時のアニメーションが終了して戦闘時のアニメーションか
    private bool battleFlg;
    //撃破したか
    private bool deathFlg;
    //アドベンチャー内でのmobの画像のパス
    private string[] ADV_MONSTER_IMAGE_PATH = {
		"AdventureMob/stage0",
		"AdventureMob/stage1",
		"AdventureMob/stage2",
		"AdventureMob/stage3",
		"AdventureMob/stage4"
	};
    private string[] ADV_MONSTER_IMAGE_WALK_FILE = {
        "walk0",
        "walk1"
    };
    private string[] ADV_MONSTER_IMAGE_DAMAGE_FILE = {
        "damage0"
    };
    private string[] ADV_MONSTER_IMAGE_ATTACK_FILE = {
        "attack0",
        "attack1"
    };

    /// <summary>
    /// Array sizes match the file name lists that SetMobSprite loads into them.
    /// </summary>
    private Sprite[] walkSprite = new Sprite[2];
    private Sprite[] damageSprite = new Sprite[1];
    private Sprite[] attackSprite = new Sprite[2];

    /// <summary>
    /// Walk frames swap every 0.5 s, the damage frame is held 0.3 s, and attack frames advance
    /// every 0.05 s.
    /// </summary>
    private float walkTime = 0.5f;
    private float damageTime = 0.3f;
    private float attackTime = 0.05f;

    private int[] MOB_MONEY = { 500, 800, 1200, 2000 };
    private int attackPower = 30;

    /// <summary>
    /// BossArrow.VanishArrow adds one per arrow that slips past; when the count reaches exactly
    /// ATTACK_PICH (10), the boss attacks and the count resets to 0.
    /// </summary>
    public float attackCount;
    public GameObject bossAtkGage;
    public Transform bossAtkGagePlace;
    public GameObject  bossAtkGagePref;

    private int ATTACK_PICH = 10;

    private float arrowPopTimer;
    private float PopTime = 1f;


    // Use this for initialization
    void Start ()
    {
        gameObject.name = "boss";
        advBtlProc = GameObject.FindGameObjectWithTag("AdventureProc").GetComponent<AdventureBattleProc>();
        advResult = GameObject.FindGameObjectWithTag("AdventureProc").GetComponent<AdventureResultData>();
        gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
        transform.SetParent(GameObject.Find("mobSet").transform, false);
        InitialMob();	
	}

    public void InitialMob()
    {
        stats = MOB_STATUS.WALK;
        transform.localPosition = START_POSI;
        // The stage is read again on each InitialMob, so the loaded sprites match the current
        // stage.
        stage = GameObject.FindGameObjectWithTag("AdventureProc").GetComponent<AdventureResultData>().GetStage();
        SetMobSprite();
    }

    public void AddBossAtkGage()
    {
        // Adds one gauge pip per call, parented without keeping world position; BossAttack removes
        // them all when it fires.
        GameObject temp = Instantiate(bossAtkGagePref);
        temp.transform.SetParent(bossAtkGagePlace, false);
    }

    private void SetMobSprite()
    {
        for (int i = 0; i < walkSprite.Length; i++)
        {
            // Each path is the stage folder + "/boss/" + file name, e.g. stage 1, walk frame 0
            // loads "AdventureMob/stage1/boss/walk0".
            walkSprite[i] = Resources.Load<Sprite>(ADV_MONSTER_IMAGE_PATH[stage] + "/boss/" + ADV_MONSTER_IMAGE_WALK_FILE[i]);
        }
        for (int i = 0; i < attackSprite.Length; i++)
        {
            attackSprite[i] = Resources.Load<Sprite>(ADV_MONSTER_IMAGE_PATH[stage] + "/boss/" + ADV_MONSTER_IMAGE_ATTACK_FILE[i]);
        }
        for (int i = 0; i < damageSprite.Length; i++)
        {
            damageSprite[i] = Resources.Load<Sprite>(ADV_MONSTER_IMAGE_PATH[stage] + "/boss/" + ADV_MONSTER_IMAGE_DAMAGE_FILE[i]);
        }
    }

    public void ChangeStatus(MOB_STATUS afterStat)
    {
        stats = afterStat;
        actionTimer = 0f;
        actionFrame = 0;
    }

    void Update()
    {
        // Once the boss is dead or the battle is in GAMEOVER, it stops animating and stops
        // spawning arrows.
        if (deathFlg || advBtlProc.proc_status == AdventureBattleProc.ADV_PROC_STATUS.GAMEOVER)
        {
            return;
        }

        switch (stats)
        {
            case MOB_STATUS.WALK:ActionWalk();break;
            case MOB_STATUS.ATTACK: ActionAttack(); break;
            case MOB_STATUS.BATTLE:ActionBattle();break;
            case MOB_STATUS.DEATH:ActionDeath();break;
            case MOB_STATUS.DAMAGE:
                if (stats != MOB_STATUS.ATTACK)
                {
                    ActionAnimeDamage();  break;
                }
            break;
        }

        // Arrow spawning and the attack check run alongside whichever state animation played this
        // frame.
        if (battleFlg)
        {
            MakeArrow();
            BossAttack();
        }
    }

    private void MakeArrow()
    {
        // The first arrow comes after the initial 1 s; after each spawn, the next gap is drawn
        // from the stage's MOB_POP_TIME range.
        arrowPopTimer += Time.deltaTime;
        if (arrowPopTimer >= PopTime)
        {
            arrowPopTimer = 0f;
            PopTime = Random.Range(advBtlProc.MOB_POP_TIME[stage][0], advBtlProc.MOB_POP_TIME[stage][1]);
            GameObject temp = Instantiate(bossArrowPref);
            // New arrows go into activeMobArray so the battle process can reach them; each
            // BossArrow reparents itself under "mobSet" in its own Start.
            advBtlProc.activeMobArray.Add(temp);
        }
    }

    private void BossAttack()
    {
        if (attackCount == ATTACK_PICH)
        {
            ChangeStatus(MOB_STATUS.ATTACK);
            attackCount = 0;
            // Clears the gauge pips so the display starts over together with the count.
            foreach (Transform n in bossAtkGagePlace.transform)
            {
                Destroy(n.gameObject);
            }
        }
    }

    //ボス出現シーンのアニメーション
    private void ActionWalk()
    {
        transform.Translate(Vector2.left * Time.deltaTime * 0.7f);
        ChangeSprite(walkSprite[actionFrame]);
        actionTimer += Time.deltaTime;

        if (walkTime <= actionTimer)
        {
            actionTimer = 0f;
            actionFrame++;
            if (actionFrame >= walkSprite.Length)
            {
                actionFrame = 0;
            }
        }

        // Snapping to BATTLE_POSI and leaving WALK keeps this block from firing again, so
        // ReadyBossGage and the delayed StartBossBattle each run once.
        if (transform.localPosition.x <= BATTLE_POSI.x)
        {
            stats = MOB_STATUS.BATTLE;
            transform.localPosition = BATTLE_POSI;
            advBtlProc.ReadyBossGage();
            // Invoke calls the method by name, so renaming StartBossBattle means changing this
            // string too.
            Invoke("StartBossBattle", 2f);
        }
    }

    //ボス出現シーンが終わったので、オマケボス戦開始
    private void StartBossBattle()
    {
        bossAtkGage.SetActive(true);
        battleFlg = true;
        advBtlProc.bossBattleFlg = true;
    }

    private void ActionBattle()
    {
        ChangeSprite(walkSprite[0]);
    }
	
    public void ActionDamage()
    {
        // Passes this object to RemoveFirstMonsterToArray, then spawns a damage number and
        // subtracts the damage from the boss HP.
        GameObject.FindGameObjectWithTag("AdventureProc").GetComponent<AdventureBattleProc>().RemoveFirstMonsterToArray(gameObject);
        GameObject temp = Instantiate(damageTextPref);
        int dmg = gameData.GetGirlAttackDamage(true);
        float bairitu = advBtlProc.AttackPowerBairitu[advBtlProc.attackPowerMeter];
        // The damage is the girl's boss attack value times the multiplier for the current power
        // meter, floored, e.g. 125 × 1.5 = 187.5 becomes 187.
        dmg = Mathf.FloorToInt(dmg * bairitu);
        temp.GetComponent<DamageText>().InitDamageText(dmg);
        advBtlProc.DamageBossHP(dmg);
    }

    private void ActionAnimeDamage()
    {
        ChangeSprite(damageSprite[0]);
        actionTimer += Time.deltaTime;
        if (damageTime <= actionTimer)
        {
            ChangeStatus(MOB_STATUS.BATTLE);
        }
    }

    private void ActionDeath()
    {
        // deathFlg makes Update return from the next frame on, so this payout runs only once.
        deathFlg = true;
        Instantiate(coinPref, transform.localPosition, Quaternion.identity);
        battleFlg = false;
        // Clears the battle's monster list, then destroys every child of "mobSet" named
        // "bossArrow", the name each BossArrow gives itself.
        advBtlProc.activeMobArray.Clear();
        Transform arrows = GameObject.Find("mobSet").transform;
        foreach (Transform child in arrows)
        {
            if (child.gameObject.name == "bossArrow")
            {
                Destroy(child.gameObject);
            }
        }

        advResult.AddBossMoney(MOB_MONEY[stage]);
        // Random.Range(0, 101) yields 0 to 100, and the chest drops when that roll is below
        // Constant.ADV_BOX_PERCENT_BOSS.
        if (Random.Range(0, 101) < Constant.ADV_BOX_PERCENT_BOSS)
        {
            Instantiate(boxPref, transform.localPosition, Quaternion.identity);
            advResult.AddBossChest();
        }

        // iTween moves the boss to this local point over 1 s, then calls DestroyMob on this
        // object.
        Hashtable ht = new Hashtable();
        ht.Add("x", 415f);
        ht.Add("y", 573f);
        ht.Add("time", 1f);
        ht.Add("oncompletetarget", gameObject);
        ht.Add("oncomplete", "DestroyMob");
        ht.Add("islocal", true);
        iTween.MoveTo(gameObject, ht);
    }
    
    //モンスターの通常攻撃
    private void ActionAttack()
    {
        ChangeSprite(attackSprite[actionFrame]);
        actionTimer += Time.deltaTime;
        if (attackTime <= actionTimer)
        {
            actionTimer = 0f;
            actionFrame++;
            if (actionFrame >= attackSprite.Length)
            {
                // After the last frame, the boss deals attackPower to the player through
                // MonsterAttack and returns to BATTLE, which resets the frame to 0.
                actionFrame = attackSprite.Length;
                GameObject.FindGameObjectWithTag("AdventureProc").GetComponent<AdventureBattleProc>().MonsterAttack(attackPower);
                ChangeStatus(MOB_STATUS.BATTLE);
            }
        }
    }

    private void ChangeSprite(Sprite sprite)
    {
        mobImage.sprite = sprite;
        mobImage.SetNativeSize();
    }

    private void DestroyMob()
    {
        // The battle is ended before the boss object is destroyed.
        advBtlProc.BattleEnd();
        Destroy(gameObject);
    }
}
