/*
 * Instantiates the main story prefab under the popup parent, resetting its scale and local
 * position so it appears centred.
 */
using UnityEngine;

public class MainStoryDebug : MonoBehaviour 
{
    public GameObject mainstorypref;

    /// <summary>
    /// メインストーリーの表示
    /// </summary>
    public void CreateMainStory()
    {
        GameObject obj = (GameObject)Instantiate(mainstorypref);
        obj.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform);
        obj.transform.localScale = Vector2.one;
        obj.transform.localPosition = Vector2.zero;
    }
}
