/*
 * Stores the A_Sex enum as a raw Int32 and casts it back on read, with no existing object to fill.
 */
using UnityEngine;
using A_Game;

public class ES2UserType_A_GameA_Sex : ES2Type
	{
	public override void Write(object obj, ES2Writer writer)
		{
		A_Game.A_Sex data = (A_Game.A_Sex)obj;
		
		writer.Write((int)data);
		}
	
	
	public override object Read(ES2Reader reader)
		{
		return ((A_Game.A_Sex)reader.reader.ReadInt32());
		}
	
	public ES2UserType_A_GameA_Sex() : base(typeof(A_Game.A_Sex)){}
	}
