/*
 * One row in the pre-event list. SetEventParam makes it a stocked event, NotSelectList makes it
 * the skip row, and a tap asks "PreEvent" for the matching alert.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreEventProcess : MonoBehaviour 
{
    public Text preEventText;

    EventData.Param eventParam;

    bool preEventFlg;

    void Awake()
    {
    }

    // Use this for initialization
    void Start () 
    {
        this.transform.localScale = Vector2.one;
    }

    public void SetEventParam(EventData.Param param)
    {
        eventParam = param;

        preEventFlg = true;
        preEventText.text = eventParam.event_name;
    }

    public void SelectEvent()
    {       
        // preEventFlg starts false, so a row never given an event also asks for the no-stock
        // alert.
        if(preEventFlg)
        {
            GameObject.Find("PreEvent").SendMessage("PreEventAlert", eventParam);
        }
        else
        {
            GameObject.Find("PreEvent").SendMessage("PreEventNoSelectAlert");
        }
    }

    public void NotSelectList()
    {
        preEventFlg = false;
        preEventText.text = "特殊エンディング用イベントを見ない";
    }
}
