/*
 * Saves an A_WorldObjectProps record for a world object. The record holds an Int32 world ID, two
 * string IDs, a position and rotation, and a list of A_ItemData contents, followed by four flags,
 * a unit count, a durability, two capacities and a liquid type. Read restores the fields in the
 * same order into a new or given instance.
 */
using UnityEngine;
using A_Game;
using System;

public class ES2UserType_A_GameA_WorldObjectProps : ES2Type
	{
	public override void Write(object obj, ES2Writer writer)
		{
		A_Game.A_WorldObjectProps data = (A_Game.A_WorldObjectProps)obj;
		
		writer.Write(data.SAVE_WORLD_ID);
		writer.Write(data.SAVE_ID);
		writer.Write(data.SAVE_World_PosID);
		writer.Write(data.SAVE_pos);
		writer.Write(data.SAVE_rot);
		writer.Write(data.SAVE_data);
		writer.Write(data.SAVE_itsBuildingProps);
		writer.Write(data.SAVE_itsDropedProps);
		writer.Write(data.SAVE_itsRaftProps);
		writer.Write(data.SAVE_done);
		writer.Write(data.SAVE_Units);
		writer.Write(data.SAVE_Durability);
		writer.Write(data.SAVE_CurCapacity);
		writer.Write(data.SAVE_MaxCapacity);
		writer.Write(data.SAVE_liquid);
		}
	
	
	public override object Read(ES2Reader reader)
		{
		A_Game.A_WorldObjectProps data = new A_Game.A_WorldObjectProps();
		Read(reader, data);
		return data;
		}
	
	
	
	public override void Read(ES2Reader reader, object c)
		{
		A_Game.A_WorldObjectProps data = (A_Game.A_WorldObjectProps)c;
		
		data.SAVE_WORLD_ID = reader.Read<System.Int32>();
		data.SAVE_ID = reader.Read<System.String>();
		data.SAVE_World_PosID = reader.Read<System.String>();
		data.SAVE_pos = reader.Read<UnityEngine.Vector3>();
		data.SAVE_rot = reader.Read<UnityEngine.Quaternion>();
		// The A_ItemData list sits in the middle, so each item and its own nested extras must be
		// read in full before the flags.
		data.SAVE_data = reader.ReadList<A_Game.A_ItemData>();
		// The four Booleans are read by position; reordering them on one side alone silently swaps
		// their meanings.
		data.SAVE_itsBuildingProps = reader.Read<System.Boolean>();
		data.SAVE_itsDropedProps = reader.Read<System.Boolean>();
		data.SAVE_itsRaftProps = reader.Read<System.Boolean>();
		data.SAVE_done = reader.Read<System.Boolean>();
		data.SAVE_Units = reader.Read<System.Int32>();
		data.SAVE_Durability = reader.Read<System.Single>();
		data.SAVE_CurCapacity = reader.Read<System.Single>();
		data.SAVE_MaxCapacity = reader.Read<System.Single>();
		data.SAVE_liquid = reader.Read<A_Game._liquidType>();
		}
	
	public ES2UserType_A_GameA_WorldObjectProps() : base(typeof(A_Game.A_WorldObjectProps)){}
	}
