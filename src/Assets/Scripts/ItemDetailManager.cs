/*
 * Fills an item detail view from one ItemData.Param record: it loads the icon, sets the name and
 * description, then turns on at most one bottom panel chosen by item_type and writes that type's
 * figures into it. An item_type outside the four enum values turns on no panel. Panels are only
 * activated here, never deactivated, and DestroyObj removes the whole GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 道具詳細管理クラス
/// </summary>
public class ItemDetailManager : MonoBehaviour {

    // ボトム
    public GameObject itemBottomNecklace;
    public GameObject itemBottomPresent;
    public GameObject itemBottomKakinUse;
    public GameObject itemBottomUse;
    public GameObject itemBottomSelling;

    // うｐアイコンとアイテム名
    public Image icon;
    public Text itemName;
    public Text description;

    // アイテム詳細（装備品）
    public Text SellingPrice;
    public Text strength;
    public Text intelligence;
    public Text dextality;
    public Text appeal;
    public Text moral;

    // アイテム詳細（プレゼント）
    public Text presentSellingPrice;

    // 課金ショップアイテム詳細
	public Text kakinEffectiveness;

    // アイテム詳細（消費アイテム）
    public Text useSellingPrice;
    public Text effectiveness;

    // コントローラー格納
    ItemController itemController;

    /// <summary>
    /// 道具詳細を作成
    /// </summary>
    /// <param name="itemData">アイテムデータ</param>
    public void CreateItemDetail(ItemData.Param itemData)
    {
        // The resource path is the icon directory constant joined with the item's icon name; if no
        // sprite is found there, the sprite is left null.
        icon.sprite = Resources.Load<Sprite>(Constant.ICON_ITEM_DIR + itemData.icon);
        itemName.text = itemData.item_name;
        description.text = itemData.description;

        // ボトム選択
        switch(itemData.item_type)
        {
            // アクセサリー
            case (int)ITEM_TYPE.NECKLACE:
                itemBottomNecklace.SetActive(true);
                strength.text = itemData.up_str.ToString();
                intelligence.text = itemData.up_int.ToString();
                dextality.text = itemData.up_dex.ToString();
                appeal.text = itemData.up_apl.ToString();
                moral.text = itemData.up_mrl.ToString();
                break;
                // 消費アイテム
            case (int)ITEM_TYPE.USE:
                // A selling price of zero selects the kakin panel, which shows description2
                // instead of a price.
                if(itemData.selling_price == 0)
                {
                    itemBottomKakinUse.SetActive(true);
                    kakinEffectiveness.text = itemData.description2;
                }
                else
                {
                    itemBottomUse.SetActive(true);
                    // The n0 format adds group separators and drops decimals, so 12345 becomes
                    // "12,345 G" under a culture that groups digits with commas.
                    useSellingPrice.text = itemData.selling_price.ToString("n0") +" G";
                }
                break;
            // プレゼント
            case (int)ITEM_TYPE.PRESENT:
                itemBottomPresent.SetActive(true);
                presentSellingPrice.text = itemData.selling_price.ToString("n0") +" G";
                break;
            // 売却品
            case (int)ITEM_TYPE.SELLING:
                itemBottomSelling.SetActive(true);
                SellingPrice.text = itemData.selling_price.ToString("n0") +" G";
                break;
        }
    }

    /// <summary>
    /// 自分自身を破壊
    /// </summary>
    public void DestroyObj()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// アイテムタイプ定数
    /// </summary>
    public enum ITEM_TYPE
    {
        /// <summary>
        /// The values run 0 to 3 in declaration order and are compared with item_type as ints, so
        /// reordering them changes which panel each stored number selects.
        /// </summary>
        NECKLACE = 0,
        USE,
        PRESENT,
        SELLING
    }
}
