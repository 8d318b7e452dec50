/*
 * Saves and loads a world sector's coordinate and two flags through Easy Save 2. Write and the
 * in-place Read must keep the same field order: the Vector3, then SAVE_visited, then
 * SAVE_osvobozen.
 */
using UnityEngine;

public class ES2UserType_A_GameA_WorldSectorDataSAVE : ES2Type
{
	public ES2UserType_A_GameA_WorldSectorDataSAVE () : base (typeof (A_Game.A_WorldSectorDataSAVE))
	{
	}

	public override void Write (object obj, ES2Writer writer)
	{
		A_Game.A_WorldSectorDataSAVE data = (A_Game.A_WorldSectorDataSAVE) obj;
		writer.Write<Vector3> (data.SAVE_coord);
		writer.Write<bool> (data.SAVE_visited);
		writer.Write<bool> (data.SAVE_osvobozen);
	}

	/// <summary>
	/// Creates a new instance and fills it with the in-place overload, so the field order is
	/// defined in one place.
	/// </summary>
	public override object Read (ES2Reader reader)
	{
		A_Game.A_WorldSectorDataSAVE data = new A_Game.A_WorldSectorDataSAVE ();
		Read (reader, data);
		return data;
	}

	public override void Read (ES2Reader reader, object c)
	{
		A_Game.A_WorldSectorDataSAVE data = (A_Game.A_WorldSectorDataSAVE) c;
		data.SAVE_coord = reader.Read<Vector3> ();
		data.SAVE_visited = reader.Read<bool> ();
		data.SAVE_osvobozen = reader.Read<bool> ();
	}
}
