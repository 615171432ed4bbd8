/*
 * ScriptableObject holding schedule rows grouped into named sheets; SelectedSchedule uses a row's
 * type and icon to choose the calendar sprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScheduleData : ScriptableObject
{
	public List<Sheet> sheets = new List<Sheet>();

	/// <summary>
	/// Serializable so Unity stores the nested sheets and rows inside the asset.
	/// </summary>
	[System.Serializable]
	public class Sheet
	{
		public string name;
		public List<Param> list = new List<Param>();
	}

	[System.Serializable]
	public class Param
	{
		public string name;
		public string icon;
		public string actionText;
		/// <summary>
		/// SelectedSchedule maps type 0 to the job icon folder, 1 to lesson, and any other value to
		/// rest.
		/// </summary>
		public int type;
		public int no;
		public int status_str;
		public int status_int;
		public int status_dex;
		public int status_apeal;
		public int status_moral;
		public int status_fatigue;
		public int reward_1;
		public int reward_2;
		public int reward_3;
		public int reward_4;
		public int actionPlace;
		public float height;
		public float weight;
		public float bust;
		public float waist;
		public float hip;
		public bool stage_flg_0;
		public bool stage_flg_1;
		public bool stage_flg_2;
		public bool stage_flg_3;
	}
}
