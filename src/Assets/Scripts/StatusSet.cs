/*
 * Shows the active character's status panel. Awake caches GameData, ItemController and
 * gameData.activeGirl and deactivates the ActiveChara tap handler. Start parents the panel under
 * the main window, fills every text and slider through SetStatus, shrinks and shifts the
 * character, and slides the two panel parts in. SelectClose runs the slide-out in reverse, and the
 * last tween's callback, CloseStatus, restores the character, shows the main UI, reactivates the
 * tap handler and destroys the panel. The costume and reform buttons open their own prefabs
 * without closing this panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StatusSet : MonoBehaviour {

    /// <summary>
    /// Picks the target in MoveChara: TO_STATUS shrinks and shifts the character beside the panel,
    /// while FROM_STATUS returns it to normal scale at the origin.
    /// </summary>
    enum MOVE_CHARA_TYPE
    {
        TO_STATUS,
        FROM_STATUS
    }

    GameData gameData;
    ItemController itemController;

    /// <summary>
    /// SetStatus, called only from Start, reads every displayed value from this object, so the
    /// texts are filled once when the panel opens.
    /// </summary>
    SaveData.GirlsData girl;

    /// <summary>
    /// SetSlider uses index 0 for positive values and index 1 for zero or negative ones. The
    /// fatigue bar then overrides this with a threshold check.
    /// </summary>
    public Sprite[] sliderBarImgs; // ステータスバーのイメージ配列（0:緑、1:赤）

    public Text girlName; // キャラ名
    public Text age; // 年齢
    public Text height; // 身長
    public Text weight; // 体重
    public Text bust; // バスト
    public Text waist; // ウェスト
    public Text hip; // ヒップ
    public Text itemCount; // 所持アイテム数
    public Text itemMaxCarry; // カバンの最大所持数
    public Text renown; // 名声値
    public Slider renownSlider; // 名声値スライダー
    public Text favorite; // 好感度
    public Slider favoriteSlider; // 好感度値スライダー
    public Text strTxt; // STR値
    public Slider strSlider; // STR値スライダー
    public Text intTxt; // INT値
    public Slider intSlider; // INT値スライダー
    public Text dexTxt; // DEX値
    public Slider dexSlider; // DEX値スライダー
    public Text aplTxt; // APL値
    public Slider aplSlider; // APL値スライダー
    public Text mrlTxt; // MRL値
    public Slider mrlSlider; // MRL値スライダー
    public Text fatigue; // 疲労
    public Slider fatigueSlider; // 疲労スライダー
    public Text attack; // 攻撃力

    public Image necklessImg; // アクセサリーアイコン
    public Text necklessName; // アクセサリー名

    public GameObject middleSet;
    public GameObject bottomSet;

    public GameObject clothSet;
    public GameObject reformSet;

    void Awake () {

        gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
        itemController = GameObject.FindGameObjectWithTag("GameData").GetComponent<ItemController>();

        girl = gameData.activeGirl;

        // Paired with SetCharaActive in CloseStatus.
        GameObject.FindGameObjectWithTag("ActiveChara").GetComponent<CharactorTap>().SetCharaNonActive();
    }
	
	void Start () {
        // Passing false keeps the prefab's local position and scale under the main parent window.
        this.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_WINDOW).transform, false);
        
        SetStatus();

        MoveChara(MOVE_CHARA_TYPE.TO_STATUS);

        // Started by name, so the string must match the coroutine method's name exactly.
        StartCoroutine("ShowStatusSet");
    }

    private void MoveChara(MOVE_CHARA_TYPE type)
    {
        GameObject charaObj = GameObject.Find("chara");

        Hashtable subHash = new Hashtable();
        subHash.Add("time", 0.2f);
        subHash.Add("easetype", iTween.EaseType.linear);
        subHash.Add("islocal", true);
        // For TO_STATUS the character tweens to local scale 0.8 and position (127, 130); for
        // FROM_STATUS it tweens to scale 1 and position (0, 0). Both take 0.2 seconds with linear
        // easing.
        if (type == MOVE_CHARA_TYPE.TO_STATUS)
        {
            subHash.Add("x", 0.8f);
            subHash.Add("y", 0.8f);
        }
        else
        {
            subHash.Add("x", 1f);
            subHash.Add("y", 1f);
        }
        iTween.ScaleTo(charaObj, subHash);

        Hashtable subHash2 = new Hashtable();
        subHash2.Add("time", 0.2f);
        subHash2.Add("easetype", iTween.EaseType.linear);
        subHash2.Add("islocal", true);
        if(type == MOVE_CHARA_TYPE.TO_STATUS)
        {
            subHash2.Add("x", 127f);
            subHash2.Add("y", 130f);
        }
        else
        {
            subHash2.Add("x", 0f);
            subHash2.Add("y", 0f);
        }
        iTween.MoveTo(charaObj, subHash2);
    }

    /// <summary>
    /// パラメータ画面を表示させる
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowStatusSet()
    {
        // 右上の名称が表示される部分を移動させる
        Hashtable middleHash = new Hashtable();
        middleHash.Add("x", 0f);
        middleHash.Add("time", 0.1f);
        middleHash.Add("islocal", true);
        middleHash.Add("easetype", iTween.EaseType.linear);
        iTween.MoveTo(middleSet, middleHash);

        // The bottom part starts after the middle part's 0.1-second slide, so the two parts arrive
        // one after the other.
        yield return new WaitForSeconds(0.1f);

        // 右下のパラメータが表示される部分を移動させる
        Hashtable bottomHash = new Hashtable();
        bottomHash.Add("y", 0f);
        bottomHash.Add("time", 0.1f);
        bottomHash.Add("islocal", true);
        bottomHash.Add("easetype", iTween.EaseType.linear);
        iTween.MoveTo(bottomSet, bottomHash);
    }

    /// <summary>
    /// パラメータ画面を非表示にする
    /// </summary>
    public void SelectClose()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
        StartCoroutine("HideStatusSet");
    }

    /// <summary>
    /// パラメータ画面を非表示にするコルーチン
    /// </summary>
    /// <returns></returns>
    IEnumerator HideStatusSet()
    {
        // 右下のパラメータが表示される部分を移動させる
        Hashtable bottomHash = new Hashtable();
        // Reverse of ShowStatusSet: the bottom part leaves first, to local y -209, and after the
        // same 0.1-second wait the middle part follows to x -255.
        bottomHash.Add("y", -209f);
        bottomHash.Add("time", 0.1f);
        bottomHash.Add("islocal", true);
        bottomHash.Add("easetype", iTween.EaseType.linear);
        iTween.MoveTo(bottomSet, bottomHash);

        yield return new WaitForSeconds(0.1f);

        // 右上の名称が表示される部分を移動させる
        Hashtable middleHash = new Hashtable();
        middleHash.Add("x", -255f);
        middleHash.Add("time", 0.1f);
        middleHash.Add("islocal", true);
        middleHash.Add("easetype", iTween.EaseType.linear);
        // iTween calls CloseStatus by name on this object when the middle part's slide ends, so
        // teardown begins only after both parts have moved out.
        middleHash.Add("oncompletetarget", gameObject);
        middleHash.Add("oncomplete", "CloseStatus");
        iTween.MoveTo(middleSet, middleHash);
    }

    /// <summary>
    /// Private but reached through the iTween callback. It restores the character's scale and
    /// position, shows the main UI, re-enables character taps and then destroys the panel.
    /// </summary>
    private void CloseStatus()
    {
        MoveChara(MOVE_CHARA_TYPE.FROM_STATUS);
        GameObject.FindGameObjectWithTag("UI").GetComponent<UIManager>().ShowMain();
        GameObject.FindGameObjectWithTag("ActiveChara").GetComponent<CharactorTap>().SetCharaActive();
        Destroy(gameObject);
    }

    /// <summary>
    /// パラメータをセットする
    /// </summary>
    private void SetStatus()
    {
        girlName.text = girl.name; // キャラ名
        age.text = girl.age.ToString(); // 年齢
        // Height and weight are cut, not rounded, to one decimal by MathFloorDai1i. Bust, waist
        // and hip use "n0", a whole number with group separators.
        height.text = MathFloorDai1i(girl.height); // 身長
        weight.text =  MathFloorDai1i(girl.weight); // 体重
        bust.text = girl.bust.ToString("n0"); // B
        waist.text = girl.waist.ToString("n0");
        hip.text = girl.hip.ToString("n0");
        // The count turns red when the bag holds more than maxCarry, e.g. 32 items with maxCarry
        // 30; exactly 30 stays white.
        itemCount.text = itemController.GetItemCountInBag().ToString();
        itemMaxCarry.text = gameData.maxCarry.ToString();
        if (itemController.GetItemCountInBag() > gameData.maxCarry)
        {
            itemCount.color = new Color(1f, 0f, 0f, 1f);
        }
        else
        {
            itemCount.color = new Color(1f, 1f, 1f, 1f);
        }
        renown.text = girl.renown.ToString("n0"); // 名声値
        // Renown, favourability and fatigue pass true, so their bars use MAX_STATUS_BAR_1000. The
        // five stats pass false and use MAX_STATUS_BAR.
        SetSlider(renownSlider, girl.renown, true);
        favorite.text = girl.hart.ToString("n0");
        SetSlider(favoriteSlider, girl.hart, true);
        // With an item bonus the text shows base and bonus separately, e.g. strength 40 with
        // itemStr 5 gives "40+5", while the slider uses only the base 40. INT, DEX, APL and MRL
        // follow the same pattern.
        if (girl.itemStr > 0)
        {
            strTxt.text = girl.strength + "+" + girl.itemStr; // STR値
        }
        else
        {
            // ToString with an empty format uses the general format, giving the same digits as a
            // plain ToString.
            strTxt.text = girl.strength.ToString(string.Empty);
        }
        SetSlider(strSlider, girl.strength, false);
        if (girl.itemInt > 0)
        {
            intTxt.text = girl.intelligence + "+" + girl.itemInt; // INT値
        }
        else
        {
            intTxt.text = girl.intelligence.ToString(string.Empty);
        }
        SetSlider(intSlider, girl.intelligence, false);
        if (girl.itemDex > 0)
        {
            dexTxt.text = girl.dextality + "+" + girl.itemDex; // DEX値
        }
        else
        {
            dexTxt.text = girl.dextality.ToString(string.Empty);
        }
        SetSlider(dexSlider, girl.dextality, false);
        if (girl.itemApeal > 0)
        {
            aplTxt.text = girl.appeal + "+" + girl.itemApeal; // APL値
        }
        else
        {
            aplTxt.text = girl.appeal.ToString(string.Empty);
        }
        SetSlider(aplSlider, girl.appeal, false);
        if (girl.itemMoral > 0)
        {
            mrlTxt.text = girl.moral + "+" + girl.itemMoral; // MRL値
        }
        else
        {
            mrlTxt.text = girl.moral.ToString(string.Empty);
        }
        SetSlider(mrlSlider, girl.moral, false);
        fatigue.text = girl.fatigue.ToString("n0"); // 疲労
        SetSlider(fatigueSlider, girl.fatigue, true);
        // This runs after SetSlider, so the threshold result replaces the sign-based sprite. At or
        // above DANGER_FATIGUE the bar uses sprite 1; below it, sprite 0.
        if(girl.fatigue >= Constant.DANGER_FATIGUE)
        {
            fatigueSlider.transform.Find("Fill Area/Fill").GetComponent<Image>().sprite = sliderBarImgs[1];
        }
        else
        {
            fatigueSlider.transform.Find("Fill Area/Fill").GetComponent<Image>().sprite = sliderBarImgs[0];
        }

        int attackNum = gameData.GetGirlAttackDamage(false);
        attack.text = attackNum.ToString("n0"); // 攻撃力
        // An equipItemNo of 0 hides the accessory icon. equipItemName is written in both cases.
        if(girl.equipItemNo != 0)
        {
            necklessImg.enabled = true;
            necklessImg.sprite = itemController.GetItemSprite(girl.equipItemNo);
        }
        else
        {
            necklessImg.enabled = false;
        }
        necklessName.text = girl.equipItemName;
    }

    /// <summary>
    /// ステータスのスライダーをセットする
    /// </summary>
    /// <param name="slider">ステータススライダー</param>
    /// <param name="num">ステータス値</param>
    /// <param name="max1000flg">最大値をMAX_STATUS_BAR_1000にするかどうか</param>
    private void SetSlider(Slider slider, int num, bool max1000flg = false)
    {
        // プラス値の場合はプラスの色
        slider.value = Mathf.Abs(num);
        // The bar always shows the magnitude, and the sign only picks its range and sprite. For
        // example, 25 gives value 25 with the positive maximum and sprite 0, while -25 gives value
        // 25 with maxValue MIN_STATUS_BAR and sprite 1. Zero falls into the negative branch.
        if (num > 0)
        {
            if (max1000flg)
                slider.maxValue = Constant.MAX_STATUS_BAR_1000;
            else
                slider.maxValue = Constant.MAX_STATUS_BAR;
            slider.gameObject.transform.FindChild("Fill Area/Fill").GetComponent<Image>().sprite = sliderBarImgs[0];
        }
        // マイナス値の場合はマイナスの色
        else
        {
            slider.maxValue = Constant.MIN_STATUS_BAR;
            slider.gameObject.transform.FindChild("Fill Area/Fill").GetComponent<Image>().sprite = sliderBarImgs[1];
        }
    }

    /// <summary>
    /// Cuts toward negative infinity at one decimal. For example, 158.37 becomes 1583.7, floors to
    /// 1583 and returns "158.3"; -12.34 becomes -123.4, floors to -124 and returns "-12.4". The
    /// "n1" format also inserts group separators in large values.
    /// </summary>
    private string MathFloorDai1i(float num)
    {
        num *= 10;
        num = Mathf.Floor(num);
        num /= 10;

        return num.ToString("n1");
    }

    /// <summary>
    /// 着せ替えボタン
    /// </summary>
    public void CreateCustumRoom()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

        // The costume room is added under the main parent window while this panel stays in place.
        GameObject clothSetObj = Instantiate(clothSet) as GameObject;
        clothSetObj.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_WINDOW).transform, false);
    }

    /// <summary>
    /// 体型・ボディ変更窓
    /// </summary>
    public void CreateReform()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

        // The reform window is added the same way, under the main parent window, without closing
        // this panel.
        GameObject reformSetObj = Instantiate(reformSet) as GameObject;
        reformSetObj.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_WINDOW).transform, false);
    }
}
