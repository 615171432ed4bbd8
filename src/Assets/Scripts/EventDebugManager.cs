/*
 * Event debug window: on Start it names itself EventDebug, attaches to the main window, finds the
 * EventController and adds a button for each event row except those typed "-". A chosen event is
 * passed to EventController, with event number 1 flagged as a big event, and then the window
 * destroys itself.
 */
using UnityEngine;

public class EventDebugManager : MonoBehaviour {

    public EventData eventData;

    public GameObject eventButton;

    public GameObject scrollBase;

    EventController eventController;

    void Start() {
        name = "EventDebug";
        // SetParent keeps the world position here, so position and scale are reset afterwards.
        transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_WINDOW).transform);
        transform.localPosition = Vector2.zero;
        transform.localScale = Vector2.one;

        eventController = GameObject.Find("GameManager").GetComponent<EventController>();
        CreateEvent();
    }

    void CreateEvent() {

        for (int i = 0; i < eventData.sheets[0].list.Count; i++) {
            string type = eventData.sheets[0].list[i].event_type;
            if(type == "-") continue;
            GameObject eventMenu = (GameObject)Instantiate(eventButton);
            eventMenu.transform.SetParent(scrollBase.transform);
            eventMenu.transform.localScale = Vector2.one;
            eventMenu.GetComponent<EventButton>().SetEventoInfo(eventData.sheets[0].list[i]);
        }

    }

    public void EventProcess(EventData.Param debugEventData) {
        if(debugEventData.EventNo == 1) {
            eventController.bigEventFlg = true; 
        }
        eventController.EventOccurs(debugEventData);
        Destroy(gameObject);
    }
}
