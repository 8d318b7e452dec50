/*
 * Drives the loading screen and the move from menus into a game scene. FinalyStartNewGame saves
 * state and starts LoadMainGameScene, which shows the screen, picks a build index, begins an async
 * load held back from activating and sets Time.timeScale to 0. Update then reports progress and
 * spins the logo while time is frozen. It also lets the scene activate and restores time at the
 * ready point, and handles the next-hint input. Hints rotate through a self-rescheduling coroutine
 * and a list consumed at random, both on realtime waits so they keep running while the game clock
 * is stopped.
 */
namespace A_Core
{
    using A_Game;
    using RenroRix_tool;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;

    /// <summary>
    /// Window of loading when players are starting game,
    /// in general, main class for all actions on loading scene.
    /// </summary>
    public class A_Core_Loading : MonoBehaviour
    {
        /// <summary>
        /// Must be assigned before Awake, which reads GAME_SETUP from it without a check. Later
        /// methods fall back to searching the scene.
        /// </summary>
        [Header("Setup")]
        public A_Core_Options OPTIONS;
        /// <summary>
        /// Builds the background art. CreateLoadingImage is called on show, on each stage change
        /// above 0 and on each random hint pick.
        /// </summary>
        public A_LoadingScreens LOADING_SCREENS;

        [Header("UI")]
        public GameObject UI_LOADING;
        [Header("UI Game Logos & pictos")]
        public Image LOGO_Loading_BW;
        public Image LOGO_Picto_LoadingIcon;

        /// <summary>
        /// Set by ShowLoading and cleared by HideLoading. Update does nothing unless this is true
        /// and UI_LOADING is active.
        /// </summary>
        [Header("Loading")]
        public bool Loading;
        /// <summary>
        /// Load progress rescaled to 0..1 against the 0.9 ready point.
        /// </summary>
        public float curLoadingProgress;
        /// <summary>
        /// True while the timed hint rotation is running. A manual skip or HideLoading clears it,
        /// which stops the rotation from rescheduling itself.
        /// </summary>
        public bool ShowingHint;
        public GameObject LOADING_WORLD_NEXT_HINT_GO;

        [Header("Translate UI Texts")]
        public Text LNG_LOADING_WORLD;
        public Text LNG_LOADING_WORLD_HINT_TITLE;
        public Text LNG_LOADING_WORLD_HINT;
        public Text LNG_LOADING_WORLD_NEXT_HINT;

        [Header("Loading UI BAR")]
        public Image LoadingFillBar;
        public Text LoadingFillBarValue;
        /// <summary>
        /// Scene load started by LoadMainGameScene. Update polls it and clears it once it is done.
        /// </summary>
        public AsyncOperation ActualAsyncOperation;

        /// <summary>
        /// Cooldown gate for the next-hint input; it is false for one realtime second after each
        /// press.
        /// </summary>
        private bool CanClickNextHint = true;
        /// <summary>
        /// Handle of the latest ShowLoadingHints run. Each run stores its successor here so that
        /// StopCoroutine reaches the live one.
        /// </summary>
        private Coroutine hintRoutine;

        /// <summary>
        /// Starts hidden and fills in the logos and translated labels. The first entry of
        /// GameLoadingArts becomes the default art, so that array needs at least one item.
        /// </summary>
        private void Awake()
        {
            UI_LOADING.SetActive(false);

            // Pictos
            LOGO_Loading_BW.sprite = OPTIONS.GAME_SETUP.GameLogo_BW;
            LOGO_Picto_LoadingIcon.sprite = OPTIONS.GAME_SETUP.GameLogo_Picto;

            LOADING_SCREENS.Default = OPTIONS.GAME_SETUP.GameLoadingArts[0];

            Translate();
            // Runs after Translate, so the stage label starts as the fixed "LOADING ..." rather
            // than the translated text Translate just set.
            ChangeLoadinText(0);
        }

        // Update is called once per frame
        private void Update()
        {
            // Show loading interface in this scene ? 
            if (UI_LOADING.activeSelf && Loading)
            {
                // LoadMainGameScene freezes time during the load, so the icon spins with unscaled
                // time. Adding unscaledDeltaTime each frame fills it in about one second, after
                // which it wraps to 0.
                if (Time.timeScale == 0)
                {
                    // Icon
                    LOGO_Picto_LoadingIcon.fillAmount = LOGO_Picto_LoadingIcon.fillAmount + (1 * Time.unscaledDeltaTime);
                    if (LOGO_Picto_LoadingIcon.fillAmount >= 1)
                    {
                        LOGO_Picto_LoadingIcon.fillAmount = 0;
                    }
                }



                // Unity reports progress up to 0.9 while allowSceneActivation is false, so
                // dividing by 0.9 maps that stop to 100%. For example, progress 0.45 becomes 0.5
                // and the text reads "LOADING 50%".
                if (ActualAsyncOperation != null)
                {
                    if (!ActualAsyncOperation.isDone)
                    {
                        // Check all
                        curLoadingProgress = Mathf.Clamp01(ActualAsyncOperation.progress / 0.9f);

                        // Update Loading percentage
                        LoadingFillBar.fillAmount = curLoadingProgress;
                        // Update text on screen
                        LoadingFillBarValue.text = "LOADING " + (curLoadingProgress * 100).ToString("F0") + "%";

                        // Allow scene activation on progress end
                        if (ActualAsyncOperation.progress >= 0.9f)
                        {
                            // Releasing activation and restoring time together lets the scene
                            // finish loading and start with a running clock. Without this step the
                            // load would stay held at 0.9.
                            ActualAsyncOperation.allowSceneActivation = true;
                            Time.timeScale = 1;
                        }

                    }

                    if (ActualAsyncOperation.isDone)
                    {
                        // Cleared once done so that later frames stop polling a finished
                        // operation.
                        ActualAsyncOperation = null;
                    }
                }

                // Manual skip: hides the prompt, stops the automatic rotation, shows a fresh hint
                // at once and re-enables the input after NextHintWait.
                if (Input.GetButtonDown("NextHint"))
                {
                    if (CanClickNextHint)
                    {
                        CanClickNextHint = false;
                        LOADING_WORLD_NEXT_HINT_GO.SetActive(false);

                        if (ShowingHint)
                        {
                            ShowingHint = false;
                            // hintRoutine holds the newest link of the rotation chain, so stopping
                            // it prevents any further rescheduling.
                            StopCoroutine(hintRoutine);
                        }

                        LNG_LOADING_WORLD_HINT.text = DefineHintText();
                        StartCoroutine(NextHintWait());
                    }
                }
            }
        }

        /// <summary>
        /// CreateLoadingImage must succeed before the screen is activated. Hint rotation starts
        /// only on a call made while Loading is false, so repeated calls just refresh the art. It
        /// returns true in every case, so LoadMainGameScene always proceeds.
        /// </summary>
        public bool ShowLoading()
        {
            if (LOADING_SCREENS.CreateLoadingImage())
            {
                // Show now!
                UI_LOADING.SetActive(true);

                if (!Loading)
                {
                    // Rebuilds the hint list. Loading and the rotation are set only when this
                    // succeeds, which requires OPTIONS to exist.
                    if (FillHindText())
                    {
                        Loading = true;
                        ShowingHint = true;
                        hintRoutine = StartCoroutine(ShowLoadingHints());
                    }
                }

              

            }

            return true;
        }

        /// <summary>
        /// Resets all loading state for the next use and puts the translated LOADING entry 0 on the
        /// stage label. Stopping hintRoutine ends the rotation chain even while a wait is pending.
        /// </summary>
        public void HideLoading()
        {

            UI_LOADING.SetActive(false);
            Loading = false;
            ShowingHint = false;
            curLoadingProgress = 0;
            LNG_LOADING_WORLD.text = OPTIONS.LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LOADING, 0, OPTIONS.LNG) ;
            if (hintRoutine != null)
            {
                StopCoroutine(hintRoutine);
                hintRoutine = null;
            }
        }

        /// <summary>
        /// Sets the stage label: values 0 to 3 set fixed texts, and other values leave the text as
        /// it is. Any value above 0 also requests new background art, so stage 0 does not.
        /// </summary>
        public void ChangeLoadinText(int n)
        {
            if (OPTIONS == null)
            {
                OPTIONS = FindObjectOfType<A_Core_Options>();
            }

            if (n == 0)
            {
                LNG_LOADING_WORLD.text = "LOADING ...";
            }

            if (n == 1)
            {
                LNG_LOADING_WORLD.text = "GAME LOGIC INITIALIZATION ...";
            }

            if (n == 2)
            {
                LNG_LOADING_WORLD.text = "GENERATING WORLD ...";
            }

            if (n == 3)
            {
                LNG_LOADING_WORLD.text = "FINALIZING ...";
            }

            if (n > 0)
            {
                LOADING_SCREENS.CreateLoadingImage();
            }

        }

        /// <summary>
        /// Each step runs only if the previous one succeeded: scenario flags, core save data
        /// update, save, loading art, then SaveSetUp. The UI_LOADING check stops a second call from
        /// starting another load while the screen is up. A scenario stores its ScenarioID as the
        /// world ID, which LoadMainGameScene keeps unchanged.
        /// </summary>
        public void FinalyStartNewGame(bool itsScenario, int ScenarioID, bool loadDevZone)
        {
            if (itsScenario)
            {
                OPTIONS.SAVED_VARS._itsScenario = true;
                OPTIONS.SAVED_VARS.SAVE_WORLD_ID = ScenarioID;
            }
            if (OPTIONS.SAVED_VARS.UpdateCoreSaveData())
            {
                if (OPTIONS.SAVED_VARS.SAVE(false, false))
                {
                    if (OPTIONS.LOADING.LOADING_SCREENS.CreateLoadingImage())
                    {
                        if (!UI_LOADING.activeSelf)
                        {
                            UI_LOADING.SetActive(true);
                            if (OPTIONS.SaveSetUp())
                            {
                                StartCoroutine(LoadMainGameScene(itsScenario, loadDevZone));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Order: show the screen, wait, choose the scene, show stage 1, wait, start a load held
        /// back from activation, then freeze time; Update does the rest. With loadDevZone false, a
        /// new non-scenario game loads the first world's WORLD_ID (e.g. 2 gives build index 2), and
        /// otherwise the saved or scenario ID is loaded. With loadDevZone true, build index 3 is
        /// loaded.
        /// </summary>
        private IEnumerator LoadMainGameScene(bool itsScenario, bool loadDevZone)
        {
            // show window
            if (ShowLoading())
            {
                // wait 
                yield return RenroRix_tool_vars.WAIT_2_SEC;

                // Set save ID only if game are not a Scenario!
                if (!itsScenario)
                {
                    // A resumed save keeps its stored world; only a new game switches to the first
                    // configured world.
                    OPTIONS.SAVED_VARS.SAVE_WORLD_ID = OPTIONS.SAVED_VARS.SAVE_NewGame ? OPTIONS.GAME_SETUP.GAME_WORLDS[0].WORLD_ID : OPTIONS.SAVED_VARS.SAVE_WORLD_ID;
                }

                // define which game scene scene will be loaded
                int _loadSceneID = 1;
                // The initial 1 is replaced on both paths, so the loaded index is either
                // SAVE_WORLD_ID or 3.
                if (!loadDevZone)
                {
                    _loadSceneID = OPTIONS.SAVED_VARS.SAVE_WORLD_ID;
                }


              

                if (loadDevZone)
                {
                    _loadSceneID = 3;
                }

                // load world
                ChangeLoadinText(1);
                yield return RenroRix_tool_vars.WAIT_1_SEC;

                // Start loading!
                ActualAsyncOperation = SceneManager.LoadSceneAsync(_loadSceneID, LoadSceneMode.Single);

                // Dont let the Scene activate until you allow it
                ActualAsyncOperation.allowSceneActivation = false;

                // Prepare bar variables
                LoadingFillBar.fillAmount = 0;
                LoadingFillBarValue.text = "LOADING 0%";
                // Time stops right after the load starts, and Update restores it at the 0.9 ready
                // point. The hint waits use realtime, so they are unaffected.
                Time.timeScale = 0;
               
            }
        }


        /// <summary>
        /// Pool of hints not yet shown. DefineHintText removes each one it picks and refills the
        /// pool when it is empty.
        /// </summary>
        private List<string> HintTexts = new List<string>();

        /// <summary>
        /// One realtime second of cooldown before the next-hint prompt and input come back.
        /// </summary>
        private IEnumerator NextHintWait()
        {
            yield return new WaitForSecondsRealtime(1f);
            LOADING_WORLD_NEXT_HINT_GO.SetActive(true);
            CanClickNextHint = true;
        }

        /// <summary>
        /// Shows a hint and waits six realtime seconds. It then starts a new copy of itself while
        /// ShowingHint is true, storing the new handle so the chain can be stopped.
        /// </summary>
        private IEnumerator ShowLoadingHints()
        {
            LNG_LOADING_WORLD_HINT.text = DefineHintText();          
            yield return new WaitForSecondsRealtime(6f);

            if (ShowingHint)
                hintRoutine = StartCoroutine(ShowLoadingHints());
        }

        /// <summary>
        /// Draws hints at random without repeats. With the 14 non-demo hints, fourteen calls each
        /// remove one; the next call refills the list and returns its first entry without removing
        /// it. Each random pick also requests new art, but the refill path does not.
        /// </summary>
        private string DefineHintText()
        {
            // INITIALIZE
            if (HintTexts.Count <= 0)
            {
                FillHindText();
                return HintTexts[0];
            }
            else
            {
                // pick random
                int rand = UnityEngine.Random.Range(0, HintTexts.Count);

                // took it and remove
                string givenValue = HintTexts[rand];
                // Removing the pick keeps it from repeating until the pool is refilled.
                HintTexts.RemoveAt(rand);

                // launch animation
                LOADING_SCREENS.CreateLoadingImage();

                // give
                return givenValue;
            }
        }

        /// <summary>
        /// Needs OPTIONS and searches the scene if it is unset. If none is found, the labels keep
        /// their authored text.
        /// </summary>
        public void Translate()
        {
            if (OPTIONS == null)
            {
                OPTIONS = FindObjectOfType<A_Core_Options>();
            }

            if (OPTIONS == null)
            {
                return;
            }

            // Entries 1, 5 and 6 of the LOADING table, in the current language.
            LNG_LOADING_WORLD.text = OPTIONS.LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LOADING, 1, OPTIONS.LNG);
            LNG_LOADING_WORLD_NEXT_HINT.text = OPTIONS.LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LOADING, 5, OPTIONS.LNG);
            LNG_LOADING_WORLD_HINT_TITLE.text = OPTIONS.LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LOADING, 6, OPTIONS.LNG);
        }

        /// <summary>
        /// Replaces the pool with fixed English hints chosen by OPTIONS.DEMO. It returns false,
        /// leaving the pool untouched, only when OPTIONS is null.
        /// </summary>
        private bool FillHindText()
        {
            if (OPTIONS == null)
            {
                return false;
            }


            HintTexts.Clear();

            // The demo set has two hints; the full set below has fourteen.
            if (OPTIONS.DEMO)
            {
                // Read every your hint and fill text array here
                HintTexts.Add("Thanks for playing our demo! \n Don't forget to add the game to your wishlist.");
                HintTexts.Add("This is only a playable demo of the game prototype. \n For testing basic game mechanics.");


                


                return true;
            }
            else
            {
                HintTexts.Add("Is something wrong? Feel free to ask us on the Steam forum. Everything can be solved and it is useless to make hasty conclusions - thank you!");
                HintTexts.Add("Like our game? Please remember to write a review for us on Steam. \nIndeed, very few players are aware of the importance of reviews. We thank you in advance!");
                HintTexts.Add("Thank you very much for playing our game!");
                HintTexts.Add("Warning! The game is in early access, so it it may contain some bugs. \nWe are working on resolving them now. Thanks a lot for your understanding.");


                HintTexts.Add("Lack of credits? By killing enemies, you get their tags, which can be sold. You can find them in your mailbox.");



                HintTexts.Add("Remember, any weapon, armor, or tool in use reduces his durability. \nIf fully damaged, the item can no longer be used.");

                HintTexts.Add("Some unnecessary items can be disassembled (using a scrap action) to get some raw ingredients.");


                HintTexts.Add("If you die, there is a chance that you will lose some of the items you have with you.");

                HintTexts.Add("Don't have a crowbar? \nDoes not matter, brute force can be used instead. The object can be opened with a melee weapon or by ranged.");


                HintTexts.Add("Don't forget to watch your character's warm body temperature. \nIt is always possible to warm up by the campfire or fireplace.");
                HintTexts.Add("During sleep, your attributes continue to work - so don't go to bed hungry and thirsty.");



                HintTexts.Add("Firearms are not 100% accurate. \nBetter accuracy can be achieved by aiming or crouching.");

                HintTexts.Add("Do not drink unsafe water or raw meat unless absolutely necessary. \nThere is a great danger of poisoning, which will gradually reduce your life.");
                HintTexts.Add("Completed daily quests are always refreshed at midnight in real-time.");






                return true;
            }


          
        }


    }
}
