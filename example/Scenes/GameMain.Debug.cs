using UnityEngine;
using UnityEngine.UI;
using UnityEditor.Events;

/// <summary>The debug buttons of the main screen: unlock the album, list and start the events, the ending choice with preset abilities.</summary>
public static partial class GameMainBuilder
{
	static void DebugTools(Transform root, GameManager game)
	{
		GameObject tools = global::Build.Ui(root, "DebugTools");

		AlbumDebug album = global::Build.Ui(tools.transform, "btnAlbumDebug", typeof(Image), typeof(Button), typeof(AlbumDebug)).GetComponent<AlbumDebug>();
		UnityEventTools.AddPersistentListener(album.GetComponent<Button>().onClick, album.PushDebug);

		// イベント一覧 (EventDebugManager): EventData の行ごとのボタン
		EventDebug events = global::Build.Ui(tools.transform, "btnEventDebug", typeof(Image), typeof(Button), typeof(EventDebug)).GetComponent<EventDebug>();
		UnityEventTools.AddPersistentListener(events.GetComponent<Button>().onClick, events.CerateEventDebugWindow);
		GameObject window = global::Build.Prefab("EventDebug", typeof(EventDebugManager));
		EventDebugManager list = window.GetComponent<EventDebugManager>();
		list.eventData = game.GetComponent<EventController>().eventData;
		list.scrollBase = global::Build.Ui(window.transform, "scrollBase");
		list.eventButton = global::Build.Prefab("EventButton", typeof(Image), typeof(Button), typeof(EventButton));
		EventButton button = list.eventButton.GetComponent<EventButton>();
		button.text = global::Build.Text(list.eventButton.transform, "text");
		UnityEventTools.AddPersistentListener(list.eventButton.GetComponent<Button>().onClick, button.GoEvent);
		events.eventDebug = window;

		// エンディング選択 (GameManager と同じプレハブ)
		EndingDebug ending = global::Build.Ui(tools.transform, "EndingDebug", typeof(EndingDebug)).GetComponent<EndingDebug>();
		ending.endingSelect = game.endingSet;
		global::Build.Button(ending.transform, "btnEndingDebug", ending.CreateEndingSelect);
		global::Build.Button(ending.transform, "btnEndingBadDebug", ending.CreateEndingSelectForBad);
		global::Build.Button(ending.transform, "btnEndingSatanDebug", ending.CreateEndingSelectForSatan);
	}
}
