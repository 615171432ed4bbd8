/*
 * Holds a table as named sheets, each row a character's name, birth, job, description and base
 * prefab name.
 */
using UnityEngine;
using System.Collections.Generic;

public class NPCCharaData : ScriptableObject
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
		public string Name;
		public string Birth;
		public string Job;
		public string Description;
		public string BasePrefName;
	}
}
