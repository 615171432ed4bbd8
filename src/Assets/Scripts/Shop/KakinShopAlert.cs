/*
 * A shared shop popup that attaches itself to "ui_popup_place" in Start. As a purchase
 * confirmation, SetBuyItemMsg stores the item and BuyKakinItemOK sends it to the kakin shop
 * window. As a shortage popup, SelectYes opens the shop through UIManager.Click_Menu8. Every
 * button closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class KakinShopAlert : MonoBehaviour {
	public Text text;
    private SaveData.MyItemData selectItemData;

	// Use this for initialization
	void Start () {
		this.transform.SetParent(GameObject.Find("ui_popup_place").transform);
		this.transform.localScale = Vector2.one;
		this.transform.localPosition = Vector2.zero;
	}
	
	public void SetBuyItemMsg(SaveData.MyItemData itemData){
		selectItemData = itemData;
		transform.Find("Text").GetComponent<Text>().text = "【" + itemData.itemDetail.item_name + "】を\r\nクリスタルの原石と" + "\r\n交換します。" + "\r\n\r\nよろしいですか？";
	}


	// はいボタンを押したときの処理
	public void BuyKakinItemOK(){
		// selectItemData is only set by SetBuyItemMsg, so that call must come first for the
		// message to carry an item.
		GameObject.Find(Constant.GO_MAIN_KAKINSHOP_WINDOW).SendMessage("BuyKakinItem", selectItemData);
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		DestroyWindow();
	}

	// いいえボタンを押したときの処理
	public void SelectNO(){
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		DestroyWindow();
	}

	//はいの場合、ショップに移行する
	public void SelectYes(){
		// Opens the crystal shop through the menu handler, then closes this popup at once, without
		// the sound delay used elsewhere.
		GameObject.Find ("Set_UI").GetComponent<UIManager> ().Click_Menu8 ();
		DestroyWindow ();
	}

	private void DestroyWindow(){
		Destroy(this.gameObject);
	}
}
