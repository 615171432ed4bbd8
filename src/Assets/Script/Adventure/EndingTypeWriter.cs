/*
 * Types ending messages one character at a time and advances through them on clicks. initMessage
 * must be called before StartMessage. Lines beginning with "[BG]" are split on ':' and handed to
 * EndingManager as image commands, then skipped without being shown. After the last line, a click
 * asks EndingManager to show the ending name, and only once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI; // これを入れることでTextが使えるようになる

public class EndingTypeWriter : MonoBehaviour {
    public	Text		text;		//テキストコンポーネント
    public	float		stringTime;		//一文字ずつを表示する間隔


    //自分自身取得
    private GameObject endingWindow;

	private string[] messageAry;	//メッセージを格納する
	private int  part;				//今何文目か

    private string allText;         //表示するテキスト
    private float timer;            //表示タイマー
    private int i;                  //文字一つ一つ用カウンター
    private bool typewriteFlg;       //タイプライティングフラグ
    private bool arrowFlg;          //矢印表示フラグ
    private bool endingFlg;

    void Awake(){
		typewriteFlg  = false;
		endingWindow      = GameObject.Find("EndingWindow");
    }

    public void initMessage(string[] msgText){
	    messageAry = msgText;	
	    part		= 0;
    }

    public void StartMessage () {
        allText = messageAry [part];
        text.text = string.Empty;

        // Consecutive "[BG]" entries are consumed one after another by recursion until a text line
        // is reached.
        if(allText.StartsWith("[") && allText.StartsWith("[BG]")){
			string[] str = allText.Split(':');
			endingWindow.GetComponent<EndingManager>().SetEndingImg(str);
			part++;
			StartMessage();
			return;
        } else {
            i = 0;
            typewriteFlg = true;
            arrowFlg = false;
            // Stops the looping arrow tween from the previous line before the new line starts
            // typing.
            iTween.Stop(gameObject);
        }
    }


    void Update () {
        if (typewriteFlg)
        {
            timer += Time.deltaTime;
            if (timer >= stringTime)
            {
                timer = 0f;
                // Shows the first i characters, so the first tick shows nothing and the line is
                // complete when i equals the length.
                text.text = allText.Substring(0, i);
                i++;
            }

            // Once i passes the length the full text has been shown, and a ping-pong tween from 0
            // to 1 then drives FadeArrow on every update.
            if (i > allText.Length)
            {
                typewriteFlg = false;
                Hashtable hash = new Hashtable();
                hash.Add("from", 0.0f);
                hash.Add("to", 1.0f);
                hash.Add("easetype", iTween.EaseType.linear);
                hash.Add("time", 1.0f);
                hash.Add("onupdate", "FadeArrow");
                hash.Add("looptype", iTween.LoopType.pingPong);
                iTween.ValueTo(gameObject, hash);
            }
        }

    }

    private void FadeArrow(float value){
    }

    public void PushMsgBox()
    {
        // A click while typing jumps i to length - 1, so the next two ticks show the full line and
        // end typing; otherwise the click moves on to the next line.
        if (typewriteFlg && i != allText.Length)
        {
            i = allText.Length - 1;
        }
        else
        {
            arrowFlg = true;
            part++;

            //メッセージ配列の数-1になった場合はシーン終了
            if (part >= messageAry.Length)
            {
                // endingFlg keeps extra clicks after the last line from calling ShowEndingName
                // again.
                if (!endingFlg)
                {
                    endingFlg = true;
                    GameObject.Find("EndingWindow").GetComponent<EndingManager>().ShowEndingName();
                }
            }
            else
            {

                StartMessage();
            }
        }
    }
}
