using UnityEngine;
using UnityEngine.UI;
using UnityEditor.Events;

/// <summary>"Title": the kept objects, the title screen (TitleManager on "Canvas") and the windows it opens.</summary>
public static class TitleBuilder
{
	public static void Build()
	{
		KeptObjects.Build();

		GameObject canvas = global::Build.Ui(null, "Canvas", typeof(TitleManager));
		TitleManager title = canvas.GetComponent<TitleManager>();
		title.versionTxt = global::Build.Text(canvas.transform, "Version");
		title.startImg = global::Build.Button(canvas.transform, "Start", title.PushStart).GetComponent<Image>();
		global::Build.Button(canvas.transform, "Transfer", title.OnClickTransfer);
		global::Build.Button(canvas.transform, "Debug", title.PushDebug);
		global::Build.Ui(canvas.transform, "TitleInfoPlace");
		title.startFilter = global::Build.Image(canvas.transform, "StartFilter").gameObject;

		title.splashSetPref = Splash();
		title.InfoWindowPref = InfoWindow();
		title.PresentWindowPref = Window("PresentWindow", "プレゼントが届いています");
		// 閉じるとお知らせを確認する
		UnityEventTools.AddPersistentListener(title.PresentWindowPref.transform.Find("CloseButton").GetComponent<Button>().onClick, title.ShowStartInfo);
		title.transferWindowPref = Window("TransferWindow", "データ引き継ぎ");
	}

	/// <summary>The maker's logo, then the attention notice; Splash fades them and hands over to TitleManager.StartInit.</summary>
	static GameObject Splash()
	{
		GameObject prefab = global::Build.Prefab("Splash", typeof(Splash));
		Splash splash = prefab.GetComponent<Splash>();
		splash.logoSet = global::Build.Ui(prefab.transform, "LogoSet");
		splash.logoBg = global::Build.Image(splash.logoSet.transform, "LogoBg").gameObject;
		splash.logo = global::Build.Image(splash.logoSet.transform, "Logo").gameObject;
		splash.attentionSet = global::Build.Ui(prefab.transform, "AttentionSet");
		global::Build.Image(splash.attentionSet.transform, "bg");
		global::Build.Text(splash.attentionSet.transform, "Text", "このゲームはフィクションです");
		return prefab;
	}

	/// <summary>The news window (TitleInfoWindow): its text and the two sets of closing buttons, hidden until the URL file is read.</summary>
	static GameObject InfoWindow()
	{
		GameObject prefab = global::Build.Prefab("TitleInfoWindow", typeof(TitleInfoWindow));
		TitleInfoWindow window = prefab.GetComponent<TitleInfoWindow>();
		window.infoText = global::Build.Text(prefab.transform, "InfoText");
		window.closeButtonSet1 = global::Build.Ui(prefab.transform, "closeButtonSet1");
		global::Build.Button(window.closeButtonSet1.transform, "CloseButton", window.OnClickClose);
		window.closeButtonSet1.SetActive(false);
		window.closeButtonSet2 = global::Build.Ui(prefab.transform, "closeButtonSet2");
		global::Build.Button(window.closeButtonSet2.transform, "DownloadButton", window.OnClickDownload);
		global::Build.Button(window.closeButtonSet2.transform, "CloseButton", window.OnClickClose);
		window.closeButtonSet2.SetActive(false);
		return prefab;
	}

	/// <summary>A window with a line of text and a button that hides it.</summary>
	static GameObject Window(string name, string text)
	{
		GameObject prefab = global::Build.Prefab(name);
		global::Build.Text(prefab.transform, "Text", text);
		Button close = global::Build.Button(prefab.transform, "CloseButton", null);
		UnityEventTools.AddBoolPersistentListener(close.onClick, prefab.SetActive, false);
		return prefab;
	}
}
