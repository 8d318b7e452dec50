/*
 * Saves one A_WorldCutTrees entry as an Int32 world ID plus a Vector3 position, and reads both
 * back in that order.
 */
using UnityEngine;
using A_Game;
using System;

public class ES2UserType_A_GameA_WorldCutTrees : ES2Type
	{
	public override void Write(object obj, ES2Writer writer)
		{
		A_Game.A_WorldCutTrees data = (A_Game.A_WorldCutTrees)obj;
		
		writer.Write(data.TREE_WorldID);
		writer.Write(data.TREE_POS);
		}
	
	
	public override object Read(ES2Reader reader)
		{
		A_Game.A_WorldCutTrees data = new A_Game.A_WorldCutTrees();
		Read(reader, data);
		return data;
		}
	
	
	
	public override void Read(ES2Reader reader, object c)
		{
		A_Game.A_WorldCutTrees data = (A_Game.A_WorldCutTrees)c;
		
		data.TREE_WorldID = reader.Read<System.Int32>();
		// The position is a full Vector3, so the tree's height is kept along with its X and Z.
		data.TREE_POS = reader.Read<UnityEngine.Vector3>();
		}
	
	public ES2UserType_A_GameA_WorldCutTrees() : base(typeof(A_Game.A_WorldCutTrees)){}
	}
