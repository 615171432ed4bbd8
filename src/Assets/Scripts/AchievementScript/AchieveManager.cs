/*
 * Awards one-time tiered rewards when the player's saved progress crosses fixed thresholds, and
 * shows a popup for each award. The public AchieveCheck* methods are called after a month, an
 * adventure, a shop purchase, an ending unlock or a play-time update, and each runs some of the
 * private checks. Each check reads a current value from GameData and compares it with the
 * threshold at the index held in that category's rank counter in GameData. On success it pays the
 * matching entry of the parallel REWARD_ array through ProcAchieve, increments the counter and
 * saves, so the counter both records progress and selects the next threshold.
 */
using UnityEngine;

public class AchieveManager : MonoBehaviour {

	//達成演出のプレハブ
	public GameObject achieveSetPref;
	
	/// <summary>
	/// Cast to int to index achieve_rank_festival and REWARD_MSG_FESTIVAL, so the order must match
	/// those arrays.
	/// </summary>
	public enum FESTIVAL_TYPE {
		BATTLE,
		DANCE,
	};
	
	/// <summary>
	/// Cast to int to index rankJob, achieve_rank_job, REWARD_MSG_JOB and MSG_JOB; the two message
	/// arrays list fourteen entries in this same order.
	/// </summary>
	public enum JOB_TYPE {
		BLACKSMITH,
		ALCHEMY,
		HUNTER,
		ORCHESTRA,
		TAMER,
		TOOLSHOP,
		FARMER,
		RESEARCHER,
		MAID,
		VIGILANTE,
		LIBRARY,
		CIRCUS,
		TAVERN,
		MONASTERY
	};
	
	/// <summary>
	/// Selects which GameData field ProcAchieve adds to: money, crystal or maxCarry.
	/// </summary>
	public enum REWARD_TYPE {
		GOLD,
		CRYSTAL,
		BAG,
	};
	
	/// <summary>
	/// The order must match REWARD_MSG_STATUS and the slots of achieve_rank_status.
	/// </summary>
	public enum STATUS_TYPE {
		STR,
		INT,
		DEX,
		APL,
		MRL
	};
	
	/// <summary>
	/// GameData
	/// </summary>
	private GameData gameData;
	
	/// <summary>
	/// Each THRESHOLD_ array lists ascending tier targets, and the REWARD_ array of the same
	/// category has the same length and gives the amount for the tier at the same index. Once a
	/// rank counter equals the array length, that category awards nothing more.
	/// </summary>
	public static int[] THRESHOLD_STATUS = { 100, 500, 1000, 2000, 3000 };
	public static int[] THRESHOLD_STATUS_TOTAL = { 5000, 7000, 10000 };
	public static int[] THRESHOLD_ENDING = { 1, 3, 5, 10, 20, 30, 37 };
	public static int[] THRESHOLD_ITEM_COUNT = { 5, 10, 100, 500, 1000, 10000, 1000000 };
	public static int[] THRESHOLD_JOB_RANK = { 1, 2, 3 };
	public static int[] THRESHOLD_ADVENTURE = { 1, 5, 30, 100, 500, 1000, 10000 };
	public static int[] THRESHOLD_FESTIVAL = { 1, 5, 20, 100, 1000 };
	public static int[] THRESHOLD_PLAYTIME = { 60, 300, 600, 1800, 3000, 6000, 30000 };
	
	public static int[] REWARD_STATUS = { 500, 1000, 3000, 5000, 10000 };
	public static int[] REWARD_STATUS_TOTAL = { 3000, 5000, 10000 };
	public static int[] REWARD_ENDING = { 1, 2, 3, 4, 5, 5, 5 };
	public static int[] REWARD_ITEM_COUNT = { 500, 700, 1000, 3000, 5000, 10000, 50000 };
	public static int[] REWARD_JOB_RANK = { 500, 1000, 2000 };
	public static int[] REWARD_ADVENTURE = { 1, 1, 2, 4, 6, 8, 10 };
	public static int[] REWARD_FESTIVAL = { 500, 700, 1000, 10000, 50000 };
	public static int[] REWARD_PLAYTIME = { 1, 2, 3, 4, 5, 10, 20 };
	
	public static string[] REWARD_MSG_STATUS = { "腕力", "知力", "敏捷力", "魅力", "モラル" };
	private string REWARD_MSG_STATUS_TOTAL = "ステータスの合計";
	private string REWARD_MSG_ENDING = "エンディング解放数";
	private string REWARD_MSG_ITEM_COUNT = "アイテム取得個数";
	private string[] REWARD_MSG_JOB = { "鍛冶屋ランク", "錬金屋ランク", "狩人ランク", "楽団ランク", "テイマーランク", "道具屋ランク", "農場ランク", "研究員ランク", "メイドランク", "自警団ランク", "図書館ランク", "サーカスランク", "酒場ランク", "修道院ランク" };
	private string REWARD_MSG_ADVENTURE = "冒険回数";
	private string[] REWARD_MSG_FESTIVAL = { "武術大会優勝回数", "舞踏大会優勝回数" };
	private string REWARD_MSG_PLAYTIME = "プレイ時間(分)";
	
	public static string[] MSG_JOB = { "鍛冶屋", "錬金屋", "狩人", "楽団", "テイマー", "道具屋", "農場", "研究員", "メイド", "自警団", "図書館", "サーカス", "酒場", "修道院" };
	public static string[] MSG_TORNAMENT = { "武術大会", "舞踏大会" };
	
	void Start () {
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
	}
	
	/// <summary>
	/// ひとつき終わる度の達成度チェック
	/// </summary>
	public void AchieveCheckAfterMonth() {
		// Runs the status, item, job rank and tournament checks in that order; each check pays at
		// most one tier, so one call can queue several popups.
		CheckAchieveStatus();
		CheckAchieveItem();
		CheckAchieveJob();
		CheckAchieveFestival();
	}
	
	/// <summary>
	/// 冒険終わる度の達成度チェック
	/// </summary>
	public void AchieveCheckAfterAdventure() {
		CheckAchieveItem();
		CheckAchieveAdventure();
	}
	
	/// <summary>
	/// 購入時の達成度チェック
	/// </summary>
	public void AchieveCheckAfterShopBuy() {
		CheckAchieveItem();
	}
	
	/// <summary>
	/// エンディング回収後の達成度チェック
	/// </summary>
	public void AchieveCheckEnding() {
		CheckAchieveEnding();
	}
	
	/// <summary>
	/// プレイ時間後の達成度チェック
	/// </summary>
	public void AchieveCheckPlayTime() {
		CheckAchievePlayTime();
	}
	
	/// <summary>
	/// ステータスの達成度チェック
	/// </summary>
	private void CheckAchieveStatus() {
		// CheckStatus and CheckStatusTotal read the field directly, so it is refreshed here first.
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		SaveData.GirlsData girl = gameData.activeGirl;
		// Each stat has its own rank counter, so one call can award up to five stat tiers plus one
		// total tier.
		CheckStatus(STATUS_TYPE.STR);
		CheckStatus(STATUS_TYPE.INT);
		CheckStatus(STATUS_TYPE.DEX);
		CheckStatus(STATUS_TYPE.APL);
		CheckStatus(STATUS_TYPE.MRL);
		CheckStatusTotal();
	}
	
	/// <summary>
	/// 各ステータスの達成度チェック
	/// </summary>
	/// <param name="type">Type.</param>
	private void CheckStatus(STATUS_TYPE type) {
		int statusValue = 0;
		switch(type) {
		case STATUS_TYPE.STR: 
			statusValue = gameData.activeGirl.strength;
			break;
		case STATUS_TYPE.INT: 
			statusValue = gameData.activeGirl.intelligence;
			break;
		case STATUS_TYPE.DEX: 
			statusValue = gameData.activeGirl.dextality;
			break;
		case STATUS_TYPE.APL: 
			statusValue = gameData.activeGirl.appeal;
			break;
		case STATUS_TYPE.MRL: 
			statusValue = gameData.activeGirl.moral;
			break;
		}
		// The rank bound is tested first, so the threshold index is never read past the array once
		// all tiers are earned. For example, rank 0 and strength 120 meets THRESHOLD_STATUS[0] =
		// 100. That pays REWARD_STATUS[0] = 500 gold with the label plus " 100", and the rank
		// becomes 1, so the next tier needs 500. A stat of 2500 at rank 0 still rises only one
		// tier per call.
		if (gameData.achieve_rank_status[(int) type] < THRESHOLD_STATUS.Length
		    && statusValue >= THRESHOLD_STATUS[gameData.achieve_rank_status[(int) type]]) {
			
			// The message and the reward are read before the increment, so both use the tier just
			// reached.
			string achieveMsg = REWARD_MSG_STATUS[(int) type] + " " 
				+ THRESHOLD_STATUS[gameData.achieve_rank_status[(int) type]];
			ProcAchieve(REWARD_TYPE.GOLD, achieveMsg, 
			            REWARD_STATUS[gameData.achieve_rank_status[(int) type]]);
			gameData.achieve_rank_status[(int) type]++;
			// Saves after each award so the new rank persists together with the added reward.
			gameData.Save();
		}
	}
	
	private void CheckStatusTotal() {
		// The sum of the five stats. For example, 1000+1200+900+1500+1400 = 6000 at sum rank 0
		// passes 5000 and pays 3000 gold.
		int statusValue = gameData.activeGirl.strength + gameData.activeGirl.intelligence 
			+ gameData.activeGirl.dextality + gameData.activeGirl.appeal + gameData.activeGirl.moral;
		if (gameData.achieve_rank_status_sum < THRESHOLD_STATUS_TOTAL.Length
		    && statusValue >= THRESHOLD_STATUS_TOTAL[gameData.achieve_rank_status_sum]) {
			
			string achieveMsg = REWARD_MSG_STATUS_TOTAL + " " 
				+ THRESHOLD_STATUS_TOTAL[gameData.achieve_rank_status_sum];
			ProcAchieve(REWARD_TYPE.GOLD, achieveMsg, 
			            REWARD_STATUS_TOTAL[gameData.achieve_rank_status_sum]);
			gameData.achieve_rank_status_sum++;
			gameData.Save();
		}
	}
	
	/// <summary>
	/// アイテムの達成度チェック
	/// </summary>
	private void CheckAchieveItem() {
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		CheckItemCount();
	}
	
	private void CheckItemCount() {
		int itemCount = gameData.totalItemCount;
		if (gameData.achieve_rank_item_count < THRESHOLD_ITEM_COUNT.Length
		    && itemCount >= THRESHOLD_ITEM_COUNT[gameData.achieve_rank_item_count]) {
			
			string achieveMsg = REWARD_MSG_ITEM_COUNT + " " + THRESHOLD_ITEM_COUNT[gameData.achieve_rank_item_count];
			ProcAchieve(REWARD_TYPE.GOLD, achieveMsg, 
			            REWARD_ITEM_COUNT[gameData.achieve_rank_item_count]);
			gameData.achieve_rank_item_count++;
			gameData.Save();
		}
	}
	
	/// <summary>
	/// 職の達成度チェック
	/// </summary>
	private void CheckAchieveJob() {
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		CheckJobRank(JOB_TYPE.BLACKSMITH);
		CheckJobRank(JOB_TYPE.ALCHEMY);
		CheckJobRank(JOB_TYPE.HUNTER);
		CheckJobRank(JOB_TYPE.ORCHESTRA);
		CheckJobRank(JOB_TYPE.TAMER);
		CheckJobRank(JOB_TYPE.TOOLSHOP);
		CheckJobRank(JOB_TYPE.FARMER);
		CheckJobRank(JOB_TYPE.RESEARCHER);
		CheckJobRank(JOB_TYPE.MAID);
		CheckJobRank(JOB_TYPE.VIGILANTE);
		CheckJobRank(JOB_TYPE.LIBRARY);
		CheckJobRank(JOB_TYPE.CIRCUS);
		CheckJobRank(JOB_TYPE.TAVERN);
		CheckJobRank(JOB_TYPE.MONASTERY);
	}
	
	private void CheckJobRank(JOB_TYPE type) {
		// With thresholds 1, 2 and 3, each job can award three times, paying 500, 1000 and 2000
		// gold.
		int jobRank = gameData.activeGirl.rankJob[(int) type];
		if (gameData.achieve_rank_job[(int) type] < THRESHOLD_JOB_RANK.Length
		    && jobRank >= THRESHOLD_JOB_RANK[gameData.achieve_rank_job[(int) type]]) {
			
			string achieveMsg = REWARD_MSG_JOB[(int) type] + " " 
				+ THRESHOLD_JOB_RANK[gameData.achieve_rank_job[(int) type]];
			ProcAchieve(REWARD_TYPE.GOLD, achieveMsg, 
			            REWARD_JOB_RANK[gameData.achieve_rank_job[(int) type]]);
			gameData.achieve_rank_job[(int) type]++;
			gameData.Save();
		}
	}
	
	/// <summary>
	/// 大会の達成度チェック
	/// </summary>
	private void CheckAchieveFestival() {
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		CheckFestival(FESTIVAL_TYPE.BATTLE);
		CheckFestival(FESTIVAL_TYPE.DANCE);
	}
	
	private void CheckFestival(FESTIVAL_TYPE type) {
		// Picks the victory count for the tournament type; both types share the threshold and
		// reward arrays but keep separate rank counters.
		int count = 0;
		switch(type) {
		case FESTIVAL_TYPE.BATTLE: 
			count = gameData.battleTournamentVictoryCount;
			break;
		case FESTIVAL_TYPE.DANCE: 
			count = gameData.danceTournamentVictoryCount;
			break;
		}
		
		if (gameData.achieve_rank_festival[(int) type] < THRESHOLD_FESTIVAL.Length 
		    && count >= THRESHOLD_FESTIVAL[gameData.achieve_rank_festival[(int) type]]) {
			
			string achieveMsg = REWARD_MSG_FESTIVAL[(int) type] + " " 
				+ THRESHOLD_FESTIVAL[gameData.achieve_rank_festival[(int) type]];
			ProcAchieve(REWARD_TYPE.GOLD, achieveMsg, 
			            REWARD_FESTIVAL[gameData.achieve_rank_festival[(int) type]]);
			gameData.achieve_rank_festival[(int) type]++;
			gameData.Save();
		}
	}
	
	/// <summary>
	/// 冒険達成度チェック
	/// </summary>
	private void CheckAchieveAdventure() {
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		CheckAdventure();
	}
	
	private void CheckAdventure() {
		int count = gameData.adventureCount;
		if (gameData.achieve_rank_adventure < THRESHOLD_ADVENTURE.Length 
		    && count >= THRESHOLD_ADVENTURE[gameData.achieve_rank_adventure]) {
			
			string achieveMsg = REWARD_MSG_ADVENTURE + " " + THRESHOLD_ADVENTURE[gameData.achieve_rank_adventure];
			// Adventure tiers pay BAG, which raises maxCarry rather than money.
			ProcAchieve(REWARD_TYPE.BAG, achieveMsg, REWARD_ADVENTURE[gameData.achieve_rank_adventure]);
			gameData.achieve_rank_adventure++;
			gameData.Save();
		}
	}
	
	/// <summary>
	/// エンディング達成度チェック
	/// </summary>
	private void CheckAchieveEnding() {
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		CheckEnding();
	}
	
	private void CheckEnding() {
		int count = 0;
		// Counts the true flags. For example, three unlocked endings at ending rank 1 pass
		// THRESHOLD_ENDING[1] = 3 and pay 2 crystal.
		for (int i = 0; i < gameData.unlockEndingData.Length; i++) {
			if (gameData.unlockEndingData[i]) {
				count++;
			}
		}
		if (gameData.achieve_rank_ending < THRESHOLD_ENDING.Length
		    && count >= THRESHOLD_ENDING[gameData.achieve_rank_ending]) {
			
			string achieveMsg = REWARD_MSG_ENDING + " " + THRESHOLD_ENDING[gameData.achieve_rank_ending];
			ProcAchieve(REWARD_TYPE.CRYSTAL, achieveMsg, 
			            REWARD_ENDING[gameData.achieve_rank_ending]);
			gameData.achieve_rank_ending++;
			gameData.Save();
		}
	}
	
	/// <summary>
	/// プレイ時間達成度チェック
	/// </summary>
	private void CheckAchievePlayTime() {
		// Uses the gameData field as it stands, with no tag lookup here, so Start or an earlier
		// check must have set it.
		int count = gameData.playTime;
		if (gameData.achieve_rank_playtime < THRESHOLD_PLAYTIME.Length 
		    && count >= THRESHOLD_PLAYTIME[gameData.achieve_rank_playtime]) {
			
			string achieveMsg = REWARD_MSG_PLAYTIME + " " + THRESHOLD_PLAYTIME[gameData.achieve_rank_playtime];
			ProcAchieve(REWARD_TYPE.CRYSTAL, achieveMsg, 
			            REWARD_PLAYTIME[gameData.achieve_rank_playtime]);
			gameData.achieve_rank_playtime++;
			gameData.Save();
		}
	}
	
	/// <summary>
	/// 報酬処理の実行
	/// </summary>
	/// <param name="type">報酬の種類ごとに処理を変更</param>
	/// <param name="number">報酬の数</param>
	private void ProcAchieve(REWARD_TYPE type, string achieveMsg, int number) {
		// Adds the amount to the field chosen by type and then shows the toast; it does not save,
		// because each caller saves after incrementing its rank.
		switch (type) {
		case REWARD_TYPE.GOLD:
			gameData.money += number;
			break;
		case REWARD_TYPE.CRYSTAL:
			gameData.crystal += number;
			break;
		case REWARD_TYPE.BAG:
			gameData.maxCarry += number;
			break;
		}
		ShowAchieveToast(type, number, achieveMsg);
	}
	
	/// <summary>
	/// 達成演出を出す
	/// </summary>
	/// <param name="rewardType">報酬の種類</param>
	/// <param name="rewardCount">報酬のアイテム数</param>
	private void ShowAchieveToast(REWARD_TYPE rewardType, int rewardCount, string achieveMsg) {
		GameObject a = null;
		// Keeps a single scene object named AchieveSet; a new instance gets that name so later
		// awards find it and add to it.
		if (!GameObject.Find("AchieveSet")) {
			a = Instantiate(achieveSetPref);
			a.name = "AchieveSet";
		} else {
			a = GameObject.Find("AchieveSet");
		}
		// The analytics event is logged only when the GoogleAnalytics instance exists.
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogEvent ("Achieve", achieveMsg);
		}
		AchieveSet achieveSet = a.GetComponent<AchieveSet>();
		achieveSet.AddAchieveItem(rewardType, rewardCount, achieveMsg);
	}
}
