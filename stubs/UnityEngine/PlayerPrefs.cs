// Stand-in for UnityEngine.PlayerPrefs: typed key/value preferences kept in memory and in playerprefs.json under
// Application.persistentDataPath, read on first use and written by Save() (and on Application.Quit).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		/// <summary>The file's name inside Application.persistentDataPath.</summary>
		public const string FileName = "playerprefs.json";

		// one entry per key: an int, a float or a string, as Unity keeps them
		static Dictionary<string, object> s_Values;
		static string s_LoadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, FileName); } }

		/// <summary>The preferences of the current data folder, read from its file when first needed (or when the folder changed).</summary>
		static Dictionary<string, object> Values
		{
			get
			{
				string path = FilePath;
				if (s_Values == null || s_LoadedFrom != path)
				{
					s_Values = Read(path);
					s_LoadedFrom = path;
				}
				return s_Values;
			}
		}

		static Dictionary<string, object> Read(string path)
		{
			var values = new Dictionary<string, object>();
			if (!File.Exists(path)) return values;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
				{
					foreach (JsonProperty section in doc.RootElement.EnumerateObject())
						foreach (JsonProperty p in section.Value.EnumerateObject())
						{
							if (section.Name == "int") values[p.Name] = p.Value.GetInt32();
							else if (section.Name == "float") values[p.Name] = p.Value.GetSingle();
							else if (section.Name == "string") values[p.Name] = p.Value.GetString();
						}
				}
			}
			catch (Exception e)
			{
				Debug.LogWarning("PlayerPrefs: could not read " + path + ": " + e.Message);
			}
			return values;
		}

		/// <summary>Forgets what is in memory: the next call rereads the file, as a fresh launch of the app does.</summary>
		public static void Reload()
		{
			s_Values = null;
			s_LoadedFrom = null;
		}

		/// <summary>Writes every preference to the file.</summary>
		public static void Save()
		{
			Dictionary<string, object> values = Values;
			string path = FilePath;
			using (var stream = new MemoryStream())
			{
				using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
				{
					w.WriteStartObject();
					foreach (string section in new[] { "int", "float", "string" })
					{
						w.WriteStartObject(section);
						foreach (KeyValuePair<string, object> pair in values)
						{
							if (section == "int" && pair.Value is int) w.WriteNumber(pair.Key, (int)pair.Value);
							else if (section == "float" && pair.Value is float) w.WriteNumber(pair.Key, (float)pair.Value);
							else if (section == "string" && pair.Value is string) w.WriteString(pair.Key, (string)pair.Value);
						}
						w.WriteEndObject();
					}
					w.WriteEndObject();
				}
				string temp = path + ".tmp";
				File.WriteAllBytes(temp, stream.ToArray());
				File.Move(temp, path, true);
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}
	}

	/// <summary>Thrown by the players that limit the preferences' size; this one never does.</summary>
	public class PlayerPrefsException : Exception
	{
		public PlayerPrefsException(string error) : base(error) { }
	}
}
