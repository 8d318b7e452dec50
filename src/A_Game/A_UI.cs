/*
 * Runs the in-game menu overlay. Each frame, Update reads the player's show-UI input flag and
 * opens or closes the menu. It also refreshes the mail box badge, trader credits, compass
 * visibility and craft progress bar, and while the menu is open it handles category highlighting
 * and page scrolling. ShowUI builds the screen from _activeType, the kind of inventory that was
 * opened. ShowHideSubTypes then picks the left-hand category from _activeSubType and remembers it
 * in _lastActiveSubType. The Click handlers change the category and clear _uiShowed so ShowUI
 * rebuilds at once. The Warning methods share one text panel and use a token so that only the
 * newest message's timer hides it.
 */
namespace A_Game
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class A_UI : MonoBehaviour
    {
        public A_GameCore CORE;

        public EventSystem _eventSystem;

        /// <summary>
        /// Tooltip objects of the stats screen; they are all turned off each time the stats
        /// category opens, so none is left visible from a previous visit.
        /// </summary>
        public List<GameObject> UI_PlayerStats_ToolTips = new List<GameObject>();

        /// <summary>
        /// Collectible bars shown in the collectibles category; when that category opens, element 0
        /// gets the initial selection, so the list must hold at least one bar by then.
        /// </summary>
        public List<A_UI_CollectiblesBar> UI_PlayerCollectibles_List = new List<A_UI_CollectiblesBar>();

        /// <summary>
        /// Action-key hints on the backpack side; CompileInventorysBottomsButtons_ShowHide only
        /// toggles their objects and never changes their text.
        /// </summary>
        public List<UI_BottomActionKey> UI_PlayerBackpackGamepadButtons = new List<UI_BottomActionKey>();

        public List<UI_BottomActionKey> UI_PlayerBackpackKeyboardButtons = new List<UI_BottomActionKey>();

        /// <summary>
        /// Pages of the survive guide; only one page object is active at a time, chosen by
        /// ScrollInventoryPageSet.
        /// </summary>
        public List<UI_ScrollPages> UI_SurviveGuidePages = new List<UI_ScrollPages>();

        public List<UI_ScrollPages> UI_GlobalResourcesPages = new List<UI_ScrollPages>();

        /// <summary>
        /// Bottom action-key hints for gamepad; CompileInventorysBottomsButtons writes labels into
        /// indices 0 to 3, so at least four entries are needed.
        /// </summary>
        public List<UI_BottomActionKey> UI_BottomGamepadButtons = new List<UI_BottomActionKey>();

        /// <summary>
        /// Bottom action-key hints for keyboard; indices 0 to 4 are used (index 4 is only shown or
        /// hidden), so at least five entries are needed.
        /// </summary>
        public List<UI_BottomActionKey> UI_BottomKeyboardButtons = new List<UI_BottomActionKey>();

        [Header("Base")]
        public A_CanvasAlpha DarkOverlay;

        [Header("Sleep")]
        public GameObject Sleep;

        public Text SleepTime;

        [Header("Die")]
        public GameObject Die;

        public Text DieText;

        [Header("Demo")]
        public GameObject EndDemo;

        [Header("Game Over")]
        public GameObject GameOver;

        [Header("UI")]
        public bool _uiShowed;

        public GameObject UI_MAIN;

        public A_UI_NoteItems UI_NOTES;

        public Sprite _cleanIco;

        public GameObject GlobalUI_BG_Left;

        public GameObject GlobalUI_BG_Right;

        public GameObject UI_InfoPanelLeft;

        public GameObject UI_InfoPanelRight;

        [Header("Inventory")]
        public _inventoryType _activeType;

        /// <summary>
        /// Category chosen on the left-hand buttons; ShowHideSubTypes turns it into the visible
        /// panel, and FixCategoryButtonsCollor highlights the matching button.
        /// </summary>
        public _inventoryType _activeSubType;

        /// <summary>
        /// Remembered category; when a BackPack-type menu is reopened, ShowHideSubTypes restores it
        /// so the player returns to the last viewed category.
        /// </summary>
        public _inventoryType _lastActiveSubType;

        [Header("- Notify Item")]
        public A_ItemNotifyInfo UI_ItemNotify;

        [Header("- Player Stats")]
        public GameObject UI_PlayerStats_Container;

        [Header("- Player Collectibles & Challenges")]
        public GameObject UI_PlayerCollectibles_Container;

        public RectTransform UI_PlayerCollectibles_root;

        public A_UI_CollectiblesBar UI_PlayerCollectiblesBarPrefab;

        public A_UI_ItemInfoPanel UI_PlayerCollectibles_PanelInfo;

        [Header("- Player Perks")]
        public A_Inventory PlayerPerks;

        public GameObject UI_PlayerPerks_Container;

        [Header("- Player Backpack")]
        public A_Inventory PlayerBackpack;

        public GameObject UI_PlayerBackpack_Container;

        public GameObject UI_PlayerBackpack_Gamepad;

        public GameObject UI_PlayerBackpack_Keyboard;

        [Header("- Survive Guide")]
        public GameObject UI_SurviveGuide_Container;

        /// <summary>
        /// Zero-based index of the last shown survive guide page; it is written back only by
        /// ScrollInventoryPageSet, and it is used to reopen the guide on the same page.
        /// </summary>
        public int _SurviveGuideLastPageIndex;

        public Text _SurviveGuidePageText;

        [Header("- Global Resources")]
        public A_Inventory GlobalResources;

        public GameObject UI_GlobalResources_Container;

        /// <summary>
        /// Zero-based index of the last shown global resources page, kept the same way as the
        /// survive guide index.
        /// </summary>
        public int _GlobalResourcesLastPageIndex;

        public Text _GlobalResourcesPageText;

        [Header("- Weapon List")]
        public A_Inventory WeaponList;

        public GameObject UI_WeaponList_Container;

        [Header("- Armor List")]
        public A_Inventory ArmorList;

        public GameObject UI_ArmorList_Container;

        [Header("- Bank")]
        public A_Inventory Bank;

        public GameObject UI_Bank_Container;

        [Header("- Mail Box")]
        public A_Inventory MailBox;

        public GameObject UI_MailBox_Container;

        public Text UI_MailBox_NextItemsInfo;

        public GameObject UI_MailBox_GlobalInfo;

        public Text UI_MailBox_GlobalInfoValue;

        [Header("- Storage Box")]
        public A_Inventory ActiveStorageBox;

        public GameObject UI_ActiveStorageBox_Container;

        public A_InteractOpenCloseStorageBox ActiveStorageBoxInteractGO;

        public Text UI_ActiveStorageBoxTitle;

        [Header("- Trader")]
        public A_Inventory ActiveTrader;

        public A_Inventory ActiveTraderBuyBack;

        public GameObject UI_ActiveTrader_Container;

        public Text UI_ActiveTraderCreditsInfo;

        public Text UI_ActiveTraderTitle;

        [Header("- Craft")]
        public A_Craft Craft;

        /// <summary>
        /// While true, CraftScrapProgress grows the craft progress fill every frame.
        /// </summary>
        public bool _craftClickInProgress;

        [Header("- World Map")]
        public GameObject UI_WorldMap_Container;

        [Header("- Bottom Info")]
        public GameObject UI_Bottom_Gamepad;

        public GameObject UI_Bottom_Keyboard;

        [Header("Compas")]
        public CompassNavigatorPro.CompassPro CompassUI;

        [Header("Warning & Infos")]
        public GameObject WarningGO;

        public Text WarningGO_text;

        [Header("Building system")]
        public CanvasGroup BUILDING_CANVAS;

        [Header(" - Targeted Element UI")]
        public GameObject UI_Building_Destroy;

        public Text UI_Building_TargetedElementName;

        public GameObject UI_Building_DestroyElement;

        public GameObject UI_BuildingUpgradeElement;

        public Text UI_BuildingUpgradeElementVariantText;

        [Header(" - Selected Element UI")]
        public GameObject UI_Building_Selected;

        public Text UI_Building_SelectedName;

        public Text UI_Building_SelectedSpecialName;

        [Header(" - Category UI")]
        public GameObject UI_Building_DevTemplate;

        public GameObject UI_Building_CategorySlotPrefab;

        public GameObject UI_Building_CategoryHandler;

        [Header("Ammo Info")]
        public GameObject UI_AmmoBase;

        public Image UI_AmmoDurability;

        public GameObject UI_Ammo;

        public Text UI_AmmoUnits;

        public Image UI_AmmoIco;

        public Text UI_AmmoUnitsInInventory;

        [Header("Left Buttons")]
        public GameObject UI_ButtonInBackpack;

        public Button ButtonInBackpack_Backpack;

        public Button ButtonInBackpack_Resources;

        public Button ButtonInBackpack_Weapons;

        public Button ButtonInBackpack_Armors;

        public Button ButtonInBackpack_Players;

        public Button ButtonInBackpack_Craft;

        public Button ButtonInBackpack_SurviveGuide;

        public Button ButtonInBackPack_WorldMap;

        public Button ButtonInBackpack_PlayersCollectibles;

        public Button ButtonInBackpack_PlayersPerks;

        [Header(" - ColorBlock")]
        public ColorBlock LeftCatButtonColorActive;

        /// <summary>
        /// Normal colour block of the category buttons, read from the backpack button in Start;
        /// every non-active category button is restored to this same block.
        /// </summary>
        private ColorBlock LeftCatButtonColorNormalCache;

        [Header("Collors")]
        public Color ColorRed;

        public Color ColorRedLight;

        public Color ColorGreen;

        public Color ColorCyan;

        public Color ColorYellow;

        public Color ColorOrange;

        public Color ColorGrayLight;

        public Color ColorGrayDark;

        [Header("On Screen Indicators")]
        public A_CanvasAlpha INDICATOR_HIT;

        public A_CanvasAlpha INDICATOR_LOW_HP;

        public A_CanvasAlpha INDICATOR_COLD;

        [Header("Cut Scenes")]
        public A_CanvasAlpha CutSceneDarkOverlay;

        public A_CanvasAlpha CutSceneGameLogo;

        public A_CanvasAlpha CutSceneZoneLogoNormal;

        public Image CutSceneZoneLogoNormal_sprite;

        public A_CanvasAlpha CutSceneZoneLogoSmall;

        public Image CutSceneZoneLogoSmall_sprite;

        public Text UI_OverlayCutSceneTitle;

        public Text UI_OverlayCutSceneDescription;

        public Sprite CutSceneZoneLogo_notset;

        public GameObject CutSceneScipInfo;

        [Header("Default Selectables")]
        public Selectable UI_PlayerStatsDefaultSelect;

        public Selectable UI_PlayerBackPackDefaultSelect;

        public Selectable UI_SurviveGuideDefaultSelect;

        public Selectable UI_WorldMapDefaultSelect;

        public Selectable UI_GlobalResourcesSelectDefaultSelect;

        public Selectable UI_WeaponListDefaultSelect;

        public Selectable UI_ArmorListDefaultSelect;

        public Selectable UI_CraftDefaultSelect;

        public Selectable UI_TravelMapDefaultSelect;

        public Selectable UI_PlayerCollectiblesDefaultSelect;

        public Selectable UI_PlayerPerksDefaultSelect;

        [Header("On Screen USE BANDAGE")]
        public GameObject UI_USE_BANDAGE_CONTAINER;

        [Header("Liberate Outpost")]
        public A_CanvasAlpha OUTPOST_VICTORY;

        public Text OUTPOST_VICTORY_TEXT;

        public Text OUTPOST_VICTORY_TEXTnext;

        [Header("Dev")]
        public Text GameVersionTimeInfo;

        public bool _debugUI;

        public GameObject DEV_UI;

        public GameObject DarkBGUI;

        public Canvas SPECIAL_OVERLAY;

        public Text SPECIAL_OVERLAY_Info;

        /// <summary>
        /// While true, several branches skip moving the selection to their default Selectable, and
        /// the trader backpack fill gets false as its second argument. The Special click handlers
        /// set it, and WaitDontReselect clears it after a one-second wait.
        /// </summary>
        public bool dontReselect;

        /// <summary>
        /// Pending timer that clears dontReselect; it is stopped and restarted on each Special
        /// click, so the one-second window counts from the last click.
        /// </summary>
        private Coroutine _dontReselectRoutine;

        /// <summary>
        /// Pending delayed selection of the first collectible bar; it is stopped before a new one
        /// starts, so quick re-entries do not stack selections.
        /// </summary>
        private Coroutine _selectWaitRoutine;

        /// <summary>
        /// Incremented by each HideWarning run; a run hides the warning only if its own value is
        /// still current, so an older timer cannot hide a newer message.
        /// </summary>
        private int _warningHideToken;

        /// <summary>
        /// Puts the overlay into its closed state before first use: dark background, main UI,
        /// sleep, death and demo screens, warning and bottom hints are all hidden.
        /// </summary>
        private void Start()
        {
            DarkBGUI.SetActive(false);
            UI_MAIN.SetActive(false);
            HideSleep();
            HideDie();
            HideEndDemo();
            HideInfosWarnings();
            HideAllBottomButtons();
            // The cached colours must be taken before FixCategoryButtonsCollor first runs, because
            // that method overwrites the backpack button's colours too.
            LeftCatButtonColorNormalCache = ButtonInBackpack_Backpack.colors;
            GameVersionTimeInfo.text = CORE.GAME_SETUP.GAME_version;
        }

        /// <summary>
        /// Polls input state each frame instead of reacting to events. The show and hide calls are
        /// guarded by _uiShowed, so they only act on changes. Badge, credits, compass and craft
        /// progress update even while the menu is closed; category colours and page scrolling run
        /// only while it is open.
        /// </summary>
        private void Update()
        {
            if (CORE.PlayerController._input._showUI)
            {
                ShowUI();
            }

            if (!CORE.PlayerController._input._showUI)
            {
                HideUI();
            }

            // The developer panel is visible only when the core reports admin mode and the cursor
            // is shown; in every other case it is turned off each frame.
            if (CORE.GetAdmin())
            {
                if (CORE.PlayerController._input._showCursor)
                {
                    RenroRix_tool_vars.ActiveObject(DEV_UI, true);
                }
                else
                {
                    RenroRix_tool_vars.ActiveObject(DEV_UI, false);
                }
            }
            else
            {
                RenroRix_tool_vars.ActiveObject(DEV_UI, false);
            }

            MailBoxInfo();
            TraderCreditsInfo();
            CompassInput();
            CraftScrapProgress();
            // Everything below this point only applies to an open menu.
            if (!_uiShowed)
            {
                return;
            }

            if (_uiShowed && UI_ButtonInBackpack.activeSelf)
            {
                FixCategoryButtonsCollor();
            }

            // Scroll input is read only while the matching category is on screen, and the stored
            // index for that list is passed in so paging continues from the current page.
            if (_activeType == _inventoryType.BackPack && _activeSubType == _inventoryType.SurviveGuide)
            {
                ScrollInventoryPageUpdate(UI_SurviveGuidePages, _SurviveGuideLastPageIndex);
            }

            if (_activeType == _inventoryType.BackPack && _activeSubType == _inventoryType.GlobalResource)
            {
                ScrollInventoryPageUpdate(UI_GlobalResourcesPages, _GlobalResourcesLastPageIndex);
            }
        }

        /// <summary>
        /// Adds 3 per second to the fill, so an empty bar reaches full in about a third of a second
        /// (for example 0.016 s per frame adds 0.048 per frame). Unity clamps fillAmount at 1, so
        /// the fill stops there while the flag stays set.
        /// </summary>
        public void CraftScrapProgress()
        {
            if (_craftClickInProgress)
            {
                Craft.UI_CraftProgress.fillAmount += 3f * Time.deltaTime;
            }
        }

        /// <summary>
        /// Shows the mail box count badge only when the mail box holds entries; with 3 entries the
        /// badge reads "3", and with none it is hidden.
        /// </summary>
        public void MailBoxInfo()
        {
            if (MailBox.DATA.Count > 0)
            {
                RenroRix_tool_vars.ActiveObject(UI_MailBox_GlobalInfo, true);
                UI_MailBox_GlobalInfoValue.text = MailBox.DATA.Count.ToString();
            }
            else
            {
                RenroRix_tool_vars.ActiveObject(UI_MailBox_GlobalInfo, false);
            }
        }

        /// <summary>
        /// Rewrites the credits line every frame, but only while a trader is open, so a change in
        /// credits after buying or selling shows right away.
        /// </summary>
        public void TraderCreditsInfo()
        {
            if (_activeType != _inventoryType.Trader)
            {
                return;
            }

            UI_ActiveTraderCreditsInfo.text = "YOUR CREDITS: " + CORE.PlayerStats.GetCredits();
        }

        /// <summary>
        /// Compass alpha is 0 when the UI-hide option is set, when the player lacks the compass
        /// skill, or when the player is underground; otherwise it is 1. Each branch writes only
        /// when the value differs, so a steady state causes no writes.
        /// </summary>
        public void CompassInput()
        {
            if (CORE.A_CORE.OPTIONS.HideUI)
            {
                if (CompassUI.alpha != 0f)
                {
                    CompassUI.alpha = 0f;
                }
            }
            else
            {
                if (!CORE.PlayerStats.SKILLS.haveCompass)
                {
                    if (CompassUI.alpha != 0f)
                    {
                        CompassUI.alpha = 0f;
                    }
                }
                else
                {
                    if (CORE._PlayerInUndeground)
                    {
                        if (CompassUI.alpha != 0f)
                        {
                            CompassUI.alpha = 0f;
                        }
                    }
                    else
                    {
                        if (CompassUI.alpha != 1f)
                        {
                            CompassUI.alpha = 1f;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns on time-of-day progress before showing the sleep screen, because ShowUI pauses it
        /// and the sleep screen may open after that.
        /// </summary>
        public void ShowSleep()
        {
            if (!CORE.A_CORE.TOD_TIME.ProgressTime)
            {
                CORE.A_CORE.TOD_TIME.ProgressTime = true;
            }

            RenroRix_tool_vars.ActiveObject(Sleep, true);
        }

        public void HideSleep()
        {
            RenroRix_tool_vars.ActiveObject(Sleep, false);
        }

        public void ShowDie()
        {
            RenroRix_tool_vars.ActiveObject(Die, true);
        }

        public void HideDie()
        {
            RenroRix_tool_vars.ActiveObject(Die, false);
        }

        public void ShowEndDemo()
        {
            RenroRix_tool_vars.ActiveObject(EndDemo, true);
        }

        public void HideEndDemo()
        {
            RenroRix_tool_vars.ActiveObject(EndDemo, false);
        }

        public void ShowGameOver()
        {
            RenroRix_tool_vars.ActiveObject(GameOver, true);
        }

        public void HideGameOver()
        {
            RenroRix_tool_vars.ActiveObject(GameOver, false);
        }

        /// <summary>
        /// Closes the menu indirectly: it asks the player input to hide the master UI, and Update
        /// then sees the show flag drop and calls HideUI.
        /// </summary>
        public void ClickHideUI()
        {
            CORE.PlayerController._input.HideMasterUI();
        }

        /// <summary>
        /// Builds the menu once per opening; the _uiShowed guard makes repeated calls no-ops. It
        /// freezes the player and blocks actions, clears the active flags of all inventories while
        /// keeping _activeType, and then fills the containers that belong to _activeType. Finally
        /// it shows the main UI and pauses both time of day and the player AI tag.
        /// </summary>
        public void ShowUI()
        {
            if (!_uiShowed)
            {
                _uiShowed = true;
                CORE.PlayerController.canAction = false;
                CORE.PlayerController.vpPlayer.SetState("Freeze", true, true, false);
                // false keeps _activeType and _activeSubType, because the branches below depend on
                // them; the default would reset both to NotSet.
                DisableAllShowingInventories(false);
                if (_activeType == _inventoryType.BackPack)
                {
                    PlayerBackpack._active = true;
                    PlayerBackpack._myUI.FillInventorySlots(0, false);
                    HideAllContainers();
                    UI_PlayerBackpack_Container.SetActive(true);
                    UI_ButtonInBackpack.SetActive(true);
                    CompileCategoryButtons();
                    ShowHideSubTypes();
                }

                // Paired layouts (bank, mail box, storage box, trader) show the backpack beside a
                // second container; the backpack is filled with true as its second argument, and
                // the partner container with false.
                if (_activeType == _inventoryType.Bank)
                {
                    PlayerBackpack._active = true;
                    PlayerBackpack._myUI.FillInventorySlots(0, true);
                    Bank._active = true;
                    Bank._myUI.FillInventorySlots(0, false);
                    HideAllContainers();
                    UI_PlayerBackpack_Container.SetActive(true);
                    UI_Bank_Container.SetActive(true);
                    UI_ButtonInBackpack.SetActive(true);
                    CompileCategoryButtons();
                    ShowHideSubTypes();
                    CompileInventorysBottomsButtons();
                    UI_PlayerBackPackDefaultSelect.Select();
                }

                if (_activeType == _inventoryType.MailBox)
                {
                    PlayerBackpack._active = true;
                    PlayerBackpack._myUI.FillInventorySlots(0, true);
                    MailBox._active = true;
                    MailBox._myUI.FillInventorySlots(0, false);
                    HideAllContainers();
                    UI_PlayerBackpack_Container.SetActive(true);
                    UI_MailBox_Container.SetActive(true);
                    UI_ButtonInBackpack.SetActive(true);
                    CompileCategoryButtons();
                    ShowHideSubTypes();
                    CompileInventorysBottomsButtons();
                    UI_PlayerBackPackDefaultSelect.Select();
                }

                if (_activeType == _inventoryType.StorageBox)
                {
                    PlayerBackpack._active = true;
                    PlayerBackpack._myUI.FillInventorySlots(0, true);
                    ActiveStorageBox._active = true;
                    ActiveStorageBox._myUI.FillInventorySlots(0, false);
                    HideAllContainers();
                    UI_PlayerBackpack_Container.SetActive(true);
                    // The storage title is built from the interacted object's item only when one
                    // is set; otherwise the previous title text stays.
                    if (ActiveStorageBoxInteractGO != null)
                    {
                        UI_ActiveStorageBoxTitle.text = A_Item.NameCompile(CORE, null, ActiveStorageBoxInteractGO.ITEM, ActiveStorageBoxInteractGO.ITEM.ITEM_DATA, false, false, _liquidType.None);
                    }

                    UI_ActiveStorageBox_Container.SetActive(true);
                    UI_ButtonInBackpack.SetActive(true);
                    CompileCategoryButtons();
                    ShowHideSubTypes();
                    CompileInventorysBottomsButtons();
                    UI_PlayerBackPackDefaultSelect.Select();
                }

                if (_activeType == _inventoryType.Trader)
                {
                    PlayerBackpack._active = true;
                    // During the one-second dontReselect window after a Special click, the
                    // backpack is filled with false instead of true.
                    if (dontReselect)
                    {
                        PlayerBackpack._myUI.FillInventorySlots(0, false);
                    }
                    else
                    {
                        PlayerBackpack._myUI.FillInventorySlots(0, true);
                    }

                    ActiveTraderBuyBack._active = true;
                    ActiveTraderBuyBack._myUI.FillInventorySlots(0, false);
                    ActiveTrader._active = true;
                    ActiveTrader._myUI.FillInventorySlots(0, false);
                    // The trader title reuses the storage interact object. With a faction it reads
                    // "NAME - FACTION (reputation)", for example "SHOP - TRADERS (12)"; without
                    // one it reads "NAME - SUBNAME" with the shop sub name in upper case.
                    if (ActiveStorageBoxInteractGO != null)
                    {
                        UI_ActiveTraderTitle.text = A_Item.NameCompile(CORE, null, ActiveStorageBoxInteractGO.ITEM, ActiveStorageBoxInteractGO.ITEM.ITEM_DATA, false, false, _liquidType.None);
                        A_Trader trader = ActiveStorageBoxInteractGO.TRADER;
                        if (trader.FACTION != null)
                        {
                            UI_ActiveTraderTitle.text = UI_ActiveTraderTitle.text + " - " + trader.FACTION.GetName() + " (" + trader.ReputationValue + ")";
                        }
                        else
                        {
                            UI_ActiveTraderTitle.text = UI_ActiveTraderTitle.text + " - " + trader.GetShopSubName().ToUpper();
                        }
                    }

                    HideAllContainers();
                    UI_PlayerBackpack_Container.SetActive(true);
                    UI_ActiveTrader_Container.SetActive(true);
                    UI_ButtonInBackpack.SetActive(true);
                    CompileCategoryButtons();
                    ShowHideSubTypes();
                    CompileInventorysBottomsButtons();
                }

                // Craft and travel map have no category buttons; they hide both container layers
                // and hand the screen to the craft or travel map object.
                if (_activeType == _inventoryType.Craft)
                {
                    HideAllContainers();
                    HideSubTypesContainers();
                    Craft.Show();
                    UI_CraftDefaultSelect.Select();
                }

                if (_activeType == _inventoryType.TravelMap)
                {
                    HideAllContainers();
                    HideSubTypesContainers();
                    CORE.TRAVEL.ShowMap();
                    UI_TravelMapDefaultSelect.Select();
                }

                UI_MAIN.SetActive(true);
                // A chained assignment: time progress is set to false first, and that false is
                // then copied into the AI tag's enabled flag, so both pause together.
                CORE.PlayerAI_TAG.enabled = (CORE.A_CORE.TOD_TIME.ProgressTime = false);
            }
        }

        /// <summary>
        /// Shows one category panel inside a BackPack-type menu. For BackPack it first restores the
        /// remembered category, then falls back to BackPack when the category is still unset. Each
        /// branch fills or prepares its data, hides the other category panels, shows its own, and
        /// selects a default control. Branches for stats, survive guide and world map also hide the
        /// right background panel.
        /// </summary>
        public void ShowHideSubTypes()
        {
            if (_activeType == _inventoryType.BackPack && _lastActiveSubType != 0)
            {
                _activeSubType = _lastActiveSubType;
            }

            // The zero check catches a category that was never chosen, so a first opening always
            // lands on the backpack.
            if (_activeSubType == 0)
            {
                _activeSubType = _inventoryType.BackPack;
            }

            if (_activeSubType == _inventoryType.BackPack)
            {
                PlayerBackpack._active = true;
                PlayerBackpack._myUI.FillInventorySlots(0, false);
                HideSubTypesContainers();
                UI_PlayerBackpack_Container.SetActive(true);
                if (!dontReselect)
                {
                    UI_PlayerBackPackDefaultSelect.Select();
                }
            }

            // The global resources category always selects its default control, even during the
            // dontReselect window, and reopens on the last page that was shown.
            if (_activeSubType == _inventoryType.GlobalResource)
            {
                GlobalResources._active = true;
                GlobalResources._myUI.FillInventorySlots(0, false);
                HideSubTypesContainers();
                UI_GlobalResources_Container.SetActive(true);
                ScrollInventoryPageSet(UI_GlobalResourcesPages, _GlobalResourcesLastPageIndex);
                UI_GlobalResourcesSelectDefaultSelect.Select();
            }

            if (_activeSubType == _inventoryType.WeaponsList)
            {
                WeaponList._active = true;
                WeaponList._myUI.FillInventorySlots(0, false);
                HideSubTypesContainers();
                UI_WeaponList_Container.SetActive(true);
                if (!dontReselect)
                {
                    UI_WeaponListDefaultSelect.Select();
                }
            }

            if (_activeSubType == _inventoryType.ArmorsList)
            {
                ArmorList._active = true;
                ArmorList._myUI.FillInventorySlots(0, false);
                HideSubTypesContainers();
                UI_ArmorList_Container.SetActive(true);
                if (!dontReselect)
                {
                    UI_ArmorListDefaultSelect.Select();
                }
            }

            // The stats screen has no inventory; it marks the stats UI as shown and clears stale
            // tooltips before the container appears.
            if (_activeSubType == _inventoryType.PlayerStats)
            {
                CORE.UI_STATS.showed = true;
                HideSubTypesContainers();
                HideAllOnmouseToolTips(UI_PlayerStats_ToolTips);
                UI_PlayerStats_Container.SetActive(true);
                GlobalUI_BG_Right.SetActive(false);
                UI_PlayerStatsDefaultSelect.Select();
            }

            if (_activeSubType == _inventoryType.PlayerCollectibles)
            {
                // The collectibles panel changes only when bar creation returns true; on false,
                // the previous panels stay as they are. The first bar is selected through a short
                // delayed coroutine and not at once.
                bool flag = CORE.GAME_COLLECTIBLES_LIST.CreateCollectiblesUIBars();
                if (flag)
                {
                    CompileInventorysBottomsButtons();
                    HideSubTypesContainers();
                    UI_PlayerCollectibles_Container.SetActive(true);
                    UI_PlayerCollectibles_PanelInfo.gameObject.SetActive(false);
                    if (_selectWaitRoutine != null)
                    {
                        StopCoroutine(_selectWaitRoutine);
                    }

                    _selectWaitRoutine = StartCoroutine(UI_SelectWait(UI_PlayerCollectibles_List[0].GetComponent<Button>()));
                }
            }

            if (_activeSubType == _inventoryType.PlayerPerks)
            {
                // Perk slots are filled only when the perks list reports a successful update.
                bool flag2 = CORE.GAME_PERKS_LIST.UI_UpdatePerksData();
                if (flag2)
                {
                    PlayerPerks._active = true;
                    PlayerPerks._myUI.FillInventorySlots(0, false);
                    HideSubTypesContainers();
                    UI_PlayerPerks_Container.SetActive(true);
                    if (!dontReselect)
                    {
                        UI_PlayerPerksDefaultSelect.Select();
                    }
                }
            }

            // Choosing craft from the backpack clears any workbench source and forces the survive
            // workbench, so this path always shows the basic recipe set.
            if (_activeSubType == _inventoryType.Craft)
            {
                HideSubTypesContainers();
                Craft._fromWorkbench = null;
                Craft.ActiveWorkbench = _item_subFamily.workbenchSurvive;
                Craft.Show();
                UI_CraftDefaultSelect.Select();
            }

            if (_activeSubType == _inventoryType.SurviveGuide)
            {
                HideSubTypesContainers();
                UI_SurviveGuide_Container.SetActive(true);
                GlobalUI_BG_Right.SetActive(false);
                ScrollInventoryPageSet(UI_SurviveGuidePages, _SurviveGuideLastPageIndex);
                UI_SurviveGuideDefaultSelect.Select();
            }

            // The world map shows only if the map reports it can be activated; otherwise nothing
            // changes and the previous panel stays hidden or shown as it was.
            if (_activeSubType == _inventoryType.WorldMap && CORE.WORLD_MAP.ActiveWorldMap())
            {
                HideSubTypesContainers();
                UI_WorldMap_Container.SetActive(true);
                GlobalUI_BG_Right.SetActive(false);
                UI_WorldMapDefaultSelect.Select();
            }
        }

        /// <summary>
        /// Reads one step per frame: the prev-weapon button or a downward wheel goes back, and the
        /// next-weapon button or an upward wheel goes forward. The index is passed by value, so the
        /// stored index changes only through ScrollInventoryPageSet.
        /// </summary>
        public void ScrollInventoryPageUpdate(List<UI_ScrollPages> WHERE, int _lastPageIndex)
        {
            if (vp_Input.GetButtonDown("SetPrevWeapon") || vp_Input.GetAxisRaw("Mouse ScrollWheel") < 0f)
            {
                ScrollInventoryPagePrev(WHERE, _lastPageIndex);
            }

            if (vp_Input.GetButtonDown("SetNextWeapon") || vp_Input.GetAxisRaw("Mouse ScrollWheel") > 0f)
            {
                ScrollInventoryPageNext(WHERE, _lastPageIndex);
            }
        }

        /// <summary>
        /// Turns every page off, then turns on the page at the index and selects its Selectable if
        /// it has one. The index must be inside the list. The label is one-based (index 0 shows
        /// "PAGE 1"), and the index is stored into the field of whichever list matches the open
        /// category.
        /// </summary>
        public void ScrollInventoryPageSet(List<UI_ScrollPages> WHERE, int _page)
        {
            foreach (UI_ScrollPages uI_ScrollPages in WHERE)
            {
                uI_ScrollPages._page.SetActive(false);
            }

            WHERE[_page]._page.SetActive(true);
            if (WHERE[_page]._select != null)
            {
                WHERE[_page]._select.Select();
            }

            if (_activeType == _inventoryType.BackPack && _activeSubType == _inventoryType.SurviveGuide)
            {
                _SurviveGuidePageText.text = "PAGE " + (_page + 1);
                _SurviveGuideLastPageIndex = _page;
            }

            if (_activeType == _inventoryType.BackPack && _activeSubType == _inventoryType.GlobalResource)
            {
                _GlobalResourcesPageText.text = "PAGE " + (_page + 1);
                _GlobalResourcesLastPageIndex = _page;
            }
        }

        /// <summary>
        /// Moves forward with wrap-around: with 3 pages, index 2 becomes 3, which is above 2, so it
        /// wraps to 0.
        /// </summary>
        public void ScrollInventoryPageNext(List<UI_ScrollPages> WHERE, int _lastPageIndex)
        {
            _lastPageIndex++;
            if (_lastPageIndex > WHERE.Count - 1)
            {
                _lastPageIndex = 0;
            }

            ScrollInventoryPageSet(WHERE, _lastPageIndex);
        }

        /// <summary>
        /// Moves back with wrap-around: with 3 pages, index 0 becomes -1, which is below 0, so it
        /// wraps to the last index, 2.
        /// </summary>
        public void ScrollInventoryPagePrev(List<UI_ScrollPages> WHERE, int _lastPageIndex)
        {
            _lastPageIndex--;
            if (_lastPageIndex < 0)
            {
                _lastPageIndex = WHERE.Count - 1;
            }

            ScrollInventoryPageSet(WHERE, _lastPageIndex);
        }

        /// <summary>
        /// Each category handler clears _uiShowed so the guard in ShowUI lets a full rebuild run
        /// immediately. It also stores the choice as the remembered category. _activeType is left
        /// unchanged, so the click works inside whatever container is open.
        /// </summary>
        public void ClickBackpackShow()
        {
            _uiShowed = false;
            _activeSubType = _inventoryType.BackPack;
            _lastActiveSubType = _activeSubType;
            ShowUI();
        }

        public void ClickGlobalResourcesShow()
        {
            _uiShowed = false;
            _activeSubType = _inventoryType.GlobalResource;
            _lastActiveSubType = _activeSubType;
            ShowUI();
        }

        public void ClickWeaponListShow()
        {
            _uiShowed = false;
            _activeSubType = _inventoryType.WeaponsList;
            _lastActiveSubType = _activeSubType;
            ShowUI();
        }

        public void ClickArmorListShow()
        {
            _uiShowed = false;
            _activeSubType = _inventoryType.ArmorsList;
            _lastActiveSubType = _activeSubType;
            ShowUI();
        }

        public void ClickBackPackPlayerStatsShow()
        {
            _uiShowed = false;
            _activeSubType = _inventoryType.PlayerStats;
            _lastActiveSubType = _activeSubType;
            ShowUI();
        }

        public void ClickBackPackPlayerCollectiblesShow()
        {
            _uiShowed = false;
            _activeSubType = _inventoryType.PlayerCollectibles;
            _lastActiveSubType = _activeSubType;
            ShowUI();
        }

        public void ClickBackPackPlayerPerksShow()
        {
            _uiShowed = false;
            _activeSubType = _inventoryType.PlayerPerks;
            _lastActiveSubType = _activeSubType;
            ShowUI();
        }

        public void ClickBackPackSurviveCraftShow()
        {
            _uiShowed = false;
            _activeSubType = _inventoryType.Craft;
            _lastActiveSubType = _activeSubType;
            ShowUI();
        }

        public void ClickBackPackSurviveGuideShow()
        {
            _uiShowed = false;
            _activeSubType = _inventoryType.SurviveGuide;
            _lastActiveSubType = _activeSubType;
            ShowUI();
        }

        public void ClickBackPackWorldMapShow()
        {
            _uiShowed = false;
            _activeSubType = _inventoryType.WorldMap;
            _lastActiveSubType = _activeSubType;
            ShowUI();
        }

        /// <summary>
        /// Same as the backpack click, but it also opens the dontReselect window before rebuilding,
        /// so ShowUI keeps the current selection instead of moving it to the default control.
        /// </summary>
        public void SpecialClickBackpackShow()
        {
            _uiShowed = false;
            _activeSubType = _inventoryType.BackPack;
            _lastActiveSubType = _activeSubType;
            dontReselect = true;
            if (_dontReselectRoutine != null)
            {
                StopCoroutine(_dontReselectRoutine);
            }

            _dontReselectRoutine = StartCoroutine(WaitDontReselect());
            ShowUI();
        }

        public void SpecialClickWeaponListShow()
        {
            _uiShowed = false;
            _activeSubType = _inventoryType.WeaponsList;
            _lastActiveSubType = _activeSubType;
            dontReselect = true;
            if (_dontReselectRoutine != null)
            {
                StopCoroutine(_dontReselectRoutine);
            }

            _dontReselectRoutine = StartCoroutine(WaitDontReselect());
            ShowUI();
        }

        public void SpecialClickArmorListShow()
        {
            _uiShowed = false;
            _activeSubType = _inventoryType.ArmorsList;
            _lastActiveSubType = _activeSubType;
            dontReselect = true;
            if (_dontReselectRoutine != null)
            {
                StopCoroutine(_dontReselectRoutine);
            }

            _dontReselectRoutine = StartCoroutine(WaitDontReselect());
            ShowUI();
        }

        /// <summary>
        /// Clears the dontReselect flag after waiting RenroRix_tool_vars.WAIT_1_SEC.
        /// </summary>
        private IEnumerator WaitDontReselect()
        {
            yield return RenroRix_tool_vars.WAIT_1_SEC;
            dontReselect = false;
        }

        /// <summary>
        /// Undoes ShowUI once: it resets the inventory types, hides the cursor, re-enables actions,
        /// and resumes time of day and the AI tag. The player is unfrozen only when not in a raft,
        /// so a raft keeps the player held.
        /// </summary>
        private void HideUI()
        {
            if (_uiShowed)
            {
                _uiShowed = false;
                DisableAllShowingInventories();
                CORE.PlayerController._input._showCursor = false;
                CORE.PlayerController.canAction = true;
                if (!CORE.PlayerStats.inRaft)
                {
                    CORE.PlayerController.vpPlayer.SetState("Freeze", false, true, false);
                }

                UI_MAIN.SetActive(false);
                // A chained assignment: the AI tag is enabled, and that true is also written into
                // time progress.
                CORE.A_CORE.TOD_TIME.ProgressTime = (CORE.PlayerAI_TAG.enabled = true);
            }
        }

        /// <summary>
        /// Clears the active flag on every inventory, hides the stats screen and deactivates the
        /// world map. With the default true it also resets both type fields to NotSet, which is
        /// done when the menu closes; ShowUI passes false so the chosen type survives.
        /// </summary>
        public void DisableAllShowingInventories(bool _disableType = true)
        {
            if (_disableType)
            {
                _activeType = _inventoryType.NotSet;
                _activeSubType = _inventoryType.NotSet;
            }

            PlayerBackpack._active = false;
            GlobalResources._active = false;
            WeaponList._active = false;
            ArmorList._active = false;
            ActiveStorageBox._active = false;
            ActiveTrader._active = false;
            ActiveTraderBuyBack._active = false;
            Bank._active = false;
            MailBox._active = false;
            CORE.UI_STATS.showed = false;
            CORE.WORLD_MAP.DeActiveWorldMap();
        }

        /// <summary>
        /// The gamepad bar shows whenever the controller option is not its zero value, and the
        /// keyboard bar shows only for the keyboard option. A plain backpack hides both bars.
        /// Storage, bank and mail box get move, stack, details and scrap labels; the trader gets
        /// sell/buy labels and hides the scrap slot and keyboard slot 4.
        /// </summary>
        private void CompileInventorysBottomsButtons()
        {
            UI_Bottom_Gamepad.SetActive(CORE.A_CORE.OPTIONS.CONTROLLER != 0);
            UI_Bottom_Keyboard.SetActive(CORE.A_CORE.OPTIONS.CONTROLLER == A_Core_Logic.Controllers.KEYBOARD);
            UI_PlayerBackpack_Gamepad.SetActive(false);
            UI_PlayerBackpack_Keyboard.SetActive(false);
            if (_activeType == _inventoryType.BackPack)
            {
                UI_Bottom_Gamepad.SetActive(false);
                UI_Bottom_Keyboard.SetActive(false);
            }

            if (_activeType == _inventoryType.StorageBox || _activeType == _inventoryType.Bank || _activeType == _inventoryType.MailBox)
            {
                bool flag = CompileInventorysBottomsButtons_ShowHide(true);
                if (flag)
                {
                    // A chained assignment writes one label into both the keyboard and the gamepad
                    // entry at the same index.
                    UI_BottomGamepadButtons[0]._text.text = (UI_BottomKeyboardButtons[0]._text.text = "MOVE ITEM");
                    UI_BottomGamepadButtons[1]._text.text = (UI_BottomKeyboardButtons[1]._text.text = "MOVE STACK");
                    UI_BottomGamepadButtons[2]._text.text = (UI_BottomKeyboardButtons[2]._text.text = "SHOW ITEM DETAILS");
                    UI_BottomGamepadButtons[3]._text.text = (UI_BottomKeyboardButtons[3]._text.text = "SCRAP");
                    UI_BottomKeyboardButtons[4]._object.SetActive(true);
                }
            }

            if (_activeType == _inventoryType.Trader)
            {
                bool flag2 = CompileInventorysBottomsButtons_ShowHide(true);
                if (flag2)
                {
                    UI_BottomGamepadButtons[0]._text.text = (UI_BottomKeyboardButtons[0]._text.text = "SELL / BUY ITEM");
                    UI_BottomGamepadButtons[1]._text.text = (UI_BottomKeyboardButtons[1]._text.text = "SELL / BUY STACK");
                    UI_BottomGamepadButtons[2]._text.text = (UI_BottomKeyboardButtons[2]._text.text = "SHOW ITEM DETAILS");
                    UI_BottomGamepadButtons[3]._object.SetActive(false);
                    UI_BottomKeyboardButtons[3]._object.SetActive(false);
                    UI_BottomKeyboardButtons[4]._object.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Sets the visibility of every entry in the four hint lists; it always returns true, so
        /// callers that test the result always go on to write labels.
        /// </summary>
        public bool CompileInventorysBottomsButtons_ShowHide(bool _show)
        {
            foreach (UI_BottomActionKey uI_BottomActionKey in UI_BottomGamepadButtons)
            {
                uI_BottomActionKey._object.SetActive(_show);
            }

            foreach (UI_BottomActionKey uI_BottomActionKey2 in UI_BottomKeyboardButtons)
            {
                uI_BottomActionKey2._object.SetActive(_show);
            }

            foreach (UI_BottomActionKey uI_BottomActionKey3 in UI_PlayerBackpackGamepadButtons)
            {
                uI_BottomActionKey3._object.SetActive(_show);
            }

            foreach (UI_BottomActionKey uI_BottomActionKey4 in UI_PlayerBackpackKeyboardButtons)
            {
                uI_BottomActionKey4._object.SetActive(_show);
            }

            return true;
        }

        /// <summary>
        /// Hides the bottom and backpack hint bars together with every entry in the hint lists.
        /// </summary>
        public void HideAllBottomButtons()
        {
            UI_Bottom_Gamepad.SetActive(false);
            UI_Bottom_Keyboard.SetActive(false);
            UI_PlayerBackpack_Gamepad.SetActive(false);
            UI_PlayerBackpack_Keyboard.SetActive(false);
            CompileInventorysBottomsButtons_ShowHide(false);
        }

        /// <summary>
        /// Resets the outer layer: it hides all main containers and category buttons, closes craft
        /// and the travel map, and turns both background panels back on. Category branches may
        /// switch the right panel off again later.
        /// </summary>
        private void HideAllContainers()
        {
            UI_PlayerBackpack_Container.SetActive(false);
            UI_GlobalResources_Container.SetActive(false);
            UI_WeaponList_Container.SetActive(false);
            UI_ArmorList_Container.SetActive(false);
            UI_ActiveStorageBox_Container.SetActive(false);
            UI_ActiveTrader_Container.SetActive(false);
            UI_Bank_Container.SetActive(false);
            UI_MailBox_Container.SetActive(false);
            UI_ButtonInBackpack.SetActive(false);
            Craft.Hide();
            CORE.TRAVEL.HideMap(false);
            GlobalUI_BG_Left.SetActive(true);
            GlobalUI_BG_Right.SetActive(true);
        }

        /// <summary>
        /// Hides only the category panels, leaving partner containers such as bank or trader
        /// untouched.
        /// </summary>
        private void HideSubTypesContainers()
        {
            UI_PlayerBackpack_Container.SetActive(false);
            UI_GlobalResources_Container.SetActive(false);
            UI_WeaponList_Container.SetActive(false);
            UI_ArmorList_Container.SetActive(false);
            UI_PlayerStats_Container.SetActive(false);
            UI_SurviveGuide_Container.SetActive(false);
            UI_WorldMap_Container.SetActive(false);
            UI_PlayerCollectibles_Container.SetActive(false);
            UI_PlayerPerks_Container.SetActive(false);
        }

        private void HideAllOnmouseToolTips(List<GameObject> _list)
        {
            foreach (GameObject _go in _list)
            {
                RenroRix_tool_vars.ActiveObject(_go, false);
            }
        }

        public void HideAllItemInfoPanel()
        {
            UI_InfoPanelLeft.SetActive(false);
            UI_InfoPanelRight.SetActive(false);
        }

        /// <summary>
        /// A plain backpack enables all ten category buttons. With a partner container (bank,
        /// storage box, trader or mail box) only the backpack, weapons and armors buttons stay
        /// interactable and the other seven are disabled. Other types leave the buttons as they
        /// were.
        /// </summary>
        private void CompileCategoryButtons()
        {
            if (_activeType == _inventoryType.BackPack)
            {
                ButtonInBackpack_Backpack.interactable = true;
                ButtonInBackpack_Resources.interactable = true;
                ButtonInBackpack_Weapons.interactable = true;
                ButtonInBackpack_Armors.interactable = true;
                ButtonInBackpack_Players.interactable = true;
                ButtonInBackpack_Craft.interactable = true;
                ButtonInBackpack_SurviveGuide.interactable = true;
                ButtonInBackPack_WorldMap.interactable = true;
                ButtonInBackpack_PlayersCollectibles.interactable = true;
                ButtonInBackpack_PlayersPerks.interactable = true;
            }

            if (_activeType == _inventoryType.Bank || _activeType == _inventoryType.StorageBox || _activeType == _inventoryType.Trader || _activeType == _inventoryType.MailBox)
            {
                Button buttonInBackpack_Backpack = ButtonInBackpack_Backpack;
                bool flag;
                // The chained assignments below work out to: backpack, weapons and armors are set
                // true, and resources, players, craft, survive guide, world map, collectibles and
                // perks are set false.
                ButtonInBackpack_Weapons.interactable = (flag = ButtonInBackpack_Armors.interactable = true);
                buttonInBackpack_Backpack.interactable = flag;
                Button buttonInBackpack_Resources = ButtonInBackpack_Resources;
                Button buttonInBackpack_Players = ButtonInBackpack_Players;
                Button buttonInBackpack_Craft = ButtonInBackpack_Craft;
                bool flag2;
                ButtonInBackpack_SurviveGuide.interactable = (flag2 = ButtonInBackPack_WorldMap.interactable = false);
                buttonInBackpack_Players.interactable = (flag = (buttonInBackpack_Craft.interactable = flag2));
                buttonInBackpack_Resources.interactable = flag;
                Button buttonInBackpack_PlayersCollectibles = ButtonInBackpack_PlayersCollectibles;
                ButtonInBackpack_PlayersPerks.interactable = (flag = false);
                buttonInBackpack_PlayersCollectibles.interactable = flag;
            }
        }

        /// <summary>
        /// Runs every frame while the category buttons are visible: the button matching
        /// _activeSubType gets the active colour block, and every other button gets the cached
        /// normal block.
        /// </summary>
        private void FixCategoryButtonsCollor()
        {
            ButtonInBackpack_Backpack.colors = ((_activeSubType == _inventoryType.BackPack) ? LeftCatButtonColorActive : LeftCatButtonColorNormalCache);
            ButtonInBackpack_Resources.colors = ((_activeSubType == _inventoryType.GlobalResource) ? LeftCatButtonColorActive : LeftCatButtonColorNormalCache);
            ButtonInBackpack_Weapons.colors = ((_activeSubType == _inventoryType.WeaponsList) ? LeftCatButtonColorActive : LeftCatButtonColorNormalCache);
            ButtonInBackpack_Armors.colors = ((_activeSubType == _inventoryType.ArmorsList) ? LeftCatButtonColorActive : LeftCatButtonColorNormalCache);
            ButtonInBackpack_Players.colors = ((_activeSubType == _inventoryType.PlayerStats) ? LeftCatButtonColorActive : LeftCatButtonColorNormalCache);
            ButtonInBackpack_Craft.colors = ((_activeSubType == _inventoryType.Craft) ? LeftCatButtonColorActive : LeftCatButtonColorNormalCache);
            ButtonInBackpack_SurviveGuide.colors = ((_activeSubType == _inventoryType.SurviveGuide) ? LeftCatButtonColorActive : LeftCatButtonColorNormalCache);
            ButtonInBackPack_WorldMap.colors = ((_activeSubType == _inventoryType.WorldMap) ? LeftCatButtonColorActive : LeftCatButtonColorNormalCache);
            ButtonInBackpack_PlayersCollectibles.colors = ((_activeSubType == _inventoryType.PlayerCollectibles) ? LeftCatButtonColorActive : LeftCatButtonColorNormalCache);
            ButtonInBackpack_PlayersPerks.colors = ((_activeSubType == _inventoryType.PlayerPerks) ? LeftCatButtonColorActive : LeftCatButtonColorNormalCache);
        }

        /// <summary>
        /// Every warning method skips when the panel is already visible, so the first message stays
        /// until its timer hides it. This one starts with the backpack text and replaces it for
        /// storage, bank, mail box, weapons, armors or garage; any other type keeps the backpack
        /// wording.
        /// </summary>
        public void Warning_ThereIsNoSpaceInInventory(_inventoryType _type)
        {
            if (WarningGO.activeSelf)
            {
                return;
            }

            WarningGO_text.text = "YOUR <color=#" + RenroRix_tool_vars.StringColorRED + ">BACKPACK</color> IS <color=#" + RenroRix_tool_vars.StringColorRED + ">FULL</color> !";
            if (_type == _inventoryType.StorageBox)
            {
                WarningGO_text.text = "THIS <color=#" + RenroRix_tool_vars.StringColorRED + ">STORAGE</color> IS <color=#" + RenroRix_tool_vars.StringColorRED + ">FULL</color> !";
            }

            if (_type == _inventoryType.Bank)
            {
                WarningGO_text.text = "YOUR <color=#" + RenroRix_tool_vars.StringColorRED + ">BANK</color> IS <color=#" + RenroRix_tool_vars.StringColorRED + ">FULL</color> !";
            }

            if (_type == _inventoryType.MailBox)
            {
                WarningGO_text.text = "YOUR <color=#" + RenroRix_tool_vars.StringColorRED + ">MAIL BOX</color> IS <color=#" + RenroRix_tool_vars.StringColorRED + ">FULL</color> !";
            }

            if (_type == _inventoryType.WeaponsList)
            {
                WarningGO_text.text = "YOUR <color=#" + RenroRix_tool_vars.StringColorRED + ">WEAPONS BACKPACK</color> IS <color=#" + RenroRix_tool_vars.StringColorRED + ">FULL</color> !";
            }

            if (_type == _inventoryType.ArmorsList)
            {
                WarningGO_text.text = "YOUR <color=#" + RenroRix_tool_vars.StringColorRED + ">ARMORS BACKPACK</color> IS <color=#" + RenroRix_tool_vars.StringColorRED + ">FULL</color> !";
            }

            if (_type == _inventoryType.Garage)
            {
                WarningGO_text.text = "YOUR <color=#" + RenroRix_tool_vars.StringColorRED + ">CAR GARAGE</color> IS <color=#" + RenroRix_tool_vars.StringColorRED + ">FULL</color> !";
            }

            WarningGO.SetActive(true);
            StartCoroutine(HideWarning(WarningGO, true));
        }

        /// <summary>
        /// Builds two lines: a full-inventory line chosen the same way (backpack, weapons or
        /// armors), then a green line about the mailbox. It also closes both item info panels
        /// before showing the warning.
        /// </summary>
        public void Warning_CraftItemSendToMailbox(_inventoryType _type)
        {
            if (WarningGO.activeSelf)
            {
                return;
            }

            WarningGO_text.text = "YOUR <color=#" + RenroRix_tool_vars.StringColorRED + ">BACKPACK</color> IS <color=#" + RenroRix_tool_vars.StringColorRED + ">FULL</color> !";
            if (_type == _inventoryType.WeaponsList)
            {
                WarningGO_text.text = "YOUR <color=#" + RenroRix_tool_vars.StringColorRED + ">WEAPONS BACKPACK</color> IS <color=#" + RenroRix_tool_vars.StringColorRED + ">FULL</color> !";
            }

            if (_type == _inventoryType.ArmorsList)
            {
                WarningGO_text.text = "YOUR <color=#" + RenroRix_tool_vars.StringColorRED + ">ARMORS BACKPACK</color> IS <color=#" + RenroRix_tool_vars.StringColorRED + ">FULL</color> !";
            }

            WarningGO_text.text += "\n";
            Text warningGO_text = WarningGO_text;
            warningGO_text.text = warningGO_text.text + "ITEM <color=#" + RenroRix_tool_vars.StringColorGREEN + ">SENT</color> TO <color=#" + RenroRix_tool_vars.StringColorGREEN + ">MAILBOX</color>";
            HideAllItemInfoPanel();
            WarningGO.SetActive(true);
            StartCoroutine(HideWarning(WarningGO, true));
        }

        public void Warning_NotHaveRequiredItems()
        {
            if (WarningGO.activeSelf)
            {
                return;
            }

            WarningGO_text.text = "YOU <color=#" + RenroRix_tool_vars.StringColorRED + ">DON'T HAVE</color> THE NECESSARY <color=#" + RenroRix_tool_vars.StringColorRED + ">ITEMS!</color>";
            WarningGO.SetActive(true);
            StartCoroutine(HideWarning(WarningGO, true));
        }

        public void Warning_NotHaveCredits()
        {
            if (WarningGO.activeSelf)
            {
                return;
            }

            WarningGO_text.text = "YOU <color=#" + RenroRix_tool_vars.StringColorRED + ">DON'T HAVE</color> ENOUGH <color=#" + RenroRix_tool_vars.StringColorRED + ">CREDITS</color> !";
            WarningGO.SetActive(true);
            StartCoroutine(HideWarning(WarningGO, true));
        }

        public void Warning_LowReputation(SO_Faction FACTION)
        {
            if (WarningGO.activeSelf)
            {
                return;
            }

            // The faction name is inserted between colour tags, so the FACTION argument must not
            // be null.
            WarningGO_text.text = "YOU <color=#" + RenroRix_tool_vars.StringColorRED + ">REPUTATION</color> WITH THE <color=#" + RenroRix_tool_vars.StringColorRED + ">" + FACTION.GetName() + "</color> FACTION IS <color=#" + RenroRix_tool_vars.StringColorRED + ">IS INSUFFICIENT</color>!";
            WarningGO.SetActive(true);
            StartCoroutine(HideWarning(WarningGO, true));
        }

        public void Warning_WeaponIsTotalyDamaged()
        {
            if (WarningGO.activeSelf)
            {
                return;
            }

            WarningGO_text.text = "YOU <color=#" + RenroRix_tool_vars.StringColorRED + ">WEAPON</color> IS COMPLETELY <color=#" + RenroRix_tool_vars.StringColorRED + ">UNUSABLE</color> !";
            WarningGO.SetActive(true);
            StartCoroutine(HideWarning(WarningGO, true));
        }

        public void Warning_ArmorIsTotalyDamaged()
        {
            if (WarningGO.activeSelf)
            {
                return;
            }

            WarningGO_text.text = "YOU <color=#" + RenroRix_tool_vars.StringColorRED + ">ARMOR</color> IS COMPLETELY <color=#" + RenroRix_tool_vars.StringColorRED + ">UNUSABLE</color> !";
            WarningGO.SetActive(true);
            StartCoroutine(HideWarning(WarningGO, true));
        }

        public void Warning_ItemIsTotalyDamaged()
        {
            if (WarningGO.activeSelf)
            {
                return;
            }

            WarningGO_text.text = "THIS <color=#" + RenroRix_tool_vars.StringColorRED + ">ITEM</color> IS COMPLETELY <color=#" + RenroRix_tool_vars.StringColorRED + ">UNUSABLE</color> !";
            WarningGO.SetActive(true);
            StartCoroutine(HideWarning(WarningGO, true));
        }

        /// <summary>
        /// Passes false to HideWarning, so the success sound plays instead of the failure sound.
        /// </summary>
        public void Warning_LearnedBP()
        {
            if (WarningGO.activeSelf)
            {
                return;
            }

            WarningGO_text.text = "YOU <color=#" + RenroRix_tool_vars.StringColorGREEN + ">LEARNED</color> NEW <color=#" + RenroRix_tool_vars.StringColorGREEN + ">BLUEPRINT</color> !";
            WarningGO.SetActive(true);
            StartCoroutine(HideWarning(WarningGO, false));
        }

        public void Warning_AlredyKnowBP()
        {
            if (WarningGO.activeSelf)
            {
                return;
            }

            WarningGO_text.text = "YOU <color=#" + RenroRix_tool_vars.StringColorRED + ">ALREDY KNOW</color> THIS <color=#" + RenroRix_tool_vars.StringColorRED + ">BLUEPRINT</color> !";
            WarningGO.SetActive(true);
            StartCoroutine(HideWarning(WarningGO, true));
        }

        public void Warning_LearnedBPNotEnoughtCraftPoints()
        {
            if (WarningGO.activeSelf)
            {
                return;
            }

            WarningGO_text.text = "YOU <color=#" + RenroRix_tool_vars.StringColorRED + ">DON'T HAVE</color> ENOUGH <color=#" + RenroRix_tool_vars.StringColorRED + ">POINTS</color> !";
            WarningGO.SetActive(true);
            StartCoroutine(HideWarning(WarningGO, true));
        }

        public void Warning_ItsTheSameBuildingUpgrade(string _value)
        {
            if (WarningGO.activeSelf)
            {
                return;
            }

            // The given value is inserted as passed, with no formatting.
            WarningGO_text.text = "It's <color=#" + RenroRix_tool_vars.StringColorRED + ">ALREDY</color> IMPROVED TO " + _value + " !";
            WarningGO.SetActive(true);
            StartCoroutine(HideWarning(WarningGO, true));
        }

        /// <summary>
        /// itsFull picks the red "expanded to maximum" wording, and otherwise the green "was
        /// expanded" wording; the weapons and armors types replace the backpack text. Both cases
        /// pass false, so the success sound plays either way.
        /// </summary>
        public void Warning_ExpandingInventorySlot(_inventoryType _type, bool itsFull = false)
        {
            if (WarningGO.activeSelf)
            {
                return;
            }

            if (itsFull)
            {
                WarningGO_text.text = "YOUR <color=#" + RenroRix_tool_vars.StringColorRED + ">BACKPACK</color> IS ALREDY <color=#" + RenroRix_tool_vars.StringColorRED + ">EXPANDED TO MAXIMUM!</color> !";
                if (_type == _inventoryType.WeaponsList)
                {
                    WarningGO_text.text = "YOUR <color=#" + RenroRix_tool_vars.StringColorRED + ">WEAPONS BACKPACK</color> IS ALREDY <color=#" + RenroRix_tool_vars.StringColorRED + ">EXPANDED TO MAXIMUM!</color> !";
                }

                if (_type == _inventoryType.ArmorsList)
                {
                    WarningGO_text.text = "YOUR <color=#" + RenroRix_tool_vars.StringColorRED + ">ARMORS BACKPACK</color> IS ALREDY <color=#" + RenroRix_tool_vars.StringColorRED + ">EXPANDED TO MAXIMUM!</color> !";
                }
            }
            else
            {
                WarningGO_text.text = "YOUR <color=#" + RenroRix_tool_vars.StringColorGREEN + ">BACKPACK</color> WAS <color=#" + RenroRix_tool_vars.StringColorGREEN + ">EXPANDED</color> !";
                if (_type == _inventoryType.WeaponsList)
                {
                    WarningGO_text.text = "YOUR <color=#" + RenroRix_tool_vars.StringColorGREEN + ">WEAPONS BACKPACK</color> WAS <color=#" + RenroRix_tool_vars.StringColorGREEN + ">EXPANDED</color> !";
                }

                if (_type == _inventoryType.ArmorsList)
                {
                    WarningGO_text.text = "YOUR <color=#" + RenroRix_tool_vars.StringColorGREEN + ">ARMORS BACKPACK</color> WAS <color=#" + RenroRix_tool_vars.StringColorGREEN + ">EXPANDED</color> !";
                }
            }

            WarningGO.SetActive(true);
            StartCoroutine(HideWarning(WarningGO, false));
        }

        public void Warning_ExitVehicleNotPosible()
        {
            if (WarningGO.activeSelf)
            {
                return;
            }

            WarningGO_text.text = "YOU <color=#" + RenroRix_tool_vars.StringColorRED + ">CAN'T</color> LEAVE THE CAR <color=#" + RenroRix_tool_vars.StringColorRED + ">NOW</color> !";
            WarningGO.SetActive(true);
            StartCoroutine(HideWarning(WarningGO, true));
        }

        public void Warning_ActionNotAllowed()
        {
            if (WarningGO.activeSelf)
            {
                return;
            }

            WarningGO_text.text = "THIS <color=#" + RenroRix_tool_vars.StringColorRED + ">ACTION IS NOT ALLOWED</color> AT THIS TIME !";
            WarningGO.SetActive(true);
            StartCoroutine(HideWarning(WarningGO, true));
        }

        public void Warning_HelipadIsNotReady()
        {
            if (WarningGO.activeSelf)
            {
                return;
            }

            WarningGO_text.text = "THIS <color=#" + RenroRix_tool_vars.StringColorRED + ">HELIPAD</color> HAS NOT YET BEEN <color=#" + RenroRix_tool_vars.StringColorRED + ">READY</color> !";
            WarningGO.SetActive(true);
            StartCoroutine(HideWarning(WarningGO, true));
        }

        public void Warning_WhisHelipadIsNotReady()
        {
            if (WarningGO.activeSelf)
            {
                return;
            }

            WarningGO_text.text = "THIS <color=#" + RenroRix_tool_vars.StringColorRED + ">HELIPAD</color> HAS NOT YET BEEN <color=#" + RenroRix_tool_vars.StringColorRED + ">REPAIRED</color> !";
            WarningGO.SetActive(true);
            StartCoroutine(HideWarning(WarningGO, true));
        }

        public void Warning_YourAreHere()
        {
            if (WarningGO.activeSelf)
            {
                return;
            }

            WarningGO_text.text = "YOU <color=#" + RenroRix_tool_vars.StringColorRED + ">ARE HERE</color> !";
            WarningGO.SetActive(true);
            StartCoroutine(HideWarning(WarningGO, true));
        }

        /// <summary>
        /// Unlike the other warnings, this one has no visible-panel check, so it replaces any
        /// message on screen. The token in HideWarning keeps the earlier timer from hiding this new
        /// text early.
        /// </summary>
        public void Warning_FutureFeature()
        {
            StopCoroutine(HideWarning(null, true));
            WarningGO_text.text = "THIS <color=#" + RenroRix_tool_vars.StringColorRED + ">FEATURE</color> WILL COME IN <color=#" + RenroRix_tool_vars.StringColorRED + ">FUTURE VERSIONS</color> OF THE GAME !";
            WarningGO.SetActive(true);
            StartCoroutine(HideWarning(WarningGO, true));
        }

        public void Warning_CannotSellThisCar()
        {
            if (WarningGO.activeSelf)
            {
                return;
            }

            WarningGO_text.text = "THIS <color=#" + RenroRix_tool_vars.StringColorRED + ">CAR CANNOT</color> BE <color=#" + RenroRix_tool_vars.StringColorRED + ">SOLD</color> !";
            WarningGO.SetActive(true);
            StartCoroutine(HideWarning(WarningGO, true));
        }

        public void Warning_CannotScrapThisCar()
        {
            if (WarningGO.activeSelf)
            {
                return;
            }

            WarningGO_text.text = "THIS <color=#" + RenroRix_tool_vars.StringColorRED + ">CAR CANNOT</color> BE <color=#" + RenroRix_tool_vars.StringColorRED + ">DISASSEMBLED</color> !";
            WarningGO.SetActive(true);
            StartCoroutine(HideWarning(WarningGO, true));
        }

        public void Warning_CannotStoreThisCar()
        {
            if (WarningGO.activeSelf)
            {
                return;
            }

            WarningGO_text.text = "THIS <color=#" + RenroRix_tool_vars.StringColorRED + ">CAR CANNOT</color> BE <color=#" + RenroRix_tool_vars.StringColorRED + ">STORED</color> TO YOUR GARAGE !";
            WarningGO.SetActive(true);
            StartCoroutine(HideWarning(WarningGO, true));
        }

        public void Warning_UnlockDoor()
        {
            if (WarningGO.activeSelf)
            {
                return;
            }

            WarningGO_text.text = "SOME <color=#" + RenroRix_tool_vars.StringColorGREEN + ">DOORS</color> WERE <color=#" + RenroRix_tool_vars.StringColorGREEN + ">UNLOCKED</color>!";
            WarningGO.SetActive(true);
            StartCoroutine(HideWarning(WarningGO, true));
        }

        public void Warning_YouLeaveQuestLocations(bool tutorial = false)
        {
            if (WarningGO.activeSelf)
            {
                return;
            }

            // The tutorial flag only changes the highlighted word to "TUTORIAL QUEST" or "QUEST".
            string _type = tutorial ? "TUTORIAL QUEST" : "QUEST";
            WarningGO_text.text = "YOU ARE <color=#" + RenroRix_tool_vars.StringColorRED + ">LEAVING</color> THE <color=#" + RenroRix_tool_vars.StringColorRED + ">" + _type + "</color> LOCATION!";
            WarningGO.SetActive(true);
            StartCoroutine(HideWarning(WarningGO, true));
        }

        /// <summary>
        /// Takes a new token, plays the failure sound when _playBad is true and the success sound
        /// otherwise, then waits RenroRix_tool_vars.WAIT_4_SEC. Example: warning A takes token 1,
        /// and warning B is forced in before A's wait ends and takes token 2. A's run wakes, sees 1
        /// ≠ 2 and does nothing, and B's run hides the panel.
        /// </summary>
        private IEnumerator HideWarning(GameObject _go, bool _playBad = true)
        {
            int token = ++_warningHideToken;
            if (_playBad)
            {
                CORE.A_CORE.MASTER_AUDIO._anyBad.Play();
            }

            if (!_playBad)
            {
                CORE.A_CORE.MASTER_AUDIO._anyOK.Play();
            }

            yield return RenroRix_tool_vars.WAIT_4_SEC;
            if (token == _warningHideToken)
            {
                _go.SetActive(false);
            }
        }

        /// <summary>
        /// Used only at start so no warning shows before the first message.
        /// </summary>
        private void HideInfosWarnings()
        {
            WarningGO.SetActive(false);
        }

        /// <summary>
        /// Sets a fill bar from a 0–100 value; the fill is value × 0.01, and Unity clamps it to
        /// 0–1. With _reverse, the fill uses 100 − value, but the colour still uses the original
        /// value. Example: 30 with _reverse gives fill 0.7 and colour yellow, since 30 is between
        /// 25 and 50. Values of 50 and up are green, and values below 25 are red.
        /// </summary>
        public void ApplyImageField(float _value, Image _onImg, bool _useColor, bool _reverse = false)
        {
            float num = _value;
            if (_reverse)
            {
                _value = 100f - _value;
            }

            // Assigns only when the fill differs, to avoid rewriting an unchanged fill each call.
            if (_onImg.fillAmount != 0.01f * _value)
            {
                _onImg.fillAmount = 0.01f * _value;
            }

            if (_useColor)
            {
                if (num >= 50f)
                {
                    _onImg.color = ColorGreen;
                }

                if (num >= 25f && num < 50f)
                {
                    _onImg.color = ColorYellow;
                }

                if (num < 25f)
                {
                    _onImg.color = ColorRed;
                }
            }
        }

        /// <summary>
        /// Waits RenroRix_tool_vars.WAIT_0_05_SEC before selecting, so the selection happens a
        /// moment after the collectible bars are created rather than in the same call.
        /// </summary>
        private IEnumerator UI_SelectWait(Selectable _select)
        {
            yield return RenroRix_tool_vars.WAIT_0_05_SEC;
            _select.Select();
        }
    }
}
