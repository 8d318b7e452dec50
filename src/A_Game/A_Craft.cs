/*
 * Runs a crafting screen: at startup it builds one blueprint list per workbench type, and when
 * shown it loads the list for the active workbench into a shared inventory view. A slot click then
 * opens notes, learns a blueprint or crafts. Each click action sets the shared
 * CORE.UI._craftClickInProgress flag and runs as a coroutine; WaitCraftClick clears the flag after
 * a short wait and hides the progress bar. Crafted items go to the weapon, armor, backpack or
 * global-resource inventory, or to the mailbox when there is no room. Benches of the
 * NpcRewardCraft family turn crafts into faction reputation instead and also show a reward list
 * and a reputation bar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace A_Game
{
    public class A_Craft : MonoBehaviour
    {
        //--------------------------------
        // SETUP
        //--------------------------------
        [Header("Setup")]
        public A_GameCore CORE;
        /// <summary>
        /// Inventory whose DATA is swapped to one of the blueprint lists below each time Show fills
        /// the slots; the list is assigned, not copied.
        /// </summary>
        public A_Inventory _myInventory;
        /// <summary>
        /// Inventory that shows the faction reward list on NpcRewardCraft benches;
        /// FillCraftRewardsSlotsDoIt leaves it inactive, so it only displays.
        /// </summary>
        public A_Inventory _rewardsInventory;





        //--------------------------------
        // UI
        //--------------------------------
        [Header("- UI")]
        public GameObject MyUIContainer;
        /// <summary>
        /// Set by Show to a fixed portable label, or to the translated name of the bench item.
        /// </summary>
        public Text MyTitle;
        /// <summary>
        /// Shown for portable and normal benches and hidden on NpcRewardCraft benches, where
        /// UI_CraftSpecialReputation takes its place.
        /// </summary>
        public GameObject CraftPOINTS_Container;
        public Text CraftPOINTSInfo;
        public GameObject UI_ActionButtons;
        public GameObject UI_LearnButtons;
        public Text UI_LearnButtonsValue;
        public GameObject UI_UnitsContainer;
        public Text UI_UnitsText;

        public GameObject UI_NoteBlueprint;


        public GameObject DEV_DarkBG;



        /// <summary>
        /// Progress bar root: CraftProgress and LearnBlueprint show it, and WaitCraftClick hides it
        /// again and resets the fill to 0.
        /// </summary>
        public GameObject UI_CraftProgressGO;
        public Image UI_CraftProgress;

        /// <summary>
        /// Reputation bar for the bench's faction; UpdateSpecialRepFillBar fills it with progress
        /// inside the current level.
        /// </summary>
        public A_UI_FillBar UI_CraftSpecialReputation;
        //--------------------------------

        [Header("- UI Reward")]
        public GameObject UI_RewardContainer;
        /// <summary>
        /// Visible only on NpcRewardCraft benches; BTN_Click_ShowRewards and
        /// BTN_Click_BackToCraftFromRewards toggle it against UI_RewardContainer.
        /// </summary>
        public GameObject UI_ShowRewardButton;
        /// <summary>
        /// Blueprint area that is hidden while the reward list is open and shown again on return.
        /// </summary>
        public GameObject UI_CraftContainerToHide;
        public GameObject UI_BackToCraftFromRewardsButton;


        /// <summary>
        /// Button selected after switching to the reward view, so keyboard or controller focus
        /// lands inside it.
        /// </summary>
        public Button UI_RewardDefaultSelect;
        public Button UI_RewardBackToCraftDefaultSelect;





        //--------------------------------
        // RUNNNNN
        //--------------------------------
        [Header("Runtime")]
        public A_Item _fromWorkbench;
        /// <summary>
        /// Chooses the craft category in Show. Together with _fromWorkbench (null means portable
        /// crafting), it decides which blueprint list is shown.
        /// </summary>
        public _item_subFamily ActiveWorkbench = _item_subFamily.workbenchBase;
        /// <summary>
        /// Reset to 0 in Show and set to the faction's reputation level each time
        /// UpdateSpecialRepFillBar runs.
        /// </summary>
        public int _curCraftFactionLevel = 0;





        //--------------------------------
        // WORKBENCH DATA
        //--------------------------------
        List<A_ItemData> DATA_Blueprints_Survive = new List<A_ItemData>();
        /// <summary>
        /// One prebuilt list per workbench type, filled once by CreateBlueprintsDATAList and
        /// swapped into _myInventory.DATA by FillBlueprintsSlotsDoIt.
        /// </summary>
        List<A_ItemData> DATA_Blueprints_WorkBench = new List<A_ItemData>();
        List<A_ItemData> DATA_Blueprints_WorkBenchBlueprints = new List<A_ItemData>();
        List<A_ItemData> DATA_Blueprints_WorkBenchWoodworking = new List<A_ItemData>();

        /// <summary>
        /// The three food lists are cumulative: Normal also holds the Small recipes, and Big holds
        /// Small, Normal and Big.
        /// </summary>
        List<A_ItemData> DATA_Blueprints_Food_Small = new List<A_ItemData>();
        List<A_ItemData> DATA_Blueprints_Food_Normal = new List<A_ItemData>();
        List<A_ItemData> DATA_Blueprints_Food_Big = new List<A_ItemData>();

        List<A_ItemData> DATA_Blueprints_TanningRack = new List<A_ItemData>();
        List<A_ItemData> DATA_Blueprints_MeltingFurnace = new List<A_ItemData>();
        List<A_ItemData> DATA_Blueprints_StonecutterTable = new List<A_ItemData>();

        List<A_ItemData> DATA_Blueprints_CarMechanic = new List<A_ItemData>();

        /// <summary>
        /// Rebuilt on each call to CreateBlueprintsDATAListSpecial and shared by the RewardSpecial
        /// and SpecialCraft categories.
        /// </summary>
        List<A_ItemData> DATA_Blueprints_RewardSpecial = new List<A_ItemData>();
        /// <summary>
        /// Reward items from the bench faction's reputation rewards, each tagged with a 1-based
        /// CraftRewardLevel.
        /// </summary>
        List<A_ItemData> DATA_Craft_Rewars = new List<A_ItemData>();
        bool _bug_ShowCraftFirstTime = true;


        // Start is called before the first frame update
        void Start()
        {
            // Hides the overlay and the progress bar so neither is visible before the first craft.
            DEV_DarkBG.SetActive(false);
            UI_CraftProgressGO.SetActive(false);

            // Builds every standard blueprint list from CORE.GAME_CRAFT_LIST once, so later Show
            // calls only swap lists.
            CreateBlueprintsDATAList();
        }






        











        /// <summary>
        /// Closes the screen and deactivates the blueprint inventory; the global side backgrounds
        /// are turned back on because Show turns them off.
        /// </summary>
        public void Hide()
        {
            _myInventory._active = false;
            MyUIContainer.SetActive(false);
            CORE.UI.GlobalUI_BG_Left.SetActive(true);
            CORE.UI.GlobalUI_BG_Right.SetActive(true);
        }
        /// <summary>
        /// Resets the reward view to hidden and the craft area to visible, so a reopened screen
        /// always starts on the blueprints.
        /// </summary>
        public void Show()
        {
            UI_RewardContainer.SetActive(false);
            UI_ShowRewardButton.SetActive(false);
            UI_CraftContainerToHide.SetActive(true);

            _curCraftFactionLevel = 0;

            // Updates the craft points label from the current skill totals before any list is
            // shown.
            RefreshCraftPoinst();






            // category
            _craftCategory CFC = _craftCategory.Survive;
            // Maps the workbench type to a craft category. The values compared are all different,
            // so at most one assignment takes effect; an unlisted workbench keeps the Survive
            // default.
            if (ActiveWorkbench == _item_subFamily.workbenchSurvive) CFC = _craftCategory.Survive;
            if (ActiveWorkbench == _item_subFamily.workbenchBase) CFC = _craftCategory.WorkBench;
            if (ActiveWorkbench == _item_subFamily.workbenchBlueprints) CFC = _craftCategory.WorkBenchBlueprints;
            if (ActiveWorkbench == _item_subFamily.workbenchWoodworking) CFC = _craftCategory.WorkBenchWoodworking;
            if (ActiveWorkbench == _item_subFamily.workbenchWeapon) CFC = _craftCategory.Ammo;
            if (ActiveWorkbench == _item_subFamily.workbenchFood) CFC = _craftCategory.Food;
            if (ActiveWorkbench == _item_subFamily.workbenchTanningRack) CFC = _craftCategory.TanningRack;
            if (ActiveWorkbench == _item_subFamily.workbenchMeltingFurnace) CFC = _craftCategory.MeltingFurnace;
            if (ActiveWorkbench == _item_subFamily.workbenchStonecutterTable) CFC = _craftCategory.StonecutterTable;
            if (ActiveWorkbench == _item_subFamily.workbenchCarMechanic) CFC = _craftCategory.CarMechanic;
            if (ActiveWorkbench == _item_subFamily.workbenchRewardSpecial) CFC = _craftCategory.RewardSpecial;
            if (ActiveWorkbench == _item_subFamily.workbenchSpecialCraft) CFC = _craftCategory.SpecialCraft;





            // No bench item means portable crafting. It passes _item_subFamily.none, so the Food
            // category cannot pick a food list here, and FillBlueprintsSlots returns false.
            if (_fromWorkbench == null)
            {
                // PORTABLE
                CraftPOINTS_Container.SetActive(true);
                UI_CraftSpecialReputation.gameObject.SetActive(false);


                // The panel and the background toggles are applied only when a list was filled;
                // otherwise the screen stays closed.
                if (FillBlueprintsSlots(CFC, _item_subFamily.none))
                {
                    MyTitle.text = ("Portable crafting").ToUpper();
                    MyUIContainer.SetActive(true);
                    CORE.UI.GlobalUI_BG_Left.SetActive(false);
                    CORE.UI.GlobalUI_BG_Right.SetActive(false);
                }
            }
            else
            {
                // FROM BENCH
                if (FillBlueprintsSlots(CFC, _fromWorkbench.ITEM_DATA._itemSpecialFamily))
                {
                    MyTitle.text = CORE.A_CORE.OPTIONS.LANGUAGE.GetItemTranslate(_fromWorkbench.ITEM_DATA, true, CORE.A_CORE.OPTIONS.LNG).ToUpper();

                    // On NpcRewardCraft benches the craft points are replaced by the faction
                    // reputation bar, and the reward button is offered.
                    if (_fromWorkbench.ITEM_DATA._itemFamily == _item_Family.NpcRewardCraft)
                    {
                        // SHOW ONLY SPECAL REPUTATION
                        UpdateSpecialRepFillBar(UI_CraftSpecialReputation, _fromWorkbench.CRD_Faction.FACTION);
                        
                        CraftPOINTS_Container.SetActive(false);
                        UI_CraftSpecialReputation.gameObject.SetActive(true);


                        UI_ShowRewardButton.SetActive(true);
                    }
                    else
                    {
                        CraftPOINTS_Container.SetActive(true);
                        UI_CraftSpecialReputation.gameObject.SetActive(false);


                        UI_ShowRewardButton.SetActive(false);

                    }
                    



                    MyUIContainer.SetActive(true);
                    CORE.UI.GlobalUI_BG_Left.SetActive(false);
                    CORE.UI.GlobalUI_BG_Right.SetActive(false);
                }
            }





        }










        //--------------------------------
        // CRAFT CLICK
        //--------------------------------
        public void CraftClick(A_UI_ItemSlot _from, _input_key _key)
        {
            // Drops every click while a previous click's coroutine is still running; the flag is
            // cleared by WaitCraftClick.
            if (CORE.UI._craftClickInProgress) return;







            // Primary input toggles the notes panel for this blueprint. If notes are already open
            // for the same item they are finished, otherwise new notes are created from a
            // temporary A_Item. Both paths still go through WaitCraftClick so the click lock is
            // released.
            if (_key == _input_key.primary)
            {
                if (CORE.UI.UI_NOTES._fromSOITEM && _from.ITEM.AID_ITEM_DATA == CORE.UI.UI_NOTES._fromSOITEM)
                {
                    CORE.UI.UI_NOTES.FinishNotes();


                    CORE.UI._craftClickInProgress = true;
                    StartCoroutine(WaitCraftClick(_from));
                }
                else
                {
                    A_Item TMPItem = new A_Item();
                    TMPItem.ITEM_DATA = _from.ITEM.AID_ITEM_DATA;


                    CORE.UI._craftClickInProgress = true;
                    CORE.UI.UI_NOTES.CreateNotes(TMPItem, _from.ITEM.AID_ITEM_DATA);


                    StartCoroutine(WaitCraftClick(_from));
                }
            }
            else
            {
                // LEARN BLUEPRINT
                if (_from.ITEM.AID_ITEM_DATA.requireLearn == true)
                {
                    if (CORE.QUESTS.Q_STATES.Contains(_questSystemStates.BlockLearnBlueprints))
                    {
                        _myInventory.CORE.UI.Warning_ActionNotAllowed();
                        return;
                    }
                    else if (CORE.QUESTS.Q_STATES.Contains(_questSystemStates.LearnBlueprint) &&
                        CORE.QUESTS.Q_STATES.Contains(_questSystemStates.AllowOnlyItem) && CORE.QUESTS.Q_STATES_AllowedItem != null &&
                        CORE.QUESTS.Q_STATES_AllowedItem != _from.ITEM.AID_ITEM_DATA)
                    {
                        _myInventory.CORE.UI.Warning_ActionNotAllowed();
                        return;
                    }



                    // Learned blueprints are tracked by asset name in learnedBP. An unlearned one
                    // can only be learned here, with the secondary key, and is never crafted on
                    // this click.
                    if (!CORE.PlayerStats.SKILLS.learnedBP.Contains(_from.ITEM.AID_ITEM_DATA.name))
                    {
                        if (_key != _input_key.secondary) return;


                        // Only the skill levels of the first action's required items are checked
                        // before learning. When they fail, the method returns without setting the
                        // lock, so no coroutine is started.
                        if (RequiredCraftLevels(_from.ITEM.AID_ITEM_DATA.Inventory_Action[0]._requiredItems))
                        {
                            CORE.UI._craftClickInProgress = true;
                            StartCoroutine(LearnBlueprint(_from));
                        }
                        return;
                    }
                }









                // CRAFT


                if (_key != _input_key.secondary) return;


                // The lock is set before PLAYER_INTERACT.Craft runs, and both branches start a
                // coroutine that ends in WaitCraftClick, which releases it.
                CORE.UI._craftClickInProgress = true;
                if (CORE.PLAYER_INTERACT.Craft(_from._craftUnits, true, null, null, this, _from.ITEM.AID_ITEM_DATA.Inventory_Action[0]))
                {
                    // CRAFT OK
                    StartCoroutine(CraftProgress(_from));
                }
                else
                {
                    // CRAFT FAIL
                    if (CORE.UI._debugUI) Debug.Log("CRAFT FAIL");
                    // On failure the slot is reselected and its click sound is played, so focus
                    // stays on the blueprint that was tried.
                    StartCoroutine(WaitCraftClick(_from));
                    _from._button.Select();
                    _from.Select();
                    _from._clickSound.Play();
                }


            }
        }








        /// <summary>
        /// Plays the craft sound, waits 0.2 s, then builds the output items and either grants
        /// reputation (NPC reward bench) or stores the items. It always ends by starting
        /// WaitCraftClick.
        /// </summary>
        IEnumerator CraftProgress(A_UI_ItemSlot _from)
        {
            UI_CraftProgress.fillAmount = 0;
            UI_CraftProgressGO.SetActive(true);
            PlayCraftAudio(_from.ITEM.AID_ITEM_DATA._soundFamily);
            yield return RenroRix_tool_vars.WAIT_0_2_SEC;
            if (CORE.UI._debugUI) Debug.Log("CRAFT OK");




            // The blueprint's _globalResources is the output. If that object links to a further
            // _globalResources, the linked item is produced with the liquid of the first, for
            // example a filled container.
            SO_Item_Data CraftItem = _from.ITEM.AID_ITEM_DATA._globalResources;
            _liquidType tmpLT = _liquidType.None;
            if (_from.ITEM.AID_ITEM_DATA._globalResources._globalResources != null)
            {
                CraftItem = _from.ITEM.AID_ITEM_DATA._globalResources._globalResources;
                tmpLT = _from.ITEM.AID_ITEM_DATA._globalResources._liquid;
            }

            A_ItemData CraftItemDATA = CraftItem.CreateNewItemDataFromSO(CORE, tmpLT);
            // Total output units equal the units per craft times the crafted units, for example 3
            // per craft × 2 crafts = 6.
            CraftItemDATA.ForCraft_Units = _from.ITEM.AID_ITEM_DATA._wo_units * _from._craftUnits;


            // Closes the notes panel if it is showing this blueprint, since the craft is now done.
            if (CORE.UI.UI_NOTES._fromSOITEM && _from.ITEM.AID_ITEM_DATA == CORE.UI.UI_NOTES._fromSOITEM)
            {
                CORE.UI.UI_NOTES.FinishNotes();
            }



            // ADD TO FINAL_ITEM_LIST FOR CREATE
            FINAL_ITEM_LIST.Clear();
            // The crafted item comes first, followed by the blueprint's _returnFromCraft items.
            // The list is a shared field and is cleared at the start of every craft.
            FINAL_ITEM_LIST.Add(CraftItemDATA);
            foreach (SO_Item_Data iVAR in _from.ITEM.AID_ITEM_DATA._returnFromCraft)
            {
                FINAL_ITEM_LIST.Add(iVAR.CreateNewItemDataFromSO(CORE, _liquidType.None));
            }

            // REWARS CRAFT NPC
            bool AddRepBecauseCrafty = false;
            // NpcRewardCraft benches add no items. Instead the player gets SCR_ItemReputationValue
            // × units of reputation with SCR_ItemForReputation's faction, and the bar is redrawn
            // only when SetReputationValue returns true.
            if (_fromWorkbench != null && _fromWorkbench.ITEM_DATA._itemFamily == _item_Family.NpcRewardCraft) AddRepBecauseCrafty = true;
            if (AddRepBecauseCrafty)
            {
                if (CORE.PlayerStats.SetReputationValue(_from.ITEM.AID_ITEM_DATA.SCR_ItemForReputation.FACTION,
                    _from.ITEM.AID_ITEM_DATA.SCR_ItemReputationValue * _from._craftUnits, false))
                {
                    UpdateSpecialRepFillBar(UI_CraftSpecialReputation, _fromWorkbench.CRD_Faction.FACTION);
                }

                // A second reputation award goes to SCR_Reputation's faction, converted from the
                // same points by GetRewardReputationFromPoints and multiplied by the crafted
                // units.
                CORE.PlayerStats.SetReputationValue(_from.ITEM.AID_ITEM_DATA.SCR_Reputation.FACTION,
                    _from.ITEM.AID_ITEM_DATA.SCR_Reputation.GetRewardReputationFromPoints(_from.ITEM.AID_ITEM_DATA.SCR_ItemReputationValue) * _from._craftUnits, false);


                // Reward slots are refreshed because their availability may depend on the
                // reputation just gained.
                ReUpdateSlots(_rewardsInventory._myUI._slots);
            }
            else
            {
                // ADD CRAFT ITEM TO INVENTORY
                foreach (A_ItemData iVAR in FINAL_ITEM_LIST)
                {
                    // Special avalability ----
                    if (
                    iVAR.AID_ITEM_DATA._itemFamily == _item_Family.weapon ||
                    iVAR.AID_ITEM_DATA._itemFamily == _item_Family.ammo ||
                    iVAR.AID_ITEM_DATA._itemFamily == _item_Family.armor)
                    {
                        // Weapon + ammo + armor ----
                        // PrimaryWeaponList
                        if (iVAR.AID_ITEM_DATA._itemFamily == _item_Family.weapon)
                        {
                            // Weapons are placed one unit at a time, each with its own space
                            // check, so some units of one craft can reach the weapon list while
                            // the rest go to the mailbox.
                            for (int i = 0; i < iVAR.ForCraft_Units; i++)
                            {
                                if (!CORE.UI.WeaponList.itsFreeSpace(iVAR, 1))
                                {
                                    // POST THE CRAFT ITEM TO MAILBOX
                                    CORE.UI.Warning_CraftItemSendToMailbox(_inventoryType.WeaponsList);
                                    if (CORE.UI._debugUI) Debug.Log("ADD TO POSTBOX " + iVAR.AID_sysName);
                                    CORE.UI.MailBox.AddToInventory(true, iVAR, 0, 1);
                                }
                                else
                                {
                                    // Weapons with room are added through CORE.AMMO rather than
                                    // WeaponList.AddToInventory.
                                    CORE.AMMO.AddWeapon(iVAR.AID_ITEM_DATA, false);
                                }
                            }
                        }


                        if (iVAR.AID_ITEM_DATA._itemFamily == _item_Family.ammo)
                        {
                            // Ammo is checked and moved as a single stack of ForCraft_Units, so
                            // the whole amount goes either to the weapon list or to the mailbox.
                            if (!CORE.UI.WeaponList.itsFreeSpace(iVAR, iVAR.ForCraft_Units))
                            {
                                // POST THE CRAFT ITEM TO MAILBOX
                                CORE.UI.Warning_CraftItemSendToMailbox(_inventoryType.WeaponsList);
                                if (CORE.UI._debugUI) Debug.Log("ADD TO POSTBOX " + iVAR.AID_sysName);
                                CORE.UI.MailBox.AddToInventory(true, iVAR, 0, iVAR.ForCraft_Units);
                            }
                            else
                            {
                                CORE.UI.WeaponList.AddToInventory(true, iVAR, 0, iVAR.ForCraft_Units);
                            }
                        }

                        if (iVAR.AID_ITEM_DATA._itemFamily == _item_Family.armor)
                        {
                            // 1 slot per 1 armorInventory

                            for (int i = 0; i < iVAR.ForCraft_Units; i++)
                            {
                                // Armor, like weapons, takes one slot per unit and is checked per
                                // unit.
                                if (!CORE.UI.ArmorList.itsFreeSpace(iVAR, 1))
                                {
                                    // POST THE CRAFT ITEM TO MAILBOX
                                    CORE.UI.Warning_CraftItemSendToMailbox(_inventoryType.ArmorsList);
                                    if (CORE.UI._debugUI) Debug.Log("ADD TO POSTBOX " + iVAR.AID_sysName);
                                    CORE.UI.MailBox.AddToInventory(true, iVAR, 0, 1);
                                }
                                else
                                {
                                    CORE.UI.ArmorList.AddToInventory(true, iVAR, 0, 1);
                                }
                            }
                            
                        }
                    }
                    else
                    {
                        if (iVAR.AID_ITEM_DATA._itemFamily == _item_Family.globalResource)
                        {
                            // Global resources are added with no space check and never go to the
                            // mailbox.
                            CORE.UI.GlobalResources.AddToInventory(true, iVAR, 0, iVAR.ForCraft_Units);
                        }
                        else
                        {
                            // BACKPACK ---
                            // Each item need to create individual slot
                            if (!iVAR.AID_ITEM_DATA.CanStatck)
                            {
                                for (int i = 0; i < iVAR.ForCraft_Units; i++)
                                {
                                    if (!CORE.UI.PlayerBackpack.itsFreeSpace(iVAR, 1))
                                    {
                                        // POST THE CRAFT ITEM TO MAILBOX
                                        CORE.UI.Warning_CraftItemSendToMailbox(_inventoryType.BackPack);
                                        if (CORE.UI._debugUI) Debug.Log("ADD TO POSTBOX " + iVAR.AID_sysName);
                                        CORE.UI.MailBox.AddToInventory(true, iVAR, 0, 1);
                                    }
                                    else
                                    {
                                        CORE.UI.PlayerBackpack.AddToInventory(true, iVAR, 0, 1);
                                    }
                                }
                            }
                            else
                            {
                                if (!CORE.UI.PlayerBackpack.itsFreeSpace(iVAR, iVAR.ForCraft_Units))
                                {
                                    // POST THE CRAFT ITEM TO MAILBOX
                                    CORE.UI.Warning_CraftItemSendToMailbox(_inventoryType.BackPack);
                                    if (CORE.UI._debugUI) Debug.Log("ADD TO POSTBOX " + iVAR.AID_sysName);
                                    CORE.UI.MailBox.AddToInventory(true, iVAR, 0, iVAR.ForCraft_Units);
                                }
                                else
                                {
                                    CORE.UI.PlayerBackpack.AddToInventory(true, iVAR, 0, iVAR.ForCraft_Units);
                                }
                            }
                        }
                    }


                    // gameSTAT COLLECTIBLE
                    CORE.GAME_COLLECTIBLES_LIST.CompileCraftItemCollectibles(iVAR.AID_ITEM_DATA, iVAR.ForCraft_Units);
                }
            }




            // END CRAFT PROCESS ---
            StartCoroutine(WaitCraftClick(_from));
        }









        /// <summary>
        /// Common end of every click action. It reselects and refreshes the slot, hides item info,
        /// waits 0.2 s, then releases the click lock, hides the progress bar and stops the craft
        /// sound. The wait keeps input locked long enough to stop repeated presses.
        /// </summary>
        IEnumerator WaitCraftClick(A_UI_ItemSlot _from)
        {
            _from._button.Select();
            _from.UpdateData();
            _from.Select();
            CORE.UI.HideAllItemInfoPanel();

            yield return RenroRix_tool_vars.WAIT_0_2_SEC;
            CORE.UI._craftClickInProgress = false;


            UI_CraftProgressGO.SetActive(false);
            UI_CraftProgress.fillAmount = 0;
            CORE.A_CORE.MASTER_AUDIO.StopSpecialCraft();
        }











        //--------------------------------
        // CORE
        //--------------------------------
        bool FillBlueprintsSlots(_craftCategory _category, _item_subFamily _categorySpecial)
        {
            // Chooses the blueprint list for a category and fills the slots. It returns false when
            // nothing matched, including a Food bench whose sub-family is not small, normal or
            // big, and Show then keeps the panel closed.
            if (_category == _craftCategory.Survive)
                return FillBlueprintsSlotsDoIt(DATA_Blueprints_Survive);

            if (_category == _craftCategory.WorkBench)
                return FillBlueprintsSlotsDoIt(DATA_Blueprints_WorkBench);
            if (_category == _craftCategory.WorkBenchBlueprints)
                return FillBlueprintsSlotsDoIt(DATA_Blueprints_WorkBenchBlueprints);
            if (_category == _craftCategory.WorkBenchWoodworking)
                return FillBlueprintsSlotsDoIt(DATA_Blueprints_WorkBenchWoodworking);

            if (_category == _craftCategory.StonecutterTable)
                return FillBlueprintsSlotsDoIt(DATA_Blueprints_StonecutterTable);


            if (_category == _craftCategory.Food)
            {
                if (_categorySpecial == _item_subFamily.small)
                    return FillBlueprintsSlotsDoIt(DATA_Blueprints_Food_Small);
                else if (_categorySpecial == _item_subFamily.normal)
                    return FillBlueprintsSlotsDoIt(DATA_Blueprints_Food_Normal);
                else if (_categorySpecial == _item_subFamily.big)
                    return FillBlueprintsSlotsDoIt(DATA_Blueprints_Food_Big);
            }


            if (_category == _craftCategory.TanningRack)
                return FillBlueprintsSlotsDoIt(DATA_Blueprints_TanningRack);


            if (_category == _craftCategory.MeltingFurnace)
                return FillBlueprintsSlotsDoIt(DATA_Blueprints_MeltingFurnace);


            if (_category == _craftCategory.CarMechanic)
                return FillBlueprintsSlotsDoIt(DATA_Blueprints_CarMechanic);


            // RewardSpecial and SpecialCraft show the same list; only RewardSpecial also fills the
            // reward inventory.
            if (_category == _craftCategory.RewardSpecial)
                return FillBlueprintsSlotsDoIt(DATA_Blueprints_RewardSpecial, true);
            if (_category == _craftCategory.SpecialCraft)
                return FillBlueprintsSlotsDoIt(DATA_Blueprints_RewardSpecial, false);





            return false;
        }
        /// <summary>
        /// Points _myInventory at the list and sizes its slots to the list count. NpcRewardCraft
        /// benches double the slot count, for example 5 blueprints → 10 slots.
        /// </summary>
        bool FillBlueprintsSlotsDoIt(List<A_ItemData> _list, bool _fillRewardsSlots = false)
        {
            _myInventory.DATA = _list;
            _myInventory._maxAvailableSlots = _list.Count;
            if (_fromWorkbench != null &&
                _fromWorkbench.ITEM_DATA._itemFamily == _item_Family.NpcRewardCraft) _myInventory._maxAvailableSlots = _myInventory._maxAvailableSlots * 2;

            // Slots are filled from index 0. A second refresh after 0.2 s (ReUpdateSlotWait) lets
            // each slot update its data once the slots exist.
            _myInventory._myUI.FillInventorySlots(0, false);
            _myInventory._active = true;
            StartCoroutine(ReUpdateSlotWait(_myInventory._myUI._slots));




            // When rewards are requested, the result of the reward fill becomes the return value.
            if (_fillRewardsSlots) return FillCraftRewardsSlotsDoIt(DATA_Craft_Rewars);


            return true;
        }

        /// <summary>
        /// Fills the reward inventory but leaves it inactive; it is only displayed, in the reward
        /// view.
        /// </summary>
        bool FillCraftRewardsSlotsDoIt(List<A_ItemData> _list)
        {
            _rewardsInventory.DATA = _list;
            _rewardsInventory._maxAvailableSlots = _list.Count;

            _rewardsInventory._myUI.FillInventorySlots(0, false);
            _rewardsInventory._active = false;


            return true;
        }










        /// <summary>
        /// Refreshes the given slots after 0.2 s, used after filling the blueprint slots.
        /// </summary>
        IEnumerator ReUpdateSlotWait(List<A_UI_ItemSlot> WHERE)
        {
            yield return RenroRix_tool_vars.WAIT_0_2_SEC;
            ReUpdateSlots(WHERE);
        }

        /// <summary>
        /// Same as ReUpdateSlotWait but waits 1 s, used when the reward view is opened.
        /// </summary>
        IEnumerator ReUpdateSlotWaitReward(List<A_UI_ItemSlot> WHERE)
        {
            yield return RenroRix_tool_vars.WAIT_1_SEC;
            ReUpdateSlots(WHERE);
        }



        /// <summary>
        /// Waits 0.1 s and then rebuilds the whole screen through Show.
        /// </summary>
        IEnumerator ReShowCraft()
        {
            yield return RenroRix_tool_vars.WAIT_0_1_SEC;
            Show();
        }







        //-----------------------
        //-----------------------
        public bool CreateBlueprintsDATAListSpecial(List<SO_Item_Data> _from, bool _fillRewards)
        {
            // Replaces the shared special blueprint list with new data from the given assets,
            // created for _myInventory.
            DATA_Blueprints_RewardSpecial.Clear();
            foreach (SO_Item_Data iVAR in _from)
            {
                DATA_Blueprints_RewardSpecial.Add(iVAR.CreateNewItemDataFromSO(CORE, _liquidType.None, null, _myInventory));
            }


            // Rebuilding rewards reads _fromWorkbench.CRD_Faction, so a bench must be set when
            // _fillRewards is true. The counter is raised before its items are added, so the first
            // reward group gets level 1, the second level 2, and so on.
            if (_fillRewards)
            {

                DATA_Craft_Rewars.Clear();




                int idxCRL = 0;
                foreach (_randomStorageData crVAR in _fromWorkbench.CRD_Faction.ReputationsRewards._data)
                {
                    idxCRL++;
                    foreach (_wo_interact_required_item jVAR in crVAR._resources._posibleItems)
                    {
                        // Each possible item keeps its own liquid and unit count and is created
                        // for the reward inventory.
                        A_ItemData tmpData = jVAR._item.CreateNewItemDataFromSO(CORE, jVAR._item._liquid, null, _rewardsInventory, jVAR._units);
                        tmpData.CraftRewardLevel = idxCRL;

                        DATA_Craft_Rewars.Add(tmpData);
                    }
                }
            }






            return true;
        }








        /// <summary>
        /// Appends data built from each CORE.GAME_CRAFT_LIST set to the matching list. Nothing is
        /// cleared first, so it relies on running only once, from Start.
        /// </summary>
        void CreateBlueprintsDATAList()
        {
            foreach (SO_Item_Data iVAR in CORE.GAME_CRAFT_LIST.Blueprints_Survive)
            {
                DATA_Blueprints_Survive.Add(iVAR.CreateNewItemDataFromSO(CORE, _liquidType.None, null, _myInventory));
            }

            foreach (SO_Item_Data iVAR in CORE.GAME_CRAFT_LIST.Blueprints_WorkBench)
            {
                DATA_Blueprints_WorkBench.Add(iVAR.CreateNewItemDataFromSO(CORE, _liquidType.None, null, _myInventory));
            }
            foreach (SO_Item_Data iVAR in CORE.GAME_CRAFT_LIST.Blueprints_WorkBenchBlueprints)
            {
                DATA_Blueprints_WorkBenchBlueprints.Add(iVAR.CreateNewItemDataFromSO(CORE, _liquidType.None, null, _myInventory));
            }
            foreach (SO_Item_Data iVAR in CORE.GAME_CRAFT_LIST.Blueprints_WorkBenchWoodworking)
            {
                DATA_Blueprints_WorkBenchWoodworking.Add(iVAR.CreateNewItemDataFromSO(CORE, _liquidType.None, null, _myInventory));
            }


            foreach (SO_Item_Data iVAR in CORE.GAME_CRAFT_LIST.Blueprints_StonecutterTable)
            {
                DATA_Blueprints_StonecutterTable.Add(iVAR.CreateNewItemDataFromSO(CORE, _liquidType.None, null, _myInventory));
            }


            // Food lists are built cumulatively: with 2 small, 3 normal and 1 big recipe, Small
            // holds 2, Normal 2+3 = 5 and Big 2+3+1 = 6 entries.
            foreach (SO_Item_Data iVAR in CORE.GAME_CRAFT_LIST.Blueprints_Food_Small)
            {
                DATA_Blueprints_Food_Small.Add(iVAR.CreateNewItemDataFromSO(CORE, _liquidType.None, null, _myInventory));
            }
            foreach (SO_Item_Data iVAR in CORE.GAME_CRAFT_LIST.Blueprints_Food_Small)
            {
                DATA_Blueprints_Food_Normal.Add(iVAR.CreateNewItemDataFromSO(CORE, _liquidType.None, null, _myInventory));
            }
            foreach (SO_Item_Data iVAR in CORE.GAME_CRAFT_LIST.Blueprints_Food_Normal)
            {
                DATA_Blueprints_Food_Normal.Add(iVAR.CreateNewItemDataFromSO(CORE, _liquidType.None, null, _myInventory));
            }
            foreach (SO_Item_Data iVAR in CORE.GAME_CRAFT_LIST.Blueprints_Food_Small)
            {
                DATA_Blueprints_Food_Big.Add(iVAR.CreateNewItemDataFromSO(CORE, _liquidType.None, null, _myInventory));
            }
            foreach (SO_Item_Data iVAR in CORE.GAME_CRAFT_LIST.Blueprints_Food_Normal)
            {
                DATA_Blueprints_Food_Big.Add(iVAR.CreateNewItemDataFromSO(CORE, _liquidType.None, null, _myInventory));
            }
            foreach (SO_Item_Data iVAR in CORE.GAME_CRAFT_LIST.Blueprints_Food_Big)
            {
                DATA_Blueprints_Food_Big.Add(iVAR.CreateNewItemDataFromSO(CORE, _liquidType.None, null, _myInventory));
            }


            foreach (SO_Item_Data iVAR in CORE.GAME_CRAFT_LIST.Blueprints_TanningRack)
            {
                DATA_Blueprints_TanningRack.Add(iVAR.CreateNewItemDataFromSO(CORE, _liquidType.None, null, _myInventory));
            }


            foreach (SO_Item_Data iVAR in CORE.GAME_CRAFT_LIST.Blueprints_MeltingFurnace)
            {
                DATA_Blueprints_MeltingFurnace.Add(iVAR.CreateNewItemDataFromSO(CORE, _liquidType.None, null, _myInventory));
            }


            foreach (SO_Item_Data iVAR in CORE.GAME_CRAFT_LIST.Blueprints_CarMechanic)
            {
                DATA_Blueprints_CarMechanic.Add(iVAR.CreateNewItemDataFromSO(CORE, _liquidType.None, null, _myInventory));
            }
        }





























        // Check Is all item avalaible 
        public bool CompileResourceUIAndCheckAvailability(_inventory_object_action ACTION, int _units)
        {
            // Computes, for each required item of the action, how much is needed for _units crafts
            // and how much the player has. It fills one requirement row per item and returns false
            // if any requirement falls short.
            bool CanCraft = true;


            int[] _reqUnits = new int[ACTION._requiredItems.Count];
            int[] _reqUnitsPlayer = new int[ACTION._requiredItems.Count];
            _liquidType[] _reqLT = new _liquidType[ACTION._requiredItems.Count];

            SO_Item_Data[] _reqItems = new SO_Item_Data[ACTION._requiredItems.Count];

            int idxUI = 0;
            foreach (_wo_interact_required_item iVAR in ACTION._requiredItems)
            {
                _reqItems[idxUI] = iVAR._item;
                // Skill and AroundPlayer requirements are thresholds, not consumed amounts, so
                // they are not scaled by _units; other items are, for example 4 wood × 3 units =
                // 12.
                if (iVAR._item._itemFamily == _item_Family.skill || iVAR._item._itemFamily == _item_Family.AroundPlayer)
                {
                    _reqUnits[idxUI] = iVAR._units;
                }
                else
                {
                    _reqUnits[idxUI] = iVAR._units * _units;
                }
                _reqLT[idxUI] = iVAR._Liquid;

                if (CORE.UI._debugUI) Debug.Log(iVAR._item._systemName + " units:" + (iVAR._units * _units));





                // Item counts are read from the backpack, or from the global resources for
                // globalResource items.
                List<A_ItemData> usingDATA = CORE.UI.PlayerBackpack.DATA;
                if (iVAR._item._itemFamily == _item_Family.globalResource) usingDATA = CORE.UI.GlobalResources.DATA;



                bool useCASE = true;
                // Credits, reputation level, skill value and AroundPlayer (1 when true, 0
                // otherwise) come from player stats. Their useCASE is cleared so inventory entries
                // are not also counted.
                if (iVAR._item._itemFamily == _item_Family.credits)
                {
                    useCASE = false;
                    _reqUnitsPlayer[idxUI] += CORE.PlayerStats.GetCredits();
                }
                if (iVAR._item._itemFamily == _item_Family.Reputation)
                {
                    useCASE = false;
                    _reqUnitsPlayer[idxUI] += CORE.PlayerStats.GetReputationLv(iVAR._item.FACTION.FACTION);
                }
                if (iVAR._item._itemFamily == _item_Family.skill)
                {
                    useCASE = false;
                    _reqUnitsPlayer[idxUI] += CORE.PlayerStats.GetSkillValue(iVAR._item._itemSubFamily);
                }
                if (iVAR._item._itemFamily == _item_Family.AroundPlayer)
                {
                    useCASE = false;
                    _reqUnitsPlayer[idxUI] += CORE.PlayerStats.GetAroundPlayerValue(iVAR._item._itemSubFamily) ? 1 : 0;
                }



                if (useCASE)
                {
                    // All matching inventory entries are summed, so an item split across several
                    // stacks counts in full, for example stacks of 5 and 7 give 12.
                    foreach (A_ItemData jVAR in usingDATA)
                    {
                        if (A_Item.CompareItemForCraft(jVAR, iVAR))
                        {
                            if (CORE.UI._debugUI) Debug.Log("- Find (" +
                                A_Item.NameCompile(CORE, jVAR, null, jVAR.AID_ITEM_DATA) + ") units: " + jVAR.AID_Units);

                            _reqUnitsPlayer[idxUI] += jVAR.AID_Units;
                        }
                    }

                }





                idxUI++;
            }








            // Rows are indexed the same way as the requirements, so the panel must have at least
            // as many _craftResources rows as the action has required items.
            _myInventory._myUI._myPanel.HideAllCraftResources();
            for (int i = 0; i < ACTION._requiredItems.Count; i++)
            {
                string info = "";
                // Field reused as scratch text for each row's display name.
                _reqItemsDataName = A_Item.NameCompile(CORE, null, null, _reqItems[i], true, false, _reqLT[i]);
                // Skill rows show the needed level in the name and add a red note only when the
                // player's level is too low.
                if (_reqItems[i]._itemFamily == _item_Family.skill)
                {
                    if (_reqUnitsPlayer[i] < _reqUnits[i])
                    {
                        info = "<color=#" + RenroRix_tool_vars.StringColorRED + ">YOUR LEVEL</color> " + _reqUnitsPlayer[i] + " <color=#" + RenroRix_tool_vars.StringColorRED + ">IS SMALL</color>";
                        CanCraft = false;
                    }

                    _myInventory._myUI._myPanel._craftResources[i]._ico.sprite = CORE.UI._cleanIco;
                    _myInventory._myUI._myPanel._craftResources[i]._name.text = _reqItemsDataName.ToUpper() + " Lv " + _reqUnits[i];
                    _myInventory._myUI._myPanel._craftResources[i]._units.text = info;
                }
                else if (_reqItems[i]._itemFamily == _item_Family.Reputation)
                {
                    // Reputation rows show faction state names for the player's level and the
                    // required level, turning red when the player's level is lower.
                    info = "<color=#" + RenroRix_tool_vars.StringColorGREEN + ">" + _reqItems[i].FACTION.GetFactionStateViaLv(_reqUnitsPlayer[i]) + "</color> / " + _reqItems[i].FACTION.GetFactionStateViaLv(_reqUnits[i]);
                    if (_reqUnitsPlayer[i] < _reqUnits[i])
                    {
                        info = "<color=#" + RenroRix_tool_vars.StringColorRED + ">" + _reqItems[i].FACTION.GetFactionStateViaLv(_reqUnitsPlayer[i]) + "</color> / " + _reqItems[i].FACTION.GetFactionStateViaLv(_reqUnits[i]);
                        CanCraft = false;
                    }

                    _myInventory._myUI._myPanel._craftResources[i]._ico.sprite = CORE.UI._cleanIco;
                    _myInventory._myUI._myPanel._craftResources[i]._name.text = _reqItemsDataName.ToUpper();
                    _myInventory._myUI._myPanel._craftResources[i]._units.text = info;
                }
                else if (_reqItems[i]._itemFamily == _item_Family.AroundPlayer)
                {
                    
                    if (_reqUnitsPlayer[i] < _reqUnits[i])
                    {
                        // AroundPlayer rows pass when the player value 1 meets the need, and fail
                        // at 0.
                        info = "<color=#" + RenroRix_tool_vars.StringColorRED + ">Not in range!</color>";
                        CanCraft = false;
                    }
                    else
                    {
                        info = "<color=#" + RenroRix_tool_vars.StringColorGREEN + ">Is in range</color> ";
                    }

                    _myInventory._myUI._myPanel._craftResources[i]._ico.sprite = _reqItems[i].GetIco(_reqLT[i]);
                    _myInventory._myUI._myPanel._craftResources[i]._name.text = _reqItemsDataName.ToUpper();
                    _myInventory._myUI._myPanel._craftResources[i]._units.text = info;
                }
                else
                {
                    // Item rows show have / need, for example 12 / 15 in red, which also marks the
                    // craft as not possible.
                    info = "<color=#" + RenroRix_tool_vars.StringColorGREEN + ">" + _reqUnitsPlayer[i] + "</color> / " + _reqUnits[i];
                    if (_reqUnitsPlayer[i] < _reqUnits[i])
                    {
                        info = "<color=#" + RenroRix_tool_vars.StringColorRED + ">" + _reqUnitsPlayer[i] + "</color> / " + _reqUnits[i];
                        CanCraft = false;
                    }

                    _myInventory._myUI._myPanel._craftResources[i]._ico.sprite = _reqItems[i].GetIco(_reqLT[i]);
                    _myInventory._myUI._myPanel._craftResources[i]._name.text = _reqItemsDataName.ToUpper();
                    // Fluid containers that require a specific liquid get "100%" added to the
                    // name.
                    if (_reqItems[i]._itemFamily == _item_Family.fluidContainer)
                    {
                        if (_reqLT[i] != _liquidType.None)
                            _myInventory._myUI._myPanel._craftResources[i]._name.text = _myInventory._myUI._myPanel._craftResources[i]._name.text + " 100%";
                    }
                    _myInventory._myUI._myPanel._craftResources[i]._units.text = info;
                }

                _myInventory._myUI._myPanel._craftResources[i]._panel.SetActive(true);
            }


            return CanCraft;
        }







        /// <summary>
        /// Picks a clip by sound family (fruit uses the cooking clip) and falls back to the default
        /// clip for any other family.
        /// </summary>
        public void PlayCraftAudio(_sound_family _family)
        {
            AudioClip AudioToPlay = CORE.A_CORE.MASTER_AUDIO.CRAFT._default;
            if (_family == _sound_family.fruit) AudioToPlay = CORE.A_CORE.MASTER_AUDIO.CRAFT._cooc;
            if (_family == _sound_family.metal) AudioToPlay = CORE.A_CORE.MASTER_AUDIO.CRAFT._metal;
            if (_family == _sound_family.stone) AudioToPlay = CORE.A_CORE.MASTER_AUDIO.CRAFT._stone;
            if (_family == _sound_family.wood) AudioToPlay = CORE.A_CORE.MASTER_AUDIO.CRAFT._wood;
            if (_family == _sound_family.cloth) AudioToPlay = CORE.A_CORE.MASTER_AUDIO.CRAFT._cloth;
            if (_family == _sound_family.leather) AudioToPlay = CORE.A_CORE.MASTER_AUDIO.CRAFT._leather;


            CORE.A_CORE.MASTER_AUDIO.PlaySpecialCraft(AudioToPlay);
        }





        //-----------------------
        // Re update AvailSlots
        //-----------------------
        private void ReUpdateSlots(List<A_UI_ItemSlot> WHERE)
        {
            // Only active slots that hold an item are refreshed; empty or inactive slots are
            // skipped.
            foreach (A_UI_ItemSlot iVAR in WHERE)
            {
                if (iVAR._active && iVAR.ITEM != null)
                {
                    
                    iVAR.UpdateData();
                }
            }
        }











        /// <summary>
        /// Shows the spendable craft points in the UI.
        /// </summary>
        public void RefreshCraftPoinst()
        {
            CraftPOINTSInfo.text = GetCurrentCraftPoinst().ToString();
        }
        /// <summary>
        /// Spendable points are earned minus used, for example 10 earned − 4 used = 6.
        /// </summary>
        public int GetCurrentCraftPoinst()
        {
            return CORE.PlayerStats.SKILLS.CraftPoints - CORE.PlayerStats.SKILLS.usedCraftPoints;
        }
        /// <summary>
        /// Adds the value to the used points and refreshes the label. It does not check the balance
        /// and always returns true, so callers check first, as LearnBlueprint does.
        /// </summary>
        public bool ConsumeCraftPoinst(int _value)
        {
            CORE.PlayerStats.SKILLS.usedCraftPoints += _value;
            RefreshCraftPoinst();
            return true;
        }










        //-----------------------
        //-----------------------
        IEnumerator LearnBlueprint(A_UI_ItemSlot _fromSlot)
        {
            // Refuses to learn when the spendable points are below the blueprint's learn cost. It
            // still reaches WaitCraftClick at the end, so the lock set in CraftClick is released.
            if (GetCurrentCraftPoinst() < _fromSlot.ITEM.AID_ITEM_DATA.requireLearnCost)
            {
                CORE.UI.Warning_LearnedBPNotEnoughtCraftPoints();
            }
            else
            {
                PlayCraftAudio(_fromSlot.ITEM.AID_ITEM_DATA._soundFamily);
                // Checks learnedBP again in case the blueprint was learned before this coroutine
                // ran. The name is recorded and the points are spent only after the 0.2 s progress
                // wait.
                if (!CORE.PlayerStats.SKILLS.learnedBP.Contains(_fromSlot.ITEM.AID_ITEM_DATA.name))
                {
                    UI_CraftProgress.fillAmount = 0;
                    UI_CraftProgressGO.SetActive(true);
                    yield return RenroRix_tool_vars.WAIT_0_2_SEC;



                    CORE.PlayerStats.SKILLS.learnedBP.Add(_fromSlot.ITEM.AID_ITEM_DATA.name);
                    CORE.UI.Warning_LearnedBP();
                    ConsumeCraftPoinst(_fromSlot.ITEM.AID_ITEM_DATA.requireLearnCost);
                }
                else
                {
                    CORE.UI.Warning_AlredyKnowBP();
                }
            }
            StartCoroutine(WaitCraftClick(_fromSlot));
        }













        /// <summary>
        /// Returns false at the first skill requirement above the player's skill value; other
        /// families are ignored, and an empty list returns true.
        /// </summary>
        public bool RequiredCraftLevels(List<_wo_interact_required_item> _reqLIST)
        {
            foreach (_wo_interact_required_item iVAR in _reqLIST)
            {
                if (iVAR._item._itemFamily == _item_Family.skill)
                {
                    if (iVAR._units > CORE.PlayerStats.GetSkillValue(iVAR._item._itemSubFamily))
                    {
                        return false;
                    }
                }

            }          
            return true;
        }










        /// <summary>
        /// Stores the faction's current level, then fills the bar with progress inside that level.
        /// With 500 needed for the next level, 200 for the level itself and 380 reputation, the
        /// level starts at 300, giving 80 into it, 80 / 2 = 40% and the text "80 | 200".
        /// </summary>
        private void UpdateSpecialRepFillBar(A_UI_FillBar _WHERE, _faction _curFaction)
        {
            _curCraftFactionLevel = CORE.PlayerStats.GetReputationLv(_curFaction);


            int curLV = _curCraftFactionLevel;
            SO_Faction curSO = CORE.PlayerStats.GetReputationSOobject(_curFaction);
            _reputation curLVName = curSO.GetFactionStateViaLv(curLV);



            _WHERE.UpdateFillBar(
                (CORE.PlayerStats.GetReputationValue(_curFaction) - (CORE.PlayerStats.RequiredReputationExpToNextLV(curSO, curLV) - curSO.GetFactionSpecialLvExp(curLV))) / (curSO.GetFactionSpecialLvExp(curLV) / 100f),
                true,
                "Level " + CORE.PlayerStats.GetReputationLv(curSO.FACTION).ToString(),
                true,
                (CORE.PlayerStats.GetReputationValue(_curFaction) - (CORE.PlayerStats.RequiredReputationExpToNextLV(curSO, curLV) - curSO.GetFactionSpecialLvExp(curLV))).ToString("F0") + " | " + curSO.GetFactionSpecialLvExp(curLV).ToString("F0")
                );
        }



        /// <summary>
        /// Switches from blueprints to the reward view, moves selection to its default button and
        /// refreshes reward slots after 1 s.
        /// </summary>
        public void BTN_Click_ShowRewards()
        {
            UI_CraftContainerToHide.SetActive(false);
            UI_ShowRewardButton.SetActive(false);
            UI_RewardContainer.SetActive(true);
            UI_BackToCraftFromRewardsButton.SetActive(true);

            UI_RewardDefaultSelect.Select();



            StartCoroutine(ReUpdateSlotWaitReward(_rewardsInventory._myUI._slots));
        }
        /// <summary>
        /// Reverses BTN_Click_ShowRewards and returns focus to the blueprint view's default button.
        /// </summary>
        public void BTN_Click_BackToCraftFromRewards()
        {
            UI_CraftContainerToHide.SetActive(true);
            UI_ShowRewardButton.SetActive(true);
            UI_RewardContainer.SetActive(false);
            UI_BackToCraftFromRewardsButton.SetActive(false);

            UI_RewardBackToCraftDefaultSelect.Select();
        }








        //--------------------------------
        // SYSTEM CRAFT ITEMS
        //--------------------------------
        List<A_ItemData> FINAL_ITEM_LIST = new List<A_ItemData>();


        /// <summary>
        /// Scratch display name shared across rows in CompileResourceUIAndCheckAvailability and
        /// overwritten for each requirement.
        /// </summary>
        string _reqItemsDataName = "";






    }
}
