/*
 * Entry window for adventures: selecting a stage stores its number and opens a confirm window,
 * which later calls back to check bag capacity before the adventure process window is spawned.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdventureManager : MonoBehaviour {

	private GameData gameData;

	public GameObject itemCheckAlert;		//アイテム数がOVERしている場合画面
	public GameObject adventureConfirmWindow;
	public GameObject adventureProcWindow;

	public int selectStage;


	void Awake(){
		// Other windows locate this object by this name with GameObject.Find, so the name has to
		// stay fixed.
		name = Constant.GO_MAIN_ADVENTURE_WINDOW;
		transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_WINDOW).transform, false);

		//セーブデータの参照
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();

        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("AdventureInit");
        }
    }

    void Start(){
    }


	public void SelectStage(int stageNo){
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
		selectStage = stageNo;
		Instantiate( adventureConfirmWindow );
	}

	//持ち物数チェック
	public void CheckBagItemCount(){
		// The test is strictly greater, so carrying exactly maxCarry items still lets the
		// adventure start.
		if(gameData.itemList.Count > gameData.maxCarry){
			//持ち物数が多い場合アラート
			Instantiate(itemCheckAlert);
		} else {
			//修行開始
			StartAdventure();
		}
	}

	//出発処理
	public void StartAdventure(){

		GameObject.FindGameObjectWithTag("UI").GetComponent<UIManager>().MoveUnderPanel(Constant.PANEL_TO_INOUT.TO_OUT);
		Instantiate( adventureProcWindow );
	}

	private void DestroyWindow(){
		Destroy(this.gameObject );
	}
}
