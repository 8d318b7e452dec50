/*
 * Saves the core save block as an Int32 version number followed by a list of
 * A_SavedVarsNextValues, whose elements are handled by the ES2UserType_A_CoreA_SavedVarsNextValues
 * serializer.
 */
using UnityEngine;
using A_Core;
using System;

public class ES2UserType_A_CoreA_SavedVarsCore : ES2Type
	{
	public override void Write(object obj, ES2Writer writer)
		{
		A_Core.A_SavedVarsCore data = (A_Core.A_SavedVarsCore)obj;
		
		writer.Write(data.SAVE_SavePackVersion);
		writer.Write(data.SAVE_NextData);
		}
	
	
	public override object Read(ES2Reader reader)
		{
		A_Core.A_SavedVarsCore data = new A_Core.A_SavedVarsCore();
		Read(reader, data);
		return data;
		}
	
	
	
	public override void Read(ES2Reader reader, object c)
		{
		A_Core.A_SavedVarsCore data = (A_Core.A_SavedVarsCore)c;
		
		data.SAVE_SavePackVersion = reader.Read<System.Int32>();
		// The list returned by ReadList replaces whatever list the object held before.
		data.SAVE_NextData = reader.ReadList<A_Core.A_SavedVarsNextValues>();
		}
	
	public ES2UserType_A_CoreA_SavedVarsCore() : base(typeof(A_Core.A_SavedVarsCore)){}
	}
