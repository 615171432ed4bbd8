/*
 * History profile popup. Awake finds the history album set by its constant name and moves this
 * window under ui_popup_place. Start reads that set's activeHistoryGirl to load her picture, fade
 * it in and fill the profile texts. The set must exist when Awake runs and must have its girl
 * selected before Start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HistoryStatusWindow : MonoBehaviour {
	/// <summary>
	/// ステータス女子(同シーン上の別オブジェクトの)情報
	/// </summary>
	AlbumHistorySet albumSet;

	/// <summary>
	/// プロフィール用女子画像
	/// </summary>
	public Image charaImage;
	/// <summary>
	/// プロフィール名前部分テキスト
	/// </summary>
	public Text txtName;
	/// <summary>
	/// プロフィール年令部分テキスト
	/// </summary>
	public Text txtAge;
	/// <summary>
	/// プロフィール身長部分テキスト
	/// </summary>
	public Text txtHeight;
	/// <summary>
	/// プロフィール体重部分テキスト
	/// </summary>
	public Text txtWeight;
	/// <summary>
	/// プロフィールBust部分テキスト
	/// </summary>
	public Text txtBust;
	/// <summary>
	/// プロフィールWaist部分テキスト
	/// </summary>
	public Text txtWaist;
	/// <summary>
	/// プロフィールHip部分テキスト
	/// </summary>
	public Text txtHip;
	/// <summary>
	/// プロフィール腕力部分テキスト
	/// </summary>
	public Text txtStr;
	/// <summary>
	/// プロフィール知力部分テキスト
	/// </summary>
	public Text txtInt;
	/// <summary>
	/// プロフィール敏捷性部分テキスト
	/// </summary>
	public Text txtDex;
	/// <summary>
	/// プロフィール魅力部分テキスト
	/// </summary>
	public Text txtApl;
	/// <summary>
	/// プロフィールモラル部分テキスト
	/// </summary>
	public Text txtMrl;
	/// <summary>
	/// プロフィール名声部分テキスト
	/// </summary>
	public Text txtFame;

	/// <summary>
	/// 初期化処理
	/// </summary>
	void Awake() {
		//ステータス女子の取得
		albumSet = GameObject.Find(Constant.ALBUM_SET_NAME[(int) Constant.ALBUM_SETS.HIST]).GetComponent<AlbumHistorySet>();
		//親を設定して座標合わせ
		transform.SetParent(GameObject.Find("ui_popup_place").transform);
		// Reset after reparenting so the window sits at the parent's origin at scale 1.
		transform.localPosition = Vector2.zero;
		transform.localScale = Vector2.one;
	}

	void Start() {
		//女子絵画像取得・表示
		DownloadFileController.Instance.SetSprite(
			charaImage, 
			Constant.ALBUM_FILE_HISTORY_CHARA + albumSet.activeHistoryGirl.step.ToString("00"));
		//こっちは色で透明から不透明へ
		Hashtable hash = new Hashtable();
		// The picture file name ends with step as two digits, so step 3 gives 03. iTween then
		// calls FadeChara on each update with a value rising from 0 to 1 over 0.5 s.
		hash.Add("from", 0f);
		hash.Add("to", 1f);
		hash.Add("time", 0.5f);
		hash.Add("onupdate", "FadeChara");
		iTween.ValueTo(gameObject, hash);

		//ステータス情報から文字を作る
		txtName.text = albumSet.activeHistoryGirl.name;
		txtAge.text = albumSet.activeHistoryGirl.age.ToString();
		// "f1" keeps one decimal, so 158 becomes 158.0.
		txtHeight.text = albumSet.activeHistoryGirl.height.ToString("f1");
		txtWeight.text = albumSet.activeHistoryGirl.weight.ToString("f1");
		txtBust.text = albumSet.activeHistoryGirl.bust.ToString("f1");
		txtWaist.text = albumSet.activeHistoryGirl.waist.ToString("f1");
		txtHip.text = albumSet.activeHistoryGirl.hip.ToString("f1");
		txtStr.text = albumSet.activeHistoryGirl.strength.ToString();
		txtInt.text = albumSet.activeHistoryGirl.intelligence.ToString();
		txtDex.text = albumSet.activeHistoryGirl.dextality.ToString();
		txtApl.text = albumSet.activeHistoryGirl.appeal.ToString();
		txtMrl.text = albumSet.activeHistoryGirl.moral.ToString();
		txtFame.text = albumSet.activeHistoryGirl.renown.ToString();
	}

	/// <summary>
	/// Keeps a white tint so only the alpha changes.
	/// </summary>
	void FadeChara(float value) {
		charaImage.color = new Color(1f, 1f, 1f, value);
	}

	public void CloseStatusWindw() {
		Destroy(gameObject);
	}

}
