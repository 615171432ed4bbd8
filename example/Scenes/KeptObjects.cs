using System;
using UnityEngine;

/// <summary>The objects of the Title scene that live across scenes (DontDestroyOnLoad): game data, sound and ads.</summary>
public static class KeptObjects
{
	public static void Build()
	{
		GameData(new GameObject("GameData"));
		Sound(new GameObject("SoundManager"));
		Ads(new GameObject("AdManager"));
	}

	/// <summary>Tag "GameData": the save and the game's state, the items, the language.</summary>
	public static GameObject GameData(GameObject go)
	{
		go.tag = "GameData";
		go.AddComponent<FileController>();
		go.AddComponent<GameData>();
		ItemController items = go.AddComponent<ItemController>();
		items.itemData = global::Build.Data<ItemData>();
		items.itemDetail = GameMainBuilder.ItemDetail();
		go.AddComponent<LocalizeData>();
		return go;
	}

	/// <summary>Tag "SoundManager": the BGM, SE and voice clips (blank placeholders) in the order of their enums.</summary>
	public static GameObject Sound(GameObject go)
	{
		go.tag = "SoundManager";
		SoundManager sound = go.AddComponent<SoundManager>();
		sound.BGM = Clips("Sound/BGM/", typeof(SoundManager.ENUM_BGM));
		sound.SE = Clips("Sound/SE/", typeof(SoundManager.ENUM_SE));
		sound.Voice = Clips("Sound/Voice/", typeof(SoundManager.ENUM_VOICE));
		go.AddComponent<VoiceManager>();
		return go;
	}

	static AudioClip[] Clips(string folder, Type names)
	{
		string[] all = Enum.GetNames(names);
		AudioClip[] clips = new AudioClip[all.Length];
		for (int i = 0; i < all.Length; i++) clips[i] = Resources.Load<AudioClip>(folder + all[i]);
		return clips;
	}

	/// <summary>Tag "AdManager": the ad managers (no ad is shown here).</summary>
	public static GameObject Ads(GameObject go)
	{
		go.tag = "AdManager";
		go.AddComponent<AdController>();
		go.AddComponent<UnityAdsManager>();
		go.AddComponent<NendInterstitialManager>();
		return go;
	}
}
