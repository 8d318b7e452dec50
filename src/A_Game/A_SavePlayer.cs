/*
 * Unity-serializable data containers for a player's saved state: reputation, collectibles, perks,
 * stats and their maxima, skill levels and experience, travel distances, inventory slot counts,
 * learned blueprints, raft placement and fuel, and extra typed entries. The classes hold only
 * public fields with initializers and no logic, so whatever fills or reads them must keep the
 * values consistent.
 */
#pragma warning disable 0219, 0414
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

using A_InputManager;

namespace A_Game
{ 
	/// <summary>
	/// One extra save entry: a type tag, an ID and a string of values whose format is not fixed
	/// here; entries are collected in A_PlayerBaseSkills.SAVE_NextData.
	/// </summary>
	[System.Serializable]
	public class A_PlayerNextValues
	{
		public A_PlayerNextValuesTypes SAVE_Type;

		public int SAVE_ID;

		public string SAVE_Values;
	}

	[System.Serializable]
	public class A_PlayerCollectiblesData
	{
		public int COLLECTIBLES_ID;

		public SO_Collectibles COLLECTIBLES_OBJECT;

		public float PROGRESS;
	}

	[System.Serializable]
	public class A_PlayerPerksData
	{
		public int PERKS_ID;

		public SO_Perks PERKS_OBJECT;

		public float LV;
	}

	/// <summary>
	/// Outpost stock is stored as plain integer counts, each starting at zero.
	/// </summary>
	[System.Serializable]
	public class A_PlayerOutpostMaterials
	{
		public int FOOD;
		public int WATER;
		public int MATERIALS;

		public int ENERGY;
		public int FUEL;
		public int AMMO;
		public int MEDS;
		public int BEDS;
	}

	[System.Serializable]
	public class A_PlayerReputationData
	{
		public int FACTION_ID;

		public SO_Faction FACTION_OBJECT;

		/// <summary>
		/// A new reputation entry starts at level 1 with VALUE at zero.
		/// </summary>
		public int LV = 1;

		public float VALUE;
	}


	[System.Serializable]
	public class A_PlayerBaseSkills
	{
	 	/// <summary>
	 	/// The three lists start empty rather than null, so entries can be added without a null
	 	/// check.
	 	/// </summary>
	 	[Header("Player Reputation / Collectibles / Perks")]
		 public List<A_PlayerReputationData> Reputation = new List<A_PlayerReputationData>();
		public List<A_PlayerCollectiblesData> Collectibles = new List<A_PlayerCollectiblesData>();
		public List<A_PlayerPerksData> Perks = new List<A_PlayerPerksData>();

		[Header("Sex")]
		public A_Sex SEX;

		/// <summary>
		/// Range only constrains Inspector sliders (current values 0–1000, maxima 100–1000); values
		/// assigned from code are not clamped.
		/// </summary>
		[Header("Stats")]
		[Range(0, 1000)]
		public float HP = 100;
		[Range(100, 1000)]
		public float maxHP  = 100;
		[Range(0, 1000)]
		public float ST = 100;
		[Range(100, 1000)]
		public float maxST  = 100;
		[Range(0, 1000)]
		public float HLAD = 100;
		[Range(100, 1000)]
		public float maxHLAD  = 100;
		[Range(0, 1000)]
		public float ZIZEN = 100;
		[Range(100, 1000)]
		public float maxZIZEN  = 100;
		[Range(0, 1000)]
		public float UNAVA = 100;
		[Range(100, 1000)]
		public float maxUNAVA  = 100;
		[Range(0, 1000)]
		public float O2 = 100;
		[Range(100, 1000)]
		public float maxO2  = 100;
		[Range(0, 1000)]
		public float WARM = 100;
		[Range(100, 1000)]
		public float maxWARM  = 100;

		[Header("Skills")]
		public int Player_LV = 1;
		public int CraftPoints = 1;
		public float PlayerEXP = 0;
		public int usedCraftPoints = 0;
		public int PerkPoints = 0;
		public int usedPerkPoints = 0;

		public int Gather_LV = 1;
		public int Craft_LV = 1;
		public int Combat_LV = 1;
		public int Drive_LV = 1;
        public float GatherEXP = 0;
		public float CraftEXP = 0;
		public float CombatEXP = 0;
		public float DriveEXP = 0;

		[Header("Traveled")]
		public float TraveledOnFoot = 0;
		public float TraveledInVehicle = 0;

		[Header("Others")]
		public int curPlayerInvBackpackSlots = 0;
		public int curPlayerInvWeaponsSlots = 0;
		public int curPlayerInvArmorsSlots = 0;
		public bool haveCompass = false;
		public int activeZone = 0;

		[Header("Learned BP")]
		public List<string> learnedBP = new List<string>();

		[Header("Raft")]
		public Vector3 RaftPosition = RenroRix_tool_vars.Vector3zero;
		/// <summary>
		/// new Quaternion() has all four components zero, which is not the same as
		/// Quaternion.identity (0,0,0,1).
		/// </summary>
		public Quaternion RaftRotation = new Quaternion();
		public float RaftFuel;

		[Header(" - Next Data")]
		public List<A_PlayerNextValues> SAVE_NextData = new List<A_PlayerNextValues>();

		public List<int> SAVE_TutorialPopUpShowe = new List<int>();
	}
}
