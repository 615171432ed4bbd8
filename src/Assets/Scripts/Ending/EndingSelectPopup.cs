/*
 * Confirmation dialog for one ending from the selection list. SetMsg stores the id and shows its
 * name with a prompt. SubmitEnding starts that ending in a new EndingManager window and destroys
 * the selection manager, while Cancel only closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndingSelectPopup : MonoBehaviour
{
    public GameObject endingWindow;
    public Text text;

    private int endingNo;
    
    public void SetMsg(int no) {
        endingNo = no;
        text.text = "【" + GameObject.Find("EndingSelectManager").GetComponent<EndingSelectManager>().ENDING_NAME[endingNo] + "】\n" +
            "エンディングに\n進んでよろしいですか？";
    }

    public void SubmitEnding() {
        GameObject tmp = (GameObject)Instantiate(endingWindow);
        tmp.GetComponent<EndingManager>().StartEnding(endingNo);

        Destroy(GameObject.Find("EndingSelectManager"));
        DestoryObj();
    }

    public void Cancel() {
        DestoryObj();
    }

    void DestoryObj() {
        Destroy(this.gameObject);
    }
}
