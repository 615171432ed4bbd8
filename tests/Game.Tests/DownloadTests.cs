using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DownloadTests : GameTest
{
	static string DownloadFolder { get { return Path.Combine(ServerStandIn.Root, "data_pokega2", "download"); } }

	static string Md5(string file)
	{
		// Uppercase hex MD5 of the whole file with the dashes removed, so bytes 0x0A 0xFF become
		// "0AFF".
		using (MD5 md5 = MD5.Create())
			return BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(file))).Replace("-", string.Empty);
	}

	/// <summary>Launches, lets the splash run and taps Start.</summary>
	static void StartLoading()
	{
		Player.Launch();
		// 11 s lets the splash run before Start is tapped.
		Player.Wait(11);
		Player.Tap("Start");
		Player.Wait(0.1f);
	}

	/// <summary>A download server in a folder of its own: download_server.txt naming it, server_check.txt, the info and the files given.</summary>
	string FolderServer(string info, params string[] files)
	{
		string folder = Path.Combine(dataPath, "server");
		Directory.CreateDirectory(folder);
		string url = "file://" + folder.Replace('\\', '/') + "/";
		File.WriteAllText(Path.Combine(folder, "download_server.txt"), url);
		File.WriteAllText(Path.Combine(folder, "server_check.txt"), "ok");
		File.WriteAllText(Path.Combine(folder, "download_info.txt"), info);
		foreach (string f in files) File.Copy(Path.Combine(DownloadFolder, f), Path.Combine(folder, f));
		// The returned address names download_server.txt, whose content is the folder's own
		// address.
		return url + "download_server.txt";
	}

	static void WithDownloadServer(string address, Action run)
	{
		string kept = Constant.DOWNLOAD_SERVER;
		Constant.DOWNLOAD_SERVER = address;
		try
		{
			run();
		}
		finally
		{
			// Restored in finally because the constant is static and would otherwise leak into
			// later tests.
			Constant.DOWNLOAD_SERVER = kept;
		}
	}

	[Fact]
	public void DownloadsWhatIsMissingOrChangedShowsATipThenGoesToTheOpening()
	{
		string kept = Path.Combine(dataPath, "tuto_main_1.png");
		string changed = Path.Combine(dataPath, "tuto_main_2.png");
		Directory.CreateDirectory(dataPath);
		File.Copy(Path.Combine(DownloadFolder, "tuto_main_1.png"), kept);
		// The file already matches the list; its old write time, checked at the end, shows it was
		// not downloaded again.
		File.SetLastWriteTimeUtc(kept, new DateTime(2020, 1, 1));
		// "old" differs from the server's file, so this one must be replaced.
		File.WriteAllText(changed, "old");

		StartLoading();
		Assert.Equal("Loading", SceneManager.GetActiveScene().name);
		string tip = GameObject.Find("Tips").GetComponent<Text>().text;
		Assert.Contains(Build.Data<TipsData>().sheets[0].list, t => t.tips == tip);

		bool partway = false;
		Assert.True(Player.WaitFor(() =>
		{
			// Polled on each check because the fill bar exists only while downloading; partway
			// records any fill strictly between 0 and 1.
			GameObject fill = GameObject.Find("FileDownLoad/Fill");
			if (fill != null && fill.GetComponent<Image>().fillAmount > 0 && fill.GetComponent<Image>().fillAmount < 1) partway = true;
			return SceneManager.GetActiveScene().name == "Opening";
		}));

		Assert.True(partway);
		string[] lines = File.ReadAllText(Path.Combine(DownloadFolder, "download_info.txt")).Split('\n');
		// Each list line is "name,md5", and every local copy must now hash to its listed value.
		foreach (string[] line in lines.Select(l => l.Split(',')))
			Assert.Equal(line[1], Md5(Path.Combine(dataPath, line[0])));
		Assert.Equal(new DateTime(2020, 1, 1), File.GetLastWriteTimeUtc(kept));
		// PlayerPrefs "DownLoad" set to 1 marks a finished first download; the network test uses
		// it to tell the first launch from later ones.
		Assert.Equal(1, PlayerPrefs.GetInt("DownLoad", 0));
	}

	[Theory]
	[InlineData(false, "初回ダウンロードが行えません")]
	[InlineData(true, "一部機能を制限して")]
	public void WithoutNetworkTheFirstLaunchQuitsAndALaterOneGoesOn(bool downloadedBefore, string message)
	{
		// Without an earlier download, OK quits; with one, the game goes on to Opening.
		if (downloadedBefore) PlayerPrefs.SetInt("DownLoad", 1);
		Application.internetReachability = NetworkReachability.NotReachable;
		StartLoading();

		GameObject window = GameObject.Find("ui_popup_place/TitleNetworkOut(Clone)");
		Assert.Contains(message, window.GetComponentInChildren<Text>().text);
		Player.Tap("TitleNetworkOut(Clone)/OkButton");
		Player.Wait(0.1f);
		Assert.Equal(!downloadedBefore, Application.quitRequested);
		Assert.Equal(downloadedBefore ? "Opening" : "Loading", SceneManager.GetActiveScene().name);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AMissingServerFileOrABadListShowsServerOut(bool badList)
	{
		// badList lists a name with "../" that leaves the folder; the other case points at a file
		// the server does not have.
		string address = badList ? FolderServer("../outside.png,C5AF1D0EB19EE8B9D16078C7A855EFE5") : ServerStandIn.Domain + "/data_pokega2/no_such_file.txt";
		WithDownloadServer(address, () =>
		{
			StartLoading();
			Assert.True(Player.WaitFor(() => GameObject.Find("ui_popup_place/ServerOut(Clone)") != null));
			Player.Tap("ServerOut(Clone)/OkButton");
			Assert.True(Application.quitRequested);
		});
		// The "../" entry must not have written anything outside dataPath.
		Assert.False(File.Exists(Path.Combine(dataPath, "..", "outside.png")));
	}

	[Fact]
	public void AListEndingWithANewLineIsDownloadedToTheEnd()
	{
		// The single entry ends in "\n"; the empty last line must not stop the download before
		// Opening.
		string address = FolderServer("tuto_main_1.png," + Md5(Path.Combine(DownloadFolder, "tuto_main_1.png")) + "\n", "tuto_main_1.png");
		WithDownloadServer(address, () =>
		{
			StartLoading();
			Assert.True(Player.WaitFor(() => SceneManager.GetActiveScene().name == "Opening"));
		});
		Assert.True(File.Exists(Path.Combine(dataPath, "tuto_main_1.png")));
	}

	[Fact]
	public void AFileFailingItsChecksumThreeTimesShowsDownLoadError()
	{
		string address = FolderServer("tuto_main_1.png,00000000000000000000000000000000", "tuto_main_1.png");
		WithDownloadServer(address, () =>
		{
			StartLoading();
			Assert.True(Player.WaitFor(() => GameObject.Find("DownLoadError") != null));
			Player.Wait(1);
			// A second after the window appears there is still exactly one DownLoadError, and the
			// scene stays Loading.
			Assert.Single(UnityEngine.Object.FindObjectsOfType<DownLoadError>());
			Assert.Equal("Loading", SceneManager.GetActiveScene().name);
			Player.Tap("DownLoadError/OkButton");
			Assert.True(Application.quitRequested);
		});
	}
}
