/*
 * Downloads an info text file, compares its first line with a version stored in PlayerPrefs, and
 * shows the patch object only when the two differ. If that download fails, the same coroutine
 * fetches an ad URL and then an ad description instead. A click stores the current version, which
 * hides the patch until the first line changes, and builds the board prefab from either the ad
 * data or the info lines.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// お知らせボード管理
/// </summary>
public class InfoBoardManager : MonoBehaviour
{
	/// <summary>
	/// お知らせボタンプレハブ
	/// </summary>
	public GameObject infoBoardPref;
	
	private string newInfoVersion;
	
	/// <summary>
	/// True only after the info file arrives with non-blank text; the board receives it so it can
	/// tell a successful fetch from a failed one.
	/// </summary>
	private bool newInfoFlg = false;
	private bool koukokuSuccessFlg = false;
	private float timeOut = 3.0f;
	private string NEWINFO_SAVEFILE = "newinfo";
	
	private string[] newInfoStringArray;

	private string koukoku_description_file;
	private string[] koukoku_description;
	private string koukoku_url_file;
	private string koukoku_url;

	public GameObject patch;

	/// <summary>
	/// 新しいお知らせがあるかチェック
	/// </summary>
	public void CheckNewInfo()
	{
		string newInfoFileUrl = string.Empty;
		newInfoFileUrl = Constant.NEW_INFO_FILE_ANDROID;
		koukoku_description_file = Constant.KOUKOKU_DESC_FILE_ANDROID;
		koukoku_url_file = Constant.KOUKOKU_URL_FILE_ANDROID;
		
		// The coroutine is started by name, so this string must match the method name exactly.
		StartCoroutine("GetInfoForNetwork", newInfoFileUrl);
	}
	
	/// <summary>
	/// 広告テキストを取得
	/// </summary>
	/// <returns>The info for network.</returns>
	private IEnumerator GetInfoForNetwork(string newInfoFileUrl)
	{
		WWW www = new WWW(newInfoFileUrl);
		yield return www;
		
		newInfoVersion = string.Empty;
		koukokuSuccessFlg = false;
		
		// エラーチェック
		newInfoFlg = true;
		if (!string.IsNullOrEmpty(www.error)) {
			NonActiveInfoButton();
			newInfoFlg = false;
		}
		
		if (newInfoFlg) {
			if (www.text == null || www.text.Trim() == string.Empty) {
				NonActiveInfoButton();
				newInfoFlg = false;
				yield break;
			}
			// データ取得成功
			newInfoFlg = true;
			
			newInfoStringArray = www.text.Split('\n');
			newInfoVersion = newInfoStringArray[0];
			
			// Example: if the stored string and the fetched first line are the same text, the
			// patch is hidden; any new first line shows it.
			if (newInfoStringArray[0] == PlayerPrefs.GetString(NEWINFO_SAVEFILE, string.Empty)) {
				NonActiveInfoButton();
			} else {
				ActiveInfoButton();
			}
		}

		// Only a network error reaches this branch, because blank text already ended the coroutine
		// above, so no ad is fetched in that case.
		if (!newInfoFlg) {
			www = new WWW(koukoku_url_file);
			yield return www;
			
			koukoku_url = string.Empty;

			// エラーチェック
			if (!string.IsNullOrEmpty(www.error)) {
				yield break;
			}
			if (www.text == null || www.text.Trim() == string.Empty) {
				yield break;
			}
			koukoku_url = www.text;

			if(koukoku_url != string.Empty){
				www = new WWW(koukoku_description_file);
				yield return www;
			
				// エラーチェック
				if (!string.IsNullOrEmpty(www.error)) {
					yield break;
				}
				if (www.text == null || www.text.Trim() == string.Empty) {
					yield break;
				}
				// データ取得成功
				koukoku_description = www.text.Split('\n');
				// Set only after both the URL and the description have downloaded; any earlier
				// exit leaves it false from the reset at the start.
				koukokuSuccessFlg = true;
			}
		}
	}
	
	/// <summary>
	/// ボタンを非アクティブ
	/// </summary>
	private void NonActiveInfoButton()
	{
		patch.SetActive(false);
	}
	
	/// <summary>
	/// ボタンをアクティブにする
	/// </summary>
	private void ActiveInfoButton()
	{
		patch.SetActive(true);
	}

	/// <summary>
	/// onClickされたら呼ばれる
	/// </summary>
	public void OnClickInfoButton()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		GameObject obj = Instantiate(infoBoardPref);
		
		NonActiveInfoButton();
		PlayerPrefs.SetString(NEWINFO_SAVEFILE, newInfoVersion);
		PlayerPrefs.Save();

		if (koukokuSuccessFlg) {
			obj.GetComponent<InfoBoard>().MakeKoukokuBoard (koukoku_url ,koukoku_description);
		} else {
			obj.GetComponent<InfoBoard>().MakeInfoBoard (newInfoFlg , newInfoStringArray);
		}
	}
}
