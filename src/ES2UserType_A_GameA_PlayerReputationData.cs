/*
 * Serializes one A_PlayerReputationData entry as an Int32 faction ID, an Int32 level and a Single
 * value; these are the elements of the player's reputation list.
 */
using UnityEngine;
using A_Game;
using System;

public class ES2UserType_A_GameA_PlayerReputationData : ES2Type
	{
	public override void Write(object obj, ES2Writer writer)
		{
		A_Game.A_PlayerReputationData data = (A_Game.A_PlayerReputationData)obj;
		
		writer.Write(data.FACTION_ID);
		writer.Write(data.LV);
		writer.Write(data.VALUE);
		}
	
	
	public override object Read(ES2Reader reader)
		{
		A_Game.A_PlayerReputationData data = new A_Game.A_PlayerReputationData();
		Read(reader, data);
		return data;
		}
	
	
	
	public override void Read(ES2Reader reader, object c)
		{
		A_Game.A_PlayerReputationData data = (A_Game.A_PlayerReputationData)c;
		
		data.FACTION_ID = reader.Read<System.Int32>();
		// LV is an Int32 here, unlike the Single level used for perks.
		data.LV = reader.Read<System.Int32>();
		data.VALUE = reader.Read<System.Single>();
		}
	
	public ES2UserType_A_GameA_PlayerReputationData() : base(typeof(A_Game.A_PlayerReputationData)){}
	}
