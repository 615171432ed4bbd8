/*
 * Confirmation popup for using or equipping an item. SetSelectItme stores the item and writes the
 * prompt. The OK buttons forward the item by SendMessage to the main item window, and then the
 * popup removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemAlert : MonoBehaviour {
	public Text text;
	private SaveData.MyItemData selectItemData;

	void Start () {
			// SetParent keeps the world transform, so scale and position are reset to fit the
			// popup layer.
			transform.SetParent(GameObject.Find("ui_popup_place").transform);
			transform.localScale = new Vector2(1,1);
			transform.localPosition = new Vector2(0,0);

	}

	public void SetSelectItme(SaveData.MyItemData itemData){
			selectItemData = itemData;

			// Only necklace and usable items get a prompt; any other type leaves the text as it
			// was.
			switch (selectItemData.itemDetail.item_type) {
				case (int)ItemDetailManager.ITEM_TYPE.NECKLACE:
						text.text = "【"+selectItemData.itemDetail.item_name + "】" + "\r\nを装備します。" + "\r\n\r\nよろしいですか？";
						break;

				case (int)ItemDetailManager.ITEM_TYPE.USE:
						text.text = "【"+ selectItemData.itemDetail.item_name + "】" + "\r\nを使用します。" + "\r\n\r\nよろしいですか？";
						break;
			}
	}

		public void UseItemOK(){
				GameObject.Find(Constant.GO_MAIN_ITEM_WINDOW).SendMessage("UseItem",selectItemData);
				SoundManager.Instance.PlaySE ( SoundManager.ENUM_SE.SELECT);
				// The window is destroyed after Constant.SOUND_WAIT seconds rather than at once.
				Invoke("DestroyWindow",Constant.SOUND_WAIT);
		}

		public void EquipItemOK(){
				GameObject.Find(Constant.GO_MAIN_ITEM_WINDOW).SendMessage("EquipItem",selectItemData);
				SoundManager.Instance.PlaySE ( SoundManager.ENUM_SE.SELECT);
				Invoke("DestroyWindow",Constant.SOUND_WAIT);
		}

		public void SelectNO(){
				SoundManager.Instance.PlaySE ( SoundManager.ENUM_SE.SELECT);
				Invoke("DestroyWindow",Constant.SOUND_WAIT);
		}
		void DestroyWindow (){
				Destroy(this.gameObject);

		}
}
