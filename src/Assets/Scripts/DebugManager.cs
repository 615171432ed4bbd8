/*
 * Starts a game from a debug screen. Awake makes sure a GameData object exists. StartGame resets
 * it with New, then overwrites the date, girl stats, money, crystals and growth stage from the
 * input fields. SetVoiceData then loads the voice clips one by one before loading GameMain. Every
 * numeric field goes through int.Parse or float.Parse, so an empty or non-numeric field throws and
 * StartGame stops before the scene change.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DebugManager : MonoBehaviour {

	public GameObject gameData;
	private SoundManager sound;

	public InputField ifYear;
	public InputField ifMonth;
	public InputField ifWeek;
	public InputField ifBirthYear;
	public InputField ifBirthMonth;
	public InputField ifName;
	public InputField ifAge;
	public InputField ifHeight;
	public InputField ifWeight;
	public InputField ifBust;
	public InputField ifWaist;
	public InputField ifHip;
	public InputField ifRenown;
	public InputField ifStr;
	public InputField ifInt;
	public InputField ifDex;
	public InputField ifApeal;
	public InputField ifMoral; 
	public InputField ifFatigue;
	public InputField ifMoney;
	public InputField ifStage;
	public InputField ifStep;
	public InputField ifCrystal;
	public InputField ifSpeEnd;

	public void Awake(){

		//ゲームデータ
		if(GameObject.FindGameObjectWithTag("GameData") == null){
			// The prefab is instantiated only when nothing tagged GameData exists, so coming back
			// to this screen does not add a second copy.
			Instantiate(gameData);
		}

		//サウンドマネージャー
		sound = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();


	}

	/// <summary>
	/// スタートボタン押した時
	/// </summary>
	public void StartGame(){
		GameData gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		// New runs before any field is written, so every value not set below keeps what New
		// leaves.
		gameData.New();

		//年月週
		gameData.year = int.Parse(ifYear.text);
		gameData.month = int.Parse(ifMonth.text);
		gameData.week = int.Parse(ifWeek.text);

		//アイドル名
		gameData.activeGirl.name = ifName.text;

		//基礎ステータス
		gameData.activeGirl.age = int.Parse(ifAge.text);
		gameData.activeGirl.height = float.Parse(ifHeight.text);
		gameData.activeGirl.weight = float.Parse(ifWeight.text);
		gameData.activeGirl.bust = float.Parse(ifBust.text);
		gameData.activeGirl.waist = float.Parse(ifWaist.text);
		gameData.activeGirl.hip = float.Parse(ifHip.text);
		gameData.activeGirl.renown = int.Parse(ifRenown.text);
		gameData.activeGirl.strength = int.Parse(ifStr.text);
		gameData.activeGirl.intelligence = int.Parse(ifInt.text);
		gameData.activeGirl.dextality = int.Parse(ifDex.text);
		gameData.activeGirl.appeal = int.Parse(ifApeal.text);
		gameData.activeGirl.moral = int.Parse(ifMoral.text);
		gameData.activeGirl.fatigue = int.Parse(ifFatigue.text);

		
		//お金
		gameData.money = int.Parse(ifMoney.text);
		gameData.crystal = int.Parse(ifCrystal.text);

		//チュートリアル無し
		gameData.saveData.tutoFlg_adv = false;
		// Both flags are cleared so the debug run starts past the tutorial and the first-start
		// state.
		gameData.saveData.firstFlg = false;
		
		//ステージと成長
		int stage = int.Parse(ifStage.text); 
		int stap = int.Parse(ifStep.text); 
		// step is a running index across stages: stage 1 uses stap as is, stage 2 adds 5 and stage
		// 3 adds 10, so stage 2 with step 3 gives 8. stap must be at least 1 for the unlock index
		// stap - 1. A 0 in either field skips the block, and a stage outside 1 to 3 writes step 0.
		int step = 0;
		
		
		if (stap != 0 && stage != 0) {
			switch (stage) {
			case 1:
				gameData.activeGirl.stage_1 = stap;
				step = stap;
				gameData.unlockStageData[0, (stap - 1)] = true;

				break;
			case 2:
				gameData.activeGirl.stage_2 = stap;
				step = 5 + stap;
				
				gameData.unlockStageData[1, stap - 1] = true;
				
				break;
			case 3:
				gameData.activeGirl.stage_3 = stap;
				step = 10 + stap;
				
				gameData.unlockStageData[2, stap - 1] = true;
				
				break;
			}

			gameData.activeGirl.step = step;
		}

		//スペシャル
		gameData.activeGirl.specialEnding = int.Parse(ifSpeEnd.text);
		
		StartCoroutine("SetVoiceData");
	}

	//保存されたファイルからボイスデータをセットする
	IEnumerator SetVoiceData()
	{
		//取得終了していたら
		sound.Voice = new AudioClip[System.Enum.GetNames(typeof(SoundManager.ENUM_VOICE)).Length];
		// Each SetVoiceDataProc is awaited, so clips load strictly in order, and an index whose
		// file is absent stays null.
		for(int i = 0; i < sound.Voice.Length; i++)
		{
			yield return StartCoroutine("SetVoiceDataProc", i);		
		}
		Application.LoadLevel("GameMain");   
	}

	//保存されたファイルからボイスデータをセットする
	IEnumerator SetVoiceDataProc(int procNo)
	{
		string path = Constant.WITTE_FILE_PATH; 
		if(System.IO.File.Exists(Application.persistentDataPath + "/"+Constant.CHARACTOR_VOICE_NAME[procNo]))
		{
			WWW www = new WWW(path + Constant.CHARACTOR_VOICE_NAME[procNo]);
			// Polls isDone once per frame; GetAudioClip(false) asks for a non-3D clip.
			while (!www.isDone) 
			{
				yield return null;
			}
			sound.Voice[procNo] = www.GetAudioClip(false); 
		}
	}
}
