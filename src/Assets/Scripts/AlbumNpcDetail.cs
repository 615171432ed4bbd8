/*
 * NPC profile popup. Awake parents it under the popup root while keeping its layout. Init(charaNo)
 * fills the texts from row charaNo of the first sheet and instantiates that NPC's prefab from
 * Resources.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlbumNpcDetail : MonoBehaviour {

	public NPCCharaData charaData;
	public Transform charaBaseTrans;
	public Text charaName;
	public Text charaBirth;
	public Text charaJob;
	public Text charaDesc;

	private Vector2 charaPosi = new Vector2(127, 7);
	private float charaMagnify = 0.55f;

	// Use this for initialization
	void Awake () {
		transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform, false);
	}

	public void Init(int charaNo) {
		NPCCharaData.Param npcD = charaData.sheets [0].list [charaNo];
		charaName.text = npcD.Name;
		charaBirth.text = npcD.Birth;
		charaJob.text = npcD.Job;
		charaDesc.text = npcD.Description;
		// Passes charaBaseTrans, the offset (127, 7) and the factor 0.55 to NPCManager.InitNPC.
		GameObject BaseObj = Instantiate(Resources.Load<GameObject>(Constant.ALBUM_NPC_DIR + npcD.BasePrefName));
		BaseObj.GetComponent<NPCManager>().InitNPC(charaBaseTrans, charaPosi, charaMagnify);
	}

	public void OnClickClose() {
		Destroy(gameObject);
	}



}
