/*
 * Plain serializable data holders: A_QuestData records one quest's setup, UI slot, timestamp and
 * world marker, plus one A_QuestDataList per part tracking units held and completion.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace A_Game
{
	[System.Serializable]
	public class A_QuestData
	{
		[Header("Setup")]
		public string Name;
		public int Q_ID;
		public SO_Quest Q_OBJECT;
		public A_QuestUISlot Q_UI_SLOT;
		public string Q_TIMESTAMP;
		public GameObject Q_ME_WORLD_WP;
		public List<A_QuestDataList> Q_DATA = new List<A_QuestDataList>();
	}

	[System.Serializable]
	public class A_QuestDataList
	{
		public float Q_HAVE_units;
		public bool Q_PART_DONE;
	}

	[System.Serializable]
	public class A_UI_QuestDataList
	{
		public GameObject Q_Slot;
		public Text Q_Text;
	}
}
