/*
 * Fills one schedule button from its data and tells short taps from long presses. A release before
 * 0.6 s selects the schedule through ScheduleManager. Holding that long opens the detail view
 * instead, and the next release only closes it. ButtonDown arms the timer, Update counts it and
 * ButtonUp ends the press; a disabled button ignores all three.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// スケジュールシーンのボタンに付与
/// 追加UVA 
/// ユーザビリティの向上とロングタップの追加
/// ロングタップ時は詳細画面の追加
/// </summary>
public class ScheduleButton : MonoBehaviour {

	private const float DETAIL_VIEW_TIME = 0.6f;

	private ScheduleManager schedule;
	private GameData gameData;

	private float timer ;
	private bool longtapFlg ;
	private bool detailFlg ;	// 詳細を見るかどうか
	private bool disableFlg ;

	public Transform rankPlace ;
	public GameObject rankStarPref ;

	void Awake()
	{
		schedule = GameObject.Find("ScheduleWindow").GetComponent<ScheduleManager>();
		gameData = GameObject.FindGameObjectWithTag( "GameData" ).GetComponent<GameData>() ;

		// Each button moves itself under buttonList, keeping its local layout.
		this.transform.SetParent( GameObject.Find( "buttonList" ).transform , false ) ;
	}


	public void initButton( ScheduleData.Param btnData , int nokoriCost )
	{
		string dirName = string.Empty ;
		switch( btnData.type )
		{
		case 0:
			dirName = Constant.ICON_SCHEDULE_JOB_DIR ;
			break ;
		case 1:
			dirName = Constant.ICON_SCHEDULE_LESSON_DIR ;
			break ;

		case 2:
			dirName = Constant.ICON_SCHEDULE_REST_DIR ;
			break ;
		}

		var sp = Resources.Load<Sprite>( dirName + btnData.icon ) ;
		this.GetComponent<Image>().sprite = sp ;

		// ここでボタンのディスエーブルとかしかし、先執行した仕事等依って使えなくなることもある
		this.name = btnData.icon ;

		// Only jobs show rank stars, one for each rank stored under this job number on the active
		// girl.
		if (btnData.type == 0 )
		{
			for (int i = 0; i < gameData.activeGirl.rankJob [btnData.no]; i++)
			{
				var star = Instantiate (rankStarPref) as GameObject; 

				star.transform.SetParent (rankPlace, false);

				// splace以下で表示(nowRankの数分）
			}
		}

		// 仕事によって必要なものが足りない時はボタン使えない仕様
		if (btnData .reward_1 < 0 && nokoriCost < Mathf.Abs( btnData .reward_1 ) * 5 ) 
		{
			// The button is disabled when the entry costs money and the remaining amount is below
			// five times that cost: a reward_1 of -20 needs 100, so 80 disables it.
			DisableButton();
		}
	}


	/// <summary>
	///  ボタンを計測開始。longtapの有無によって動作を変化させます。
	/// </summary>
	public void ButtonDown()
	{
		if (disableFlg) 
		{
			return;
		}

		longtapFlg = true ;
		timer = 0f ;
	}

	/// <summary>
	/// しようできないボタン
	/// </summary>
	public void DisableButton()
	{
		disableFlg = true;
		this.GetComponent<Image> ().color = new Color (0.4f, 0.4f, 0.4f, 1f);
		this.GetComponent<Button> ().enabled = false;
	}

	/// <summary>
	/// ボタンの上げた瞬間 一回だけ、詳細を閉じる などの時に使う。
	/// </summary>
	public void ButtonUp()
	{
		if (disableFlg) 
		{
			return;
		}

		// 詳細表示されてるときは閉じるだけ
		if( detailFlg )
		{
			schedule.CloseScheduleDetail() ;
		}
		else
		{
			if (!schedule.submitFlg ) 
			{
				// 　通常は普通にボタンを押したのと同じ効果
				SoundManager.Instance.PlaySE( SoundManager.ENUM_SE.SELECT , 0.7f ) ;

				schedule.SelectSchedule (this.gameObject);
			} 
			else 
			{
				// While a submit is in progress, the tap does nothing beyond ending the press.
				longtapFlg = false ;
				return;
			}
		}

		// 押し終わり、
		longtapFlg = false ;
		detailFlg = false ;
	}

	void Update()
	{
		// 詳細中だったら動けなくなる
		if( detailFlg )
		{
			return ;
		}

		// ロングタップ中はタイマー計測
		if( longtapFlg )
		{
			timer += Time.deltaTime ;

			// ロングタップカウント超えたから詳細
			if( timer >= DETAIL_VIEW_TIME )
			{
				schedule.ViewDetail( this.gameObject ) ;

				// Setting detailFlg makes Update return early, so ViewDetail runs once per press.
				detailFlg = true ;
			}
			else
			{
				// 待機
			}
		}
	}
}
