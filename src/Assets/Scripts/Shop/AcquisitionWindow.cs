/*
 * Shows, one gacha clothing type (page) at a time, which of its items the player owns. Awake
 * caches KakinItemController and GameData, Start draws page 1 and takes the page count from
 * gachaClothesNum, and PrevCloth and NextCloth step the page with wraparound and redraw it through
 * CreateAcquisitionList. Each item's slot in acquisitionImgSet is chosen by its girlStep.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AcquisitionWindow : MonoBehaviour
{
    public Text clothName;
    public Image[] acquisitionImgSet;
    public Sprite[] acquisitionIcon;

    KakinItemController kakinItemController;
    GameData gameData;

    int clothNum;
    int MaxclothPage;
    bool acquisitionFlg;

    ArrayList acquisitionList;

    #region UNITY_GENERATED_METHODS

    void Awake()
    {
        name = "AcquisitionWindow";
        kakinItemController = GameObject.FindGameObjectWithTag("GameManager").GetComponent<KakinItemController>();
        gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
    }
    void Start()
    {
        CreateAcquisitionList(1);

        MaxclothPage = kakinItemController.gachaClothesNum;

    }

    #endregion UNITY_GENERATED_METHODS

    #region 所持判定

    /// <summary>
    /// Redraws page num: owned items of this type get acquisitionIcon[0] and the rest get
    /// acquisitionIcon[1]. When several items of the type are owned, the name of the last one in
    /// list order stays shown; with none owned, the name falls back to question marks.
    /// </summary>
    void CreateAcquisitionList(int num)
    {
        clothNum = num;

        acquisitionFlg = false;

        for (int i = 0; i < kakinItemController.gachaClothesDataList.Count; i++)
        {
            KakinClothesItemData kakinClothesParam = (KakinClothesItemData)kakinItemController.gachaClothesDataList[i];
            if (kakinClothesParam.gachaClothType == clothNum)
            {
                if (gameData.costumeList.Contains(kakinClothesParam.itemNo))
                {
                    acquisitionFlg = true;
                    clothName.text = kakinClothesParam.itemName;
                    acquisitionImgSet[kakinClothesParam.girlStep].sprite = acquisitionIcon[0];
                }
                else
                {
                    acquisitionImgSet[kakinClothesParam.girlStep].sprite = acquisitionIcon[1];
                }
            }
        }
        if (!acquisitionFlg)
        {
            clothName.text = "？？？";
        }
    }

    /// Touch Event
    public void PrevCloth()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

        clothNum--;
        if (clothNum == 0)
        {
            // Wraps from page 1 back to the last page; with 5 pages, 1 goes to 0 and then to 5.
            clothNum = MaxclothPage;
        }
        CreateAcquisitionList(clothNum);
    }

    /// Touch Event
    public void NextCloth()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

        clothNum++;
        // Stepping past the last page wraps to 1; with 5 pages, 5 becomes 6 and then 1.
        if (clothNum == MaxclothPage + 1)
        {
            clothNum = 1;
        }
        CreateAcquisitionList(clothNum);
    }

    /// Touch Event
    public void Close()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

        Destroy(gameObject);
    }

    #endregion 所持判定
}
