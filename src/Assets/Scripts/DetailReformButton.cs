/*
 * One reform entry in the daughter detail window's list. UpdateItem binds a reform item and turns
 * on its selector when its index equals the window's selected reform number. It then shows the
 * item's icon with an enabled button, or a lock sprite with a disabled one. A tap sends the item
 * to ChangeReform and hides every active ReformSelector-tagged object before showing this entry's
 * selector.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetailReformButton : MonoBehaviour
{
	public Image bgImage;
	public Sprite lockImg;

	public GameObject selector;
	
	private int btnNo;
	private int buyCrystalNum;

	private GameData gameData;
	private KakinReformItemData data;

	/// <summary>
	/// データ初期化処理
	/// </summary>
	public void UpdateItem(int count, KakinReformItemData itemData)
	{
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		btnNo = count;
		data = itemData;

		//ボタンフォーカス
		if (GameObject.Find(Constant.GO_ALBUM_DAUGHTER_DETAIL_WINDOW).GetComponent<AlbumDetail>().GetSelectReformNo() == btnNo)
		{
			selector.SetActive(true);
		}
		else
		{
			selector.SetActive(false);
		}

		// Item 0 is always usable; any other item must appear in gameData.reformList.
		if (itemData.itemNo == 0 || gameData.reformList.Contains(itemData.itemNo))
		{
			data = itemData;
			gameObject.GetComponent<Button>().enabled = true;
			//スプライトを設定する
			DownloadFileController.Instance.SetSprite(bgImage, itemData.iconName);
		}
		else
		{
			gameObject.GetComponent<Button>().enabled = false;
			bgImage.sprite = lockImg;
		}
	}

	/// <summary>
	/// ボタン選択処理
	/// </summary>
	public void tapReformBtn()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
		GameObject.Find(Constant.GO_ALBUM_DAUGHTER_DETAIL_WINDOW).GetComponent<AlbumDetail>().ChangeReform(data);

		GameObject[] obj = GameObject.FindGameObjectsWithTag("ReformSelector");
		foreach (GameObject n in obj)
		{
			n.SetActive(false);
		}

		selector.SetActive(true);
	}

}
