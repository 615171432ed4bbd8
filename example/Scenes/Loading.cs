/*
 * Builds the Loading scene. It makes a popup placement object and a FileDownLoader object, then
 * gives the loader its tips data, gauge fill, tip text and walking mini-character. It then builds
 * three error windows as prefabs and hands each one to the loader: network out, server out and
 * download failure. Each window's OK button is bound to a method on that window's own component.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>"Loading": FileDownLoader with its gauge, tip and walking mini girl, and the windows of its error paths.</summary>
public static class LoadingBuilder
{
	public static void Build()
	{
		global::Build.Ui(null, "ui_popup_place");

		GameObject go = global::Build.Ui(null, "FileDownLoader", typeof(FileDownLoader));
		FileDownLoader loader = go.GetComponent<FileDownLoader>();
		loader.tipsData = global::Build.Data<TipsData>();
		loader.nowLoading = global::Build.Image(go.transform, "NowLoading");
		loader.fill = global::Build.Image(go.transform, "Fill");
		loader.tips = global::Build.Text(go.transform, "Tips");
		loader.charaImg = global::Build.Image(go.transform, "MiniChara");
		// miniChara and charaImg point at the same object, reached once as an Image and once as a
		// GameObject.
		loader.miniChara = loader.charaImg.gameObject;

		GameObject networkOut = global::Build.Prefab("TitleNetworkOut", typeof(TitleNetworkOut));
		networkOut.GetComponent<TitleNetworkOut>().text = global::Build.Text(networkOut.transform, "Text");
		global::Build.Button(networkOut.transform, "OkButton", networkOut.GetComponent<TitleNetworkOut>().CloseWindow);
		loader.networkOutSet = networkOut;

		GameObject serverOut = global::Build.Prefab("ServerOut", typeof(ServerOut));
		serverOut.GetComponent<ServerOut>().text = global::Build.Text(serverOut.transform, "Text");
		global::Build.Button(serverOut.transform, "OkButton", serverOut.GetComponent<ServerOut>().CloseWindow);
		loader.serverOut = serverOut;

		GameObject error = global::Build.Prefab("DownLoadError", typeof(DownLoadError));
		// This window's message is fixed here, while the other two windows pass their Text to
		// their component.
		global::Build.Text(error.transform, "Text", "ダウンロードに失敗しました。\r\nゲームを終了します。");
		// This is the only one of the three windows whose button calls ExitApplication rather than
		// CloseWindow.
		global::Build.Button(error.transform, "OkButton", error.GetComponent<DownLoadError>().ExitApplication);
		loader.errorAlert = error;
	}
}
