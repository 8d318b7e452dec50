/*
 * Saves the player's whole A_PlayerBaseSkills record in one fixed sequence. The sequence covers
 * the A_Sex value, paired current and maximum Singles for each stat, level, experience and point
 * counters, travel distances, inventory slot counts, the compass flag, the zone, the raft's
 * position, rotation and fuel, and then six lists. Read restores the fields in exactly the order
 * Write emits them. The record-list elements rely on their own serializers, such as the one for
 * A_PlayerReputationData.
 */
using UnityEngine;
using A_Game;
using System;

public class ES2UserType_A_GameA_PlayerBaseSkills : ES2Type
	{
	public override void Write(object obj, ES2Writer writer)
		{
		A_Game.A_PlayerBaseSkills data = (A_Game.A_PlayerBaseSkills)obj;
		
		writer.Write(data.SEX);
		// Each stat is stored as a current value followed by its maximum, all Singles, and Read
		// expects the same pairs.
		writer.Write(data.HP);
		writer.Write(data.maxHP);
		writer.Write(data.ST);
		writer.Write(data.maxST);
		writer.Write(data.HLAD);
		writer.Write(data.maxHLAD);
		writer.Write(data.ZIZEN);
		writer.Write(data.maxZIZEN);
		writer.Write(data.UNAVA);
		writer.Write(data.maxUNAVA);
		writer.Write(data.O2);
		writer.Write(data.maxO2);
		writer.Write(data.WARM);
		writer.Write(data.maxWARM);
		// Levels and point counts are Int32, while the matching experience totals are Single; Read
		// mirrors that mix, so a type change on either side shifts every later field.
		writer.Write(data.Player_LV);
		writer.Write(data.PlayerEXP);
		writer.Write(data.CraftPoints);
		writer.Write(data.usedCraftPoints);
		writer.Write(data.PerkPoints);
		writer.Write(data.usedPerkPoints);
		writer.Write(data.Gather_LV);
		writer.Write(data.GatherEXP);
		writer.Write(data.Craft_LV);
		writer.Write(data.CraftEXP);
		writer.Write(data.Combat_LV);
		writer.Write(data.CombatEXP);
		writer.Write(data.Drive_LV);
		writer.Write(data.DriveEXP);
		writer.Write(data.TraveledOnFoot);
		writer.Write(data.TraveledInVehicle);
		writer.Write(data.curPlayerInvBackpackSlots);
		writer.Write(data.curPlayerInvWeaponsSlots);
		writer.Write(data.curPlayerInvArmorsSlots);
		writer.Write(data.haveCompass);
		writer.Write(data.activeZone);
		// The raft's position is a Vector3 and its rotation a full Quaternion, unlike garage cars,
		// which keep only a Y angle.
		writer.Write(data.RaftPosition);
		writer.Write(data.RaftRotation);
		writer.Write(data.RaftFuel);
		// The remaining six fields are lists, read back with ReadList of the same element type in
		// the same order.
		writer.Write(data.learnedBP);
		writer.Write(data.Reputation);
		writer.Write(data.Collectibles);
		writer.Write(data.Perks);
		writer.Write(data.SAVE_NextData);
		writer.Write(data.SAVE_TutorialPopUpShowe);
		}
	
	
	public override object Read(ES2Reader reader)
		{
		A_Game.A_PlayerBaseSkills data = new A_Game.A_PlayerBaseSkills();
		Read(reader, data);
		return data;
		}
	
	
	
	public override void Read(ES2Reader reader, object c)
		{
		A_Game.A_PlayerBaseSkills data = (A_Game.A_PlayerBaseSkills)c;
		
		// The sex value is read as A_Game.A_Sex, a type with its own serializer that stores it as
		// an Int32.
		data.SEX = reader.Read<A_Game.A_Sex>();
		data.HP = reader.Read<System.Single>();
		data.maxHP = reader.Read<System.Single>();
		data.ST = reader.Read<System.Single>();
		data.maxST = reader.Read<System.Single>();
		data.HLAD = reader.Read<System.Single>();
		data.maxHLAD = reader.Read<System.Single>();
		data.ZIZEN = reader.Read<System.Single>();
		data.maxZIZEN = reader.Read<System.Single>();
		data.UNAVA = reader.Read<System.Single>();
		data.maxUNAVA = reader.Read<System.Single>();
		data.O2 = reader.Read<System.Single>();
		data.maxO2 = reader.Read<System.Single>();
		data.WARM = reader.Read<System.Single>();
		data.maxWARM = reader.Read<System.Single>();
		data.Player_LV = reader.Read<System.Int32>();
		data.PlayerEXP = reader.Read<System.Single>();
		data.CraftPoints = reader.Read<System.Int32>();
		data.usedCraftPoints = reader.Read<System.Int32>();
		data.PerkPoints = reader.Read<System.Int32>();
		data.usedPerkPoints = reader.Read<System.Int32>();
		data.Gather_LV = reader.Read<System.Int32>();
		data.GatherEXP = reader.Read<System.Single>();
		data.Craft_LV = reader.Read<System.Int32>();
		data.CraftEXP = reader.Read<System.Single>();
		data.Combat_LV = reader.Read<System.Int32>();
		data.CombatEXP = reader.Read<System.Single>();
		data.Drive_LV = reader.Read<System.Int32>();
		data.DriveEXP = reader.Read<System.Single>();
		data.TraveledOnFoot = reader.Read<System.Single>();
		data.TraveledInVehicle = reader.Read<System.Single>();
		data.curPlayerInvBackpackSlots = reader.Read<System.Int32>();
		data.curPlayerInvWeaponsSlots = reader.Read<System.Int32>();
		data.curPlayerInvArmorsSlots = reader.Read<System.Int32>();
		data.haveCompass = reader.Read<System.Boolean>(); 
		data.activeZone = reader.Read<System.Int32>();
		data.RaftPosition = reader.Read<Vector3>();
		data.RaftRotation = reader.Read<Quaternion>();
		data.RaftFuel = reader.Read<System.Single>();
		// learnedBP is a list of plain strings, unlike the four record lists that follow it.
		data.learnedBP = reader.ReadList<System.String>();
		data.Reputation = reader.ReadList<A_Game.A_PlayerReputationData>();
		data.Collectibles = reader.ReadList<A_Game.A_PlayerCollectiblesData>();
		data.Perks = reader.ReadList<A_Game.A_PlayerPerksData>();
		data.SAVE_NextData = reader.ReadList<A_Game.A_PlayerNextValues>();
		// The last field is an Int32 list; any field added to Write must be read here in the same
		// position.
		data.SAVE_TutorialPopUpShowe = reader.ReadList<System.Int32>();
		}
	
	public ES2UserType_A_GameA_PlayerBaseSkills() : base(typeof(A_Game.A_PlayerBaseSkills)){}
	}
