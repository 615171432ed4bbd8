/*
 * Plays a single full-screen effect on a UI Image and then destroys its own GameObject. A Set
 * method must run first: it parses the RGBA color, and for a flash also the repeat count. The
 * matching Play method then drives the alpha through iTween. A flash chains AlphaUp and AlphaDown,
 * and AlphaDown's completion calls PlayFlash again until flashCounter reaches flashNum. A fade in
 * or fade out is one tween that ends in DestroyEffect.
 */
using UnityEngine;
using System.Collections;

public class EventEffectManager : MonoBehaviour
{
    /// <summary>
    /// Number of up/down flash cycles to run, parsed from the third field of the flash info.
    /// </summary>
    private int flashNum;

    /// <summary>
    /// Cycles already started; it starts at 0 and nothing resets it, so an instance plays its flash
    /// only once.
    /// </summary>
    private int flashCounter;

    public UnityEngine.UI.Image img;


    void Start()
    {
    }


    /**
     *エフェクト:フラッシュ
     */
    public void SetFlashInfo(string[] flashInfo)
    {
        // flashInfo[1] is a comma-separated RGBA string such as "1,1,1,1"; flashInfo[0] is not
        // read.
        SetColor(flashInfo[1].Split(','));
        // int.Parse throws if the count field is not an integer.
        flashNum = int.Parse(flashInfo[2]);
    }

    /**
     *エフェクト:フェードイン
     */
    public void SetFadeInfo(string[] fadeInfo)
    {
        SetColor(fadeInfo[1].Split(','));
    }

    /// <summary>
    /// Re-entered from AlphaDown's oncomplete; with flashNum 2 it runs up, down, up, down, and the
    /// third call destroys the object.
    /// </summary>
    public void PlayFlash()
    {
        if (flashNum > flashCounter)
        {
            flashCounter += 1;
            AlphaUp();
        }
        else
        {
            DestroyEffect();
        }
    }

    public void PlayFadein()
    {
        Hashtable hash = new Hashtable();
        hash.Add("from", 1.0f);
        hash.Add("to", 0.0f);
        hash.Add("time", 1.0f);
        hash.Add("onupdate", "ChangeAlpha");
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("oncomplete", "DestroyEffect");
        hash.Add("oncompletetarget", gameObject);
        // Sends values 1 to 0 over one second to ChangeAlpha, so the alpha from SetColor is
        // replaced on the first update.
        iTween.ValueTo(gameObject, hash);
    }

    public void PlayFadeout()
    {
        Hashtable hash = new Hashtable();
        hash.Add("from", 0.0f);
        hash.Add("to", 1.0f);
        hash.Add("time", 1.0f);
        hash.Add("onupdate", "ChangeAlpha");
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("oncomplete", "DestroyEffect");
        hash.Add("oncompletetarget", gameObject);
        iTween.ValueTo(gameObject, hash);
    }

    private void AlphaUp()
    {
        Hashtable hash = new Hashtable();
        hash.Add("from", 0.0f);
        hash.Add("to", 1.0f);
        hash.Add("time", 0.1f);
        hash.Add("onupdate", "ChangeAlpha");
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("oncomplete", "AlphaDown");
        hash.Add("oncompletetarget", gameObject);
        iTween.ValueTo(gameObject, hash);
    }

    private void AlphaDown()
    {
        Debug.Log("AlphaDown");
        Hashtable hash = new Hashtable();
        hash.Add("from", 1.0f);
        hash.Add("to", 0.0f);
        hash.Add("time", 0.1f);
        hash.Add("onupdate", "ChangeAlpha");
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("oncomplete", "PlayFlash");
        hash.Add("oncompletetarget", gameObject);
        iTween.ValueTo(gameObject, hash);
    }

    /// <summary>
    /// Called by name through iTween's onupdate; keeps the RGB set by SetColor and replaces only
    /// alpha.
    /// </summary>
    private void ChangeAlpha(float value)
    {
        img.color = new Color(img.color.r,
                                    img.color.g,
                                    img.color.b,
                                    value);
    }

    private void SetColor(string[] colorStr)
    {
        // The invariant culture makes "0.5" parse with a dot whatever the device locale is.
        System.Globalization.CultureInfo invariant = System.Globalization.CultureInfo.InvariantCulture;
        img.color = new Color(float.Parse(colorStr[0], invariant),
                                    float.Parse(colorStr[1], invariant),
                                    float.Parse(colorStr[2], invariant),
                                    float.Parse(colorStr[3], invariant));
    }

    private void DestroyEffect()
    {
        Destroy(gameObject);
    }
}
