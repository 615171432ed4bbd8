/*
 * A debug list button that shows one event's type and number and, when pressed, hands that event
 * to the EventDebugManager found by the name EventDebug.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventButton : MonoBehaviour {

    public Text text;

    private EventData.Param eventDataDebug;

    EventController eventController;

    //まとめて
    public void SetEventoInfo(EventData.Param eventData) {
        name = eventData.EventNo.ToString();
        eventDataDebug = eventData;
        text.text = eventData.event_type + "\n" + eventData.EventNo;

    }


    public void GoEvent() {
        GameObject.Find("EventDebug").GetComponent<EventDebugManager>().EventProcess(eventDataDebug);
    }
}
