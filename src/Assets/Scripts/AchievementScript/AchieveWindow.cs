/*
 * Builds the achievement list popup, with one row per tracked achievement showing its name, a
 * trophy per rank, the next reward and a progress bar toward the next threshold. Start fetches the
 * tagged GameData and calls the row builders in a fixed order, which is the order on screen. Each
 * builder fills an AchieveListItem from AchieveManager's reward and threshold tables and from
 * GameData's current rank and progress value. It then hands the item to SetAchieveListItem, which
 * instantiates and fills the row prefab.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchieveWindow : MonoBehaviour {

    //リストアイテム用クラス
    private class AchieveListItem {
        public string achieveName;
        /// <summary>
        /// Number of ranks reached, from 0 up to maxRank; nextExp is the threshold used as the
        /// bar's maximum.
        /// </summary>
        public int nowRank;
        public int maxRank;
        public AchieveManager.REWARD_TYPE rewardType;
        public int rewardQuantity;
        public int nowExp;
        public int nextExp;
    }

    private GameData gameData;
    public Transform achieveListTransform;          //実績アイテム親オブジェクト
    public GameObject achieveListItemPref;          //実績アイテムのプレハブ
    public Sprite[] rankTrophySprites;              //達成ランクトロフィー画像
    public GameObject trophyItemPref;               //現在までのランクのプレハブ
    public Sprite[] rewardIconSprites;              //報酬画像
    public Sprite achieveCompRewardSprite;          //最終報酬達成画像
    /// <summary>
    /// Row title prefixes, indexed by the builders in the order status, status total, ending, item
    /// count, job, adventure, tournament, play time.
    /// </summary>
    string[] ACHIEVE_NAME_MESSAGES = {"【ステータス】",
                                      "【ステータス合計】",
                                      "【エンディング種類】",
                                      "【アイテム取得数】",
                                      "【バイトランク】",
                                      "【冒険回数】",
                                      "【大会優勝】",
                                      "【プレイ時間（分）】" };

    //親子関係を再設定する
    void Awake() {
        gameObject.name = "AchievementWindow";
        // Passing false keeps the prefab's local layout values instead of preserving world
        // position under the popup parent.
        gameObject.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform, false);

        if (GoogleAnalytics.instance) {
            GoogleAnalytics.instance.LogScreen("AchieveWindow");
        }
    }

    //実績リストアイテムを表示する
    void Start() {
        // GameData is found by tag once here and then read by every builder.
        gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
        // One status row per entry in achieve_rank_status; index i also selects the stat in
        // SetAchieveListDataStatus.
        for (int i = 0; i < gameData.achieve_rank_status.Length; i++) {
            SetAchieveListDataStatus(i);
        }
        SetAchieveListDataStatusTotal();
        SetAchieveListDataEnding();
        SetAchieveListDataItemCount();
        for (int i = 0; i < gameData.achieve_rank_job.Length; i++) {
            SetAchieveListDataJobs(i);
        }
        SetAchieveListDataAdventure();
        // Battle is built before dance, so its row appears first.
        SetAchieveListDataTornament(AchieveManager.FESTIVAL_TYPE.BATTLE);
        SetAchieveListDataTornament(AchieveManager.FESTIVAL_TYPE.DANCE);
        SetAchieveListDataPlayTime();
    }

    //ステータスランキングを表示する
    void SetAchieveListDataStatus(int statusType) {
        AchieveListItem item = new AchieveListItem();
        item.achieveName = ACHIEVE_NAME_MESSAGES[0] + AchieveManager.REWARD_MSG_STATUS[statusType];
        // The rank count is the length of the reward table, one entry per rank. For example, with
        // five entries at rank 2, the row targets THRESHOLD_STATUS[2] and offers REWARD_STATUS[2]
        // gold. At rank 5 it shows THRESHOLD_STATUS[4], the last threshold.
        item.maxRank = AchieveManager.REWARD_STATUS.Length;
        item.nowRank = gameData.achieve_rank_status[statusType];
        // nowRank must lie between 0 and maxRank. At maxRank, the last threshold is read at index
        // rank - 1 and no reward is set.
        if (item.maxRank == item.nowRank) {
            item.nextExp = AchieveManager.THRESHOLD_STATUS[gameData.achieve_rank_status[statusType] - 1];
        } else {
            item.rewardType = AchieveManager.REWARD_TYPE.GOLD;
            item.rewardQuantity = AchieveManager.REWARD_STATUS[gameData.achieve_rank_status[statusType]];
            item.nextExp = AchieveManager.THRESHOLD_STATUS[gameData.achieve_rank_status[statusType]];
        }
        int statusSum = 0;
        // Indices 0 to 4 pick strength, intelligence, dextality, appeal and moral; any other index
        // leaves progress at 0.
        switch (statusType) {
            case 0:
                statusSum = gameData.activeGirl.strength;
                break;
            case 1:
                statusSum = gameData.activeGirl.intelligence;
                break;
            case 2:
                statusSum = gameData.activeGirl.dextality;
                break;
            case 3:
                statusSum = gameData.activeGirl.appeal;
                break;
            case 4:
                statusSum = gameData.activeGirl.moral;
                break;
            default:
                break;
        }
        item.nowExp = statusSum;
        SetAchieveListItem(item);
    }

    //ステータス合計ランキングを表示する
    void SetAchieveListDataStatusTotal() {
        AchieveListItem item = new AchieveListItem();
        item.achieveName = ACHIEVE_NAME_MESSAGES[1];
        item.maxRank = AchieveManager.REWARD_STATUS_TOTAL.Length;
        item.nowRank = gameData.achieve_rank_status_sum;
        if (item.maxRank == item.nowRank) {
            item.nextExp = AchieveManager.THRESHOLD_STATUS_TOTAL[gameData.achieve_rank_status_sum - 1];
        } else {
            item.rewardType = AchieveManager.REWARD_TYPE.GOLD;
            item.rewardQuantity = AchieveManager.REWARD_STATUS_TOTAL[gameData.achieve_rank_status_sum];
            item.nextExp = AchieveManager.THRESHOLD_STATUS_TOTAL[gameData.achieve_rank_status_sum];
        }
        // Progress is the sum of the same five stats used by the single-status rows.
        item.nowExp = gameData.activeGirl.strength + gameData.activeGirl.intelligence + gameData.activeGirl.dextality + gameData.activeGirl.appeal + gameData.activeGirl.moral;
        SetAchieveListItem(item);
    }

    //到達エンディングランキングを表示する
    void SetAchieveListDataEnding() {
        AchieveListItem item = new AchieveListItem();
        item.achieveName = ACHIEVE_NAME_MESSAGES[2];
        item.maxRank = AchieveManager.REWARD_ENDING.Length;
        item.nowRank = gameData.achieve_rank_ending;
        if (item.maxRank == item.nowRank) {
            item.nextExp = AchieveManager.THRESHOLD_ENDING[gameData.achieve_rank_ending - 1];
        } else {
            item.rewardType = AchieveManager.REWARD_TYPE.CRYSTAL;
            item.rewardQuantity = AchieveManager.REWARD_ENDING[gameData.achieve_rank_ending];
            item.nextExp = AchieveManager.THRESHOLD_ENDING[gameData.achieve_rank_ending];
        }
        int endingSum = 0;
        // Progress is the number of true flags in unlockEndingData.
        for (int i = 0; i < gameData.unlockEndingData.Length; i++) {
            if (gameData.unlockEndingData[i]) {
                endingSum++;
            }
        }
        item.nowExp = endingSum;
        SetAchieveListItem(item);
    }

    //アイテム取得数ランキングを表示する
    void SetAchieveListDataItemCount() {
        AchieveListItem item = new AchieveListItem();
        item.achieveName = ACHIEVE_NAME_MESSAGES[3];
        item.maxRank = AchieveManager.REWARD_ITEM_COUNT.Length;
        item.nowRank = gameData.achieve_rank_item_count;
        if (item.maxRank == item.nowRank) {
            item.nextExp = AchieveManager.THRESHOLD_ITEM_COUNT[gameData.achieve_rank_item_count - 1];
        } else {
            item.rewardType = AchieveManager.REWARD_TYPE.GOLD;
            item.rewardQuantity = AchieveManager.REWARD_ITEM_COUNT[gameData.achieve_rank_item_count];
            item.nextExp = AchieveManager.THRESHOLD_ITEM_COUNT[gameData.achieve_rank_item_count];
        }
        item.nowExp = gameData.totalItemCount;
        SetAchieveListItem(item);
    }

    //バイトランキングを表示する
    void SetAchieveListDataJobs(int jobType) {
        AchieveListItem item = new AchieveListItem();
        // jobType indexes both the job name table and the active girl's rankJob values used as
        // progress.
        item.achieveName = ACHIEVE_NAME_MESSAGES[4] + AchieveManager.MSG_JOB[jobType];
        item.maxRank = AchieveManager.REWARD_JOB_RANK.Length;
        item.nowRank = gameData.achieve_rank_job[jobType];
        if (item.maxRank == item.nowRank) {
            item.nextExp = AchieveManager.THRESHOLD_JOB_RANK[gameData.achieve_rank_job[jobType] - 1];
        } else {
            item.rewardType = AchieveManager.REWARD_TYPE.GOLD;
            item.rewardQuantity = AchieveManager.REWARD_JOB_RANK[gameData.achieve_rank_job[jobType]];
            item.nextExp = AchieveManager.THRESHOLD_JOB_RANK[gameData.achieve_rank_job[jobType]];
        }
        item.nowExp = gameData.activeGirl.rankJob[jobType];
        SetAchieveListItem(item);
    }

    //冒険回数ランキングを表示する
    void SetAchieveListDataAdventure() {
        AchieveListItem item = new AchieveListItem();
        item.achieveName = ACHIEVE_NAME_MESSAGES[5];
        item.maxRank = AchieveManager.REWARD_ADVENTURE.Length;
        item.nowRank = gameData.achieve_rank_adventure;
        if (item.maxRank == item.nowRank) {
            item.nextExp = AchieveManager.THRESHOLD_ADVENTURE[gameData.achieve_rank_adventure - 1];
        } else {
            item.rewardType = AchieveManager.REWARD_TYPE.BAG;
            item.rewardQuantity = AchieveManager.REWARD_ADVENTURE[gameData.achieve_rank_adventure];
            item.nextExp = AchieveManager.THRESHOLD_ADVENTURE[gameData.achieve_rank_adventure];
        }
        item.nowExp = gameData.adventureCount;
        SetAchieveListItem(item);
    }

    //大会優勝回数ランキングを表示する
    void SetAchieveListDataTornament(AchieveManager.FESTIVAL_TYPE type) {
        AchieveListItem item = new AchieveListItem();
        // The enum value indexes both the tournament name table and achieve_rank_festival; both
        // tournament types share the REWARD_FESTIVAL and THRESHOLD_FESTIVAL tables.
        item.achieveName = ACHIEVE_NAME_MESSAGES[6] + AchieveManager.MSG_TORNAMENT[(int)type];
        item.maxRank = AchieveManager.REWARD_FESTIVAL.Length;
        item.nowRank = gameData.achieve_rank_festival[(int)type];
        if (item.maxRank == item.nowRank) {
            item.nextExp = AchieveManager.THRESHOLD_FESTIVAL[gameData.achieve_rank_festival[(int)type] - 1];
        } else {
            item.rewardType = AchieveManager.REWARD_TYPE.GOLD;
            item.rewardQuantity = AchieveManager.REWARD_FESTIVAL[gameData.achieve_rank_festival[(int)type]];
            item.nextExp = AchieveManager.THRESHOLD_FESTIVAL[gameData.achieve_rank_festival[(int)type]];
        }
        switch (type) {
            case AchieveManager.FESTIVAL_TYPE.BATTLE:
                item.nowExp = gameData.battleTournamentVictoryCount;
                break;
            case AchieveManager.FESTIVAL_TYPE.DANCE:
                item.nowExp = gameData.danceTournamentVictoryCount;
                break;
            // Any other festival type leaves progress at 0.
            default:
                break;
        }
        SetAchieveListItem(item);
    }

    //プレイ時間ランキングを表示する
    void SetAchieveListDataPlayTime() {
        AchieveListItem item = new AchieveListItem();
        item.achieveName = ACHIEVE_NAME_MESSAGES[7];
        item.maxRank = AchieveManager.REWARD_PLAYTIME.Length;
        item.nowRank = gameData.achieve_rank_playtime;
        if (item.maxRank == item.nowRank) {
            item.nextExp = AchieveManager.THRESHOLD_PLAYTIME[gameData.achieve_rank_playtime - 1];
        } else {
            item.rewardType = AchieveManager.REWARD_TYPE.CRYSTAL;
            item.rewardQuantity = AchieveManager.REWARD_PLAYTIME[gameData.achieve_rank_playtime];
            item.nextExp = AchieveManager.THRESHOLD_PLAYTIME[gameData.achieve_rank_playtime];
        }
        item.nowExp = gameData.playTime;
        SetAchieveListItem(item);
    }

    //実績リストアイテムを表示する
    void SetAchieveListItem(AchieveListItem data) {
        GameObject go = Instantiate(achieveListItemPref) as GameObject; //インスタンスを作成し親オブジェクトを設定する
        go.transform.SetParent(achieveListTransform, false);

        //実績名を表示する
        go.transform.Find("txtAchieveName").GetComponent<Text>().text = data.achieveName;

        //達成ランクに合わせてトロフィー画像を設定する
        for (int i = 0; i < data.maxRank; i++) {
            GameObject goRankTrophy = Instantiate(trophyItemPref) as GameObject; //インスタンスを作成し親オブジェクトを設定する
            goRankTrophy.transform.SetParent(go.transform.Find("rankPlace"), false);
            if (i < (data.maxRank - data.nowRank)) {
                goRankTrophy.GetComponent<Image>().sprite = rankTrophySprites[0];
            } else {
                goRankTrophy.GetComponent<Image>().sprite = rankTrophySprites[1];
            }
        }

        //次の報酬アイコンを変更する（全て達成されていた場合はコンプリートの文言を表示する）
        bool compFlg = false;
        Sprite s = null;
        // A completed row shows the completion sprite and compImg and ignores rewardType.
        if(data.nowRank == data.maxRank) {
            s = achieveCompRewardSprite;
            go.transform.Find("compImg").gameObject.SetActive(true);
            compFlg = true;
        } else {
            // GOLD, CRYSTAL and BAG map to rewardIconSprites 0, 1 and 2; any other type leaves the
            // icon sprite null.
            switch (data.rewardType) {
                case AchieveManager.REWARD_TYPE.GOLD:
                    s = rewardIconSprites[0];
                    break;
                case AchieveManager.REWARD_TYPE.CRYSTAL:
                    s = rewardIconSprites[1];
                    break;
                case AchieveManager.REWARD_TYPE.BAG:
                    s = rewardIconSprites[2];
                    break;
                default:
                    break;
            }
        }
        go.transform.Find("imgNextRewardIcon").GetComponent<Image>().sprite = s;

        //次の報酬数量を変更する
        if (compFlg) {
            go.transform.Find("txtNextQuantity").GetComponent<Text>().enabled = false;
        } else {
            // The n0 format adds group separators and no decimals, e.g. 12345 shows as 12,345
            // under a culture that groups with commas.
            go.transform.Find("txtNextQuantity").GetComponent<Text>().text = data.rewardQuantity.ToString("n0");
        }

        //現在の経験値から量を決め、スライダーの現在量とテキストに現在量/最大量を表示する
        go.transform.Find("sldExp").GetComponent<Slider>().maxValue = (float)data.nextExp;
        go.transform.Find("sldExp").GetComponent<Slider>().value = (float)data.nowExp;
        go.transform.Find("txtExp").GetComponent<Text>().text = data.nowExp.ToString("n0") + "/" + data.nextExp.ToString("n0");
    }

    //画面を閉じる
    public void OnClickClose() {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
        // Every opening rebuilds all rows in Start, so nothing from this window carries over to
        // the next one.
        Destroy(this.gameObject);
    }
}
