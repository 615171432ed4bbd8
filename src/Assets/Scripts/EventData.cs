/*
 * Holds the event table as serializable sheets. Each sheet has a name and a list of Param rows,
 * and each row carries one event's fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventData : ScriptableObject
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
		public int EventNo;
		/// <summary>
		/// The event_ stat fields are ints, while every result_ field below is stored as a string.
		/// </summary>
		public int event_str;
		public int event_int;
		public int event_dex;
		public int event_apl;
		public int event_mrl;
		public int event_renown;
		public string event_type;
		public string event_name;
		public string event_background;
		public string event_bgm;
		public string prefab;
		public string message;
		public string choices;
		/// <summary>
		/// NextLine, like the other text fields, stays a string, and no parsing happens in this
		/// class.
		/// </summary>
		public string NextLine;
		public string Result_Message;
		public string result_str;
		public string result_int;
		public string result_dex;
		public string result_apl;
		public string result_mrl;
		public string result_Likability;
		public string result_renown;
		public string result_money;
		public string result_item;
		public string ending_flg;
		public string toast_message;
	}
}
