/*
 * One rebindable control in the key-binding menu. It shows a default and a custom key, starts a
 * key capture through the shared A_KeyRebind, and writes the captured key back into that
 * component's lists by matching KeyName. StartRebind marks this button as the target.
 * A_KeyRebind.OnGUI then sets CustomKey and calls SaveKey, which ends the capture.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace A_Core {
	public class A_KeyBindButton : MonoBehaviour {
		[Header ("Base")]
		public A_KeyRebind KEY_REBIND;
		public string KeyName;
		public KeyCode DefaultKey, CustomKey;
		public bool isAxis, AxisPositive = true;
		[Header ("UI")]
		public Text Label;
		[Header ("UI - Default Button")]
		public Image Default_Container;
		public Text Default_Value;
		[Header ("UI - Custom Button")]
		public Image Custom_Container;
		public Text Custom_Value;

		void Start () {

		}

		void Update () {
			// While any button is capturing, the labels are not refreshed, so the "Press any key"
			// prompt stays visible.
			if (KEY_REBIND._rebindTO != null) {
				return;
			}
			Default_Value.text = DefaultKey.ToString ();
			Custom_Value.text = CustomKey.ToString ();
		}

		public void StartRebind () {
			if (KEY_REBIND._canRebind) {
				return;
			}
			KEY_REBIND._rebindTO = this;
			Custom_Value.text = "Press any key";
			KEY_REBIND._canRebind = true;
		}

		public void DeleteKey () {
			CustomKey = KeyCode.None;
			SaveKey ();
		}

		/// <summary>
		/// Changes only the in-memory lists. ClickSaveKeybindData is what writes them to disk.
		/// </summary>
		public void SaveKey () {
			KEY_REBIND._rebindTO = null;
			KEY_REBIND.StartCoroutine (KEY_REBIND.WaitToNextRebind ());

			if (isAxis == false) {
				foreach (A_KeyRebindList list in KEY_REBIND.SAVE_KEY_REBIND) {
					if (list.ButtonKey == KeyName) {
						list.ButtonValue = CustomKey;
						KEY_REBIND.ControlSomeKeyCollision ();
						break;
					}
				}
			}

			if (isAxis == true) {
				foreach (A_KeyRebindListAxis list in KEY_REBIND.SAVE_KEY_REBIND_AXIS) {
					if (list.Name == KeyName) {
						if (AxisPositive == true) {
							list.Positive = CustomKey;
						} else {
							list.Negative = CustomKey;
						}
						break;
					}
				}
			}
		}
	}
}
