/*
 * Runs a cut scene along a path object. StartCutScene hides the gameplay UI, parks the player or
 * the current vehicle, hands the cut-scene camera to the path and plays it. StopCutScene reverses
 * each of those steps and clears the path. StartCutSceneSetPath supplies the path first. Both
 * transitions fade by setting the dark overlay alpha to 1 and then hiding it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
    public class A_CORE_CutScene : MonoBehaviour
    {
        [Header("Setup")]
        public A_GameCore CORE;
        public Camera cutSceneCamera;
        public GameObject UI_TO_HIDE;

        [Header("Runtime")]
        public bool _run = false;
        public A_CutScenePathSetting curPATH;

        private bool _waitToSkip = false;

        void Update()
        {
            if (!_run) { return; }
        }

        public void StartCutSceneSetPath(A_CutScenePathSetting _path)
        {
            curPATH = _path;
            StartCutScene();
        }

        public void StartCutScene()
        {
            // With no path there is nothing to play, so no UI or player state is touched.
            if(curPATH == null) { return; }

            CORE.A_CORE.OPTIONS.HideUI = true;
            curPATH.gameObject.SetActive(true);
            UI_TO_HIDE.SetActive(false);
            CORE.UI.CutSceneScipInfo.SetActive(false);
            CORE.PlayerAI_TAG.enabled = false;

            CORE.UI.DarkOverlay._this.alpha = 1;
            curPATH.SetCutSceneDescription(true);

            _run = true;
            // On foot, the player object is disabled. In a vehicle, the engine is stopped, control
            // is removed and the vehicle camera is turned off. StopCutScene undoes these steps
            // under the same inVehicle test.
            if (!CORE.PlayerStats.inVehicle)
            {
                CORE.PLAYER.SetActive(false);
            }
            else
            {
                if (CORE.CurVehicle != null)
                {
                    CORE.CurVehicle._controller.KillEngine();
                    CORE.CurVehicle._controller.canControl = false;
                }

                CORE.RCC_Camera.gameObject.SetActive(false);
            }

            cutSceneCamera.gameObject.SetActive(true);
            // The camera is assigned before PlayCutScene so that playback renders through it.
            curPATH.PATH.selectedCamera = cutSceneCamera;
            curPATH.PlayCutScene();
            CORE.UI.DarkOverlay.Hide(1);
        }

        public void StopCutScene()
        {
            CORE.UI.DarkOverlay._this.alpha = 1;
            curPATH.SetCutSceneDescription(false);

            _run = false;
            cutSceneCamera.gameObject.SetActive(false);
            if (!CORE.PlayerStats.inVehicle)
            {
                CORE.PLAYER.SetActive(true);
            } else
            {
                if(CORE.CurVehicle != null)
                {
                    CORE.CurVehicle._controller.StartEngine();
                    CORE.CurVehicle._controller.canControl = true;
                }

                CORE.RCC_Camera.gameObject.SetActive(true);
            }

            // The path is deactivated and cleared, so a later StartCutScene needs a new path
            // through StartCutSceneSetPath.
            curPATH.gameObject.SetActive(false);
            curPATH = null;

            CORE.UI.CutSceneScipInfo.SetActive(false);
            CORE.UI.DarkOverlay.Hide(1);
            UI_TO_HIDE.SetActive(true);
            CORE.PlayerAI_TAG.enabled = true;
            CORE.A_CORE.OPTIONS.HideUI = false;
        }

        IEnumerator HideSkip()
        {
            yield return RenroRix_tool_vars.WAIT_2_SEC;
            _waitToSkip = false;
        }
    }
}
