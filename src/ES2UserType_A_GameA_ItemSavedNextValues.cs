/*
 * Serializes one A_ItemSavedNextValues entry as an A_ItemSavedNextValuesTypes tag, an Int32 ID and
 * a string, the element type of the extra-data lists in A_ItemData and A_ActualWeaponsList.
 */
using UnityEngine;
using A_Game;
using System;

public class ES2UserType_A_GameA_ItemSavedNextValues : ES2Type
	{
	public override void Write(object obj, ES2Writer writer)
		{
		A_Game.A_ItemSavedNextValues data = (A_Game.A_ItemSavedNextValues)obj;
		
		writer.Write(data.SAVE_Type);
		writer.Write(data.SAVE_ID);
		writer.Write(data.SAVE_Values);
		
		}
	
		   
	public override object Read(ES2Reader reader)
		{
		A_Game.A_ItemSavedNextValues data = new A_Game.A_ItemSavedNextValues();
		Read(reader, data);
		return data;
		}
	
	
	
	public override void Read(ES2Reader reader, object c)
		{
		A_Game.A_ItemSavedNextValues data = (A_Game.A_ItemSavedNextValues)c;
		
		data.SAVE_Type = reader.Read<A_Game.A_ItemSavedNextValuesTypes>();
		data.SAVE_ID = reader.Read<System.Int32>();
		// The payload is a plain string, so any structure inside it is left to the code that uses
		// SAVE_Values.
		data.SAVE_Values = reader.Read<System.String>();
		}
	
	public ES2UserType_A_GameA_ItemSavedNextValues() : base(typeof(A_Game.A_ItemSavedNextValues)){}
	}
