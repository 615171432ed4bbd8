using UnityEngine;
using UnityEngine.UI;

/// <summary>"NameMaking": NameMakingManager on "Canvas" with the name field, the Next button, the fading filter and the error window.</summary>
public static class NameMakingBuilder
{
	public static void Build()
	{
		GameObject canvas = global::Build.Ui(null, "Canvas", typeof(NameMakingManager));
		NameMakingManager naming = canvas.GetComponent<NameMakingManager>();
		naming.nameIf = global::Build.Ui(canvas.transform, "nameInputField", typeof(Image), typeof(InputField)).GetComponent<InputField>();
		naming.nameIf.textComponent = global::Build.Text(naming.nameIf.transform, "Text");
		global::Build.Button(canvas.transform, "NextButton", naming.PushNext);
		naming.nameErrorWindowPref = ErrorWindow();
		naming.filter = global::Build.Image(canvas.transform, "filter");
	}

	/// <summary>The window telling the name is too short or too long; its button closes it.</summary>
	static GameObject ErrorWindow()
	{
		GameObject prefab = global::Build.Prefab("NameErrorWindow", typeof(NameErrorWindow));
		global::Build.Text(prefab.transform, "Text", "名前は2～10文字で入力してください");
		global::Build.Button(prefab.transform, "YesButton", prefab.GetComponent<NameErrorWindow>().SelectYes);
		return prefab;
	}
}
