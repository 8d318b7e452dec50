/*
 * Saves an A_PlayerOutpostMaterials record as eight Int32 counters for food, water, materials,
 * energy, fuel, ammo, meds and beds, and reads them back into a new or given object.
 */
using UnityEngine;
using A_Game;
using System;

public class ES2UserType_A_GameA_PlayerOutpostMaterials : ES2Type
	{
	public override void Write(object obj, ES2Writer writer)
		{
		A_Game.A_PlayerOutpostMaterials data = (A_Game.A_PlayerOutpostMaterials)obj;
		
		writer.Write(data.FOOD);
		writer.Write(data.WATER);
		writer.Write(data.MATERIALS);
		writer.Write(data.ENERGY);
		writer.Write(data.FUEL);
		writer.Write(data.AMMO);
		writer.Write(data.MEDS);
		writer.Write(data.BEDS);
		}
	
	
	public override object Read(ES2Reader reader)
		{
		A_Game.A_PlayerOutpostMaterials data = new A_Game.A_PlayerOutpostMaterials();
		Read(reader, data);
		return data;
		}
	
	
	
	public override void Read(ES2Reader reader, object c)
		{
		A_Game.A_PlayerOutpostMaterials data = (A_Game.A_PlayerOutpostMaterials)c;
		
		// All eight fields have the Int32 type, so reordering one side alone reads without error
		// but assigns each count to the wrong resource.
		data.FOOD = reader.Read<System.Int32>();
		data.WATER = reader.Read<System.Int32>();
		data.MATERIALS = reader.Read<System.Int32>();
		data.ENERGY = reader.Read<System.Int32>();
		data.FUEL = reader.Read<System.Int32>();
		data.AMMO = reader.Read<System.Int32>();
		data.MEDS = reader.Read<System.Int32>();
		data.BEDS = reader.Read<System.Int32>();
		}
	
	public ES2UserType_A_GameA_PlayerOutpostMaterials() : base(typeof(A_Game.A_PlayerOutpostMaterials)){}
	}
