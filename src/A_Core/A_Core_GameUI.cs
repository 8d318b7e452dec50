/*
 * Runs the in-game HUD clock and day label from the sky hour, plays the new-day banner, fills
 * logos and translated texts from the game setup and language data, and handles the two buttons
 * that return to the main menu. The clock refreshes only when the options object exists, the game
 * logic reports READY, neither loading view is showing, and the hour has changed since the last
 * refresh. Both menu buttons save first, show the loading panel, then a coroutine destroys the
 * Steam, options and saved-variables objects and loads build index 0.
 */
using System;
using System.Collections;
using Opsive.Shared.Events;
using Opsive.UltimateCharacterController.Game;
using Opsive.UltimateCharacterController.Inventory;
using Opsive.UltimateCharacterController.Objects;
using Opsive.UltimateCharacterController.Traits;
using Opsive.UltimateCharacterController.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using A_Game;

namespace A_Core
{
    public class A_Core_GameUI : MonoBehaviour
    {
        [Header("Core")]
        public SO_GameSetup GAME_SETUP;
        public A_Core_GameBaseLogic GAME_CORE;
        public GameObject UI_HOLDER;

        [Header("Live")]
        public A_Game_UIEvent OnStart;
        public GameObject DEV_BG;

        public Color32 ColorGreen;
        public Color32 ColorYellow;
        public Color32 ColorOrange;
        public Color32 ColorRed;

        [Header("Hours")]
        public Text HourText;
        public Text DayText;
        private float HourValue;
        private int VizualHour;
        public RectTransform TimeLine;
        public Image TimeLineArt;
        /// <summary>
        /// Starts at -10 so the first refresh always differs from a non-negative hour.
        /// </summary>
        private float HourValueBefore = -10;

        [Header("Loading")]
        public bool Loading = false;
        private bool CanClickNextHint = true;
        public bool ShowingHint = false;
        public GameObject LOADING_MAIN_MENU;

        [Header("New Day")]
        public Animation NewDayCome_Anim;
        public AudioSource NewDayCome_Audio;
        public Text NewDayCome_MainText;
        public Text NewDayCome_DayText;

        [Header("Translate UI Texts")]
        public Text LNG_LOADING_MAIN_MENU;

        [Header("UI Game Logos & pictos")]
        public Image LOGO_Loading_BW_02;
        public Image LOGO_Picto_LoadingIcon_02;

        [Header("Loading")]
        public A_LoadingScreens Loading_TO_MAIN_MENU;

        /// <summary>
        /// Translated day word, filled by Translate and used by HourInfo and NewDayCome.
        /// </summary>
        string LNG_DAY;

        void Awake()
        {
            LOGO_Loading_BW_02.sprite = GAME_SETUP.GameLogo_BW;
            LOGO_Picto_LoadingIcon_02.sprite = GAME_SETUP.GameLogo_Picto;
            // The first loading art becomes the default picture for the return-to-menu loading
            // screen.
            Loading_TO_MAIN_MENU.Default = GAME_SETUP.GameLoadingArts[0];
            Translate();
            DEV_BG.SetActive(false);
            LOADING_MAIN_MENU.SetActive(false);
        }

        void Start()
        {
            OnStart.Invoke();
        }
        void Update()
        {
            if (!GAME_CORE.OPTIONS)
                return;
            // Skips while the options loading screen is shown and this UI's Loading flag is set.
            if (GAME_CORE.OPTIONS.LOADING.UI_LOADING.activeSelf && Loading)
                return;
            if (!GAME_CORE.READY)
                return;
            if (LOADING_MAIN_MENU.activeSelf)
                return;
            HourInfo();
        }

        private void HourInfo()
        {
            HourValue = GAME_CORE.TOD_SKY.Cycle.Hour;
            if (HourValue != HourValueBefore)
            {
                // Hours round up: 13.2 becomes 14, shown as "14:00" when the format slider is 0,
                // otherwise as "2:00 PM". A rounded hour of 0 or 24 shows midnight, and 12 shows
                // as 12 PM.
                VizualHour = Mathf.CeilToInt(HourValue);
                if (VizualHour != 24 && VizualHour != 0)
                    if (GAME_CORE.OPTIONS.UI_HOURS_FORMAT.SLIDER.value == 0)
                        HourText.text = VizualHour + ":00";
                    else
                        if (VizualHour < 12)
                        HourText.text = VizualHour + ":00 <size=9>AM.</size>";
                    else
                        if (VizualHour == 12)
                        HourText.text = VizualHour + ":00 <size=9>PM.</size>";
                    else
                        HourText.text = (VizualHour - 12) + ":00 <size=9>PM.</size>";
                else
                if (GAME_CORE.OPTIONS.UI_HOURS_FORMAT.SLIDER.value == 0)
                    HourText.text = "00:00";
                else
                    HourText.text = "12:00 <size=9>AM.</size>";
                HourValueBefore = HourValue;

                // Korean puts the number before the day word; other languages put it after.
                if (GAME_CORE.OPTIONS.LNG == A_Core_LNG.KO)
                    DayText.text = GAME_CORE.Day + " " + LNG_DAY;
                else
                    DayText.text = LNG_DAY + " " + GAME_CORE.Day;

                // The timeline moves 20 units per hour: hour 6 gives a start of 70, a target of
                // 170 and an anchored x of -170.
                float _startPosX = HourValue * 2 * 10 - 50;
                float _targetPosX = _startPosX + 100;
                TimeLine.anchoredPosition = new Vector2(-_targetPosX, 0);

                // OPTIONS_UI_CREDITS_HOURS
                GAME_CORE.OPTIONS.DayInfo.text = DayText.text;
                GAME_CORE.OPTIONS.HoursInfo.text = HourText.text;
            }
        }
        /// <summary>
        /// The &amp;&amp; chain stops at the first false step: copy state, save, create the loading
        /// image, then check the panel is not already active, which keeps a second click from
        /// starting another coroutine.
        /// </summary>
        public void BTN_BackToMainMenuBtnClick()
        {
            if (GAME_CORE.OPTIONS.SAVED_VARS.Debuging)
                Debug.Log(
                    "-------------- BACK TO MAIN MENU ----------------"
                );
            if (
                GAME_CORE.StoreWorldSaveVars() &&
                GAME_CORE.OPTIONS.SAVED_VARS.SAVE(
                    false,
                    true
                ) &&
                    Loading_TO_MAIN_MENU.CreateLoadingImage() &&
                    !LOADING_MAIN_MENU.activeSelf
            )
            {
                LOADING_MAIN_MENU.SetActive(true);
                StartCoroutine(
                    LoadMainMenuScene()
                );
            }
        }
        /// <summary>
        /// Restores normal time scale first, then saves with different flags and deletes in-game
        /// data before the same return to the menu.
        /// </summary>
        public void BTN_GameOverBackToMainMenuBtnClick()
        {
            if (GAME_CORE.OPTIONS.SAVED_VARS.Debuging)
                Debug.Log(
                    "-------------- GAME OVER BACK TO MAIN MENU ----------------"
                );

            Time.timeScale = 1;
            if (GAME_CORE.OPTIONS.SAVED_VARS.SAVE(
                true,
                false
            ) &&
                GAME_CORE.OPTIONS.SAVED_VARS.DeleteIngameData(4) &&
                !LOADING_MAIN_MENU.activeSelf
            )
            {
                LOADING_MAIN_MENU.SetActive(true);
                StartCoroutine(LoadMainMenuScene());
            }
        }

        /// <summary>
        /// Resets time scale, waits 3 seconds, destroys the Steam client, options and
        /// saved-variables objects, waits 1 second, then loads build index 0 as the only scene.
        /// </summary>
        public IEnumerator LoadMainMenuScene()
        {
            Time.timeScale = 1;
            yield return RenroRix_tool_vars.WAIT_3_SEC;
            Destroy(GAME_CORE.STEAM.gameObject);
            Destroy(GAME_CORE.OPTIONS.gameObject);
            Destroy(GAME_CORE.OPTIONS.SAVED_VARS.gameObject);
            yield return RenroRix_tool_vars.WAIT_1_SEC;
            SceneManager.LoadScene(
                0,
                LoadSceneMode.Single
            );
        }

        /// <summary>
        /// Uses the same Korean number-first order as HourInfo before playing the banner animation
        /// and sound.
        /// </summary>
        public void NewDayCome()
        {
            if (GAME_CORE.OPTIONS.LNG == A_Core_LNG.KO)
                NewDayCome_DayText.text = GAME_CORE.Day + " " + LNG_DAY;
            else
                NewDayCome_DayText.text = LNG_DAY + " " + GAME_CORE.Day;
            NewDayCome_Anim.Play();
            NewDayCome_Audio.Play();
        }

        /// <summary>
        /// Finds the options object if it is not set and returns without changes if none exists;
        /// otherwise reads MAIN_GAME entries 0 and 2 and LOADING entry 0 in the current language.
        /// </summary>
        public void Translate()
        {
            if (GAME_CORE.OPTIONS == null)
                GAME_CORE.OPTIONS = FindObjectOfType<A_Core_Options>();
            if (GAME_CORE.OPTIONS == null)
                return;
            LNG_DAY = GAME_CORE.OPTIONS.LANGUAGE.GetTranslate(
                A_Core_LNG_TYPE.MAIN_GAME, 0, GAME_CORE.OPTIONS.LNG
            );
            NewDayCome_MainText.text =
                GAME_CORE.OPTIONS.LANGUAGE.GetTranslate(
                    A_Core_LNG_TYPE.MAIN_GAME, 2, GAME_CORE.OPTIONS.LNG
                );

            LNG_LOADING_MAIN_MENU.text =
                GAME_CORE.OPTIONS.LANGUAGE.GetTranslate(
                    A_Core_LNG_TYPE.LOADING, 0, GAME_CORE.OPTIONS.LNG
                );
            // Always writes the word-first order; for Korean, HourInfo rewrites the label the next
            // time the hour changes.
            DayText.text = LNG_DAY + " " + GAME_CORE.Day;
        }

    }
}
