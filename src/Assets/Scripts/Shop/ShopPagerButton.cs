/*
 * Pager buttons for the sell list. Start caches the ShopManager on ShopWindow and the ShopSellSet
 * on SellSet by object name, and NextPage and PreviousPage each only play the select sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPagerButton : MonoBehaviour
{
    ShopSellSet shopSellSet;
    ShopManager shopManager;

    void Start()
    {
        shopManager = GameObject.Find("ShopWindow").GetComponent<ShopManager>();
        shopSellSet = GameObject.Find("SellSet").GetComponent<ShopSellSet>();
    }

    public void NextPage()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);


    }
    public void PreviousPage()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);


    }
}
