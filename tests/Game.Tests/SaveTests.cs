using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests : IDisposable
{
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "pg2-test-" + Guid.NewGuid().ToString("N"));

	public SaveTests()
	{
		Environment.SetEnvironmentVariable(Application.PersistentDataPathVariable, dataPath);
		EngineLoop.Reset();
		PlayerPrefs.Reload();
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		Directory.Delete(dataPath, true);
	}

	static GameData NewGameDataObject()
	{
		GameObject go = new GameObject("GameData");
		go.tag = "GameData";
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

		EngineLoop.Reset();
		PlayerPrefs.Reload();
		GameData restarted = NewGameDataObject();
		restarted.Load();

		Assert.Equal("Hana", restarted.activeGirl.name);
		Assert.Equal(1234, restarted.money);
		SaveData.MyItemData item = (SaveData.MyItemData)Assert.Single(restarted.itemList);
		Assert.Equal(7, item.itemNo);
		Assert.Equal("ribbon", item.itemDetail.item_name);
	}
}
