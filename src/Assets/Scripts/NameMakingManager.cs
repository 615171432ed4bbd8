/*
 * Controls name entry. On Start it plays the scene's looping BGM and fades a white filter from
 * opaque to clear over one second, then disables it. Pressing next trims the typed name and either
 * shows an error window or stores the name on GameData's active girl. In the second case it logs
 * an analytics event 0.3 s later and loads the LoginBonus scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class NameMakingManager : MonoBehaviour {
	public InputField nameIf;
	public GameObject nameErrorWindowPref;
	private string girlName;
	public Image filter;
	void Start() {
		SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.NAME_MAKING,0.6f, true);
		Hashtable hash = new Hashtable();
		hash.Add( "from" , 1.0f);
		hash.Add( "to" , 0.0f);
		hash.Add( "time" , 1.0f);
		hash.Add( "onupdate" , "Filter");  
		hash.Add( "oncompletetarget",gameObject);
		hash.Add( "oncomplete","DeleteFilter");
		hash.Add( "easetype",iTween.EaseType.linear);
		iTween.ValueTo(gameObject, hash);
	}
	private void DeleteFilter() {
		filter.gameObject.SetActive(false);
	}
	private void Filter(float value) {
		filter.color = new Color(1.0f, 1.0f, 1.0f, value);
	}
	public void PushNext() {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SUBMIT, 0.7f);
		
		girlName = nameIf.text.Trim();
		if(!isCheckName(girlName) ) {
			Instantiate (nameErrorWindowPref);
			return;
		}
		GameData gamedata = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		gamedata.activeGirl.name = girlName;
		Invoke("MoveNext",0.3f);
	}
	private bool isCheckName(string name) {
		name = name.Trim ();
		// Accepts 2 to 10 characters after trimming: "A" fails and "Ann" passes.
		if(name.Length <= 1 || name.Length > 10) return false;
		return true;
	}
	private void MoveNext() {
		if(GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogEvent("NameMaking", girlName);
		}
		
		
		SceneManager.LoadScene("LoginBonus");
	}
}
