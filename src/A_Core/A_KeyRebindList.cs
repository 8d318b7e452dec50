/*
 * Serializable pair of a control name and its bound key.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace A_Core {
	[System.Serializable]
	public class A_KeyRebindList {
		public string ButtonKey;
		public KeyCode ButtonValue;
	}
}
