/*
 * Serializes one A_PlayerCollectiblesData entry as an Int32 collectible ID and a Single progress
 * value; A_PlayerBaseSkills stores a list of these.
 */
using UnityEngine;
using A_Game;
using System;

public class ES2UserType_A_GameA_PlayerCollectiblesData : ES2Type
	{
	public override void Write(object obj, ES2Writer writer)
		{
		A_Game.A_PlayerCollectiblesData data = (A_Game.A_PlayerCollectiblesData)obj;
		
		writer.Write(data.COLLECTIBLES_ID);
		writer.Write(data.PROGRESS);
		
		}
	
	
	public override object Read(ES2Reader reader)
		{
		A_Game.A_PlayerCollectiblesData data = new A_Game.A_PlayerCollectiblesData();
		Read(reader, data);
		return data;
		}
	
	
	
	public override void Read(ES2Reader reader, object c)
		{
		A_Game.A_PlayerCollectiblesData data = (A_Game.A_PlayerCollectiblesData)c;
		
		data.COLLECTIBLES_ID = reader.Read<System.Int32>();
		// Progress is a Single, so fractional progress survives the round trip.
		data.PROGRESS = reader.Read<System.Single>();
		}
	
	public ES2UserType_A_GameA_PlayerCollectiblesData() : base(typeof(A_Game.A_PlayerCollectiblesData)){}
	}
