/*
 * Holds the game's shared fixed values in one place: save-flag keys, music track keys, remote data
 * file URLs built on one domain, resource paths, scene object names, status limits, schedule
 * tuning, map coordinates, ad settings and several enums. Nothing here runs logic; other scripts
 * read these members by class name. The URL fields are built from DATA_DOMAIN once, when the class
 * is first initialized, so the domain choice is fixed for the run.
 */
using UnityEngine;

/// <summary>
/// Every member is const, static or a nested enum, so no instance of this component is needed to
/// read them; they are reached as Constant.NAME.
/// </summary>
public class Constant : MonoBehaviour {
	// savファイル名
	public const string BGM_FLG_NAME = "pokega2_sound_flg";
	/// <summary>
	/// Unlike most members these are const, so their values are copied into each caller at compile
	/// time; changing one needs the callers rebuilt too, and a renamed key no longer matches flags
	/// saved under the old name.
	/// </summary>
	public const string SE_FLG_NAME = "pokega2_se_flg";
	public const string VOICE_FLG_NAME = "pokega2_voice_flg";

	/// <summary>
	/// Bounds of the top frame: left to right spans 439 units (-220 to 219), and the bottom value
	/// 346.06 is larger than the top value 0.
	/// </summary>
	public const float TOP_FRAME_LEFT_X = -220f;
	public const float TOP_FRAME_RIGHT_X = 219f;
	public const float TOP_FRAME_TOP_Y = 0f;
	public const float TOP_FRAME_BOTTOM_Y = 346.06f;

	/// <summary>
	/// Each track key is a distinct lowercase value; note that the field BGM_PRE_ENDING holds just
	/// "ending".
	/// </summary>
	public const string BGM_INDOOR = "indoor";
	public const string BGM_TOWN = "town";
	public const string BGM_CHURCH = "church";
	public const string BGM_CASINO = "casino";
	public const string BGM_HOME = "home";
	public const string BGM_BATTLE = "battle";
	public const string BGM_DANCE = "dance";
	public const string BGM_PRE_ENDING = "ending";
	public const string BGM_CASTLE = "castle";
	public const string BGM_FOREST = "forest";
	public const string BGM_KNIGHT = "knight";
	public const string BGM_BAR = "bar";
	public const string BGM_SEA = "sea";

	// ぽけが２
	
	public static string DATA_DOMAIN = System.Environment.GetEnvironmentVariable("DATA_DOMAIN") ?? "http://203.0.113.10:10080/pokega/normal";
	
	// バージョン
	public static string ANDROID_GAME_VERSION = "1.00";
	/// <summary>
	/// The two platform versions are plain strings with different digit counts, "1.00" and "1.0",
	/// so each only matches text written in the same form.
	/// </summary>
	public static string IOS_GAME_VERSION = "1.0";
	// バージョンチェック用ファイル
	public static string ANDROID_VERSION_FILE = DATA_DOMAIN + "/data_pokega2/android_version.txt";
	
	//　つぶやき
	public static string TWTSTRING_MAIN1 = "可愛い妹と同居中 ";
	/// <summary>
	/// Share-text fragments carry their own spaces, so joining them with numbers in between needs
	/// no extra separators, e.g. TWTSTRING_MAIN2 + 80 + TWTSTRING_MAIN3 reads " | エンディング達成率 80% ".
	/// </summary>
	public static string TWTSTRING_MAIN2 = " | エンディング達成率 ";
	public static string TWTSTRING_MAIN3 = "% ";
	public static string TWTSTRING_MAIN4 = " アイテム収集率 ";
	public static string TWTSTRING_MAIN5 = "% ";
	public static string TWTSTRING_MAIN = " ";
	/// <summary>
	/// Five alternative album share lines, indexes 0 to 4, each ending in a space so a following
	/// fragment such as TWTSTRING2 stays separated.
	/// </summary>
	public static string[] TWTSTRING_ALBUM_MSG = new string[]{"こんな可愛い妹と二人暮らしは間違っているのだろうか ",
															  "こんな可愛い妹が●●なはずはない ",
															  "こんな可愛い妹が××なはずはない ",
															  "こんな可愛い子が僕の妹になった訳 ",
															  "こんな可愛い妹に僕が殺されるのだろうか "};
	/// <summary>
	/// Hashtags padded with spaces on both sides so the string can sit between other fragments.
	/// </summary>
	public static string TWTSTRING2 = " #ポケットガール2 #ポケガ ";
	//評価URL確認
	public static string TWITTER_URL_ANDROID = "http://maker.example/pokega2";
	public static string TWITTER_URL_IOS = "http://maker.example/pokega2";
	public static string REVIEW_URL_ANDROID = "https://play.google.com/store/apps/details?id=com.example.pocketgirl2";
	public static string REVIEW_URL_IOS = "ぽけが２評価画面";
	public static string TWTSTRING_ALBUM_DETAIL = "ポケットガール～魔王を狩るモノ～　[アルバムより]";

	/// <summary>
	/// Remote notice files come in triples with unity_, android_ and ios_ prefixes in the
	/// data_pokega2 folder under DATA_DOMAIN; a caller picks one field of each triple.
	/// </summary>
	public static string TITLE_NEW_PRESENT_UNITY = DATA_DOMAIN + "/data_pokega2/unity_present.txt";
	public static string TITLE_NEW_PRESENT_ANDROID = DATA_DOMAIN + "/data_pokega2/android_present.txt";
	public static string TITLE_NEW_PRESENT_IOS = DATA_DOMAIN + "/data_pokega2/ios_present.txt";

	public static string TITLE_NEW_INFO_UNITY = DATA_DOMAIN + "/data_pokega2/unity_title_info.txt";
	public static string TITLE_NEW_INFO_ANDROID = DATA_DOMAIN + "/data_pokega2/android_title_info.txt";
	public static string TITLE_NEW_INFO_IOS = DATA_DOMAIN + "/data_pokega2/ios_title_info.txt";
	
	public static string TITLE_NEW_URL_UNITY = DATA_DOMAIN + "/data_pokega2/unity_title_url.txt";
	public static string TITLE_NEW_URL_ANDROID = DATA_DOMAIN + "/data_pokega2/android_title_url.txt";
	public static string TITLE_NEW_URL_IOS = DATA_DOMAIN + "/data_pokega2/ios_title_url.txt";
	
	// 月数
	public static string[] WORD_MONTH =  new string[]{ "白羊月\r\n(1月)", "金牛月\r\n(2月)", "双児月\r\n(3月)", "巨蟹月\r\n(4月)",
													   "獅子月\r\n(5月)", "処女月\r\n(6月)", "天秤月\r\n(7月)", "天蠍月\r\n(8月)",
													   "人馬月\r\n(9月)", "磨羯月\r\n(10月)", "宝瓶月\r\n(11月)", "双魚月\r\n(12月)"};


	// 各種ステータス上限
	public static int MAX_STATUS =  3000;
	/// <summary>
	/// Status values range from -1000 to 3000, a span of 4000, so a status can go negative.
	/// </summary>
	public static int MIN_STATUS = -1000;
	/// <summary>
	/// Bar limits differ from the status limits above: MIN_STATUS_BAR is 1000 rather than a
	/// negative value, and MAX_STATUS_BAR_1000 is a separate cap of 1000.
	/// </summary>
	public static int MAX_STATUS_BAR =  3000;
	public static int MIN_STATUS_BAR =  1000;
	public static int MAX_STATUS_BAR_1000 = 1000;
	/// <summary>
	/// Renown, favor and fatigue share a cap of 1000; fatigue's floor is 0.
	/// </summary>
	public static int MAX_RENOWN = 1000;
	public static int MAX_FAVOR =  1000;
	public static int MAX_FATIGUE =  1000;
	public static int MIN_FATIGUE =  0;
	/// <summary>
	/// DANGER_FATIGUE is 900, 90 percent of MAX_FATIGUE, leaving 100 points between the warning
	/// level and the cap.
	/// </summary>
	public static int DANGER_FATIGUE =  900;
	public static float SOUND_WAIT =  0.4f;
	public static int STAGE_NUM = 3;
	public static int STAGE_TYPE = 5;
	/// <summary>
	/// Fixed totals of endings and items; any rate computed against them shifts if they change,
	/// e.g. 10 of 37 endings is about 27 percent.
	/// </summary>
	public static int MAX_ENDING_COUNT = 37;
	public static int ITEM_ALL_COUNT = 999;
	//お知らせ
	public static string NEW_INFO_FILE_UNITY = DATA_DOMAIN + "/data_pokega2/unity_new_info.txt";
	public static string NEW_INFO_FILE_ANDROID = DATA_DOMAIN + "/data_pokega2/android_new_info.txt";
	public static string NEW_INFO_FILE_IOS = DATA_DOMAIN + "/data_pokega2/ios_new_info.txt";
	//広告データ
	public static string KOUKOKU_DESC_FILE_UNITY = DATA_DOMAIN + "/data_pokega2/koukoku/unity_koukoku_info.txt";
	/// <summary>
	/// Ad description and link files sit in a koukoku subfolder, again one per platform prefix.
	/// </summary>
	public static string KOUKOKU_DESC_FILE_ANDROID = DATA_DOMAIN + "/data_pokega2/koukoku/android_koukoku_info.txt";
	public static string KOUKOKU_DESC_FILE_IOS = DATA_DOMAIN + "/data_pokega2/koukoku/ios_koukoku_info.txt";
	public static string KOUKOKU_URL_FILE_UNITY = DATA_DOMAIN + "/data_pokega2/koukoku/unity_koukoku_url.txt";
	public static string KOUKOKU_URL_FILE_ANDROID = DATA_DOMAIN + "/data_pokega2/koukoku/android_koukoku_url.txt";
	public static string KOUKOKU_URL_FILE_IOS = DATA_DOMAIN + "/data_pokega2/koukoku/ios_koukoku_url.txt";
	
	// 各種アーキングディレクトリ
	public static string ICON_UP =  "Schedule/icon_schedule_up";
	/// <summary>
	/// Resource paths are relative, have no file extension and use forward slashes; fields ending
	/// in "/" are folders that take a file name appended, e.g. ICON_SCHEDULE_JOB_DIR + name.
	/// </summary>
	public static string ICON_EQUAL =  "Schedule/icon_schedule_equal";
	public static string ICON_DOWN =  "Schedule/icon_schedule_down";
	public static string ICON_SCHEDULE_JOB_DIR =  "Schedule/ScheduleBtn/Job/";
	public static string ICON_SCHEDULE_LESSON_DIR =  "Schedule/ScheduleBtn/Lesson/";
	public static string ICON_SCHEDULE_REST_DIR =  "Schedule/ScheduleBtn/Rest/";
	public static string CHARA_GRAPHIC_NAME =  "chara_";
	/// <summary>
	/// Prefixes ending in an underscore take a number appended, e.g. CHARA_GRAPHIC_FACE + 3 gives
	/// "Chara/face/face_3".
	/// </summary>
	public static string CHARA_GRAPHIC_FACE =  "Chara/face/face_";
	public static string CHARA_PREFAB =  "Chara/";
	public static string ENDING_GRAPHIC_DIR =  "Ending/";
	public static string ENDING_GRAPHIC_NAME =  "ending_";
	public static string ALBUM_DAUGHTER_FILE = "Album/Daughter/album_stage_";
	public static string ALBUM_HISTORY_UPPER_LIST_FILE = "Album/Historys/UpperList/album_history_evo_chara";
	public static string ALBUM_HISTORY_UNDER_LIST_FILE = "Album/Historys/UnderList/album_history_generation_chara";
	public static string ALBUM_NPCS_LIST_FILE = "Album/Npcs/npc_list_img_";
	public static string ALBUM_ENDING_FILE = "Album/Endings/album_ending_";
	/// <summary>
	/// ALBUM_FILE_SILHOUET is a suffix, not a path: ALBUM_ENDING_FILE + 5 + ALBUM_FILE_SILHOUET
	/// gives "Album/Endings/album_ending_5_s".
	/// </summary>
	public static string ALBUM_FILE_SILHOUET = "_s";
	public static string ALBUM_FILE_ENDING = "Ending/ED_";
	public static string ALBUM_FILE_HISTORY_CHARA = "album_History_popup_chara";
	public static  string ICON_ITEM_DIR = "ItemIcon/";

	// 各型のウインドゥ数
	public static int PAGE_ITEM_NUM = 10;
	// 言語
	public static int LOCALIZE_JA = 0;
	/// <summary>
	/// Language ids start at 0 for Japanese, so 0 is a real language, not an unset value.
	/// </summary>
	public static int LOCALIZE_EN = 1;
	/// <summary>
	/// Two positions for the bottom panel; OUT is 260 units less than NORMAL.
	/// </summary>
	public static float MAIN_BOTTOM_PANEL_POSI_NORMAL = 0f;
	public static float MAIN_BOTTOM_PANEL_POSI_OUT = -260f;

	// 各種ゲームオブジェクト
	public static string GO_MAIN_SCHEDULE_WINDOW= "ScheduleWindow";
	/// <summary>
	/// These names are passed to GameObject.Find and must equal the scene objects' names exactly; a
	/// mismatch makes Find return null, and a following .transform or GetComponent call then throws
	/// a null reference exception.
	/// </summary>
	public static string GO_MAIN_STATUS_WINDOW= "StatusWindow";
	public static string GO_MAIN_ALBUM_WINDOW= "AlbumWindow";
	public static string GO_MAIN_CRYSTALSHOP= "CrystalShopWindow";
	public static string GO_MAIN_OPTION_WINDOW= "OptionWindow";
	public static string GO_MAIN_ADVENTURE_WINDOW= "AdventureWindow";
	public static string GO_MAIN_ITEM_WINDOW= "ItemWindow";
	public static string GO_MAIN_SHOP_SELECT_WINDOW= "ShopSelectWindow";
	public static string GO_MAIN_SHOP_WINDOW= "ShopWindow";
	public static string GO_MAIN_KAKINSHOP_WINDOW= "KakinShopWindow";
	public static string GO_MAIN_KAKINREFORM_WINDOW= "KakinReformWindow";
	public static string GO_MAIN_KAKINCLOTHES_WINDOW= "KakinClothesWindow";
	public static string GO_SCHEDULE_DETAIL_WINDOW= "ScheduleDetailWindow";
	public static string GO_SCHEDULE_ALART_WINDOW= "ScheduleSubmitAlert";
	public static string GO_ALBUM_ITEM_DETAIL_WINDOW= "AlbumItemDetailWindow";
	public static string GO_ALBUM_DAUGHTER_DETAIL_WINDOW= "AlbumDaughterDetailWindow";
	public static string GO_ALBUM_ENDING_WINDOW = "AlbumEndingDetailWindow";
	public static string GO_ALBUM_ITEM_WINDOW = "AlbumItemDetailWindow";
	public static string GO_ALBUM_HISTORY_WINDOW= "AlbumHistoryWindow";
	public static string GO_ADV_PROC_WINDOW= "AdventureProcWindow";
	/// <summary>
	/// Parent containers: windows go under ui_window_place, while popups and effects go under
	/// ui_popup_place.
	/// </summary>
	public static string MAIN_PARENT_WINDOW= "ui_window_place";
	public static string MAIN_PARENT_POPUP= "ui_popup_place";

	// 各種メッセージ
	public static string MSG_OVER_FATIGUE =  "※疲れが溜まっていて、バイト・習い事に支障をきたします。よろしいですか？";
	// スケジュール消化用固定値
	public static int SCHEDULE_RANKUP_1_COUNT =  30;
	/// <summary>
	/// Rank thresholds rise through 30, 80 and 150, so the gaps between ranks grow from 30 to 50 to
	/// 70 counts.
	/// </summary>
	public static int SCHEDULE_RANKUP_2_COUNT =  80;
	public static int SCHEDULE_RANKUP_3_COUNT =  150;
	/// <summary>
	/// Mini character assets combine the folder and the file prefix, e.g. PROC_SCHEDULE_CHARA_DIR +
	/// PROC_SCHEDULE_CHARA_FILE + 2 gives "MiniChara/Schedule/chara2".
	/// </summary>
	public static string PROC_SCHEDULE_CHARA_DIR =  "MiniChara/Schedule/";
	public static string PROC_SCHEDULE_CHARA_FILE =  "chara";
	/// <summary>
	/// Eighteen places numbered from HOUSE = 0 to TRAVEL = 17; inserting or reordering a member
	/// renumbers all the members after it, which matters wherever the value is stored or used as an
	/// index.
	/// </summary>
	public enum PROC_SCHEDULE_PLACE{ HOUSE, BLACKSMITH, ALCHEMY, HUNTING, HALL, 
									 TAMAR, ITEMSHOP, FARM, LABO, CASTLE, 
							  		 VISILANTE, LIBRARY, CIRCUS, PUB, MONASTERY, 
							   		 SWORD, TOWN, TRAVEL }

	/// <summary>
	/// One map coordinate per PROC_SCHEDULE_PLACE member, in the same order; nothing here ties the
	/// enum to these fields, so adding a place needs both a member and a vector.
	/// </summary>
	public static Vector2 PLACE_HOUSE = new Vector2(69f,428f); 
	public static Vector2 PLACE_BLACKSMITH = new Vector2(160f,224f);
	public static Vector2 PLACE_ALCHEMY = new Vector2(208f,-63f);
	public static Vector2 PLACE_HUNTING = new Vector2(480f,-66f);
	public static Vector2 PLACE_HALL = new Vector2(-422f,-97f) ;
	public static Vector2 PLACE_TAMAR = new Vector2(342f,114f);
	public static Vector2 PLACE_ITEMSHOP = new Vector2(-205f,219f) ;
	public static Vector2 PLACE_FARM = new Vector2(-140f,426f) ;
	public static Vector2 PLACE_LABO = new Vector2(-159f,-117f) ;
	public static Vector2 PLACE_CASTLE = new Vector2(-25f,-247f) ;
	public static Vector2 PLACE_VIGILANTE = new Vector2(-71f,180f) ;
	public static Vector2 PLACE_LIBRARY = new Vector2(-436f,78f) ;
	public static Vector2 PLACE_CIRCUS = new Vector2(-383f,380f) ;
	public static Vector2 PLACE_PUB = new Vector2(-283f,113f) ;
	public static Vector2 PLACE_MONASTERY = new Vector2(292f,-174f) ;
	public static Vector2 PLACE_SWORD = new Vector2(-185f,-219f) ;
	public static Vector2 PLACE_TOWN = new Vector2(-141f,126f) ;
	public static Vector2 PLACE_TRAVEL = new Vector2(258f,-458f) ;
	// 各種ステータス用文字列
	public static string UPDOWN_STR =  "【腕力】";
	public static string UPDOWN_INT =  "【知力】";
	public static string UPDOWN_DEX =  "【敏捷力】";
	public static string UPDOWN_APL =  "【魅力】";
	public static string UPDOWN_MOR =  "【モラル】";
	public static string UPDOWN_FAT =  "【疲労度】";
	public static string UPDOWN_REW =  "【資金】";
	// リザルト用文字列
	public static string RESULT_GREAT =  "大成功！";
	public static string RESULT_SUCCESS =  "成功！";
	public static string RESULT_FAILED =  "失敗！";
	public static int DICE_PERFECT = 5;
	public static int SCHEDULE_SUCCESS_RATE = 90;
	/// <summary>
	/// Multipliers by outcome: with base pay 100, a great job yields 200 and a failed one 50; a
	/// base stat gain of 10 becomes 15 or 5.
	/// </summary>
	public static float GREAT_JOB_MONEY =  2f;
	public static float FAILED_JOB_MONEY =  0.5f;
	public static float GREAT_JOB_STATUS =  1.5f;
	public static float FAILED_JOB_STATUS =  0.5f;
	/// <summary>
	/// Lessons use the same 1.5 and 0.5 status factors as jobs but have no money factors.
	/// </summary>
	public static float GREAT_LESSON_STATUS =  1.5f;
	public static float FAILED_LESSON_STATUS =  0.5f;

	// 冒険アチーブのクラス種
	public enum ADV_CLASS_TYPE
	{
		/// <summary>
		/// FIRST takes 0, so STR through MRL run from 1 to 5, the same numbers that STATUS_TYPE
		/// gives its matching members.
		/// </summary>
		FIRST = 0,
		STR,
		INT,
		DEX,
		APL,
		MRL
	}
	// ゲーム内の時間数 セーブされていたら、現在時間との差を計算してチャージ
	public static float ADV_CHARGE_TIME =  900f;
	public static string ADV_CHARGE_TIME_DATA =  DATA_DOMAIN + "/data_pokega2/adv_time.txt";
	public static int ADV_RESET_TIME =  1;
	public static int ADV_BOX_PERCENT_ENEMY =  3;
	public static int ADV_BOX_PERCENT_BOSS =  5;
	/// <summary>
	/// Each array is a two-number pair with the smaller value first; the enemy pair 4 to 7 lies
	/// entirely below the strong pair 8 to 13.
	/// </summary>
	public static int[] ADV_ACT_BATTLEARROW_ENEMY =  {4, 7};
	public static int[] ADV_ACT_BATTLEARROW_STRONG =  {8, 13};
	
	/// <summary>
	/// Sheet names are matched by exact text, so renaming a sheet asset needs the same change here.
	/// </summary>
	public static string SHEET_STAGE =  "stageSheet";
	public static string SHEET_ENDING =  "endingSheet";

	// アルバムのページ数と文字列
	public static int ALB_MAX_NPCS_PAGE =  2;
	public static int ALB_MAX_STAGE_PAGE =  3;
	public static int ALB_MAX_ENDING_PAGE =  7;
	public static string[] ALB_NPC_PAGES =  new string[]{"1 ページ", "2 ページ", "3 ページ"};

	// 年齢→文章
	public static string[] ALB_AGE_STRINGS =  new string[]{"12歳～13歳", "14歳～16歳", "17歳～19歳", "20歳～21歳"};
	
	/// <summary>
	/// Object names follow the order of the ALBUM_SETS enum, so
	/// ALBUM_SET_NAME[(int)ALBUM_SETS.NPCS] is "npcsSet"; the two lists must change together.
	/// </summary>
	public static string[] ALBUM_SET_NAME =  {"daughterSet", "itemSet", "npcsSet", "historySet", "endingSet"};
	public enum ALBUM_SETS { DAUGHTER, ITEM, NPCS, HIST, ENDING }
	public static string ALBUM_NPC_DIR =  "Npc/";
	
	// おつきあいする女性のパラー最大値、最小値
	public static int MIN_GIRL_HEIGHT =  100;
	/// <summary>
	/// Each body measure has a min and max pair; e.g. height spans 100 to 250, a range of 150.
	/// </summary>
	public static int MAX_GIRL_HEIGHT =  250;
	public static int MIN_GIRL_WEIGHT =  25;
	public static int MAX_GIRL_WEIGHT =  150;
	public static int MIN_GIRL_BUST =  40;
	public static int MAX_GIRL_BUST =  130;
	public static int MIN_GIRL_WAIST =  30;
	public static int MAX_GIRL_WAIST =  100;
	public static int MIN_GIRL_HIP =  40;
	public static int MAX_GIRL_HIP =  130;

	// 最大アイテム持ち数
	public static int MAX_CARRY_ITEMS =  10;

	// 相手の名前 アドベンチャー用 固有名詞とか //
	public static string[] OPPONENT_NAME =  new string[]{"ランディック", "ヴァレイグ", "ニコラルド", "ジェローム", "ダニエセル", "ルシフォン", "ディアニック", "ウォル", "ヨシダ", "ノルトガル"};

	// ヘルプ問い合わせURL
	public static string URL_HELP =  "http://maker.example/PocketGirl2/index.html";
	public static string URL_TWITTER =  "https://twitter.com/example_support";
	public static string URL_MAIL =  "mailto:support@maker.example?subject=ポケットガール～魔王を狩るモノ～問い合わせ";

	// 広告制御用ファイル、広告表示カウンタリミット
	public static string AD_CTRL_ANDROID = DATA_DOMAIN + "/data_pokega2/ad_controller_android.txt";
	/// <summary>
	/// Per-platform remote ad files: one controller file and one view-count file for each platform.
	/// </summary>
	public static string AD_VIEW_COUNT_ANDROID = DATA_DOMAIN + "/data_pokega2/ad_view_count_android.txt";
	public static string AD_CTRL_IOS = DATA_DOMAIN + "/data_pokega2/ad_controller_ios.txt";
	public static string AD_VIEW_COUNT_IOS = DATA_DOMAIN + "/data_pokega2/ad_view_count_ios.txt";
	/// <summary>
	/// Provider codes: 0 means none in both sets, but each set has its own numbering, so
	/// interstitial 1 and banner 1 name different providers.
	/// </summary>
	public static int AD_INST_NONE =  0;
	public static int AD_INST_NEND =  1;
	public static int AD_INST_ADMOB =  2;
	public static int AD_BANNER_NONE =  0;
	public static int AD_BANNER_ADGENE =  1;
	public static int AD_BANNER_ADMOB =  2;

	// ポケガー経過時間、
	public static int TIME_ASA_START =  6;
	/// <summary>
	/// Day periods in hours are morning 6 to 12, midday 12 to 16, evening 16 to 19, and night 19 to
	/// 24 plus 0 to 6. Each end equals the next start, so an hour such as 12 fits two bands unless
	/// a check excludes one end. Night is split in two to wrap past midnight.
	/// </summary>
	public static int TIME_ASA_END =  12;
	public static int TIME_HIRU_START =  12;
	public static int TIME_HIRU_END =  16;
	public static int TIME_YUUGATA_START =  16;
	public static int TIME_YUUGATA_END =  19;
	public static int TIME_YORU_START1 =  19;
	public static int TIME_YORU_END1 =  24;
	public static int TIME_YORU_START2 =  0;
	public static int TIME_YORU_END2 =  6;
	
	/// <summary>
	/// Explicit values 0 to 4 keep each stage's number fixed even if the members are reordered.
	/// </summary>
	public	enum GROWTH_STAGE{ STAGE0 = 0, STAGE1 = 1, STAGE2 = 2, STAGE3 = 3, STAGE4 = 4 }

	// 改装画面の背景画像
	public static string REFROM_IMG_PATH =  "Event/BackGround/";
	public static string KAKIN_IMG_PATH =  "Kakin/";
	public static string CHARACTOR_BODY_PATH =  "Chara/body/";
	
	// ゲーム内でダウンロードして格納できるパスとファイル
	public static string WITTE_FILE_PATH_EDITOR =  "file:///" + Application.persistentDataPath + "/";
	public static string WITTE_FILE_PATH =  "file://" + Application.persistentDataPath + "/";

	
	// ボイスダウンロード用のフォルダ、ファイル
	public static string DOWNLOAD_PATH =  DATA_DOMAIN + "/data_pokega2/download/";
	/// <summary>
	/// These are bare file names with no folder; DOWNLOAD_PATH ends with a slash, so DOWNLOAD_PATH
	/// + DOWNLOAD_INFO_FILE gives a full URL.
	/// </summary>
	public static string DOWNLOAD_INFO_FILE =  "download_info.txt";
	public static string DOWNLOAD_INFO_VOICE_FILE =  "download_info_voice.txt";
	public static string SERVER_CHECK =  "server_check.txt";
	public static string DOWNLOAD_SERVER =  DATA_DOMAIN + "/data_pokega2/download_server.txt";
	public static string CLOTHES_DATA_FILE =  DATA_DOMAIN + "/data_pokega2/clothes_data.txt";
	public static string REFORM_DATA_FILE =  DATA_DOMAIN + "/data_pokega2/reform_data.txt";
	public static string SERIAL_CODE_FILE_ANDROID = DATA_DOMAIN + "/data_pokega2/serial_code_android.txt";
	public static string SERIAL_CODE_FILE_IOS = DATA_DOMAIN + "/data_pokega2/serial_code_ios.txt";
	/// <summary>
	/// Voice files for 16 characters with five clips each, 80 in all; a file sits at index
	/// character * 5 + clip, e.g. "chara3cv_2.mp3" at 3 * 5 + 2 = 17.
	/// </summary>
	public static string[] CHARACTOR_VOICE_NAME =  {"chara0cv_0.mp3", "chara0cv_1.mp3", "chara0cv_2.mp3", "chara0cv_3.mp3", "chara0cv_4.mp3",
													"chara1cv_0.mp3", "chara1cv_1.mp3", "chara1cv_2.mp3", "chara1cv_3.mp3", "chara1cv_4.mp3",
													"chara2cv_0.mp3", "chara2cv_1.mp3", "chara2cv_2.mp3", "chara2cv_3.mp3", "chara2cv_4.mp3",
													"chara3cv_0.mp3", "chara3cv_1.mp3", "chara3cv_2.mp3", "chara3cv_3.mp3", "chara3cv_4.mp3",
													"chara4cv_0.mp3", "chara4cv_1.mp3", "chara4cv_2.mp3", "chara4cv_3.mp3", "chara4cv_4.mp3",
													"chara5cv_0.mp3", "chara5cv_1.mp3", "chara5cv_2.mp3", "chara5cv_3.mp3", "chara5cv_4.mp3",
													"chara6cv_0.mp3", "chara6cv_1.mp3", "chara6cv_2.mp3", "chara6cv_3.mp3", "chara6cv_4.mp3",
													"chara7cv_0.mp3", "chara7cv_1.mp3", "chara7cv_2.mp3", "chara7cv_3.mp3", "chara7cv_4.mp3",
													"chara8cv_0.mp3", "chara8cv_1.mp3", "chara8cv_2.mp3", "chara8cv_3.mp3", "chara8cv_4.mp3",
													"chara9cv_0.mp3", "chara9cv_1.mp3", "chara9cv_2.mp3", "chara9cv_3.mp3", "chara9cv_4.mp3",
													"chara10cv_0.mp3", "chara10cv_1.mp3", "chara10cv_2.mp3", "chara10cv_3.mp3", "chara10cv_4.mp3",
													"chara11cv_0.mp3", "chara11cv_1.mp3", "chara11cv_2.mp3", "chara11cv_3.mp3", "chara11cv_4.mp3",
													"chara12cv_0.mp3", "chara12cv_1.mp3", "chara12cv_2.mp3", "chara12cv_3.mp3", "chara12cv_4.mp3",
													"chara13cv_0.mp3", "chara13cv_1.mp3", "chara13cv_2.mp3", "chara13cv_3.mp3", "chara13cv_4.mp3",
													"chara14cv_0.mp3", "chara14cv_1.mp3", "chara14cv_2.mp3", "chara14cv_3.mp3", "chara14cv_4.mp3",
													"chara15cv_0.mp3", "chara15cv_1.mp3", "chara15cv_2.mp3", "chara15cv_3.mp3", "chara15cv_4.mp3"};

	// 各種ウインドゥの左下表示パネルのスライド用。
	public	enum PANEL_TO_INOUT{	TO_IN, TO_OUT }

	// スケジュールのアイコン
	public enum SCHEDULE_ICON_TYPE { JOB, LESSON, REST }

	// ショップタイプ
	public enum SHOP_TYPE { BUY, SELL }

	// ステータスタイプ
	public enum STATUS_TYPE { STR=1, INT, DEX, APL, MRL }

	// 成功のタイプ
	public enum SUCCESS_TYPE { GREAT, SUCCESS, FAILED, COUNT }
	
	// タップした地点
	public enum TAP_PLACE { HEAD, BUST, OTHER }
}
