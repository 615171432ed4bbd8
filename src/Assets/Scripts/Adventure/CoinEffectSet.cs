/*
 * Coin burst effect: it reparents under "mobSet", plays the coin drop sound after 1.2 s, destroys
 * itself after 3 s, and scrolls left with the background while the battle process reports it
 * moving.
 */
using UnityEngine;

public class CoinEffectSet : MonoBehaviour {

	private float scrollSpeed;

	void Awake () 
	{
		transform.SetParent(GameObject.Find("mobSet").transform , false);
        // scrollSpeed is read only once here, so later speed changes don't affect this coin set.
        scrollSpeed = GameObject.FindGameObjectWithTag("AdventureProc").GetComponent<AdventureBattleProc>().scrollSpeed;
        Invoke("PlayCoinSound", 1.2f);
		Invoke("DestroyCoinSet",3f);
	}

	private void PlayCoinSound()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.COIN_DROP,0.7f);
	}

	private void DestroyCoinSet()
	{
		Destroy(gameObject);
	}

	// Update is called once per frame
	void Update () 
	{
        if (GameObject.FindGameObjectWithTag("AdventureProc").GetComponent<AdventureBattleProc>().backgroundMoveFlg)
        {
            transform.Translate(Vector2.left * scrollSpeed * Time.deltaTime);
        }
	}
}
