using System;
using UnityEngine;

/// <summary>The start: launches the game at its first scene and turns lines of standard input into the player's actions.</summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Player.Launch();
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			try
			{
				if (!Player.Command(line)) break;
			}
			catch (Exception e)
			{
				Console.WriteLine("? " + e.Message);
			}
		}
		PlayerPrefs.Save();
		return 0;
	}
}
