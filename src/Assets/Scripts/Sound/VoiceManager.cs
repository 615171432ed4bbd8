/*
 * Plays voice lines for the active girl, read from the GameData object found by tag, with a given
 * percent chance.
 */
using UnityEngine;

public class VoiceManager : MonoBehaviour
{
	GameObject game;
	GameData gameData;
	void Awake ()
	{
		game = GameObject.FindGameObjectWithTag ("GameData");
		gameData = game.GetComponent<GameData> ();

	}

	public void PlayVoice ( int voiceType ,int probability)
	{
		// Step 2 with voiceType 3 gives 13, which is chara2cv_3. With probability 30, it plays
		// when the roll from 0 to 99 is below 30.
		int soundNum = gameData.activeGirl.step * 5 + voiceType;
		int rndData = UnityEngine.Random.Range (0, 100);
		if (rndData < probability) {
						SoundManager.Instance.PlayVoice((SoundManager.ENUM_VOICE)soundNum ,1.0f );
				}
		
	}
}
