/*
 * Holds a table as named sheets, each a list of rows giving a step, a place, a face number and a
 * message.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharaTapData : ScriptableObject
{
	public List<Sheet> sheets = new List<Sheet>();

	[System.Serializable]
	public class Sheet
	{
		public string name;
		public List<Param> list = new List<Param>();
	}

	[System.Serializable]
	public class Param
	{
		public int step;
		public int place;
		public int face;
		public string message;
	}
}
