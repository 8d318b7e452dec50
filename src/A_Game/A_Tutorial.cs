/*
 * Shows a tutorial popup, made of a title, a description and a sprite loaded from Resources, and
 * hides it when the player presses cancel or pause. A popup is picked by tutorial type from
 * _allTutorials, or in the TryShow methods by matching an item's family fields; those methods
 * report whether a popup was shown. With the default arguments each type is added to the saved
 * SAVE_TutorialPopUpShowe list when first shown and is then skipped. While a popup is up, the
 * player controller, the player AI tag component and time-of-day progress are switched off;
 * HideTutorial switches them back on.
 */
using System;
using System.Collections.Generic;
using A_GameTools.Mustachio;
using A_ThirdAsset;
using UnityEngine;
using UnityEngine.UI;

namespace A_Game
{
    public class A_Tutorial : MonoBehaviour
    {
        [Header("Setup")]
        public A_Core.A_Core_Options OPTIONS;
        /// <summary>
        /// The first entry with a matching TYPE wins, so later duplicates are never shown.
        /// </summary>
        public List<SO_TutorialEnumStates> _allTutorials = new List<SO_TutorialEnumStates>();
        public GameObject CONTAINER;
        public Text TutorialTitle;
        public Text TutorialDescription;
        public Image TutorialArt;
    
        /// <summary>
        /// Used when ShowTutorial gets a null tutorial; a null also skips the saved-list check.
        /// </summary>
        public SO_TutorialEnumStates _tutorialDefault;
        /// <summary>
        /// _showed is true from ShowTutorial until HideTutorial; Update does nothing while it is
        /// false.
        /// </summary>
        [Header("Runtime")]
        public bool _showed;
        /// <summary>
        /// _waitForHide is set by HideTutorial and cleared by TutorialHideFinaly after
        /// RenroRix_tool_vars.WAIT_1_SEC, marking the moment just after a popup closes.
        /// </summary>
        public bool _waitForHide;
        bool befInvisibleForAI;
        

        void Update()
        {
            if (!_showed)
            {
                return;
            }
            
            // GetButton is true while held, but HideTutorial clears _showed, so a held button
            // hides only once. Cancel is mapped with the left-handed setting, pause without it.
            if (Input.GetButton(A_Core_Logic.GetControllerInput(OPTIONS.CONTROLLER,
                A_Core_Logic.ControllersInput.CANCEL,OPTIONS.LEFT_HANDED)) || Input.GetButton(A_Core_Logic.GetControllerInput(OPTIONS.CONTROLLER,
                A_Core_Logic.ControllersInput.PAUSE,false)) )
            {
                if (_showed)
                {
                    HideTutorial();
                }
                
                return;
            }
            
            if (Input.GetButton(A_Core_Logic.GetControllerInput(OPTIONS.CONTROLLER, A_Core_Logic.ControllersInput.NEXT, false)))
            {
                return;
            }
            
            if (Input.GetButton(A_Core_Logic.GetControllerInput(OPTIONS.CONTROLLER, A_Core_Logic.ControllersInput.PREV, false)))
            {
                return;
            }
        }

        /// <summary>
        ///  Show tutorial by type : 
        /// </summary>
        /// <param name="TYPE"> Tutorial type </param>
        public void ShowTutorial(_tutorialType TYPE)
        {
            // If no entry has this TYPE, nothing is shown and nothing is recorded as seen.
            foreach (var _tutorial in _allTutorials)
            {
                if (_tutorial.TYPE == TYPE)
                {
                    ShowTutorial(_tutorial);
                    break;
                }
            }
        }
        
        /// <summary>
        ///  Show tutorial by item : 
        /// </summary>
        /// <param name="_tutorial"> Tutorial Item </param>
        /// <param name="_compareDontShowAgain"> Is compare and save this tutorial and never show again ? </param>
        public void ShowTutorial(SO_TutorialEnumStates _tutorial, bool _compareDontShowAgain = true)
        {
            // The type is saved as seen before the popup is filled in, so it counts even if closed
            // at once.
            if (_compareDontShowAgain == true && _tutorial != null)
            {
                if (OPTIONS.SAVED_VARS.SAVE_SKILLS.SAVE_TutorialPopUpShowe.Contains((int)_tutorial.TYPE))
                {
                    return;
                }
                else
                {
                    if(!OPTIONS.SAVED_VARS.SAVE_SKILLS.SAVE_TutorialPopUpShowe.Contains((int)_tutorial.TYPE))
                    {
                        OPTIONS.SAVED_VARS.SAVE_SKILLS.SAVE_TutorialPopUpShowe.Add((int)_tutorial.TYPE);
                    }

                }
            }

            _showed = true;
            OPTIONS.HideUI = true;
            if (OPTIONS.GAME_UI != null)
            {
                RenroRix_tool_vars.GetCore().PlayerController.canAction = false;
                RenroRix_tool_vars.GetCore().PlayerController.vpPlayer.SetState("Freeze", true, true, false);
                // Chained assignment: ProgressTime becomes false and that value is then given to
                // PlayerAI_TAG.enabled; HideTutorial does the same with true.
                RenroRix_tool_vars.GetCore().PlayerAI_TAG.enabled = RenroRix_tool_vars.GetCore().A_CORE.TOD_TIME.ProgressTime = false;            
            }
            var _saveTuto = _tutorial == null ? _tutorialDefault : _tutorial;
            TutorialTitle.text = _saveTuto.Title;
            TutorialDescription.text = _saveTuto.Description;
            // Path uses the lower-cased enum name, e.g. Car_Gas loads UI/Tutorial/car_gas;
            // Resources.Load returns null when nothing is there, leaving no sprite.
            TutorialArt.sprite =  Resources.Load<Sprite>("UI/Tutorial/"+ _saveTuto.TYPE.ToString().ToLower());
            CONTAINER.SetActive(true);
        }

        public void HideTutorial()
        {
            _waitForHide = true;
            CONTAINER.SetActive(false);
            _showed = false;
            if (OPTIONS.GAME_UI != null)
            {
                RenroRix_tool_vars.GetCore().PlayerController.canAction = true;
                // The freeze state stays on while the player is in a raft.
                if (RenroRix_tool_vars.GetCore().PlayerStats.inRaft == false)
                {
                    RenroRix_tool_vars.GetCore().PlayerController.vpPlayer.SetState("Freeze", false, true, false);
                }
                RenroRix_tool_vars.GetCore().A_CORE.TOD_TIME.ProgressTime = RenroRix_tool_vars.GetCore().PlayerAI_TAG.enabled = true;
            }
            OPTIONS.HideUI = false;
            StartCoroutine(TutorialHideFinaly());
        }

        System.Collections.IEnumerator TutorialHideFinaly()
        {
            yield return RenroRix_tool_vars.WAIT_1_SEC;
            _waitForHide = false;
        }
        
        /// <summary>
        ///  TRY SHOW TUTORIAL : 
        /// </summary>
        /// <param name="ITEM"></param>
        public bool TryShowTutorial(SO_Item_Data ITEM)
        {
            // Rules are tried in order, and the first whose tutorial is unseen shows it and
            // returns true. A matching rule whose tutorial was already seen falls through, so one
            // item can still trigger a later rule.
            if (ITEM != null)
            {
                /// J'ai prit du carburant :
                if (ITEM._itemSubFamily == _item_subFamily.cartank)
                {
                    if (CanShow(_tutorialType.Car_Gas))
                    {
                        ShowTutorial(_tutorialType.Car_Gas);
                        return true;
                    }
                }
                /// J'ai réparer la voiture :
                if (ITEM._itemFamily == _item_Family.repair && ITEM._itemSubFamily == _item_subFamily.car)
                {
                    if (CanShow(_tutorialType.Car_Repair))
                    {
                        ShowTutorial(_tutorialType.Car_Repair);
                        return true;
                    }

                }

                /// J'ai mis une livraison dans la voiture :
                if (ITEM._itemSubFamily == _item_subFamily.DeliveryCarTruck)
                {
                    if (CanShow(_tutorialType.Car_DeliveryTruck))
                    {
                        ShowTutorial(_tutorialType.Car_DeliveryTruck);
                        return true;
                    }

                }

                /// J'ai livrer un courier dans la boite au lettre :
                if (ITEM._itemSubFamily == _item_subFamily.mailBox)
                {
                    if (CanShow(_tutorialType.Mailbox))
                    {
                        ShowTutorial(_tutorialType.Mailbox);
                        return true;
                    }

                }

                /// Je coupe dans un arbre : 
                if (ITEM._itemFamily == _item_Family.tree || ITEM._itemFamily == _item_Family.reedwoodTrunk)
                {
                    if (CanShow(_tutorialType.CutTree))
                    {
                        ShowTutorial(_tutorialType.CutTree);
                        return true;
                    }

                }

                /// J'ai posé dans un feux de camps :
                if (ITEM._itemSubFamily == _item_subFamily.FirePlace)
                {
                    if (CanShow(_tutorialType.Campfire))
                    {
                        ShowTutorial(_tutorialType.Campfire);
                        return true;
                    }
                }
                
                /// Je pose dans un objet de construction :
                if (ITEM._itemSpecialFamily == _item_subFamily.buildingTool)
                {
                    if (CanShow(_tutorialType.BuildingTool))
                    {
                        ShowTutorial(_tutorialType.BuildingTool);
                        return true;
                    }
                }
            }
            return false;
        }
        
        /// <summary>
        /// TRY SHOW GET ITEM TUTORIAL : 
        /// </summary>
        /// <param name="ITEM"></param>
        public bool TryShowTutorialGetItem(SO_Item_Data ITEM)
        {
            // Only a building tool triggers a pickup tutorial: the same BuildingTool type that
            // placing one can show, so whichever happens first uses it up.
            if (ITEM != null)
            {
                /// J'ai obtenu un outils de construction !
                if (ITEM._itemSpecialFamily == _item_subFamily.buildingTool)
                {
                    if (CanShow(_tutorialType.BuildingTool))
                    {
                        ShowTutorial(_tutorialType.BuildingTool);
                        return true;
                    }
                }
                
            }
            return false;
        }
        
        
        /// <summary>
        /// TRY SHOW TUTORIAL : 
        /// </summary>
        /// <param name="TYPE"></param>
        public bool TryShowTutorial(_tutorialType TYPE)
        {
            if (CanShow(TYPE))
            {
                ShowTutorial(TYPE);
                return true;
            }
            
            return false;
        }

        bool CanShow(_tutorialType TYPE)
        {
           // Types are stored as ints, so renumbering _tutorialType values would change which
           // saved entries match.
           return OPTIONS.SAVED_VARS.SAVE_SKILLS.SAVE_TutorialPopUpShowe.Contains((int)TYPE) == false ? true : false;
        }
    }
}
