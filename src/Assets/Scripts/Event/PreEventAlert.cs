/*
 * Confirmation popup for the pre-event choice. OK tells the "PreEvent" object to run its stored
 * selection, and both buttons close the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreEventAlert : MonoBehaviour 
{
    public Text text;

    EventData.Param eventParam;
    public void SetSelectEvent(EventData.Param param)
    {
        this.eventParam = param;
        text.text = param.event_name + "になるためのイベントに進みますか？";
    }

    public void SetNotSelectEvent()
    {
        text.text = "特殊エンディング用のイベントに進まなくてよろしいですか？";
    }

    public void SelectOk()
    {
        GameObject.Find("PreEvent").GetComponent<PreEventManager>().SelectEventProcess();

        Destroy(this.gameObject);
    }

    public void SelectNo()
    {
        Destroy(this.gameObject);
    }
}
