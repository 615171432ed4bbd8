/*
 * Confirmation popup for a planned schedule: SettingScheduleSubmitWindow previews the stat
 * changes, cost and reward of the chosen schedules against the active girl's current values before
 * anything is applied. Each schedule's numbers are multiplied by five, the same group size the
 * result screen uses per week. The OK, cancel and reset handlers report back to the
 * ScheduleWindow's ScheduleManager and then remove the popup. Update keeps any schedule detail
 * window closed while this popup is open.
 */
using UnityEngine;
	
public class ScheduleSubmitAlert : MonoBehaviour 
{
	private SaveData.GirlsData activeGirl;
	public GameObject strSliderObj;
	public GameObject intSliderObj;
	public GameObject dexSliderObj;
	public GameObject aplSliderObj;
	public GameObject mrlSliderObj;
	public GameObject fatSliderObj;
	
	public Sprite bar_plus;
	public Sprite bar_minus;
	public Sprite bar_fatigue;
	
	public UnityEngine.UI.Image[] weekIcons;
	public UnityEngine.UI.Text txtCost;
	public UnityEngine.UI.Text txtReward;
	public UnityEngine.UI.Text txtErrMsg;
	

	/// <summary>
	/// Set on the first OK, so repeated presses in the 0.5 s before the window is destroyed do
	/// nothing.
	/// </summary>
	private bool okflg=false;
	
	//このクラスのメソッドがはじめに呼び出される
	void Awake()
	{
		name = Constant.GO_SCHEDULE_ALART_WINDOW;
		transform.SetParent(GameObject.Find("ui_popup_place").transform,false);
		this.activeGirl = GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData> ().activeGirl;
	}	

	/// <summary>
	/// Expects one entry per week; weekIcons must have at least schedules.Length entries.
	/// </summary>
	public void SettingScheduleSubmitWindow(ScheduleData.Param[] schedules)
	{
		int addStr = 0;
		int addInt = 0;
		int addDex = 0;
		int addApl = 0;
		int addMrl = 0;
		int addFat = 0;
		int cost = 0;
		int reward = 0;
		int week = 0;
		
		foreach (ScheduleData.Param param in schedules) 
		{
			addStr += param.status_str;
			addInt += param.status_int;
			addDex += param.status_dex;
			addApl += param.status_apeal;
			addMrl += param.status_moral;
			addFat += param.status_fatigue;
			
			// A negative reward_1 is a fee: it adds to cost and nothing to reward, and cost is
			// shown as its absolute value.
			if(param.reward_1 < 0) cost += param.reward_1 * 5;
			
			if(param.reward_1 > 0){
				// Jobs pay by the girl's rank in that job, from reward_1 at rank 0 up to reward_4
				// at rank 3; any other rank adds nothing. E.g. rank 2 with reward_3 = 10 adds 50.
				if (param.type == 0) {
					int rankJob = this.activeGirl.rankJob[param.no];
					switch (rankJob) {
					case 0:
						reward += (param.reward_1 * 5);		
						break;
					case 1:
						reward += (param.reward_2 * 5);		
						break;
					case 2:
						reward += (param.reward_3 * 5);		
						break;
					case 3:
						reward += (param.reward_4 * 5);		
						break;
					}					
				} else {
					reward += (param.reward_1 * 5);		
				}
			}
			
			// Type 0 picks the job icon folder, 1 the lesson folder, and any other type the rest
			// folder.
			string DIR_ICON = string.Empty;
			if(param.type == 0) DIR_ICON = Constant.ICON_SCHEDULE_JOB_DIR;
			else if(param.type == 1) DIR_ICON = Constant.ICON_SCHEDULE_LESSON_DIR;
			else DIR_ICON = Constant.ICON_SCHEDULE_REST_DIR;
			this.weekIcons[week].sprite = Resources.Load<Sprite>(DIR_ICON + param.icon);
			week++;
		}
		
		//各ステータススライダーの作成		
		SetupSlider(strSliderObj, activeGirl.strength, addStr);
		SetupSlider(intSliderObj, activeGirl.intelligence, addInt);
		SetupSlider(dexSliderObj, activeGirl.dextality, addDex);
		SetupSlider(aplSliderObj, activeGirl.appeal, addApl);
		SetupSlider(mrlSliderObj, activeGirl.moral, addMrl);
		// Fatigue is set up last, so its warning decides what txtErrMsg finally shows.
		SetupSlider(fatSliderObj, activeGirl.fatigue, addFat, true);
		txtCost.text = Mathf.Abs (cost).ToString ("n0") + " G";
		txtReward.text = reward.ToString("n0") + " G";
	}
	
	//ステータススライダーの作成
	private void SetupSlider(GameObject sliderObj, int baseNum, int addNum, bool fatigueFlg=false)
	{
		//倍率計算
		addNum = addNum * 5;
		
		//スライダー設定
		UnityEngine.UI.Slider afterSlider		= sliderObj.transform.Find ("after").GetComponent<UnityEngine.UI.Slider>();
		UnityEngine.UI.Image afterImg			= sliderObj.transform.Find ("after").FindChild ("Fill Area/Fill").GetComponent<UnityEngine.UI.Image>();
		UnityEngine.UI.Text afterText			= sliderObj.transform.FindChild("after/afterText").GetComponent<UnityEngine.UI.Text>();
		UnityEngine.UI.Text changeText			= sliderObj.transform.FindChild("after/changeText").GetComponent<UnityEngine.UI.Text>();
		
		// E.g. base 30 with a summed change of -4 becomes -20 after scaling, giving an after value
		// of 10 on the plus bar and change text "-20".
		int afterNum = baseNum + addNum;
		if(afterNum > Constant.MAX_STATUS) afterNum = Constant.MAX_STATUS;
		if(afterNum < Constant.MIN_STATUS) afterNum = Constant.MIN_STATUS;
		
		// The bar shows the magnitude. Zero or negative values use the MIN_STATUS_BAR scale and
		// the minus sprite; positive values use the plus sprite, with a larger scale for fatigue.
		afterSlider.value = Mathf.Abs(afterNum);
		if(afterNum > 0) {
			if(fatigueFlg) afterSlider.maxValue = Constant.MAX_STATUS_BAR_1000;
			else afterSlider.maxValue = Constant.MAX_STATUS_BAR;
			afterImg.sprite = bar_plus;
		}else{ 
			afterSlider.maxValue = Constant.MIN_STATUS_BAR;
			afterImg.sprite = bar_minus;
		}		
		
		afterText.text = afterNum.ToString("n0");
		
		string marugoto = string.Empty;
		// Only positive changes get an explicit "+"; negative numbers already format with their
		// own sign.
		if(addNum > 0) marugoto = "+";
		changeText.text = marugoto + addNum.ToString("n0");
				
		//疲労度だけ特殊演出
		if(fatigueFlg){
			afterImg.sprite = bar_fatigue;
			// Fatigue rechecks the unclamped sum against 0 and MAX_FATIGUE, because afterNum was
			// clamped to the status range instead.
			if (baseNum + addNum < 0) {
				afterSlider.value = 0;
				afterText.text = afterSlider.value.ToString("n0");
			}
			if (baseNum + addNum > Constant.MAX_FATIGUE) {
				afterSlider.value = Constant.MAX_FATIGUE;
				afterText.text = afterSlider.value.ToString("n0");
			}
			// At or above DANGER_FATIGUE the bar switches to the minus sprite and the warning is
			// shown; otherwise the message is cleared.
			if(afterNum >= Constant.DANGER_FATIGUE) {
				afterImg.sprite = bar_minus;
				txtErrMsg.text = Constant.MSG_OVER_FATIGUE;
			} else {
				txtErrMsg.text = string.Empty;
			}
		}	
	}
	
	//疲労度の警告表示
	public void ViewAddInfo()
	{
		// Looks up txtAltMsg by name on each call and paints the fatigue warning in red.
		GameObject.Find("txtAltMsg").GetComponent<UnityEngine.UI.Text>().color = new Color(1,0,0,1);
		GameObject.Find("txtAltMsg").GetComponent<UnityEngine.UI.Text>().text = Constant.MSG_OVER_FATIGUE;
	}
	
	//決定ボタン処理
	public void SelectOK()
	{
			
			if (this.okflg == true) { return; } else	{ this.okflg = true;}
			
			SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
			// Starts the schedule and builds the small-event list from the same selected schedule;
			// DestroyWindow runs 0.5 s later through Invoke.
			GameObject.Find("ScheduleWindow").GetComponent<ScheduleManager>().ProcScheduleRunning();
			GameObject.Find("GameManager").GetComponent<EventController>().CreateSmallEventList(GameObject.Find("ScheduleWindow").GetComponent<ScheduleManager>().selectedSchedule);

			if(GameObject.Find("TutorialSet")){
				GameObject.Find("TutorialSet").GetComponent<TutorialManager>().ScheduleAction();
			}
			Invoke("DestroyWindow",0.5f);
	
	}
	
	//キャンセルボタン処理
	public void SelectNO()
	{
		
		// Clearing submitFlg lets the schedule window accept another submission.
		GameObject.Find("ScheduleWindow").GetComponent<ScheduleManager>().submitFlg = false;
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		DestroyWindow();
	}	
	
	//リセットボタン処理
	public void SelectReset()
	{
		GameObject.Find("ScheduleWindow").GetComponent<ScheduleManager>().submitFlg = false;
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		// ResetSchedule is sent as a message, so it reaches any component on ScheduleWindow that
		// defines it.
		GameObject.Find("ScheduleWindow").SendMessage("ResetSchedule");
		DestroyWindow();	
	}
	
	//このウィンドウの自己削除処理
	private void DestroyWindow()
	{
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Shows the schedule tutorial filter only while a TutorialSet object exists.
	/// </summary>
	private void ShowTutoFilter(){
		if(GameObject.Find("TutorialSet")){
			GameObject.Find ("Tutorial_Schedule").transform.Find("filter").gameObject.SetActive(true);
		}
	}
		
	/// <summary>
	/// Runs every frame: any schedule detail window found while this alert is open is destroyed.
	/// </summary>
	void Update()
	{
		if(GameObject.Find(Constant.GO_SCHEDULE_DETAIL_WINDOW))
		{
			Destroy(GameObject.Find(Constant.GO_SCHEDULE_DETAIL_WINDOW));
		}
	}
}
