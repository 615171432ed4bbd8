/*
 * Chooses each month's event and drives the shared event window. JudgeEvent picks one path by
 * tutorial state, month and age. Several paths reach EventOccurs, which reuses or creates the
 * object named EventWindow and hands it an EventData row. A missed small-event roll advances time
 * through GameManager.PassTime. CreateSmallEventList must run before SmallEvent, because it builds
 * the small-event pool from the chosen schedule.
 */
using UnityEngine;
using System.Collections;

public class EventController : MonoBehaviour {
		private GameData gameData;
		private GameManager gameManager;

		//小イベント発生確率
		private const int EVENT_RATE = 15;

		//イベントが起こる月
		private const int BIRTH_DAY_EVENT_MONTH = 1;
		private const int YEAR_EVENT_MONTH = 8;
		private const int MAIN_STORY_EVENT_MONTH = 12;

		//小規模用イベントデータ
		public GameObject eventSet;
		public EventData eventData;
		public GameObject preEndingEventSet;
		public GameObject mainstorypref;
		private LocalizeData localize;
		private EventManager eventManager;
		private ArrayList smallEventList;

		public int girlAge;

		//フラグ判定用
		public bool bigEventFlg;
		public bool endingEventFlg;
		public bool birthEventFlg;

		void Start(){
				gameData = GameObject.Find("GameData").GetComponent<GameData>();
				localize = gameData.GetComponent<LocalizeData>();
				gameManager = this.gameObject.GetComponent<GameManager>();
		}

		/// <summary>
		/// Branches are tested in order, so the tutorial check wins over everything, and August
		/// wins over the December story and January birthday checks.
		/// </summary>
		public void JudgeEvent(){

			int month = gameData.month;
			int age = gameData.activeGirl.age;

			//チュートリアル中は、イベントなしとする
			if(GameObject.FindGameObjectWithTag("Tutorial")){
					gameManager.PassTime();
			}
			else if( month == YEAR_EVENT_MONTH){
					//8月は、大規模イベント
					bigEventFlg = true;
					EventOccurs(eventData.sheets[localize.localType].list[1]);
			}
			else if( (age == 13 || age == 15 || age == 17) && month == MAIN_STORY_EVENT_MONTH){
				//13歳、15歳、17歳の12月は、ストーリーイベント発生
				GameObject mainStory = Instantiate (mainstorypref);
				mainStory.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform, false);
			}
			else if( month == BIRTH_DAY_EVENT_MONTH){
					JudgeBirthEvent();
			}
			else{
					SmallEvent();
			}
		}

		/// <summary>
		/// Collects every ending row whose thresholds the girl meets, with item bonuses counted for
		/// all stats except renown. A positive event_mrl is a floor, a negative one is a ceiling,
		/// and 0 ignores moral; e.g. -20 needs total moral of -20 or lower, and 30 needs 30 or
		/// more. If any rows match, a pre-ending window receives the list; if none match, play
		/// continues through JudgeNextEvent.
		/// </summary>
		void JudgeEndingEvent(){
				int totalStr = gameData.activeGirl.strength + gameData.activeGirl.itemStr;
				int totalInt = gameData.activeGirl.intelligence + gameData.activeGirl.itemInt;
				int totalDex = gameData.activeGirl.dextality + gameData.activeGirl.itemDex;
				int totalApl = gameData.activeGirl.appeal + gameData.activeGirl.itemApeal;
				int totalMrl = gameData.activeGirl.moral + gameData.activeGirl.itemMoral;
				int totalRounwn = gameData.activeGirl.renown;
				var endingList = new ArrayList();

				for(int i = 0;i<eventData.sheets[localize.localType].list.Count;i++){
						string line = eventData.sheets[localize.localType].list[i].event_type;
						if(line.Contains("ending")){
								EventData.Param param = eventData.sheets[localize.localType].list[i];

								if( totalStr >= param.event_str && totalInt >= param.event_int &&
										totalDex >= param.event_dex && totalApl >= param.event_apl
										&& totalRounwn >= param.event_renown){

										if(param.event_mrl == 0){
												endingList.Add(param);
										}else if(param.event_mrl >=0){
													if( totalMrl >= param.event_mrl){
															endingList.Add(param);
													}
										}else{
												if( totalMrl <= param.event_mrl){
														endingList.Add(param);
												}
										}
								}
						}
				}

				if (endingList.Count != 0) {
						GameObject preEndingSet = Instantiate( preEndingEventSet);
						preEndingSet.SendMessage("CreatePreEventList", endingList);
				}else{
					JudgeNextEvent();
				}
		}

		void JudgeBirthEvent(){
				// At age 12 there is no birthday event, and the month falls back to a small-event
				// roll.
				if (gameData.activeGirl.age != 12) {
						birthEventFlg = true;
						EventOccurs(eventData.sheets[localize.localType].list[0]);
				}
				else{
					SmallEvent();
				}
		}

		public void SmallEvent(){

				//起伏度によって、イベント発生率が変わる
				int hartRate = Mathf.FloorToInt(gameData.activeGirl.hart / 10f);

				//上限を決める
				if (hartRate > 20){
						hartRate = 20;
				}

				// Base rate is 15 percent plus hartRate. E.g. hart 87 gives 8, so rate is 23 and
				// the event fires when Random.Range(0,100) returns 0 to 22. The cap keeps the rate
				// at 35 at most.
				int rate = EVENT_RATE + hartRate;

				if( rate > Random.Range(0,100)){

					if(smallEventList.Count > 0){
							int eventNumber = Random.Range(0, smallEventList.Count);
							EventOccurs(smallEventList[eventNumber] as EventData.Param);
					}
				}
				else{
						// On a miss, the lower panel slides back in, any leftover event window is
						// removed and the month advances.
						GameObject.FindGameObjectWithTag ("UI").GetComponent<UIManager> ().MoveUnderPanel (Constant.PANEL_TO_INOUT.TO_IN);

						//既にイベントウィンドウが立ち上がっていたら削除
						if(GameObject.Find("EventWindow")){
						Destroy(GameObject.Find("EventWindow"));
						}

						gameManager.PassTime();
				}
		}

		/// <summary>
		/// Clears the typewriter flags and the big and ending flags. It then rolls the rest of the
		/// month as JudgeEvent's last branches do: a birthday check in January, otherwise a small
		/// event.
		/// </summary>
		public void JudgeNextEvent(){
				if(GameObject.Find("messageBox")){
				GameObject.Find("messageBox").GetComponent<EventTypewriter>().InitEventFlag();
				GameObject.Find("messageBox").GetComponent<EventTypewriter>().InitEventEndFlag();
				}

				bigEventFlg = false;
				endingEventFlg = false;

			int month = gameData.month;

			if(month == BIRTH_DAY_EVENT_MONTH){
					JudgeBirthEvent();
			}
			else{
					SmallEvent();
			}
		}

		/// <summary>
		/// The parameter hides the eventData field. The window is named EventWindow so that later
		/// calls here and in SmallEvent can find it by name. An existing window is faded in and
		/// reused rather than created again.
		/// </summary>
		public void EventOccurs(EventData.Param eventData){
				//イベントウィンドウを生成、最初の文章を表示
				if (!GameObject.Find("EventWindow")){
						GameObject event_parent = Instantiate(eventSet) as GameObject;
						event_parent.name = "EventWindow";
						event_parent.transform.SetParent(GameObject.Find("ui_front_window_place").transform, false);
						eventManager = event_parent.GetComponent<EventManager>();
						eventManager.SetEventData(eventData);
				}else{
						GameObject eventset = GameObject.Find("EventWindow");
						eventManager = eventset.GetComponent<EventManager>();
						eventManager.FadeInEvent();
						eventManager.SetEventData(eventData);
				}
		}

		public void NextEvent(int nextLine){
				// Uses the EventManager cached by the last EventOccurs, so EventOccurs must have
				// run first. nextLine is a row index into the current language sheet.
				eventManager.SetEventData(eventData.sheets[localize.localType].list[nextLine]);
				eventManager.StartMessage();
		}

		//選択したスケジュールから、小規模データ再作成
		public void CreateSmallEventList(ScheduleData.Param[] selectedSchedule){

				// Collects every selected schedule name. Schedules of type 1 also add a category
				// label chosen by their no from 0 to 4; other no values add no label.
				var scheduleList = new ArrayList();

				foreach(ScheduleData.Param sel in selectedSchedule){
						scheduleList.Add(sel.name);

						if(sel.type == 1){
								switch (sel.no) {
								case 0:
									scheduleList.Add ("剣術");
									break;
								case 1:
										scheduleList.Add ("魔術");
										break;
							case 2:
								scheduleList.Add ("曲芸");
								break;
							case 3:
								scheduleList.Add ("舞踏");
								break;
							case 4:
								scheduleList.Add ("礼法");
								break;
								}
						}
				}

				//小規模イベントなら作り直し
				smallEventList = new ArrayList();
				// The pool keeps rows whose event_type contains base, and rows whose event_type
				// exactly equals a collected name, since ArrayList.Contains compares whole
				// strings.
				for(int i = 0;i<eventData.sheets[localize.localType].list.Count;i++){
						string line = eventData.sheets[localize.localType].list[i].event_type;

						if(line.Contains("base")){
								smallEventList.Add(eventData.sheets[localize.localType].list[i]);
						}

						if(scheduleList.Contains(line)){	
								smallEventList.Add(eventData.sheets[localize.localType].list[i]);
						}
				}
		}
}
