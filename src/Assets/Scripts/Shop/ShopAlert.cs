/*
 * Confirms buying or selling a shop item. On Start it moves itself under the main popup parent at
 * unit scale and local origin. SetBuyItemMsg or SetSellItemMsg stores the item and writes the
 * question with its buying or selling price. A yes button sends BuyItem or SellItem with that item
 * to the shop window. Every answer plays the select sound and destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopAlert : MonoBehaviour {
	public Text text;
	/// <summary>
	/// Set only by SetBuyItemMsg or SetSellItemMsg; a yes answer before either sends null.
	/// </summary>
	private SaveData.MyItemData selectItemData;

	// Use this for initialization
	void Start () {
		this.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform);
		this.transform.localScale = Vector2.one;
		this.transform.localPosition = Vector2.zero;
	}

	public void SetBuyItemMsg(SaveData.MyItemData itemData){
		selectItemData = itemData;
		text.text = "【" + itemData.itemDetail.item_name + "】を\r\n" + itemData.itemDetail.buying_price + " Goldで\r\n購入します。" + "\r\n\r\nよろしいですか？";
	}

	public void SetSellItemMsg(SaveData.MyItemData itemData){
		selectItemData = itemData;
		text.text = "【" + itemData.itemDetail.item_name + "】を\r\n" + itemData.itemDetail.selling_price + " Goldで\r\n売却します。" + "\r\n\r\nよろしいですか？";
	}

	// 購入のはいボタンを押したときの処理
	public void BuyItemOK(){
		GameObject.Find(Constant.GO_MAIN_SHOP_WINDOW).SendMessage("BuyItem", selectItemData);
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		DestroyWindow();
	}

	// 売却のはいボタンを押したときの処理
	public void SellItemOK(){
		GameObject.Find(Constant.GO_MAIN_SHOP_WINDOW).SendMessage("SellItem", selectItemData);
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		DestroyWindow();
	}

	// いいえボタンを押したときの処理
	public void SelectNO(){
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		DestroyWindow();
	}

	private void DestroyWindow(){
		Destroy(this.gameObject);
	}
}
