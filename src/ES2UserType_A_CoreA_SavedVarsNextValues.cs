/*
 * Serializes one A_SavedVarsNextValues entry as an enum type tag, an Int32 ID and a string
 * payload; A_SavedVarsCore stores a list of these, so each list element goes through this Write
 * and Read.
 */
using UnityEngine;
using A_Core;
using System;

public class ES2UserType_A_CoreA_SavedVarsNextValues : ES2Type
	{
	public override void Write(object obj, ES2Writer writer)
		{
		A_Core.A_SavedVarsNextValues data = (A_Core.A_SavedVarsNextValues)obj;
		
		writer.Write(data.SAVE_Type);
		writer.Write(data.SAVE_ID);
		writer.Write(data.SAVE_Values);
		
		}
	
	
	public override object Read(ES2Reader reader)
		{
		A_Core.A_SavedVarsNextValues data = new A_Core.A_SavedVarsNextValues();
		Read(reader, data);
		return data;
		}
	
	
	
	public override void Read(ES2Reader reader, object c)
		{
		A_Core.A_SavedVarsNextValues data = (A_Core.A_SavedVarsNextValues)c;
		
		// The tag is read back as A_SavedVarsNextTypes, which matches the enum that Write stored
		// first.
		data.SAVE_Type = reader.Read<A_Core.A_SavedVarsNextTypes>();
		data.SAVE_ID = reader.Read<System.Int32>();
		data.SAVE_Values = reader.Read<System.String>();
		}
	
	public ES2UserType_A_CoreA_SavedVarsNextValues() : base(typeof(A_Core.A_SavedVarsNextValues)){}
	}
