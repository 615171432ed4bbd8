/*
 * One costume entry in the daughter detail window's list. UpdateItem binds an item and turns on
 * its highlight if its index matches the window's selected costume. It then shows either the
 * item's downloaded image with a live button or a lock sprite. A tap passes the bound item to the
 * window's ChangeCostume and moves the highlight here by hiding every active
 * CostumeSelector-tagged object.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// ボタン生成用
/// </summary>
public class DetailClothButton : MonoBehaviour
{
	public Image bgImage;
	public Sprite lockImg;

	public GameObject selector;

	private int btnNo;
	private int buyCrystalNum;

	private GameData gameData;
	private KakinClothesItemData data;

	/// <summary>
	/// データ初期化処理
	/// </summary>
	public void UpdateItem(int count, KakinClothesItemData itemData)
	{
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		btnNo = count;
		data = itemData;

		//ボタンフォーカス
		if (GameObject.Find(Constant.GO_ALBUM_DAUGHTER_DETAIL_WINDOW).GetComponent<AlbumDetail>().GetSelectCostumeNo() == btnNo)
		{
			selector.SetActive(true);
		}
		else
		{
			selector.SetActive(false);
		}

		// Item number 0 is always available; any other item must be in gameData.costumeList.
		if (itemData.itemNo == 0 || gameData.costumeList.Contains(itemData.itemNo))
		{
			data = itemData;
			GetComponent<Button>().enabled = true;

			//スプライトを設定する
			DownloadFileController.Instance.SetSprite(bgImage, itemData.paneName);
		}
		else
		{
			GetComponent<Button>().enabled = false;
			bgImage.sprite = lockImg;
		}
	}

	/// <summary>
	/// ボタン選択処理
	/// </summary>
	public void tapClothBtn()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
		GameObject.Find(Constant.GO_ALBUM_DAUGHTER_DETAIL_WINDOW).GetComponent<AlbumDetail>().ChangeCostume(data);

		GameObject[] obj = GameObject.FindGameObjectsWithTag("CostumeSelector");
		foreach (GameObject n in obj)
		{
			n.SetActive(false);
		}

		selector.SetActive(true);
	}

}
