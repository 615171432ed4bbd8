/*
 * Runs one clothes gacha draw from start to finish. GachaProc picks a random entry from the
 * controller's gacha list, fills the icon and result text, and records whether the player already
 * owns the item. GachaAnim and the AnimTest coroutine then play a timed chain of Animator triggers
 * and iTween tweens that ends by showing the end button. NextStep, wired to that button, either
 * plays DuplicationProc, which turns a duplicate into one clothes ticket, or offers to dress the
 * current girl. Both paths finish in CloseGacha, which resets every tweened object, records a new
 * item and saves. The small methods at the bottom are iTween onupdate callbacks looked up by name,
 * so renaming them breaks those tweens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GachaManager : MonoBehaviour {

    private GameObject game;
    GameData gameData;
    KakinItemController kakinItemController;
    /// <summary>
    /// Item chosen by the latest GachaProc. NextStep and CloseGacha read it again, so it must stay
    /// set until CloseGacha has run.
    /// </summary>
    KakinClothesItemData itemData;
    DownloadFileController downloadFileController;

    public GameObject lightEffect;
    public Image lightEffectImg;
    public GameObject textMaskObj;
    public GameObject dupliMaskObj;
    public Text getText;
    public GameObject starParticle;
    public GameObject handle;
    public GameObject needle;
    public GameObject yamA;
    public GameObject yamB;

    public GameObject filter;
    public Image filterImg;
    public GameObject wear;
    public Image wearImg;
    public GameObject wearParent;
    public GameObject icon;
    public Image iconImg;
    public Image flash;
    public Text ticketNum;
    public GameObject endBtn;
    public Sprite ticket;
    /// <summary>
    /// True when the drawn item was already in gameData.costumeList. It is set only in GachaProc
    /// and cleared at the end of CloseGacha, and it decides both NextStep's branch and whether
    /// CloseGacha adds the item.
    /// </summary>
    bool duplicationFlg;


    /// <summary>
    /// Looks up the shared components by tag in Awake, so they exist before any button calls
    /// GachaProc. Both controllers come from the object tagged GameManager.
    /// </summary>
    void Awake(){
        gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
        kakinItemController = GameObject.FindGameObjectWithTag("GameManager").GetComponent<KakinItemController>();
        downloadFileController = GameObject.FindGameObjectWithTag("GameManager").GetComponent<DownloadFileController>();
    }

    // Use this for initialization
    void Start () {
        // The light effect starts at one tenth scale and the text mask at zero size. AnimTest
        // grows them, and CloseGacha restores these same values for the next draw.
        lightEffect.transform.localScale = new Vector2(0.1f, 0.1f);
        textMaskObj.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
    }

    public void GachaProc(){
        // Random.Range with int arguments excludes the upper bound. With 5 entries the index is 0
        // to 4, each equally likely.
        itemData = (KakinClothesItemData)kakinItemController.gachaClothesDataList[Random.Range(0, kakinItemController.gachaClothesDataList.Count)];
        downloadFileController.SetSprite(iconImg, itemData.iconName);
        getText.text = "服名：" + itemData.itemName + "\n年齢：" + itemData.gachaTextAge + "\n系統：" + itemData.gachaTextLine;
        // Ownership is checked by itemNo before the draw is recorded. The item is added to
        // costumeList only later, in CloseGacha.
        if(gameData.costumeList.Contains(itemData.itemNo)){
            duplicationFlg = true;
        }
        GachaAnim();
    }

    public void GachaAnim(){
        SoundManager.Instance.StopBGM();
        // Reparents the gacha object under the popup layer while the animation runs; CloseGacha
        // moves it back under wear_gacha_bg_top.
        transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform);
        filter.transform.localPosition = new Vector2(0, -127);
        filter.SetActive(true);
        filterImg.color = new Color(0, 0, 0, 0.5f);
        wear.SetActive(true);
        handle.GetComponent<Animator>().SetTrigger("Gacha_Handle_Start");
        needle.GetComponent<Animator>().SetTrigger("Gacha_Needle_Start");
        yamA.GetComponent<Animator>().SetTrigger("Gacha_YamA_Start");
        yamB.GetComponent<Animator>().SetTrigger("Gacha_YamB_Start");
        StartCoroutine(AnimTest());
    }

    /// <summary>
    /// Timeline of the draw in seconds from its start. The wear fades in over 0.5 s. At 0.8 it
    /// moves and shakes for 5 s, and at 5.8 the machine animators stop. At 6.3 a white flash rises
    /// over 0.8 s and then falls through FlashAnimationFade. The wear hides at 7.1, and the icon
    /// appears at 8.1.
    /// </summary>
    IEnumerator AnimTest() {
        Hashtable fadeWearHash = new Hashtable();
        fadeWearHash.Add("from", 0f);
        fadeWearHash.Add("to", 1f);
        fadeWearHash.Add("time", 0.5f);
        fadeWearHash.Add("onupdate", "FadeWear");
        fadeWearHash.Add("oncompletetarget", this.gameObject);
        iTween.ValueTo(this.gameObject, fadeWearHash);
        yield return new WaitForSeconds(0.8f);

        Hashtable hash = new Hashtable();
        hash.Add("x", -95f);
        hash.Add("y", -60f);
        hash.Add("time", 5.0f);
        hash.Add("islocal", true);
        hash.Add("easetype", iTween.EaseType.linear);
        iTween.MoveTo(wear, hash);

        Hashtable shakeHash = new Hashtable();
        shakeHash.Add("x", 1f);
        shakeHash.Add("y", 1f);
        shakeHash.Add("time", 5.0f);
        shakeHash.Add("islocal", true);
        shakeHash.Add("easetype", iTween.EaseType.linear);
        iTween.ShakePosition(wearParent, shakeHash);
        // Waits the same 5 s as the move and shake tweens, so the Stop triggers fire as the wear
        // reaches its target.
        yield return new WaitForSeconds(5.0f);
        handle.GetComponent<Animator>().SetTrigger("Gacha_Handle_Stop");
        needle.GetComponent<Animator>().SetTrigger("Gacha_Needle_Stop");
        yamA.GetComponent<Animator>().SetTrigger("Gacha_YamA_Stop");
        yamB.GetComponent<Animator>().SetTrigger("Gacha_YamB_Stop");
        yield return new WaitForSeconds(0.5f);

        Hashtable flashHash = new Hashtable();
        flashHash.Add("from", 0f);
        flashHash.Add("to", 1f);
        flashHash.Add("time", 0.8f);
        flashHash.Add("onupdate", "FlashFilter");
        flashHash.Add("oncompletetarget", this.gameObject);
        flashHash.Add("oncomplete", "FlashAnimationFade");
        iTween.ValueTo(this.gameObject, flashHash);
        yield return new WaitForSeconds(0.8f);
        // Hides the wear when the flash alpha has just reached 1, so the swap to the icon happens
        // under the full flash.
        wear.SetActive(false);
        yield return new WaitForSeconds(1f);
        icon.SetActive(true);

        Hashtable fadeIconHash = new Hashtable();
        fadeIconHash.Add("from", 0f);
        fadeIconHash.Add("to", 1f);
        fadeIconHash.Add("time", 0.5f);
        fadeIconHash.Add("onupdate", "FadeIcon");
        fadeIconHash.Add("oncompletetarget", this.gameObject);
        iTween.ValueTo(this.gameObject, fadeIconHash);
        // Scaling starts 0.2 s into the 0.5 s icon fade. The icon grows to 2x over 1 s, then
        // shrinks back to 1x with easeInQuint.
        yield return new WaitForSeconds(0.2f);

        Hashtable iconSizeAnimHash = new Hashtable();
        iconSizeAnimHash.Add("x", 2f);
        iconSizeAnimHash.Add("y", 2f);
        iconSizeAnimHash.Add("time", 1f);
        iconSizeAnimHash.Add("easetype", iTween.EaseType.linear);
        iTween.ScaleTo(icon, iconSizeAnimHash);
        yield return new WaitForSeconds(1f);

        Hashtable iconSizeAnimSmallHash = new Hashtable();
        iconSizeAnimSmallHash.Add("x", 1f);
        iconSizeAnimSmallHash.Add("y", 1f);
        iconSizeAnimSmallHash.Add("time", 1f);
        iconSizeAnimSmallHash.Add("easetype", iTween.EaseType.easeInQuint);
        iTween.ScaleTo(icon, iconSizeAnimSmallHash);
        // Waits 0.9 s of the 1 s shrink, so the text reveal overlaps its last 0.1 s.
        yield return new WaitForSeconds(0.9f);

        Hashtable textMaskHash = new Hashtable();
        textMaskHash.Add("from", 0f);
        // The text mask side grows from 0 to 400 through AnimationTextMask, uncovering the result
        // text that GachaProc set.
        textMaskHash.Add("to", 400f);
        textMaskHash.Add("time", 1.0f);
        textMaskHash.Add("easetype", iTween.EaseType.easeInQuint);
        textMaskHash.Add("onupdate", "AnimationTextMask");
        iTween.ValueTo(this.gameObject, textMaskHash);
        lightEffect.SetActive(true);
        Hashtable lightSizeHash = new Hashtable();
        lightSizeHash.Add("x", 1f);
        lightSizeHash.Add("y", 1f);
        lightSizeHash.Add("time", 0.5f);
        lightSizeHash.Add("easetype", iTween.EaseType.easeInQuint);
        iTween.ScaleTo(lightEffect, lightSizeHash);
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.GACHA, 0.7f);

        Hashtable lightAnimHash = new Hashtable();
        lightAnimHash.Add("z", -360f);
        lightAnimHash.Add("islocal", true);
        lightAnimHash.Add("speed", 7f);
        lightAnimHash.Add("easetype", iTween.EaseType.linear);
        lightAnimHash.Add("looptype", iTween.LoopType.loop);
        // Adds -360 degrees around z on a loop, so the light keeps spinning until CloseGacha
        // deactivates it.
        iTween.RotateAdd(lightEffect, lightAnimHash);
        yield return new WaitForSeconds(1.0f);
        // The end button appears 1 s after the reveal begins, and its handler is NextStep.
        endBtn.SetActive(true);
    }

    /// <summary>
    /// Chooses one of three outcomes. A duplicate goes to DuplicationProc. An item whose girlStep
    /// equals the active girl's step makes KakinClothesWindow show a wear prompt, then the gacha
    /// closes. Any other item closes directly. The duplicate check comes first, so an owned item
    /// that matches the current step gets no prompt.
    /// </summary>
    public void NextStep(){
        endBtn.SetActive(false);
        if(duplicationFlg){
            StartCoroutine(DuplicationProc());
        }
        else if(gameData.activeGirl.step == itemData.girlStep){
            GameObject.Find("KakinClothesWindow").GetComponent<KakinClothesWindow>().CreateWearAlert("今の妹が着れる服が\r\n当たりました！\r\n\r\n今すぐ\r\n【" + itemData.itemName + "】に\r\n着せ替えますか？", itemData);
            StartCoroutine(CloseGacha());
        }
        else{
            StartCoroutine(CloseGacha());
        }
    }

    /// <summary>
    /// Turns a duplicate into a ticket. It hides the result text and shows the duplicate mask for
    /// about 2 s, then fades out the icon and light and swaps the icon sprite to the ticket. The
    /// icon flies toward (188.7, 184.3) while shrinking to 0.1, and then the ticket count rises by
    /// one before CloseGacha runs.
    /// </summary>
    IEnumerator DuplicationProc(){
        Hashtable textMaskHash = new Hashtable();
        textMaskHash.Add("from", 400f);
        textMaskHash.Add("to", 0f);
        textMaskHash.Add("time", 1.0f);
        textMaskHash.Add("easetype", iTween.EaseType.easeOutQuint);
        textMaskHash.Add("onupdate", "AnimationTextMask");
        iTween.ValueTo(this.gameObject, textMaskHash);
        yield return new WaitForSeconds(1.0f);
        Hashtable dupliMaskHash = new Hashtable();
        dupliMaskHash.Add("from", 0f);
        dupliMaskHash.Add("to", 300f);
        dupliMaskHash.Add("time", 1.0f);
        dupliMaskHash.Add("easetype", iTween.EaseType.easeInQuint);
        dupliMaskHash.Add("onupdate", "AnimationDupliTextMask");
        iTween.ValueTo(this.gameObject, dupliMaskHash);
        yield return new WaitForSeconds(2f);
        Hashtable dupliMaskHash2 = new Hashtable();
        dupliMaskHash2.Add("from", 300f);
        dupliMaskHash2.Add("to", 0f);
        dupliMaskHash2.Add("time", 1.0f);
        dupliMaskHash2.Add("easetype", iTween.EaseType.easeOutQuint);
        dupliMaskHash2.Add("onupdate", "AnimationDupliTextMask");
        // The mask close and the icon and light fades all start together. The 0.8 s wait that
        // follows matches the fade length.
        iTween.ValueTo(this.gameObject, dupliMaskHash2);

        Hashtable iconFedeHash = new Hashtable();
        iconFedeHash.Add("from", 1f);
        iconFedeHash.Add("to", 0f);
        iconFedeHash.Add("time", 0.8f);
        iconFedeHash.Add("onupdate", "FadeIcon");
        iTween.ValueTo(this.gameObject, iconFedeHash);

        Hashtable lightEffectHash = new Hashtable();
        lightEffectHash.Add("from", 1f);
        lightEffectHash.Add("to", 0f);
        lightEffectHash.Add("time", 0.8f);
        lightEffectHash.Add("onupdate", "FadeLightEffect");
        iTween.ValueTo(this.gameObject, lightEffectHash);

        yield return new WaitForSeconds(0.8f);
        iconImg.sprite = ticket;
        Hashtable iconFedeHash2 = new Hashtable();
        iconFedeHash2.Add("from", 0f);
        iconFedeHash2.Add("to", 1f);
        iconFedeHash2.Add("time", 0.8f);
        iconFedeHash2.Add("onupdate", "FadeIcon");
        iTween.ValueTo(this.gameObject, iconFedeHash2);
        yield return new WaitForSeconds(1.5f);
        starParticle.SetActive(true);
        starParticle.GetComponent<ParticleSystem>().Play();
        Hashtable iconMoveHash = new Hashtable();
        iconMoveHash.Add("x", 188.7f);
        iconMoveHash.Add("y", 184.3f);
        iconMoveHash.Add("time", 1.5f);
        iconMoveHash.Add("islocal", true);
        iconMoveHash.Add("easetype", iTween.EaseType.easeInOutBack);
        iTween.MoveTo(icon, iconMoveHash);
        yield return new WaitForSeconds(0.3f);
        Hashtable iconScaleHash = new Hashtable();
        iconScaleHash.Add("x", 0.1f);
        iconScaleHash.Add("y", 0.1f);
        iconScaleHash.Add("time", 1.2f);
        iTween.ScaleTo(icon, iconScaleHash);
        yield return new WaitForSeconds(1.3f);
        Hashtable iconFedeHash3 = new Hashtable();
        iconFedeHash3.Add("from", 1f);
        iconFedeHash3.Add("to", 0f);
        iconFedeHash3.Add("time", 0.1f);
        iconFedeHash3.Add("onupdate", "FadeIcon");
        iTween.ValueTo(this.gameObject, iconFedeHash3);
        yield return new WaitForSeconds(0.2f);
        // The ticket is granted only here, after the fly-out; CloseGacha then saves it through
        // SaveAllData.
        gameData.clothTicket += 1;
        ticketNum.text = "×" + gameData.clothTicket.ToString();
        yield return new WaitForSeconds(0.1f);
        starParticle.GetComponent<ParticleSystem>().Stop();
        starParticle.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        StartCoroutine(CloseGacha());
    }

    /// <summary>
    /// Restores the positions, scales and colours changed by GachaAnim, AnimTest and
    /// DuplicationProc, so the next GachaProc starts from the same state. The icon returns to scale
    /// 1 at the origin with alpha 0, the wear to (-130, -126), and the light to 0.1 scale with full
    /// alpha.
    /// </summary>
    IEnumerator CloseGacha() {
        lightEffect.SetActive(false);
        lightEffectImg.color = new Color(1, 1, 1, 1);
        icon.SetActive(false);
        icon.transform.localScale = Vector2.one;
        icon.transform.localPosition = Vector2.zero;
        iconImg.color = new Color(1, 1, 1, 0);
        wear.transform.localPosition = new Vector2(-130, -126);
        lightEffect.transform.localScale = new Vector2(0.1f, 0.1f);
        textMaskObj.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);

        Hashtable fadeFilterHash = new Hashtable();
        fadeFilterHash.Add("from", 0.5f);
        fadeFilterHash.Add("to", 0f);
        fadeFilterHash.Add("time", 0.5f);
        fadeFilterHash.Add("onupdate", "FadeFilter");
        iTween.ValueTo(this.gameObject, fadeFilterHash);
        // The filter fades from 0.5 to 0 over 0.5 s before it is deactivated, starting from the
        // 0.5 alpha that GachaAnim gave it.
        yield return new WaitForSeconds(0.5f);

        filter.SetActive(false);
        this.gameObject.transform.SetParent(GameObject.Find("wear_gacha_bg_top").transform);
        this.gameObject.transform.localScale = Vector2.one;
        // Goes back under wear_gacha_bg_top as its first sibling, so it renders behind that
        // object's other children.
        this.gameObject.transform.SetSiblingIndex(0);
        // Only a new item is added to costumeList and refreshes the acquisition rate. The flag is
        // cleared afterwards so the next draw starts clean.
        if (!duplicationFlg) {
            gameData.costumeList.Add(itemData.itemNo);
            GameObject.Find("KakinClothesWindow").GetComponent<KakinClothesWindow>().SetAcquisitionRate();
        }
        duplicationFlg = false;
        SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.MAIN, 0.6f, true);
        // Saves after either the new costume or the extra ticket has been applied.
        gameData.SaveAllData();
    }

    /// <summary>
    /// iTween ValueTo callback: the value runs from 0 to 1 and becomes the wear image's alpha.
    /// </summary>
    void FadeWear(float value) {
        wearImg.color = new Color(1, 1, 1, value);
    }

    /// <summary>
    /// Sets width and height to the same value, so the mask stays square. At 0 the text is hidden;
    /// at 400 it is shown.
    /// </summary>
    void AnimationTextMask(float value) {
        textMaskObj.GetComponent<RectTransform>().sizeDelta = new Vector2(value, value);
    }

    void AnimationDupliTextMask(float value) {
        dupliMaskObj.GetComponent<RectTransform>().sizeDelta = new Vector2(value, value);
    }

    /// <summary>
    /// oncomplete handler of the flash rise in AnimTest. It starts the matching 0.8 s fall from 1
    /// to 0 on the same FlashFilter callback.
    /// </summary>
    void FlashAnimationFade() {
        Hashtable hash = new Hashtable();
        hash.Add("to", 0f);
        hash.Add("from", 1f);
        hash.Add("time", 0.8f);
        hash.Add("onupdate", "FlashFilter");
        iTween.ValueTo(this.gameObject, hash);
    }

    void FlashFilter(float value) {
        flash.color = new Color(1, 1, 1, value);
    }

    void FadeIcon(float value) {
        iconImg.color = new Color(1, 1, 1, value);
    }

    /// <summary>
    /// Keeps the filter black and changes only its alpha; 0.5 is the dimmed level set in GachaAnim.
    /// </summary>
    void FadeFilter(float value) {
        filterImg.color = new Color(0, 0, 0, value);
    }

    void FadeLightEffect(float value) {
        lightEffectImg.color = new Color(1, 1, 1, value);
    }

}
