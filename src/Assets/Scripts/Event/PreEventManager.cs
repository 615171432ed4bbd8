/*
 * Lists the player's stocked events and confirms the pick. CreatePreEventList adds one row per
 * stocked event and a final row for choosing none. A row tap calls PreEventAlert or
 * PreEventNoSelectAlert, which store the choice and open a confirmation popup. That popup's OK
 * then calls SelectEventProcess.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PreEventManager : MonoBehaviour {

    public GameObject scrollBase;
    public GameObject preEventList;
    public GameObject preEventgAlert;

    EventController eventController;

    EventData.Param eventparam;

    void Awake()
    {
        eventController = GameObject.FindGameObjectWithTag("GameManager").GetComponent<EventController>();
    }

    // Use this for initialization
    void Start () 
    {
        // The rows and the alert find this object by the name "PreEvent", so the rename is
        // required.
        this.name = "PreEvent";
        this.transform.SetParent(GameObject.Find("ui_popup_place").transform);
        this.transform.localPosition = Vector2.zero;
        this.transform.localScale = Vector2.one;
    }

    /// <summary>
    /// プレイヤーが選択したイベントストックを表示させる
    /// </summary>
    /// <param name="preEventArray">Pre event array.</param>
    public void CreatePreEventList(ArrayList preEventArray)
    {
        for (int i = 0; i < preEventArray.Count; i++) 
        {
            GameObject obj = Instantiate(preEventList);
            obj.transform.SetParent(scrollBase.transform);
            // Each row gets its event through SendMessage. The extra row created below gets
            // NotSelectList instead and stands for skipping the stock.
            obj.SendMessage("SetEventParam", preEventArray[i] as EventData.Param);
        }

        GameObject selectNoObj = Instantiate(preEventList);
        selectNoObj.transform.SetParent(scrollBase.transform);
        selectNoObj.SendMessage("NotSelectList");
    }

    /// <summary>
    /// ストックイベント選択時のアラート表示
    /// </summary>
    /// <param name="param">Param.</param>
    public void PreEventAlert(EventData.Param param)
    {
        eventparam = param;

        //アラート表示
        GameObject obj = Instantiate(preEventgAlert);
        obj.transform.SetParent(GameObject.Find("ui_popup_place").transform);
        obj.transform.localPosition = Vector2.zero;
        obj.transform.localScale = Vector2.one;

        obj.SendMessage("SetSelectEvent", eventparam);
    }

    /// <summary>
    /// ストックを使わずにイベントを進める
    /// </summary>
    public void PreEventNoSelectAlert()
    {
        // Null marks the no-stock choice for SelectEventProcess.
        eventparam = null;

        //アラート表示
        GameObject obj = Instantiate(preEventgAlert);
        obj.transform.SetParent(GameObject.Find("ui_popup_place").transform);
        obj.transform.localPosition = Vector2.zero;
        obj.transform.localScale = Vector2.one;

        obj.SendMessage("SetNotSelectEvent");
    }

    /// <summary>
    /// イベントストック選択時の処理
    /// </summary>
    public void SelectEventProcess()
    {
        //イベントストックを選択した場合
        if(eventparam != null)
        {
            // The ending-event flag is raised before the chosen stocked event starts; with no
            // choice, JudgeNextEvent runs instead.
            eventController.endingEventFlg = true;
            eventController.EventOccurs(eventparam);
        }
        else
        {
            eventController.JudgeNextEvent();
        }

        // The list closes after either path.
        Destroy(this.gameObject);
    }
}
