/*
 * One cell of the background list. ReformScrollView calls UpdateItem for each recycled cell to
 * bind its data, mark the current selection and lock unowned items. A tap moves the highlight to
 * this cell and previews its background in ReformWindow.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReformButton : MonoBehaviour {

	public Image icon;
	public Sprite lockImg;
	public GameObject selector;

	private int btnNo;
	private int buyCrystalNum;
	private GameData gameData;
	private KakinReformItemData data;

	public void UpdateItem(int count, KakinReformItemData itemData){
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		btnNo = count;
		data = itemData;

		// Cells are reused, so the selector is set on and off on every update. The matching cell
		// also pushes its data into the window's selectData.
		if(GameObject.Find("ReformWindow").GetComponent<ReformWindow>().selectNo == itemData.itemNo){
			GameObject.Find("ReformWindow").GetComponent<ReformWindow>().selectData = data;
			selector.SetActive(true);
		}else{
			selector.SetActive(false);
		}

		// Item 0 is always usable. Others must be in reformList, or the button is disabled and
		// shows lockImg.
		if( itemData.itemNo == 0 || gameData.reformList.Contains(itemData.itemNo) ){
			gameObject.GetComponent<Button>().enabled = true;
			DownloadFileController.Instance.SetSprite(icon, data.iconName);
		}else{
			gameObject.GetComponent<Button>().enabled = false;
			icon.sprite = lockImg;
		}
	}

	/// <summary>
	/// Hides every object tagged CostumeSelector, then shows only this cell's selector.
	/// </summary>
	public void SlectReformBtn(){
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		GameObject[] selectors = GameObject.FindGameObjectsWithTag("CostumeSelector");
		foreach(GameObject obj in selectors){
			obj.SetActive(false);	
		}
		GameObject.Find("ReformWindow").GetComponent<ReformWindow>().SelectInfo(data.itemNo);

		selector.SetActive(true);

		GameObject.Find("ReformWindow").GetComponent<ReformWindow>().ChangeRoom(data);

	}

}
