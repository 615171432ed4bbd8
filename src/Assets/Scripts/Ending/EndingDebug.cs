/*
 * Debug hooks that overwrite the active girl's base stats, renown and hart with a fixed profile,
 * set every job rank to 3, and spawn the endingSelect prefab under the main popup parent. The
 * methods differ only in the numbers they write.
 */
using UnityEngine;

public class EndingDebug : MonoBehaviour
{

    public GameObject endingSelect;

	private GameData gameData;

	void Start ()
	{
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();

	}

    public void CreateEndingSelect() {
        gameData.activeGirl.name = "アイウエオカキクケコ";
        // Compared with EndingSelectManager's thresholds, these base values (before item bonuses)
        // clear the brave, queen and princess rows and every job row.
        gameData.activeGirl.strength = 3000;
		gameData.activeGirl.intelligence = 3000;
		gameData.activeGirl.dextality = 3000;
		gameData.activeGirl.appeal = 3000;
        gameData.activeGirl.moral = 3000;
        gameData.activeGirl.renown = 1000;
        gameData.activeGirl.hart = 1000;

        // Rank 3 in every slot meets the rankJob[k] == 3 condition on all of EndingSelectManager's
        // job-rank endings.
        for (int i = 0; i < gameData.activeGirl.rankJob.Length; i++) {
            gameData.activeGirl.rankJob[i] = 3;
        }

        GameObject obj = (GameObject)Instantiate(endingSelect);
        obj.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform, false);
    }

    public void CreateEndingSelectForBad() {
        gameData.activeGirl.name = "アイウエオカキクケコ";
        // Five stats at -500 give five negative totals unless item bonuses lift them. That is
        // enough for both bad-end checks, which need three and two.
        gameData.activeGirl.strength = -500;
        gameData.activeGirl.intelligence = -500;
        gameData.activeGirl.dextality = -500;
        gameData.activeGirl.appeal = -500;
        gameData.activeGirl.moral = -500;
        gameData.activeGirl.renown = 0;
        gameData.activeGirl.hart = 0;

        for (int i = 0; i < gameData.activeGirl.rankJob.Length; i++) {
            gameData.activeGirl.rankJob[i] = 3;
        }

        GameObject obj = (GameObject)Instantiate(endingSelect);
        obj.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform, false);
    }

    public void CreateEndingSelectForSatan() {
        gameData.activeGirl.name = "アイウエオカキクケコ";
        // Strength and appeal at 2000, moral at -1000 and hart at 0 sit exactly on the satan row's
        // bounds, which compare moral and hart with <=.
        gameData.activeGirl.strength = 2000;
        gameData.activeGirl.intelligence = 1000;
        gameData.activeGirl.dextality = 1000;
        gameData.activeGirl.appeal = 2000;
        gameData.activeGirl.moral = -1000;
        gameData.activeGirl.renown = 0;
        gameData.activeGirl.hart = 0;

        for (int i = 0; i < gameData.activeGirl.rankJob.Length; i++) {
            gameData.activeGirl.rankJob[i] = 3;
        }

        GameObject obj = (GameObject)Instantiate(endingSelect);
        obj.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform, false);
    }
}
