/*
 * Saves an A_KeyRebindListAxis as its name plus positive and negative KeyCodes, and reads them
 * back in that same order into a new or existing object.
 */
using UnityEngine;
using A_Core;
using System;

public class ES2UserType_A_CoreA_KeyRebindListAxis : ES2Type
	{
	public override void Write(object obj, ES2Writer writer)
		{
		A_Core.A_KeyRebindListAxis data = (A_Core.A_KeyRebindListAxis)obj;
		
		writer.Write(data.Name);
		writer.Write(data.Positive);
		writer.Write(data.Negative);
		
		}
	
	
	public override object Read(ES2Reader reader)
		{
		A_Core.A_KeyRebindListAxis data = new A_Core.A_KeyRebindListAxis();
		Read(reader, data);
		return data;
		}
	
	
	
	public override void Read(ES2Reader reader, object c)
		{
		A_Core.A_KeyRebindListAxis data = (A_Core.A_KeyRebindListAxis)c;
		
		// Reads must follow Write's order exactly; swapping Positive and Negative here would not
		// fail but would silently swap the axis keys.
		data.Name = reader.Read<System.String>();
		data.Positive = reader.Read<UnityEngine.KeyCode>();
		data.Negative = reader.Read<UnityEngine.KeyCode>();
		}
	
	public ES2UserType_A_CoreA_KeyRebindListAxis() : base(typeof(A_Core.A_KeyRebindListAxis)){}
	}
