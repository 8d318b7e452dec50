/*
 * Each instance is one slot in an inventory grid: it draws its ITEM as a tile, and when selected
 * it fills the detail panel that all slots of `_inventory._myUI` share. UpdateData redraws the
 * tile whenever ITEM changes. Select deselects the other slots, fills the shared panel, and only
 * as its last step sets `_selected`, which turns on the per-frame input polling in Update. Update
 * sends button presses to `_myUI.FinalClick` and, in craft views, lets the player set a craft unit
 * count with the scroll wheel, next/previous buttons or typed digits. That count lives in
 * `_craftUnits`, with a change cache and a typing window timed by a coroutine. DeSelect hides the
 * shared panel and clears the typing state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace A_Game
{
    /// <summary>
    /// All UI references below are used without null checks, so each one must be assigned on the
    /// prefab. ITEM and its AID_ITEM_DATA must be set before calling UpdateData or CompilePerkInfo.
    /// </summary>
    public class A_UI_ItemSlot : MonoBehaviour
    {
        /// <summary>
        /// When set, Select and DeSelect log their start and end with Time.realtimeSinceStartup, so
        /// the time spent in each can be read from the log.
        /// </summary>
        public bool _debug;
        [Header("Core")]
        public A_Inventory _inventory;

        [Header("Slot data")]
        public int _slotID = 0;
        public Button _button;
        public Image _lock;
        /// <summary>
        /// `_learnOverlay` is shown when the craft level requirements of the first action are not
        /// met. `_learnPosible` is shown when a blueprint must be learned and its name is not yet
        /// in learnedBP.
        /// </summary>
        public GameObject _learnOverlay;
        public GameObject _learnPosible;
        /// <summary>
        /// While false, Update does nothing at all, and Select hides the shared detail panel and
        /// returns before touching ITEM.
        /// </summary>
        public bool _active = false;
        /// <summary>
        /// Only the last line of Select sets this to true, and DeSelect sets it to false. If Select
        /// returns early, it stays false, so Update never reads input for that slot.
        /// </summary>
        public bool _selected = false;
        public Image _ico;
        public Text _units;
        public Text _craftLv;
        /// <summary>
        /// Highlight object: shown by Select, hidden by Start and DeSelect.
        /// </summary>
        public GameObject _lem;
        public GameObject _equiped;
        public Image _durability;
        public GameObject _tradeBox;
        public Text _tradeBoxText;
        /// <summary>
        /// A null value means an empty slot; ClearData sets it. Update and Select check for null,
        /// but UpdateData and the helpers it calls do not.
        /// </summary>
        public A_ItemData ITEM;

        public AudioSource _clickSound;

        /// <summary>
        /// Hides every overlay, price box and special panel, so a slot starts with no stale state
        /// before its first UpdateData.
        /// </summary>
        private void Start()
        {
            _lem.SetActive(false);
            _tradeBox.SetActive(false);
            _tradeBoxNEW.SetActive(false);
            _learnOverlay.SetActive(false);
            _learnPosible.SetActive(false);
            UI_ExchangePanel.SetActive(false);
            UI_RewardPanel.SetActive(false);
        }
        [Header("Price")]
        public GameObject _tradeBoxNEW;
        public Text _tradeBoxTextOneUnitNew;
        public Text _tradeBoxTextStackNew;

        [Header("Special")]
        public int _craftUnits = 1;
        /// <summary>
        /// The count last passed to CompileCraftInfo. CompileCraftUnitsInfo compares it with
        /// `_craftUnits` each frame, so the resource check runs again only when the count changes.
        /// </summary>
        private int _craftUnitsCache = 1;
        /// <summary>
        /// Keys pressed in the current typing window. The first digit replaces the count, and later
        /// digits are appended. Backspace, the end of the window and DeSelect set it to 0.
        /// </summary>
        private int _craftUnitsKeyPressed = 0;
        /// <summary>
        /// True while a KeyPresedCall coroutine is running, so that only one timeout runs at a
        /// time.
        /// </summary>
        private bool _craftUnitsKeyPressedWait = false;

        [Header("Special Craft Reward UI")]
        public bool _specialCraftReward;
        public GameObject UI_ExchangePanel;
        public Text UI_ExchangePoints;
        public Text UI_ExchangeReputation;

        [Header("Special Reward UI")]
        public GameObject UI_RewardPanel;
        public GameObject UI_RewardLvDone;
        public Text UI_RewardLevel;
        public Text UI_RewardUnits;

        [Header("Special Perks UI")]

        public GameObject UI_PerksPanel;
        /// <summary>
        /// The perk tile objects below are driven only by CompilePerkInfo, apart from
        /// UI_PerksPanel, which UpdateData also shows for perk items.
        /// </summary>
        public GameObject UI_PerksChildrenArrow;
        public GameObject UI_PerkDoneIco;
        public GameObject UI_PerkLock;

        /// <summary>
        /// Runs every frame. In trader mode every active slot keeps its price box visible, even
        /// when not selected. After that, only a selected slot holding an item reacts to input. In
        /// CraftRewards mode it ignores buttons completely. Each button branch calls FinalClick and
        /// returns, so a frame sends at most one click. Craft unit handling is reached only on
        /// frames where no click was sent.
        /// </summary>
        void Update()
        {
            if (!_active) { return; }
            // Price
            if (_inventory.CORE.UI._activeType == _inventoryType.Trader)
            {
                if (ITEM != null)
                {
                    if (ITEM.AID_ITEM_DATA != null)
                    {
                        // Re-shown every frame, so in trader mode the price box stays visible even
                        // if something else hid it.
                        RenroRix_tool_vars.ActiveObject(_tradeBoxNEW, true);
                    }
                }
            }

            // The checks below run in this order, so a null ITEM or item data ends the frame
            // before any input is read.
            if (!_selected) { return; }
            if (ITEM == null) { return; }
            if (ITEM.AID_ITEM_DATA == null) { return; }

            // Disable button actions when in crafting rewards...
            if (_inventory.CORE.UI._activeType == _inventoryType.CraftRewards) { return; }

            // Gamepad or mobile: each of the four inventory buttons maps straight to its key.
            // InvSecondary3 also passes the extra (false, true) arguments, the same ones the
            // keyboard shift-click and run paths pass.
            if (_inventory.CORE.A_CORE.OPTIONS.CONTROLLER != A_Core_Logic.Controllers.KEYBOARD)
            {
                // GAMEPAD OR MOBILE CONTROLS ONLY
                if (vp_Input.GetButtonDown("InvPrimary")) { _inventory._myUI.FinalClick(this, _input_key.primary); return; }
                if (vp_Input.GetButtonDown("InvSecondary")) { _inventory._myUI.FinalClick(this, _input_key.secondary); return; }
                if (vp_Input.GetButtonDown("InvSecondary2")) { _inventory._myUI.FinalClick(this, _input_key.secondary2); return; }
                if (vp_Input.GetButtonDown("InvSecondary3")) { _inventory._myUI.FinalClick(this, _input_key.secondary3, false, true); return; }
            }

            // This is the exact complement of the check above, so only one of the two blocks runs.
            // The non-short-circuit `&` evaluates every operand, which gives the same result as
            // `&&` for these bools. InvPrimary and InvSecondary are ignored while Run or RunAlt is
            // held.
            if (_inventory.CORE.A_CORE.OPTIONS.CONTROLLER == A_Core_Logic.Controllers.KEYBOARD)
            {
                // KEYBOARD...
                if (vp_Input.GetButtonDown("InvPrimary") & vp_Input.GetButton("Run") == false & vp_Input.GetButton("RunAlt") == false) { _inventory._myUI.FinalClick(this, _input_key.primary); return; }
                if (vp_Input.GetButtonDown("InvSecondary") & vp_Input.GetButton("Run") == false & vp_Input.GetButton("RunAlt") == false) { _inventory._myUI.FinalClick(this, _input_key.secondary); return; }
                if (Input.GetMouseButtonDown(0))
                {
                    // A left mouse click with either Shift key held is sent as secondary with the
                    // extra (false, true) arguments. A plain left click falls through and sends
                    // nothing here.
                    if (Input.GetKey(KeyCode.LeftShift) | Input.GetKey(KeyCode.RightShift)) { _inventory._myUI.FinalClick(this, _input_key.secondary, false, true); return; }
                }

                if (vp_Input.GetButtonDown("InvSecondary2")) { _inventory._myUI.FinalClick(this, _input_key.secondary2); return; }
                // On keyboard, InvSecondary3 only acts while Run or RunAlt is held. Pressed alone,
                // it sends nothing and the frame goes on to the craft handling.
                if (vp_Input.GetButtonDown("InvSecondary3")) { if (vp_Input.GetButton("Run") || vp_Input.GetButton("RunAlt")) { _inventory._myUI.FinalClick(this, _input_key.secondary3, false, true); return; } }

            }

            // Craft
            if (_inventory.CORE.UI._activeType == _inventoryType.BackPack)
            {
                // Craft unit input is polled in two layouts: the backpack's Craft sub-view and the
                // standalone Craft view. Both reach the same handler.
                if (_inventory.CORE.UI._activeSubType == _inventoryType.Craft)
                {
                    CompileCraftUnitsInfo();
                }
            }
            if (_inventory.CORE.UI._activeType == _inventoryType.Craft)
            {
                CompileCraftUnitsInfo();
            }
        }

        /// <summary>
        /// Redraws the tile from ITEM. It first hides every overlay and badge, so nothing from a
        /// previous item stays visible. It then takes one of two branches on `_myPanel._itsCraft`.
        /// The normal branch sets the icon, the price box, a units label built by overriding rules,
        /// and durability or reward badges. The craft branch shows the data's `_globalResources`
        /// icon, learn and level overlays and the output unit count, then resets the craft count.
        /// </summary>
        public void UpdateData()
        {
            _learnOverlay.SetActive(false);
            _learnPosible.SetActive(false);
            UI_ExchangePanel.SetActive(false);
            UI_RewardPanel.SetActive(false);
            // The perk panel is shown only for perk items. CompilePerkInfo fills in its contents.
            UI_PerksPanel.SetActive(ITEM.AID_ITEM_DATA._itemFamily == _item_Family.perkItem);
            _durability.gameObject.SetActive(false);
            _equiped.SetActive(false);

            // CompilePerkInfo tints the icon orange or dark gray, so the tint is reset here.
            // Otherwise a reused slot would keep the last perk's color.
            _ico.color = Color.white;

            if (!_inventory._myUI._myPanel._itsCraft)
            {
                // The sprite is replaced only when the item reports an icon, using the icon
                // variant for the item's current liquid.
                if (ITEM.AID_ITEM_DATA.ExistIco())
                {
                    _ico.sprite = ITEM.AID_ITEM_DATA.GetIco(ITEM.AID_liquidType);
                }
                TradeSlotInfo();

                // PANEL X UNITS 

                if (ITEM.AID_ITEM_DATA._itemFamily != _item_Family.weapon)
                {
                    // The units label is built by rules applied in order, each overriding the one
                    // before. A non-weapon shows its count only above 1. An unlimited stack always
                    // shows its count. A perk shows nothing. In a trader inventory it shows the
                    // count only for stack-limited items. Example: an unlimited stack of 1 gives
                    // "1", but in a trader inventory without a stack limit the same item gives "".
                    // The compiled name is then appended.
                    _units.text = ITEM.AID_Units > 1 ? ITEM.AID_Units.ToString() : "";
                }

                // overide unlimited stuf
                if (ITEM.AID_ITEM_DATA.unlimitedStack)
                {
                    _units.text = ITEM.AID_Units.ToString();
                }

                if (ITEM.AID_ITEM_DATA._itemFamily == _item_Family.perkItem)
                {
                    _units.text = "";
                }

                if (_inventory.TYPE == _inventoryType.Trader)
                {
                    _units.text = "";
                    if (ITEM.AID_ITEM_DATA.ItsStackLimit())
                    {
                        _units.text = ITEM.AID_Units.ToString();

                    }
                }

                // `+=` appends the compiled name after whatever count text the rules above left.
                _units.text += A_Item.NameCompile(_inventory.CORE, ITEM, null, ITEM.AID_ITEM_DATA, true, true);

                if (ITEM.AID_ITEM_DATA._itemFamily == _item_Family.weapon)
                {
                    // Weapons get the equipped marker and durability bar only when weapon slot
                    // data is attached. Without it, both stay hidden as set at the top.
                    if (ITEM.AID_weaponSlotData != null)
                    {
                        _equiped.SetActive(ITEM.AID_weaponSlotData._active);
                        _inventory.CORE.UI.ApplyImageField(ITEM.AID_Durability, _durability, true, true);
                        _durability.gameObject.SetActive(true);
                    }
                }

                if (ITEM.AID_ITEM_DATA._itemFamily == _item_Family.armor)
                {
                    // Armor uses the item's own AID_Equiped flag for the marker, and always shows
                    // durability.
                    _equiped.SetActive(ITEM.AID_Equiped);
                    _inventory.CORE.UI.ApplyImageField(ITEM.AID_Durability, _durability, true, true);
                    _durability.gameObject.SetActive(true);
                }

                // Any item that consumes durability also shows the bar, whatever its family.
                if (ITEM.AID_ITEM_DATA.consumeDurability)
                {
                    _inventory.CORE.UI.ApplyImageField(ITEM.AID_Durability, _durability, true, true);
                    _durability.gameObject.SetActive(true);
                }

                // Craft reward tiles show the required level and unit count in their own panel and
                // clear the normal units label. The done marker appears when the current faction
                // level minus 1 reaches the reward level. Example: faction level 4 with reward
                // level 3 gives 3 >= 3, so it is shown; faction level 3 gives 2 >= 3, so it is
                // hidden.
                if (ITEM.CraftRewardLevel > 0)
                {
                    UI_RewardLvDone.SetActive(_inventory.CORE.UI.Craft._curCraftFactionLevel - 1 >= ITEM.CraftRewardLevel);

                    UI_RewardLevel.text = ITEM.CraftRewardLevel.ToString();
                    UI_RewardUnits.text = ITEM.AID_Units.ToString();

                    _units.text = "";

                    UI_RewardPanel.SetActive(true);
                }
            }

            // The craft branch draws the `_globalResources` data instead of the item's own data.
            if (_inventory._myUI._myPanel._itsCraft)
            {
                // ico
                if (ITEM.AID_ITEM_DATA.ExistIco(true)) { _ico.sprite = ITEM.AID_ITEM_DATA.GetIco(ITEM.AID_ITEM_DATA._globalResources._liquid, true); }
                // When that data has a liquid, this writes to ITEM itself, not only to the
                // display: capacity is set to the maximum and the liquid type is copied onto the
                // item.
                if (ITEM.AID_ITEM_DATA._globalResources._liquid != _liquidType.None)
                {
                    ITEM.AID_CurCapacity = ITEM.AID_MaxCapacity;
                    ITEM.AID_liquidType = ITEM.AID_ITEM_DATA._globalResources._liquid;
                }
                // UNITS 
                if (ITEM.AID_ITEM_DATA.requireLearn)
                {
                    // Learned blueprints are looked up by the data asset's name in the player's
                    // learnedBP collection.
                    if (!_inventory.CORE.PlayerStats.SKILLS.learnedBP.Contains(ITEM.AID_ITEM_DATA.name))
                    {
                        _learnPosible.SetActive(true);
                    }
                    else
                    {
                        _learnPosible.SetActive(false);
                    }
                }
                // Only the first entry of Inventory_Action is checked, so a craftable item needs
                // at least one action. When the levels are not met, the level overlay replaces the
                // learn marker, so at most one of them is visible. `_craftLv` is cleared in both
                // cases.
                if (_inventory.CORE.UI.Craft.RequiredCraftLevels(ITEM.AID_ITEM_DATA.Inventory_Action[0]._requiredItems))
                {
                    _learnOverlay.SetActive(false);
                    _craftLv.text = "";
                }
                else
                {
                    _learnPosible.SetActive(false);
                    _learnOverlay.SetActive(true);
                    _craftLv.text = "";
                }
                // The label is empty whenever either overlay is visible. Otherwise the output
                // count `_wo_units` is shown only above 1. Example: `_wo_units` 5 with no overlay
                // gives "5"; 1 gives "".
                _units.text = (_learnOverlay.activeSelf || _learnPosible.activeSelf ? "" : (ITEM.AID_ITEM_DATA._wo_units > 1 ? ITEM.AID_ITEM_DATA._wo_units.ToString() : ""));

                if (_specialCraftReward)
                {
                    // Shows the reputation points and the "+" reward that
                    // GetRewardReputationFromPoints computes from those same points.
                    UI_ExchangePoints.text = ITEM.AID_ITEM_DATA.SCR_ItemReputationValue.ToString();
                    UI_ExchangeReputation.text = "+" + ITEM.AID_ITEM_DATA.SCR_Reputation.GetRewardReputationFromPoints(ITEM.AID_ITEM_DATA.SCR_ItemReputationValue);

                    UI_ExchangePanel.SetActive(true);
                }

                // Each redraw of a craft slot starts the craft count at 1 again. The cache is left
                // as it is, so the next frame in a craft view sees the change and recompiles.
                ResetCraftUnits();


            }

        }
        /// <summary>
        /// Refreshes only the durability bar after durability changes, without a full UpdateData.
        /// It always makes the bar visible, even for items whose tile would otherwise hide it.
        /// </summary>
        public void UpdateDurability()
        {
            _inventory.CORE.UI.ApplyImageField(ITEM.AID_Durability, _durability, true, true);
            _durability.gameObject.SetActive(true);
        }

        /// <summary>
        /// Runs only in trader mode. The price formula depends on which inventory owns this slot.
        /// The trader's own shop uses CompileBuyPrice with 0 units and the trader factor. BuyBack
        /// and the player's storage use CompileSellPrice with the item's durability and units.
        /// Index 2 of the result is always the one-unit text. The stack text uses index 3 in the
        /// shop and index 4 in the other two.
        /// </summary>
        void TradeSlotInfo()
        {

            // box
            if (_inventory.CORE.UI._activeType == _inventoryType.Trader)
            {
                // Change for TWO TRADE BOX system...
                _tradeBoxText.text = A_Item.NameCompile(_inventory.CORE, ITEM, null, ITEM.AID_ITEM_DATA, true, false);
                // The stack label is hidden first, so that a value from a previous item does not
                // linger when the branch below does not re-show it.
                RenroRix_tool_vars.ActiveObject(_tradeBoxTextStackNew.gameObject, false);

                // The factor comes from the trader of the storage box being used, so
                // ActiveStorageBoxInteractGO and its TRADER must be set whenever trader mode is
                // active.
                var traderKoef = _inventory.CORE.UI.ActiveStorageBoxInteractGO.TRADER.GetTraderKoef(ITEM.AID_ITEM_DATA);

                if (_inventory.TYPE == _inventoryType.Trader)
                {
                    // TARDER shop storage...
                    var buySpec = ITEM.AID_ITEM_DATA.CompileBuyPrice(ITEM.AID_ITEM_DATA, 0, traderKoef);

                    if (ITEM.AID_ITEM_DATA._itemFamily == _item_Family.ammo)
                    {
                        // Ammo's one-unit shop price is multiplied by PriceBuyOneItemStackUnits.
                        // Example: a base of 3 and a multiplier of 10 display 30.
                        buySpec[2] = buySpec[2] * ITEM.AID_ITEM_DATA.PriceBuyOneItemStackUnits;

                    }

                    _tradeBoxTextOneUnitNew.text = buySpec[2].ToString();
                    // Shop and buy-back slots show the stack price only for stack-limited items.
                    // Player slots below show it whenever they hold more than one unit.
                    if (ITEM.AID_ITEM_DATA.ItsStackLimit())
                    {
                        _tradeBoxTextStackNew.text = "<size=12>Stack: </size>" + buySpec[3];
                        RenroRix_tool_vars.ActiveObject(_tradeBoxTextStackNew.gameObject, true);
                    }
                }
                else if (_inventory.TYPE == _inventoryType.BuyBack)
                {
                    // TARDER BUY BACK SPECIfIC
                    var buySpec = ITEM.AID_ITEM_DATA.CompileSellPrice(ITEM.AID_ITEM_DATA, ITEM.AID_Durability, ITEM.AID_Units, traderKoef, _inventory.CORE);

                    _tradeBoxTextOneUnitNew.text = buySpec[2].ToString();
                    if (ITEM.AID_ITEM_DATA.ItsStackLimit())
                    {
                        _tradeBoxTextStackNew.text = "<size=12>Stack: </size>" + buySpec[4];
                        RenroRix_tool_vars.ActiveObject(_tradeBoxTextStackNew.gameObject, true);
                    }
                }
                else
                {
                    // PLAYER storage...
                    var buySpec = ITEM.AID_ITEM_DATA.CompileSellPrice(ITEM.AID_ITEM_DATA, ITEM.AID_Durability, ITEM.AID_Units, traderKoef, _inventory.CORE);

                    _tradeBoxTextOneUnitNew.text = buySpec[2].ToString();
                    if (ITEM.AID_Units > 1)
                    {
                        _tradeBoxTextStackNew.text = "<size=12>Stack: </size>" + buySpec[4];
                        RenroRix_tool_vars.ActiveObject(_tradeBoxTextStackNew.gameObject, true);
                    }
                }
                RenroRix_tool_vars.ActiveObject(_tradeBoxNEW, true);


            }
        }

        /// <summary>
        /// Empties the slot: drops the item, shows the empty icon, and clears text, badges and
        /// price box. After this, Update's trader block and input handling skip the slot, because
        /// ITEM is null.
        /// </summary>
        public void ClearData()
        {
            ITEM = null;
            _ico.sprite = _inventory._myUI._cleanIco;
            _units.text = "";
            _craftLv.text = "";
            _durability.gameObject.SetActive(false);
            _equiped.SetActive(false);
            RenroRix_tool_vars.ActiveObject(_tradeBoxNEW, false);
        }
        /// <summary>
        /// Fills the shared detail panel from this slot. The early returns for an inactive slot or
        /// a null item leave `_selected` false. The panel content follows the order below: name and
        /// description, stack limit, stat bars, durability, weapon stats, quick action label, price
        /// values, bottom buttons, perk data. Only after all of that is the slot marked selected.
        /// </summary>
        public void Select()
        {
            if (_debug) { Debug.Log("Select() Call" + Time.realtimeSinceStartup); }
            // DeSelectAll always returns true, so this block always runs. It is still where the
            // other slots get deselected before this one fills the panel they share.
            if (DeSelectAll(this))
            {
                if (_debug) { Debug.Log("Select() start" + Time.realtimeSinceStartup); }
                _inventory.CORE.UI.UI_PlayerBackpack_Gamepad.SetActive(false);
                _inventory.CORE.UI.UI_PlayerBackpack_Keyboard.SetActive(false);

                // An inactive slot hides the shared panel, which a previous selection may have
                // left open, and stops there.
                if (!_active) { _inventory._myUI._myPanel.gameObject.SetActive(false); return; }

                _lem.SetActive(true);

                if (ITEM == null) { return; }
                if (ITEM.AID_ITEM_DATA == null) { return; }

                if (_inventory.CORE.UI._activeType == _inventoryType.Trader)
                {
                    RenroRix_tool_vars.ActiveObject(_tradeBox, true);
                }

                // The craft panel describes the `_globalResources` data, while the unit count
                // still comes from ITEM. Prices below use this pair.
                SO_Item_Data _correctITEM_DATA = ITEM.AID_ITEM_DATA;
                int _correctITEM_UNITS = ITEM.AID_Units;

                if (_inventory._myUI._myPanel._itsCraft) { _correctITEM_DATA = ITEM.AID_ITEM_DATA._globalResources; }

                if (_correctITEM_DATA.ExistIco())
                {
                    if (_inventory._myUI._myPanel._itsCraft)
                    {
                        _inventory._myUI._myPanel._itemPanel_Ico.sprite = _correctITEM_DATA.GetIco(_correctITEM_DATA._liquid, false);
                    }
                    else
                    {
                        _inventory._myUI._myPanel._itemPanel_Ico.sprite = _correctITEM_DATA.GetIco(ITEM.AID_liquidType, false);
                    }
                }

                _inventory._myUI._myPanel._itemPanel_itemName.text = A_Item.NameCompile(_inventory.CORE, ITEM, null, _correctITEM_DATA, true, false);
                // The description comes from the language options for the selected data and
                // language code.
                _inventory._myUI._myPanel._itemPanel_itemInfo.text = RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.LANGUAGE.GetItemTranslate(_correctITEM_DATA, false, RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.LNG);
                if (!_inventory._myUI._myPanel._itsCraft)
                {
                    _inventory._myUI._myPanel._itemPanel_stackInfo.text = "";
                    // The line is shown only for stack-limited items without an unlimited stack.
                    // In the non-craft panel, `_correctITEM_DATA` and ITEM.AID_ITEM_DATA are the
                    // same object.
                    if (_correctITEM_DATA.ItsStackLimit() & !ITEM.AID_ITEM_DATA.unlimitedStack) { _inventory._myUI._myPanel._itemPanel_stackInfo.text = "STACK LIMIT - " + _correctITEM_DATA.GetStackLimit(); }
                }

                // EFFECTS LOAD...
                SO_ItemMaterialBonus _buff = _A_GameLogic.GetCorrectBonusMat(ITEM, null, _inventory._myUI._myPanel._itsCraft ? ITEM.AID_ITEM_DATA : null, _inventory._myUI._myPanel._itsCraft ? true : false);
                // In the craft panel, the bonus lookup is given the item's own data and true;
                // otherwise it gets null and false. A null result hides every stat bar in the else
                // branch. The five main bars set fillClockwise from the sign, so a negative value
                // fills the other way while the bar length uses the absolute value.
                if (_buff != null)
                {
                    // difreet color fill when negative
                    _inventory._myUI._myPanel.HP.FillBar.fillClockwise = _buff.HP >= 0 ? true : false;
                    _inventory._myUI._myPanel.HP_OverTime.FillBar.fillClockwise = _buff.HP_OverTime >= 0 ? true : false;
                    _inventory._myUI._myPanel.UNAVA.FillBar.fillClockwise = _buff.Unava >= 0 ? true : false;
                    _inventory._myUI._myPanel.HLAD.FillBar.fillClockwise = _buff.Hlad >= 0 ? true : false;
                    _inventory._myUI._myPanel.ZIZEN.FillBar.fillClockwise = _buff.Zizen >= 0 ? true : false;

                    // HP
                    _inventory._myUI._myPanel.HP.UpdateFillBar(Mathf.Abs(_buff.HP), true, _buff.HP > 0 ? "<color=#" + RenroRix_tool_vars.StringColorGREEN + ">+ " + _buff.HP + "</color>" : _buff.HP < 0 ? "<color=#" + RenroRix_tool_vars.StringColorRED + ">- " + Mathf.Abs(_buff.HP) + "</color>" : "");
                    // HP over time
                    _inventory._myUI._myPanel.HP_OverTime.UpdateFillBar(Mathf.Abs(_buff.HP_OverTime + _buff.HP), true, _buff.HP_OverTime > 0 ? "<color=#" + RenroRix_tool_vars.StringColorORANGE + ">+ " + _buff.HP_OverTime + "</color>" : _buff.HP_OverTime < 0 ? "<color=#" + RenroRix_tool_vars.StringColorORANGE + ">- " + Mathf.Abs(_buff.HP_OverTime) + "</color>" : "");
                    // Unava
                    _inventory._myUI._myPanel.UNAVA.UpdateFillBar(Mathf.Abs(_buff.Unava), true, _buff.Unava > 0 ? "<color=#" + RenroRix_tool_vars.StringColorGREEN + ">+ " + _buff.Unava + "</color>" : _buff.Unava < 0 ? "<color=#" + RenroRix_tool_vars.StringColorRED + ">- " + Mathf.Abs(_buff.Unava) + "</color>" : "");
                    // Hlad
                    _inventory._myUI._myPanel.HLAD.UpdateFillBar(Mathf.Abs(_buff.Hlad), true, _buff.Hlad > 0 ? "<color=#" + RenroRix_tool_vars.StringColorGREEN + ">+ " + _buff.Hlad + "</color>" : _buff.Hlad < 0 ? "<color=#" + RenroRix_tool_vars.StringColorRED + ">- " + Mathf.Abs(_buff.Hlad) + "</color>" : "");
                    // Zizen
                    _inventory._myUI._myPanel.ZIZEN.UpdateFillBar(Mathf.Abs(_buff.Zizen), true, _buff.Zizen > 0 ? "<color=#" + RenroRix_tool_vars.StringColorGREEN + ">+ " + _buff.Zizen + "</color>" : _buff.Zizen < 0 ? "<color=#" + RenroRix_tool_vars.StringColorRED + ">- " + Mathf.Abs(_buff.Zizen) + "</color>" : "");

                    // Labels are green "+ n" for positive values, red "- n" for negative ones and
                    // empty for zero; the over-time label is orange for both signs. The over-time
                    // bar length is the absolute value of the over-time and instant HP added
                    // together. Example: HP 10 and over time 5 give length 15 with label "+ 5". A
                    // bar whose value is exactly zero is hidden.
                    _inventory._myUI._myPanel.HP.gameObject.SetActive(_buff.HP == 0 ? false : true);
                    _inventory._myUI._myPanel.HP_OverTime.gameObject.SetActive(_buff.HP_OverTime == 0 ? false : true);
                    _inventory._myUI._myPanel.UNAVA.gameObject.SetActive(_buff.Unava == 0 ? false : true);
                    _inventory._myUI._myPanel.HLAD.gameObject.SetActive(_buff.Hlad == 0 ? false : true);
                    _inventory._myUI._myPanel.ZIZEN.gameObject.SetActive(_buff.Zizen == 0 ? false : true);

                    // SICK
                    if (_buff.Poison > 0)
                    {
                        // POISON, RESIST_CHLAD, RESIST_HORKO and ARMOR are shown only for strictly
                        // positive values. Zero and negative values hide them.
                        _inventory._myUI._myPanel.POISON.UpdateFillBar(_buff.Poison, true, _buff.Poison + "%");
                        _inventory._myUI._myPanel.POISON.gameObject.SetActive(true);
                    }
                    else
                    {
                        _inventory._myUI._myPanel.POISON.gameObject.SetActive(false);
                    }
                    if (_buff.ZimaResist > 0)
                    {
                        _inventory._myUI._myPanel.RESIST_CHLAD.UpdateFillBar(_buff.ZimaResist, true, "+ " + _buff.ZimaResist);
                        _inventory._myUI._myPanel.RESIST_CHLAD.gameObject.SetActive(true);
                    }
                    else
                    {
                        _inventory._myUI._myPanel.RESIST_CHLAD.gameObject.SetActive(false);
                    }
                    if (_buff.HorkoResist > 0)
                    {
                        // The bar's x position is set to 90 when the ZimaResist bar is shown too,
                        // otherwise to 0. The y position is kept from the current anchored
                        // position, which is read into the scratch field resHorkoPos.
                        resHorkoPos = _inventory._myUI._myPanel.RESIST_HORKO.GetComponent<RectTransform>().anchoredPosition;
                        resHorkoPos.x = _buff.ZimaResist > 0 ? 90 : 0;
                        _inventory._myUI._myPanel.RESIST_HORKO.GetComponent<RectTransform>().anchoredPosition = resHorkoPos;

                        _inventory._myUI._myPanel.RESIST_HORKO.UpdateFillBar(_buff.HorkoResist, true, "+ " + _buff.HorkoResist);
                        _inventory._myUI._myPanel.RESIST_HORKO.gameObject.SetActive(true);
                    }
                    else
                    {
                        _inventory._myUI._myPanel.RESIST_HORKO.gameObject.SetActive(false);
                    }
                    if (_buff.Armor > 0)
                    {
                        _inventory._myUI._myPanel.ARMOR.UpdateFillBar(_buff.Armor, true, _buff.Armor + "%");
                        _inventory._myUI._myPanel.ARMOR.gameObject.SetActive(true);
                    }
                    else
                    {
                        _inventory._myUI._myPanel.ARMOR.gameObject.SetActive(false);
                    }

                }
                else
                {
                    // whitout any bonus or penalty...

                    _inventory._myUI._myPanel.HP.gameObject.SetActive(false);
                    _inventory._myUI._myPanel.HP_OverTime.gameObject.SetActive(false);
                    _inventory._myUI._myPanel.UNAVA.gameObject.SetActive(false);
                    _inventory._myUI._myPanel.HLAD.gameObject.SetActive(false);
                    _inventory._myUI._myPanel.ZIZEN.gameObject.SetActive(false);

                    _inventory._myUI._myPanel.POISON.gameObject.SetActive(false);
                    _inventory._myUI._myPanel.RESIST_CHLAD.gameObject.SetActive(false);
                    _inventory._myUI._myPanel.RESIST_HORKO.gameObject.SetActive(false);
                    _inventory._myUI._myPanel.ARMOR.gameObject.SetActive(false);
                }

                // DURABILITY
                if (ITEM.AID_ITEM_DATA.consumeDurability || ITEM.AID_ITEM_DATA._itemFamily == _item_Family.armor || ITEM.AID_ITEM_DATA._itemFamily == _item_Family.weapon)
                {
                    // Shown for items that consume durability, armor and weapons. "F0" rounds to a
                    // whole number, so 73.6 is shown as "74%". The repair text is cleared here and
                    // filled further down only for damaged weapons.
                    _inventory.CORE.UI.ApplyImageField(ITEM.AID_Durability, _inventory._myUI._myPanel.DURABILITY_Image, true);
                    _inventory._myUI._myPanel.DURABILITY_Value.text = ITEM.AID_Durability.ToString("F0") + "%";
                    _inventory._myUI._myPanel.DURABILITY_RepairValue.text = "";

                    _inventory._myUI._myPanel.DURABILITY.SetActive(true);
                }
                else
                {
                    _inventory._myUI._myPanel.DURABILITY.SetActive(false);
                }

                // WEAPON INFO
                if (ITEM.AID_ITEM_DATA._itemFamily == _item_Family.weapon)
                {
                    // OWERWRITE WEAPON INFO
                    string _pocetKulet = ITEM.AID_ITEM_DATA.MAT_Bonus.PocetKulet > 1 ? " x " + ITEM.AID_ITEM_DATA.MAT_Bonus.PocetKulet : "";
                    // The damage label is the base damage, then " x PocetKulet" when that is above
                    // 1, then " x " and the ammo's damage when ammo is set. Example: Damage 12,
                    // PocetKulet 6 and ammo damage 3 give "12 x 6 x 3". The bar value is Damage
                    // times 10, so 12 gives 120.
                    string _ammoBonus = ITEM.AID_ITEM_DATA.MAT_Bonus.Ammo == null ? "" : " x " + ITEM.AID_ITEM_DATA.MAT_Bonus.Ammo.MAT_Bonus.Damage;

                    _inventory._myUI._myPanel.W_Damage.UpdateFillBar(ITEM.AID_ITEM_DATA.MAT_Bonus.Damage * 10, true, "Damage", true, ITEM.AID_ITEM_DATA.MAT_Bonus.Damage + _pocetKulet + _ammoBonus);
                    _inventory._myUI._myPanel.W_Accuracy.UpdateFillBar(ITEM.AID_ITEM_DATA.MAT_Bonus.Accuracy * 10, true, "Accuracy", true, ITEM.AID_ITEM_DATA.MAT_Bonus.Accuracy + "");
                    _inventory._myUI._myPanel.W_RateOfFire.UpdateFillBar(ITEM.AID_ITEM_DATA.MAT_Bonus.RateOfFire * 10, true, "Rate of Fire", true, ITEM.AID_ITEM_DATA.MAT_Bonus.RateOfFire + "");
                    _inventory._myUI._myPanel.W_Handling.UpdateFillBar(ITEM.AID_ITEM_DATA.MAT_Bonus.Handling * 10, true, "Handling", true, ITEM.AID_ITEM_DATA.MAT_Bonus.Handling + "");

                    if (ITEM.AID_ITEM_DATA.MAT_Bonus.Ammo != null)
                    {
                        // The ammo bar uses twice the capacity as its value and is labelled with
                        // the ammo's system name. It is hidden when the weapon has no ammo.
                        _inventory._myUI._myPanel.W_Ammo.UpdateFillBar(ITEM.AID_ITEM_DATA.MAT_Bonus.AmmoCapacity * 2, true, ITEM.AID_ITEM_DATA.MAT_Bonus.Ammo._systemName, true, ITEM.AID_ITEM_DATA.MAT_Bonus.AmmoCapacity + "");
                        RenroRix_tool_vars.ActiveObject(_inventory._myUI._myPanel.W_Ammo.gameObject, true);
                    }
                    else
                    {
                        RenroRix_tool_vars.ActiveObject(_inventory._myUI._myPanel.W_Ammo.gameObject, false);
                    }

                    // Stats are hidden for the buildingTool subfamily, even though the bars above
                    // were already filled.
                    _inventory._myUI._myPanel.WeaponsStatsContainer.SetActive(ITEM.AID_ITEM_DATA._itemSpecialFamily == _item_subFamily.buildingTool ? false : true);
                    // final touch
                    if (RenroRix_tool_vars.GetCore().GAME_SETUP.GetRepairAction(ITEM) != null)
                    {
                        // Repair text appears only when a repair action exists and durability is
                        // below 100. It uses the first required item, the cost returned by
                        // CalculateWeaponArmorRepaiResources and the player's count of that item.
                        // Example output: "The repair requires 4 pcs X you have 9".
                        if (ITEM.AID_Durability < 100)
                        {
                            // repair price
                            string _itemName = RenroRix_tool_vars.GetCore().GAME_SETUP.GetRepairAction(ITEM)._requiredItems[0]._item._systemName;
                            int _repairCost = RenroRix_tool_vars.GetCore().GAME_SETUP.CalculateWeaponArmorRepaiResources(ITEM.AID_Durability, RenroRix_tool_vars.GetCore().GAME_SETUP.GetRepairAction(ITEM)._requiredItems[0]._units);
                            int _repairItemPocet = RenroRix_tool_vars.GetCore().GAME_SETUP.CountItems(RenroRix_tool_vars.GetCore().GAME_SETUP.GetRepairAction(ITEM)._requiredItems[0]._item, RenroRix_tool_vars.GetCore().UI.GlobalResources);
                            _inventory._myUI._myPanel.DURABILITY_RepairValue.text = "The repair requires " + _repairCost + " pcs " + _itemName + " you have " + _repairItemPocet;
                        }
                    }

                }
                else
                {
                    _inventory._myUI._myPanel.WeaponsStatsContainer.SetActive(false);
                }

                // Quick Eat / Drink /Deconstruct
                if (_inventory.CORE.UI._activeType == _inventoryType.StorageBox | _inventory.CORE.UI._activeType == _inventoryType.Bank | _inventory.CORE.UI._activeType == _inventoryType.MailBox)
                {
                    if (ITEM.AID_ITEM_DATA._itemFamily == _item_Family.Eatable)
                    {
                        // In StorageBox, Bank and MailBox views, the fourth bottom button on both
                        // bars is relabelled EAT, DRINK or SCRAP. The non-short-circuit `|`
                        // evaluates all three comparisons.
                        _inventory.CORE.UI.UI_BottomGamepadButtons[3]._text.text = _inventory.CORE.UI.UI_BottomKeyboardButtons[3]._text.text = "EAT";
                    }
                    else
                        if (ITEM.AID_ITEM_DATA._itemFamily == _item_Family.Drinkable)
                    {
                        _inventory.CORE.UI.UI_BottomGamepadButtons[3]._text.text = _inventory.CORE.UI.UI_BottomKeyboardButtons[3]._text.text = "DRINK";
                    }
                    else
                    {
                        _inventory.CORE.UI.UI_BottomGamepadButtons[3]._text.text = _inventory.CORE.UI.UI_BottomKeyboardButtons[3]._text.text = "SCRAP";
                    }
                }

                // Value / Trader
                bool _enableValuePanel = true;

                // The value panel stays off in the GlobalResource and Craft sub-views and for perk
                // items.
                if (_inventory.CORE.UI._activeSubType == _inventoryType.GlobalResource) { _enableValuePanel = false; }
                if (_inventory.CORE.UI._activeSubType == _inventoryType.Craft) { _enableValuePanel = false; }
                if (ITEM.AID_ITEM_DATA._itemFamily == _item_Family.perkItem) { _enableValuePanel = false; }

                if (_enableValuePanel)
                {

                    // The factor stays at 1 outside trader mode, so the default sell price is
                    // computed without a trader's adjustment.
                    float _traderKoef = 1;
                    if (_inventory.CORE.UI._activeType == _inventoryType.Trader)
                    {
                        _traderKoef = _inventory.CORE.UI.ActiveStorageBoxInteractGO.TRADER.GetTraderKoef(_correctITEM_DATA);
                    }

                    int[] _sellPrice = _correctITEM_DATA.CompileSellPrice(_correctITEM_DATA, ITEM.AID_Durability, _correctITEM_UNITS, _traderKoef, _inventory.CORE);

                    _inventory._myUI._myPanel.VALUE_Title.text = "Default selling price:";
                    _inventory._myUI._myPanel.VALUE_StoreTitle.text = "Selling price in this store:";

                    // Inside the trader's own inventory, the sell price is replaced by the buy
                    // price for the held units, and both titles switch to "buying".
                    if (_inventory.TYPE == _inventoryType.Trader)
                    {
                        _sellPrice = _correctITEM_DATA.CompileBuyPrice(_correctITEM_DATA, _correctITEM_UNITS, _inventory.CORE.UI.ActiveStorageBoxInteractGO.TRADER.GetTraderKoef(_correctITEM_DATA));
                        _inventory._myUI._myPanel.VALUE_Title.text = "Default buying price:";
                        _inventory._myUI._myPanel.VALUE_StoreTitle.text = "Buying price in this store:";
                    }

                    // The store row exists only in trader mode. A stack-limited item shows indexes
                    // 2, 3 and 4. Any other item shows index 2 in all three fields. The default
                    // row below follows the same pattern with indexes 0, 1 and 5.
                    if (_inventory.CORE.UI._activeType == _inventoryType.Trader)
                    {
                        _inventory._myUI._myPanel.VALUE_StoreOne.text = _sellPrice[2].ToString();
                        _inventory._myUI._myPanel.VALUE_StoreStack.text = _correctITEM_DATA.ItsStackLimit() ? _sellPrice[3].ToString() : _sellPrice[2].ToString();
                        _inventory._myUI._myPanel.VALUE_StoreThis.text = _correctITEM_DATA.ItsStackLimit() ? _sellPrice[4].ToString() : _sellPrice[2].ToString();
                    }

                    _inventory._myUI._myPanel.VALUE_One.text = _sellPrice[0].ToString();
                    _inventory._myUI._myPanel.VALUE_Stack.text = _correctITEM_DATA.ItsStackLimit() ? _sellPrice[1].ToString() : _sellPrice[0].ToString();
                    _inventory._myUI._myPanel.VALUE_This.text = _correctITEM_DATA.ItsStackLimit() ? _sellPrice[5].ToString() : _sellPrice[0].ToString();

                    // The stack rows are shown only for stack-limited items. The "this" rows
                    // follow the same rule, except in the craft panel, which always hides them.
                    foreach (GameObject _go in _inventory._myUI._myPanel.VALUE_GO_Stack)
                    {
                        _go.SetActive(_correctITEM_DATA.ItsStackLimit() ? true : false);
                    }
                    foreach (GameObject _go in _inventory._myUI._myPanel.VALUE_GO_This)
                    {
                        if (!_inventory._myUI._myPanel._itsCraft)
                        {
                            _go.SetActive(_correctITEM_DATA.ItsStackLimit() ? true : false);
                        }
                        if (_inventory._myUI._myPanel._itsCraft)
                        {
                            _go.SetActive(false);
                        }
                    }

                    // The store block is visible only in trader mode, matching the only case where
                    // its fields are filled.
                    _inventory._myUI._myPanel.VALUE_Store.SetActive(_inventory.CORE.UI._activeType == _inventoryType.Trader ? true : false);

                }
                _inventory._myUI._myPanel.VALUE.SetActive(_enableValuePanel);

                // call bottom buttons info...
                _inventory._myUI._myPanel.HideCollectiblesData();
                // The panel stays visible only in Backpack and Craft views. Any other view hides
                // it after filling it. In the backpack's non-Craft sub-view, the bottom bar gets
                // the item's action buttons; the craft views get the craft controls.
                if (_inventory.CORE.UI._activeType == _inventoryType.BackPack)
                {
                    if (_inventory.CORE.UI._activeSubType != _inventoryType.Craft)
                    {
                        CompileActionsBackPackButtonInfo();
                        _inventory._myUI._myPanel.gameObject.SetActive(true);
                    }
                    else
                    {
                        CompileCraftInfo();
                        _inventory._myUI._myPanel.gameObject.SetActive(true);
                    }
                }
                else if (_inventory.CORE.UI._activeType == _inventoryType.Craft)
                {
                    CompileCraftInfo();
                    _inventory._myUI._myPanel.gameObject.SetActive(true);
                }
                else
                {
                    _inventory._myUI._myPanel.gameObject.SetActive(false);
                }

                // Perk items fill the perk section. All other items hide it, so no data from a
                // previous perk remains.
                if (ITEM.AID_ITEM_DATA._itemFamily == _item_Family.perkItem)
                {
                    CompilePerkInfo();
                }
                else
                {
                    _inventory._myUI._myPanel.HidePerksData();
                }

                // This is the only place `_selected` becomes true, which starts Update's input
                // polling for this slot.
                _selected = true;
                if (_debug) { Debug.Log("Select() end" + Time.realtimeSinceStartup); }
            }
        }

        /// <summary>
        /// Only the count is reset. The cache keeps its value, so CompileCraftUnitsInfo notices the
        /// difference and recompiles the craft info.
        /// </summary>
        public void ResetCraftUnits()
        {
            _craftUnits = 1;
        }

        /// <summary>
        /// With a gamepad this does nothing and the other slots keep their state. With any other
        /// controller it deselects every slot in `_myUI._slots` except `_ignore`. It returns true
        /// in every case.
        /// </summary>
        bool DeSelectAll(A_UI_ItemSlot _ignore = null)
        {
            if (_inventory.CORE.A_CORE.OPTIONS.CONTROLLER != A_Core_Logic.Controllers.GAMEPAD)
            {
                foreach (A_UI_ItemSlot _slot in _inventory._myUI._slots)
                {
                    if (_ignore != _slot)
                    {
                        _slot.DeSelect();
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Hides the highlight, the trade box, the shared detail panel and both backpack button
        /// bars. It stops this slot's coroutines, which ends a running KeyPresedCall, and clears
        /// the typing state, so a number typed here does not carry over to the next slot. Because
        /// it hides the shared panel, Select deselects the other slots before filling that panel.
        /// </summary>
        public void DeSelect()
        {
            if (_debug) { Debug.Log("DeSelect() start" + Time.realtimeSinceStartup); }
            _selected = false;
            _lem.SetActive(false);
            _tradeBox.SetActive(false);
            _inventory._myUI._myPanel.gameObject.SetActive(false);
            _inventory.CORE.UI.UI_PlayerBackpack_Gamepad.SetActive(false);
            _inventory.CORE.UI.UI_PlayerBackpack_Keyboard.SetActive(false);
            StopAllCoroutines();
            _craftUnitsKeyPressedWait = false;
            _craftUnitsKeyPressed = 0;
            if (_debug) { Debug.Log("DeSelect() end" + Time.realtimeSinceStartup); }
        }

        /// <summary>
        /// Scratch value used by Select to reposition the RESIST_HORKO bar.
        /// </summary>
        private Vector2 resHorkoPos;

        /// <summary>
        /// Hides the generic bottom bars and shows the backpack bar for the current controller.
        /// When CompileInventorysBottomsButtons_ShowHide(false) returns true, each action that
        /// passes CanCompileInventoryAction writes its upper-cased name into the button slot for
        /// its key: primary 0, secondary 1, secondary2 2, secondary3 3. Both bars' labels are set,
        /// and a later action with the same key overwrites an earlier one.
        /// </summary>
        void CompileActionsBackPackButtonInfo()
        {
            _inventory.CORE.UI.UI_Bottom_Gamepad.SetActive(false);
            _inventory.CORE.UI.UI_Bottom_Keyboard.SetActive(false);
            _inventory.CORE.UI.UI_PlayerBackpack_Gamepad.SetActive(_inventory.CORE.A_CORE.OPTIONS.CONTROLLER != A_Core_Logic.Controllers.KEYBOARD ? true : false);
            _inventory.CORE.UI.UI_PlayerBackpack_Keyboard.SetActive(_inventory.CORE.A_CORE.OPTIONS.CONTROLLER == A_Core_Logic.Controllers.KEYBOARD ? true : false);

            if (_inventory.CORE.UI.CompileInventorysBottomsButtons_ShowHide(false))
            {
                foreach (_inventory_object_action _ao in ITEM.AID_ITEM_DATA.Inventory_Action)
                {
                    if (_inventory.CanCompileInventoryAction(_ao, ITEM))
                    {
                        if (_ao._key == _input_key.primary)
                        {
                            _inventory.CORE.UI.UI_PlayerBackpackGamepadButtons[0]._text.text = _inventory.CORE.UI.UI_PlayerBackpackKeyboardButtons[0]._text.text = _ao._sysName.ToString().ToUpper();
                            _inventory.CORE.UI.UI_PlayerBackpackGamepadButtons[0]._object.SetActive(true);
                            _inventory.CORE.UI.UI_PlayerBackpackKeyboardButtons[0]._object.SetActive(true);
                        }
                        if (_ao._key == _input_key.secondary)
                        {
                            _inventory.CORE.UI.UI_PlayerBackpackGamepadButtons[1]._text.text = _inventory.CORE.UI.UI_PlayerBackpackKeyboardButtons[1]._text.text = _ao._sysName.ToString().ToUpper();
                            _inventory.CORE.UI.UI_PlayerBackpackGamepadButtons[1]._object.SetActive(true);
                            _inventory.CORE.UI.UI_PlayerBackpackKeyboardButtons[1]._object.SetActive(true);
                        }
                        if (_ao._key == _input_key.secondary2)
                        {
                            _inventory.CORE.UI.UI_PlayerBackpackGamepadButtons[2]._text.text = _inventory.CORE.UI.UI_PlayerBackpackKeyboardButtons[2]._text.text = _ao._sysName.ToString().ToUpper();
                            _inventory.CORE.UI.UI_PlayerBackpackGamepadButtons[2]._object.SetActive(true);
                            _inventory.CORE.UI.UI_PlayerBackpackKeyboardButtons[2]._object.SetActive(true);
                        }
                        if (_ao._key == _input_key.secondary3)
                        {
                            _inventory.CORE.UI.UI_PlayerBackpackGamepadButtons[3]._text.text = _inventory.CORE.UI.UI_PlayerBackpackKeyboardButtons[3]._text.text = _ao._sysName.ToString().ToUpper();
                            _inventory.CORE.UI.UI_PlayerBackpackGamepadButtons[3]._object.SetActive(true);
                            _inventory.CORE.UI.UI_PlayerBackpackKeyboardButtons[3]._object.SetActive(true);
                        }
                    }
                }
            }

        }
        /// <summary>
        /// For a non-blueprint, all craft controls are hidden. For a blueprint, the units container
        /// and note are shown, and the action buttons appear only when the first action's resources
        /// cover `_craftUnits`. An unlearned blueprint that must be learned hides those and shows
        /// the learn cost instead. Whether its learn buttons end up visible is decided by the level
        /// check further down, which overrides the true set first.
        /// </summary>
        void CompileCraftInfo()
        {
            if (ITEM.AID_ITEM_DATA._itemFamily != _item_Family.blueprint)
            {
                _inventory.CORE.UI.Craft.UI_ActionButtons.SetActive(false);
                _inventory.CORE.UI.Craft.UI_UnitsContainer.SetActive(false);
                _inventory.CORE.UI.Craft.UI_LearnButtons.SetActive(false);
                _inventory.CORE.UI.Craft.UI_NoteBlueprint.SetActive(false);
            }
            else
            {
                _inventory.CORE.UI.Craft.UI_UnitsContainer.SetActive(true);
                _inventory.CORE.UI.Craft.UI_LearnButtons.SetActive(false);
                _inventory.CORE.UI.Craft.UI_NoteBlueprint.SetActive(true);
                // show buttons...if something
                if (_inventory.CORE.UI.Craft.CompileResourceUIAndCheckAvailability(ITEM.AID_ITEM_DATA.Inventory_Action[0], _craftUnits))
                {
                    _inventory.CORE.UI.Craft.UI_ActionButtons.SetActive(true);
                }
                else
                {
                    _inventory.CORE.UI.Craft.UI_ActionButtons.SetActive(false);
                }

                if (ITEM.AID_ITEM_DATA.requireLearn)
                {
                    if (!_inventory.CORE.PlayerStats.SKILLS.learnedBP.Contains(ITEM.AID_ITEM_DATA.name))
                    {
                        _inventory.CORE.UI.Craft.UI_UnitsContainer.SetActive(false);
                        _inventory.CORE.UI.Craft.UI_ActionButtons.SetActive(false);
                        _inventory.CORE.UI.Craft.UI_LearnButtons.SetActive(true);
                        _inventory.CORE.UI.Craft.UI_NoteBlueprint.SetActive(false);

                        if (_inventory.CORE.UI.Craft.RequiredCraftLevels(ITEM.AID_ITEM_DATA.Inventory_Action[0]._requiredItems))
                        {
                            _inventory.CORE.UI.Craft.UI_LearnButtons.SetActive(true);
                        }
                        else
                        {
                            _inventory.CORE.UI.Craft.UI_LearnButtons.SetActive(false);
                        }
                        // The cost label always reads "POINT", whatever the value; a cost of 3
                        // shows "COST 3 POINT".
                        _inventory.CORE.UI.Craft.UI_LearnButtonsValue.text = "COST " + ITEM.AID_ITEM_DATA.requireLearnCost.ToString() + " POINT";
                    }
                }
            }
        }

        /// <summary>
        /// Runs every frame for the selected slot in craft views. The count can be changed only
        /// when the output data is not a weapon or armor, can stack, and has no special craft
        /// reward; otherwise it is held at 1. When the count differs from the cache, craft info is
        /// recompiled and the method returns, so the "pcs" text is updated on the next frame.
        /// </summary>
        private void CompileCraftUnitsInfo()
        {
            if (ITEM.AID_ITEM_DATA._itemFamily != _item_Family.blueprint)
            {
                _inventory.CORE.UI.Craft.UI_ActionButtons.SetActive(false);
                _inventory.CORE.UI.Craft.UI_UnitsContainer.SetActive(false);
                _inventory.CORE.UI.Craft.UI_LearnButtons.SetActive(false);
            }
            else
            {
                if (!(ITEM.AID_ITEM_DATA._globalResources._itemFamily == _item_Family.weapon
                    ||
                    ITEM.AID_ITEM_DATA._globalResources._itemFamily == _item_Family.armor
                    ||
                    !ITEM.AID_ITEM_DATA._globalResources.CanStatck
                    ||
                    ITEM.AID_ITEM_DATA._haveSpecialCraftRewardData))
                {
                    CompileCraftUnitsFromKeyboard();

                    // After keys press...kolko
                    // povolit to len pre non weapon non armor itemy
                    if (vp_Input.GetButtonDown("SetPrevWeapon") || vp_Input.GetAxisRaw("Mouse ScrollWheel") < 0)
                    {
                        // Scrolling down or the previous-weapon button lowers the count by 1 and
                        // clamps it at 1. Scrolling up or the next-weapon button raises it,
                        // clamped at 999: pressing next at 999 keeps it at 999.
                        _craftUnits -= 1;
                        _craftUnits = Mathf.Max(1, _craftUnits);
                    }
                    if (vp_Input.GetButtonDown("SetNextWeapon") || vp_Input.GetAxisRaw("Mouse ScrollWheel") > 0)
                    {
                        _craftUnits += 1;
                        _craftUnits = Mathf.Min(999, _craftUnits);
                    }
                }
                else
                {
                    ResetCraftUnits();
                }

                // The cache is updated before the recompile, so the same count does not trigger
                // another recompile next frame.
                if (_craftUnitsCache != _craftUnits)
                {
                    _craftUnitsCache = _craftUnits;
                    CompileCraftInfo();
                    return;
                }


                _inventory.CORE.UI.Craft.UI_UnitsText.text = _craftUnits.ToString() + " pcs";
            }
        }

        /// <summary>
        /// Typed count entry. Backspace sets the count to 1 and closes the typing window. Every key
        /// press, digit or not, adds to the window counter and starts the timeout if none is
        /// running. A value of 10 from GetPressedNumberKey is used as the digit 0. The first press
        /// in a window replaces the count; later ones append. Example: 1, 2, 5 gives 125, and a
        /// further 9 gives 1259, capped to 999. A single 0 gives 0, which becomes 1.
        /// </summary>
        private void CompileCraftUnitsFromKeyboard()
        {
            if (Input.GetKeyDown(KeyCode.Backspace))
            {
                _craftUnitsKeyPressedWait = false;
                _craftUnitsKeyPressed = 0;
                _craftUnits = 1;
            }

            // GetPressedNumberKey

            if (Input.anyKeyDown)
            {
                _craftUnitsKeyPressed++;
                if (!_craftUnitsKeyPressedWait)
                {
                    _craftUnitsKeyPressedWait = true;
                    StartCoroutine(KeyPresedCall());
                }

                int _numVal = RenroRix_tool_vars.GetPressedNumberKey();
                if (_numVal > 0)
                {
                    if (_craftUnitsKeyPressed >= 2)
                    {
                        if (_numVal == 10) { _numVal = 0; }
                        _craftUnits = (_craftUnits * 10) + _numVal;
                    }
                    else
                    {
                        if (_numVal == 10) { _numVal = 0; }
                        _craftUnits = _numVal;
                    }
                    if (_craftUnits <= 0) { _craftUnits = 1; }
                    _craftUnits = Mathf.Min(999, _craftUnits);
                }
            }
        }

        /// <summary>
        /// Waits on the shared WAIT_1_SEC yield. Input.anyKeyDown is true only on the frame a key
        /// goes down, so only a press on the frame the wait ends starts another nested wait.
        /// Otherwise the wait flag and counter are cleared, and the next digit begins a new number.
        /// </summary>
        IEnumerator KeyPresedCall()
        {
            yield return RenroRix_tool_vars.WAIT_1_SEC;
            if (Input.anyKeyDown)
            {
                yield return KeyPresedCall();
            }
            else
            {
                _craftUnitsKeyPressedWait = false;
                _craftUnitsKeyPressed = 0;
            }

        }

        /// <summary>
        /// Only perk items are handled. An acquired perk gets an orange icon and the done badge,
        /// and shows "On Max Tier" when CanRepeat is set; this reads PLAYER_PERK_DATA, so acquired
        /// perks must carry it. A perk that is not acquired and has no player data is white, or
        /// dark gray with a lock when its parent is not acquired. With player data it shows "Tier "
        /// and NumericToRimskeN of LV. The shared panel then gets points, price, info text and the
        /// acquired marker.
        /// </summary>
        public void CompilePerkInfo()
        {
            if (ITEM.AID_ITEM_DATA._itemFamily != _item_Family.perkItem) { return; }

            _units.text = "";

            UI_PerkLock.SetActive(false);

            if (ITEM.AID_ITEM_DATA.PERK.Child != null)
            {
                UI_PerksChildrenArrow.SetActive(true);
            }
            else
            {
                UI_PerksChildrenArrow.SetActive(false);
            }
            UI_PerksPanel.SetActive(true);

            if (RenroRix_tool_vars.GetCore().GAME_PERKS_LIST.PerkIsAquired(ITEM))
            {
                _ico.color = RenroRix_tool_vars.GetCore().UI.ColorOrange;

                if (ITEM.PLAYER_PERK_DATA.PERKS_OBJECT.CanRepeat == true)
                {
                    _units.text = "On Max Tier";
                }

                UI_PerkDoneIco.SetActive(true);
            }

            // Acquisition is looked up again instead of using an else. This is the branch that
            // clears the done badge left by a previously drawn acquired perk.
            if (!RenroRix_tool_vars.GetCore().GAME_PERKS_LIST.PerkIsAquired(ITEM))
            {
                if (ITEM.PLAYER_PERK_DATA == null)
                {
                    _ico.color = Color.white;

                    if (ITEM.AID_ITEM_DATA.PERK.Parent != null)
                    {
                        if (!RenroRix_tool_vars.GetCore().GAME_PERKS_LIST.PerkIsAquired(RenroRix_tool_vars.GetCore().GAME_PERKS_LIST.GetMeParentPerkData(ITEM.AID_ITEM_DATA.PERK)))
                        {
                            _ico.color = RenroRix_tool_vars.GetCore().UI.ColorGrayDark;
                            UI_PerkLock.SetActive(true);
                        }
                    }
                }
                else
                {
                    _units.text = "Tier " + RenroRix_tool_vars.NumericToRimskeN((int)ITEM.PLAYER_PERK_DATA.LV);
                    _ico.color = RenroRix_tool_vars.GetCore().UI.ColorOrange;
                }
                UI_PerkDoneIco.SetActive(false);
            }

            _inventory._myUI._myPanel.Perks_AvailablePoints.text = RenroRix_tool_vars.GetCore().GAME_PERKS_LIST.AvailablePerkPoints().ToString();


            // The price is green when CanAquireThisPerk allows the purchase and red otherwise. The
            // price value is the same in both cases.
            if (RenroRix_tool_vars.GetCore().GAME_PERKS_LIST.CanAquireThisPerk(ITEM))
            {
                _inventory._myUI._myPanel.PerkPrice.text = "<color=#" + RenroRix_tool_vars.StringColorGREEN + ">" + RenroRix_tool_vars.GetCore().GAME_PERKS_LIST.CurrentPerkPrice(ITEM.AID_ITEM_DATA.PERK, ITEM.PLAYER_PERK_DATA) + "</color>";
            }
            else
            {
                _inventory._myUI._myPanel.PerkPrice.text = "<color=#" + RenroRix_tool_vars.StringColorRED + ">" + RenroRix_tool_vars.GetCore().GAME_PERKS_LIST.CurrentPerkPrice(ITEM.AID_ITEM_DATA.PERK, ITEM.PLAYER_PERK_DATA) + "</color>";
            }

            _inventory._myUI._myPanel.PerkPriceText.text = RenroRix_tool_vars.GetCore().GAME_PERKS_LIST.CurrentPerkPriceTextInfo(ITEM.AID_ITEM_DATA.PERK, ITEM.PLAYER_PERK_DATA);

            _inventory._myUI._myPanel.PerkAquired.SetActive(RenroRix_tool_vars.GetCore().GAME_PERKS_LIST.PerkIsAquired(ITEM));

            _inventory._myUI._myPanel.PerksPanel.SetActive(true);
        }

    }
}
