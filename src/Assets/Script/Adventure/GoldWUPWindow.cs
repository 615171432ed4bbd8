/*
 * Popup attached under the result window; closing it starts the reward animation there through
 * ReflectMovieReward and then removes the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GoldWUPWindow : MonoBehaviour {
  
    void Awake()
    {
        transform.SetParent(GameObject.Find("AdventureResultWindow").transform, false);
    }

    public void OnClickClose()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
        GameObject.Find("AdventureResultWindow").GetComponent<AdventureResult>().ReflectMovieReward();
        Destroy(this.gameObject);
    }
}
