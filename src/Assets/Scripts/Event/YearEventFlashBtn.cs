/*
 * Pulses an image between half and full brightness by tweening a float in a ping-pong loop. Each
 * update writes that float to the image's RGB instead of animating the image's own colour, and
 * this also sets alpha to 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// ボタンのフラッシュ処理
/// </summary>
public class YearEventFlashBtn : MonoBehaviour {

  //ボタンのイメージ
  //イメージ自体をフラッシュさせると時間をおいてからしか、元に戻らないため、疑似フラッシュ
  Image flashImg;

  /// <summary>
  /// ボタンをフラッシュさせる
  /// </summary>
  public void FlashBtn(Image targetImg) {
    flashImg = targetImg;
    Hashtable hash = new Hashtable();
    hash.Add("from", 0.5f);
    hash.Add("to", 1.0f);
    hash.Add("time", 0.3f);
    //色の設定
    hash.Add("onupdate", "BtnFlash");
    //ループのタイプ
    hash.Add("LoopType", iTween.LoopType.pingPong);
    iTween.ValueTo(gameObject, hash);
  }

  void BtnFlash(float value) {
    flashImg.color = new Color(value, value, value);
  }
}
