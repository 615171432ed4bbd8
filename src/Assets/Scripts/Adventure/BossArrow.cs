/*
 * Moves one boss arrow prompt leftward under "mobSet", starting from a fixed point and showing a
 * random direction sprite. Once it passes the left edge of the attack range, it raises the boss's
 * attack count and gauge, removes itself from the battle's monster list and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossArrow : MonoBehaviour {

	private AdventureBattleProc advBtlProc;
    private BossManager bossManager;

	public Image arrowImage;

    public int arrowDir;

	public Sprite[] arrowSprites;

	private Vector2 START_POSI = new Vector2(350f, 0f);

	//攻撃判定の座標
	private float[] ATTACK_RANGE_X = {-55f,24.2f};

	private bool rangeOutFlg;

	void Start () {
		gameObject.name = "bossArrow";
		advBtlProc = GameObject.FindGameObjectWithTag("AdventureProc").GetComponent<AdventureBattleProc>();
		transform.SetParent(GameObject.Find("mobSet").transform, false);
        bossManager = GameObject.Find("boss").GetComponent<BossManager>();
        InitialArrow();
	}

	public void InitialArrow()
    {
        transform.localPosition = START_POSI;
        SetArrow();
    }

	private void SetArrow()
	{
        // Random.Range with int arguments excludes the upper bound, so arrowDir is 0 to 3 and
        // arrowSprites needs at least four entries.
        arrowDir = Random.Range(0, 4);
		
		arrowImage.sprite = arrowSprites[arrowDir];
	}

	public void VanishArrow()
	{
        bossManager.attackCount++;
        bossManager.AddBossAtkGage();
		advBtlProc.RemoveFirstMonsterToArray(gameObject);
		Destroy(gameObject);
	}

	void Update () {

		// rangeOutFlg makes VanishArrow run only once, since Destroy only takes effect after the
		// current frame.
		if(!rangeOutFlg)
		{
			if(transform.localPosition.x < ATTACK_RANGE_X[0])
			{
				rangeOutFlg = true;
				VanishArrow();
			}
		}

		transform.Translate(Vector2.left * Time.deltaTime * 1.5f);
	}
}
