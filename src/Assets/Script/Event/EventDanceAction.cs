/*
 * Animates the dance event character with fixed sprites and iTween moves. MoveStartPosition walks
 * it to x = 0, then calls EventDanceManager.StartDance. Dance runs a chain where each step shows
 * three 0.2 s poses and then walks to the next point, and that tween's completion starts the next
 * step: Dance1 goes to x 150, Dance2 to 0, Dance3 to -150, Dance4 to 0, and EndDance notifies the
 * manager. Update only draws the sprite for the current status.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EventDanceAction : MonoBehaviour {
	

	public enum STAT{
		STOP,
		WALK,
		DANCE1,
		DANCE2
	}
	
	public Sprite[] walkSprite;
	public Sprite normalSprite;
	public Sprite dance1Sprite;
	public Sprite dance2Sprite;
	
	
	private float walkTimer;
	private float danceTimer;
	
	private float walkTime = 0.2f;
	private float danceTime = 0.4f;
	
	private int walkflg;
	
	private STAT status;
	
	public Image charaImg;
	
	void Start () {
		
	}
	
	void Update () {
		if(status == STAT.WALK){
			walkTimer += Time.deltaTime;
			// The walk sprite changes only after each 0.2 s interval, so on entering WALK the
			// previous sprite stays up for the first interval.
			if(walkTimer >= walkTime){
				walkTimer = 0;
					walkflg++;
				if(walkflg >= walkSprite.Length){
					walkflg = 0;
				}
				charaImg.sprite = walkSprite[walkflg];
			}
		}
		
		if(status == STAT.DANCE1){
			charaImg.sprite = dance1Sprite;
			// danceTimer is shared by both dance poses and is reset only when it reaches 0.4 s,
			// which drops the status to STOP.
			danceTimer += Time.deltaTime;
			if(danceTimer>=danceTime){
				danceTimer = 0;
				status = STAT.STOP;
			}
		}
		
		if(status == STAT.DANCE2){
			charaImg.sprite = dance2Sprite;
			danceTimer += Time.deltaTime;
			if(danceTimer>=danceTime){
				danceTimer = 0;
				status = STAT.STOP;
			}
		}
		
		// Checked last, so a pose that timed out above shows normalSprite in the same frame.
		if(status == STAT.STOP){
			charaImg.sprite = normalSprite;
		}
	}
	
	public void MoveStartPosition(){	
		status = STAT.WALK;
		Hashtable hash = new Hashtable();
		hash.Add ( "x", 0f );
		hash.Add ("time", 2f);
		hash.Add ("islocal", true);
		hash.Add ("easetype", iTween.EaseType.linear);
		hash.Add ("oncompletetarget", this.gameObject);
		hash.Add ("oncomplete", "StopChara");
		iTween.MoveTo (this.gameObject, hash);
	}

	public void StopChara(){
		status = STAT.STOP;
		// Finds the manager by the name EventDanceManager gives its object in Awake.
		GameObject.Find("EventDanceWindow").GetComponent<EventDanceManager>().StartDance();
	}
	
	public void Dance(){
		StartCoroutine("Dance1");
	}
	
	IEnumerator Dance1() {
        status = STAT.DANCE1;
		yield return new WaitForSeconds(0.2f);
		status = STAT.DANCE2;
		yield return new WaitForSeconds(0.2f);
		status = STAT.DANCE1;
		yield return new WaitForSeconds(0.2f);
		// The next step's name becomes the tween's completion callback, so the walk finishes
		// before Dance2 begins.
		Walk(150,"Dance2");

	}
	
	IEnumerator Dance2() {
        status = STAT.DANCE1;
		yield return new WaitForSeconds(0.2f);
		status = STAT.DANCE2;
		yield return new WaitForSeconds(0.2f);
		status = STAT.DANCE1;
		yield return new WaitForSeconds(0.2f);
		Walk(0,"Dance3");

	}
	
	IEnumerator Dance3() {
        status = STAT.DANCE1;
		yield return new WaitForSeconds(0.2f);
		status = STAT.DANCE2;
		yield return new WaitForSeconds(0.2f);
		status = STAT.DANCE1;
		yield return new WaitForSeconds(0.2f);
		Walk(-150,"Dance4");

	}
	
	IEnumerator Dance4() {
        status = STAT.DANCE1;
		yield return new WaitForSeconds(0.2f);
		status = STAT.DANCE2;
		yield return new WaitForSeconds(0.2f);
		status = STAT.DANCE1;
		yield return new WaitForSeconds(0.2f);
		Walk(0,"EndDance");
	}
	
	private void EndDance(){
		status = STAT.STOP;
		GameObject.Find("EventDanceWindow").GetComponent<EventDanceManager>().EndDance();
	}
	
	public void Walk(float posiX,string nextDance){
		
		status = STAT.WALK;
        // Scale x is 1 when moving left and -1 when moving right, so the unflipped sprite faces
        // left; e.g. from 0 to 150 the scale becomes -1.
        if (transform.localPosition.x > posiX){
			transform.localScale = new Vector2(1,1);
		}else{
			transform.localScale = new Vector2(-1,1);
		}
		Hashtable hash = new Hashtable();
		hash.Add ( "x", posiX );
		// Each leg takes 1 s whatever the distance, so a 150-unit leg moves at 150 units per
		// second.
		hash.Add ("time", 1f);
		hash.Add ("islocal", true);
		hash.Add ("easetype", iTween.EaseType.linear);
		hash.Add ("oncompletetarget", this.gameObject);
		hash.Add ("oncomplete", nextDance);
		iTween.MoveTo (this.gameObject, hash);
	}
}
