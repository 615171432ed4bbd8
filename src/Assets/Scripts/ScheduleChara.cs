/*
 * Animates the small schedule-screen character as a state machine: ChangeStatus picks an action
 * and resets its timer, and Update runs that action each frame. SUCCESS, GREAT, FAILED and SLEEP
 * show one pose for a set time and then fall back to STOP. GREAT, FAILED and SLEEP also show a
 * message image, which is hidden again when they end. WALK cycles four frames and STOP holds a
 * still pose. Awake reads the active girl before Start uses her step to load the sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScheduleChara : MonoBehaviour {


	/// <summary>
	/// Seconds per walk frame, so a full four-frame cycle takes 1.2 s.
	/// </summary>
	private float walkChangeTime = 0.3f ;
	private float successTime = 0.5f ;
	private float greatTime = 0.5f ;		// スケジュール成功時にMSGを表示する時間
	private float sleepTime = 1.5f ;
	private float failedTime = 0.5f ;

	private string MINICHARA_DIR = "MiniChara/Schedule/" ;
	private string MINICHARA_FILE_SLEEP = "t_01" ;
	private string MINICHARA_FILE_FAILED = "t_02" ;
	private string MINICHARA_FILE_SUCCESS = "t_03" ;
	private string MINICHARA_FILE_GREAT = "t_04" ;
	/// <summary>
	/// Must keep four entries to match sprite_walks and the four cases in ActionWalk.
	/// </summary>
	private string[] MINICHARA_FILE_WALK = { "t_05" , "t_06"  , "t_07" , "t_08" } ;
	private string MINICHARA_FILE_STOP = "t_09" ;

	private SaveData.GirlsData girlData ;

	public Image charaImg ;
	public Image msg ;
	public Sprite msgGreat ;
	public Sprite msgFailed ;
	public Sprite msgSleep ;
	public CHARA_ACTION action ;
	/// <summary>
	/// Index of the current walk frame, 0 to 3.
	/// </summary>
	private int walkFlg ;
	private float actionTimer ;

	private Sprite sprite_sleep ;
	private Sprite sprite_failed ;
	private Sprite sprite_success ;
	private Sprite sprite_great ;
	private Sprite[] sprite_walks = new Sprite[ 4 ] ;
	private Sprite sprite_stop ;

	public enum CHARA_ACTION
	{
		STOP ,
		WALK ,
		SUCCESS ,
		GREAT ,
		FAILED ,
		SLEEP ,
	}

	// Use this for initialization
	void Awake () {

		var gameData = GameObject.FindGameObjectWithTag( "GameData" ).GetComponent<GameData>() ;
		girlData = gameData.activeGirl ;

	}


	void Start()
	{
		// 一つ一つ。。。
		InitSprite() ;

	}

	public void ChangeStatus( CHARA_ACTION toAction )
	{
		actionTimer = 0 ;
		action = toAction ;

		// start で設定したらボタン暗転で固まるので、
		if( action == CHARA_ACTION.WALK )
		{
			// ActionWalk swaps frames only after walkChangeTime, so the first frame is set here to
			// show walking at once.
			charaImg.sprite = sprite_walks[ 0 ] ;
		}
	}

	// Update is called once per frame
	void Update () {

		// Runs every frame without end. Each timed action returns to STOP by itself, while WALK
		// and STOP last until ChangeStatus is called from outside.
		switch( action )
		{
		case CHARA_ACTION.STOP:
			charaImg.sprite = sprite_stop ;
			break ;

		case CHARA_ACTION.SUCCESS:
			ActionSuccess() ;
			break ;
		case CHARA_ACTION.GREAT:
			ActionGreat() ;
			break ;
		case CHARA_ACTION.FAILED:
			ActionFailed() ;
			break ;
		case CHARA_ACTION.SLEEP:
			ActionSleep() ;
			break ;
		case CHARA_ACTION.WALK:
			ActionWalk() ;
			break ;

		}
	
	}

	private void ActionSuccess()
	{
		actionTimer += Time.deltaTime ;

		charaImg.sprite = sprite_success ;

		// がんばってますよ
		if( actionTimer >= successTime )
		{
			ChangeStatus(CHARA_ACTION.STOP) ;
		}
	}

	private void ActionGreat()
	{
		// The message is set again every frame while the state lasts, and hidden once the state
		// returns to STOP.
		CharaMsg_Great() ;

		actionTimer += Time.deltaTime ;

		charaImg.sprite = sprite_great ;

		// 最高になってる
		if( actionTimer >= greatTime )
		{
			ChangeStatus(CHARA_ACTION.STOP) ;
	
			CharaMsg_Fade() ;
		}
	}

	private void ActionFailed()
	{
		CharaMsg_Failed() ;

		actionTimer += Time.deltaTime ;


		charaImg.sprite = sprite_failed ;

		// しっぱ
		if( actionTimer >= failedTime )
		{
			ChangeStatus(CHARA_ACTION.STOP) ;

			CharaMsg_Fade();
		}
	}

	private void ActionSleep()
	{
		CharaMsg_Sleep() ;

		actionTimer += Time.deltaTime ;

		charaImg.sprite = sprite_sleep ;

		// sleep中
		if( actionTimer >= sleepTime )
		{
			// Sleep lasts 1.5 s, three times as long as the other timed poses.
			ChangeStatus(CHARA_ACTION.STOP) ;
			CharaMsg_Fade() ;
		}
	}


	private void ActionWalk()
	{
		actionTimer += Time.deltaTime ;

		if( actionTimer >= walkChangeTime )
		{
			// Resets rather than subtracting, so time past 0.3 s in that frame is dropped.
			actionTimer = 0 ;

			// loop
			walkFlg ++ ;
			// Wraps 3 back to 0 so the walk loops.
			if( walkFlg >= 4 )
			{
				walkFlg = 0 ;
			}
	
			switch( walkFlg )
			{
			case 0:
				charaImg.sprite = sprite_walks[ 0 ] ;
				break ;

			case 1:
				charaImg.sprite = sprite_walks[ 1 ] ;
				break ;
				
			case 2:
				charaImg.sprite = sprite_walks[ 2 ] ;
				break ;
				
			case 3:
				charaImg.sprite = sprite_walks[ 3 ] ;
				break ;
				
			}
		}
	}


	/** sprite関連音。。。 **/

	private void CharaMsg_Great()
	{
		msg.sprite = msgGreat ;
		msg.color = new Color( 1f , 1f , 1f , 1f ) ;
	}

	private void CharaMsg_Failed()
	{
		msg.sprite = msgFailed ;
		msg.color = new Color( 1f , 1f , 1f , 1f ) ;
	}

	private void CharaMsg_Sleep()
	{
		msg.sprite = msgSleep ;
		msg.color = new Color( 1f , 1f , 1f , 1f ) ;
	}

	private void CharaMsg_Fade()
	{
		msg.color = new Color( 1f , 1f , 1f , 0f ) ;
	}

	private void InitSprite()
	{
		// Each path is the folder, the girl's step as two digits, a slash and a file name; step 3
		// gives MiniChara/Schedule/03/t_01.
		sprite_sleep = Resources.Load<Sprite>( MINICHARA_DIR + girlData.step.ToString("00") + "/" + MINICHARA_FILE_SLEEP ) ;
		sprite_failed = Resources.Load<Sprite>( MINICHARA_DIR + girlData.step.ToString("00") + "/" + MINICHARA_FILE_FAILED ) ;
		sprite_success = Resources.Load<Sprite>( MINICHARA_DIR + girlData.step.ToString("00") + "/" + MINICHARA_FILE_SUCCESS ) ;
		sprite_great = Resources.Load<Sprite>( MINICHARA_DIR + girlData.step.ToString("00") + "/" + MINICHARA_FILE_GREAT ) ;

		for( int i = 0 ; i < MINICHARA_FILE_WALK.Length ; i ++ )
		{
			sprite_walks[ i ] = Resources.Load<Sprite>( MINICHARA_DIR + girlData.step.ToString("00") + "/" + MINICHARA_FILE_WALK[ i ] ) ;
		}

		sprite_stop = Resources.Load<Sprite>( MINICHARA_DIR + girlData.step.ToString("00") + "/" + MINICHARA_FILE_STOP ) ;

	}
}
