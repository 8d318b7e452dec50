/*
 * Describes one screen resolution in the options: the constructor copies the size and refresh rate
 * from a Unity Resolution, labels its aspect ratio, and builds a display name and a save key.
 */
using System;
using UnityEngine;

namespace A_Core
{
	[Serializable]
	public class RenroRix_OptionsResolution
	{

		public string Name;
		public string SaveName;
		public int Width;
		public int Height;
		public int RefresRate;
		public string AspectRatio;
		public int Sum;
		
		


		// Konstruktor => Resolution
		
		public RenroRix_OptionsResolution(Resolution res)
		{
			string AspectRatio = "Others";
			// The ratio is rounded to two decimals and matched against known values, e.g.
			// 1920x1080 gives 1.78 and "16:9", and 1280x1024 gives 1.25 and "5:4"; anything else
			// stays "Others".
			double _ratioCal = Math.Round((float)res.width / (float)res.height,2);
			if(_ratioCal == 1.25)
				AspectRatio = "5:4";
			if(_ratioCal == 1.33)
				AspectRatio = "4:3";
			if(_ratioCal == 1.5)
				AspectRatio = "3:2";
			if(_ratioCal == 1.56)
				AspectRatio = "14:9";
			if(_ratioCal == 1.6)
				AspectRatio = "16:10";
			if(_ratioCal == 1.66)
				AspectRatio = "5:3";
			if(_ratioCal == 1.67)
				AspectRatio = "5:3";
			if(_ratioCal == 1.77)
				AspectRatio = "16:9";
			if(_ratioCal == 1.78)
				AspectRatio = "16:9";
			if(_ratioCal == 2.33)
				AspectRatio = "21:9";

			// Gives, for example, "1920x1080 (60hz) 16:9".
			Name = res.width + "x" + res.height + " (" + res.refreshRate +"hz) " + AspectRatio;
			SaveName = res.ToString();
		    Width = res.width;
			Height = res.height;
			RefresRate = res.refreshRate;
			this.AspectRatio = AspectRatio;
			// Width plus height, e.g. 3000 for 1920x1080.
			Sum =  res.width + res.height;
		}
	}
}
