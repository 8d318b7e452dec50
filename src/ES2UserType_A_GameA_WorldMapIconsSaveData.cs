/*
 * Serializes an A_WorldMapIconsSaveData record as an Int32 world ID, a Vector2 map position, a
 * _worldMapIconType enum and a Vector3 world position, in one fixed order.
 */
using UnityEngine;
using A_Game;
using System;

public class ES2UserType_A_GameA_WorldMapIconsSaveData : ES2Type
	{
	public override void Write(object obj, ES2Writer writer)
		{
		A_Game.A_WorldMapIconsSaveData data = (A_Game.A_WorldMapIconsSaveData)obj;
		
		writer.Write(data.WorldID);
		writer.Write(data.POS);
		writer.Write(data.TYPE);
		writer.Write(data.V3POS);
		}
	
	
	public override object Read(ES2Reader reader)
		{
		A_Game.A_WorldMapIconsSaveData data = new A_Game.A_WorldMapIconsSaveData();
		Read(reader, data);
		return data;
		}
	
	
	
	public override void Read(ES2Reader reader, object c)
		{
		A_Game.A_WorldMapIconsSaveData data = (A_Game.A_WorldMapIconsSaveData)c;
		
		data.WorldID = reader.Read<System.Int32>();
		// Both a Vector2 and a Vector3 position are stored, so the map position and the world
		// position are kept apart and read back by type in Write's order.
		data.POS = reader.Read<UnityEngine.Vector2>();
		data.TYPE = reader.Read<A_Game._worldMapIconType>();
		data.V3POS = reader.Read<UnityEngine.Vector3>();
		}
	
	public ES2UserType_A_GameA_WorldMapIconsSaveData() : base(typeof(A_Game.A_WorldMapIconsSaveData)){}
	}
