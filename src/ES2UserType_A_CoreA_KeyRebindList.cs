/*
 * Turns an A_KeyRebindList into a string key and a KeyCode, and back again, using the same field
 * order in Write and Read.
 */
using UnityEngine;
using A_Core;
using System;

public class ES2UserType_A_CoreA_KeyRebindList : ES2Type
	{
	public override void Write(object obj, ES2Writer writer)
		{
		A_Core.A_KeyRebindList data = (A_Core.A_KeyRebindList)obj;
		
		writer.Write(data.ButtonKey);
		writer.Write(data.ButtonValue);
		}
	
	
	public override object Read(ES2Reader reader)
		{
		A_Core.A_KeyRebindList data = new A_Core.A_KeyRebindList();
		// Fills the new instance through the overload below, so both read paths share one field
		// order.
		Read(reader, data);
		return data;
		}
	
	
	
	public override void Read(ES2Reader reader, object c)
		{
		A_Core.A_KeyRebindList data = (A_Core.A_KeyRebindList)c;
		
		data.ButtonKey = reader.Read<System.String>();
		data.ButtonValue = reader.Read<UnityEngine.KeyCode>();
		}
	
	public ES2UserType_A_CoreA_KeyRebindList() : base(typeof(A_Core.A_KeyRebindList)){}
	}
