/*
 * Animation event hook that resumes the paused walk and, while the year event runs, triggers the
 * next STEP.
 */
using UnityEngine;

public class YearEventDanceAnimEnd : MonoBehaviour {

  public YearEventDanceMoveController yearEventDanceMoveController;
  public YearEventManager yearEventManager;

  public void AnimEnd() {
    //移動を再開
    yearEventDanceMoveController.ResumeChara();
    if (yearEventManager.startFlg) {
      gameObject.GetComponent<Animator>().SetTrigger("STEP");
    }
  }
}
