/*
 * Fills one row of the ending list from EndingSelectManager.endingList. When the row is chosen, it
 * opens an EndingSelectPopup under that manager for the row's ending id.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EndingSelectButton : MonoBehaviour
{
    public Text itemName;

    public GameObject selectEnding;

    private int endignNo;
    private int btnNo;

    public void UpdateItem(int count, System.Collections.ArrayList endingList) {
        btnNo = count;
        // count is the row index. The stored value is the END_NAME id, which also indexes
        // ENDING_NAME.
        endignNo = (int)endingList[count];
        itemName.text = GameObject.Find("EndingSelectManager").GetComponent<EndingSelectManager>().ENDING_NAME[endignNo];
    }

    public void SelectEnding() {
        GameObject tmp = (GameObject)Instantiate(selectEnding);
        tmp.transform.SetParent(GameObject.Find("EndingSelectManager").transform, false);
        tmp.GetComponent<EndingSelectPopup>().SetMsg(endignNo);
    }
}
