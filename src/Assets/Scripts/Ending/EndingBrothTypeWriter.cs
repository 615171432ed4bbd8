/*
 * Shows the pages of an ending message one at a time. Each time stringTime seconds build up in
 * Update, one more character appears, and when the page is complete an iTween ping-pong starts on
 * this object. initMessage must run before StartMessage. PushMsgBox either hurries the current
 * page or moves to the next one, and sets endingFlg once the pages run out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EndingBrothTypeWriter : MonoBehaviour{

	public Text text;
	public float stringTime;

    private string[] messageAry;
	private int part;
	
	private string allText = null;
	private float timer;
	private int i;
	private bool typewriteFlg;
	private bool arrowFlg;
    private bool endingFlg;

	void Awake(){
		typewriteFlg = false;
	}

	public void initMessage(string[] msgText){
		messageAry = msgText;
		part = 0;
	}
	
	public void StartMessage(){
		allText = messageAry[part];
		text.text = string.Empty;
		i = 0;
		typewriteFlg = true;
		arrowFlg = false;
		iTween.Stop(gameObject);
	}
	
	void Update(){
		if(typewriteFlg){
			timer += Time.deltaTime;

			if(timer >= stringTime){
				timer = 0f;
				text.text = allText.Substring(0, i);
				i++;
			}
			
			// The shown prefix grows to the full length, and i passes the length on the step
			// after. For example, "abc" takes four ticks: "", "a", "ab", "abc".
			if(i > allText.Length){
				typewriteFlg = false;
				Hashtable hash = new Hashtable();
				hash.Add("from",0.0f);
				hash.Add("to",1.0f);
				hash.Add("easetype",iTween.EaseType.linear);
				hash.Add("time",1f);
				hash.Add("onupdate","FadeArrow");
				hash.Add("looptype",iTween.LoopType.pingPong);
				iTween.ValueTo(gameObject,hash);
			}
		}
	}

	void FadeArrow(float value){
	}
	
	public void PushMsgBox(){
		if(typewriteFlg && i != allText.Length){
			// Jumping to Length-1 lets the next two ticks show the last prefix and then the full
			// page. A press when i already equals Length takes the next-page branch instead.
			i = allText.Length-1;
		}else{
			arrowFlg = true;
			part++;
		    if (part >= messageAry.Length) {
                if (!endingFlg) {
                    endingFlg = true;
                }
		    } else {
                StartMessage();
		    }
		}
	}
}
