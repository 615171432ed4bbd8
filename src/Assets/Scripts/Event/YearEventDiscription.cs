/*
 * Description popup whose background comes from the year event window's sprite. Closing clears the
 * first-time flag in the game data, saves it, then destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class YearEventDiscription : MonoBehaviour {

  //年末対戦相手の背景
  public Image bg;
  private GameData gameData;

  void Awake() {
    // Both lookups need GameData and YearEventWindow to exist at Awake.
    gameData = GameObject.Find("GameData").GetComponent<GameData>();
    bg.sprite = GameObject.Find("YearEventWindow").GetComponent<YearEventManager>().discription;
  }

  void Start() {
    transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform, false);
  }

  public void Close() {
    gameData.yearEventFirstFlg = false;
    //gameDataのデータを保存
    gameData.Save();
    Destroy(this.gameObject);
  }
}
