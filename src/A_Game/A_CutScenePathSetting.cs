/*
 * Plays one cutscene camera path and handles its ending and title overlay. PlayCutScene gives the
 * path a reference back to this setting and then starts it. StopCutScene runs a coroutine that
 * either waits WaitSecAfterEnded seconds or acts at once. SetCutSceneDescription fills or clears
 * the shared UI overlay through the core.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
    public class A_CutScenePathSetting : MonoBehaviour
    {
        [Header("Setup")]
        public CPC_CameraPath PATH;

        [Header("Description")]
        public string CutSceneTitle;
        [TextArea] public string CutSceneDescription;

        /// <summary>
        /// Optional; when it is null, ending always stops the whole cutscene through the core.
        /// </summary>
        [HideInInspector] public A_ZSS_CutScenes PathSetting;

        [Range(1, 390)] public float _PathTime = 10;
        [Range(.1f, 100)] public float WaitSecAfterEnded = 5;

        public void PlayCutScene()
        {
            PATH._meSetting = this;
            PATH.PlayPath(_PathTime);
        }

        public void StopCutScene(bool _instant = false) { StartCoroutine(FinalStopCutScene(_instant)); }
        IEnumerator FinalStopCutScene(bool _instant = false)
        {
            if(_instant == false) { yield return new WaitForSeconds(WaitSecAfterEnded); }
            if(PathSetting != null)
            {
                PathSetting.AfterEnd.Invoke();
                if(PathSetting.AfterEndRealyStop == true)
                {
                    RenroRix_tool_vars.GetCore().CUT_SCENE.StopCutScene();
                }
                else
                {
                    // With AfterEndRealyStop false, the cutscene system is left running and only
                    // this path's object is hidden.
                    PathSetting.Path.gameObject.SetActive(false);
                }
            }
            else
            {
                RenroRix_tool_vars.GetCore().CUT_SCENE.StopCutScene();
            }
            if(_instant == true) { yield return true; }
        }

        public void SetCutSceneDescription(bool _show)
        {
            // Alpha 1 shows the dark overlay and 0 hides it; hiding also blanks both texts.
            RenroRix_tool_vars.GetCore().UI.CutSceneDarkOverlay._this.alpha = _show == true ? 1 : 0;
            RenroRix_tool_vars.GetCore().UI.UI_OverlayCutSceneTitle.text = _show == true ? CutSceneTitle : "";
            RenroRix_tool_vars.GetCore().UI.UI_OverlayCutSceneDescription.text = _show == true ? CutSceneDescription : "";
        }

    }
}
