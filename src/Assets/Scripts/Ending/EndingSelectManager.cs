/*
 * Decides which ending the active girl reaches. Start runs CheckEnding, which adds each base stat
 * to its item bonus, tests the girl against one threshold row per ending, and collects every
 * ending she qualifies for in endingList, always appending VILLAGER last. A villager-only, bad,
 * brave or satan result spawns the EndingManager window at once and destroys this object. Any
 * other result shows the selection list, whose rows, buttons and popup read endingList and
 * ENDING_NAME back through the object named EndingSelectManager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EndingSelectManager : MonoBehaviour
{
    GameObject game;
    GameData gameData;

    public GameObject endingWindow;
    public GameObject endingSelectParts;
    public Transform endingSelectPlace;

    /// <summary>
    /// Set by CheckEnding for the endings that bypass the selection list. Its final branch uses
    /// them to decide which of those endings plays.
    /// </summary>
    bool bad_1_flg = false;
    bool bad_2_flg = false;
    bool brave_flg = false;
    bool satan_flg = false;

    /// <summary>
    /// Ending ids, boxed as int, in the order CheckEnding tested them. EndingSelectScrollView sizes
    /// the list from Count, and EndingSelectButton reads one id per row.
    /// </summary>
    public ArrayList endingList = new ArrayList();

    /// <summary>
    /// Each value is an index into ENDING_NAME, into the EndingData rows read by
    /// EndingManager.StartEnding, and into gameData.unlockEndingData, so members must keep their
    /// positions. The enum and ENDING_NAME both hold 37 entries in the same order.
    /// </summary>
    public enum END_NAME {
        QWEEN,
        PRINCESS,
        BRAVE,
        SATAN,
        WEDDING,
        BAD_1,
        BAD_2,
        PALADIN,
        GENERAL,
        KNIGHT,
        LARGE_MAGE,
        STRATEGIST,
        MAGICIAN,
        SNIPER,
        RANGER,
        HUNTER,
        DANCER,
        DIVA,
        BARD,
        VALKYRIE,
        BISHOP,
        PRIEST,
        MASTER_BLACK_SMITH,
        ETERNAL_ALCHEMIST,
        MASTER_HUNTER,
        ORCHESTRA_LEADER,
        MASTER_TAMER,
        ITEM_MASTER,
        LARGE_FARMERS,
        SCHOLAR,
        MAID_CHEF,
        VIGILANTE_LEADER,
        AKASHIC_RECORDER,
        TRICKSTER,
        MISTRESS,
        SISTER,
        VILLAGER,
    }

    /// <summary>
    /// Each row lists, in order, strength, intelligence, dextality, appeal, moral, renown and hart.
    /// JudgeStatus reads only the first six values. The brave, queen, princess, satan and wedding
    /// rows are compared inline, where some entries act as lower bounds and others as upper bounds.
    /// </summary>
    int[] qweenEndStatus = new int[] { 2000, 2000, 2000, 2000, 2000, 1000, 600 };
    int[] princessEndStatus = new int[] { 1500, 1500, 1500, 1500, 1500, 1000, 400 };
    int[] braveEndStatus = new int[] { 2300, 2300, 2300, 2300, 2300, 1000, 1000 };
    int[] satanEndStatus = new int[] { 2000, 0, 0, 2000, -1000, 0, 0 };
    int[] weddingEndStatus = new int[] { 0, 0, 0, 2000, 2000, 100, 1000 };
    int[] bad1EndStatus = new int[] { 0, 0, 0, 0, 0, 0, 500 };
    int[] bad2EndStatus = new int[] { 0, 0, 0, 0, 0, 0, 0 };
    int[] paladinEndStatus = new int[] { 2500, 1000, 1000, 1000, 1000, 800, 0 };
    int[] generalEndStatus = new int[] { 2000, 500, 0, 0, 500, 500, 0 };
    int[] knightEndStatus = new int[] { 1000, 0, 0, 0, 0, 300, 0 };
    int[] largemageEndStatus = new int[] { 1000, 2500, 1000, 1000, 1000, 800, 0 };
    int[] strategistEndStatus = new int[] { 0, 2000, 0, 500, 500, 500, 0 };
    int[] magicianEndStatus = new int[] { 0, 1000, 0, 0, 0, 300, 0 };
    int[] sniperEndStatus = new int[] { 1000, 1000, 2500, 1000, 1000, 800, 0 };
    int[] rangerEndStatus = new int[] { 500, 500, 2000, 0, 0, 500, 0 };
    int[] hunterEndStatus = new int[] { 0, 0, 1000, 0, 0, 300, 0 };
    int[] dancerEndStatus = new int[] { 1000, 1000, 1000, 2500, 1000, 800, 0 };
    int[] divaEndStatus = new int[] { 0, 0, 500, 2000, 500, 500, 0 };
    int[] bardEndStatus = new int[] { 0, 0, 0, 1000, 0, 300, 0 };
    int[] valkyrieEndStatus = new int[] { 1000, 1000, 1000, 1000, 2500, 800, 0 };
    int[] bishopEndStatus = new int[] { 0, 500, 0, 500, 2000, 500, 0 };
    int[] priestEndStatus = new int[] { 0, 0, 0, 0, 1000, 300, 0 };
    int[] masterBlackSmithEndStatus = new int[] { 3000, 0, 0, 0, 0, 800, 0 };
    int[] eternalAlchemistEndStatus = new int[] { 0, 3000, 0, 0, 0, 800, 0 };
    int[] masterHunterEndStatus = new int[] { 0, 0, 3000, 0, 0, 800, 0 };
    int[] orchestraLeaderEndStatus = new int[] { 0, 0, 0, 3000, 0, 800, 0 };
    int[] masterTamerEndStatus = new int[] { 0, 0, 0, 0, 3000, 800, 0 };
    int[] itemMasterEndStatus = new int[] { 1500, 1500, 0, 0, 0, 800, 0 };
    int[] largeFarmersEndStatus = new int[] { 1500, 0, 1500, 0, 0, 800, 0 };
    int[] scholarEndStatus = new int[] { 0, 1500, 1500, 0, 0, 800, 0 };
    int[] maidChefEndStatus = new int[] { 0, 1500, 0, 0, 1500, 800, 0 };
    int[] vigilanteLeaderEndStatus = new int[] { 2000, 0, 0, 0, 1500, 800, 0 };
    int[] akashicRecorderEndStatus = new int[] { 0, 1500, 0, 1500, 1000, 800, 0 };
    int[] tricksterEndStatus = new int[] { 1500, 0, 2000, 0, 0, 800, 0 };
    int[] mistressEndStatus = new int[] { 0, 0, 1000, 2000, 0, 800, 0 };
    int[] sisterEndStatus = new int[] { 0, 1000, 0, 1000, 2000, 800, 0 };
    int[] villagerEndStatus = new int[] { 0, 0, 0, 0, 0, 0, 0 };

    /// <summary>
    /// Display names, indexed by END_NAME value. The list rows and the confirmation popup read them
    /// from here.
    /// </summary>
    public string[] ENDING_NAME = { "クイーン", "プリンセス", "勇者", "魔王", "結婚", "バッドエンド１", "バッドエンド２",
        "パラディン", "ジェネラル", "騎士", "大魔道士", "軍師", "マジシャン", "スナイパー", "レンジャー", "ハンター", "舞姫",
        "歌姫", "吟遊詩人", "ヴァルキリー", "司教", "司祭", "マスターブラックスミス", "永遠の錬金術師", "マスターハンター",
        "楽団団長", "マスターテイマー", "アイテムマスター", "大農家", "学者", "メイド長", "自警団長", "アカシックレコーダー",
        "ピエロ", "女主人", "シスター", "村娘" };

    private void Awake() {
        this.name = "EndingSelectManager";
        // The fixed object name matters: EndingSelectButton, EndingSelectPopup and
        // EndingSelectScrollView all find this component with
        // GameObject.Find("EndingSelectManager").
        this.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform, false);

        game = GameObject.FindGameObjectWithTag("GameData");
        gameData = game.GetComponent<GameData>();
    }

    // Use this for initialization
    void Start()
    {
        CheckEnding();
    }

    void CheckEnding() {
        // The object is hidden first so nothing shows when an automatic ending takes over. Only
        // the selection branch at the end activates it again.
        this.gameObject.SetActive(false);
        int statusStrength = gameData.activeGirl.strength + gameData.activeGirl.itemStr;
        int statusIntelligence = gameData.activeGirl.intelligence + gameData.activeGirl.itemInt;
        int statusDextality = gameData.activeGirl.dextality + gameData.activeGirl.itemDex;
        int statusAppeal = gameData.activeGirl.appeal + gameData.activeGirl.itemApeal;
        int statusMoral = gameData.activeGirl.moral + gameData.activeGirl.itemMoral;
        // Renown and hart have no item bonus and are used as stored.
        int statusRenown = gameData.activeGirl.renown;
        int statusHart = gameData.activeGirl.hart;

        //ブレイブ
        if (statusStrength >= braveEndStatus[0] && statusIntelligence >= braveEndStatus[1]
                && statusDextality >= braveEndStatus[2] && statusAppeal >= braveEndStatus[3]
                && statusMoral >= braveEndStatus[4] && statusRenown >= braveEndStatus[5]
                && statusHart >= braveEndStatus[6]) {
            // Brave needs all seven values at or above its row, for example 2300 in each stat with
            // renown and hart at 1000. Its row is at or above the queen and princess rows in every
            // column, so a brave girl also puts both of those in the list.
            endingList.Add((int)END_NAME.BRAVE);
            brave_flg = true;
        }

        //クイーン
        if (statusStrength >= qweenEndStatus[0] && statusIntelligence >= qweenEndStatus[1]
            && statusDextality >= qweenEndStatus[2] && statusAppeal >= qweenEndStatus[3]
                && statusMoral >= qweenEndStatus[4] && statusRenown >= qweenEndStatus[5]
                && statusHart >= qweenEndStatus[6]) {
            endingList.Add((int)END_NAME.QWEEN);
        }

        //プリンセス
        if (statusStrength >= princessEndStatus[0] && statusIntelligence >= princessEndStatus[1]
            && statusDextality >= princessEndStatus[2] && statusAppeal >= princessEndStatus[3]
            && statusMoral >= princessEndStatus[4] && statusRenown >= princessEndStatus[5]
                && statusHart >= princessEndStatus[6]) {
            endingList.Add((int)END_NAME.PRINCESS);
        }

        // Satan tests strength and appeal from below and moral and hart from above. Strength 2100,
        // appeal 2000, moral -1000 and hart 0 qualify whatever intelligence, dextality and renown
        // are. Moral at or below -1000 rules out brave, which needs 2300.
        if (statusStrength >= satanEndStatus[0] && statusAppeal >= satanEndStatus[3]
                && statusMoral <= satanEndStatus[4] && statusHart <= satanEndStatus[6]) {
            endingList.Add((int)END_NAME.SATAN);
            satan_flg = true;
        }

        //ウエディング
        if (statusAppeal >= weddingEndStatus[3] && statusMoral >= weddingEndStatus[4]
                && statusRenown <= weddingEndStatus[5] && statusHart >= weddingEndStatus[6]) {
            // Wedding caps renown at 100 instead of requiring it, so high renown rules it out even
            // with appeal and moral at 2000 and hart at 1000.
            endingList.Add((int)END_NAME.WEDDING);
        }

        // Three or more negative stat totals mark BAD_1, and two or more mark BAD_2. Every BAD_1
        // girl therefore also has bad_2_flg set, and the final branch checks BAD_1 first.
        if (JudgeBadEnd(3)) {
            endingList.Add((int)END_NAME.BAD_1);
            bad_1_flg = true;
        }

        if (JudgeBadEnd(2)) {
            endingList.Add((int)END_NAME.BAD_2);
            bad_2_flg = true;
        }

        // From here on the rows go through JudgeStatus, where a 0 threshold still demands a
        // non-negative total. A knight with strength 1200 and renown 300 fails if intelligence is
        // -5.
        if (JudgeStatus(paladinEndStatus)) {
            endingList.Add((int)END_NAME.PALADIN);
        }

        if (JudgeStatus(generalEndStatus)) {
            endingList.Add((int)END_NAME.GENERAL);
        }

        if (JudgeStatus(knightEndStatus)) {
            endingList.Add((int)END_NAME.KNIGHT);
        }

        if (JudgeStatus(largemageEndStatus)) {
            endingList.Add((int)END_NAME.LARGE_MAGE);
        }

        if (JudgeStatus(strategistEndStatus)) {
            endingList.Add((int)END_NAME.STRATEGIST);
        }

        if (JudgeStatus(magicianEndStatus)) {
            endingList.Add((int)END_NAME.MAGICIAN);
        }

        if (JudgeStatus(sniperEndStatus)) {
            endingList.Add((int)END_NAME.SNIPER);
        }

        if (JudgeStatus(rangerEndStatus)) {
            endingList.Add((int)END_NAME.RANGER);
        }

        if (JudgeStatus(hunterEndStatus)) {
            endingList.Add((int)END_NAME.HUNTER);
        }

        if (JudgeStatus(dancerEndStatus)) {
            endingList.Add((int)END_NAME.DANCER);
        }

        if (JudgeStatus(divaEndStatus)) {
            endingList.Add((int)END_NAME.DIVA);
        }

        if (JudgeStatus(bardEndStatus)) {
            endingList.Add((int)END_NAME.BARD);
        }

        if (JudgeStatus(valkyrieEndStatus)) {
            endingList.Add((int)END_NAME.VALKYRIE);
        }

        if (JudgeStatus(bishopEndStatus)) {
            endingList.Add((int)END_NAME.BISHOP);
        }

        if (JudgeStatus(priestEndStatus)) {
            endingList.Add((int)END_NAME.PRIEST);
        }

        // Job-rank endings also need rankJob at 3 in their own slot, from 0 for master black smith
        // up to 13 for sister, following the END_NAME order.
        if (JudgeStatus(masterBlackSmithEndStatus) && gameData.activeGirl.rankJob[0] == 3) {
            endingList.Add((int)END_NAME.MASTER_BLACK_SMITH);
        }

        if (JudgeStatus(eternalAlchemistEndStatus) && gameData.activeGirl.rankJob[1] == 3) {
            endingList.Add((int)END_NAME.ETERNAL_ALCHEMIST);
        }

        if (JudgeStatus(masterHunterEndStatus) && gameData.activeGirl.rankJob[2] == 3) {
            endingList.Add((int)END_NAME.MASTER_HUNTER);
        }

        if (JudgeStatus(orchestraLeaderEndStatus) && gameData.activeGirl.rankJob[3] == 3) {
            endingList.Add((int)END_NAME.ORCHESTRA_LEADER);
        }

        if (JudgeStatus(masterTamerEndStatus) && gameData.activeGirl.rankJob[4] == 3) {
            endingList.Add((int)END_NAME.MASTER_TAMER);
        }

        if (JudgeStatus(itemMasterEndStatus) && gameData.activeGirl.rankJob[5] == 3) {
            endingList.Add((int)END_NAME.ITEM_MASTER);
        }

        if (JudgeStatus(largeFarmersEndStatus) && gameData.activeGirl.rankJob[6] == 3) {
            endingList.Add((int)END_NAME.LARGE_FARMERS);
        }

        if (JudgeStatus(scholarEndStatus) && gameData.activeGirl.rankJob[7] == 3) {
            endingList.Add((int)END_NAME.SCHOLAR);
        }

        if (JudgeStatus(maidChefEndStatus) && gameData.activeGirl.rankJob[8] == 3) {
            endingList.Add((int)END_NAME.MAID_CHEF);
        }

        if (JudgeStatus(vigilanteLeaderEndStatus) && gameData.activeGirl.rankJob[9] == 3) {
            endingList.Add((int)END_NAME.VIGILANTE_LEADER);
        }

        if (JudgeStatus(akashicRecorderEndStatus) && gameData.activeGirl.rankJob[10] == 3) {
            endingList.Add((int)END_NAME.AKASHIC_RECORDER);
        }

        if (JudgeStatus(tricksterEndStatus) && gameData.activeGirl.rankJob[11] == 3) {
            endingList.Add((int)END_NAME.TRICKSTER);
        }

        if (JudgeStatus(mistressEndStatus) && gameData.activeGirl.rankJob[12] == 3) {
            endingList.Add((int)END_NAME.MISTRESS);
        }

        if (JudgeStatus(sisterEndStatus) && gameData.activeGirl.rankJob[13] == 3) {
            endingList.Add((int)END_NAME.SISTER);
        }

        // Villager is added unconditionally, so the list is never empty and a Count of 1 means
        // nothing else qualified.
        endingList.Add((int)END_NAME.VILLAGER);


        // The automatic endings take priority in this order: villager alone, then BAD_1, BAD_2,
        // BRAVE, SATAN. Each one spawns the ending window, starts it with the chosen id and
        // destroys this manager, whatever else is in endingList.
        if (endingList.Count == 1) {
            GameObject endingTmp = (GameObject)Instantiate(endingWindow);
            endingTmp.GetComponent<EndingManager>().StartEnding((int)END_NAME.VILLAGER);
            Destroy(this.gameObject);
        } else if (bad_1_flg) {
            GameObject endingTmp = (GameObject)Instantiate(endingWindow);
            endingTmp.GetComponent<EndingManager>().StartEnding((int)END_NAME.BAD_1);
            Destroy(this.gameObject);
        } else if (bad_2_flg) {
            GameObject endingTmp = (GameObject)Instantiate(endingWindow);
            endingTmp.GetComponent<EndingManager>().StartEnding((int)END_NAME.BAD_2);
            Destroy(this.gameObject);
        } else if (brave_flg) {
            GameObject endingTmp = (GameObject)Instantiate(endingWindow);
            endingTmp.GetComponent<EndingManager>().StartEnding((int)END_NAME.BRAVE);
            Destroy(this.gameObject);
        } else if (satan_flg) {
            GameObject endingTmp = (GameObject)Instantiate(endingWindow);
            endingTmp.GetComponent<EndingManager>().StartEnding((int)END_NAME.SATAN);
            Destroy(this.gameObject);
        } else {
            // Every other result lets the player choose: the manager is shown again, the selection
            // music starts, and the list prefab is placed under endingSelectPlace.
            this.gameObject.SetActive(true);
			SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.ENDING_SELECT, 0.6f, true);
            GameObject endingSelectObj = (GameObject)Instantiate(endingSelectParts);
            endingSelectObj.transform.SetParent(endingSelectPlace, false);
        }
    }

    /// <param name="necessaryStatus">Necessary status.</param>
    private bool JudgeStatus(int[] necessaryStatus) {
        int statusStrength = gameData.activeGirl.strength + gameData.activeGirl.itemStr;
        int statusIntelligence = gameData.activeGirl.intelligence + gameData.activeGirl.itemInt;
        int statusDextality = gameData.activeGirl.dextality + gameData.activeGirl.itemDex;
        int statusAppeal = gameData.activeGirl.appeal + gameData.activeGirl.itemApeal;
        int statusMoral = gameData.activeGirl.moral + gameData.activeGirl.itemMoral;
        int statusRenown = gameData.activeGirl.renown;

        // True only when each of the six totals reaches its threshold; hart, at
        // necessaryStatus[6], is never read here. For priest ({0,0,0,0,1000,300}), moral 1000 and
        // renown 300 pass as long as no other stat total is negative.
        if (statusStrength >= necessaryStatus[0] && statusIntelligence >= necessaryStatus[1]
            && statusDextality >= necessaryStatus[2] && statusAppeal >= necessaryStatus[3]
            && statusMoral >= necessaryStatus[4] && statusRenown >= necessaryStatus[5]) {
            return true;
        }
        return false;
    }

    /// <param name="num">Number.</param>
    private bool JudgeBadEnd(int num) {
        int statusStrength = gameData.activeGirl.strength + gameData.activeGirl.itemStr;
        int statusIntelligence = gameData.activeGirl.intelligence + gameData.activeGirl.itemInt;
        int statusDextality = gameData.activeGirl.dextality + gameData.activeGirl.itemDex;
        int statusAppeal = gameData.activeGirl.appeal + gameData.activeGirl.itemApeal;
        int statusMoral = gameData.activeGirl.moral + gameData.activeGirl.itemMoral;
        int minusCount = 0;

        // Counts how many of the five item-adjusted stats are below zero; zero does not count, and
        // renown and hart are left out. Strength -10, intelligence -5 and dextality -1 give a
        // minusCount of 3, so JudgeBadEnd(3) and JudgeBadEnd(2) both return true.
        if (statusStrength < 0) {
            ++minusCount;
        }
        if (statusIntelligence < 0) {
            ++minusCount;
        }
        if (statusDextality < 0) {
            ++minusCount;
        }
        if (statusAppeal < 0) {
            ++minusCount;
        }
        if (statusMoral < 0) {
            ++minusCount;
        }

        if (num <= minusCount) {
            return true;
        }
        return false;
    }
}
