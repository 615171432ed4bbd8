/*
 * Gates the full-screen ad calls behind the ad-removal flag. Each public method returns early
 * while GameData's koukokuFlg is set, and otherwise forwards to the NendInterstitialManager on the
 * same object.
 */
using UnityEngine;

/// <summary>
/// 広告管理（AdManagerに付与）：広告削除アイテム購入後は出さない
/// </summary>
public class AdController : MonoBehaviour {

	// 全画面広告の読み込み
	public void InitAd()
	{
		if (IsKoukokuRemoved()) return;
		GetComponent<NendInterstitialManager>().InitInterstitial();
	}

	// スケジュール終了時の全画面広告
	public void ShowScheduleInterstitial()
	{
		if (IsKoukokuRemoved()) return;
		GetComponent<NendInterstitialManager>().ShowInterstitial();
	}

	private bool IsKoukokuRemoved()
	{
		// The tagged object is looked up again on every call.
		return GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>().koukokuFlg;
	}
}
