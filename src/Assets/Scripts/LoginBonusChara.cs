/*
 * Animates the login-bonus receptionist. Awake loads the walk, stop and banzai sprites from
 * Resources. ChangeStatus sets the action, resets the timer and shows that action's first sprite.
 * Update then cycles the walk frames, and only while walking.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ログインボーナスの受付嬢
/// </summary>
public class LoginBonusChara : MonoBehaviour {

	private float walkChangeTime = 0.2f;

	private string MINICHARA_DIR = "MiniChara/LoginBonus/";
	private string[] MINICHARA_FILE_WALK = { "walk_0", "walk_1" };
	private string MINICHARA_FILE_STOP = "stop";
	private string MINICHARA_FILE_BANZAI = "banzai";

	public Image charaImg;
	private CHARA_ACTION action = CHARA_ACTION.STOP;
	private int walkFlg;
	private float actionTimer;

	private Sprite[] sprite_walks;
	private Sprite sprite_stop;
	private Sprite sprite_banzai;

	public enum CHARA_ACTION { WALK, STOP, BANZAI }

	void Awake()
	{
		sprite_walks = new Sprite[MINICHARA_FILE_WALK.Length];
		for (int i = 0; i < MINICHARA_FILE_WALK.Length; i++)
		{
			sprite_walks[i] = Resources.Load<Sprite>(MINICHARA_DIR + MINICHARA_FILE_WALK[i]);
		}
		sprite_stop = Resources.Load<Sprite>(MINICHARA_DIR + MINICHARA_FILE_STOP);
		sprite_banzai = Resources.Load<Sprite>(MINICHARA_DIR + MINICHARA_FILE_BANZAI);
	}

	public void ChangeStatus(CHARA_ACTION toAction)
	{
		// Resetting the timer gives the first frame of a new action a full walkChangeTime.
		actionTimer = 0;
		action = toAction;

		switch (action)
		{
		case CHARA_ACTION.WALK:
			// ChangeStatus does not reset walkFlg, so the next frame change continues from its
			// last value.
			charaImg.sprite = sprite_walks[0];
			break;
		case CHARA_ACTION.STOP:
			charaImg.sprite = sprite_stop;
			break;
		case CHARA_ACTION.BANZAI:
			charaImg.sprite = sprite_banzai;
			break;
		}
	}

	// 歩いている間はコマを切り替える
	void Update () {
		if (action != CHARA_ACTION.WALK) return;

		actionTimer += Time.deltaTime;
		if (actionTimer >= walkChangeTime)
		{
			// The timer is set to zero, not reduced by walkChangeTime, so any time left over is
			// dropped.
			actionTimer = 0;
			// With two walk frames, walkFlg goes 0, 1, 0, 1 and so on, changing about every 0.2
			// seconds.
			walkFlg = (walkFlg + 1) % sprite_walks.Length;
			charaImg.sprite = sprite_walks[walkFlg];
		}
	}
}
