/*
 * Serializes one A_PlayerPerksData entry as an Int32 perk ID and a level stored as a Single;
 * A_PlayerBaseSkills keeps a list of these.
 */
using UnityEngine;
using A_Game;
using System;

public class ES2UserType_A_GameA_PlayerPerksData : ES2Type
	{
	public override void Write(object obj, ES2Writer writer)
		{
		A_Game.A_PlayerPerksData data = (A_Game.A_PlayerPerksData)obj;
		
		writer.Write(data.PERKS_ID);   
		writer.Write(data.LV);
		}
	
	
	public override object Read(ES2Reader reader)
		{
		A_Game.A_PlayerPerksData data = new A_Game.A_PlayerPerksData();
		Read(reader, data);
		return data;
		}
	
	
	
	public override void Read(ES2Reader reader, object c)
		{
		A_Game.A_PlayerPerksData data = (A_Game.A_PlayerPerksData)c;
		
		data.PERKS_ID = reader.Read<System.Int32>();
		// The level is read as a Single to match Write, not as an Int32.
		data.LV = reader.Read<System.Single>();
		}
	
	public ES2UserType_A_GameA_PlayerPerksData() : base(typeof(A_Game.A_PlayerPerksData)){}
	}
