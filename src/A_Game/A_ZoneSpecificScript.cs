/*
 * Per-zone controller that registers itself with the core as ZONE_SCRIPT, supplies the zone's
 * helipads and logo sprites, and offers public hooks for scene events. These hooks switch special
 * objects by index, start zone cut scenes, show zone and game logos, play music and show the
 * driving tutorial. Awake hides special objects and cut-scene paths; Start registers with the core
 * and Update retries until registered. Once the game is ready, Update applies tutorial object
 * swaps driven by quest states. The scenario methods activate one of a set of scenario objects and
 * can reseed and regenerate the MapMagic world, recording both seeds as save values.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace A_Game
{
    /// <summary>
    /// A cut scene path with events run around it; StartSpecialZoneCutScene hands the whole entry
    /// to its path before starting it.
    /// </summary>
    [System.Serializable]
    public class A_ZSS_CutScenes
    {
        public A_CutScenePathSetting Path;
        [Header("Events:")]
        public A_Core.A_Game_UIEvent BeforeStart;
        public A_Core.A_Game_UIEvent AfterEnd;
        public bool AfterEndRealyStop = true;
    }

    public class A_ZoneSpecificScript : MonoBehaviour
    {
        [Header("Setup")]
        public _questZone ZONE;

        public List<A_Helipads> HELIPADs = new List<A_Helipads>();
        public Sprite LogoSmall;
        public Sprite LogoNormal;
        [Header("SpecialGO")]
        public List<GameObject> SpecialGO = new List<GameObject>();
        [Header("CutScenes")]
        public List<A_ZSS_CutScenes> SpecialCutScenes = new List<A_ZSS_CutScenes>();

        [Header("Special / Individual")]
        [Header(" -> Tutorial - Base")]
        public bool Bool_afterTutorialIsDone;
        public GameObject Go_afterTutorialIsDone;
        public GameObject GoToDisable_afterTutorialIsDone;
        /// <summary>
        /// Latch set when the after-tutorial swap is done, so it runs once.
        /// </summary>
        bool _afterTutorialIsDone;
        [Header(" -> Tutorial - Disable Car/Garage")]
        public bool Bool_TutorialCarSpecilGO;
        public List<GameObject> GO_TutorialCarSpecilGO = new List<GameObject>();
        /// <summary>
        /// Latch set once the tutorial car objects are shown again after DisableCar is cleared.
        /// </summary>
        bool _TutorialCarSpecilGO;
        [Header("Scenario")]
        public List<GameObject> Scenario_GO_Seed = new List<GameObject>();
        public int ScenarioSeed;
        public int DynamicMMWorldSeed;

        A_GameCore CORE;
        bool _ZoneScriptIsSet = false;

        void Awake()
        {
            CORE = RenroRix_tool_vars.GetCore();

            // Special objects and cut-scene paths start inactive whatever the scene holds.
            foreach (GameObject _GO in SpecialGO)
            {
                _GO.SetActive(false);
            }

            foreach (A_ZSS_CutScenes _CS in SpecialCutScenes)
            {
                _CS.Path.gameObject.SetActive(false);
            }

            // Before the tutorial ends the after-tutorial object is hidden and the one to disable
            // is shown; SpecialIndividual reverses this once.
            if (Bool_afterTutorialIsDone)
            {
                RenroRix_tool_vars.ActiveObject(Go_afterTutorialIsDone, false);
                RenroRix_tool_vars.ActiveObject(GoToDisable_afterTutorialIsDone, true);
            }
        }

        void Start()
        {
            SetCoreZoneScript();
        }

        void Update()
        {
            if (!RenroRix_tool_vars.GetCore().GameREADY) return;

            // in case, if zone script start before core script
            if (!_ZoneScriptIsSet) SetCoreZoneScript();

            // Special / Individual
            SpecialIndividual();
        }

        public void ActivateSpecialGO(int index)
        {
            if (SpecialGO.Count > 0)
            {
                // Count >= index + 1 means index < Count, so with three objects index 3 is
                // ignored.
                if (SpecialGO.Count >= index + 1)
                {
                    SpecialGO[index].SetActive(true);
                }
            }
        }

        public void DeactivateSpecialGO(int index)
        {
            if (SpecialGO.Count > 0)
            {
                if (SpecialGO.Count >= index + 1)
                {
                    SpecialGO[index].SetActive(false);
                }
            }
        }

        public void DestroySpecialGO(int index)
        {
            if (SpecialGO.Count > 0)
            {
                if (SpecialGO.Count >= index + 1)
                {
                    vp_Utility.Destroy(SpecialGO[index]);
                }
            }
        }

        public void StartSpecialZoneCutScene(int index)
        {
            if (SpecialCutScenes.Count > 0)
            {
                if (SpecialCutScenes.Count >= index + 1)
                {
                    // BeforeStart runs before the path receives its entry and the cut scene is
                    // started.
                    SpecialCutScenes[index].BeforeStart.Invoke();
                    SpecialCutScenes[index].Path.PathSetting = SpecialCutScenes[index];

                    CORE.CUT_SCENE.StartCutSceneSetPath(SpecialCutScenes[index].Path);
                }
            }
        }

        void SetCoreZoneScript()
        {
            // Update calls this again while _ZoneScriptIsSet is false, so a core that is missing
            // here is picked up later.
            if (CORE == null) CORE = RenroRix_tool_vars.GetCore();
            if (CORE != null)
            {
                _ZoneScriptIsSet = true;
                CORE.ZONE_SCRIPT = this;
                // Missing zone logos fall back to the core's placeholder sprite.
                CORE.UI.CutSceneZoneLogoNormal_sprite.sprite = LogoNormal != null ? LogoNormal : CORE.UI.CutSceneZoneLogo_notset;
                CORE.UI.CutSceneZoneLogoSmall_sprite.sprite = LogoSmall != null ? LogoSmall : CORE.UI.CutSceneZoneLogo_notset;
            }

            if (CORE == null) return;
            // The core's helipad list is replaced by this zone's, not merged.
            CORE.HELIPADs.Clear();
            foreach (A_Helipads _HP in HELIPADs)
            {
                CORE.HELIPADs.Add(_HP);
            }
        }

        void SpecialIndividual()
        {
            if (!CORE.QUESTS.QUEST_SYSTEM_READY) return; // this coud be ready, but after tutorial. Quest 1 begin start it

            if (Bool_afterTutorialIsDone && !_afterTutorialIsDone)
            {
                if (!CORE.QUESTS.Q_STATES.Contains(_questSystemStates.Tutorial))
                {
                    _afterTutorialIsDone = true;

                    RenroRix_tool_vars.ActiveObject(Go_afterTutorialIsDone, true);
                    RenroRix_tool_vars.ActiveObject(GoToDisable_afterTutorialIsDone, false);
                }
            }

            if (Bool_TutorialCarSpecilGO && !_TutorialCarSpecilGO)
            {
                // While DisableCar holds, the listed objects and the garage's active car are
                // hidden every frame; once it is gone and a car exists, they are shown once and
                // the latch is set, and with no active car nothing changes.
                if (CORE.QUESTS.Q_STATES.Contains(_questSystemStates.DisableCar))
                {
                    foreach (GameObject _GO in GO_TutorialCarSpecilGO)
                    {
                        RenroRix_tool_vars.ActiveObject(_GO, false);
                    }

                    if (CORE.GARAGE._activeSlotCar != null)
                    {
                        RenroRix_tool_vars.ActiveObject(CORE.GARAGE._activeSlotCar.VehicleGO, false);
                    }
                }
                else
                {
                    if (CORE.GARAGE._activeSlotCar != null)
                    {
                        _TutorialCarSpecilGO = true;

                        foreach (GameObject _GO in GO_TutorialCarSpecilGO)
                        {
                            RenroRix_tool_vars.ActiveObject(_GO, true);
                        }

                        RenroRix_tool_vars.ActiveObject(CORE.GARAGE._activeSlotCar.VehicleGO, true);
                    }
                }
            }
        }

        public void ShowMainZoneLogo(bool _autoHide)
        {
            // Alpha is zeroed before Show so the logo starts from transparent each time.
            CORE.UI.CutSceneZoneLogoNormal._this.alpha = 0;

            CORE.UI.CutSceneZoneLogoNormal.Show(0.3f);
        }

        public void HideMainZoneLogo()
        {
            // Hiding stops the logo's running state and clears its alpha at once.
            CORE.UI.CutSceneZoneLogoNormal._run = false;
            CORE.UI.CutSceneZoneLogoNormal._this.alpha = 0;
        }

        public void ShowSmallZoneLogo(bool _autoHide)
        {
            CORE.UI.CutSceneZoneLogoSmall._this.alpha = 0;

            CORE.UI.CutSceneZoneLogoSmall.Show(1, _autoHide);
        }

        public void ShowMainGameLogo(bool _autoHide)
        {
            CORE.UI.CutSceneGameLogo._this.alpha = 0;

            CORE.UI.CutSceneGameLogo.Show(0.3f);
        }

        public void HideMainGameLogo()
        {
            CORE.UI.CutSceneGameLogo._run = false;
            CORE.UI.CutSceneGameLogo._this.alpha = 0;
        }

        public void ShowTutorialDrive()
        {
            RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.TUTORIAL.TryShowTutorial(_tutorialType.Drive);
        }

        public void PlayPostAPoMusic(float delay = 0)
        {
            // Positive delays wait in a coroutine; zero or negative plays at once.
            if (delay > 0)
            {
                StartCoroutine(PlayMusicDelay(RenroRix_tool_vars.GetCore().A_CORE.MASTER_AUDIO._PostApo, delay));
            }
            else
            {
                RenroRix_tool_vars.GetCore().A_CORE.MASTER_AUDIO._PostApo.Play();
            }
        }

        public void PlayWinterMusic(float delay = 0)
        {
            if (delay > 0)
            {
                StartCoroutine(PlayMusicDelay(RenroRix_tool_vars.GetCore().A_CORE.MASTER_AUDIO._Winter, delay));
            }
            else
            {
                RenroRix_tool_vars.GetCore().A_CORE.MASTER_AUDIO._Winter.Play();
            }
        }

        IEnumerator PlayMusicDelay(AudioSource AS, float delay)
        {
            yield return new WaitForSeconds(delay);

            AS.Play();
            yield break;
        }

        // results
        public bool ScenarioSetNewGameSeed()
        {
            // Returns false without touching seeds when no scenario objects exist.
            if (Scenario_GO_Seed.Count <= 0) return false;

            // ok
            ScenarioSeed = Random.Range(0, Scenario_GO_Seed.Count);
            // Integer Random.Range excludes its upper bound, so the scenario index is always
            // valid; it is stored as a string save value.
            CORE.PlayerStats.SKILLS.SAVE_NextData.Add(CORE.PlayerStats.CreateNextValue(A_PlayerNextValuesTypes.ScenarioSeed, 0, ScenarioSeed.ToString()));

            // With the new-seed flag the world seed comes from the clock as Ticks % 1000000, a
            // value from 0 to 999999; otherwise the inspector value is saved and used.
            if (RenroRix_tool_vars.GetCore().ZONE_SETUP.NewGameSetWorldNewMMRandomSeed)
                DynamicMMWorldSeed = (int)(System.DateTime.Now.Ticks % 1000000);

            CORE.PlayerStats.SKILLS.SAVE_NextData.Add(CORE.PlayerStats.CreateNextValue(A_PlayerNextValuesTypes.DynamicMMWorldSeed, 0, DynamicMMWorldSeed.ToString()));

            // New games end in the same path as loaded games, so both apply seeds the same way.
            return ScenarioSetLoadedGameSeed(ScenarioSeed, DynamicMMWorldSeed);
        }

        public bool ScenarioSetLoadedGameSeed(int _ScenarioSeed, int _DynamicMMWorldSeed)
        {
            ScenarioSeed = _ScenarioSeed;

            foreach (GameObject _GO in Scenario_GO_Seed)
            {
                _GO.SetActive(false);
            }

            // The seed must be a valid index into Scenario_GO_Seed, including values read from a
            // save.
            Scenario_GO_Seed[ScenarioSeed].SetActive(true);

            if (RenroRix_tool_vars.GetCore().ZONE_SETUP.NewGameSetWorldNewMMRandomSeed)
            {
                // The MapMagic world is reseeded, its results cleared, then regenerated with the
                // loaded seed.
                RenroRix_tool_vars.GetCore().MM.seed = _DynamicMMWorldSeed;
                RenroRix_tool_vars.GetCore().MM.ClearResults();
                RenroRix_tool_vars.GetCore().MM.Generate(true);
            }

            return true;
        }
    }
}
