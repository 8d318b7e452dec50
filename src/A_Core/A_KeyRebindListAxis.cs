/*
 * Serializable axis binding: a name with positive and negative keys.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace A_Core {
	[System.Serializable]
	public class A_KeyRebindListAxis {
		public string Name;
		public KeyCode Positive, Negative;
	}
}
