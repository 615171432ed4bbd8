using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEditor.Events;

/// <summary>What the editor does when a scene or prefab is made: objects, components, inspector links, button listeners, data assets.</summary>
public static class Build
{
	/// <summary>A UI object (with a RectTransform) under parent, with the components given.</summary>
	public static GameObject Ui(Transform parent, string name, params Type[] components)
	{
		Type[] types = new Type[components.Length + 1];
		types[0] = typeof(RectTransform);
		components.CopyTo(types, 1);
		GameObject go = new GameObject(name, types);
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	/// <summary>A prefab asset (outside the scene, never run) with a RectTransform and the components given.</summary>
	public static GameObject Prefab(string name, params Type[] components)
	{
		Type[] types = new Type[components.Length + 1];
		types[0] = typeof(RectTransform);
		components.CopyTo(types, 1);
		return EngineLoop.NewPrefab(name, types);
	}

	public static Image Image(Transform parent, string name)
	{
		return Ui(parent, name, typeof(Image)).GetComponent<Image>();
	}

	public static Text Text(Transform parent, string name, string text = "")
	{
		Text t = Ui(parent, name, typeof(Text)).GetComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>A button whose onClick calls the action, wired as a persistent listener (the action's target must be a script).</summary>
	public static Button Button(Transform parent, string name, UnityAction onClick)
	{
		Button b = Ui(parent, name, typeof(Image), typeof(Button)).GetComponent<Button>();
		if (onClick != null) UnityEventTools.AddPersistentListener(b.onClick, onClick);
		return b;
	}

	/// <summary>A button calling a method of the script by name (any visibility), wired as a persistent listener.</summary>
	public static Button Button(Transform parent, string name, MonoBehaviour target, string method)
	{
		return Button(parent, name, (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, method));
	}

	/// <summary>A button calling the action with the int fixed in the inspector, wired as a persistent listener.</summary>
	public static Button Button(Transform parent, string name, UnityAction<int> onClick, int argument)
	{
		Button b = Button(parent, name, null);
		UnityEventTools.AddIntPersistentListener(b.onClick, onClick, argument);
		return b;
	}

	/// <summary>A LongPressButton on the object whose long press calls the action, wired as a persistent listener.</summary>
	public static LongPressButton LongPress(GameObject go, UnityAction onLongPress)
	{
		LongPressButton press = go.AddComponent<LongPressButton>();
		UnityEventTools.AddPersistentListener(press.onLongPress, onLongPress);
		return press;
	}

	/// <summary>A data asset: src/Assets/Data/NAME.json read into a new ScriptableObject of that type.</summary>
	public static T Data<T>() where T : ScriptableObject
	{
		T asset = ScriptableObject.CreateInstance<T>();
		asset.name = typeof(T).Name;
		JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", typeof(T).Name + ".json")), asset);
		return asset;
	}
}
