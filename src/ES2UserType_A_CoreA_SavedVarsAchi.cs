/*
 * Writes an A_SavedVarsAchi as a SteamState followed by an Int32, and reads them back in that
 * order.
 */
using UnityEngine;
using A_Core;
using System;

public class ES2UserType_A_CoreA_SavedVarsAchi : ES2Type
	{
	public override void Write(object obj, ES2Writer writer)
		{
		A_Core.A_SavedVarsAchi data = (A_Core.A_SavedVarsAchi)obj;
		
		writer.Write(data._achi);
		writer.Write(data._value);
		
		}
	
	
	public override object Read(ES2Reader reader)
		{
		A_Core.A_SavedVarsAchi data = new A_Core.A_SavedVarsAchi();
		Read(reader, data);
		return data;
		}
	
	
	
	public override void Read(ES2Reader reader, object c)
		{
		A_Core.A_SavedVarsAchi data = (A_Core.A_SavedVarsAchi)c;
		
		// Each Read<T> type must match the type that was written for that field; a mismatch shifts
		// every read after it.
		data._achi = reader.Read<SteamState>();
		data._value = reader.Read<System.Int32>();
		}
	
	public ES2UserType_A_CoreA_SavedVarsAchi() : base(typeof(A_Core.A_SavedVarsAchi)){}
	}
