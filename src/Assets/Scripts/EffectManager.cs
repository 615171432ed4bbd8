using UnityEngine;

/*
 * エフェクトマネージャー
 * アニメーション用プレハブにアタッチし、生成後に消去。
 * 表示時間は、インスペクターから動的に調整。
 */


public class EffectManager : MonoBehaviour {

	public float vanishTime = 0;

	// Use this for initialization
	void Start () {
		transform.SetParent (GameObject.Find (Constant.MAIN_PARENT_POPUP).transform, false);
		// A vanishTime of 0 destroys the effect at the end of the current frame.
		Destroy (gameObject, vanishTime);
	}
}
