/*
 * Serializes an A_WorldPOIDataForSave record as an Int32 ID and world ID, explored and done flags,
 * an Int32 level, a Single value, a Vector2 position, a _worldMapIconType and a list of
 * A_WorldPOIDataNextForSave entries. Write and Read walk these nine fields in the same order.
 */
using UnityEngine;
using A_Game;
using System;

public class ES2UserType_A_GameA_WorldPOIDataForSave : ES2Type
	{
	public override void Write(object obj, ES2Writer writer)
		{
		A_Game.A_WorldPOIDataForSave data = (A_Game.A_WorldPOIDataForSave)obj;
		
		writer.Write(data.ID);
		writer.Write(data.WorldID);
		writer.Write(data.EXPLORED);
		writer.Write(data.DONE);
		writer.Write(data.LV);
		writer.Write(data.VALUE);
		writer.Write(data.POS);
		writer.Write(data.TYPE);
		writer.Write(data.NEXT_DATA);
		}
	
	
	public override object Read(ES2Reader reader)
		{
		A_Game.A_WorldPOIDataForSave data = new A_Game.A_WorldPOIDataForSave();
		Read(reader, data);
		return data;
		}
	
	
	
	public override void Read(ES2Reader reader, object c)
		{
		A_Game.A_WorldPOIDataForSave data = (A_Game.A_WorldPOIDataForSave)c;
		
		data.ID = reader.Read<System.Int32>();
		data.WorldID = reader.Read<System.Int32>();
		data.EXPLORED = reader.Read<System.Boolean>();
		data.DONE = reader.Read<System.Boolean>();
		data.LV = reader.Read<System.Int32>();
		data.VALUE = reader.Read<System.Single>();
		data.POS = reader.Read<UnityEngine.Vector2>();
		data.TYPE = reader.Read<A_Game._worldMapIconType>();
		// Each element of NEXT_DATA carries its own explored, done, level and value fields, which
		// are read by the serializer for A_WorldPOIDataNextForSave.
		data.NEXT_DATA = reader.ReadList<A_Game.A_WorldPOIDataNextForSave>();
		}
	
	public ES2UserType_A_GameA_WorldPOIDataForSave() : base(typeof(A_Game.A_WorldPOIDataForSave)){}
	}
