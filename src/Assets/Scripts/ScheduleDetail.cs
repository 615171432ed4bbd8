/*
 * Shows one schedule entry in the detail window. Awake names and parents the window and reads the
 * active girl. InitDetail then fills the icon, the rank stars and the name. It sets one arrow per
 * status showing whether it rises, falls or stays. It also shows fatigue and money scaled to a
 * five-day week.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// スケジュールの詳細を格納してるのは基本 ScheduleManager
/// ここではスケジュールの表示のみ
/// </summary>
public class ScheduleDetail : MonoBehaviour {

	/// <summary>
	/// Per-day values are multiplied by this for display.
	/// </summary>
	private const int WEEK_DAYS = 5;

	private SaveData.GirlsData girl; 

	public Image icon;
	public Text txtName;
	public Image[] stars;
	public Text txtFatigue;
	public Text txtMoney;
	public Image arrowStr;
	public Image arrowInt;
	public Image arrowDex;
	public Image arrowApl;
	public Image arrowMrl;
	public Image txtMoneyLabel;
	public Sprite moneyLabelHiyou ;
	public Sprite moneyLabelHousyu ;

	public Sprite arrowUp;
	public Sprite arrowDown;
	public Sprite arrowEqual;


	void Awake()
	{
		// ここでBaseManage以外を初期化? ー＞しない！それやるだけ無駄！
		// BaseManageで作成されるのでここで代入
		this.name = Constant.GO_SCHEDULE_DETAIL_WINDOW;

		var gameData = GameObject.FindGameObjectWithTag( "GameData" ).GetComponent<GameData>() ;

		girl = gameData.activeGirl ;

		this.transform.SetParent( GameObject.Find( Constant.MAIN_PARENT_WINDOW ).transform , false ) ;
	}

	/// <summary>
	/// 細かい部分はAwakeでやれ。と言われたので。
	/// </summary>
	/// <param name="param">Param.</param>
	public void InitDetail( ScheduleData.Param param )
	{
		string dirName = string.Empty ;

		switch( param.type )
		{
		case 0:	// お仕事
			dirName = Constant.ICON_SCHEDULE_JOB_DIR ;
			break ;
		case 1:	// レッスン
			dirName = Constant.ICON_SCHEDULE_LESSON_DIR ;
			break ;
		case 2:	// 休憩
			dirName = Constant.ICON_SCHEDULE_REST_DIR ;
			break ;
		}

		// A type other than 0, 1 or 2 leaves the prefix empty, so the sprite loads by the bare
		// icon name.
		icon.sprite = Resources.Load<Sprite>( dirName + param.icon ) ;

		// お仕事ランクを表示
		for( int i = 0 ; param.type == 0 && i < girl.rankJob[ param.no ] ; i ++ )
		{
			// Stars are only switched on here, never off; a job rank of 2 lights stars[0] and
			// stars[1].
			stars[ i ].enabled = true ;

			Debug.Log( "あれ" ) ;
		}

		txtName.text = param.name;

		// =========== Status ==========
		if( param.status_str > 0 )
		{
			// 攻撃向上するに決まってるから一個だけ
			arrowStr.sprite = arrowUp ;
		}
		else if( param.status_str < 0 )
		{
			// Each arrow depends only on the sign of its status value, not on its size.
			arrowStr.sprite = arrowDown ;
		}
		else
		{
			arrowStr.sprite = arrowEqual ;
		}

		// =========== 防御 ==========
		if( param.status_int > 0 )
		{
			arrowInt.sprite = arrowUp ;
		}
		else if( param.status_int < 0 )
		{
			arrowInt.sprite = arrowDown ;
		}
		else
		{
			arrowInt.sprite = arrowEqual ;
		}

		// =========== SKILL ==========

		if( param.status_dex > 0 )
		{
			// 攻撃向上するに決まってるから一個だけ
			arrowDex.sprite = arrowUp ;
		}
		else if( param.status_dex < 0 )
		{
			arrowDex.sprite = arrowDown ;
		}
		else
		{
			arrowDex.sprite = arrowEqual ;
		}

		// =========== REFLECT ==========

		if( param.status_apeal > 0 )
		{
			// 攻撃向上するに決まってるから一個だけ
			arrowApl.sprite = arrowUp ;
		}
		else if( param.status_apeal < 0 )
		{
			arrowApl.sprite = arrowDown ;
		}
		else
		{
			arrowApl.sprite = arrowEqual ;
		}


		// =========== MORALE ==========
	
		if( param.status_moral > 0 )
		{
			// 攻撃向上するに決まってるから一個だけ
			arrowMrl.sprite = arrowUp ;
		}
		else if( param.status_moral < 0 )
		{
			arrowMrl.sprite = arrowDown ;
		}
		else
		{
			arrowMrl.sprite = arrowEqual ;
		}

		// 上昇した数値はここで出力してあげてもいいが・・・。ちょっと、、、どうかな
		txtFatigue.text = ( param.status_fatigue * WEEK_DAYS ).ToString() ;

		// A positive reward is pay and shows moneyLabelHousyu. Zero or negative is a cost and
		// shows moneyLabelHiyou, with the amount made positive: -30 per day shows 150 Gold, and 0
		// shows 0 Gold. Fatigue above is scaled the same way, so 4 per day shows 20.
		if( param.reward_1 > 0 )
		{
			txtMoneyLabel.sprite = moneyLabelHousyu ;
			txtMoney.text = ( param.reward_1 * WEEK_DAYS ) + " Gold";
		}
		else
		{
			txtMoneyLabel.sprite = moneyLabelHiyou ;
			txtMoney.text = ( Mathf.Abs( ( param.reward_1 * WEEK_DAYS ) ) ) + " Gold";
		}
	}


}
