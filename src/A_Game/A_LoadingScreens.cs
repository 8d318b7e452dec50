/*
 * Shows a randomly chosen sprite from Variants in the loading Image and reports success with true.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace A_Game
{
	public class A_LoadingScreens : MonoBehaviour
	{
		public List<Sprite> Variants = new List<Sprite>();
		public Image Screen;
		public Sprite Default;

		public bool CreateLoadingImage()
		{
			Screen.sprite = Variants[Random.Range(0, Variants.Count)];
			return true;
		}
	}
}
