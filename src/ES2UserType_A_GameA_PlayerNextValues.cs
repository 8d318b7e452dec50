/*
 * Serializes one A_PlayerNextValues entry as an A_PlayerNextValuesTypes tag, an Int32 ID and a
 * string; it is the element type of the SAVE_NextData list in A_PlayerBaseSkills.
 */
using UnityEngine;
using A_Game;
using System;

public class ES2UserType_A_GameA_PlayerNextValues : ES2Type
	{
	public override void Write(object obj, ES2Writer writer)
		{
		A_Game.A_PlayerNextValues data = (A_Game.A_PlayerNextValues)obj;
		
		writer.Write(data.SAVE_Type);
		writer.Write(data.SAVE_ID);
		writer.Write(data.SAVE_Values);
		
		}
	
	
	public override object Read(ES2Reader reader)
		{
		A_Game.A_PlayerNextValues data = new A_Game.A_PlayerNextValues();
		Read(reader, data);
		return data;
		}
	
	
	
	public override void Read(ES2Reader reader, object c)
		{
		A_Game.A_PlayerNextValues data = (A_Game.A_PlayerNextValues)c;
		
		// Uses the same tag, ID and string layout as the core and item entry serializers, but the
		// tag is read as this class's own enum.
		data.SAVE_Type = reader.Read<A_Game.A_PlayerNextValuesTypes>();
		data.SAVE_ID = reader.Read<System.Int32>();
		data.SAVE_Values = reader.Read<System.String>();
		}
	
	public ES2UserType_A_GameA_PlayerNextValues() : base(typeof(A_Game.A_PlayerNextValues)){}
	}
