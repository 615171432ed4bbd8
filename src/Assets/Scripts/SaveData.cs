using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// セーブデータ
/// </summary>
[Serializable]
public class SaveData
{
	[Serializable]
	public class MyItemData
	{
		/// <summary>
		/// ユニークアイテムNo
		/// </summary>
		public long itemNo;
		/// <summary>
		/// アイテムの詳細
		/// </summary>
		public ItemData.Param itemDetail;
		/// <summary>
		/// 装備済み
		/// </summary>
		public bool equiped;
		
	}

	/// <summary>
	/// 女の子の情報
	/// </summary>
	[Serializable]
	public class GirlsData
	{
		/// <summary>
		/// 終了フラグ
		/// </summary>
		public bool endFlg;
		/// <summary>
		/// アイドル名
		/// </summary>
		public string name;
		/// <summary>
		/// 年齢
		/// </summary>
		public int age;
		/// <summary>
		/// 知名度
		/// </summary>
		public int renown;
		/// <summary>
		/// 身長
		/// </summary>
		public float height;
		/// <summary>
		/// 体重
		/// </summary>
		public float weight;
		/// <summary>
		/// バスト
		/// </summary>
		public float bust;
		/// <summary>
		/// ウェスト
		/// </summary>
		public float waist;
		/// <summary>
		/// ヒップ
		/// </summary>
		public float hip;
		/// <summary>
		/// 力
		/// </summary>
		public int strength;
		/// <summary>
		/// 知力
		/// </summary>
		public int intelligence;
		/// <summary>
		/// 精神力
		/// </summary>
		public int dextality;
		/// <summary>
		/// 魅力
		/// </summary>
		public int appeal;
		/// <summary>
		/// 道徳心
		/// </summary>
		public int moral;
		/// <summary>
		/// 好感度
		/// </summary>
		public int hart;
		/// <summary>
		/// 疲労
		/// </summary>
		public int fatigue;
		/// <summary>
		/// ステップ
		/// </summary>
		public int step;
		/// <summary>
		/// ステージ1
		/// </summary>
		public int stage_1;
		/// <summary>
		/// ステージ2
		/// </summary>
		public int stage_2;
		/// <summary>
		/// ステージ3
		/// </summary>
		public int stage_3;
		/// <summary>
		/// エンディング
		/// </summary>
		public int ending;
		/// <summary>
		/// 隠しエンディング
		/// </summary>
		public int specialEnding;
		/// <summary>
		/// 最終的な年
		/// </summary>
		public int endYear;
		/// <summary>
		/// 最終的な月
		/// </summary>
		public int endMonth;
		/// <summary>
		/// コーデの装備アイテムNo
		/// </summary>
		public long equipItemNo;
		/// <summary>
		/// コーデの装備アイテム名
		/// </summary>
		public string equipItemName;
		/// <summary>
		/// コーデの力
		/// </summary>
		public int itemStr;
		/// <summary>
		/// コーデの知性
		/// </summary>
		public int itemInt;
		/// <summary>
		/// コーデの器用さ
		/// </summary>
		public int itemDex;
		/// <summary>
		/// コーデの体力
		/// </summary>
		public int itemFit;
		/// <summary>
		/// コーデの魅力
		/// </summary>
		public int itemApeal;
		/// <summary>
		/// コーデの精神
		/// </summary>
		public int itemMoral;
		



		//実績用
		/// <summary>
		/// JOB実績
		/// </summary>
		public int[] jobCounts;
		/// <summary>
		/// レッスン実績
		/// </summary>
		public int[] lessonCounts;
		
		/// <summary>
		/// Created with 14 entries like jobCounts; ScheduleButton indexes it by the schedule's no.
		/// </summary>
		public int[] rankJob;
		
		/// <summary>
		/// Created with 5 entries like lessonCounts.
		/// </summary>
		public int[] rankLesson;

		/// <summary>
		/// Fields not set here keep their defaults: endFlg false, every stage 0, equipItemName
		/// null.
		/// </summary>
		public GirlsData()
		{
			name = string.Empty;
			age = 12;
			height = 140f;
			weight = 34f;
			bust = 50f;
			waist = 45f;
			hip = 50f;
			renown = 0;
			strength = 10;
			intelligence = 10;
			dextality = 10;
			appeal = 10;
			moral = 10;
			
			fatigue = 0;
			hart = 0;
			step = 0;
			

			//実績用
			jobCounts = new int[14];
			lessonCounts = new int[5];

			rankJob = new int[14];
			rankLesson = new int[5];

		}

		/// <summary>
		/// The highest non-zero stage decides, so stage_3 gives STAGE3 whatever the others hold. A
		/// new girl, with all stages at 0, is STAGE0.
		/// </summary>
		public Constant.GROWTH_STAGE GetStage(){
			if(this.stage_3 != 0){
				return Constant.GROWTH_STAGE.STAGE3;
			}else if(this.stage_2 != 0){
				return Constant.GROWTH_STAGE.STAGE2;
			}else if(this.stage_1 != 0){
				return Constant.GROWTH_STAGE.STAGE1;
			}else{
				return Constant.GROWTH_STAGE.STAGE0;
			}
		}
	}
	
	/// <summary>
	/// 女の子のデータ
	/// 今回は1ステージ1キャラなので１人はデフォルト
	/// </summary>
	public System.Collections.ArrayList girlsArray;
	/// <summary>
	/// 女の子のデータ
	/// 今回は1ステージ1キャラなので１人はデフォルト
	/// </summary>
	public GirlsData girl;
	/// <summary>
	/// 所持金
	/// </summary>
	public int money;
	/// <summary>
	/// 所持上限
	/// </summary>
	public int maxCarry;
	/// <summary>
	/// 現在の年
	/// </summary>
	public int nowYear;
	/// <summary>
	/// 現在の月
	/// </summary>
	public int nowMonth;
	/// <summary>
	/// 現在の週
	/// </summary>
	public int nowWeek;
	/// <summary>
	/// 最初にゲームを起動した人かどうか
	/// </summary>
	public bool firstFlg;
	/// <summary>
	/// アドベンチャーのチュートリアルフラグ
	/// </summary>
	public bool tutoFlg_adv;
	/// <summary>
	/// バトルのチュートリアルフラグ
	/// </summary>
	public bool tutoBattleFlg;
	public DateTime advLastDate;


	public ArrayList itemArray;

	public int unqItemNo;
	public bool[] itemCompAry; //アイテムを作ったかどうか

	public string shopYearMonth;
	public ArrayList shopItemArray;

	public bool[] serialGetAry;
	public DateTime lastShareCrystalDay;
	

	//改造情報
	public ArrayList reformList;
	public int reformNo;

	public ArrayList costumeList;  //衣装
	public int costumeNo;     


	public bool endingFlg;

	public bool albumFirstFlg;
	public bool shopFirstFlg;
	public bool yearEventFirstFlg;

	/// <summary>
	/// ステージ解放情報
	/// </summary>
	public bool[,] unlockStage;
	/// <summary>
	/// エンディング解放情報
	/// </summary>
	public bool[] unlockEnding;
	
	
	public bool sound;


	//レビューを促す用
	public bool reviewFlg;
	public bool reviewViewFlg;
	
	/// <summary>
	/// ログイン日付チェック用
	/// </summary>
	public DateTime loginLastDate;
	public int loginCount;
	
	/// <summary>
	/// 動画が見れるようになる時間
	/// </summary>
	public DateTime crystalMovieTime;

	/// <summary>
	/// 服チケット
	/// </summary>
	public int clothTicket;

	/// <summary>
	/// DB引継ぎID
	/// </summary>
	public string dbTransferID;
	/// <summary>
	/// DB引継ぎ用暗証番号
	/// </summary>
	public string dbTransferCode;
	/// <summary>
	/// 広告フラグ
	/// </summary>
	public bool koukokuFlg;
	/// <summary>
	/// オープニングが見れるフラグ
	/// </summary>
	public bool openinged;


	//実績オープン用開放リスト一覧
	public int[] achieve_rank_status;		//女の子ステータス優先順位 [03]>_ステータス成長閾値
	public int achieve_rank_status_sum;		//女の子ステータス合計値優先順位 [04]>_ステータス成長閾値
	public int achieve_rank_ending;			//エンディング優先順位 [06]>_エンディング獲得数
	public int achieve_rank_item_count;		//アイテム所持優先順位 [07]>_アイテム作成数
	public int achieve_rank_item_type;		//アイテム別所持優先順位 [08]>_海外旅行ノーマルアイテム作成数
	public int[] achieve_rank_job;			//仕事優先順位 [01]>_job
	public int achieve_rank_adventure;		//アドベンチャー優先順位 [02]>_アドベンチャー
	public int[] achieve_rank_festival;		//大会優先順位 [05]>_大会出場数
	public int achieve_rank_playtime;		//プレイタイム優先順位 [09]>_プレイ時間(分)
	
	//カウント用
	public int totalItemCount;
	public int battleTournamentVictoryCount;
	public int danceTournamentVictoryCount;
	public int adventureCount;
	public int playTime;
	
	
	//動画広告のコーデ報酬用
	/// <summary>
	/// ゲットしたクリスタル総量
	/// </summary>
	public int crystal;
	/// <summary>
	/// 服データリスト
	/// </summary>
	public ArrayList clothesDataList;
	/// <summary>
	/// 衣装改造データリスト
	/// </summary>
	public ArrayList reformDataList;
	public ArrayList crystalClothesDataList;
	public ArrayList crystalReformDataList;
	public ArrayList gachaClothesDataList;
	public ArrayList girlStepClothesDataList;
	public int gachaClothesNum;

	/// <summary>
	/// 初回データ
	/// </summary>
	public SaveData()
	{
		nowYear = 1500;
		nowMonth = 1;
		nowWeek = 1;
		money = 100;
		firstFlg = true;
		tutoFlg_adv = true;
		tutoBattleFlg = true;
		maxCarry = Constant.MAX_CARRY_ITEMS;
		itemCompAry = new bool[Constant.ITEM_ALL_COUNT];

		//女の子
		girlsArray = new ArrayList ();
		// girl and girlsArray[0] are the same object, so a change through either shows in both.
		girl = new GirlsData ();
		girlsArray.Add( girl );


		itemArray = new ArrayList();

		shopItemArray = new ArrayList();
		serialGetAry = new bool[100];
		// Set one day before creation, so a fresh save already counts as a day old.
		lastShareCrystalDay = DateTime.Now.AddDays (-1);


		reformList = new ArrayList();
		reformNo = 0;
		costumeList = new ArrayList();
		costumeNo = 0;              


		advLastDate = new DateTime (2016, 1, 1);

		// Sized STAGE_NUM by STAGE_TYPE, with every entry starting locked (false).
		unlockStage = new bool[Constant.STAGE_NUM, Constant.STAGE_TYPE];
		unlockEnding = new bool[Constant.MAX_ENDING_COUNT];


		sound = true;

		loginLastDate = new DateTime(2000,1,1);
		loginCount = 0;

		reviewViewFlg = false;

		//隠し動画の制止時間
		crystalMovieTime = new DateTime(2016, 1, 1);

		clothTicket = 0;


		dbTransferID = string.Empty;
		dbTransferCode = string.Empty;

		koukokuFlg = false;           
		
		openinged = false;
		
		
		//実績用
		achieve_rank_status = new int[5];
		achieve_rank_status_sum = 0;
		achieve_rank_ending = 0;
		achieve_rank_item_count = 0;
		achieve_rank_job = new int[14];
		achieve_rank_adventure = 0;
		achieve_rank_festival = new int[2];
		
		totalItemCount = 0;
		battleTournamentVictoryCount = 0;
		danceTournamentVictoryCount = 0;
		adventureCount = 0;

		achieve_rank_playtime = 0;
		playTime = 0;
		
		
		crystal = 0;
		clothesDataList = new ArrayList();
		reformDataList = new ArrayList();
		crystalClothesDataList = new ArrayList ();
		crystalReformDataList = new ArrayList ();
		gachaClothesDataList = new ArrayList ();
		girlStepClothesDataList = new ArrayList ();
		gachaClothesNum = 0;
		
		endingFlg = false;
		
		
		albumFirstFlg = true;
		shopFirstFlg = true;
		yearEventFirstFlg = true;
		
	}
}
