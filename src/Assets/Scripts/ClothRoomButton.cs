/*
 * Drives one pooled cell of the costume scroll list. ClothRoomScrollView calls UpdateItem each
 * time the cell is bound to a list index. The cell then shows either the owned costume's icon or a
 * lock sprite, plus its selector marker when the item matches ClothRoomWindow.selectNo. A tap
 * hides every active selector and disables every costume button in the scene, then hands the item
 * to ClothRoomWindow for selection and preview.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 着せ替え画面のボタンを管理するクラス
/// </summary>
public class ClothRoomButton : MonoBehaviour
{
    public Image icon; // アイテムアイコン 
    public Sprite panelImg; // 通常のパネル
    public Sprite lockImg; // ロック中の画像
    public GameObject selector; // 選択されたかどうか

    private int btnNo; // ボタンへの番号割当
    private int buyCrystalNum; // クリスタル購入に必要な数

    private GameData gameData;

    [HideInInspector]
    public KakinClothesItemData data;
    
    /// <summary>
    /// ボタンのアイテム情報を更新する
    /// </summary>
    /// <param name="count">ボタンへ割り当たる番号</param>
    /// <param name="itemData"></param>
    public void UpdateItem(int count, KakinClothesItemData itemData) {

        gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();

        btnNo = count;
        data = itemData;
        // Cells are reused for different items, so the selector is explicitly hidden as well as
        // shown. The matching cell also writes its data back as the window's selectData.
        if (GameObject.Find("ClothRoomWindow").GetComponent<ClothRoomWindow>().selectNo == itemData.itemNo)
        {
            GameObject.Find("ClothRoomWindow").GetComponent<ClothRoomWindow>().selectData = data;
            selector.SetActive(true);
        }
        else
        {
            selector.SetActive(false);
        }
        // 所持服である場合は正しくセットする
        if (itemData.itemNo == 0 || gameData.costumeList.Contains(itemData.itemNo)) {
            icon.enabled = true;
            gameObject.GetComponent<Button>().enabled = true;
            DownloadFileController.Instance.SetSprite(icon, itemData.paneName);
        }
        else{
            gameObject.GetComponent<Button>().enabled = false;
            icon.sprite = lockImg;
        }
        
    }

    /// <summary>
    /// ボタンをタップした際の処理
    /// </summary>
    public void tapClothBtn() {

        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

        GameObject[] selectors = GameObject.FindGameObjectsWithTag("CostumeSelector");
        foreach(GameObject obj in selectors)
        {
            obj.SetActive(false);
        }

        GameObject[] buttons = GameObject.FindGameObjectsWithTag("CostumeBtn");
        foreach (GameObject obj in buttons)
        {
            obj.GetComponent<Button>().enabled = false;
        }

        GameObject.Find("ClothRoomWindow").GetComponent<ClothRoomWindow>().SelectInfo(data.itemNo);
        selector.SetActive(true);

        GameObject.Find("ClothRoomWindow").GetComponent<ClothRoomWindow>().ChangeCostume(this.data);
    }
}
