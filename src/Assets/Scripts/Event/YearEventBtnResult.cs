/*
 * Shows the chosen result sprite by growing the object vertically from zero, then chains iTween
 * completion callbacks to squash it vertically, collapse it horizontally and destroy it. Each step
 * names the next by its method name, so renaming any of them breaks the chain.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// 年末選択肢のスライドイン、スライドアウトを行う
/// </summary>
public class YearEventBtnResult : MonoBehaviour {

  //年末の選択肢結果
  public Sprite[] resultImg;

  void Start() {
    // Starting at zero height makes the first ScaleTo read as a slide-in.
    transform.localScale = new Vector2(1, 0);
  }

  public void ShowImg(int resultNum) {
    // resultNum must be a valid index into resultImg.
    gameObject.GetComponent<Image>().sprite = resultImg[resultNum];

    //スライドイン
    Hashtable hash = new Hashtable();
    hash.Add("y", 1f);
    hash.Add("time", 0.5f);
    hash.Add("oncompletetarget", gameObject);
    hash.Add("oncomplete", "ReduceObj");
    iTween.ScaleTo(gameObject, hash);
  }

  //画像を縮小して消す
  private void ReduceObj() {
    Hashtable hash = new Hashtable();
    hash.Add("y", 0.05f);
    hash.Add("time", 0.3f);
    hash.Add("easetype", iTween.EaseType.easeInBack);
    hash.Add("oncompletetarget", gameObject);
    hash.Add("oncomplete", "ScaleX");
    iTween.ScaleTo(gameObject, hash);
  }

  //大きさを０に
  private void ScaleX() {
    Hashtable hash = new Hashtable();
    hash.Add("x", 0f);
    hash.Add("time", 0.1f);
    hash.Add("oncompletetarget", gameObject);
    hash.Add("oncomplete", "DestroyObj");
    hash.Add("easetype", iTween.EaseType.linear);
    iTween.ScaleTo(gameObject, hash);
  }

  //オブジェクトを削除
  private void DestroyObj() {
    Destroy(gameObject);
  }
}
