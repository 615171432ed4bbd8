/*
 * Turns a long press on a schedule button into a detail view: ButtonDown starts a timer, and
 * Update shows the object named ScheduleDetail once the press has lasted 0.6 s. ButtonUp hides the
 * detail objects and, only if the detail was shown, advances the tutorial on the object named
 * TutorialSet.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialScheduleButton : MonoBehaviour
{
    private const float DETAIL_VIEW_TIME = 0.6f;

    private ScheduleManager schedule;

    private float timer;
    private bool longtapFlg = false;
    private bool detailFlg = false;
    private bool disableFlg = false;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// ボタンを押されたとき　アイテム詳細を押したかどうかの判定、押している時間をカウント
    /// </summary>
    public void ButtonDown()
    {
        // A disabled button ignores all presses, and DisableButton never clears the flag.
        if (disableFlg) return;

        longtapFlg = true;
        timer = 0f;
    }

    public void DisableButton()
    {
        disableFlg = true;
        this.GetComponent<Image>().color = new Color(0.4f, 0.4f, 0.4f, 1.0f);
        this.GetComponent<Button>().enabled = false;
    }

    /// <summary>
    /// ボタンを離したとき、詳細表示をしていたら元に戻す。
    /// </summary>
    public void ButtonUp()
    {
        if (disableFlg) return;

        if (detailFlg)
        {
            // Runs only after a long press: a short tap never advances the tutorial.
            GameObject.Find("buttonList_baito").transform.Find("filter").gameObject.SetActive(false);
            GameObject.Find("buttonList_baito").transform.Find("ScheduleDetail").gameObject.SetActive(false);
            GameObject.Find("buttonList_baito").transform.Find("schedule_icon_kajiya").gameObject.SetActive(false);

            //チュートリアルを進める
            GameObject.Find("TutorialSet").GetComponent<TutorialManager>().NextTutorial();
        }

        longtapFlg = false;
        detailFlg = false;
    }

    /// <summary>
    /// 詳細を表示するかどうかの判定
    /// </summary>
    void Update()
    {
        //詳細を表示したらリターン
        if (detailFlg) return;

        //長押しの判定
        if (longtapFlg)
        {
            timer += Time.deltaTime;

            // For example, at 60 fps the detail appears on the 36th frame of the press.
            if (timer >= DETAIL_VIEW_TIME)
            {
                GameObject.Find("buttonList_baito").transform.Find("ScheduleDetail").gameObject.SetActive(true);
                detailFlg = true;
            }
        }
    }
}
