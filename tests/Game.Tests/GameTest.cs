using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh player for each test: an empty data folder (PlayerPrefs, downloads), no objects, the server stand-in.</summary>
public abstract class GameTest : IDisposable
{
	// One folder for the whole run (the game keeps the path it first read), emptied before each test.
	protected static readonly string dataPath = Path.Combine(Path.GetTempPath(), "pg2-test-" + Environment.ProcessId);

	protected GameTest()
	{
		// before the game's Constant reads DATA_DOMAIN
		ServerStandIn.Start();
		EngineLoop.Reset();
		PlayerPrefs.Reload();
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
		Directory.CreateDirectory(dataPath);
		Environment.SetEnvironmentVariable(Application.PersistentDataPathVariable, dataPath);
		Application.quitRequested = false;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	/// <summary>Quits the app (PlayerPrefs written, as on quit) and clears the player: PlayerPrefs are read again from the file on next use.</summary>
	protected static void Restart()
	{
		PlayerPrefs.Save();
		EngineLoop.Reset();
		PlayerPrefs.Reload();
		Application.quitRequested = false;
	}

	/// <summary>Launches the title (which loads the save), lets the test prepare the game data, then goes to the main screen.</summary>
	protected static void StartMain(Action<GameData> prepare)
	{
		Player.Launch();
		Player.Wait(0.1f);
		prepare(Data);
		SceneManager.LoadScene("GameMain");
		Player.Wait(3);
	}

	/// <summary>StartMain for a girl past the tutorial.</summary>
	protected static void StartPlaying(Action<GameData> prepare)
	{
		StartMain(data => { data.saveData.firstFlg = data.saveData.tutoFlg_adv = false; prepare(data); });
	}

	protected static string TextOf(string name)
	{
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	protected static GameData Data { get { return GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>(); } }

	public void Dispose()
	{
		EngineLoop.Reset();
	}
}
