/*
 * Opens the event debug window by instantiating its prefab at the origin with unit scale.
 */
using UnityEngine;

public class EventDebug : MonoBehaviour {

    public GameObject eventDebug;

    public void CerateEventDebugWindow() {
        GameObject test = (GameObject)Instantiate(eventDebug);
        test.transform.localPosition = Vector2.zero;
        test.transform.localScale = Vector2.one;
    }
}
