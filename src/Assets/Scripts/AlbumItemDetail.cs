/*
 * Item popup that, on Awake, renames itself, moves under ui_popup_place with unit scale and zero
 * position, and caches ItemController. SetItem then fills the sprite, name and description from
 * one item row, and CloseItemDetail plays a sound and destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlbumItemDetail : MonoBehaviour {

	private ItemController itemController;

	public Image itemImg;
	public Text itemTxt;
	public Text nameTxt;

	void Awake () {
		name = Constant.GO_ALBUM_ITEM_DETAIL_WINDOW;
		transform.SetParent(GameObject.Find("ui_popup_place").transform);
		transform.localScale = Vector2.one;
		transform.localPosition = Vector2.zero;
		itemController = GameObject.Find("GameData").GetComponent<ItemController>();
	}

	public void SetItem(ItemData.Param itemDetail) {
		itemImg.sprite = itemController.GetItemSpriteFromCD(itemDetail.item_cd);
		nameTxt.text = itemDetail.item_name;
		itemTxt.text = itemDetail.description;
	}

	public void CloseItemDetail () {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		Destroy(gameObject);
	}
}
