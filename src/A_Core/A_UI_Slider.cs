/*
 * Drives one options-menu slider whose TYPE decides how its value is shown. SetUp applies
 * wholeNumbers and a per-type maximum, then calls Change so the label is correct from the start.
 * Numeric types print the slider value directly. Enum types cast the value to an enum and show a
 * label fetched from OPTIONS.LANGUAGE by ENUMS row, in the current OPTIONS.LNG. The LANGUAGE type
 * also rewrites the labels of the graphic, shadows, controls and hours sliders held by OPTIONS,
 * and CONTROL_METHOD switches which controls panel is visible.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


namespace A_Core {

	public class A_UI_Slider : MonoBehaviour {
		/// <summary>
		/// Copied into Slider.wholeNumbers by SetUp.
		/// </summary>
		public bool WholeNumber = true;
		public Slider SLIDER;
		public Text Title, Value;
		[Header("Setup")]
		public A_UI_SliderType TYPE;
		public int MinValue, MaxValue = 1;
		[Header("Classes")]
		public A_Core_Options OPTIONS;

		/// <summary>
		/// These hold the last enum values read from the slider. ENUM_LNG also records the language
		/// last passed to TranslateEnumVars.
		/// </summary>
		private A_UI_EmumGraphic ENUM_GRAPHIC;
		private ShadowQuality ENUM_SHADOW;
		private A_UI_EmumWater ENUM_WATER;
		private A_UI_EmumAA ENUM_AA;
		private A_Core_LNG ENUM_LNG;
		private A_Core_Logic.Controllers ENUM_CONTROL_METHOD;
		private A_UI_EmumHoursFormat ENUM_HOURS_FORMAT;

		void Start () {
			SetUp ();
		}

		public void Change () {
			if (TYPE == A_UI_SliderType.FOV) {
				Value.text = SLIDER.value.ToString ();
			}
			if (TYPE == A_UI_SliderType.MASTER_VOLUME) {
				Value.text = SLIDER.value.ToString ();
			}
			if (TYPE == A_UI_SliderType.MUSIC_VOLUME) {
				Value.text = SLIDER.value.ToString ();
			}
			if (TYPE == A_UI_SliderType.AMBIENT_VOLUME) {
				Value.text = SLIDER.value.ToString ();
			}

			if (TYPE == A_UI_SliderType.MOUSE_SENSITIVITY) {
				// Uses two decimals, so 1.2345 shows as "1.23".
				Value.text = SLIDER.value.ToString ("F2");
			}
			if (TYPE == A_UI_SliderType.FOG_DISTANCE) {
				// Scaled by 10000 and rounded to a whole number, so 0.0045 shows as "45%".
				Value.text = (SLIDER.value * 10000).ToString ("F0") + "%";
			}

			// LANGUAGE
			if (TYPE == A_UI_SliderType.LANGUAGE) {

				// Shows row 0 for the chosen language straight away, before the fuller
				// retranslation below.
				Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 0, (A_Core_LNG) (int) SLIDER.value);
				// While the slider is active and enabled, the fuller retranslation is deferred to
				// FinalTranslateSet, and each call starts its own coroutine.
				if (SLIDER.isActiveAndEnabled) {
					StartCoroutine (FinalTranslateSet ());
				} else {
					// instant change if the slider is inactive
					ENUM_LNG = (A_Core_LNG) (int) SLIDER.value;
					Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 0, ENUM_LNG);
					TranslateEnumVars (ENUM_LNG);
				}
			}

			// Hours format
			if (TYPE == A_UI_SliderType.HOURS_FORMAT) {
				ENUM_HOURS_FORMAT = (A_UI_EmumHoursFormat) (int) SLIDER.value;
				if (ENUM_HOURS_FORMAT == A_UI_EmumHoursFormat.Hours_24) {
					Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 13, OPTIONS.LNG);
				}
				if (ENUM_HOURS_FORMAT == A_UI_EmumHoursFormat.Hours_12) {
					Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 14, OPTIONS.LNG);
				}
			}

			// Graphic
			if (TYPE == A_UI_SliderType.GRAPHIC) {
				ENUM_GRAPHIC = (A_UI_EmumGraphic) (int) SLIDER.value;
				if (ENUM_GRAPHIC == A_UI_EmumGraphic.LOW) {
					Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 3, OPTIONS.LNG);
				}
				if (ENUM_GRAPHIC == A_UI_EmumGraphic.NORMAL) {
					Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 4, OPTIONS.LNG);
				}
				if (ENUM_GRAPHIC == A_UI_EmumGraphic.HIGHT) {
					Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 5, OPTIONS.LNG);
				}
				if (ENUM_GRAPHIC == A_UI_EmumGraphic.ULTRA) {
					Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 6, OPTIONS.LNG);
				}
			}

			// Shadows
			if (TYPE == A_UI_SliderType.SHADOWS) {
				// Casts to Unity's ShadowQuality, whose Disable, HardOnly and All are 0, 1 and 2.
				// This matches the maximum of 2 set in SetUp.
				ENUM_SHADOW = (ShadowQuality) (int) SLIDER.value;
				if (ENUM_SHADOW == ShadowQuality.Disable) {
					Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 7, OPTIONS.LNG);
				}
				if (ENUM_SHADOW == ShadowQuality.HardOnly) {
					Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 8, OPTIONS.LNG);
				}
				if (ENUM_SHADOW == ShadowQuality.All) {
					// The All shadow setting reuses row 5, the same row as GRAPHIC HIGHT, and
					// TranslateEnumVars uses the same pairing.
					Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 5, OPTIONS.LNG);
				}
			}

			// Water quality
			if (TYPE == A_UI_SliderType.WATER) {
				ENUM_WATER = (A_UI_EmumWater) (int) SLIDER.value;
				if (ENUM_WATER == A_UI_EmumWater.NORMAL) {
					Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 4, OPTIONS.LNG);
				}
				if (ENUM_WATER == A_UI_EmumWater.HIGHT) {
					Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 5, OPTIONS.LNG);
				}
			}

			// AntiAli quality
			if (TYPE == A_UI_SliderType.ANTIALIAING) {
				ENUM_AA = (A_UI_EmumAA) (int) SLIDER.value;
				if (ENUM_AA == A_UI_EmumAA.OFF) {
					Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 7, OPTIONS.LNG);
				}
				if (ENUM_AA == A_UI_EmumAA.NORMAL) {
					Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 4, OPTIONS.LNG);
				}
				if (ENUM_AA == A_UI_EmumAA.HIGHT) {
					Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 5, OPTIONS.LNG);
				}
			}
			// Controllers type
			if (TYPE == A_UI_SliderType.CONTROL_METHOD) {
				ENUM_CONTROL_METHOD = (A_Core_Logic.Controllers) (int) SLIDER.value;
				// A value with no branch here keeps the previous label text.
				if (ENUM_CONTROL_METHOD == A_Core_Logic.Controllers.KEYBOARD) {
					Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 9, OPTIONS.LNG);
				} else if (ENUM_CONTROL_METHOD == A_Core_Logic.Controllers.GAMEPAD) {
					Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 10, OPTIONS.LNG);
				} else if (ENUM_CONTROL_METHOD == A_Core_Logic.Controllers.DUALSHOCK_CONTROLLER) {
					Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 11, OPTIONS.LNG);
				} else if (ENUM_CONTROL_METHOD == A_Core_Logic.Controllers.XBOX_ONE) {
					Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 15, OPTIONS.LNG);
				} else if (ENUM_CONTROL_METHOD == A_Core_Logic.Controllers.STEAM_CONTROLLER) {
					Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 12, OPTIONS.LNG);
				} else if (ENUM_CONTROL_METHOD == A_Core_Logic.Controllers.SWITCH_PRO) {
					Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 16, OPTIONS.LNG);
				}
				// Hides every controls panel and then shows the one at the slider's index.
				// UI_CONTROLS_CONTAINERS therefore needs an entry for every value up to the
				// maximum of 5 set in SetUp.
				foreach (GameObject c in OPTIONS.UI_CONTROLS_CONTAINERS) {
					c.SetActive (false);
				}
				OPTIONS.UI_CONTROLS_CONTAINERS[(int) SLIDER.value].SetActive (true);
				OPTIONS.LeftHandedCheckUIVizual ();
			}

		}

		IEnumerator FinalTranslateSet () {
			// Waits in real time, then reads the slider's value at that moment. During a quick
			// drag, every pending coroutine therefore applies the latest value.
			yield return new WaitForSecondsRealtime (0.25f);
			// ENUM_LNG holds the language last applied here or in the inactive branch of Change.
			// Retranslation runs only when that language differs from OPTIONS.LNG.
			if (ENUM_LNG != OPTIONS.LNG) {
				ENUM_LNG = (A_Core_LNG) (int) SLIDER.value;
				Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 0, ENUM_LNG);
				TranslateEnumVars (ENUM_LNG);
			}
		}
		/// <summary>
		/// Rewrites the label of each listed slider held by OPTIONS in the given language by
		/// comparing its slider value with the enum's integer. It does this no matter which slider
		/// instance calls it.
		/// </summary>
		void TranslateEnumVars (A_Core_LNG LNG) {
			// Graphic Translate
			if (OPTIONS.UI_GRAPHIC.SLIDER.value == (int) A_UI_EmumGraphic.LOW) {
				OPTIONS.UI_GRAPHIC.Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 3, LNG);
			}
			if (OPTIONS.UI_GRAPHIC.SLIDER.value == (int) A_UI_EmumGraphic.NORMAL) {
				OPTIONS.UI_GRAPHIC.Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 4, LNG);
			}
			if (OPTIONS.UI_GRAPHIC.SLIDER.value == (int) A_UI_EmumGraphic.HIGHT) {
				OPTIONS.UI_GRAPHIC.Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 5, LNG);
			}
			if (OPTIONS.UI_GRAPHIC.SLIDER.value == (int) A_UI_EmumGraphic.ULTRA) {
				OPTIONS.UI_GRAPHIC.Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 6, LNG);
			}

			// Shadows Translate
			if (OPTIONS.UI_SHADOWS.SLIDER.value == (int) ShadowQuality.Disable) {
				OPTIONS.UI_SHADOWS.Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 7, LNG);
			}
			if (OPTIONS.UI_SHADOWS.SLIDER.value == (int) ShadowQuality.HardOnly) {
				OPTIONS.UI_SHADOWS.Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 8, LNG);
			}
			if (OPTIONS.UI_SHADOWS.SLIDER.value == (int) ShadowQuality.All) {
				OPTIONS.UI_SHADOWS.Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 5, LNG);
			}

			// CONTROLS Translate
			if (OPTIONS.UI_CONTROLS.SLIDER.value == (int) A_Core_Logic.Controllers.KEYBOARD) {
				OPTIONS.UI_CONTROLS.Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 9, LNG);
			}
			if (OPTIONS.UI_CONTROLS.SLIDER.value == (int) A_Core_Logic.Controllers.GAMEPAD) {
				OPTIONS.UI_CONTROLS.Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 10, LNG);
			}
			if (OPTIONS.UI_CONTROLS.SLIDER.value == (int) A_Core_Logic.Controllers.DUALSHOCK_CONTROLLER) {
				OPTIONS.UI_CONTROLS.Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 11, LNG);
			}
			if (OPTIONS.UI_CONTROLS.SLIDER.value == (int) A_Core_Logic.Controllers.XBOX_ONE) {
				OPTIONS.UI_CONTROLS.Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 15, LNG);
			}
			if (OPTIONS.UI_CONTROLS.SLIDER.value == (int) A_Core_Logic.Controllers.STEAM_CONTROLLER) {
				OPTIONS.UI_CONTROLS.Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 12, LNG);
			}
			if (OPTIONS.UI_CONTROLS.SLIDER.value == (int) A_Core_Logic.Controllers.SWITCH_PRO) {
				OPTIONS.UI_CONTROLS.Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 16, LNG);
			}

			// Hours format translate
			if (OPTIONS.UI_HOURS_FORMAT.SLIDER.value == (int) A_UI_EmumHoursFormat.Hours_24) {
				OPTIONS.UI_HOURS_FORMAT.Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 13, LNG);
			}
			if (OPTIONS.UI_HOURS_FORMAT.SLIDER.value == (int) A_UI_EmumHoursFormat.Hours_12) {
				OPTIONS.UI_HOURS_FORMAT.Value.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.ENUMS, 14, LNG);
			}

		}

		void SetUp () {
			SLIDER.wholeNumbers = WholeNumber;

			if (TYPE == A_UI_SliderType.LANGUAGE) {
				// Stops one below NONE, so NONE itself cannot be chosen. With NONE at 4, the top
				// value is 3.
				SLIDER.maxValue = (int) A_Core_LNG.NONE - 1;
			}
			if (TYPE == A_UI_SliderType.HOURS_FORMAT) {
				SLIDER.maxValue = 1;
			}
			if (TYPE == A_UI_SliderType.GRAPHIC) {
				// Each maximum equals the number of labelled cases in Change minus one. Four
				// graphic levels give 3, and two water levels give 1.
				SLIDER.maxValue = 3;
			}
			if (TYPE == A_UI_SliderType.SHADOWS) {
				SLIDER.maxValue = 2;
			}
			if (TYPE == A_UI_SliderType.WATER) {
				SLIDER.maxValue = 1;
			}
			if (TYPE == A_UI_SliderType.ANTIALIAING) {
				SLIDER.maxValue = 2;
			}
			if (TYPE == A_UI_SliderType.CONTROL_METHOD) {
				SLIDER.maxValue = 5;
			}
			// Fills the label from the slider's starting value.
			Change ();
		}
	}
}
