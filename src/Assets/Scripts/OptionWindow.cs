/*
 * Option window that renames itself and attaches under the main parent window on Awake, then shows
 * ON/OFF labels for BGM, SE and voice read from PlayerPrefs. Each toggle flips its stored flag
 * through ChangeFlg, which saves, plays a select sound and refreshes the labels. The other buttons
 * play the same sound, then open a link or the exit confirmation.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// オプション画面（サウンド設定、ヘルプ、問い合わせ、ゲーム終了）
/// </summary>
public class OptionWindow : MonoBehaviour {

	public Text bgmText;				// BGM の ON/OFF 表示
	public Text seText;					// SE の ON/OFF 表示
	public Text voiceText;				// ボイスの ON/OFF 表示
	public GameObject gameEndWindowPref;	// ゲーム終了確認ウィンドウ

	void Awake() {
		name = Constant.GO_MAIN_OPTION_WINDOW;
		// Passing false keeps the window's local position, rotation and scale relative to the new
		// parent instead of its world placement.
		transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_WINDOW).transform, false);
	}

	void Start() {
		SetSoundText();
	}

	// BGM 切り替え（OFF で止め、ON でメインのBGMを流す）
	public void OnClickBgm() {
		// ChangeFlg returns true when the flag it just saved is ON.
		if (ChangeFlg(Constant.BGM_FLG_NAME, 1)) {
			SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.MAIN);
		} else {
			SoundManager.Instance.StopBGM();
		}
	}

	// SE 切り替え
	public void OnClickSe() {
		ChangeFlg(Constant.SE_FLG_NAME, 1);
	}

	// ボイス切り替え
	public void OnClickVoice() {
		ChangeFlg(Constant.VOICE_FLG_NAME, 0);
	}

	// フラグを反転して保存する（SoundManager と同じ初期値）
	private bool ChangeFlg(string key, int defaultFlg) {
		// A missing key reads as defaultFlg, and any stored value other than 1 becomes 1. For
		// example, voice with no saved key reads 0 and turns ON.
		int flg = (PlayerPrefs.GetInt(key, defaultFlg) == 1) ? 0 : 1;
		PlayerPrefs.SetInt(key, flg);
		PlayerPrefs.Save();
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		SetSoundText();
		return flg == 1;
	}

	private void SetSoundText() {
		// These defaults match the ones passed to ChangeFlg: BGM and SE start ON, voice starts
		// OFF.
		bgmText.text = (PlayerPrefs.GetInt(Constant.BGM_FLG_NAME, 1) == 1) ? "ON" : "OFF";
		seText.text = (PlayerPrefs.GetInt(Constant.SE_FLG_NAME, 1) == 1) ? "ON" : "OFF";
		voiceText.text = (PlayerPrefs.GetInt(Constant.VOICE_FLG_NAME, 0) == 1) ? "ON" : "OFF";
	}

	// ヘルプ
	public void OnClickHelp() {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		Application.OpenURL(Constant.URL_HELP);
	}

	// 公式ツイッター
	public void OnClickTwitter() {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		Application.OpenURL(Constant.URL_TWITTER);
	}

	// お問い合わせメール
	public void OnClickMail() {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		Application.OpenURL(Constant.URL_MAIL);
	}

	// ゲーム終了確認
	public void OnClickGameEnd() {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		if (!GameObject.Find("ExitWindow")) {
			Instantiate(gameEndWindowPref);
		}
	}

	private void DestroyWindow() {
		Destroy(gameObject);
	}
}
