/*
 * Shows the outcome of a finished schedule and commits it to the active girl's save data. Start
 * takes a snapshot of her current stats and the game's money, then runs the ReflectionData
 * coroutine. That coroutine reads the per-result entries from the ScheduleProc object, fills one
 * week row per five results, fades the rows and the before/after totals in, and writes the clamped
 * new values back. Jobs that reach a rank-up threshold are queued in rankUpList. Once TapEndFlg is
 * set, taps step through those rank-up animations one at a time, and then EndSchedule removes
 * ScheduleProc and this popup and returns to the main screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

	
public class ScheduleResultManager : MonoBehaviour
{
	/// <summary>
	/// Shared game state, looked up by tag in Start; its money is raised or lowered when the
	/// results are applied.
	/// </summary>
	private GameData game;
	/// <summary>
	/// The girl whose stats ReflectionData reads and then overwrites; taken from GameData in Start.
	/// </summary>
	private SaveData.GirlsData activeGirl;
	/// <summary>
	/// One row per week, filled in order as each group of five results closes; it needs at least
	/// results.Length / 5 entries.
	/// </summary>
	public GameObject[] WeekObj;
	public GameObject totalObj;
	public GameObject tapMsg;
	public GameObject resultIcon;
	/// <summary>
	/// Index 0 marks a great result, index 1 a failed one.
	/// </summary>
	public Sprite[] resultIconSprites;
	/// <summary>
	/// Index 0 is used for a decrease, 1 for no change, 2 for an increase.
	/// </summary>
	public Sprite[] totalUpDownIconSprite;
	/// <summary>
	/// This array and the three text arrays below hold one entry per column in the order str, int,
	/// dex, apl, mrl, fatigue, money, so indices 0 to 6 must exist.
	/// </summary>
	public UnityEngine.UI.Image[] totalUpDownIcon;
	public UnityEngine.UI.Text[] totalUpDownText;
	public UnityEngine.UI.Text[] totalBeforText;
	public UnityEngine.UI.Text[] totalAfterText;
	public GameObject[] totalSets;
	
	/// <summary>
	/// Captured in Start before ReflectionData writes the new values back; they fill the "before"
	/// column and are the base that the totals are added to and clamped from.
	/// </summary>
	private int baseStr;
	private int baseInt;
	private int baseDex;
	private int baseApl;
	private int baseMrl;
	private int baseFat;
	private int baseMoney;
	private float baseHeight;
	private float baseWeight;
	private float baseBust;
	private float baseWaist;
	private float baseHip;
	
	private bool tapEndRankupFlg; 
	/// <summary>
	/// Stays false until ReflectionData has applied every result, so taps during the animation are
	/// ignored.
	/// </summary>
	private bool TapEndFlg;
	
	/// RankUp関連
	public class RankUpData
	{
		public int jobNo;
		public string JobName;
		public int nowRank;
		public string icon;
	}
	/// <summary>
	/// Filled by ReflectionData in the order the thresholds are reached, and shown in that order.
	/// </summary>
	private List<RankUpData> rankUpList;	
	public GameObject rankUpSet;	
	/// <summary>
	/// Cached on the first accepted tap; viewRankUp indexes the rank-up currently on screen and
	/// starts at 0.
	/// </summary>
	private int rankUpCount;
	private int viewRankUp;
	

	/// <summary>
	/// Fixed growth added once per results screen to each body measurement, on top of the summed
	/// per-result changes.
	/// </summary>
	private float updownHeight = 0.2f;
	private float updownWeight = 0.15f;
	private float updownBust = 0.3f;
	private float updownWaist = 0.1f;
	private float updownHip = 0.3f;
	
	/// <summary>
	/// The week row being faded in, shared between FadeInTextAnimationWeek and the FadeInTextWeek
	/// callback.
	/// </summary>
	private Transform targetObj;

	/// <summary>
	/// Passing false to SetParent keeps the popup's local layout values relative to the popup root;
	/// the screen is logged only when an analytics instance exists.
	/// </summary>
	void Awake()
	{
		name = "ScheduleResult";
		transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform,false);
		if(GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("ScheduleResult");
		}
	}

	/// <summary>
	/// The snapshot must come before the coroutine starts, because ReflectionData overwrites these
	/// same fields at its end.
	/// </summary>
	void Start () 
	{
		this.rankUpList = new List<RankUpData>();
		
		game = GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData>();
		activeGirl = game.activeGirl;
		
		this.baseStr = activeGirl.strength;
		this.baseInt = activeGirl.intelligence;
		this.baseDex = activeGirl.dextality;
		this.baseApl = activeGirl.appeal;
		this.baseMrl = activeGirl.moral;
		this.baseHeight = activeGirl.height;
		this.baseWeight = activeGirl.weight;
		this.baseBust   = activeGirl.bust;
		this.baseWaist   = activeGirl.waist;
		this.baseHip   = activeGirl.hip;
		this.baseFat = activeGirl.fatigue;
		// Money lives on GameData rather than on the girl.
		this.baseMoney = GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData>().money;
		
		StartCoroutine ("ReflectionData");
	}

	/// <summary>
	/// The first tap after the results are in either starts the rank-up sequence or closes the
	/// screen.
	/// </summary>
	public void TapResultWindow()
	{ 
		if (!TapEndFlg) {
			return;
		}
		rankUpCount = this.rankUpList.Count;
		if (rankUpCount != 0) {
			ActionRankUp();
		} else {
			EndSchedule();
		}
	}
	
	/// <summary>
	/// Shows the rank-up at viewRankUp; OnClickRankUpFilter hides it and moves on.
	/// </summary>
	private void ActionRankUp()
	{
		rankUpSet.SetActive(true);
		rankUpSet.GetComponent<RankUpSet>().StartAnimation (this.rankUpList[viewRankUp]);
	}

	/// <summary>
	/// E.g. with two rank-ups queued, the second click makes viewRankUp 2, which equals
	/// rankUpCount, so the schedule ends.
	/// </summary>
	public void OnClickRankUpFilter(){
		rankUpSet.SetActive(false);
		viewRankUp++;
		if (rankUpCount <= viewRankUp) {
			EndSchedule ();
		} else {
			ActionRankUp ();
		}
	}

	
	/// <summary>
	/// ScheduleProc is destroyed here, after ReflectionData has already read its procResults; the
	/// interstitial ad is requested first and the popup destroys itself last.
	/// </summary>
	private void EndSchedule()
	{
		GameObject.FindGameObjectWithTag("AdManager").GetComponent<AdController>().ShowScheduleInterstitial();
		Destroy(GameObject.Find("ScheduleProc"));
		GameObject.Find("GameManager").SendMessage("JudgeEvent");	
		GameObject.FindGameObjectWithTag ("UI").GetComponent<UIManager>().MoveUnderPanel(Constant.PANEL_TO_INOUT.TO_IN);
		GameObject.FindGameObjectWithTag ("UI").GetComponent<UIManager>().activeContent = UIManager.MAIN_BUTTON.HOME;
		Destroy(gameObject);
	}
	
	//パラメータの変動アニメーション処理
	private IEnumerator ReflectionData()
	{
		// Read once up front, so ScheduleProc must still exist when the coroutine starts.
		ScheduleProcManager.ProcResult[] results = GameObject.Find("ScheduleProc").GetComponent<ScheduleProcManager>().procResults;

		yield return new WaitForSeconds(0.5f);
		
		// Running totals across all weeks; the change_ variables below hold only the current week
		// and are cleared after each row.
		int change_total_str = 0;
		int change_total_int = 0;
		int change_total_dex = 0;
		int change_total_apeal = 0;
		int change_total_moral = 0;
		int change_total_fatigue = 0;
		int change_total_reward = 0;
		
		int change_str = 0;
		int change_int = 0;
		int change_dex = 0;
		int change_apeal = 0;
		int change_moral = 0;
		int change_fatigue = 0;
		int change_reward = 0;

		int week = 0;

		// Counts of great (result 0) and failed (result 2) entries in the current week; any other
		// result value adds no icon.
		int cntGreat = 0;
		int cntFailed = 0;
		
		// Body changes are summed as decimal so the fractional steps add up exactly before the
		// single conversion back to float.
		decimal changeHeight = 0;
		decimal changeWeight = 0;
		decimal changeBust = 0;
		decimal changeWaist = 0;
		decimal changeHip = 0;

		
		// i is 1-based so that i % 5 == 0 lands on the fifth, tenth and later results; e.g. with
		// 20 results, rows are filled at i = 5, 10, 15, 20 into WeekObj[0..3]. Stat and money
		// changes reach the totals only through complete groups of five, while body changes from
		// every result are summed.
		for(int i = 1;i <= results.Length;i++)
		{
			ScheduleProcManager.ProcResult result = results[i - 1];

			change_str += result.status_str;
			change_int += result.status_int;
			change_dex += result.status_dex;
			change_apeal += result.status_apeal;
			change_moral += result.status_moral;
			change_fatigue += result.status_fatigue;
			change_reward += result.reward;
			
			if (result.result == 0) {
				cntGreat ++;
			}
			if (result.result == 2) {
				cntFailed ++;
			}
			
			changeHeight += (decimal)result.height;
			changeWeight += (decimal)result.weight;
			changeBust += (decimal)result.bust;
			changeWaist += (decimal)result.waist;
			changeHip += (decimal)result.hip;
					
				
			// Week boundary: wait 0.2 s so the rows appear one after another, then display the
			// week's sums.
			if(i % 5 == 0)
			{
				yield return new WaitForSeconds(0.2f);
				Transform weekTrans = WeekObj[week].transform;
				// The row is labelled with the name of the week's fifth result.
				weekTrans.Find("name").GetComponent<UnityEngine.UI.Text> ().text = result.name;				
				weekTrans.Find("str").GetComponent<UnityEngine.UI.Text>().text = change_str.ToString();
				weekTrans.Find("int").GetComponent<UnityEngine.UI.Text>().text = change_int.ToString();
				weekTrans.Find("dex").GetComponent<UnityEngine.UI.Text>().text = change_dex.ToString();
				weekTrans.Find("apl").GetComponent<UnityEngine.UI.Text>().text = change_apeal.ToString();
				weekTrans.Find("mrl").GetComponent<UnityEngine.UI.Text>().text = change_moral.ToString();
				weekTrans.Find("money").GetComponent<UnityEngine.UI.Text>().text = change_reward.ToString();
				weekTrans.Find("fatigue").GetComponent<UnityEngine.UI.Text>().text = change_fatigue.ToString();
				if (cntGreat > 0) {
					for (int count = 0; count < cntGreat; count++) {
						GameObject icon = (GameObject)Instantiate (resultIcon);
						icon.transform.SetParent(weekTrans.Find("iconPlace").transform, false);
						icon.GetComponent<UnityEngine.UI.Image>().sprite = resultIconSprites[0];
					}
				}
				if (cntFailed > 0) {
					for (int count = 0; count < cntFailed; count++) {
						GameObject icon = (GameObject)Instantiate (resultIcon);
						icon.transform.SetParent(weekTrans.Find("iconPlace").transform, false);
						icon.GetComponent<UnityEngine.UI.Image>().sprite = resultIconSprites[1];
					}
				}
				// Job experience counts once per week, and only when the week's fifth result is a
				// job (type 0).
				if (result.type == 0) {
					this.activeGirl.jobCounts[result.no] ++;
					// A rank-up is queued only when the count exactly equals one of the three
					// thresholds; nowRank records the rank before it is raised. E.g. if
					// SCHEDULE_RANKUP_1_COUNT were 3, the week that brings jobCounts to 3 queues
					// rank 0 and sets rankJob to 1.
					if (this.activeGirl.jobCounts[result.no] == Constant.SCHEDULE_RANKUP_1_COUNT ||
					    this.activeGirl.jobCounts[result.no] == Constant.SCHEDULE_RANKUP_2_COUNT ||
					    this.activeGirl.jobCounts[result.no] == Constant.SCHEDULE_RANKUP_3_COUNT) {
						RankUpData rankupData = new RankUpData();
						rankupData.JobName = result.name;
						rankupData.jobNo = result.no;
						rankupData.nowRank = this.activeGirl.rankJob[result.no];
						rankupData.icon = result.icon;
						this.rankUpList.Add (rankupData);
						this.activeGirl.rankJob[result.no] ++;
					}
				}
				// Fold the week into the totals, then clear the week counters for the next group.
				change_total_str += change_str;
				change_total_int += change_int;
				change_total_dex += change_dex;
				change_total_apeal += change_apeal;
				change_total_moral += change_moral;
				change_total_fatigue += change_fatigue;
				change_total_reward += change_reward;
				
				change_str = 0;
				change_int = 0;
				change_dex = 0;
				change_apeal = 0;
				change_moral = 0;
				change_fatigue = 0;
				change_reward = 0;
				cntGreat = 0;
				cntFailed = 0;
				
				// Starts the 0.1 s fade for this row; the 0.2 s wait before the next row is longer
				// than the fade, so each fade normally finishes before targetObj is replaced.
				this.FadeInTextAnimationWeek(weekTrans);
				
				week++;
				
			}

						

		}

		yield return new WaitForSeconds(0.1f);
		
		// Each stat is clamped to MIN_STATUS..MAX_STATUS and fatigue to MIN_FATIGUE..MAX_FATIGUE;
		// money is not clamped. The after column shows the clamped value, while the up-down column
		// shows the raw change.
		int changeTotalStr = baseStr + change_total_str;
		if(changeTotalStr > Constant.MAX_STATUS) changeTotalStr = Constant.MAX_STATUS;
		if(changeTotalStr < Constant.MIN_STATUS) changeTotalStr = Constant.MIN_STATUS;

		int changeTotalInt = baseInt + change_total_int;
		if(changeTotalInt > Constant.MAX_STATUS) changeTotalInt = Constant.MAX_STATUS;
		if(changeTotalInt < Constant.MIN_STATUS) changeTotalInt = Constant.MIN_STATUS;
		
		int changeTotalDex = baseDex + change_total_dex;
		if(changeTotalDex > Constant.MAX_STATUS) changeTotalDex = Constant.MAX_STATUS;
		if(changeTotalDex < Constant.MIN_STATUS) changeTotalDex = Constant.MIN_STATUS;

		int changeTotalApl = baseApl + change_total_apeal;
		if(changeTotalApl > Constant.MAX_STATUS) changeTotalApl = Constant.MAX_STATUS;
		if(changeTotalApl < Constant.MIN_STATUS) changeTotalApl = Constant.MIN_STATUS;
		
		int changeTotalMrl = baseMrl + change_total_moral;
		if(changeTotalMrl > Constant.MAX_STATUS) changeTotalMrl = Constant.MAX_STATUS;
		if(changeTotalMrl < Constant.MIN_STATUS) changeTotalMrl = Constant.MIN_STATUS;
		
		int changeTotalFatigue = baseFat + change_total_fatigue;
		if(changeTotalFatigue > Constant.MAX_FATIGUE) changeTotalFatigue = Constant.MAX_FATIGUE;
		if(changeTotalFatigue < Constant.MIN_FATIGUE) changeTotalFatigue = Constant.MIN_FATIGUE;
		
		Transform totalTrans 	= totalObj.transform;		


		
		// E.g. baseStr 40 with change_total_str -15 gives before 40 and after 25, if 25 lies
		// within the status range.
		totalBeforText[0].text = baseStr.ToString("n0");
		totalAfterText[0].text = changeTotalStr.ToString("n0");
		totalBeforText[1].text = baseInt.ToString("n0");
		totalAfterText[1].text = changeTotalInt.ToString("n0");
		totalBeforText[2].text = baseDex.ToString("n0");
		totalAfterText[2].text = changeTotalDex.ToString("n0");
		totalBeforText[3].text = baseApl.ToString("n0");
		totalAfterText[3].text = changeTotalApl.ToString("n0");
		totalBeforText[4].text = baseMrl.ToString("n0");
		totalAfterText[4].text = changeTotalMrl.ToString("n0");
		totalBeforText[5].text = baseFat.ToString("n0");
		totalAfterText[5].text = changeTotalFatigue.ToString("n0");
		totalBeforText[6].text = baseMoney.ToString("n0");
		totalAfterText[6].text = (baseMoney + change_total_reward).ToString("n0");
		
		// Only the magnitude is shown; the icon carries the sign, so -15 shows as 15 with the
		// minus sprite and 0 shows the arrow sprite.
		totalUpDownText [0].text = Mathf.Abs (change_total_str).ToString ("n0");
		if (change_total_str < 0) {
			totalUpDownIcon [0].sprite = totalUpDownIconSprite [0];//minus
		} else if (change_total_str > 0) {
			totalUpDownIcon [0].sprite = totalUpDownIconSprite [2];//plus
		} else {
			totalUpDownIcon [0].sprite = totalUpDownIconSprite [1];//arrow
		}
		totalUpDownText [1].text = Mathf.Abs (change_total_int).ToString ("n0");
		if (change_total_int < 0) {
			totalUpDownIcon [1].sprite = totalUpDownIconSprite [0];//minus
		} else if (change_total_int > 0) {
			totalUpDownIcon [1].sprite = totalUpDownIconSprite [2];//plus
		} else {
			totalUpDownIcon [1].sprite = totalUpDownIconSprite [1];//arrow
		}
		totalUpDownText [2].text = Mathf.Abs (change_total_dex).ToString ("n0");
		if (change_total_dex < 0) {
			totalUpDownIcon [2].sprite = totalUpDownIconSprite [0];//minus
		} else if (change_total_dex > 0) { 
			totalUpDownIcon [2].sprite = totalUpDownIconSprite [2];//plus
		} else {
			totalUpDownIcon [2].sprite = totalUpDownIconSprite [1];//arrow
		}
		totalUpDownText [3].text = Mathf.Abs (change_total_apeal).ToString ("n0");
		if (change_total_apeal < 0) {
			totalUpDownIcon [3].sprite = totalUpDownIconSprite [0];//minus
		} else if (change_total_apeal > 0) {
			totalUpDownIcon [3].sprite = totalUpDownIconSprite [2];//plus
		} else {
			totalUpDownIcon [3].sprite = totalUpDownIconSprite [1];//arrow
		}
		totalUpDownText [4].text = Mathf.Abs (change_total_moral).ToString ("n0");
		if (change_total_moral < 0) {
			totalUpDownIcon [4].sprite = totalUpDownIconSprite [0];//minus
		} else if (change_total_moral > 0) {
			totalUpDownIcon [4].sprite = totalUpDownIconSprite [2];//plus
		} else {
			totalUpDownIcon [4].sprite = totalUpDownIconSprite [1];//arrow
		}
		totalUpDownText [5].text = Mathf.Abs (change_total_fatigue).ToString ("n0");
		if (change_total_fatigue < 0) {
			totalUpDownIcon [5].sprite = totalUpDownIconSprite [0];//minus
		} else if (change_total_fatigue > 0) {
			totalUpDownIcon [5].sprite = totalUpDownIconSprite [2];//plus
		} else {
			totalUpDownIcon [5].sprite = totalUpDownIconSprite [1];//arrow
		}
		totalUpDownText [6].text = Mathf.Abs (change_total_reward).ToString ("n0");
		if (change_total_reward < 0) {
			totalUpDownIcon [6].sprite = totalUpDownIconSprite [0];//minus
		} else if (change_total_reward > 0) {
			totalUpDownIcon [6].sprite = totalUpDownIconSprite [2];//plus
		} else {
			totalUpDownIcon [6].sprite = totalUpDownIconSprite [1];//arrow
		}
		
		// The texts are already set, so starting the fade before the write-back does not change
		// what appears.
		this.FadeInTextAnimationTotal();
		
		// From here on, activeGirl and game.money hold the post-schedule values.
		this.activeGirl.strength = changeTotalStr;
		this.activeGirl.intelligence = changeTotalInt;
		this.activeGirl.dextality = changeTotalDex;
		this.activeGirl.appeal = changeTotalApl;
		this.activeGirl.moral = changeTotalMrl;
		this.activeGirl.fatigue = changeTotalFatigue ;
		this.game.money = this.game.money + change_total_reward;
		
		// Measurements are not clamped; e.g. height 150.0 with changeHeight 0.5 becomes 150.0 +
		// 0.2 + 0.5 = 150.7.
		this.activeGirl.height = this.activeGirl.height + (float)((decimal)updownHeight + changeHeight);
		this.activeGirl.weight = this.activeGirl.weight + (float)((decimal)updownWeight + changeWeight);
		this.activeGirl.bust = this.activeGirl.bust + (float)((decimal)updownBust + changeBust);
		this.activeGirl.waist = this.activeGirl.waist + (float)((decimal)updownWaist + changeWaist);
		this.activeGirl.hip = this.activeGirl.hip + (float)((decimal)updownHip + changeHip);
		
		// Taps are enabled only now, after every value is committed, and the tap prompt is then
		// added as a child of this popup.
		TapEndFlg		= true;
		
		GameObject tapMsgObj = (GameObject)Instantiate(tapMsg);
		tapMsgObj.name = "tapMsg";
		tapMsgObj.transform.SetParent(gameObject.transform,false);
				
	}

	/// <summary>
	/// iTween.ValueTo tweens a float from 0 to 1 over 0.1 s and calls the named method on this
	/// object with each intermediate value.
	/// </summary>
	void FadeInTextAnimationWeek(Transform targetWeek) {

		this.targetObj = targetWeek;
		Hashtable args = new Hashtable ();
		args.Add ("from", 0.0f);
		args.Add ("to", 1.0f);
		args.Add ("time", 0.1f);
		args.Add ("onupdate", "FadeInTextWeek");
		iTween.ValueTo (this.gameObject, args);		
	}
	void FadeInTextAnimationTotal() {
		
		Hashtable args = new Hashtable ();
		args.Add ("from", 0.0f);
		args.Add ("to", 1.0f);
		args.Add ("time", 0.1f);
		args.Add ("onupdate", "FadeInTextTotal");
		iTween.ValueTo (this.gameObject, args);		
	}
	/// <summary>
	/// Sets the row's texts to black at the tweened alpha; the check on "name" skips a row that
	/// lacks that child.
	/// </summary>
	void FadeInTextWeek(float value) {
		Color c = new Color (0,0,0,value);

		if (targetObj.Find ("name")) {
			targetObj.Find ("name").GetComponent<UnityEngine.UI.Text>().color = c;
			targetObj.Find ("str").GetComponent<UnityEngine.UI.Text>().color = c;
			targetObj.Find ("int").GetComponent<UnityEngine.UI.Text>().color = c;
			targetObj.Find ("dex").GetComponent<UnityEngine.UI.Text>().color = c;
			targetObj.Find ("apl").GetComponent<UnityEngine.UI.Text>().color = c;
			targetObj.Find ("mrl").GetComponent<UnityEngine.UI.Text>().color = c;
			targetObj.Find ("money").GetComponent<UnityEngine.UI.Text>().color = c;
			targetObj.Find ("fatigue").GetComponent<UnityEngine.UI.Text>().color = c;
		}
	}
	/// <summary>
	/// The first loop needs at least seven entries in each array. Its icon colour is overwritten by
	/// the second loop, so the icons end up white while the texts stay black.
	/// </summary>
	void FadeInTextTotal(float value) {
		Color c = new Color (0,0,0,value);
		for(int i=0;i<7;i++){
			this.totalBeforText[i].color = c;
			this.totalAfterText[i].color = c;
			this.totalUpDownIcon[i].color = c;
		}
		Color d = new Color (1,1,1,value);
		for (int u=0; u<this.totalUpDownIcon.Length; u++) {
			this.totalUpDownIcon[u].color = d;
		}
		Color e = new Color (0,0,0,value);
		for (int u=0; u<totalUpDownText.Length; u++) {
			this.totalUpDownText[u].color = e;
		}

	}
}
