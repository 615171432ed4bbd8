/*
 * Shows a toast whose background fades in over one second and then fades out before the object
 * destroys itself. Start places it under ui_popup_place and starts an iTween ValueTo that passes
 * each alpha to ShowToastBg. On completion, iTween calls HideToastBg, which waits 0.5 seconds,
 * tweens the alpha back to 0 over 1.5 seconds, and then calls DestoryToast. Only the background
 * alpha is tweened; the text set by SetMessage is not faded.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ToastMessage : MonoBehaviour
{
	public Image		toastBg;
	public Text			toastMessage;

	void Start()
	{
		// Starts fully transparent so the background does not show before the fade-in tween
		// begins.
		toastBg.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		transform.SetParent(GameObject.Find("ui_popup_place").transform);
		// Placed 80 units above the popup anchor's origin at unit scale.
		transform.localPosition = new Vector2(0.0f, 80.0f);
		transform.localScale = Vector2.one;
		
		Hashtable hash = new Hashtable();
		hash.Add("from", 0.0f);
		hash.Add("to", 1.0f);
		hash.Add("time", 1.0f);
		// iTween calls these methods by name, so renaming ShowToastBg or HideToastBg silently
		// breaks the fade.
		hash.Add("onupdate", "ShowToastBg");
		hash.Add("oncompletetarget", gameObject);
		hash.Add("oncomplete", "HideToastBg");
		hash.Add("easetype", iTween.EaseType.linear);
		iTween.ValueTo(gameObject, hash);
	}
	
	public void	SetMessage(string message)
	{
		toastMessage.text = message;
	}

	void ShowToastBg(float value)
	{
		toastBg.color = new Color(1.0f, 1.0f, 1.0f, value);
	}

	IEnumerator HideToastBg()
	{
		yield return new WaitForSeconds(0.5f);
		Hashtable hash = new Hashtable();
		hash.Add("from", 1.0f);
		hash.Add("to", 0.0f);
		hash.Add("time", 1.5f);
		hash.Add("onupdate", "ShowToastBg");
		hash.Add("oncompletetarget", gameObject);
		hash.Add("oncomplete", "DestoryToast");
		hash.Add("easetype", iTween.EaseType.linear);
		iTween.ValueTo(gameObject, hash);
	}

	void DestoryToast()
	{
		Destroy(gameObject);
	}
}
