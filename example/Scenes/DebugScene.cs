/*
 * Builds the debug scene: one root "Canvas" holding a DebugManager, a GameData link, an input
 * field for each starting value and a start button wired to DebugManager.StartGame. Every field
 * comes from Field, and each value is stored as text, so any parsing is left to DebugManager.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>"DebugScene" (the title's Debug button): DebugManager on "Canvas" with a field per value it starts a game with, and its start button.</summary>
public static class DebugSceneBuilder
{
	public static void Build()
	{
		GameObject canvas = global::Build.Ui(null, "Canvas", typeof(DebugManager));
		DebugManager debug = canvas.GetComponent<DebugManager>();
		// The GameData prefab is made with no parent; KeptObjects.GameData receives it, and its
		// return value becomes the manager's gameData.
		debug.gameData = KeptObjects.GameData(global::Build.Prefab("GameData"));
		Transform t = canvas.transform;

		// 新しい娘の値を初期値に
		debug.ifYear = Field(t, "ifYear", "1500");
		debug.ifMonth = Field(t, "ifMonth", "1");
		debug.ifWeek = Field(t, "ifWeek", "1");
		debug.ifBirthYear = Field(t, "ifBirthYear", "1488");
		debug.ifBirthMonth = Field(t, "ifBirthMonth", "1");
		debug.ifName = Field(t, "ifName", "");
		debug.ifAge = Field(t, "ifAge", "12");
		debug.ifHeight = Field(t, "ifHeight", "140");
		debug.ifWeight = Field(t, "ifWeight", "34");
		debug.ifBust = Field(t, "ifBust", "50");
		debug.ifWaist = Field(t, "ifWaist", "45");
		debug.ifHip = Field(t, "ifHip", "50");
		debug.ifRenown = Field(t, "ifRenown", "0");
		debug.ifStr = Field(t, "ifStr", "10");
		debug.ifInt = Field(t, "ifInt", "10");
		debug.ifDex = Field(t, "ifDex", "10");
		debug.ifApeal = Field(t, "ifApeal", "10");
		debug.ifMoral = Field(t, "ifMoral", "10");
		debug.ifFatigue = Field(t, "ifFatigue", "0");
		debug.ifMoney = Field(t, "ifMoney", "100");
		debug.ifStage = Field(t, "ifStage", "0");
		debug.ifStep = Field(t, "ifStep", "0");
		debug.ifCrystal = Field(t, "ifCrystal", "0");
		debug.ifSpeEnd = Field(t, "ifSpeEnd", "0");
		global::Build.Button(t, "StartButton", debug.StartGame);
	}

	static InputField Field(Transform parent, string name, string value)
	{
		// Each field gets an Image and a child Text linked as textComponent before the value is
		// set, so the value has a Text to show in.
		InputField field = global::Build.Ui(parent, name, typeof(Image), typeof(InputField)).GetComponent<InputField>();
		field.textComponent = global::Build.Text(field.transform, "Text");
		field.text = value;
		return field;
	}
}
