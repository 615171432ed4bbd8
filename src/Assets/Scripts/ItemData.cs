/*
 * Holds the item table as serializable sheets. Each sheet has a name and a list of Param rows, and
 * each row is one item.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemData : ScriptableObject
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
		public int item_cd;
		public int item_type;
		public int shop_type;
		public int buying_price;
		public int selling_price;
		public int crystal_price;
		public int drop_stage;
		public int favor;
		public int up_str;
		public int up_int;
		public int up_dex;
		public int up_apl;
		public int up_mrl;
		public int rst_fatigue;
		public int bug_size;
		public int coloth_ticket;
		public string item_name;
		public string icon;
		public string description;
		public string description2;
		/// <summary>
		/// These two rows are flags, while the sizes below are floats.
		/// </summary>
		public bool rare_flag;
		public bool rst_adventure_cd;
		/// <summary>
		/// height through hip are the only float fields in a row.
		/// </summary>
		public float height;
		public float weight;
		public float bust;
		public float waist;
		public float hip;
	}
}
