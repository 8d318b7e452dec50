/*
 * Serializes an A_ItemData record as its string item ID, unit count, durability, current and
 * maximum capacity, equipped flag, liquid type enum and a list of A_ItemSavedNextValues. Garage
 * slots and world object props store lists of these, so this layout is nested inside theirs.
 */
using UnityEngine;
using A_Game;
using System;

public class ES2UserType_A_GameA_ItemData : ES2Type
	{
	public override void Write(object obj, ES2Writer writer)
		{
		A_Game.A_ItemData data = (A_Game.A_ItemData)obj;
		
		writer.Write(data.CORE_ITEM_ID);
		writer.Write(data.AID_Units);
		writer.Write(data.AID_Durability);
		writer.Write(data.AID_CurCapacity);
		writer.Write(data.AID_MaxCapacity);
		writer.Write(data.AID_Equiped);
		writer.Write(data.AID_liquidType);
		writer.Write(data.AID_NextData);
		}
	
	
	public override object Read(ES2Reader reader)
		{
		A_Game.A_ItemData data = new A_Game.A_ItemData();
		Read(reader, data);
		return data;
		}
	
	
	
	public override void Read(ES2Reader reader, object c)
		{
		A_Game.A_ItemData data = (A_Game.A_ItemData)c;
		
		data.CORE_ITEM_ID = reader.Read<System.String>();
		data.AID_Units = reader.Read<System.Int32>();
		// The three Singles that follow are read by position; swapping durability and a capacity
		// here would not fail but would mix up the values.
		data.AID_Durability = reader.Read<System.Single>();
		data.AID_CurCapacity = reader.Read<System.Single>();
		data.AID_MaxCapacity = reader.Read<System.Single>();
		data.AID_Equiped = reader.Read<System.Boolean>();
		data.AID_liquidType = reader.Read<A_Game._liquidType>();
		data.AID_NextData = reader.ReadList<A_Game.A_ItemSavedNextValues>();
		}
	
	public ES2UserType_A_GameA_ItemData() : base(typeof(A_Game.A_ItemData)){}
	}
