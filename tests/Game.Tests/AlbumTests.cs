/*
 * Opens the album from a running game with prepared save data and checks each tab. The tabs
 * covered are unlocked stages with a girl's detail, items with their completion, NPC pages, the
 * history of a past girl, and ending replays. OpenAlbum waits 2 s after the tap so the album
 * window exists before any lookup. Which buttons are enabled follows from what each prepare action
 * unlocks.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AlbumTests : GameTest
{
	static void OpenAlbum(System.Action<GameData> prepare)
	{
		StartPlaying(prepare);
		Player.Tap("AlbumButton");
		Player.Wait(2);
	}

	[Fact]
	public void AlbumShowsTheUnlockedStagesAndAGirlsDetail()
	{
		// Stage [0,0], costume 1 and room 2 set here decide which girl, cloth and room buttons are
		// enabled later in the test.
		OpenAlbum(data => { data.unlockStageData[0, 0] = true; data.costumeList.Add(1); data.reformList.Add(2); });
		Assert.NotNull(GameObject.Find("AlbumWindow/SetBase/daughterSet"));
		Player.Tap("discriptionClose");
		// Closing the first-time description saves albumFirstFlg as false, which is read back
		// through FileController.load.
		Assert.False(GameObject.Find("GameData").GetComponent<FileController>().load().albumFirstFlg);

		Player.Tap("stageNext");
		// stageNext moves to the next age band; only the first girl, unlocked above, has an
		// enabled button.
		Assert.Equal("14歳～16歳", TextOf("lblAge"));
		Assert.True(GameObject.Find("btnDaughter_1").GetComponent<Button>().enabled);
		Assert.False(GameObject.Find("btnDaughter_2").GetComponent<Button>().enabled);
		Player.Tap("btnDaughter_1");
		// 表情ボタンはフェードイン中から効く
		Player.Tap("face2");
		Player.Wait(1);
		// Looked up after the 1 s fade wait; the face tapped during the fade must already be
		// applied.
		CharactorTap chara = GameObject.Find("AlbumDaughterDetailWindow/charactorPlace/chara").GetComponent<CharactorTap>();
		Assert.Equal("Chara/body/chara1body_full", chara.charactorBaseBody.sprite.texture.name);
		Assert.Equal("Chara/face/face_1_2_full", chara.charactorBaseFace.sprite.texture.name);
		Player.Tap("face3");
		// The face changes at once, with no wait between the tap and the check.
		Assert.Equal("Chara/face/face_1_3_full", chara.charactorBaseFace.sprite.texture.name);

		// clothes_data: 0-2 はどの年齢でも、4 と 6 がこの娘の服。持っている服と部屋だけ選べる
		Transform cloth = GameObject.Find("clothSetObject/clothParts(Clone)/content").transform;
		// Owned costume 1 is enabled and unowned 2 is disabled, while cloth 5 belongs to another
		// girl and is hidden.
		Assert.True(cloth.Find("1").GetComponent<Button>().enabled);
		Assert.False(cloth.Find("2").GetComponent<Button>().enabled);
		Assert.True(cloth.Find("4").gameObject.activeSelf);
		Assert.False(cloth.Find("5").gameObject.activeSelf);
		Transform room = GameObject.Find("reformSetObject/roomParts(Clone)/content").transform;
		// Room 2 is owned, so only it is enabled; room 1 is not.
		Assert.True(room.Find("2").GetComponent<Button>().enabled);
		Assert.False(room.Find("1").GetComponent<Button>().enabled);
	}

	[Fact]
	public void ItemsShowTheOwnedOnesAndTheCompletion()
	{
		OpenAlbum(data => data.itemCompAry[0] = true);
		Player.Tap("tabItems");
		Player.Wait(1);
		// A single owned item shows as 4 %.
		Assert.Equal("4 %", TextOf("lblComp"));
		Assert.True(GameObject.Find("btnItem_0").GetComponent<Button>().enabled);
		Assert.False(GameObject.Find("btnItem_1").GetComponent<Button>().enabled);
		Player.Tap("btnItem_0");
		// The expected name is read from the ItemController's own sheet row 0, so the test follows
		// the data.
		Assert.Equal(Data.GetComponent<ItemController>().itemData.sheets[0].list[0].item_name, TextOf("ItemDetail(Clone)/itemName"));
	}

	[Fact]
	public void NpcsShowTheirProfileAndPicture()
	{
		OpenAlbum(data => { });
		Player.Tap("tabNpcs");
		Player.Wait(1);
		Assert.Equal("1 ページ", TextOf("lblPages"));
		Player.Tap("btnNpc_3");
		// The name and description come straight from NPC sheet row 3, and its picture appears as
		// npc3(Clone).
		NPCCharaData.Param row = Build.Data<NPCCharaData>().sheets[0].list[3];
		Assert.Equal(row.Name, TextOf("charaName"));
		Assert.Equal(row.Description, TextOf("charaDesc"));
		Assert.NotNull(GameObject.Find("charaBase/npc3(Clone)"));
		Player.Tap("npcClose");
		Player.Tap("npcNext");
		Assert.Equal("2 ページ", TextOf("lblPages"));
		// After npcNext the label reads page 2, and btnNpc_9 is present.
		Assert.NotNull(GameObject.Find("btnNpc_9"));
	}

	[Fact]
	public void HistoryShowsAPastGirlAndHerStatus()
	{
		// Inserted at index 0, so historyList_0000 shows this past girl, while the active girl is
		// shown before any tap.
		OpenAlbum(data => data.girlAryData.Insert(0, new SaveData.GirlsData { name = "ミナ", age = 20, stage_1 = 2, ending = 2, strength = 321 }));
		Player.Tap("tabHistory");
		Player.Wait(1);
		Assert.Equal(Data.activeGirl.name, TextOf("activeDaughterName"));
		Player.Tap("historyList_0000");
		Assert.Equal("ミナ", TextOf("activeDaughterName"));
		Assert.True(GameObject.Find("historySet/stage1").GetComponent<Image>().enabled);
		Assert.True(GameObject.Find("historyEnding").GetComponent<Image>().enabled);
		Player.Tap("btnStatus");
		Player.Wait(1);
		Assert.Equal("20", TextOf("txtAge"));
		Assert.Equal("321", TextOf("txtStr"));
		// The inserted data sets no height, so 140.0 is what the status shows for it.
		Assert.Equal("140.0", TextOf("txtHeight"));

		Player.Tap("statusClose");
		Player.Tap("historyEnding");
		Player.Wait(3);
		// ending = 2 selects row 2 of the ending sheet, and the message names the past girl.
		Assert.Equal(Build.Data<EndingData>().sheets[0].list[2].end_message, TextOf("EndingWindow/ending/endingTitle"));
		Assert.Contains("ミナ", TextOf("EndingWindow/ending/messageBox/message"));
	}

	[Fact]
	public void EndingsReplayToTheEndAndCloseBackToTheAlbum()
	{
		// Only ending 2 is unlocked, giving 3 % completion and leaving button 1 disabled.
		OpenAlbum(data => data.unlockEndingData[2] = true);
		Player.Tap("tabEnding");
		Player.Wait(1);
		Assert.Equal("3 %", TextOf("lblComp"));
		Assert.False(GameObject.Find("btnEnding_1").GetComponent<Button>().enabled);
		Player.Tap("btnEnding_2");
		Player.Wait(3);
		Assert.Equal(Build.Data<EndingData>().sheets[0].list[2].end_message, TextOf("endingTitle"));
		Assert.Contains("妹", TextOf("messageBox/message"));
		// The SoundManager's clip name tells the track: ENDING_TRUE during the replay, MAIN after
		// closing.
		Assert.EndsWith("/ENDING_TRUE", GameObject.FindGameObjectWithTag("SoundManager").GetComponent<AudioSource>().clip.name);

		Player.Tap("messageBox");
		Player.Wait(1);
		Assert.Equal("fin.", TextOf("messageBox/endText"));
		// The close button appears only after the end text, so it is waited for before tapping.
		Assert.True(Player.WaitFor(() => GameObject.Find("EndingWindow/btnClose") != null));
		Player.Tap("EndingWindow/btnClose");
		Assert.Null(GameObject.Find("EndingWindow"));
		Assert.NotNull(GameObject.Find("SetBase/endingSet"));
		Assert.EndsWith("/MAIN", GameObject.FindGameObjectWithTag("SoundManager").GetComponent<AudioSource>().clip.name);
	}
}
