/*
 * One recycled row in the background scroll list. UpdateItem fills it from an entry and restores
 * its selector. A tap clears every "ShopSelector" highlight, then tells the reform window both the
 * selected number and the selection.
 */
using UnityEngine;
using UnityEngine.UI;
 
// 模様替えボタン
public class KakinRefromButton : MonoBehaviour
{
		public Image icon;
		public Text crystalNum;
		public GameObject sale;
		public GameObject selector;

		private int btnNo;

// matchCountと種類を更新する
		public void UpdateItem(int count, KakinReformItemData itemData) {
		// 情報行列の更新のために何番目のボタンかを数値で持たせる
		// キャラ選択で+1してるからここで0にしてると、0+1になる為、ここでは選択項目の一番最初も１としてます
		btnNo = count + 1;
    
        DownloadFileController.Instance.SetSprite(icon, itemData.iconName_shop);
		crystalNum.text = itemData.buyCrystalNum.ToString();

		// Rows are reused while scrolling, so the highlight is recomputed from the window's stored
		// number rather than kept on the object.
		if(GameObject.Find("KakinReformWindow").GetComponent<KakinReformWindow>().selectBtnNo == btnNo){
			selector.SetActive(true);
		}else{
			selector.SetActive(false);
		}

		if(itemData.saleFlg == 1){
			sale.SetActive(true);
		}else{
			sale.SetActive(false);
		}
	}
		
		//模様替えのボタンを押したときの処理
		public void TapReformButton(){
			//決定処理部分に情報を送る
			SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);

			//全選択枠を消す
			GameObject[] objs = GameObject.FindGameObjectsWithTag("ShopSelector");
			foreach(GameObject obj in objs){
				obj.SetActive(false);
			}

			GameObject.Find("KakinReformWindow").GetComponent<KakinReformWindow>().SelectInfo(btnNo);
			
			selector.SetActive(true);
			//決定処理部分に情報を送る
			GameObject.Find("KakinReformWindow").GetComponent<KakinReformWindow>().SelectButton(btnNo);
		}
}
