// Stand-in for SocialConnector (the native share sheet plug-in): what would be shared is written to the log.
using UnityEngine;

public static class SocialConnector
{
	public static void Share(string text, string url, string textureUrl)
	{
		Debug.Log("SocialConnector: share \"" + text + "\" url " + url + " image " + textureUrl);
	}
}
