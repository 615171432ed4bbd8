/*
 * Drives a frame-by-frame animation for an event character on a UI Image and moves it to a start
 * position with iTween. Awake loads every frame from Resources for the adventure class type held
 * by GameData. Each Update dispatches on the current action to an Action method, which shows the
 * sprite at actionFrame and advances on that action's own interval. ChangeStatus switches actions
 * from outside and resets frame and timer. Wait and walk loop, the attack, thrust, back step,
 * guard, crouch and damage actions fall back to WAIT, and victory and lose hold their pose until
 * changed. MoveStartPosition hands off to StopChara when its tween ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EventAction : MonoBehaviour {

	public enum CHARA_ACTION{
		WAIT,
		WALK,
		ATTACK_UP,
		ATTACK_MIDDLE,
		ATTACK_DOWN,
		ATTACK_UP_THRUST,
		ATTACK_MIDDLE_THRUST,
		ATTACK_DOWN_THRUST,
		BACK_STEP,
		GUARD,
		CROUCH,
		DAMAGE,
		VICTORY,
		LOSE
	}

	private enum ATTACK_DIR{
		UP,
		MIDDLE,
		DOWN,
		UP_THRUST,
		MIDDLE_THRUST,
		DOWN_THRUST,
		JUMP,
		GUARD,
		CROUCH
	}

	private CHARA_ACTION action;
	/// <summary>
	/// Index into the current action's sprite array; ChangeStatus resets it to 0.
	/// </summary>
	private int actionFrame;
	/// <summary>
	/// Seconds since the last frame change, or since the action began for single-sprite actions; it
	/// is reset to 0 rather than reduced, so one long frame advances the animation by at most one
	/// step.
	/// </summary>
	private float actionTimer;

	private Sprite sprite_stop;
	private Sprite[] sprite_wait;
	private Sprite[] sprite_walk;
	private Sprite[] sprite_attack_up;
	private Sprite[] sprite_attack_middle;
	private Sprite[] sprite_attack_down;
	private Sprite[] sprite_attack_up_thrust;
	private Sprite[] sprite_attack_middle_thrust;
	private Sprite[] sprite_attack_down_thrust;
	private Sprite[] sprite_back_step;
	private Sprite sprite_guard;
	private Sprite sprite_crouch;
	private Sprite sprite_damage;
	private Sprite sprite_victory;
	private Sprite sprite_lose;

	private int walkflg;

	public Image charaImg;
	public Animator anim;

	/// <summary>
	/// Set by MoveStartPosition; 0 selects the dance start and the BOW trigger, any other value the
	/// battle start with walking.
	/// </summary>
	private int yearFlg;
	private GameData gameData;

	/// <summary>
	/// Only the x component is passed to the tween, so the character's y is left as it is.
	/// </summary>
	private Vector2 startPositionBattle = new Vector2(-100f, 170f);
	private Vector2 startPositionDance = new Vector2(0f, 170f);

	/// <summary>
	/// Seconds each frame stays on screen; e.g. the six-frame wait loop repeats every 1.2 s and a
	/// five-frame attack lasts 5 × 0.05 = 0.25 s.
	/// </summary>
	private float waitChangeTime = 0.2f;
	private float walkChangeTime = 0.1f;
	private float attackChangeTime = 0.05f;
	private float backStepChangeTime = 0.1f;
	/// <summary>
	/// Single-sprite actions keep their pose for this long (0.4 s), then return to WAIT.
	/// </summary>
	private float guradChangeTime = 0.4f;
	private float crouchChangeTime = 0.4f;
	private float damageChangeTime = 0.4f;
	private float victoryTime = 0.5f;
	private float loseTime = 0.5f;

	private string MINICHARA_DIR = "MiniChara/Adventure/";
	private string MINICHARA_DANCE_DIR = "MiniChara/Event/Dance/";
	private string MINICHARA_FILE_STOP = "stop";
	/// <summary>
	/// Names repeat so the frames play forward and back; each position gets its own slot, so the
	/// loop length is the array length (6).
	/// </summary>
	private string[] MINICHARA_FILES_WAIT = {"wait0","wait1","wait2","wait3","wait2","wait1"};
	private string[] MINICHARA_FILES_WALK = {"walk0","walk1","walk2","walk3","walk4","walk4","walk3","walk2","walk1","walk0"};
	private string[] MINICHARA_FILES_ATTACK_UP = {"attack_up0","attack_up1","attack_up2","attack_up3","attack_up4"};
	private string[] MINICHARA_FILES_ATTACK_MIDDLE = {"attack_middle0","attack_middle1","attack_middle2","attack_middle3","attack_middle4"};
	private string[] MINICHARA_FILES_ATTACK_DOWN = {"attack_down0","attack_down1","attack_down2","attack_down3","attack_down4"};
	private string[] MINICHARA_FILES_ATTACK_UP_TRUST = {"thrust_up0","thrust_up1","thrust_up2","thrust_up3"};
	private string[] MINICHARA_FILES_ATTACK_MIDDLE_TRUST = {"thrust_middle0","thrust_middle1","thrust_middle2","thrust_middle3"};
	private string[] MINICHARA_FILES_ATTACK_DOWN_TRUST = {"thrust_down0","thrust_down1","thrust_down2","thrust_down3"};
	private string[] MINICHARA_FILES_BACKSTEP = {"backstep0","backstep1","backstep2"};
	private string MINICHARA_FILES_GUARD = "guard";
	private string MINICHARA_FILES_CROUCH = "crouch";
	private string MINICHARA_FILES_DAMAGE = "damage";
	private string MINICHARA_FILE_VICTORY = "win";
	private string MINICHARA_FILE_LOSE = "lose";

	/// <summary>
	/// Sprites are loaded here so they exist before Start and the first Update index into the
	/// arrays; an object tagged GameData with a GameData component must be in the scene.
	/// </summary>
	void Awake(){
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		SetSprite();
	}

	private void SetSprite(){
		int classType = gameData.GetAdventureClassType();

		sprite_stop = LoadSprite(classType, MINICHARA_FILE_STOP);
		sprite_wait = LoadSprites(classType, MINICHARA_FILES_WAIT);
		sprite_walk = LoadSprites(classType, MINICHARA_FILES_WALK);
		sprite_attack_up = LoadSprites(classType, MINICHARA_FILES_ATTACK_UP);
		sprite_attack_middle = LoadSprites(classType, MINICHARA_FILES_ATTACK_MIDDLE);
		sprite_attack_down = LoadSprites(classType, MINICHARA_FILES_ATTACK_DOWN);
		sprite_attack_up_thrust = LoadSprites(classType, MINICHARA_FILES_ATTACK_UP_TRUST);
		sprite_attack_middle_thrust = LoadSprites(classType, MINICHARA_FILES_ATTACK_MIDDLE_TRUST);
		sprite_attack_down_thrust = LoadSprites(classType, MINICHARA_FILES_ATTACK_DOWN_TRUST);
		sprite_back_step = LoadSprites(classType, MINICHARA_FILES_BACKSTEP);
		sprite_guard = LoadSprite(classType, MINICHARA_FILES_GUARD);
		sprite_crouch = LoadSprite(classType, MINICHARA_FILES_CROUCH);
		sprite_damage = LoadSprite(classType, MINICHARA_FILES_DAMAGE);
		sprite_victory = LoadSprite(classType, MINICHARA_FILE_VICTORY);
		sprite_lose = LoadSprite(classType, MINICHARA_FILE_LOSE);
	}

	private Sprite LoadSprite(int classType, string file){
		// E.g. class type 2 and file "walk3" give the resource path "MiniChara/Adventure/2/walk3".
		return Resources.Load<Sprite>(MINICHARA_DIR + classType + "/" + file);
	}

	/// <summary>
	/// Returns an array of the same length and order as files, so each action's frame count equals
	/// its file list length.
	/// </summary>
	private Sprite[] LoadSprites(int classType, string[] files){
		Sprite[] sprites = new Sprite[files.Length];
		for(int i=0;i<files.Length;i++){
			sprites[i] = LoadSprite(classType, files[i]);
		}
		return sprites;
	}

	/// <summary>
	/// Start runs once before the first Update, so any ChangeStatus made before then is replaced by
	/// WAIT.
	/// </summary>
	void Start(){
		action = CHARA_ACTION.WAIT;
	}

	/// <summary>
	/// Resetting frame and timer matters because an index left from a longer animation (walk has 10
	/// frames) would run past a shorter array (back step has 3).
	/// </summary>
	public void ChangeStatus(CHARA_ACTION toAction){
		actionTimer = 0;
		actionFrame = 0;
		action = toAction;
	}

	void Update(){
		switch(action){
			case CHARA_ACTION.WAIT:
				ActionWait();
				break;
			case CHARA_ACTION.WALK:
				ActionWalk();
				break;
			case CHARA_ACTION.ATTACK_UP:
				ActionAttack(ATTACK_DIR.UP);
				break;
			case CHARA_ACTION.ATTACK_MIDDLE:
				ActionAttack(ATTACK_DIR.MIDDLE);
				break;
			case CHARA_ACTION.ATTACK_DOWN:
				ActionAttack(ATTACK_DIR.DOWN);
				break;
			case CHARA_ACTION.ATTACK_UP_THRUST:
				ActionThrust(ATTACK_DIR.UP_THRUST);
				break;
			case CHARA_ACTION.ATTACK_MIDDLE_THRUST:
				ActionThrust(ATTACK_DIR.MIDDLE_THRUST);
				break;
			case CHARA_ACTION.ATTACK_DOWN_THRUST:
				ActionThrust(ATTACK_DIR.DOWN_THRUST);
				break;
			case CHARA_ACTION.BACK_STEP:
				ActionBackStep();
				break;
			case CHARA_ACTION.GUARD:
				ActionGuard();
				break;
			case CHARA_ACTION.CROUCH:
				ActionCrouch();
				break;
			case CHARA_ACTION.DAMAGE:
				ActionDamage();
				break;
			case CHARA_ACTION.VICTORY:
				ActionVictory();
				break;
			case CHARA_ACTION.LOSE:
				ActionLose();
				break;
		}
	}

	private void ActionWait(){
		// The sprite is set on every Update, not only on a frame change, so the image switches at
		// once after ChangeStatus.
		SetSprite(sprite_wait[actionFrame]);
		actionTimer += Time.deltaTime;
		if(actionTimer >= waitChangeTime){
			actionTimer = 0;
			actionFrame++;
			// Wraps to 0 so waiting loops until changed; the bound uses the file list, whose
			// length matches sprite_wait.
			if(actionFrame >= MINICHARA_FILES_WAIT.Length){
				actionFrame = 0;
			}
		}
	}

	private void ActionWalk(){
		SetSprite(sprite_walk[actionFrame]);
		actionTimer += Time.deltaTime;
		if(actionTimer >= walkChangeTime){
			actionTimer = 0;
			actionFrame++;
			if(actionFrame >= MINICHARA_FILES_WALK.Length){
				actionFrame = 0;
			}
		}
	}

	private void ActionAttack(ATTACK_DIR dir){
		switch(dir){
			case ATTACK_DIR.UP:
				SetSprite(sprite_attack_up[actionFrame]);
				break;
			case ATTACK_DIR.MIDDLE:
				SetSprite(sprite_attack_middle[actionFrame]);
				break;
			case ATTACK_DIR.DOWN:
				SetSprite(sprite_attack_down[actionFrame]);
				break;
		}
		actionTimer += Time.deltaTime;
		if(actionTimer >= attackChangeTime){
			actionTimer = 0;
			actionFrame++;
			// Ends after as many frames as the up set has (five); the middle and down sets also
			// have five, so all three finish after 0.25 s and drop to WAIT.
			if(actionFrame >= sprite_attack_up.Length){
				ChangeStatus(CHARA_ACTION.WAIT);
			}
		}
	}

	private void ActionThrust(ATTACK_DIR dir){
		switch(dir){
			case ATTACK_DIR.UP_THRUST:
				SetSprite(sprite_attack_up_thrust[actionFrame]);
				break;
			case ATTACK_DIR.MIDDLE_THRUST:
				SetSprite(sprite_attack_middle_thrust[actionFrame]);
				break;
			case ATTACK_DIR.DOWN_THRUST:
				SetSprite(sprite_attack_down_thrust[actionFrame]);
				break;
		}
		actionTimer += Time.deltaTime;
		if(actionTimer >= attackChangeTime){
			actionTimer = 0;
			actionFrame++;
			// The bound comes from the up-thrust set (four frames), the same count as the other
			// thrust sets, so each thrust lasts 0.2 s.
			if(actionFrame >= sprite_attack_up_thrust.Length){
				ChangeStatus(CHARA_ACTION.WAIT);
			}
		}
	}

	private void ActionBackStep(){
		SetSprite(sprite_back_step[actionFrame]);
		actionTimer += Time.deltaTime;
		if(actionTimer >= backStepChangeTime){
			actionTimer = 0;
			actionFrame++;
			// Three frames at 0.1 s each, so the back step returns to WAIT after 0.3 s.
			if(actionFrame >= sprite_back_step.Length){
				ChangeStatus(CHARA_ACTION.WAIT);
			}
		}
	}

	private void ActionGuard(){
		SetSprite(sprite_guard);
		actionTimer += Time.deltaTime;
		// No frame stepping here; ChangeStatus reset the timer, so the guard pose holds 0.4 s from
		// when it began.
		if(actionTimer >= guradChangeTime){
			ChangeStatus(CHARA_ACTION.WAIT);
		}
	}

	private void ActionCrouch(){
		SetSprite(sprite_crouch);
		actionTimer += Time.deltaTime;
		if(actionTimer >= crouchChangeTime){
			ChangeStatus(CHARA_ACTION.WAIT);
		}
	}

	private void ActionDamage(){
		SetSprite(sprite_damage);
		actionTimer += Time.deltaTime;
		if(actionTimer >= damageChangeTime){
			ChangeStatus(CHARA_ACTION.WAIT);
		}
	}

	/// <summary>
	/// No exit condition: the victory pose stays until something calls ChangeStatus.
	/// </summary>
	private void ActionVictory(){
		SetSprite(sprite_victory);
		actionTimer += Time.deltaTime;
	}

	/// <summary>
	/// Like victory, the lose pose is held until ChangeStatus is called.
	/// </summary>
	private void ActionLose(){
		SetSprite(sprite_lose);
		actionTimer += Time.deltaTime;
	}

	/// <summary>
	/// Tweens only local x at 100 units per second, so the duration depends on distance; e.g. from
	/// x = 300 to the battle start of -100 takes 4 s.
	/// </summary>
	public void MoveStartPosition(int flg){
		yearFlg = flg;
		Hashtable hash = new Hashtable();
		// In the dance case the action is not changed, so whatever action is current keeps playing
		// during the move.
		if(yearFlg == 0){
			hash.Add("x", startPositionDance.x);
			hash.Add("speed", 100f);
		}else{
			ChangeStatus(CHARA_ACTION.WALK);
			hash.Add("x", startPositionBattle.x);
			hash.Add("speed", 100f);
		}
		hash.Add("islocal", true);
		hash.Add("easetype", iTween.EaseType.linear);
		// iTween calls StopChara on this object when the move completes, so that method name must
		// stay as it is.
		hash.Add("oncompletetarget", this.gameObject);
		hash.Add("oncomplete", "StopChara");
		iTween.MoveTo(this.gameObject, hash);
	}

	public void DanceVictory(){
		anim.SetTrigger("WIN");
	}

	public void DanceLose(){
		anim.SetTrigger("LOSE");
	}

	/// <summary>
	/// Tween completion callback: the dance start fires the BOW animator trigger, the battle start
	/// ends the walk by returning to WAIT.
	/// </summary>
	public void StopChara(){
		if(yearFlg == 0){
			anim.SetTrigger("BOW");
		}else{
			ChangeStatus(CHARA_ACTION.WAIT);
		}
	}

	private void SetSprite(Sprite sprite){
		charaImg.sprite = sprite;
		// Resizes the Image to each sprite's pixel size, so frames of different sizes keep their
		// proportions.
		charaImg.SetNativeSize();
	}
}
