/*
 * Debug button handler that spawns the year event window under the popup parent, sets event type 0
 * before InitEvent, and slides the bottom panel out.
 */
using UnityEngine;

public class YearEventDebug : MonoBehaviour {

  public GameObject yearEvent;

  void Start() {

  }

  void Update() {

  }

  public void DebugBtn() {
    GameObject year = Instantiate(yearEvent) as GameObject;
    year.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform, false);
    year.GetComponent<YearEventManager>().SetEventType(0);
    year.GetComponent<YearEventManager>().InitEvent();
    GameObject.FindGameObjectWithTag("UI").GetComponent<UIManager>().MoveUnderPanel(Constant.PANEL_TO_INOUT.TO_OUT);
  }
}
