/*
 * Places an NPC under a parent with a given position and uniform scale, and switches its face
 * sprite by FACE value.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// NPC（イベント・アルバム）の表示
/// </summary>
public class NPCManager : MonoBehaviour {

	public enum FACE { NORMAL, LAUGH, ANGRY, CRY, SHY, FRET, SURPRISE, DEPRESS }

	public Image face;				// 顔
	public Sprite[] faceSprites;	// 表情（FACEの順）

	// 親の下に位置と倍率を決めて置く
	public void InitNPC(Transform parent, Vector2 position, float magnify)
	{
		transform.SetParent(parent, false);
		transform.localPosition = position;
		transform.localScale = new Vector3(magnify, magnify, 1f);
	}

	// 表情を変える
	public void SetFace(FACE faceType)
	{
		// faceSprites needs one sprite for each FACE value in declaration order, eight in all; a
		// shorter array throws here.
		face.sprite = faceSprites[(int)faceType];
	}
}
