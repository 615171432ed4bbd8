/*
 * Confirmation popup for a birthday present, set up for either an item or an amount of gold. On OK
 * it sends the item or the gold to the "BirthEvent" object. Both OK and No disable the submit
 * button, play the select sound and close the window after Constant.SOUND_WAIT seconds.
 */
using UnityEngine;
using UnityEngine.UI;

// アラート
public class PresentAlert : MonoBehaviour 
{
    public Text text;

    SaveData.MyItemData selectItemData;
    int selectGold;

    /// <summary>
    /// Records which setter ran last, so SelectItemOK knows whether to send the item or the gold.
    /// </summary>
    bool itemFlg;

    // Use this for initialization
    void Start () 
    {
        this.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform);
        this.transform.localScale = Vector2.one;
        this.transform.localPosition = Vector2.zero;
    }

    public void SetPresentItemMsg(SaveData.MyItemData itemData)
    {
        itemFlg = true;
        this.selectItemData = itemData;
        // Item code 1000 gets the no-present wording instead of the item name.
        if (this.selectItemData.itemDetail.item_cd == 1000)
        {
            this.transform.Find("Text").GetComponent<Text>().text = "何もプレゼントしなくて\r\nよろしいですか？";
        }
        else
        {
            this.transform.Find("Text").GetComponent<Text>().text = "【" + itemData.itemDetail.item_name + "】\r\n" + "をプレゼントします。\r\n\r\nよろしいですか？";
        }
    }

    public void SetPresentGoldMsg(int gold)
    {
        itemFlg = false;
        this.selectGold = gold;
        // A gold amount of 0 likewise gets the no-present wording.
        if (selectGold != 0)
        {
            this.transform.Find("Text").GetComponent<Text>().text = "【" + gold.ToString() + "G】\r\n" + "をプレゼントします。\r\nよろしいですか？";
        }
        else
        {
            this.transform.Find("Text").GetComponent<Text>().text = "何もプレゼントしなくてよろしいですか？";
        }
    }

    public void SelectItemOK()
    {
        if(itemFlg)
        {
            GameObject.Find("BirthEvent").SendMessage("RemovePresentItem",selectItemData);
            // Disabling the button stops a second tap from sending the present again before the
            // window closes.
            this.transform.Find("btnSubmit").GetComponent<Button>().enabled = false;
            SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
            Invoke("DestroyWindow", Constant.SOUND_WAIT);
        }
        else
        {
            GameObject.Find("BirthEvent").SendMessage("ExpendGold", selectGold);
            this.transform.Find("btnSubmit").GetComponent<Button>().enabled = false;
            SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
            Invoke("DestroyWindow", Constant.SOUND_WAIT);
        }
    }

    public void SelectNO()
    {   
        this.transform.Find("btnSubmit").GetComponent<Button>().enabled = false;
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
        Invoke("DestroyWindow", Constant.SOUND_WAIT);
    }

    void DestroyWindow()
    {
        Destroy(this.gameObject);
    }
}//@cls end
