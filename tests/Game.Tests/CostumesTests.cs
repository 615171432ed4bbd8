/*
 * Exercises costumes and rooms: buying with crystals, the gacha paid with gold or a ticket, data
 * lists ending in a newline, and dressing the girl and changing the background from the status
 * screen. OpenShop and Turn bundle the taps and waits each shop path needs. Gacha reads the gacha
 * costume list held by the GameManager's KakinItemController, and the tests use entries 0 to 3.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CostumesTests : GameTest
{
	/// <summary>The main screen without the tutorial, the data prepared, then the shop select and one of its shops.</summary>
	static void OpenShop(Action<GameData> prepare, string shop)
	{
		StartPlaying(prepare);
		Player.Tap("ShopButton");
		Player.Wait(1.5f);
		Player.Tap(shop);
		Player.Wait(0.5f);
	}

	static KakinClothesItemData Gacha(int n)
	{
		return (KakinClothesItemData)GameObject.FindGameObjectWithTag("GameManager").GetComponent<KakinItemController>().gachaClothesDataList[n];
	}

	/// <summary>Turns the gacha and waits for its end button.</summary>
	static void Turn(string pay)
	{
		Player.Tap(pay);
		Player.Tap("pursueGacha");
		// Waits up to 15 s for the gacha animation's end button.
		Assert.True(Player.WaitFor(() => GameObject.Find("endBtn") != null, 15));
		Player.Tap("endBtn");
	}

	[Fact]
	public void CostumeIsBoughtWithCrystalsAndWornAtOnce()
	{
		OpenShop(data => data.crystal = 35, "ClothesShopBtn");
		// The price is 30 before buying. Afterwards 35 - 30 leaves 5 crystals, and the shown price
		// of that item becomes 20.
		Assert.Equal("30", TextOf("ClothesItems/0/crystalNum"));
		Player.Tap("ClothesItems/0");
		Player.Tap("decideBtn");
		Player.Tap("CostumeAlert(Clone)/SelectOK");
		Assert.Contains(1, Data.costumeList.ToArray());
		Assert.Equal(5, Data.crystal);
		Assert.Equal("20", TextOf("ClothesItems/0/crystalNum"));

		// SelectYes answers the wear question, putting costume 1 on in both GameData and saveData.
		Player.Tap("SelectYes");
		Assert.Equal(1, Data.costumeNo);
		Assert.Equal(1, Data.saveData.costumeNo);
	}

	[Fact]
	public void GachaGivesACostumeOrATicketForADuplicate()
	{
		// A gold turn takes the whole 5000, checked by money reaching 0.
		OpenShop(data => { data.money = 5000; data.clothTicket = 3; }, "ClothesShopBtn");
		Player.Tap("GachaBtn");
		Assert.Equal("0/4", TextOf("acquisitionRate"));
		Turn("GachaGold");
		Assert.Equal(0, Data.money);
		Player.Wait(1);
		int got = (int)Data.costumeList[0];
		KakinClothesItemData item = Array.Find(new[] { Gacha(0), Gacha(1), Gacha(2), Gacha(3) }, c => c.itemNo == got);
		// 今の段階の服なら着せ替えを聞かれる
		Assert.Equal(item.girlStep == 0, GameObject.Find("WearAlert") != null);
		// One of the four gacha costumes is now owned.
		Assert.Equal("1/4", TextOf("acquisitionRate"));
		Player.Tap("CreateAcquisitionWindow");
		// For gachaClothType 2 the window needs NextCloth before the costume's name is shown.
		if (item.gachaClothType == 2) Player.Tap("NextCloth");
		Assert.Equal(item.itemName, TextOf("clothName"));
		Player.Tap("Close");

		// With all four owned, the ticket turn adds no costume; clothTicket ends at 1 from the
		// starting 3.
		for (int i = 0; i < 4; i++) if (!Data.costumeList.Contains(Gacha(i).itemNo)) Data.costumeList.Add(Gacha(i).itemNo);
		Turn("GachaTicket");
		Assert.True(Player.WaitFor(() => Data.clothTicket == 1, 15));
		Assert.Equal("×1", TextOf("ticket_num"));
		Assert.Equal(4, Data.costumeList.Count);
	}

	[Fact]
	public void CostumeAndRoomListsEndingWithANewLineAreReadWhole()
	{
		string[] kept = { Constant.CLOTHES_DATA_FILE, Constant.REFORM_DATA_FILE };
		foreach (string file in new[] { "clothes_data.txt", "reform_data.txt" })
			File.WriteAllText(Path.Combine(dataPath, file), File.ReadAllText(Path.Combine(ServerStandIn.Root, "data_pokega2", file)) + "\n");
		Constant.CLOTHES_DATA_FILE = "file://" + Path.Combine(dataPath, "clothes_data.txt");
		Constant.REFORM_DATA_FILE = "file://" + Path.Combine(dataPath, "reform_data.txt");
		// The finally restores the static constants even if starting fails, so later tests read
		// the normal lists.
		try
		{
			StartPlaying(data => { });
		}
		finally
		{
			Constant.CLOTHES_DATA_FILE = kept[0];
			Constant.REFORM_DATA_FILE = kept[1];
		}
		// ReadAllLines drops the last newline, so "a\nb\n" counts 2. Each real line must become
		// exactly one costume entry, and the room list must still yield its 3 entries.
		Assert.Equal(File.ReadAllLines(Path.Combine(dataPath, "clothes_data.txt")).Length, Data.saveData.clothesDataList.Count);
		Assert.Equal(3, Data.saveData.reformDataList.Count);
	}

	[Fact]
	public void RoomIsBoughtWithCrystals()
	{
		OpenShop(data => data.crystal = 30, "ReformShopBtn");
		Assert.Equal("30", TextOf("ReformItems/0/crystalNum"));
		Player.Tap("ReformItems/0");
		Player.Tap("decideBtn");
		Player.Tap("ReformBuyAlert(Clone)/SelectOK");
		Assert.Contains(1, Data.saveData.reformList.ToArray());
		Assert.Equal(0, Data.crystal);
		Player.Wait(0.5f);
		// The shown price changes only after the 0.5 s wait; after buying, 30 - 30 leaves 0
		// crystals.
		Assert.Equal("20", TextOf("ReformItems/0/crystalNum"));
	}

	[Fact]
	public void ClothRoomAndRoomChangeDressTheGirlAndChangeTheMainBackground()
	{
		// ダウンロード済みの絵
		foreach (string png in new[] { "chara_0_body_2.png", "bg_home_2.png" })
			File.Copy(Path.Combine(ServerStandIn.Root, "data_pokega2", "download", png), Path.Combine(dataPath, png));
		// The images copied above into dataPath let the game show costume 2 and room 2 without a
		// download.
		StartPlaying(data => { data.costumeList.Add(2); data.reformList.Add(2); });
		Player.Tap("StatusButton");
		Player.Wait(1);

		Player.Tap("clothRoomBtn");
		Player.Wait(1);
		// Costume 1 is not owned here, so its button is disabled.
		Assert.False(GameObject.Find("ClothRoomItems/1").GetComponent<Button>().enabled);
		Player.Tap("ClothRoomItems/2");
		Player.Wait(1);
		Player.Tap("decideBtn");
		Player.Tap("ClothAlert(Clone)/SelectOK");
		Player.Wait(0.5f);
		Assert.Null(GameObject.Find("ClothRoomWindow"));
		Assert.Equal(2, Data.saveData.costumeNo);
		// The body sprite's texture name shows the image from dataPath was loaded.
		Assert.Equal("chara_0_body_2", GameObject.Find("CharactorSet/chara/CharactorBody").GetComponent<Image>().sprite.texture.name);

		Player.Tap("reformBtn");
		Player.Wait(1);
		Player.Tap("RoomChangeItems/2");
		Player.Wait(0.5f);
		Player.Tap("decideBtn");
		Player.Tap("ReformAlert(Clone)/SelectOK");
		Player.Wait(0.5f);
		Assert.Equal(2, Data.saveData.reformNo);
		Assert.Equal("bg_home_2", GameObject.Find("background/bg").GetComponent<Image>().sprite.texture.name);
	}
}
