/*
 * Stores one garage slot as unlock and active flags, the car ID, fuel and damage, the car's world
 * position and Y rotation, and then two A_ItemData lists for storage and upgrades. Read restores
 * the same sequence into a new or given A_GarageSlots.
 */
using UnityEngine;
using A_Game;
using System;

public class ES2UserType_A_GameA_GarageSlots : ES2Type
	{
	public override void Write(object obj, ES2Writer writer)
		{
		A_Game.A_GarageSlots data = (A_Game.A_GarageSlots)obj;
		
		writer.Write(data.SAVE_unlocked);
		writer.Write(data.SAVE_ActiveVehicle);
		writer.Write(data.SAVE_CAR_ID);
		writer.Write(data.SAVE_CurGas);
		writer.Write(data.SAVE_CurDamage);
		writer.Write(data.SAVE_CarWorldPos);
		writer.Write(data.SAVE_CarRotateY);
		writer.Write(data.SAVE_STORAGE);
		writer.Write(data.SAVE_UPGRADES);
		}
	
	
	public override object Read(ES2Reader reader)
		{
		A_Game.A_GarageSlots data = new A_Game.A_GarageSlots();
		Read(reader, data);
		return data;
		}
	
	
	
	public override void Read(ES2Reader reader, object c)
		{
		A_Game.A_GarageSlots data = (A_Game.A_GarageSlots)c;
		
		data.SAVE_unlocked = reader.Read<System.Boolean>();
		data.SAVE_ActiveVehicle = reader.Read<System.Boolean>();
		data.SAVE_CAR_ID = reader.Read<System.String>();
		data.SAVE_CurGas = reader.Read<System.Single>();
		data.SAVE_CurDamage = reader.Read<System.Single>();
		// Position is a full Vector3, but rotation is kept only as one Single for the Y angle.
		data.SAVE_CarWorldPos = reader.Read<Vector3>();
		data.SAVE_CarRotateY = reader.Read<System.Single>();
		// Both lists have the same element type, so only their order keeps storage and upgrades
		// apart.
		data.SAVE_STORAGE = reader.ReadList<A_Game.A_ItemData>();
		data.SAVE_UPGRADES = reader.ReadList<A_Game.A_ItemData>();
		}
	
	public ES2UserType_A_GameA_GarageSlots() : base(typeof(A_Game.A_GarageSlots)){}
	}
