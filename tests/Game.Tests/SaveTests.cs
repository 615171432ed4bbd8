using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
	static GameData NewGameDataObject()
	{
		GameObject go = new GameObject("GameData");
		go.AddComponent<FileController>();
		return go.AddComponent<GameData>();
	}

	[Fact]
	public void SaveIsKeptAcrossARestart()
	{
		GameData gameData = NewGameDataObject();
		gameData.New();
		gameData.activeGirl.name = "Hana";
		gameData.money = 1234;
		gameData.itemList.Add(new SaveData.MyItemData { itemNo = 7, itemDetail = new ItemData.Param { item_cd = 3, item_name = "ribbon" } });
		gameData.Save();

		Restart();
		GameData restarted = NewGameDataObject();
		restarted.Load();

		Assert.Equal("Hana", restarted.activeGirl.name);
		Assert.Equal(1234, restarted.money);
		SaveData.MyItemData item = (SaveData.MyItemData)Assert.Single(restarted.itemList);
		Assert.Equal(7, item.itemNo);
		Assert.Equal("ribbon", item.itemDetail.item_name);
	}
}
