/*
 * Shows a list of message lines one character at a time, with a delay of stringTime seconds per
 * character. initMessage must run before StartMessage, which moves an optional "[NPC:name]" prefix
 * into the name label. Update reveals the characters and then pulses the arrow's alpha through
 * iTween. PushMsgBox either hurries the current line or moves to the next one. After the last line
 * it asks the YearEvent-tagged object's YearEventManager to start the mini game, but only after
 * InitYearEventFlg has armed it. While skipFlg is set, each line appears whole and advances every
 * SKIP_TIME seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class YearEventTypewriter : MonoBehaviour {

    private const float SKIP_TIME = 0.1f;

    public Text text;
	public float stringTime;

	private string[] messageAry;
	private int part;

	private string allText;
	private float timer;
	public GameObject msgArrow;

	/// <summary>
	/// Count of characters to print on the next tick; Update prints Substring(0, i) and then
	/// increments it.
	/// </summary>
	private int i;
    private bool typewriteFlg;

	private bool arrowFlg;

    //イベント中フラグ
    private bool eventFlg;

    //イベント終了フラグ
    private bool eventEndFlg;

    //イベント終了後の選択肢
    private int eventChoise;

    // 年齢更新イベントフラグ
    private bool yearEventFlg = true;

	//チュートリアル用フラグ
	private bool tutoFlg;
    
    //ダンスイベントフラグ
    private bool eventDanceFlg = true;

	public Text npcName;

	private LongPressButton longPress;

    public bool skipFlg;
    private float skipTimer;

	void Awake(){
        this.typewriteFlg = false;
		// GameObject.Find only returns active objects; if no active "messageBtn" exists,
		// GetComponent throws here.
		this.longPress = GameObject.Find ("messageBtn").GetComponent<LongPressButton>();
    }

    public void initMessage(string[] msgText)
	{
		this.messageAry = msgText;
		this.part = 0;
	}

    public void StartMessage()
	{
        // Precondition: initMessage has been called and part is a valid index into messageAry.
        this.allText = this.messageAry[this.part];
        this.text.text = string.Empty;

		// Example: "[NPC:Guide]Hi" gives npcText "NPC:Guide", the label "Guide" and the text "Hi".
		// The tag must contain a colon for index 1 to exist. Lines that start with "[" but not
		// "[NPC" keep both the previous label and their own text.
		if(this.allText.StartsWith("[")){
			if (this.allText.StartsWith ("[NPC")) {
				string npcText = BetweenString ("[", "]", this.allText);
				string[] npcNameMsg = npcText.Split (':');
				this.npcName.text = npcNameMsg [1];
				this.allText = DeleteString (npcText, this.allText);
			} 
		}else{
			this.npcName.text = string.Empty;
		}

		// Resets the reveal and hides the arrow. iTween.Stop ends the arrow pulse left over from
		// the previous line.
		this.i = 0;
		this.typewriteFlg = true;
        this.arrowFlg = false;
		iTween.Stop(gameObject);
		this.msgArrow.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
	}

	private string BetweenString(string startStr, string endStr , string text){
		int sPos;
		int ePos;

		sPos = text.IndexOf(startStr);
		ePos = text.IndexOf(endStr);
		// Uses the first "[" and the first "]". For "[NPC:A]x", sPos is 0 and ePos is 6, so
		// Substring(1, 5) is "NPC:A".
		return text.Substring(sPos + 1, ePos - sPos - 1); 
	}

	private string DeleteString(string delStr, string text){
		return text.Replace("[" + delStr + "]", string.Empty);
	}

	void Update()
	{
        if (this.skipFlg)
        {
            text.text = this.allText;
            this.skipTimer += Time.deltaTime;
            if(this.skipTimer >= SKIP_TIME)
            {
                this.skipTimer = 0f;
                // Setting i to the full length makes PushMsgBox take its advance branch instead of
                // the hurry branch.
                this.i = this.allText.Length;
                this.PushMsgBox();
            }
            return;
        }

        if (this.typewriteFlg)
        {
            this.timer += Time.deltaTime;
            if (this.timer >= this.stringTime)
            {
                this.timer = 0f;
                // i runs from 0 up to Length, so the last tick prints the whole line and leaves i
                // at Length + 1, which ends the typing below.
                this.text.text = this.allText.Substring(0, this.i);
                i++;
            }

            if (this.i > this.allText.Length)
            {
                this.typewriteFlg = false;
                Hashtable hash = new Hashtable();
                hash.Add("from", 0f);
                hash.Add("to", 1f);
                hash.Add("easetype", iTween.EaseType.linear);
                hash.Add("time", 1f);
                hash.Add("onupdate", "FadeArrow");
                hash.Add("looptype", iTween.LoopType.pingPong);
                iTween.ValueTo(gameObject, hash);
            }
        }
	}

    private void FadeArrow(float value)
    {
        this.msgArrow.GetComponent<Image>().color = new Color(1f, 1f, 1f, value);
    }

	public void PushMsgBox()
	{
        // A press during typing moves i to Length - 1, so the rest appears within the next two
        // ticks. For a 10-character line at i = 3: 9 characters, then 10, then typing stops.
        if (this.typewriteFlg && this.i != this.allText.Length )
        {
			this.i = this.allText.Length - 1;
            
        }
        else
        {
            this.arrowFlg = true;

            this.part++;
            if (this.part >= this.messageAry.Length)
            {
                if (GameObject.FindGameObjectWithTag("YearEvent"))
                {
                    if (!this.yearEventFlg)
                    {
                        this.yearEventFlg = true;
                        GameObject.FindGameObjectWithTag("YearEvent").GetComponent<YearEventManager>().StartMiniGame();
                    }
                }
            }
            else
            {
                if (GameObject.FindGameObjectWithTag("YearEvent"))
                {
                    // NextProcess runs before each line after the first, so the manager's step
                    // count tracks the line about to be shown.
                    GameObject.FindGameObjectWithTag("YearEvent").GetComponent<YearEventManager>().NextProcess();
                }
                this.StartMessage();
            }
        }
    }

    public void NextStep()
    {
        // Ignored while skipping, because Update already advances lines on its own timer.
        if (!this.skipFlg)
        {
            this.PushMsgBox();
        }
    }

    public void InitEventFlag()
    {
        this.eventFlg = false;
    }

    public void EventEndFlag()
    {
        this.eventEndFlg = true;
    }

    public void InitYearEventFlg()
    {
        this.yearEventFlg = false;
    }

    public void InitEventDanceFlg()
    {
        this.eventDanceFlg = false;
    }

    public void InitEventEndFlag()
    {
        this.eventEndFlg = false;
    }

    public void SetEventEndChoise(int choice)
    {
        this.eventChoise = choice;
    }

    public void InitTutoFlag()
    {
        this.tutoFlg = false;
    }

    public void StopTutoFlag()
    {
        this.tutoFlg = true;
    }

    public void BtnDown()
    {
        // Only turns skipping on; YearEventManager.StartMiniGame sets skipFlg back to false.
        this.skipFlg = true;
    }
}
