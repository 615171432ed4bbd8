/*
 * Runs the dance event screen: it shows the intro message once the character has walked in, plays
 * the dance, shows the result message, then picks one of three outcomes for EventManager from the
 * girl's total ability and age. Messages come from rows 5 and 6 of the sheet for the current
 * language. DanceProcess is meant to be called twice, first to start the dance and then to score
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventDanceManager : MonoBehaviour {
	
	public GameObject messageBox;
	public EventData eventData;
	private const int DANCE_EVENT_LINE = 5;
	private const int DANCE_EVENT_RESULT_LINE = 6;
	GameObject game;
	GameObject eventWindow;
	private GameData gameData;
	private LocalizeData localize;
	
	private EventManager eventManager;
	private EventController eventController;
	
	private int[] firstAbility = {120,240,360,480,600,720,840,960,1080,1200};
	private int[] secondAbility = {70,140,210,280,350,420,490,560,630,700};
	
	private EventData.Param danceParam;
	
	private int stepCount;
	
	private bool resultFlg;
	
	void Awake(){
		// EventDanceAction looks this object up by this name, so the rename has to happen before
		// the character's walk completes.
		name = "EventDanceWindow";
		game = GameObject.FindGameObjectWithTag("GameData");
		
		gameData = game.GetComponent<GameData>();
		localize = gameData.GetComponent<LocalizeData>();
		
		eventController = GameObject.FindGameObjectWithTag("GameManager").GetComponent<EventController>();
		
		// transform.Find also reaches an inactive child, which lets ResultProcess reactivate
		// EventWindow later.
		eventWindow = GameObject.Find("ui_front_place").transform.Find("EventWindow").gameObject;
		eventManager = eventWindow.GetComponent<EventManager>();
	}
	
	void Start(){
		danceParam = eventData.sheets[localize.localType].list[DANCE_EVENT_LINE];
		
		transform.Find("actionChara").gameObject.GetComponent<EventDanceAction>().MoveStartPosition();
		messageBox.SetActive(false);
	}
	
	public void StartDance(){
		messageBox.SetActive(true);
		StartMessage();
	}
	
	public void DanceProcess(){
		if(resultFlg){
			// Sum of base and item dexterity, appeal and moral, compared with the age thresholds
			// in ResultProcess.
			int girlTotalAbility = gameData.activeGirl.dextality+
									gameData.activeGirl.appeal+ 
									gameData.activeGirl.moral+ 
									gameData.activeGirl.itemDex+ 
									gameData.activeGirl.itemApeal+
									gameData.activeGirl.itemMoral;
			// ダンスの結果を表示して終了する.
			DanceResult(girlTotalAbility);

		} else {
			// First call only: the flag makes the next DanceProcess score the dance instead of
			// starting it again.
			resultFlg = true;
			messageBox.SetActive(false);
			transform.Find("actionChara").gameObject.GetComponent<EventDanceAction>().Dance();
		}
	}
	
	/// <summary>
	/// ダンス終了時の処理
	/// </summary>
	public void EndDance(){
		messageBox.SetActive(true);
		danceParam = eventData.sheets[localize.localType].list[DANCE_EVENT_RESULT_LINE];
		StartMessage();
	}

	/// <summary>
	/// ダンスの結果を表示して終了する.
	/// </summary>
	/// <param name="girlTotalAbility">ダンス前の娘の能力</param>
	public void DanceResult(int girlTotalAbility) {
		// 年齢にあった能力分岐処理を追加する.
		switch (eventController.girlAge) {
			// Ages 12 to 21 map to threshold indexes 0 to 9; any other age matches no case, so no
			// result is sent and this window stays.
			case 12:
				ResultProcess(girlTotalAbility, 0);
				break;
			case 13:
				ResultProcess(girlTotalAbility, 1);
				break;
			case 14:
				ResultProcess(girlTotalAbility, 2);
				break;
			case 15:
				ResultProcess(girlTotalAbility, 3);
				break;
			case 16:
				ResultProcess(girlTotalAbility, 4);
				break;
			case 17:
				ResultProcess(girlTotalAbility, 5);
				break;
			case 18:
				ResultProcess(girlTotalAbility, 6);
				break;
			case 19:
				ResultProcess(girlTotalAbility, 7);
				break;
			case 20:
				ResultProcess(girlTotalAbility, 8);
				break;
			case 21:
				ResultProcess(girlTotalAbility, 9);
				break;
		}
	}

	private void ResultProcess (int girlAbility, int ageNum) {
		eventWindow.SetActive(true);
		// Thresholds are 120 and 70 times (index + 1); e.g. age 14 uses index 2, so 360 and 210,
		// and a total of 250 gives result 1 while 400 gives result 0.
		if (girlAbility >= firstAbility[ageNum]) {
			eventManager.ChoiseResult(0);
		} else if (girlAbility >= secondAbility[ageNum]) {
			eventManager.ChoiseResult(1);
		}else{
		    eventManager.ChoiseResult(2);
		}
		Destroy(gameObject);
	}


	public void StartMessage(){
		// Commas split the message into pages for the Typewriter, which is initialised with them
		// before it starts.
		string[] text = danceParam.message.Split(',');
		text = ChangeName(text);
		messageBox.GetComponent<Typewriter>().initMessage(text);
		messageBox.GetComponent<Typewriter>().StartMessage();
	}
	
	/// <summary>
	/// メッセージの名前を入力された名前に変換する.
	/// </summary>
	/// <returns>The name.</returns>
	/// <param name="text">Text.</param>
	private string[] ChangeName(string[] text){
		// Builds a new array so the sheet's own strings stay unchanged.
		string[] textData = new string[text.Length];
		
		for(int i=0;i<text.Length;i++){
			textData[i] = text[i].Replace("[娘]",gameData.activeGirl.name);
		}
		
		return textData;
	}
	
	public void NextProcess(){
		switch(stepCount){
			case 0:
				break;
			case 1:
				break;
		}
		stepCount++;
	}

}
