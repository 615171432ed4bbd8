/*
 * Unlocks every stage, item and ending in the shared GameData in one call and plays the select
 * sound, so Start must have looked up GameData before PushDebug runs.
 */
using UnityEngine;

public class AlbumDebug : MonoBehaviour {

	private GameData gameData;
	private GameManager gameManager;

	void Start () {
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	/// <summary>
	/// ステージ・アイテム・エンディングを全て開放する
	/// </summary>
	public void PushDebug(){
		// Covers the whole STAGE_NUM by STAGE_TYPE grid, while the item and ending loops use each
		// array's own length.
		for(int stage = 0; stage < Constant.STAGE_NUM; stage++){
			for(int type = 0; type < Constant.STAGE_TYPE; type++){
				gameData.unlockStageData[stage, type] = true;
			}
		}
		for(int i = 0; i < gameData.itemCompAry.Length; i++){
			gameData.itemCompAry[i] = true;
		}
		for(int i = 0; i < gameData.unlockEndingData.Length; i++){
			gameData.unlockEndingData[i] = true;
		}
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
	}
}
