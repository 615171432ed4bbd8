/*
 * Saves a game with a given girl's name, money, month and one looted item, restarts, and launches
 * again. It then checks that Start leads to the scene the save calls for, NameMaking for an empty
 * name and GameMain otherwise, with every value restored. The 11 s wait lets the splash finish
 * before Start is tapped.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ContinueTests : GameTest
{
	[Theory]
	[InlineData("", "NameMaking")]
	[InlineData("Hana", "GameMain")]
	public void LaunchingAgainLoadsTheSaveAndGoesOnWhereItSays(string name, string scene)
	{
		Player.Launch();
		Player.Wait(0.1f);
		Data.activeGirl.name = name;
		Data.money = 4321;
		Data.month = 5;
		ItemController items = Data.GetComponent<ItemController>();
		items.LootItemToBag(new SaveData.MyItemData { itemDetail = items.GetItemData(13) });
		Data.saveData.firstFlg = false;
		Data.Save();

		Restart();
		Player.Launch();
		Player.Wait(11);
		Player.Tap("Start");
		Assert.True(Player.WaitFor(() => SceneManager.GetActiveScene().name == scene));

		Assert.Equal(name, Data.activeGirl.name);
		Assert.Equal(4321, Data.money);
		Assert.Equal(5, Data.month);
		// Assert.Single fails unless the bag holds exactly the one looted item.
		SaveData.MyItemData item = (SaveData.MyItemData)Assert.Single(Data.itemList);
		Assert.Equal(items.GetItemData(13).item_name, item.itemDetail.item_name);
	}
}
