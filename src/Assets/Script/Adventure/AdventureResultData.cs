/*
 * Accumulates one adventure's outcome, namely the combo peak, hit counts, money with a random
 * spread, and looted items, on the process window for AdventureResult to display and commit.
 * SetupAdvResultData must set the stage before chests are added, since the item rolls use it.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdventureResultData : MonoBehaviour {

	private ItemController	itemController;

	private int				battleStage;
	private int bure = 2;		//お金報酬の幅

	public int maxCombo;
	public int perfect;
	public int nice;
	public int miss;
	public int money;
	public List<SaveData.MyItemData>	items;

	void Awake(){
		itemController 		= GameObject.FindGameObjectWithTag("GameData").GetComponent<ItemController>();

		//status initalize
		maxCombo		= 0;
		perfect			= 0;
		nice			= 0;
		money			= 0;
		items			= new List<SaveData.MyItemData>();
    }

    public void SetupAdvResultData(int stage)
    {
        battleStage = stage;
    }

    public int GetStage()
    {
        return battleStage;
    }

	//それぞれの結果を格納する
	public void SetMaxCombo(int combo){
		//格納コンボ数より大きい場合反映（最大値最小値で集計を取っているため行なっている処理）
		if(maxCombo < combo ){
			maxCombo = combo;
		}
	}

    public void AddMoney(int addMoney)
    {
        // The integer Random.Range excludes its maximum, so with bure 2 a reward of 10 yields 8 to
        // 11.
        int money_bure_rand = Random.Range(addMoney - bure, addMoney + bure);
        money += money_bure_rand;
    }

    public void AddBossMoney(int addMoney)
    {
        // The spread is 10% rounded down, so 55 gives 50 to 59; below 10 the spread is 0 and the
        // exact amount is added.
        int bure_boss = Mathf.FloorToInt(addMoney * 0.1f);
        int money_bure_rand = Random.Range(addMoney - bure_boss, addMoney + bure_boss);
        money += money_bure_rand;
    }

    //アドベンチャーリザルトデータに通常宝箱を格納
    public void AddChest(){
		items.Add( itemController.GetItemForAdventure(battleStage,false) );
	}

    //アドベンチャーリザルトデータに宝箱を格納
    public void AddBossChest()
    {
        items.Add(itemController.GetItemForAdventure(battleStage, true));
    }
}
