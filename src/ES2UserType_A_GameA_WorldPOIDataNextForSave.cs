/*
 * Serializes one A_WorldPOIDataNextForSave entry as explored and done flags, an Int32 level and a
 * Single value, the same four fields that follow the IDs in A_WorldPOIDataForSave.
 */
using UnityEngine;
using A_Game;
using System;

public class ES2UserType_A_GameA_WorldPOIDataNextForSave : ES2Type
	{
	public override void Write(object obj, ES2Writer writer)
		{
		A_Game.A_WorldPOIDataNextForSave data = (A_Game.A_WorldPOIDataNextForSave)obj;
		
		writer.Write(data.EXPLORED);
		writer.Write(data.DONE);
		writer.Write(data.LV);
		writer.Write(data.VALUE);
		
		}
	
	
	public override object Read(ES2Reader reader)
		{
		A_Game.A_WorldPOIDataNextForSave data = new A_Game.A_WorldPOIDataNextForSave();
		Read(reader, data);
		return data;
		}
	
	
	
	public override void Read(ES2Reader reader, object c)
		{
		A_Game.A_WorldPOIDataNextForSave data = (A_Game.A_WorldPOIDataNextForSave)c;
		
		// The two Booleans must stay in this order; swapping them still reads without error but
		// flips explored and done.
		data.EXPLORED = reader.Read<System.Boolean>();
		data.DONE = reader.Read<System.Boolean>();
		data.LV = reader.Read<System.Int32>();
		data.VALUE = reader.Read<System.Single>();
		}
	
	public ES2UserType_A_GameA_WorldPOIDataNextForSave() : base(typeof(A_Game.A_WorldPOIDataNextForSave)){}
	}
