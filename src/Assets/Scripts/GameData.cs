/*
 * Holds the whole live game state on one persistent object and copies it field by field to and
 * from a SaveData held in saveData. Save copies the fields into saveData and passes it to the
 * FileController on the same object. Load copies a stored SaveData back into the fields, or a
 * fresh SaveData when nothing is stored, and drops items with blank names; New copies from a fresh
 * SaveData without touching storage. Lists and arrays are assigned by reference, so saveData and
 * this object share the same collections. Load or New must run before Save, because Save writes
 * into saveData. Helper methods end the active girl's run, compute attack damage, map a step to an
 * adventure class and advance the calendar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable] 
public class GameData : MonoBehaviour
{
	/// <summary>
	/// Fetched from this same GameObject in Awake; Save, Load and New all depend on a
	/// FileController being attached there.
	/// </summary>
	FileController file;
	/// <summary>
	/// Null until Load or New assigns it; Save writes into this object, so calling Save first
	/// throws.
	/// </summary>
	public  SaveData		saveData;
	
	/// <summary>
	/// The girl currently being raised; EndGirlData replaces her with a fresh GirlsData that is
	/// also appended to girlAryData.
	/// </summary>
	public  SaveData.GirlsData activeGirl;
	/// <summary>
	/// After Load or New this is the same list object as saveData.girlsArray, so adding girls here
	/// changes the saved list directly.
	/// </summary>
	public ArrayList		girlAryData;
	/// <summary>
	/// Holds SaveData.MyItemData entries; Load and New replace this initial empty list with the
	/// saved one.
	/// </summary>
	public ArrayList		itemList = new ArrayList();
	public ArrayList shopItemList = new ArrayList();
	
	public int		money;
	public int		year;
	public int		month;
	public int week;
	
	public int maxCarry;
	public bool[] itemCompAry;
	public bool[,] unlockStageData;
	public bool[] unlockEndingData;
	public int uniqueItemNo;
	public string shopYearMonth;
	public DateTime advLastDate;
    public bool[] serialGetAry;
    public DateTime lastShareCrystalDay;
    public ArrayList reformList;
    public int reformNo;
    public ArrayList costumeList;
    public int costumeNo;
    public bool sound;

    public bool reviewFlg;
    public bool reviewViewFlg;
    
	public int lastHartYear;
	public int lastHartMonth;
	public DateTime loginLastDate;
	public int loginCount;

	public DateTime crystalMovieTime;

	public int clothTicket;

	public string dbTransferID;
	public string dbTransferCode;
	public bool clothesFlg=true;

	public bool koukokuFlg;

	public bool openinged;
	
	//	達成数
	public int[] achieve_rank_status;				//ステータスの割り振り数(通常4人＋NPC2人)
	public int achieve_rank_status_sum;				//ステータスの合計
	public int achieve_rank_ending;					//エンディングNo(低い方が上とする)
	public int achieve_rank_item_count;				//アイテム購入数
	public int achieve_rank_item_type;				//アイテムの特殊化数
	public int[] achieve_rank_job;					//職1種ずつ就いた数
	public int achieve_rank_adventure;				//冒険(ダンジョン)1式クリア数
	public int[] achieve_rank_festival;				//イベント成功数
	public int achieve_rank_playtime;				//プレイ時間

	//	SteamWork用
    public int totalItemCount;              // アイテム購入数
    public int battleTournamentVictoryCount;      // 戦闘イベント勝利数
    public int danceTournamentVictoryCount;      // ダンスイベント勝利数
    public int adventureCount;              // 冒険成功数
    public int playTime;                    // プレイ時間

    public int              crystal;            //	課金通貨

    public ArrayList        clothesDataList = new ArrayList();        //  コスチューム
    public ArrayList        reformDataList = new ArrayList();            //  改造情報
    public ArrayList        crystalClothesDataList = new ArrayList();        //  クリスタルでコスチューム購入情報
    public ArrayList        crystalReformDataList = new ArrayList();            //  クリスタルで改造情報
    public ArrayList        gachaClothesDataList = new ArrayList();         //  ガチャ情報
    public ArrayList        girlStepClothesDataList = new ArrayList();         //  条件情報
    public int                gachaClothesNum;

    public bool endingFlg;
    public bool albumFirstFlg;
    public bool shopFirstFlg;
    public bool yearEventFirstFlg;

    /// <summary>
    /// Four price strings kept only in memory; neither Save, Load nor New touches them.
    /// </summary>
    public string[]             crystalPrice_platform = new string[ 4 ];      //  課金価値

	void Awake()
	{
		name = "GameData";

		// Save and Load go through this component, so GameData and FileController must share a
		// GameObject.
		file = GetComponent<FileController> ();
		// Keeps the game state alive across scene loads.
		DontDestroyOnLoad(gameObject);
	}

	void Start () 
	{

	}

	public void SaveAllData ()
	{
		Save ();

	}

	/// <summary>
	/// Copies the live fields into saveData, then writes it through FileController. Collections are
	/// passed by reference, so saveData then holds the very lists this object keeps editing.
	/// </summary>
	public void Save()
	{
	
		saveData.girlsArray = girlAryData;
		saveData.girl = activeGirl;
		saveData.money = money;
		saveData.nowYear = year;
		saveData.nowMonth = month;
		saveData.nowWeek = week;
		saveData.itemArray = itemList;
		saveData.unqItemNo = uniqueItemNo;
		saveData.shopItemArray = shopItemList;
		saveData.shopYearMonth = shopYearMonth;
		saveData.maxCarry = maxCarry;
		saveData.itemCompAry = itemCompAry;
		saveData.serialGetAry = serialGetAry;
		saveData.lastShareCrystalDay = lastShareCrystalDay;
		saveData.reformList = reformList;
		saveData.reformNo = reformNo;
		saveData.costumeList = costumeList;
		saveData.costumeNo = costumeNo;
		saveData.advLastDate = advLastDate;
        saveData.unlockStage = unlockStageData;
        saveData.unlockEnding = unlockEndingData;
        saveData.sound = sound;
        saveData.reviewFlg = reviewFlg;
        saveData.reviewViewFlg = reviewViewFlg;
		saveData.loginLastDate = loginLastDate;
		saveData.loginCount = loginCount;
		saveData.crystalMovieTime = crystalMovieTime;
		
		saveData.clothTicket = clothTicket;
		saveData.dbTransferID = dbTransferID;
		saveData.dbTransferCode = dbTransferCode;
		
		saveData.koukokuFlg = koukokuFlg;

		saveData.openinged = openinged;

		//	達成数
		saveData.achieve_rank_status = achieve_rank_status;
		saveData.achieve_rank_status_sum = achieve_rank_status_sum;
		saveData.achieve_rank_ending = achieve_rank_ending;
		saveData.achieve_rank_item_count = achieve_rank_item_count;
		saveData.achieve_rank_job = achieve_rank_job;
		saveData.achieve_rank_adventure = achieve_rank_adventure;
		saveData.achieve_rank_festival = achieve_rank_festival;
		saveData.achieve_rank_playtime = achieve_rank_playtime;

		saveData.totalItemCount = totalItemCount;
        saveData.battleTournamentVictoryCount = battleTournamentVictoryCount;
        saveData.danceTournamentVictoryCount = danceTournamentVictoryCount;
		saveData.adventureCount = adventureCount;
		saveData.playTime = playTime;

		saveData.crystal = crystal;
        saveData.clothesDataList = clothesDataList;
        saveData.reformDataList = reformDataList;
        saveData.crystalClothesDataList = crystalClothesDataList;
        saveData.crystalReformDataList = crystalReformDataList;
        saveData.gachaClothesDataList = gachaClothesDataList;
        saveData.girlStepClothesDataList = girlStepClothesDataList;
        saveData.gachaClothesNum = gachaClothesNum;

        saveData.endingFlg = endingFlg;
        saveData.albumFirstFlg = albumFirstFlg;
        saveData.shopFirstFlg = shopFirstFlg;
        saveData.yearEventFirstFlg = yearEventFirstFlg;

		// BinaryFormatter walks everything saveData references here, so each object placed in
		// these lists must be serializable. Anything stored must also pass SaveDataBinder when it
		// is loaded back.
		file.save ( saveData );
	}
	
	/// <summary>
	/// Resets the fields to SaveData's defaults without reading or writing PlayerPrefs. Unlike
	/// Load, it leaves sound unchanged and does not filter itemList.
	/// </summary>
	public void New()
	{
        // The new SaveData is also kept in saveData, so a later Save writes this fresh state.
        saveData = new SaveData();

        girlAryData = saveData.girlsArray;
        activeGirl = saveData.girl;
        money = saveData.money;
        year = saveData.nowYear;
        month = saveData.nowMonth;
        week = saveData.nowWeek;
        unlockStageData = saveData.unlockStage;
        unlockEndingData = saveData.unlockEnding;

        itemList = saveData.itemArray;
        uniqueItemNo = saveData.unqItemNo;

        shopItemList = saveData.shopItemArray;
        shopYearMonth = saveData.shopYearMonth;

        maxCarry = saveData.maxCarry;
        itemCompAry = saveData.itemCompAry;
        serialGetAry = saveData.serialGetAry;
        lastShareCrystalDay = saveData.lastShareCrystalDay;
        reformList = saveData.reformList;
        reformNo = saveData.reformNo;
        costumeList = saveData.costumeList;
        costumeNo = saveData.costumeNo;

        advLastDate = saveData.advLastDate;

        reviewFlg = saveData.reviewFlg;
        reviewViewFlg = saveData.reviewViewFlg;
		
		loginLastDate = saveData.loginLastDate;
		loginCount = saveData.loginCount;

		crystalMovieTime = saveData.crystalMovieTime;
		clothTicket = saveData.clothTicket;
		
		dbTransferID = saveData.dbTransferID;
		dbTransferCode = saveData.dbTransferCode;
		
		koukokuFlg = saveData.koukokuFlg;
		
		openinged = saveData.openinged;

		//	達成数
		achieve_rank_status = saveData.achieve_rank_status;
		achieve_rank_status_sum = saveData.achieve_rank_status_sum;
		achieve_rank_ending = saveData.achieve_rank_ending;
		achieve_rank_item_count = saveData.achieve_rank_item_count;
		achieve_rank_job = saveData.achieve_rank_job;
		achieve_rank_adventure = saveData.achieve_rank_adventure;
		achieve_rank_festival = saveData.achieve_rank_festival;
		achieve_rank_playtime = saveData.achieve_rank_playtime;
		totalItemCount = saveData.totalItemCount;
        battleTournamentVictoryCount = saveData.battleTournamentVictoryCount;
        danceTournamentVictoryCount = saveData.danceTournamentVictoryCount;
        adventureCount = saveData.adventureCount;
        playTime = saveData.playTime;

        crystal = saveData.crystal;

        clothesDataList = saveData.clothesDataList;
        reformDataList = saveData.reformDataList;
        crystalClothesDataList = saveData.crystalClothesDataList;
        crystalReformDataList = saveData.crystalReformDataList;
        gachaClothesDataList = saveData.gachaClothesDataList;
        girlStepClothesDataList = saveData.girlStepClothesDataList;
        gachaClothesNum = saveData.gachaClothesNum;

        endingFlg = saveData.endingFlg;
        albumFirstFlg = saveData.albumFirstFlg;
        shopFirstFlg = saveData.shopFirstFlg;
        yearEventFirstFlg = saveData.yearEventFirstFlg;
	}
	
	public void Load ()
	{
		saveData = file.load();
		// file.load returns null when PlayerPrefs has no save yet; a fresh SaveData then stands
		// in, so loading always yields usable state.
		if (saveData == null)
		{
			Debug.Log("NEW");
            saveData = new SaveData();
		}
		
		girlAryData = saveData.girlsArray;
		activeGirl = saveData.girl;
		money = saveData.money;
		year = saveData.nowYear;
		month = saveData.nowMonth;
		week = saveData.nowWeek;
		unlockStageData = saveData.unlockStage;
		unlockEndingData = saveData.unlockEnding;

		itemList = saveData.itemArray;
		// Expects itemList to be non-null and each entry to be a MyItemData with an itemDetail and
		// name set. Entries whose name is empty or whitespace are removed.
		for (int i=0; i<itemList.Count; i++)
		{
			SaveData.MyItemData myItem = itemList[i] as SaveData.MyItemData;
			if (myItem.itemDetail.item_name.Trim() == string.Empty)
			{
				itemList.Remove(myItem);
				// Steps back so the element that slides into slot i after Remove is still checked.
				// With names "A", " ", "B", i=1 removes the blank, i becomes 0, and the loop's
				// increment brings it back to 1 to check "B".
				i--;
			}
		}
		uniqueItemNo = saveData.unqItemNo;

		shopItemList = saveData.shopItemArray;
		shopYearMonth = saveData.shopYearMonth;

		maxCarry = saveData.maxCarry;
		itemCompAry = saveData.itemCompAry;
		serialGetAry = saveData.serialGetAry;
		lastShareCrystalDay = saveData.lastShareCrystalDay;
        reformList = saveData.reformList;
        reformNo = saveData.reformNo;
        costumeList = saveData.costumeList;
		advLastDate = saveData.advLastDate;
        costumeNo = saveData.costumeNo;
        sound = saveData.sound;

        reviewFlg = saveData.reviewFlg;
        reviewViewFlg = saveData.reviewViewFlg;
		
		loginLastDate = saveData.loginLastDate;
		loginCount = saveData.loginCount;

		crystalMovieTime = saveData.crystalMovieTime;
		clothTicket = saveData.clothTicket;
		
		dbTransferID = saveData.dbTransferID;
		dbTransferCode = saveData.dbTransferCode;
		
		koukokuFlg = saveData.koukokuFlg;
		
		openinged = saveData.openinged;

		//	達成数
		achieve_rank_status = saveData.achieve_rank_status;
		achieve_rank_status_sum = saveData.achieve_rank_status_sum;
		achieve_rank_ending = saveData.achieve_rank_ending;
		achieve_rank_item_count = saveData.achieve_rank_item_count;
		achieve_rank_job = saveData.achieve_rank_job;
		achieve_rank_adventure = saveData.achieve_rank_adventure;
		achieve_rank_festival = saveData.achieve_rank_festival;
		achieve_rank_playtime = saveData.achieve_rank_playtime;
		totalItemCount = saveData.totalItemCount;
        battleTournamentVictoryCount = saveData.battleTournamentVictoryCount;
        danceTournamentVictoryCount = saveData.danceTournamentVictoryCount;
		adventureCount = saveData.adventureCount;
		playTime = saveData.playTime;

		crystal = saveData.crystal;

        clothesDataList = saveData.clothesDataList;
        reformDataList = saveData.reformDataList;
        crystalClothesDataList = saveData.crystalClothesDataList;
        crystalReformDataList = saveData.crystalReformDataList;
        gachaClothesDataList = saveData.gachaClothesDataList;
        girlStepClothesDataList = saveData.girlStepClothesDataList;
        gachaClothesNum = saveData.gachaClothesNum;

        endingFlg = saveData.endingFlg;
        albumFirstFlg = saveData.albumFirstFlg;
        shopFirstFlg = saveData.shopFirstFlg;
        yearEventFirstFlg = saveData.yearEventFirstFlg;

		foreach (SaveData.GirlsData gData in saveData.girlsArray)
		{
		}
	}

   	/// <summary>
   	/// Records the ending and end date on the active girl and frees her equipped item. It then
   	/// starts a new girl and resets the calendar to year 1500, month 1.
   	/// </summary>
   	public void EndGirlData( int endingNo )
	{
		activeGirl.ending = endingNo;
		activeGirl.endFlg = true;
		activeGirl.endYear = year;
		activeGirl.endMonth = month;
		
		// equipItemNo 0 means nothing is equipped. Otherwise the first item with the same itemNo
		// is marked unequipped, and the girl's item bonuses are zeroed.
		if (activeGirl.equipItemNo != 0)
		{
			foreach (SaveData.MyItemData item in itemList)
			{
				if (item.itemNo == activeGirl.equipItemNo)
				{
					item.equiped = false;
					break;
				}
			}
			
			activeGirl.equipItemNo = 0;
			activeGirl.equipItemName = string.Empty;
			activeGirl.itemStr = 0;
			activeGirl.itemInt = 0;
			activeGirl.itemDex = 0;
			activeGirl.itemApeal = 0;
			activeGirl.itemMoral = 0;
		}

		// The finished girl is not appended here; only the new GirlsData is added to girlAryData
		// and becomes the active girl.
		SaveData.GirlsData gData = new SaveData.GirlsData ();
		activeGirl = gData;
		girlAryData.Add (gData);
		year = 1500;
		month = 1;
	}

	/// <summary>
	/// Damage is the sum of the five base stats plus the five item bonuses. With rndFlg it varies
	/// by 10 percent, rounded up: a sum of 47 gives rndScale ceil(4.7)=5, and Range(42, 53) returns
	/// 42 to 52. The int overload's upper bound is exclusive, so the +1 makes 52 reachable. A sum
	/// of 0 always returns 0.
	/// </summary>
	public int GetGirlAttackDamage ( bool rndFlg )
	{
		int dmg = activeGirl.strength + activeGirl.intelligence + activeGirl.dextality + activeGirl.appeal + activeGirl.moral 
			+activeGirl.itemStr + activeGirl.itemInt + activeGirl.itemDex + activeGirl.itemApeal + activeGirl.itemMoral;
		
		if (rndFlg)
		{
			int rndScale = Mathf.CeilToInt (dmg * 0.1f);
			dmg = UnityEngine.Random.Range (dmg - rndScale, dmg + rndScale + 1);
		}
		
		return dmg;
	}
	
	public int GetAdventureClassType ()
	{

		// Step 0 gives 0, and steps 1 to 15 repeat in blocks of five, so step 7 gives 2 and step
		// 15 gives 5. Any step outside 0 to 15 falls through to 0.
		switch (activeGirl.step)
		{
		case 0:
			return 0;
		case 1:
		case 6:
		case 11:
			return 1;
		case 2:
		case 7:
		case 12:
			return 2;
		case 3:
		case 8:
		case 13:
			return 3;
		case 4:
		case 9:
		case 14:
			return 4;
		case 5:
		case 10:
		case 15:
			return 5;
		}
		
		return 0;
	}

	/// <summary>
	/// Advances one month and rolls month 12 over to month 1 of the next year; week is not changed
	/// here.
	/// </summary>
	public void TowardMonth()
	{
		month++;
		if (month == 13)
		{
			month = 1;
			year++;
		}
	}


}
