/*
 * Plays background music, sound effects and character voices from clip arrays assigned in the
 * inspector. One looping AudioSource carries BGM. Two pools of 16 sources each serve SE and voice,
 * and each Play call takes the first idle source in its pool. When every source in a pool is busy,
 * the sound is dropped. Update copies the shared SoundVolume onto all sources each frame, so the
 * volume a Play call writes becomes the level of that whole category. Each Play call first checks
 * an on/off flag in PlayerPrefs: music and effects default to on, voice to off.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	protected static SoundManager instance;
	/// <summary>
	/// PlayBGM uses each value's ordinal as the index into BGM, so this order has to match the
	/// inspector array.
	/// </summary>
	public enum ENUM_BGM
	{
		TITLE,
		OPENING,
		MAIN,
		SCHEDULEPROC,
		ADVENTURE,
		ENDING_TRUE,
		ENDING_NORMAL,
		ENDING_BAD,
		EVENT_BLACKSMITH,
		EVENT_SHOP,
		EVENT_FOREST,
		EVENT_HOLE,
		EVENT_FARM,
		EVENT_CASTLE,
		EVENT_LIBRARY,
		EVENT_CIRCUS,
		EVENT_TERVEN,
		EVENT_CHURCH,
		EVENT_TOWN,
		EVENT_TORNAMENT_BATTLE,
		ENDING_SELECT,
		BATTLE_CLEAR,
		BATTLE_LOSE,
		NAME_MAKING
	}

	/// <summary>
	/// PlaySE uses each value's ordinal as the index into SE.
	/// </summary>
	public enum ENUM_SE
	{
		SELECT,
		SUBMIT,
		ADV_ATTACK,
		ADV_MISS,
		DAMAGE,
		KIRAKIRA,
		PIKO,
		COIN_DROP,
		CRYSTAL,
		GACHA,
		EVENT_GUARD,
        BUIIN,
        SCHEDULE_UP,
        SCHEDULE_DOWN,
        DANCE_SUCCESS,
        DANCE_MISS
	}

	/// <summary>
	/// Five entries per character, so a value's ordinal is character*5 + line; chara3cv_2 is 15+2 =
	/// 17, which indexes Voice.
	/// </summary>
	public enum ENUM_VOICE
	{
		chara0cv_0,
		chara0cv_1,
		chara0cv_2,
		chara0cv_3,
		chara0cv_4,
		chara1cv_0,
		chara1cv_1,
		chara1cv_2,
		chara1cv_3,
		chara1cv_4,
		chara2cv_0,
		chara2cv_1,
		chara2cv_2,
		chara2cv_3,
		chara2cv_4,
		chara3cv_0,
		chara3cv_1,
		chara3cv_2,
		chara3cv_3,
		chara3cv_4,
		chara4cv_0,
		chara4cv_1,
		chara4cv_2,
		chara4cv_3,
		chara4cv_4,
		chara5cv_0,
		chara5cv_1,
		chara5cv_2,
		chara5cv_3,
		chara5cv_4,
		chara6cv_0,
		chara6cv_1,
		chara6cv_2,
		chara6cv_3,
		chara6cv_4,
		chara7cv_0,
		chara7cv_1,
		chara7cv_2,
		chara7cv_3,
		chara7cv_4,
		chara8cv_0,
		chara8cv_1,
		chara8cv_2,
		chara8cv_3,
		chara8cv_4,
		chara9cv_0,
		chara9cv_1,
		chara9cv_2,
		chara9cv_3,
		chara9cv_4,
        chara10cv_0,
        chara10cv_1,
        chara10cv_2,
        chara10cv_3,
        chara10cv_4,
        chara11cv_0,
        chara11cv_1,
        chara11cv_2,
        chara11cv_3,
        chara11cv_4,
        chara12cv_0,
        chara12cv_1,
        chara12cv_2,
        chara12cv_3,
        chara12cv_4,
        chara13cv_0,
        chara13cv_1,
        chara13cv_2,
        chara13cv_3,
        chara13cv_4,
        chara14cv_0,
        chara14cv_1,
        chara14cv_2,
        chara14cv_3,
        chara14cv_4,
        chara15cv_0,
        chara15cv_1,
        chara15cv_2,
        chara15cv_3,
        chara15cv_4
	}

	AudioSource BGMsource;
	/// <summary>
	/// Up to 16 effects can overlap; a 17th concurrent PlaySE finds no idle source and plays
	/// nothing.
	/// </summary>
	AudioSource[] SEsources = new AudioSource[ 16 ];
	AudioSource[] VoiceSources = new AudioSource[16];

	public AudioClip[] BGM;
	public AudioClip[] SE;
	public AudioClip[] Voice;

	public SoundVolume volume = new SoundVolume();

	/// <summary>
	/// Finds and caches the scene's SoundManager on first access; if none exists, it logs an error
	/// and returns null.
	/// </summary>
	public static SoundManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (SoundManager)FindObjectOfType(typeof(SoundManager));

				if (instance == null)
				{
					Debug.LogError("SoundManager Instance Error");
				}
			}

			return instance;
		}
	}


	void Awake()
	{
		GameObject[] objs = GameObject.FindGameObjectsWithTag("SoundManager");
		
		// The search includes this object, so a count above one means another tagged SoundManager
		// already exists.
		if(objs.Length > 1)
		{
			// Destroy takes effect at the end of the frame, so the AudioSources below are still
			// added to the copy being removed.
			Destroy (this.gameObject);
		}
		else
		{
			DontDestroyOnLoad(this.gameObject);
		}
		
		
		
		BGMsource = gameObject.AddComponent<AudioSource>();
		BGMsource.loop = true;

		for (int i = 0; i < SEsources.Length; i++)
		{
			SEsources[i] = gameObject.AddComponent<AudioSource>();
		}

		for (int i = 0; i < VoiceSources.Length; i++)
		{
			VoiceSources[i] = gameObject.AddComponent<AudioSource>();
		}
	}

	/// <summary>
	/// Applies mute and the three volumes to every source every frame, so changes to volume show up
	/// on the next frame.
	/// </summary>
	void Update()
	{
		BGMsource.mute = volume.Mute;

		foreach (AudioSource source in SEsources)
		{
			source.mute = volume.Mute;
		}

		foreach (AudioSource source in VoiceSources)
		{
			source.mute = volume.Mute;
		}

		BGMsource.volume = volume.BGM;

		foreach (AudioSource source in SEsources)
		{
			source.volume = volume.SE;
		}

		foreach (AudioSource source in VoiceSources)
		{
			source.volume = volume.Voice;
		}
	}

	/// <summary>
	/// Returns without effect when the music flag is off, the index is out of range, or the clip is
	/// already loaded. Requesting the current track therefore neither restarts it nor changes its
	/// volume.
	/// </summary>
	public void PlayBGM( ENUM_BGM bgmNo, float volumeNum = 0.6f, bool loopFlg=true )
	{
		int no = (int)bgmNo;
        if ( PlayerPrefs.GetInt( "pokega2_sound_flg", 1) == 1)
        {
            if (0 > no || BGM.Length <= no)
            {
                return;
            }

            if (BGMsource.clip == BGM[no])
            {
                return;
            }
            BGMsource.loop = loopFlg;


            // Stored in the shared volume; Update applies it to BGMsource on the next frame.
            volume.BGM = volumeNum;
            BGMsource.Stop();
            BGMsource.clip = BGM[no];
            BGMsource.Play();
        }

	}

	public void StopBGM()
	{
		BGMsource.Stop();
		// Clearing the clip lets a later PlayBGM for the same track start it again instead of
		// returning early.
		BGMsource.clip = null;

	}

	/// <summary>
	/// The first idle source plays the clip. volumeNum becomes volume.SE, which Update then applies
	/// to every SE source, including ones still playing.
	/// </summary>
	public void PlaySE( ENUM_SE seNo, float volumeNum = 0.7f)
	{
		int no = (int)seNo;
        if (PlayerPrefs.GetInt("pokega2_se_flg", 1) == 1)
        {

            if (0 > no || SE.Length <= no)
            {
                return;
            }

            foreach (AudioSource source in SEsources)
            {
                if (!source.isPlaying)
                {
                    source.clip = SE[no];
                    volume.SE = volumeNum;
                    source.Play();
                    return;
                }
            }
        }
	}

	public void StopSE()
	{
		foreach (AudioSource source in SEsources)
		{
			source.Stop();
			source.clip = null;
		}

	}

	public void PlayVoice(ENUM_VOICE voiceNo, float volumeNum = 1.0f)
	{
		int no = (int)voiceNo;
        // Voice defaults to off, so nothing plays unless pokega2_voice_flg has been set to 1 in
        // PlayerPrefs.
        if (PlayerPrefs.GetInt("pokega2_voice_flg", 0) == 1)
        {


            if (0 > no || Voice.Length <= no)
            {
                return;
            }

            foreach (AudioSource source in VoiceSources)
            {
                if (!source.isPlaying)
                {
                    source.clip = Voice[no];
                    volume.Voice = volumeNum;
                    source.Play();
                    return;
                }
            }
        }
	}

	public void StopVoice()
	{
		foreach (AudioSource source in VoiceSources)
		{
			source.Stop();
			source.clip = null;
		}

	}

}
