/*
 * Saves one A_ActualWeaponsList entry as an active flag, a string ID, an ammo count, a durability
 * and a list of A_ItemSavedNextValues extras; each element of that list is handled by its own
 * serializer.
 */
using UnityEngine;
using A_Game;
using System;

public class ES2UserType_A_GameA_ActualWeaponsList : ES2Type
	{
	public override void Write(object obj, ES2Writer writer)
		{
		A_Game.A_ActualWeaponsList data = (A_Game.A_ActualWeaponsList)obj;
		
		writer.Write(data._active); 
		writer.Write(data._CORE_ID);
		writer.Write(data._ammo);
		writer.Write(data._durability);
		writer.Write(data._NextData);
		}
	
	
	public override object Read(ES2Reader reader)
		{
		A_Game.A_ActualWeaponsList data = new A_Game.A_ActualWeaponsList();
		Read(reader, data);
		return data;
		}
	
	
	
	public override void Read(ES2Reader reader, object c)
		{
		A_Game.A_ActualWeaponsList data = (A_Game.A_ActualWeaponsList)c;
		
		// Fields are read in Write's exact order and types (Boolean, String, Int32, Single, list);
		// changing one side alone corrupts every field after it.
		data._active = reader.Read<System.Boolean>();
		data._CORE_ID = reader.Read<System.String>();
		data._ammo = reader.Read<System.Int32>();
		data._durability = reader.Read<System.Single>();
		data._NextData = reader.ReadList<A_Game.A_ItemSavedNextValues>();
		}
	
	public ES2UserType_A_GameA_ActualWeaponsList() : base(typeof(A_Game.A_ActualWeaponsList)){}
	}
