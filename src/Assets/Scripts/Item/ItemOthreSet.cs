/*
 * On Start, resets the sheet's scale to 1 and sets its local position to (0, 1708).
 */
using UnityEngine;

public class ItemOthreSet : MonoBehaviour
{
	void Awake()
	{
	}

	void Start()
	{
		transform.localScale = new Vector2(1.0f, 1.0f);
		transform.localPosition = new Vector2(0f, 1708.0f);
	}
}
