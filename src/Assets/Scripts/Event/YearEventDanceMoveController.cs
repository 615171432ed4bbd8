/*
 * Moves the dancer back and forth in local x between 150 and -150, passing through the centre,
 * with each leg's completion callback starting the next, so the loop runs until stopped.
 * PauseChara and ResumeChara freeze and continue that tween, and their paired flags make repeated
 * calls do nothing until the other one is called. MoveEnd stops the loop, walks the dancer to the
 * centre, then shows it facing front.
 */
using UnityEngine;
using System.Collections;

public class YearEventDanceMoveController : MonoBehaviour {

  public GameObject danceCharaParent;
  public GameObject danceChara;
  private int moveCount;
  private bool pauseFlg = false;
  private bool resumeFlg = false;

  public void MoveLeft() {
    Hashtable hash = new Hashtable();
    hash.Add("x", 150f);
    hash.Add("time", 3f);
    hash.Add("easetype", iTween.EaseType.linear);
    hash.Add("oncompletetarget", gameObject);
    hash.Add("oncomplete", "MoveCenter");
    // The 0 makes MoveCenter continue to the right, while MoveRight passes 1 so it continues to
    // the left, giving left, centre, right, centre, left.
    hash.Add("oncompleteparams", 0);
    hash.Add("islocal", true);
    iTween.MoveTo(gameObject, hash);
  }

  private void MoveCenter(int flg) {
    Hashtable hash = new Hashtable();
    hash.Add("x", 0f);
    hash.Add("time", 3f);
    hash.Add("easetype", iTween.EaseType.linear);
    hash.Add("oncompletetarget", gameObject);
    //右へ移動してから
    if (flg == 0) {
      hash.Add("oncomplete", "MoveRight");
    } else {
      //左へ移動してから
      hash.Add("oncomplete", "MoveLeft");
    }
    hash.Add("islocal", true);
    iTween.MoveTo(gameObject, hash);
  }

  private void MoveRight() {
    Hashtable hash = new Hashtable();
    hash.Add("x", -150f);
    hash.Add("time", 3f);
    hash.Add("easetype", iTween.EaseType.linear);
    hash.Add("oncompletetarget", gameObject);
    //centerへ移動
    hash.Add("oncomplete", "MoveCenter");
    hash.Add("oncompleteparams", 1);
    hash.Add("islocal", true);
    iTween.MoveTo(gameObject, hash);
  }

  /// <summary>
  /// Must be run with StartCoroutine. A speed of 100 means a dancer stopped at x 150 takes about
  /// 1.5 seconds to reach the centre.
  /// </summary>
  public IEnumerator MoveEnd() {
    //移動を止める
    iTween.Stop(gameObject);
    //少し待つ
    yield return new WaitForSeconds(1);
    //歩かせる
    danceChara.GetComponent<Animator>().SetTrigger("WALK");
    //目的地にいく
    Hashtable hash = new Hashtable();
    hash.Add("x", 0f);
    hash.Add("speed", 100);
    hash.Add("easetype", iTween.EaseType.linear);
    //前か後ろを向かせる
    if (transform.localPosition.x >= 0) {
      danceCharaParent.transform.localScale = new Vector2(-1, 1);
    } else {
      danceCharaParent.transform.localScale = new Vector2(1, 1);
    }
    hash.Add("islocal", true);
    hash.Add("oncompletetarget", gameObject);
    hash.Add("oncomplete", "CharaNormal");
    iTween.MoveTo(gameObject, hash);
  }

  private void CharaNormal() {
    //前を見せる
    danceCharaParent.transform.localScale = new Vector2(1, 1);
    danceChara.GetComponent<Animator>().SetTrigger("NORMAL");
  }

  //アニメーションが途中で止まるようにする
  public void PauseChara() {
    if (pauseFlg == false) {
      pauseFlg = true;
      resumeFlg = false;
      iTween.Pause(gameObject);
    }
  }

  public void ResumeChara() {
    if (resumeFlg == false) {
      pauseFlg = false;
      resumeFlg = true;
      iTween.Resume(gameObject);
    }
  }
}
