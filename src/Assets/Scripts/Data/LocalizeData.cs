/*
 * Chooses Japanese localization when the device's system language is Japanese and English for
 * every other language, once on Awake.
 */
using UnityEngine;

public class LocalizeData : MonoBehaviour
{
	public int localType;


	void Awake ()
	{
		if (Application.systemLanguage == SystemLanguage.Japanese)
		{
			localType = Constant.LOCALIZE_JA;
		}
		else
		{
			localType = Constant.LOCALIZE_EN;
		}
	}
}
