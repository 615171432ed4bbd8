// Stand-in for UnityEngine.Resources: assets by path. The host registers the prefabs and data assets its scenes
// hold; art that nobody registered loads as a blank placeholder named after its path (Sprite, Texture2D, AudioClip).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Registered = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Object> s_Placeholders = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		/// <summary>Size of a placeholder image, in pixels.</summary>
		public const int PlaceholderSize = 100;
		/// <summary>Length of a placeholder sound, in seconds.</summary>
		public const float PlaceholderLength = 1f;

		/// <summary>The host puts an asset (a prefab made with EngineLoop.NewPrefab, a ScriptableObject, a sprite...) under a path.</summary>
		public static void Register(string path, Object asset) { s_Registered[path] = asset; }
		/// <summary>Forgets every registered asset and placeholder.</summary>
		public static void Clear()
		{
			s_Registered.Clear();
			s_Placeholders.Clear();
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			if (s_Registered.TryGetValue(path, out asset) && asset != null)
			{
				if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
				// a prefab asked for by one of its components
				if (asset is GameObject && typeof(Component).IsAssignableFrom(systemTypeInstance))
					return ((GameObject)asset).GetComponent(systemTypeInstance);
				// a texture asked for as a sprite (an image imported as Sprite)
				if (asset is Texture2D && systemTypeInstance == typeof(Sprite))
				{
					Texture2D tex = (Texture2D)asset;
					return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
				}
				return null;
			}
			return Placeholder(path, systemTypeInstance);
		}

		/// <summary>Blank art for a path nobody registered, the same object on every load; null for other types.</summary>
		static Object Placeholder(string path, Type type)
		{
			if (type != typeof(Sprite) && type != typeof(Texture2D) && type != typeof(Texture) && type != typeof(AudioClip)) return null;
			string key = (type == typeof(Texture) ? typeof(Texture2D) : type).Name + ":" + path;
			Object asset;
			if (s_Placeholders.TryGetValue(key, out asset)) return asset;
			if (type == typeof(AudioClip))
				asset = new AudioClip(path, PlaceholderLength);
			else
			{
				Texture2D tex = new Texture2D(PlaceholderSize, PlaceholderSize);
				tex.name = path;
				asset = type == typeof(Sprite) ? (Object)Sprite.Create(tex, new Rect(0, 0, PlaceholderSize, PlaceholderSize), new Vector2(0.5f, 0.5f)) : tex;
			}
			s_Placeholders[key] = asset;
			return asset;
		}

		/// <summary>Lets go of a loaded asset; what still shows it keeps it, the next Load gives a new one.</summary>
		public static void UnloadAsset(Object assetToUnload)
		{
			if (assetToUnload is GameObject || assetToUnload is Component)
				throw new ArgumentException("UnloadAsset may only be used on individual assets and can not be used on GameObject's / Components or AssetBundles");
			foreach (KeyValuePair<string, Object> pair in new List<KeyValuePair<string, Object>>(s_Placeholders))
				if (ReferenceEquals(pair.Value, assetToUnload)) s_Placeholders.Remove(pair.Key);
		}
	}
}
