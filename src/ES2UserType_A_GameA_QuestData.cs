/*
 * Saves one A_QuestData record as an Int32 quest ID, a list of A_QuestDataList parts and a
 * timestamp string, in that order on both sides.
 */
using UnityEngine;
using A_Game;
using System;

public class ES2UserType_A_GameA_QuestData : ES2Type
	{
	public override void Write(object obj, ES2Writer writer)
		{
		A_Game.A_QuestData data = (A_Game.A_QuestData)obj;
		
		writer.Write(data.Q_ID);
		writer.Write(data.Q_DATA);
		writer.Write(data.Q_TIMESTAMP);
		}
	
	
	public override object Read(ES2Reader reader)
		{
		A_Game.A_QuestData data = new A_Game.A_QuestData();
		Read(reader, data);
		return data;
		}
	
	
	
	public override void Read(ES2Reader reader, object c)
		{
		A_Game.A_QuestData data = (A_Game.A_QuestData)c;
		
		data.Q_ID = reader.Read<System.Int32>();
		data.Q_DATA = reader.ReadList<A_Game.A_QuestDataList>();
		// The timestamp comes after the list, so the list must be read in full before the
		// timestamp.
		data.Q_TIMESTAMP = reader.Read<System.String>();
		}
	
	public ES2UserType_A_GameA_QuestData() : base(typeof(A_Game.A_QuestData)){}
	}
