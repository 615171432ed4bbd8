/*
 * List entry that reads its party number from its own object name and sends it to the main
 * adventure window.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PartyListItem : MonoBehaviour {
    // Use this for initialization
    void Start () {
        this.transform.localScale = new Vector2(1, 1);
    }

	public void SelectParty(){
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
		// Expects names like "partyItem_3", which gives 3; any other suffix makes int.Parse throw.
		int selectParty		= int.Parse(this.name.Replace("partyItem_",string.Empty));
		GameObject.Find(Constant.GO_MAIN_ADVENTURE_WINDOW).SendMessage("SelectParty", selectParty);
	}
}
