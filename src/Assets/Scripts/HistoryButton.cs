/*
 * One entry in the history list. UpdateItem names the object after its record index, shows the
 * step image and the name, and lights the selector if the history panel's musumeNo matches. A tap
 * parses the index back out of the name and selects it on the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class HistoryButton : MonoBehaviour
{
	public Image itemImg;
	public Text nameTxt;
	public Image selector;
	/// <summary>
	/// データ初期化処理
	/// </summary>
	public void UpdateItem(int count, SaveData.GirlsData girlData)
	{
		// Four-digit padding, so index 7 becomes "historyList_0007", which TapHistoryButton parses
		// back.
		name = "historyList_" + count.ToString("0000");
		itemImg.sprite = Resources.Load<Sprite>(Constant.ALBUM_HISTORY_UNDER_LIST_FILE + girlData.step);
		nameTxt.text = girlData.name;
		if(GameObject.Find(Constant.ALBUM_SET_NAME[(int)Constant.ALBUM_SETS.HIST]).GetComponent<AlbumHistorySet>().musumeNo == count)
		{
			selector.enabled = true;
		}
		else
		{
			selector.enabled = false;
		}
	}

	/// <summary>
	/// ボタン選択処理
	/// </summary>
	public void TapHistoryButton()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
		int albumNo = 0;
		int.TryParse(name.Replace("historyList_", string.Empty), out albumNo);
		GameObject.Find(Constant.ALBUM_SET_NAME[(int)Constant.ALBUM_SETS.HIST]).GetComponent<AlbumHistorySet>().SelectDaughter(albumNo);
		selector.enabled = true;
	}
}
