/*
 * One cell of the crystal clothes list. UpdateItem fills the icon, price and sale badge from an
 * item, and lights the selector when this cell's number matches the window's selected number.
 * TapClothesButton clears every ShopSelector-tagged object, tells the window to show info for this
 * number and select it, then lights its own selector.
 */
using UnityEngine;
using UnityEngine.UI;

public class KakinClothesButton : MonoBehaviour {

    public Image icon;
    public Text crystalNum;
    public GameObject sale;
    public GameObject selector;
    private int btnNo;
    private int buyCrystalNum;

    public void UpdateItem(int count, KakinClothesItemData itemData){
        // btnNo is one-based: count 0 gives btnNo 1. This is in step with the +1 list offset in
        // KakinClothesScrollView.
        btnNo = count + 1;
        DownloadFileController.Instance.SetSprite(icon, itemData.iconName);
        crystalNum.text = itemData.buyCrystalNum.ToString();
        if(GameObject.Find("KakinClothesWindow").GetComponent<KakinClothesWindow>().selectBtnNo == btnNo){
            selector.SetActive(true);
        }else{
            selector.SetActive(false);
        }
        if (itemData.saleFlg == 1) {
            sale.SetActive(true);
        }
        else{
            sale.SetActive(false);
        }
    }

    public void TapClothesButton(){
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
        GameObject[] kakinItemButtons = GameObject.FindGameObjectsWithTag("ShopSelector");
        // Deactivates all selectors before enabling this one, so only one highlight shows. This
        // relies on each selector carrying the ShopSelector tag.
        foreach(GameObject btn in kakinItemButtons){
            btn.SetActive(false);
        }
        GameObject.Find("KakinClothesWindow").GetComponent<KakinClothesWindow>().SelectInfo(btnNo);
        selector.SetActive(true);
        GameObject.Find("KakinClothesWindow").GetComponent<KakinClothesWindow>().SelectButton(btnNo);
    }

}
