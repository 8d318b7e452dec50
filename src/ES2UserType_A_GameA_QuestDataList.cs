/*
 * Serializes one quest part, an A_QuestDataList, as a Single unit count and a done flag;
 * A_QuestData stores a list of these.
 */
using UnityEngine;
using A_Game;
using System;

public class ES2UserType_A_GameA_QuestDataList : ES2Type
	{
	public override void Write(object obj, ES2Writer writer)
		{
		A_Game.A_QuestDataList data = (A_Game.A_QuestDataList)obj;
		
		writer.Write(data.Q_HAVE_units);
		writer.Write(data.Q_PART_DONE);
		}
	
	
	public override object Read(ES2Reader reader)
		{
		A_Game.A_QuestDataList data = new A_Game.A_QuestDataList();
		Read(reader, data);
		return data;
		}
	
	
	
	public override void Read(ES2Reader reader, object c)
		{
		A_Game.A_QuestDataList data = (A_Game.A_QuestDataList)c;
		
		// Units are a Single, so partial amounts are kept as written.
		data.Q_HAVE_units = reader.Read<System.Single>();
		data.Q_PART_DONE = reader.Read<System.Boolean>();
		}
	
	public ES2UserType_A_GameA_QuestDataList() : base(typeof(A_Game.A_QuestDataList)){}
	}
