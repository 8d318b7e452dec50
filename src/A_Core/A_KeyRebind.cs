/*
 * Manages the key-binding menu. It keeps the bindings in two serializable lists, persists them
 * with ES2 under a per-save file name, passes them to vp_Input and copies them onto the
 * A_KeyBindButton components. On Start the file is loaded, or first created from the inspector
 * lists and then loaded. Default names missing from the file are appended, and each button then
 * receives its stored key. A capture begins when a button calls StartRebind, OnGUI turns the next
 * key or mouse press into that button's CustomKey, and the button's SaveKey ends the capture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace A_Core {

	public class A_KeyRebind : MonoBehaviour {

		[Header ("Base")]
		public A_Core_SavedVars SAVE;
		public GameObject UI_KEYBOARD, UI_CUSTOM_BIND;
		public Color UI_DefaultContainerColor;

		[Header ("UI")]
		public List <A_KeyBindButton> UI_REBINDS_BUTTONS = new List<A_KeyBindButton> ();

		[Header ("Save Data")]
		public List<A_KeyRebindListAxis> SAVE_KEY_REBIND_AXIS = new List<A_KeyRebindListAxis> ();
		public List<A_KeyRebindList> SAVE_KEY_REBIND = new List<A_KeyRebindList> ();
		/// <summary>
		/// Holds names only, each bound to KeyCode.None. FindMissedKeys uses it to add entries that
		/// a loaded list lacks.
		/// </summary>
		List<A_KeyRebindList> SAVE_KEY_REBIND_DEFAULT = new List<A_KeyRebindList> ();
		string SAVE_KEYS_FILENAME = "_input";

		[Header ("Runtime")]
		public bool _canRebind;
		/// <summary>
		/// The button currently waiting for a key, or null when no capture is running.
		/// </summary>
		public A_KeyBindButton _rebindTO;

		void Awake () {
			// For example, folder "Saves" and prefix "slot1" give "Saves/slot1_input". The
			// defaults are built here so they exist before Start runs FindMissedKeys.
			SAVE_KEYS_FILENAME = SAVE.SaveFileFolder + "/" + SAVE.SaveFilePrefix + "_input";
			SetupDefaults ();
		}
		void Start () {
			if (CheckSavedData () == true) {
				if (FindMissedKeys () == true) {
					vp_Input.SetSavedCustomButtons (SAVE_KEY_REBIND_AXIS, SAVE_KEY_REBIND);

					// Axis 
					foreach (A_KeyRebindListAxis list in SAVE_KEY_REBIND_AXIS) {
						// A button takes the Positive or the Negative key of the axis with its
						// KeyName, depending on AxisPositive, so two buttons can share one axis.
						foreach (A_KeyBindButton clone in UI_REBINDS_BUTTONS) {
							if (clone.KeyName == list.Name) {
								if (clone.AxisPositive == true) {
									clone.CustomKey = list.Positive;
								} else {
									clone.CustomKey = list.Negative;
								}
							}
						}
					}
					// Keys
					foreach (A_KeyRebindList list in SAVE_KEY_REBIND) {
						// Matches by name alone. A button whose name also appears in the axis list
						// ends up with the value from this loop, because this loop runs second.
						foreach (A_KeyBindButton clone in UI_REBINDS_BUTTONS) {
							if (clone.KeyName == list.ButtonKey) {
								clone.CustomKey = list.ButtonValue;
							}
						}
					}
					ControlSomeKeyCollision ();
				}
			};
		}

		void Update () {}

		void OnGUI () {
			if (_canRebind == false) {
				return;
			}
			if (_rebindTO == null) {
				return;
			}


			// Held Shift keys are read with Input.GetKey before the event check, so holding either
			// Shift binds it at once.
			if (Input.GetKey (KeyCode.LeftShift)) {
				_rebindTO.CustomKey = KeyCode.LeftShift;
				_rebindTO.SaveKey ();
				return;
			}
			if (Input.GetKey (KeyCode.RightShift)) {
				_rebindTO.CustomKey = KeyCode.RightShift;
				_rebindTO.SaveKey ();
				return;
			}

			if (Input.anyKeyDown) {
				Event e = Event.current;
				// Events with no key code that are not mouse events are skipped, and the capture
				// stays open for a later event.
				if (e.keyCode == KeyCode.None && !e.isMouse) {
					return;
				}
				if (e.keyCode != KeyCode.None) {
					_rebindTO.CustomKey = e.keyCode;
				} else {
					// Mouse buttons 0 to 6 map to Mouse0 to Mouse6. Any other button number leaves
					// CustomKey as it was before SaveKey runs.
					if (e.button == 0) {
						_rebindTO.CustomKey = KeyCode.Mouse0;
					}
					if (e.button == 1) {
						_rebindTO.CustomKey = KeyCode.Mouse1;
					}
					if (e.button == 2) {
						_rebindTO.CustomKey = KeyCode.Mouse2;
					}
					if (e.button == 3) {
						_rebindTO.CustomKey = KeyCode.Mouse3;
					}
					if (e.button == 4) {
						_rebindTO.CustomKey = KeyCode.Mouse4;
					}
					if (e.button == 5) {
						_rebindTO.CustomKey = KeyCode.Mouse5;
					}
					if (e.button == 6) {
						_rebindTO.CustomKey = KeyCode.Mouse6;
					}
				}

				if (Input.GetKey (KeyCode.LeftShift)) {
					Debug.Log ("l shift A");
					_rebindTO.CustomKey = KeyCode.LeftShift;
				}
				_rebindTO.SaveKey ();
			}
		}

		public IEnumerator WaitToNextRebind () {
			// Waits in real time, so the cooldown also ends while Time.timeScale is 0.
			yield return new WaitForSecondsRealtime (0.5f);
			_canRebind = false;
		}

		// SAVE 
		bool CheckSavedData () {
			// With no file yet, the current inspector lists are written first and then read back,
			// so both paths load from disk.
			if (ES2.Exists (SAVE_KEYS_FILENAME)) {
				if (LoadSavedData () == true) {
					return true;
				};
			} else {
				if (SaveSavedData () == true) {
					if (LoadSavedData () == true) {
						return true;
					};
				};
			}
			return false;
		}

		bool LoadSavedData () {
			using (ES2Reader reader = ES2Reader.Create (SAVE_KEYS_FILENAME)) {
				SAVE_KEY_REBIND_AXIS = reader.ReadList<A_KeyRebindListAxis> ("SAVE_KEY_REBIND_AXIS");
				SAVE_KEY_REBIND = reader.ReadList<A_KeyRebindList> ("SAVE_KEY_REBIND");
				reader.Dispose ();
			}
			return true;
		}

		public void ClickShowKeyboard () {
			UI_KEYBOARD.SetActive (true);
			UI_CUSTOM_BIND.SetActive (false);
		}

		public void ClickShowCustomBind () {
			UI_KEYBOARD.SetActive (false);
			UI_CUSTOM_BIND.SetActive (true);
		}

		public void ClickSaveKeybindData () {
			if (SaveSavedData () == true) {
				// Hands the lists to vp_Input only after the write succeeds, then switches back to
				// the keyboard view.
				vp_Input.SetSavedCustomButtons (SAVE_KEY_REBIND_AXIS, SAVE_KEY_REBIND);
				ClickShowKeyboard ();
			}
		}

		public void ClickSetAllToDefault () {
			foreach (A_KeyRebindListAxis list in SAVE_KEY_REBIND_AXIS) {
				// KeyCode.None means no custom key. The collision check then compares against the
				// button's DefaultKey instead.
				list.Positive = KeyCode.None;
				list.Negative = KeyCode.None;
			}
			foreach (A_KeyRebindList list in SAVE_KEY_REBIND) {
				list.ButtonValue = KeyCode.None;
			}
			foreach (A_KeyBindButton clone in UI_REBINDS_BUTTONS) {
				clone.CustomKey = KeyCode.None;
				clone.Default_Container.color = UI_DefaultContainerColor;
				clone.Custom_Container.color = UI_DefaultContainerColor;
			}
			ClickSaveKeybindData ();
		}

		bool SaveSavedData () {
			using (ES2Writer writer = ES2Writer.Create (SAVE_KEYS_FILENAME)) {
				writer.Write (this.SAVE_KEY_REBIND_AXIS, "SAVE_KEY_REBIND_AXIS");
				writer.Write (this.SAVE_KEY_REBIND, "SAVE_KEY_REBIND");
				writer.Save ();
				writer.Dispose ();
			}
			return true;
		}

		public void ControlSomeKeyCollision () {
			foreach (A_KeyBindButton clone in UI_REBINDS_BUTTONS) {
				// Every box is reset first, so a red mark disappears once its clash is resolved.
				clone.Default_Container.color = UI_DefaultContainerColor;
				clone.Custom_Container.color = UI_DefaultContainerColor;
			}

			foreach (A_KeyBindButton clone in UI_REBINDS_BUTTONS) {
				// A button without a custom key is never the source of a check, so two equal
				// default keys are not marked. Example: Jump has custom Space, and Run has custom
				// None with default Space. If vp_Input.CanCollide allows the pair, Jump's custom
				// box and Run's default box turn red.
				if (clone.CustomKey != KeyCode.None) {
					foreach (A_KeyBindButton check in UI_REBINDS_BUTTONS) {
						if (clone.KeyName != check.KeyName && vp_Input.CanCollide (clone.KeyName, check.KeyName) == true) {
							if (check.CustomKey == KeyCode.None && check.DefaultKey == clone.CustomKey) {
								clone.Custom_Container.color = Color.red;
								check.Default_Container.color = Color.red;
							};
							if (check.CustomKey != KeyCode.None && check.CustomKey == clone.CustomKey) {
								clone.Custom_Container.color = Color.red;
								check.Custom_Container.color = Color.red;
							};

						}
					}
				}
			}
		}

		bool SetupDefaults () {
			// Each name is added with KeyCode.None, so any entry filled in from here carries no
			// key.
			AddButton ("Attack", KeyCode.None);
			AddButton ("SetNextWeapon", KeyCode.None);
			AddButton ("SetPrevWeapon", KeyCode.None);
			AddButton ("ClearWeapon", KeyCode.None);
			AddButton ("Zoom", KeyCode.None);
			AddButton ("Reload", KeyCode.None);
			AddButton ("Jump", KeyCode.None);
			AddButton ("Crouch", KeyCode.None);
			AddButton ("Run", KeyCode.None);
			AddButton ("RunAlt", KeyCode.None);
			AddButton ("PrimaryAction", KeyCode.None);
			AddButton ("SecondaryAction", KeyCode.None);
			AddButton ("Pause", KeyCode.None);
			AddButton ("Inventory", KeyCode.None);

			AddButton ("SetWeapon1", KeyCode.None);
			AddButton ("SetWeapon2", KeyCode.None);
			AddButton ("SetWeapon3", KeyCode.None);
			AddButton ("SetWeapon4", KeyCode.None);
			AddButton ("SetWeapon5", KeyCode.None);
			AddButton ("SetWeapon6", KeyCode.None);
			AddButton ("SetWeapon7", KeyCode.None);
			AddButton ("SetWeapon8", KeyCode.None);
			AddButton ("SetWeapon9", KeyCode.None);
			AddButton ("SetWeapon10", KeyCode.None);
			AddButton ("InvPrimary", KeyCode.None);
			AddButton ("InvSecondary", KeyCode.None);
			AddButton ("InvSecondary2", KeyCode.None);
			AddButton ("InvSecondary3", KeyCode.None);

			AddButton ("BuildingPlace", KeyCode.None);
			AddButton ("BuildingRemove", KeyCode.None);
			AddButton ("BuildingCleanHands", KeyCode.None);
			AddButton ("BuildingNextElement", KeyCode.None);
			AddButton ("BuildingPrevElement", KeyCode.None);
			AddButton ("BuildingCategoryUp", KeyCode.None);
			AddButton ("BuildingCategoryDown", KeyCode.None);
			AddButton ("SpecialForceGamepad", KeyCode.None);
			AddButton ("SpecialHideUI", KeyCode.None);

			AddButton ("CarHandbrake", KeyCode.None);
			AddButton ("CarEngineStartStop", KeyCode.None);
			AddButton ("CarLowBeam", KeyCode.None);
			AddButton ("CarHighBeam", KeyCode.None);
			AddButton ("CarChangeCamera", KeyCode.None);
			AddButton ("CarBoost", KeyCode.None);
			AddButton ("CarRadioOn", KeyCode.None);
			AddButton ("CarRadioOff", KeyCode.None);
			AddButton ("CarRadioStationUp", KeyCode.None);
			AddButton ("CarRadioStationDown", KeyCode.None);
			AddButton ("CarRadioVolumeUp", KeyCode.None);
			AddButton ("CarRadioVolumeDown", KeyCode.None);

			AddButton ("Map", KeyCode.None);
			return true;
		}

		void AddButton (string n, KeyCode k = KeyCode.None) {
			A_KeyRebindList nn = new A_KeyRebindList ();
			nn.ButtonKey = n;
			nn.ButtonValue = k;
			SAVE_KEY_REBIND_DEFAULT.Add (nn);
		}

		bool FindMissedKeys () {
			List<A_KeyRebindList> buffer = new List<A_KeyRebindList> ();
			// missed becomes true when the default name is already present. Names left false are
			// collected and appended after the loop, so SAVE_KEY_REBIND is not changed while it is
			// being iterated.
			foreach (A_KeyRebindList list in SAVE_KEY_REBIND_DEFAULT) {
				bool missed = false;
				foreach (A_KeyRebindList clone in SAVE_KEY_REBIND) {
					if (list.ButtonKey == clone.ButtonKey) {
						missed = true;
						break;
					}
				}
				if (missed == false) {
					buffer.Add (list);
				}
			}
			if (buffer.Count > 0) {
				foreach (A_KeyRebindList list in buffer) {
					SAVE_KEY_REBIND.Add (list);
				}
			}
			return true;
		}

	}
}
