using UnityEngine;
using UnityEngine.UI;

//クリスタルショップで、一つのアイテムをタップすると
//アイテムの詳細画面になり
//アイテムを購入するボタンが出るのだけれど
//現在は、ここを飛ばしてアイテムを購入するか～のWindowまで飛ぶようにしています。
public class KakinProcess : MonoBehaviour {
	//サイズ更新
	// Use this for initialization
	void Start () {
		transform.localScale = new Vector2(1f, 1f);
	}
	
	//購入ボタンを押したときの処理
	public void BuyItem() {
		// Calls the method by name. Find returns null if the shop window is missing or inactive.
		GameObject.Find(Constant.GO_MAIN_KAKINSHOP_WINDOW).SendMessage("BuyKakinItemProcess",
		                                                               this.gameObject);
	}
}
