/*
 * Asks whether to wear a costume that was just bought. Awake names the popup, parents it under the
 * popup root and finds GameData. SetData supplies the message and the item. Yes stores the costume
 * number, applies it to both character instances and saves; No only closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class WearAlert : MonoBehaviour {
  public Text text;

  //ゲーム情報
  private GameData gameData;
  //着せ替える服の情報
  private KakinClothesItemData itemData;

	// Use this for initialization
	void Awake () {
    this.name = "WearAlert";

		// Done in Awake, so the popup is parented as soon as Instantiate returns, before SetData
		// is called.
		this.transform.SetParent (GameObject.Find (Constant.MAIN_PARENT_POPUP).transform, false);

    gameData = GameObject.Find("GameData").GetComponent<GameData>();
	}
	
	public void SetData(string msg, KakinClothesItemData data){
		itemData = data;
        text.text = msg;
	}


	// はいボタンを押したときの処理
	public void SelectYes(){
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		// costumeNo is set first because both ChangeCostume calls below read it, one for the
		// "CharactorSet" character and one for the "charaPlace" character.
		gameData.costumeNo = itemData.itemNo;
		GameObject.Find("CharactorSet").transform.Find("chara").gameObject.GetComponent<CharactorTap>().ChangeCostume(
           gameData.activeGirl.step,
		   gameData.costumeNo
		);
		
		GameObject.Find("charaPlace").transform.Find("chara").gameObject.GetComponent<CharactorTap>().ChangeCostume(
           gameData.activeGirl.step,
		   gameData.costumeNo
		);

		// Saving happens only after both characters are changed, so the stored costume matches
		// what is shown.
		gameData.SaveAllData();

		DestroyObj();
	}

	// いいえボタンを押したときの処理
	public void SelectNo(){
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		DestroyObj();
	}

	private void DestroyObj(){
		Destroy(this.gameObject);
	}
}
