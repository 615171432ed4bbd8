/*
 * Confirmation popup for the stage chosen in AdventureManager: it shows the stage name and one
 * star per rank, and on Yes hands off to the manager's bag check. Both answers close the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdventureStageConfirmWindow : MonoBehaviour {
    public AdventureStage advStageData;
    private int selectStage;

    public Text txtPlaceName;
    public GameObject starPref;
    public Transform starPlace;


    // Use this for initialization
    void Start () {
		name = "AdventureStageConfirmWindow";
		transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform, false);

		//修行確認画面
		selectStage	= GameObject.Find(Constant.GO_MAIN_ADVENTURE_WINDOW).GetComponent<AdventureManager>().selectStage;

        // The stage number is used directly as a zero-based index into the first sheet's list.
        txtPlaceName.text = "『"+ advStageData.sheets[0].list[selectStage].stageName + "』";

        for (int i=0;i<advStageData.sheets[0].list[selectStage].rank; i++) {
            GameObject starObj = Instantiate(starPref);
            starObj.transform.SetParent(starPlace, false);
        }
	}

    public void SelectYes(){
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
        CheckItemCount();
		DestroyWindow();
	}

	public void SelectNo(){
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
        DestroyWindow();
	}

	private void CheckItemCount(){
		//アイテムの数チェック
		GameObject.Find(Constant.GO_MAIN_ADVENTURE_WINDOW).GetComponent<AdventureManager>().CheckBagItemCount();
		DestroyWindow();
	}

	private void DestroyWindow(){
		Destroy(this.gameObject );
	}
}
