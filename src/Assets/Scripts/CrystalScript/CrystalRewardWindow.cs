/*
 * Popup shown after the crystal video; closing it plays a sound, has the named shop object grant
 * the reward through CrystalReward, then destroys itself.
 */
using UnityEngine;

public class CrystalRewardWindow : MonoBehaviour {

    //親子関係を再設定する
    void Awake () {
        gameObject.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform, false);
	}

    //画面を閉じて、クリスタル動画再生の反映をする
    public void OnClickClose() {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
        GameObject.Find(Constant.GO_MAIN_CRYSTALSHOP).GetComponent<CrystalShop>().CrystalReward();
        Destroy(this.gameObject);
    }
}
