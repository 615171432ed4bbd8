/*
 * Alert shown when the bag holds more items than allowed. It attaches to the popup area and only
 * closes itself, so the adventure does not start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ItemCheckAlert : MonoBehaviour {

    void Awake()
    {
        transform.SetParent(GameObject.Find("ui_popup_place").transform, false);
    }

    public void OnClickClose()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
        Destroy(this.gameObject);
    }
}
