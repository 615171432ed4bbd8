using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEditor.Events;

/// <summary>The debug buttons of the main screen: unlock the album, list and start the events, the ending choice with preset abilities,
/// the main story, the tournament (on the event window) and the birthday present (the prefabs the game uses).</summary>
public static partial class GameMainBuilder
{
	static void DebugTools(Transform root, GameManager game)
	{
		Transform tools = global::Build.Ui(root, "DebugTools").transform;
		EventController events = game.GetComponent<EventController>();

		Tool<AlbumDebug>(tools, "btnAlbumDebug", d => d.PushDebug);

		// イベント一覧 (EventDebugManager): EventData の行ごとのボタン
		GameObject window = global::Build.Prefab("EventDebug", typeof(EventDebugManager));
		EventDebugManager list = window.GetComponent<EventDebugManager>();
		list.eventData = events.eventData;
		list.scrollBase = global::Build.Ui(window.transform, "scrollBase");
		list.eventButton = global::Build.Prefab("EventButton", typeof(Image), typeof(Button), typeof(EventButton));
		EventButton button = list.eventButton.GetComponent<EventButton>();
		button.text = global::Build.Text(list.eventButton.transform, "text");
		UnityEventTools.AddPersistentListener(list.eventButton.GetComponent<Button>().onClick, button.GoEvent);
		Tool<EventDebug>(tools, "btnEventDebug", d => d.CerateEventDebugWindow).eventDebug = window;

		// エンディング選択 (GameManager と同じプレハブ)
		EndingDebug ending = global::Build.Ui(tools, "EndingDebug", typeof(EndingDebug)).GetComponent<EndingDebug>();
		ending.endingSelect = game.endingSet;
		global::Build.Button(ending.transform, "btnEndingDebug", ending.CreateEndingSelect);
		global::Build.Button(ending.transform, "btnEndingBadDebug", ending.CreateEndingSelectForBad);
		global::Build.Button(ending.transform, "btnEndingSatanDebug", ending.CreateEndingSelectForSatan);

		Tool<MainStoryDebug>(tools, "btnMainStoryDebug", d => d.CreateMainStory).mainstorypref = events.mainstorypref;
		// 大会は開いているイベントウィンドウの上で始まる
		Tool<YearEventDebug>(events.eventSet.transform, "btnYearEventDebug", d => d.DebugBtn).yearEvent = events.eventSet.GetComponent<EventManager>().yearEventSet;
		Tool<PresentDebug>(tools, "btnPresentDebug", d => d.CreatePresent).eventPref = events.eventSet;
	}

	/// <summary>A button holding the debug script whose method it calls.</summary>
	static T Tool<T>(Transform parent, string name, Func<T, UnityAction> method) where T : MonoBehaviour
	{
		T script = global::Build.Ui(parent, name, typeof(Image), typeof(Button), typeof(T)).GetComponent<T>();
		UnityEventTools.AddPersistentListener(script.GetComponent<Button>().onClick, method(script));
		return script;
	}
}
