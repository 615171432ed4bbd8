// Stand-in for UnityEngine.Application: the player's settings and calls (data folder, platform, language, network, quit, URLs, screenshots).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>The environment variable naming the folder of persistentDataPath (tests give each run its own).</summary>
		public const string PersistentDataPathVariable = "PERSISTENT_DATA_PATH";
		static string s_CreatedPath;

		/// <summary>The app's own writable folder: $PERSISTENT_DATA_PATH, else PocketGirl2 in the user's local data folder (~/.local/share). Created on first use.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable(PersistentDataPathVariable);
				if (string.IsNullOrEmpty(path))
				{
					string home = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
					if (string.IsNullOrEmpty(home)) home = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share");
					path = Path.Combine(home, "PocketGirl2");
				}
				path = Path.GetFullPath(path).Replace('\\', '/').TrimEnd('/');
				if (path != s_CreatedPath)
				{
					Directory.CreateDirectory(path);
					s_CreatedPath = path;
				}
				return path;
			}
		}

		/// <summary>The player runs as the Android build (the game's server files are the android_* ones).</summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		/// <summary>The device language; Japanese unless a host or test sets another.</summary>
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Japanese;

		/// <summary>The device's network state; a host or test sets NotReachable to play an offline device.</summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>The app's version (the bundle version of the build); a host may set it.</summary>
		public static string version { get; set; } = "1.0.0";

		/// <summary>Kept only: the simulated clock runs at its own fixed frame length.</summary>
		public static int targetFrameRate { get; set; } = -1;

		/// <summary>True once a script has called Quit: the host reads it and stops the player.</summary>
		public static bool quitRequested;
		/// <summary>Every address OpenURL was given, in order (no browser opens).</summary>
		public static readonly List<string> openedURLs = new List<string>();

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			PlayerPrefs.Save();
			quitRequested = true;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
			openedURLs.Add(url);
		}

		/// <summary>Writes a blank PNG; a relative name lands in persistentDataPath as on the phone.</summary>
		public static void CaptureScreenshot(string filename)
		{
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
			File.WriteAllBytes(path, Texture2D.BlankPng);
			Debug.Log("Application.CaptureScreenshot: " + filename);
		}

		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16,
	}

	public enum SystemLanguage
	{
		Chinese = 6,
		English = 10,
		French = 14,
		German = 15,
		Japanese = 22,
		Korean = 23,
		Unknown = 42,
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2,
	}
}
