/*
 * Resets the panel to unit scale and places it 1708 units up.
 */
using UnityEngine;

public class ItemAllSet : MonoBehaviour {
		void Awake(){
		}

		// Use this for initialization
		void Start () {
				transform.localScale = new Vector2(1,1);
				transform.localPosition = new Vector2(0,1708);
		}
}
