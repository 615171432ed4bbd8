// Stand-in for UnityTweetSharer (native tweet sheet plug-in): the tweet is written to the log and reported Done at once.
using System;
using UnityEngine;

namespace UnityTweetSharer
{
	public enum TweetResult { Done, Cancelled }

	public class TweetSharer
	{
		static TweetSharer s_Instance;

		public static TweetSharer Instance
		{
			get
			{
				if (s_Instance == null) s_Instance = new TweetSharer();
				return s_Instance;
			}
		}

		/// <summary>"Posts" text (with url and image file) and hands the result to callback.</summary>
		public void Tweet(string text, Action<TweetResult> callback, string url, string imagePath)
		{
			Debug.Log("TweetSharer: tweet \"" + text + "\" url " + url + " image " + imagePath);
			if (callback != null) callback(TweetResult.Done);
		}
	}
}
