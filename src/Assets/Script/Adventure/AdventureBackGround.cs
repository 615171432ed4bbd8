/*
 * Scrolls a background tile left while the adventure process allows movement, using the speed and
 * sprite taken from AdventureBattleProc. When the tile passes x = -400 it spawns one copy 768
 * units to its right under "bgSet", and it destroys itself once past x = -1013, so tiles chain
 * across the screen.
 */
using UnityEngine;
using UnityEngine.UI;


public class AdventureBackGround : MonoBehaviour {
    //スクロール用変数
    AdventureBattleProc advProc;
    float scrollSpeed;
    public GameObject background;
    bool newBgFlg = false;
    public Image bgImage;


    // Use this for initialization
    void Awake () {
        advProc = GameObject.FindGameObjectWithTag("AdventureProc").GetComponent<AdventureBattleProc>();
    }

    void Start()
    {
        // Read once here, so later speed changes on the process are not picked up.
        scrollSpeed = advProc.scrollSpeed;
        bgImage.sprite = advProc.activeStageBackGround;
    }

    // Update is called once per frame
    void Update () {
	    //AdventureScene起動中は背景は動く
	    if(GameObject.FindGameObjectWithTag("AdventureProc").GetComponent<AdventureBattleProc>().backgroundMoveFlg){
            this.transform.Translate(Vector2.left * scrollSpeed * Time.deltaTime);
        }

        //背景をくっつける処理
        if(this.transform.localPosition.x <= -400 && !newBgFlg)
        {
            // Set first so each tile spawns only one copy, even though its position stays below
            // -400 for many frames.
            newBgFlg = true;

            //画面から完全に見えなくなった場合はキャンバスの塔した位置を動かす
            GameObject copyBg = Instantiate(background);
            copyBg.transform.SetParent(GameObject.Find("bgSet").transform, false);
            // Example: at x = -400 the copy lands at 368, directly to the right of this tile.
            copyBg.transform.localPosition = new Vector2(this.transform.localPosition.x + 768, 177);

            copyBg.GetComponent<RectTransform>().sizeDelta = new Vector2(770, 360);
        }

        //画面から消えたら消す
        if(this.transform.localPosition.x < -1013)
        {
            Destroy(this.gameObject);
        }
    }
}
