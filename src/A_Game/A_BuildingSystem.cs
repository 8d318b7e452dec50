/*
 * Runs the player's building tool: it builds a category and element menu from a set of
 * BuildingSlot entries and picks the house, flora, survive or raft set from zone, biome, quest and
 * player state. Each frame while the "BuildingTool" weapon is equipped, Update first reads menu
 * input through GetInputs, which drives the currentSlot and currentId setters that create or
 * destroy the preview instance. It then either snaps that preview to sockets and places it, or
 * inspects the nearest building under the ray to destroy it or cycle and buy its variants.
 * Resources are checked by HaveAllResources, taken by ConsumeResources and refunded by
 * GetBacklResources, with admin and free-build zones skipping costs. ApplyControlsToUI must build
 * UI_Categories before any input is read, because _catID indexes that list and the category array
 * in parallel; _pause enforces this.
 */
using A_Game;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using uConstruct;
using uConstruct.Core.Physics;

namespace A_Game
{
    /// <summary>
    /// CORE must be assigned in the inspector, because Awake and Start dereference it before doing
    /// anything else.
    /// </summary>
    public class A_BuildingSystem : MonoBehaviour
    {
        /// <summary>
        /// Names the category set currently loaded. SetCorrectBuildingCategory compares against it
        /// to skip rebuilds, and ApplyControlsToUI uses it to choose the title text.
        /// </summary>
        [Header("Runtime")]
        public _item_subFamily BUILDING_MODE = _item_subFamily.btHouse;
        /// <summary>
        /// Set to true in GetInputs whenever a preview instance exists, and set back to false one
        /// second after the clean-hands action through canShowOptions.
        /// </summary>
        public bool _dontShowptions = true;
        /// <summary>
        /// Starts true, so Update and GetInputs do nothing until ApplyControlsToUI has built the
        /// menu. SetCorrectBuildingCategoryFinalize raises it again while the menu is rebuilt.
        /// </summary>
        private bool _pause = true;

        /// <summary>
        /// Holds one entry per element of buildingsCategoriesCurrent, in the same order, so a
        /// single _catID indexes both.
        /// </summary>
        public List<A_BuildingSystemUISlot> UI_Categories = new List<A_BuildingSystemUISlot>();

        [Header("Setup")]
        public A_GameCore CORE;

        /// <summary>
        /// Background tints for element slots: IcoOK when the player's Craft_LV reaches the
        /// element's required level, IcoNOTOK otherwise.
        /// </summary>
        public Color IcoOK, IcoNOTOK;

        #region Current Building
        /// <summary>
        /// Backing fields for currentSlot and currentId; -1 means nothing is selected.
        /// </summary>
        public int _currentSlot = -1, _currentID = -1;
        /// <summary>
        /// Holds the instantiated preview while the player is placing. When it is null, Update
        /// switches to inspecting existing buildings instead.
        /// </summary>
        [Header("uConstruct")]
        public uConstruct.BaseBuilding currentBuilding;

        /// <summary>
        /// Switched between CORE.Crosshair._interactCH and _baseCH depending on whether a preview
        /// or an inspectable building is active.
        /// </summary>
        public Sprite _curScrosshair;

        /// <summary>
        /// The placing distance limits the socket raycast for the preview. The destroy distance
        /// limits the raycast Update uses to find buildings to inspect or remove.
        /// </summary>
        [SerializeField]
        private float _placingDistance = 20f, _destroyDistance = 50f;
        /// <summary>
        /// Passed to the preview's HandleMaterial by HandlePlacingResults while HandlePlacing
        /// reports a fit; the red data below is used otherwise.
        /// </summary>
        [SerializeField]
        private uConstruct.BuildingMaterialData _canBePlacedMat = new uConstruct.BuildingMaterialData(null, Color.green);
        [SerializeField]
        private uConstruct.BuildingMaterialData _cantBePlacedMat = new uConstruct.BuildingMaterialData(null, Color.red);
        /// <summary>
        /// When false, the destroy button is ignored even on buildings that are not marked
        /// _dontRemove.
        /// </summary>
        [SerializeField]
        private bool _destroyBuildings = true;

        #endregion
        #region Other

        /// <summary>
        /// _run is true only while the equipped weapon's display name is "BuildingTool". _isFit
        /// keeps the last HandlePlacing result. _uiDone lets Start skip a menu build that has
        /// already happened.
        /// </summary>
        public bool _run, _isFit, _uiDone;
        /// <summary>
        /// _firstActivate makes the first CreateBuildingInstance call create nothing and set
        /// _firstActivateCleanHands. That flag forces one clean-hands action in the next GetInputs.
        /// _firstActivateCleanHandsWait then makes the next category or element press keep the
        /// current element instead of stepping past it.
        /// </summary>
        private bool _firstActivate, _firstActivateCleanHands, _firstActivateCleanHandsWait;


        #endregion


        /// <summary>
        /// Awake loads from CORE.GAME_BUILDING_CATEGORIES rather than from this array; the working
        /// set lives in buildingsCategoriesCurrent.
        /// </summary>
        [Header("Building Elements")]
        public BuildingSlot[] buildingsCategories;
        /// <summary>
        /// The set the menu and selection logic work on. It is replaced whenever
        /// SetCorrectBuildingCategoryFinalize switches mode, and it stays null during a long trip,
        /// which makes GetInputs return early.
        /// </summary>
        private BuildingSlot[] buildingsCategoriesCurrent;

        [Header("UI")]
        public Text BUILDING_TYPE_TITLE;
        /// <summary>
        /// _catID is the highlighted category and _ElementID the highlighted element inside it; -1
        /// means none. _lastElementID remembers an element so that next or previous can resume from
        /// it after clean hands.
        /// </summary>
        public int _catID = -1, _ElementID = -1, _lastElementID = -1;

        /// <summary>
        /// Only the legend that matches the configured controller type is shown, as set at the end
        /// of ApplyControlsToUI.
        /// </summary>
        public GameObject LEGEND_KEYBOARD, LEGEND_GAMEPAD;

        #region BUILDING CACHE

        /// <summary>
        /// Found in Start. GetInputs ignores building input while it reports _m_CanInteract, so
        /// menu keys do not fire while another interaction is possible.
        /// </summary>
        protected vp_FPInteractManager m_InteractManager;

        /// <summary>
        /// Index of the variant being previewed on the inspected building. It points into
        /// buildingVariants when the selected main variant has no front/back types, and into that
        /// side's posibleVariants otherwise.
        /// </summary>
        private int _previewBuildingID = 0;

        /// <summary>
        /// The building whose variant was last changed by preview cycling, together with the side
        /// it was changed on. Update restores it when the ray moves to another building or to a
        /// non-building.
        /// </summary>
        private BaseBuilding _previewORIGIN_building;
        private int ORIGIN_FrontOrBack = 0;

        /// <summary>
        /// The outline object last shown for an inspected building. It is hidden when inspection
        /// ends, when the tool is put away and on clean hands.
        /// </summary>
        private GameObject _lastTargetOverMouseBuilding = null;

        private int _sbID, _sbNewID, _sbOldID;

        /// <summary>
        /// The pending HideActiveElementUI run. It is stopped and restarted on every selection
        /// change, so only the newest one can collapse the element list.
        /// </summary>
        private Coroutine _hideElementUICoroutine;

        #endregion
        /// <summary>
        /// Loads the house categories, matching the default BUILDING_MODE, and arms the
        /// first-activation sequence. During a long trip it leaves the menu unbuilt.
        /// </summary>
        public void Awake()
        {
            if (CORE.ZONE_SETUP.itsLongTrip == true) return;

            CORE.UI.UI_Building_DevTemplate.SetActive(false);

            buildingsCategoriesCurrent = ResetCategory(CORE.GAME_BUILDING_CATEGORIES.buildingsCategories);

            _firstActivate = true;
        }

        /// <summary>
        /// Sets _storedLastPreviewID to -1 on every element of the given set, in place, and returns
        /// the same array. A freshly loaded set therefore has no remembered variant previews, and
        /// FindCorectPreviewID yields -1 for it, which GetCorrectVariantName shows as " for
        /// selection".
        /// </summary>
        BuildingSlot[] ResetCategory(BuildingSlot[] _fromCat)
        {
            foreach (BuildingSlot _category in _fromCat)
            {
                foreach (A_Game.BuildingVars _element in _category.buildings)
                {
                    _element._storedLastPreviewID = -1;
                }
            }

            return _fromCat;
        }

        private void Start()
        {
            if (CORE.ZONE_SETUP.itsLongTrip == true) return;

            // ApplyControlsToUI may already have run through SetCorrectBuildingCategory before
            // Start, in which case the menu is not built twice.
            if (!_uiDone) ApplyControlsToUI();

            // GetInputs reads this manager every frame without a null check, so the scene is
            // expected to contain one.
            m_InteractManager = FindObjectOfType(typeof(vp_FPInteractManager)) as vp_FPInteractManager;
        }

        // >> DATA TO UI >>
        public virtual void ApplyControlsToUI()
        {
            // clear old UI
            if (UI_Categories.Count > 0)
            {
                // Destroying each category object also removes the element slots parented under
                // it. This keeps a rebuild after a set switch from stacking duplicate menus.
                foreach (A_BuildingSystemUISlot _uiCategory in UI_Categories)
                {
                    Destroy(_uiCategory.gameObject);
                }
                UI_Categories.Clear();
            }

            // offsets to move the slots
            float _moveSlotX = 0, _moveSlotY = 0, _moveElementX = 0, _moveElementY = 0;

            // handle slots
            BUILDING_TYPE_TITLE.text = BUILDING_MODE == _item_subFamily.btHouse ? "BUILDING MODE" : BUILDING_MODE == _item_subFamily.btSurvive ? "SURVIVE KIT" : "RAFT BUILDING MODE";
            // The ternary above would label flora as "RAFT BUILDING MODE", so flora gets its own
            // title here.
            if (BUILDING_MODE == _item_subFamily.btFlora) BUILDING_TYPE_TITLE.text = "BUILDING MODE - Flora";

            // Category slots stack downward 65 units apart, and element slots run rightward 65
            // units apart inside each category's ElementsHandler. For example, the third category
            // sits at y = -130, and its fourth element at x = 195, y = 0.
            for (int cat = 0; cat < buildingsCategoriesCurrent.Length; cat++)
            {
                BuildingSlot catData = buildingsCategoriesCurrent[cat];
                GameObject tempObj = Instantiate(CORE.UI.UI_Building_CategorySlotPrefab, CORE.UI.UI_Building_CategoryHandler.transform);

                RectTransform tempRect = tempObj.GetComponent<RectTransform>();
                tempRect.anchoredPosition = new Vector2(_moveSlotX, _moveSlotY);
                _moveSlotY -= 65;
                // Element x restarts for each category because elements are positioned relative to
                // their own category's handler.
                _moveElementX = 0;

                A_BuildingSystemUISlot tempItemAssigned = tempObj.GetComponent<A_BuildingSystemUISlot>();
                tempItemAssigned._name.text = catData.categoryName.ToUpper();
                tempItemAssigned._ico.sprite = catData.categoryIcon;
                tempItemAssigned.CORE = CORE;

                // Added before its elements so that the list index matches the category index used
                // by _catID.
                UI_Categories.Add(tempItemAssigned);

                for (int fu = 0; fu < catData.buildings.Length; fu++)
                {
                    GameObject tempObjE = Instantiate(tempItemAssigned.UI_ElementSlotPrefab, tempItemAssigned.ElementsHandler.transform);

                    RectTransform tempRectE = tempObjE.GetComponent<RectTransform>();
                    tempRectE.anchoredPosition = new Vector2(_moveElementX, _moveElementY);
                    _moveElementX += 65;

                    A_BuildingSystemUISlot tempItemAssignedE = tempObjE.GetComponent<A_BuildingSystemUISlot>();
                    // Every element prefab must carry a BaseBuilding; its resources and names fill
                    // the slot text.
                    uConstruct.BaseBuilding _uiCategory = catData.buildings[fu]._prefab.GetComponent<uConstruct.BaseBuilding>();

                    // Comes from the building's first skill-family resource entry, or 1 if it has
                    // none.
                    tempItemAssignedE._fromLv = GetRequiredLV(_uiCategory);
                    // Uses the translated item name when the building has an ITEM, and
                    // readableName otherwise.
                    tempItemAssignedE._name.text = _uiCategory.ITEM ? CORE.A_CORE.OPTIONS.LANGUAGE.GetItemTranslate(_uiCategory.ITEM, true, CORE.A_CORE.OPTIONS.LNG) : _uiCategory.readableName;
                    // Calls CompileResourcesInfo with onlyInfo true and _showLV false, so the line
                    // lists plain material counts without skill levels and without colour markup.
                    tempItemAssignedE._name.text += " From Craft Level " + tempItemAssignedE._fromLv + "\n" + CompileResourcesInfo(_uiCategory.buildingResources, true, false);
                    tempItemAssignedE.CORE = CORE;

                    tempItemAssignedE._namePanel.gameObject.SetActive(false);
                    tempItemAssignedE._lem.SetActive(false);

                    // The element's own icon. HideActiveElementUI later copies it onto the
                    // category slot once a choice settles.
                    tempItemAssignedE._ico.sprite = catData.buildings[fu]._ico;

                    // checking each time if player have required Craft Level
                    tempItemAssignedE._BG.color = CORE.PlayerStats.SKILLS.Craft_LV < tempItemAssignedE._fromLv ? IcoNOTOK : IcoOK;

                    tempItemAssigned.UI_Slots.Add(tempItemAssignedE);
                }

                // New categories start with their element list and _lem hidden; GetInputs opens
                // them through Activate.
                DisableOBJ(tempItemAssigned);
            }

            // Local helper that hides a category's _lem and ElementsHandler; its return value is
            // always false.
            bool DisableOBJ(A_BuildingSystemUISlot __SET)
            {
                __SET._lem.SetActive(false);
                __SET.ElementsHandler.SetActive(false);
                return false;
            }

            // Resets the destroy, upgrade and selected panels, so a rebuilt menu shows no stale
            // building info.
            CORE.UI.UI_Building_Destroy.SetActive(false);
            CORE.UI.UI_BuildingUpgradeElement.SetActive(false);
            CORE.UI.UI_BuildingUpgradeElementVariantText.text = "";
            CORE.UI.UI_Building_Selected.SetActive(false);
            CORE.UI.UI_Building_SelectedSpecialName.gameObject.SetActive(false);
            CORE.UI.UI_Building_SelectedSpecialName.text = "";

            // Shows exactly one legend: keyboard when CONTROLLER is KEYBOARD, gamepad for any
            // other value.
            RenroRix_tool_vars.ActiveObject(LEGEND_KEYBOARD, CORE.A_CORE.OPTIONS.CONTROLLER == A_Core_Logic.Controllers.KEYBOARD);
            RenroRix_tool_vars.ActiveObject(LEGEND_GAMEPAD, CORE.A_CORE.OPTIONS.CONTROLLER != A_Core_Logic.Controllers.KEYBOARD);

            // Marks the menu as built and releases Update and GetInputs.
            _uiDone = true;
            _pause = false;
        }
        // << DATA TO UI <<
        public void SetCorrectBuildingCategory(_item_subFamily _btType)
        {
            // A house request goes through a fixed chain of overrides. Losing canBuildHere, a
            // dungeon biome, the OnlySurviveTool quest state, ONLY_SURVIVE_TOOL or being outside
            // the building area each force survive, while a free-build zone overrides them all
            // back to house. For example, a dungeon that is also a free-build zone resolves to
            // house.
            if (_btType == _item_subFamily.btHouse)
            {
                _btType = CORE.ZONE_SETUP.canBuildHere ? _item_subFamily.btHouse : _item_subFamily.btSurvive;
                _btType = CORE.BIOME == A_Core_Logic.Biome.DUNGEON ? _item_subFamily.btSurvive : _btType;

                if (CORE.QUESTS.Q_STATES.Contains(_questSystemStates.OnlySurviveTool)) _btType = _item_subFamily.btSurvive;
                if (CORE.PlayerStats.ONLY_SURVIVE_TOOL == true) _btType = _item_subFamily.btSurvive;

                if (CORE.PlayerStats.IN_BUILDING_AREA == false) _btType = _item_subFamily.btSurvive;

                if (CORE.ZONE_SETUP.itsFreeBuildZone == true) _btType = _item_subFamily.btHouse;

                // Rebuilds only on a real mode change, so repeated calls with the same result keep
                // the player's selection.
                if (BUILDING_MODE != _btType)
                {
                    if (_btType == _item_subFamily.btSurvive) SetCorrectBuildingCategoryFinalize(CORE.GAME_BUILDING_CATEGORIES.buildingsCategoriesSurvive, _btType);
                    if (_btType == _item_subFamily.btHouse) SetCorrectBuildingCategoryFinalize(CORE.GAME_BUILDING_CATEGORIES.buildingsCategories, _btType);
                }
            }
            // Flora uses the same override chain as house, with a free-build zone restoring flora.
            if (_btType == _item_subFamily.btFlora)
            {
                _btType = CORE.ZONE_SETUP.canBuildHere ? _item_subFamily.btFlora : _item_subFamily.btSurvive;
                _btType = CORE.BIOME == A_Core_Logic.Biome.DUNGEON ? _item_subFamily.btSurvive : _btType;

                if (CORE.QUESTS.Q_STATES.Contains(_questSystemStates.OnlySurviveTool)) _btType = _item_subFamily.btSurvive;
                if (CORE.PlayerStats.ONLY_SURVIVE_TOOL == true) _btType = _item_subFamily.btSurvive;

                if (CORE.PlayerStats.IN_BUILDING_AREA == false) _btType = _item_subFamily.btSurvive;

                if (CORE.ZONE_SETUP.itsFreeBuildZone == true) _btType = _item_subFamily.btFlora;

                if (BUILDING_MODE != _btType)
                {
                    if (_btType == _item_subFamily.btSurvive) SetCorrectBuildingCategoryFinalize(CORE.GAME_BUILDING_CATEGORIES.buildingsCategoriesSurvive, _btType);
                    if (_btType == _item_subFamily.btFlora) SetCorrectBuildingCategoryFinalize(CORE.GAME_BUILDING_CATEGORIES.buildingsCategoriesFlora, _btType);
                }
            }

            // Raft requests skip zone checks and load the raft set directly.
            if (_btType == _item_subFamily.btRaft && BUILDING_MODE != _btType) SetCorrectBuildingCategoryFinalize(CORE.GAME_BUILDING_CATEGORIES.buildingsCategoriesRaft, _btType);
            // The house and flora blocks may already have switched to survive and set
            // BUILDING_MODE, so this check then finds no change and does nothing.
            if (_btType == _item_subFamily.btSurvive && BUILDING_MODE != _btType) SetCorrectBuildingCategoryFinalize(CORE.GAME_BUILDING_CATEGORIES.buildingsCategoriesSurvive, _btType);
        }

        /// <summary>
        /// Loads a new category set. It pauses input, resets the stored previews, points selection
        /// at category 0 with no element and rebuilds the menu, whose last step clears _pause
        /// again. currentSlot is left unchanged, so the next GetInputs sees it differ from _catID
        /// (unless it is already 0) and reselects.
        /// </summary>
        private void SetCorrectBuildingCategoryFinalize(BuildingSlot[] _slot, _item_subFamily _btType)
        {
            BUILDING_MODE = _btType;
            _pause = true;

            buildingsCategoriesCurrent = ResetCategory(_slot);

            _catID = 0;
            _ElementID = -1;
            _lastElementID = -1;

            ApplyControlsToUI();
        }

        /// Update is called once per frame
        private void Update()
        {
            // Does nothing while game time is frozen.
            if (Time.timeScale == 0) return;

            // if long trip, hide UI and leave...
            if (CORE.ZONE_SETUP.itsLongTrip == true)
            {
                if (CORE.UI.BUILDING_CANVAS.alpha != 0) CORE.UI.BUILDING_CANVAS.alpha = 0;
                return;
            }

            // if we are in cutScene, hide UI and leave...
            if (CORE.CUT_SCENE._run == true)
            {
                if (CORE.UI.BUILDING_CANVAS.alpha != 0) CORE.UI.BUILDING_CANVAS.alpha = 0;
                return;
            }

            // Holds while the menu is not built or is being rebuilt.
            if (_pause == true) return;

            // find correct tool is selected --->>
            if (CORE.PlayerController.vpInventory.CurrentWeaponIdentifier != null)
            {
                // The tool is recognised only by its display name.
                if (CORE.PlayerController.vpInventory.CurrentWeaponIdentifier.Type.DisplayName == "BuildingTool") _run = true;
                else _run = false;
            }
            else _run = false;
            // find correct tool is selected ---<<

            if (!_run)
            {
                // With any other weapon, the canvas is hidden, a pending preview is removed, any
                // outline is hidden and the category-move throttle is cleared.
                if (CORE.UI.BUILDING_CANVAS.alpha != 0) CORE.UI.BUILDING_CANVAS.alpha = 0;

                if (currentBuilding != null) DestroyCurrentBuilding();
                if (_lastTargetOverMouseBuilding != null) _lastTargetOverMouseBuilding.SetActive(false);

                _categoryMoveWait = false;
                return;
            }

            if (CORE.UI.BUILDING_CANVAS.alpha != 1) CORE.UI.BUILDING_CANVAS.alpha = 1;

            // Input runs before placement, so a selection change this frame already applies to
            // currentBuilding below.
            GetInputs();

            if (currentBuilding != null)
            {
                // handle UI CurrentBuilding -->>
                CORE.UI.UI_Building_SelectedName.text = currentBuilding.ITEM ? CORE.A_CORE.OPTIONS.LANGUAGE.GetItemTranslate(currentBuilding.ITEM, true, CORE.A_CORE.OPTIONS.LNG) + " " : currentBuilding.readableName + " ";
                // The special-name panel is reused for the preview's required materials.
                if (CORE.UI.UI_Building_SelectedSpecialName.gameObject.activeSelf == false) CORE.UI.UI_Building_SelectedSpecialName.gameObject.SetActive(true);
                // Called with onlyInfo false and _showLV true, so every line shows the required
                // amount against what the player owns, coloured green or red.
                CORE.UI.UI_Building_SelectedSpecialName.text = CompileResourcesInfo(currentBuilding.buildingResources, false, true);
                CORE.UI.UI_Building_Selected.SetActive(true);

                _curScrosshair = CORE.Crosshair._interactCH;

                if (currentBuilding.targetPlaceCorrectArrow != null) currentBuilding.targetPlaceCorrectArrow.SetActive(true);
                // handle UI CurrentBuilding <<--

                HandleRotation();

                // Only socket colliders within placingDistance count for placement. If there is no
                // hit, this code leaves the preview where it was, which at first is the off-screen
                // spawn point.
                UCPhysicsHitsArray _hit = UCPhysics.RaycastAll(ray, placingDistance, LayersData.SocketMask, rayOffset);

                if (_hit.Count > 0)
                {
                    // The hits are sorted before HandlePlacing, which returns whether the preview
                    // fits.
                    _hit.Sort();

                    _isFit = currentBuilding.HandlePlacing(_hit);

                    // When rotateWithPlayer is set and the preview is not snapped, its yaw follows
                    // this object plus the accumulated offset. For example, a yaw of 90 with
                    // currentRotation.y of 45 gives 135.
                    if (currentBuilding.SnappedTo == null && rotateWithPlayer)
                        currentBuilding.transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y + currentRotation.y, 0);

                    HandlePlacingResults(currentBuilding, _isFit);

                    // Placing needs both a fresh press of the place button and a fitting position
                    // this frame.
                    if (isPlaceButtonPressed && _isFit) PlaceBuilding();
                }
            }

            // if nothing is selected as currentBuilding
            if (currentBuilding == null)
            {
                // hide Current UI Building panel
                CORE.UI.UI_Building_Selected.SetActive(false);

                // While a building is inspected, the panel is kept, because variant resource text
                // is shown there.
                if (currentlyInspectedBuilding == null)
                {
                    CORE.UI.UI_Building_SelectedSpecialName.text = "";
                    CORE.UI.UI_Building_SelectedSpecialName.gameObject.SetActive(false);
                }

                // Collects building colliders up to _destroyDistance.
                RaycastHit[] hits = Physics.RaycastAll(ray, _destroyDistance, (int)CORE.GAME_SETUP.BuildingRaycastLayerMask);
                // Physics.RaycastAll returns hits in no guaranteed order, so they are sorted
                // nearest first before hits[0] is taken.
                hits = hits.OrderBy(x => x.distance).ToArray();

                // 1st check - if hits anything
                if (hits.Length > 0)
                {
                    RaycastHit hit = hits[0];
                    // Looks upward from the hit transform, so a child collider still resolves to
                    // its building.
                    BaseBuilding building = hit.transform.GetComponentInParent<BaseBuilding>();

                    // 2nd check - if hits a building element with correct script
                    if (building != null)
                    {
                        // 3rd check - if building is allowed to upgrade or switch
                        if (building.hasGroup == true)
                        {
                            // mouse is over the building side part, check if back or front
                            float dot = Vector3.Dot(building.isTopDownVariants ? building.gameObject.transform.up : building.gameObject.transform.forward, hit.normal);
                            // A dot product at or above 0 between the building's forward vector
                            // (or up vector for top-down variants) and the hit normal gives side
                            // 1. Side 1 selects the Back fields and side 0 the Front fields
                            // throughout this class.
                            int _FrontOrBack = 0;
                            if (dot >= 0) _FrontOrBack = 1;

                            // have object any variants?
                            if (building.buildingVariants.Count > 0)
                            {
                                // Runs only when the ray moves to a different building: the
                                // building left with a preview is restored, and the remembered
                                // preview ID for this element is loaded.
                                if (currentlyInspectedBuilding != building)
                                {
                                    // de active any originPreview Variant
                                    if (_previewORIGIN_building != null)
                                    {
                                        // Restores the previous preview target by re-activating
                                        // its selected main variant, or its selected type on the
                                        // side that was previewed, so the preview is replaced.
                                        if (_previewORIGIN_building.buildingVariants[_previewORIGIN_building.selectedMainVariant].variantsFrontBack.Count <= 0)
                                        {
                                            _previewBuildingID = building.selectedMainVariant;
                                            _previewORIGIN_building.ActiveVariant(true, _previewORIGIN_building.selectedMainVariant, 0, 0, false);
                                        }
                                        else
                                        {
                                            _previewBuildingID = _FrontOrBack == 0 ? building.selectedVariantTypeFront : building.selectedVariantTypeBack;
                                            _previewORIGIN_building.ActiveVariant(true, _previewORIGIN_building.selectedMainVariant, ORIGIN_FrontOrBack, ORIGIN_FrontOrBack == 0 ? _previewORIGIN_building.selectedVariantTypeFront : _previewORIGIN_building.selectedVariantTypeBack, transform);
                                        }

                                        _previewORIGIN_building = null;
                                    }

                                    // finding preview ID for modern building
                                    _previewBuildingID = FindCorectPreviewID(building);

                                    // The panel is cleared first. GetCorrectVariantName with
                                    // getResources reopens it with that variant's resources when
                                    // the preview ID is 0 or higher; with -1 it stays hidden.
                                    CORE.UI.UI_Building_SelectedSpecialName.text = "";
                                    CORE.UI.UI_Building_SelectedSpecialName.gameObject.SetActive(false);
                                    CORE.UI.UI_BuildingUpgradeElementVariantText.text = GetCorrectVariantName(false, building, _previewBuildingID, _FrontOrBack, true);
                                }

                                CORE.UI.UI_BuildingUpgradeElement.SetActive(true);
                            }
                            else CORE.UI.UI_BuildingUpgradeElement.SetActive(false);

                            // With includeName and ID -1, the label shows the building's name and
                            // its currently selected variant.
                            CORE.UI.UI_Building_TargetedElementName.text = GetCorrectVariantName(true, building, -1, _FrontOrBack, false);

                            // The setter shows or hides the destroy panel, swaps the crosshair and
                            // moves the outline.
                            currentlyInspectedBuilding = building;

                            // destroy building logic
                            if (isDestroyButtonPressed && destroyBuildings && !building._dontRemove) DestroyBuilding(building, hit);

                            // handle input shortcuts to the buildings and handle "Preview" inputs
                            HandlePreview(building, _FrontOrBack);

                            // handle buildings with allowed Switch / Construction Upgrades
                            if (isPlaceButtonPressed && building.buildingVariants.Count > 0)
                            {
                                // A purchase needs a preview chosen first; -1 means none.
                                if (_previewBuildingID >= 0)
                                {
                                    // Buying the variant that is already active is refused. The
                                    // comparison uses selectedMainVariant when there are no
                                    // front/back types, and the selected type on the aimed side
                                    // otherwise.
                                    if (_previewBuildingID == (building.buildingVariants[building.selectedMainVariant].variantsFrontBack.Count <= 0 ? building.selectedMainVariant : (_FrontOrBack == 0 ? building.selectedVariantTypeFront : building.selectedVariantTypeBack)))
                                    {
                                        CORE.UI.Warning_ItsTheSameBuildingUpgrade(GetCorrectVariantName(false, building, _previewBuildingID, _FrontOrBack, false));
                                        return;
                                    }

                                    // Checks the cost of the previewed variant, or of the
                                    // previewed type on the aimed side.
                                    if (!HaveAllResources(building.buildingVariants[building.selectedMainVariant].variantsFrontBack.Count <= 0 ? building.buildingVariants[_previewBuildingID].resource : building.buildingVariants[building.selectedMainVariant].variantsFrontBack[_FrontOrBack].posibleVariants[_previewBuildingID].resource))
                                    {
                                        CORE.UI.Warning_NotHaveRequiredItems();
                                        return;
                                    }

                                    // The new variant is paid for, and then the cost of the
                                    // variant or side type being replaced is refunded. Passing no
                                    // building to GetBacklResources refunds only that list.
                                    if (ConsumeResources(building.buildingVariants[building.selectedMainVariant].variantsFrontBack.Count <= 0 ? building.buildingVariants[_previewBuildingID].resource : building.buildingVariants[building.selectedMainVariant].variantsFrontBack[_FrontOrBack].posibleVariants[_previewBuildingID].resource))
                                    {
                                        if (GetBacklResources(building.buildingVariants[building.selectedMainVariant].variantsFrontBack.Count <= 0 ? building.buildingVariants[building.selectedMainVariant].resource : building.buildingVariants[building.selectedMainVariant].variantsFrontBack[_FrontOrBack].posibleVariants[_FrontOrBack == 0 ? building.selectedVariantTypeFront : building.selectedVariantTypeBack].resource, null))
                                        {
                                            // Without front/back types, the chosen variant is
                                            // activated on both sides 0 and 1.
                                            if (building.buildingVariants[building.selectedMainVariant].variantsFrontBack.Count <= 0)
                                            {
                                                building.ActiveVariant(true, _previewBuildingID, 0, 0, false);
                                                building.ActiveVariant(true, _previewBuildingID, 1, 0, true);
                                            }
                                            else building.ActiveVariant(true, building.selectedMainVariant, _FrontOrBack, _previewBuildingID, true);

                                            // Stores the bought ID as this element's remembered
                                            // preview, so the next inspection of any building with
                                            // the same ITEM starts from it.
                                            FindCorectPreviewID(building, true, _previewBuildingID);

                                            // Cleared so that next frame counts as a new target
                                            // and reloads the labels.
                                            currentlyInspectedBuilding = null;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // hide UI
                            currentlyInspectedBuilding = null;
                        }
                    }
                    else
                    {
                        // if preview building is active, hide it
                        if (_previewORIGIN_building != null)
                        {
                            // Looking at something that is not a building restores the last
                            // previewed building to its selected variant and clears the variant
                            // label.
                            if (_previewORIGIN_building.buildingVariants[_previewORIGIN_building.selectedMainVariant].variantsFrontBack.Count <= 0) _previewORIGIN_building.ActiveVariant(true, _previewORIGIN_building.selectedMainVariant, 0, 0, false);
                            else _previewORIGIN_building.ActiveVariant(true, _previewORIGIN_building.selectedMainVariant, ORIGIN_FrontOrBack, ORIGIN_FrontOrBack == 0 ? _previewORIGIN_building.selectedVariantTypeFront : _previewORIGIN_building.selectedVariantTypeBack, transform);

                            _previewORIGIN_building = null;
                            CORE.UI.UI_BuildingUpgradeElementVariantText.text = "";
                        }

                        // hide UI
                        currentlyInspectedBuilding = null;
                    }
                }
                else
                {
                    // hide UI
                    currentlyInspectedBuilding = null;
                }
            }
            else
            {
                // hide UI
                currentlyInspectedBuilding = null;
            }
        }

        private BaseBuilding _currentlyInspectedBuilding = null;
        /// <summary>
        /// Setting this drives the inspection UI. Null hides the destroy panel, resets the
        /// crosshair and hides the outline. A different non-null building (when playerCamera is
        /// set) fills the name and destroy hints and moves the outline. The backing field is always
        /// updated.
        /// </summary>
        public BaseBuilding currentlyInspectedBuilding
        {
            get
            {
                return _currentlyInspectedBuilding;
            }
            set
            {
                if (value == null)
                {
                    CORE.UI.UI_Building_Destroy.SetActive(false);
                    _curScrosshair = CORE.Crosshair._baseCH;

                    if (_lastTargetOverMouseBuilding != null) _lastTargetOverMouseBuilding.SetActive(false);
                }

                // Setting the same building again repeats only the null handling, so the per-frame
                // assignment in Update causes no flicker.
                if (_currentlyInspectedBuilding != value)
                {
                    if (playerCamera != null)
                    {
                        if (value != null)
                        {
                            // Buildings marked _dontShowName get no name panel and keep the base
                            // crosshair, but their outline is still shown.
                            if (value._dontShowName)
                            {
                                CORE.UI.UI_Building_Destroy.SetActive(false);
                                _curScrosshair = CORE.Crosshair._baseCH;
                            }
                            else
                            {
                                CORE.UI.UI_Building_TargetedElementName.text = value.ITEM ? CORE.A_CORE.OPTIONS.LANGUAGE.GetItemTranslate(value.ITEM, true, CORE.A_CORE.OPTIONS.LNG) : value.readableName;
                                // The remove hint is shown only for buildings that can be removed.
                                CORE.UI.UI_Building_DestroyElement.SetActive(!value._dontRemove);
                                CORE.UI.UI_Building_Destroy.SetActive(true);
                                _curScrosshair = CORE.Crosshair._interactCH;
                            }

                            // show building border
                            if (_currentlyInspectedBuilding != null && _currentlyInspectedBuilding.targetOutline != null)
                            {
                                // The outgoing building's outline is hidden before the new one is
                                // shown.
                                _currentlyInspectedBuilding.targetOutline.SetActive(false);
                            }
                            if (value.targetOutline != null)
                            {
                                // Remembered so that it can be hidden later without knowing which
                                // building owns it.
                                _lastTargetOverMouseBuilding = value.targetOutline;
                                value.targetOutline.SetActive(true);
                            }
                        }
                    }
                }

                _currentlyInspectedBuilding = value;
            }
        }

        /// <summary>
        /// Tracks the current building slot.
        /// </summary>
        public int currentSlot
        {
            get { return _currentSlot; }
            set
            {
                // Changing slots resets the element to 0. Setting the same slot reassigns
                // currentId to itself, which recreates the preview; ResetBuildingInstance relies
                // on this.
                bool condition = _currentSlot != value;
                _currentSlot = value;
                currentId = condition ? 0 : currentId;
            }
        }

        /// <summary>
        /// Tracks the current building ID.
        /// </summary>
        public int currentId
        {
            get { return _currentID; }
            set
            {
                // Ignored while no slot is selected.
                if (currentSlot == -1) return;

                _currentID = value;

                // An out-of-range ID deselects. For example, ID 3 in a category of 3 buildings
                // sets the slot to -1, stores 0 and destroys the preview.
                if (_currentID >= buildingsCategoriesCurrent[currentSlot].buildings.Length)
                {
                    currentSlot = -1;
                    _currentID = 0;
                }

                if (currentSlot != -1)
                {
                    // An existing preview is removed only while it is still flagged as being
                    // placed.
                    if (currentBuilding != null)
                        if (currentBuilding.isBeingPlaced) DestroyCurrentBuilding();

                    // An ID of -1, as set after clean hands, leaves the slot selected without a
                    // preview.
                    if (currentId != -1) CreateBuildingInstance(buildingsCategoriesCurrent[currentSlot].buildings[currentId]._prefab);
                }
                else DestroyCurrentBuilding();
            }
        }

        /// <summary>
        /// Private field for tracking the player's camera.
        /// </summary>
        [SerializeField]
        private Camera _playerCamera = null;
        /// <summary>
        /// The player's camera.
        /// </summary>
        public Camera playerCamera
        {
            get { return _playerCamera; }
            set { _playerCamera = value; }
        }

        /// <summary>
        /// Distance for placing buildings.
        /// </summary>
        public float placingDistance
        {
            get { return _placingDistance; }
            set { _placingDistance = value; }
        }

        /// <summary>
        /// Distance for removing buildings.
        /// </summary>
        public float destroyDistance
        {
            get { return _destroyDistance; }
            set { _destroyDistance = value; }
        }


        /// <summary>
        /// Material data for when a building can be placed.
        /// </summary>
        public BuildingMaterialData canBePlacedMat
        {
            get { return _canBePlacedMat; }
            set { _canBePlacedMat = value; }
        }


        /// <summary>
        /// Material data for when a building cannot be placed.
        /// </summary>
        public BuildingMaterialData cantBePlacedMat
        {
            get { return _cantBePlacedMat; }
            set { _cantBePlacedMat = value; }
        }

        /// <summary>
        /// Enables or disables rotating with the player.
        /// </summary>
        [SerializeField]
        private bool _rotatedWithPlayer = false;
        /// <summary>
        /// Enables or disables rotating with the player.
        /// </summary>
        public bool rotateWithPlayer
        {
            get { return _rotatedWithPlayer; }
            set { _rotatedWithPlayer = value; }
        }

        /// <summary>
        /// Enables or disables building removal.
        /// </summary>
        public bool destroyBuildings
        {
            get { return _destroyBuildings; }
            set { _destroyBuildings = value; }
        }

        /// <summary>
        /// Offset value for the ray from the camera.
        /// </summary>
        [SerializeField]
        private float _rayOffset = 0f;
        /// <summary>
        /// Offset value for the ray from the camera.
        /// </summary>
        public float rayOffset
        {
            get { return _rayOffset; }
            set { _rayOffset = value; }
        }

        /// <summary>
        /// Enables or disables from where the ray is being fired
        /// </summary>
        [SerializeField]
        private BuildingRayOrigin _rayOrigin;
        /// <summary>
        /// Enables or disables from where the ray is being fired
        /// </summary>
        public BuildingRayOrigin rayOrigin
        {
            get { return _rayOrigin; }
            set { _rayOrigin = value; }
        }

        /// <summary>
        /// The ray from the player or mouse.
        /// </summary>
        public Ray ray
        {
            get
            {
                // Aims from the screen centre for MidScreen, or from the mouse otherwise. On a
                // 1920x1080 screen the centre is (960, 540); an odd width is truncated by integer
                // division.
                return playerCamera.ScreenPointToRay(rayOrigin == BuildingRayOrigin.MidScreen ? new Vector3(Screen.width / 2, Screen.height / 2) : Input.mousePosition);
            }
        }

        #region input

        /// <summary>
        /// input pressed
        /// </summary>
        protected bool isPlaceButtonPressed
        {
            // Button-down is true only on the frame of the press, so one press places once.
            get { return vp_Input.GetButtonDown("BuildingPlace"); }
        }
        /// <summary>
        /// input pressed
        /// </summary>
        protected bool isDestroyButtonPressed
        {
            get { return vp_Input.GetButtonDown("BuildingRemove"); }
        }
        /// <summary>
        /// input pressed
        /// </summary>
        protected bool isRotatingRight
        {
            // The scroll wheel and the next-weapon button both rotate a preview and cycle variant
            // previews; a positive scroll counts as right.
            get { return vp_Input.GetButtonDown("SetNextWeapon") || Input.GetAxis("Mouse ScrollWheel") > 0; }
        }
        /// <summary>
        /// input pressed
        /// </summary>
        protected bool isRotatingLeft
        {
            get { return vp_Input.GetButtonDown("SetPrevWeapon") || Input.GetAxis("Mouse ScrollWheel") < 0; }
        }

        #endregion

        /// <summary>
        /// The yaw offset accumulates across presses and is kept when a new preview instance is
        /// created.
        /// </summary>
        private Vector3 currentRotation = new Vector3();

        /// <summary>
        /// Handles all rotation for custom buildings.
        /// </summary>
        public void HandleRotation()
        {
            // Buildings that cannot be rotated ignore rotate input.
            if (!currentBuilding.canBeRotated) return;

            // Right wins if both directions are reported in the same frame.
            float _rotateValue = isRotatingRight ? 1 : isRotatingLeft ? -1 : 0;

            if (_rotateValue != 0)
            {
                float rotate = 0f;
                if (CORE.Raft != null) rotate = CORE.Raft.gameObject.transform.localRotation.eulerAngles.y;

                // The offset grows by rotationAmount per press, and the raft's local yaw is added.
                // For example, an amount of 90 with two right presses gives 180, or 210 on a raft
                // at 30. Pitch and roll are kept.
                currentRotation.y += currentBuilding.rotationAmount * _rotateValue;
                currentBuilding.transform.rotation = Quaternion.Euler(currentBuilding.transform.eulerAngles.x, currentRotation.y + rotate, currentBuilding.transform.eulerAngles.z);
            }
        }

        /// <summary>
        /// Cycles the variant preview of an inspected building with the rotate inputs. It records
        /// the building and side so that Update can restore them later, updates the label and shows
        /// the variant's resources.
        /// </summary>
        public void HandlePreview(uConstruct.BaseBuilding building, int FrontOrBack)
        {
            if (isRotatingLeft || isRotatingRight)
            {
                if (building.buildingVariants.Count > 0)
                {
                    _previewORIGIN_building = building;
                    ORIGIN_FrontOrBack = FrontOrBack;

                    // Without front/back types, the preview cycles over buildingVariants and skips
                    // selectedMainVariant. For example, with 3 variants, selected 1 and preview 0,
                    // pressing right skips 1 and lands on 2; pressing right again wraps to 0.
                    if (building.buildingVariants[building.selectedMainVariant].variantsFrontBack.Count <= 0)
                    {
                        // handle the object without variant types
                        _previewBuildingID += isRotatingRight ? 1 : isRotatingLeft ? -1 : 0;

                        if (_previewBuildingID == building.selectedMainVariant) _previewBuildingID += isRotatingRight ? 1 : isRotatingLeft ? -1 : 0;

                        // Wraps past the end to 0, stepping once more if 0 is the selected
                        // variant.
                        if (_previewBuildingID >= building.buildingVariants.Count)
                        {
                            _previewBuildingID = 0;
                            if (_previewBuildingID == building.selectedMainVariant) _previewBuildingID += isRotatingRight ? 1 : isRotatingLeft ? -1 : 0;
                        }
                        else if (_previewBuildingID < 0)
                        {
                            // Wraps below 0 to the last index, stepping once more if that is the
                            // selected variant.
                            _previewBuildingID = building.buildingVariants.Count - 1;
                            if (_previewBuildingID == building.selectedMainVariant) _previewBuildingID += isRotatingRight ? 1 : isRotatingLeft ? -1 : 0;
                        }

                        // The preview is applied to both sides 0 and 1, matching how a purchase
                        // activates it.
                        building.ActiveVariant(false, _previewBuildingID, 0, 0, false);
                        building.ActiveVariant(false, _previewBuildingID, 1, 0, true);
                    }
                    else
                    {
                        // handle the object with variant types
                        _previewBuildingID += isRotatingRight ? 1 : isRotatingLeft ? -1 : 0;

                        // With types, the preview cycles over the aimed side's posibleVariants and
                        // skips that side's selected type.
                        if (_previewBuildingID == (FrontOrBack == 0 ? building.selectedVariantTypeFront : building.selectedVariantTypeBack)) _previewBuildingID += isRotatingRight ? 1 : isRotatingLeft ? -1 : 0;

                        if (_previewBuildingID >= building.buildingVariants[building.selectedMainVariant].variantsFrontBack[FrontOrBack].posibleVariants.Count)
                        {
                            _previewBuildingID = 0;
                            if (_previewBuildingID == (FrontOrBack == 0 ? building.selectedVariantTypeFront : building.selectedVariantTypeBack)) _previewBuildingID += isRotatingRight ? 1 : isRotatingLeft ? -1 : 0;
                        }
                        else if (_previewBuildingID < 0)
                        {
                            _previewBuildingID = building.buildingVariants[building.selectedMainVariant].variantsFrontBack[FrontOrBack].posibleVariants.Count - 1;
                            if (_previewBuildingID == (FrontOrBack == 0 ? building.selectedVariantTypeFront : building.selectedVariantTypeBack)) _previewBuildingID += isRotatingRight ? 1 : isRotatingLeft ? -1 : 0;
                        }

                        building.ActiveVariant(false, building.selectedMainVariant, FrontOrBack, _previewBuildingID, true);
                    }

                    // Also fills the special-name panel with the previewed variant's resources.
                    CORE.UI.UI_BuildingUpgradeElementVariantText.text = GetCorrectVariantName(false, building, _previewBuildingID, FrontOrBack, true);
                }
            }
        }
        /// <summary>
        /// Builds a variant label. It optionally starts with the building's name, then adds " - "
        /// and the variant item's _systemName; an ID of -1 means the selected variant or side type.
        /// With getResources it also writes that variant's cost into the special-name panel.
        /// </summary>
        public string GetCorrectVariantName(bool includeName, BaseBuilding building, int ID, int FrontOrBack, bool getResources)
        {
            string FinalResult = includeName ? building.ITEM ? CORE.A_CORE.OPTIONS.LANGUAGE.GetItemTranslate(building.ITEM, true, CORE.A_CORE.OPTIONS.LNG) + " " : building.readableName + " " : "";

            // With no ID and no name, this returns just " for selection", and the resource panel
            // is left untouched.
            if (ID < 0 && !includeName) return FinalResult += " for selection";

            if (building.buildingVariants.Count > 0)
            {
                if (building.buildingVariants[building.selectedMainVariant].variantsFrontBack.Count <= 0)
                {
                    if (ID < 0) ID = building.selectedMainVariant;
                    if (includeName) FinalResult += "- ";
                    FinalResult += building.buildingVariants[ID].item._systemName;

                    if (getResources)
                    {
                        if (CORE.UI.UI_Building_SelectedSpecialName.gameObject.activeSelf == false) CORE.UI.UI_Building_SelectedSpecialName.gameObject.SetActive(true);
                        CORE.UI.UI_Building_SelectedSpecialName.text = CompileResourcesInfo(building.buildingVariants[ID].resource, false, true);
                    }
                }
                else
                {
                    if (ID < 0) ID = FrontOrBack == 0 ? building.selectedVariantTypeFront : building.selectedVariantTypeBack;
                    if (includeName) FinalResult += "- ";
                    FinalResult += building.buildingVariants[building.selectedMainVariant].variantsFrontBack[FrontOrBack].posibleVariants[ID].item._systemName;

                    if (getResources)
                    {
                        if (CORE.UI.UI_Building_SelectedSpecialName.gameObject.activeSelf == false) CORE.UI.UI_Building_SelectedSpecialName.gameObject.SetActive(true);
                        CORE.UI.UI_Building_SelectedSpecialName.text = CompileResourcesInfo(building.buildingVariants[building.selectedMainVariant].variantsFrontBack[FrontOrBack].posibleVariants[ID].resource, false, true);
                    }
                }
            }

            return FinalResult;
        }
        /// <summary>
        /// Turns menu input into selection changes. Categories wrap through _catID, elements wrap
        /// through _ElementID, and the final assignment to currentId creates or removes the
        /// preview. On a gamepad with the popup closed, the D-pad replaces the buttons and is
        /// throttled by WaitToNextCategoryMove.
        /// </summary>
        public void GetInputs()
        {
            // check if are active building elements from any system
            if (buildingsCategoriesCurrent == null) return;

            // check for interactions
            if (CORE.PlayerController.vpPlayer.CanInteract.Get() == true) return;
            // Input is ignored while the player or the interact manager reports something to
            // interact with.
            if (m_InteractManager._m_CanInteract == true) return;

            if (_pause == true) return;

            bool categoryDown = vp_Input.GetButtonDown("BuildingCategoryDown"), categoryUp = vp_Input.GetButtonDown("BuildingCategoryUp"),
                         _elementNext = vp_Input.GetButtonDown("BuildingNextElement"), _elementPrev = vp_Input.GetButtonDown("BuildingPrevElement"),
                         _cleanHands = vp_Input.GetButtonDown("BuildingCleanHands");

            // With a gamepad and the popup menu closed, D-pad axes replace the category and
            // element buttons; clean hands stays on its button.
            if (CORE.A_CORE.OPTIONS.CONTROLLER != A_Core_Logic.Controllers.KEYBOARD && CORE.PlayerController._input._showUI == false)
            {
                // player popup menu is closed
                categoryDown = Input.GetAxis("Vertical Cross") < 0;
                categoryUp = Input.GetAxis("Vertical Cross") > 0;
                _elementNext = Input.GetAxis("Horizontal Cross") > 0;
                _elementPrev = Input.GetAxis("Horizontal Cross") < 0;
            }

            // Runs once after the first activation: it forces clean hands and arms the wait flag,
            // so the next element press re-shows the remembered element.
            if (_firstActivateCleanHands == true)
            {
                _cleanHands = true;
                _firstActivateCleanHands = false;
                _firstActivateCleanHandsWait = true;
            }

            if (_cleanHands == true)
            {
                // DeactiveTool always returns true, so the one-second timer always starts.
                if (DeactiveTool()) StartCoroutine(canShowOptions());
            }
            else
            {
                if (currentBuilding) _dontShowptions = true;

                // Holds gamepad navigation until the 0.05-second wait ends.
                if (_categoryMoveWait == true) return;

                // catgories
                if (categoryDown && !categoryUp)
                {
                    if (_firstActivateCleanHandsWait == true) _firstActivateCleanHandsWait = false;

                    if (_catID != -1)
                    {
                        UI_Categories[_catID].DeActivate();
                        UI_Categories[_catID]._ico.sprite = buildingsCategoriesCurrent[_catID].categoryIcon;
                    }

                    // Wraps downward. For example, with 4 categories, moving down from index 3
                    // goes to 0.
                    _catID += 1;
                    _lastElementID = -1;

                    if (_catID >= buildingsCategoriesCurrent.Length) _catID = 0;

                    UI_Categories[_catID].Activate();
                    UI_Categories[_catID]._ico.sprite = buildingsCategoriesCurrent[_catID].categoryIcon;

                    // The restarted coroutine runs up to its first wait at once, so _lastElementID
                    // is set to the current _ElementID immediately.
                    if (_hideElementUICoroutine != null) StopCoroutine(_hideElementUICoroutine);
                    _hideElementUICoroutine = StartCoroutine(HideActiveElementUI());

                    // Only gamepad navigation with the popup closed is throttled; keyboard presses
                    // are not.
                    if (CORE.A_CORE.OPTIONS.CONTROLLER != A_Core_Logic.Controllers.KEYBOARD && CORE.PlayerController._input._showUI == false)
                    {
                        _categoryMoveWait = true;
                        StartCoroutine(WaitToNextCategoryMove());
                    }
                }
                if (!categoryDown && categoryUp)
                {
                    if (_firstActivateCleanHandsWait == true) _firstActivateCleanHandsWait = false;

                    if (_catID != -1)
                    {
                        UI_Categories[_catID].DeActivate();
                        UI_Categories[_catID]._ico.sprite = buildingsCategoriesCurrent[_catID].categoryIcon;
                    }

                    _catID -= 1;
                    _lastElementID = -1;

                    // Wraps upward to the last category.
                    if (_catID < 0) _catID = buildingsCategoriesCurrent.Length - 1;

                    UI_Categories[_catID].Activate();
                    UI_Categories[_catID]._ico.sprite = buildingsCategoriesCurrent[_catID].categoryIcon;

                    if (_hideElementUICoroutine != null) StopCoroutine(_hideElementUICoroutine);
                    _hideElementUICoroutine = StartCoroutine(HideActiveElementUI());

                    if (CORE.A_CORE.OPTIONS.CONTROLLER != A_Core_Logic.Controllers.KEYBOARD && CORE.PlayerController._input._showUI == false)
                    {
                        _categoryMoveWait = true;
                        StartCoroutine(WaitToNextCategoryMove());
                    }
                }

                // slots
                if (currentSlot != _catID)
                {
                    // Entering a new category discards the old preview.
                    if (currentBuilding) DestroyCurrentBuilding();

                    // Through the setter, this resets the element to 0 and creates its preview,
                    // unless the first-activation skip applies.
                    currentSlot = _catID;
                    _ElementID = 0;

                    UI_Categories[_catID].Activate();
                    UI_Categories[_catID]._ico.sprite = buildingsCategoriesCurrent[_catID].categoryIcon;
                    // Highlights element 0 to match the reset.
                    UI_Categories[_catID].UI_Slots[_ElementID].Activate();

                    if (_hideElementUICoroutine != null) StopCoroutine(_hideElementUICoroutine);
                    _hideElementUICoroutine = StartCoroutine(HideActiveElementUI());

                    if (CORE.A_CORE.OPTIONS.CONTROLLER != A_Core_Logic.Controllers.KEYBOARD && CORE.PlayerController._input._showUI == false)
                    {
                        _categoryMoveWait = true;
                        StartCoroutine(WaitToNextCategoryMove());
                    }
                }
                else
                {
                    if (_elementNext)
                    {
                        if (_catID == -1) _catID = 0;

                        UI_Categories[_catID].Activate();
                        UI_Categories[_catID]._ico.sprite = buildingsCategoriesCurrent[_catID].categoryIcon;

                        // Resumes from a remembered element, for example the one held before clean
                        // hands.
                        if (_lastElementID != -1) _ElementID = _lastElementID;

                        if (_ElementID != -1) UI_Categories[_catID].UI_Slots[_ElementID].DeActivate();

                        // The first step after the forced clean hands keeps the remembered element
                        // instead of moving past it.
                        if (_firstActivateCleanHandsWait == true) _firstActivateCleanHandsWait = false;
                        else _ElementID += 1;

                        // Wraps to the first element after the last.
                        if (_ElementID >= buildingsCategoriesCurrent[_catID].buildings.Length) _ElementID = 0;

                        if (_hideElementUICoroutine != null) StopCoroutine(_hideElementUICoroutine);
                        _hideElementUICoroutine = StartCoroutine(HideActiveElementUI());

                        if (CORE.A_CORE.OPTIONS.CONTROLLER != A_Core_Logic.Controllers.KEYBOARD && CORE.PlayerController._input._showUI == false)
                        {
                            _categoryMoveWait = true;
                            StartCoroutine(WaitToNextCategoryMove());
                        }
                    }

                    if (_elementPrev)
                    {
                        if (_catID == -1) _catID = 0;

                        UI_Categories[_catID].Activate();
                        UI_Categories[_catID]._ico.sprite = buildingsCategoriesCurrent[_catID].categoryIcon;

                        if (_lastElementID != -1) _ElementID = _lastElementID;
                        if (_ElementID != -1) UI_Categories[_catID].UI_Slots[_ElementID].DeActivate();

                        if (_firstActivateCleanHandsWait == true) _firstActivateCleanHandsWait = false;
                        else _ElementID -= 1;

                        // Wraps to the last element before the first.
                        if (_ElementID < 0) _ElementID = buildingsCategoriesCurrent[_catID].buildings.Length - 1;

                        if (_hideElementUICoroutine != null) StopCoroutine(_hideElementUICoroutine);
                        _hideElementUICoroutine = StartCoroutine(HideActiveElementUI());

                        if (CORE.A_CORE.OPTIONS.CONTROLLER != A_Core_Logic.Controllers.KEYBOARD && CORE.PlayerController._input._showUI == false)
                        {
                            _categoryMoveWait = true;
                            StartCoroutine(WaitToNextCategoryMove());
                        }
                    }

                    if (_ElementID != -1) UI_Categories[_catID].UI_Slots[_ElementID].Activate();
                    // Only a changed index is assigned, because every assignment recreates the
                    // preview.
                    if (currentId != _ElementID) currentId = _ElementID;
                }
            }
        }
        /// <summary>
        /// Lets other code trigger the same clean-hands action as the button.
        /// </summary>
        public void ClearHands()
        {
            if (DeactiveTool()) StartCoroutine(canShowOptions());
        }
        /// <summary>
        /// Puts the tool in empty-handed state. It removes the preview, closes the category UI
        /// while showing its _lem, remembers the element in _lastElementID and sets _ElementID to
        /// -1, which then sets currentId to -1 in GetInputs. It always returns true.
        /// </summary>
        public bool DeactiveTool()
        {
            if (currentBuilding) DestroyCurrentBuilding();

            if (_catID != -1)
            {
                UI_Categories[_catID].DeActivate();
                UI_Categories[_catID].DeActivate();
                UI_Categories[_catID]._ico.sprite = buildingsCategoriesCurrent[_catID].categoryIcon;
                UI_Categories[_catID]._lem.SetActive(true);
            }

            if (_catID != -1 && _ElementID != -1)
            {
                UI_Categories[_catID].UI_Slots[_ElementID].DeActivate();
                _lastElementID = _ElementID;
            }

            _ElementID = -1;

            if (_lastTargetOverMouseBuilding != null) _lastTargetOverMouseBuilding.SetActive(false);

            return true;
        }
        /// <summary>
        /// Collapses a category's element list one second after the latest selection change. If the
        /// category and element are unchanged after the wait, the category icon becomes the chosen
        /// element's icon; any newer change cancels this run through _hideElementUICoroutine.
        /// </summary>
        IEnumerator HideActiveElementUI()
        {
            var _cID = _catID;
            var _elID = _ElementID;

            // Set before the wait, so it takes effect at the moment the coroutine starts.
            _lastElementID = _ElementID;

            yield return RenroRix_tool_vars.WAIT_1_SEC;

            if (_elID == _ElementID && _cID == _catID)
            {
                if (_catID != -1 && _ElementID != -1) UI_Categories[_catID]._ico.sprite = buildingsCategoriesCurrent[_catID].buildings[_ElementID]._ico;
                UI_Categories[_catID].ElementsHandler.SetActive(false);
            }          
        }

        /// <summary>
        /// Clears _dontShowptions one second after clean hands.
        /// </summary>
        IEnumerator canShowOptions()
        {
            yield return RenroRix_tool_vars.WAIT_1_SEC;

            _dontShowptions = false;
        }
        #region BUILDINGS


        /// <summary>
        /// Called when the currentBuilding is changed. Handles clearing previous model and creation of the new building.
        /// </summary>
        /// <param name="building">The new currentBuilding</param>
        /// <returns></returns>
        private bool CreateBuildingInstance(GameObject building)
        {
            // The very first request creates nothing and instead schedules the forced clean hands,
            // so the tool starts empty-handed. Every call returns true.
            if (_firstActivate == true)
            {
                _firstActivate = false;
                _firstActivateCleanHands = true;
                return true;
            }

            // Instantiating out of sight
            GameObject tempgameObject = Instantiate(building);
            // Spawned far off-screen until the socket raycast in Update positions it.
            tempgameObject.transform.position = new Vector3(-999f, -999f, -999f);

            // On a raft, the preview starts with the raft's local yaw.
            if (CORE.Raft != null) tempgameObject.transform.rotation = Quaternion.Euler(tempgameObject.transform.eulerAngles.x, CORE.Raft.gameObject.transform.localRotation.eulerAngles.y, tempgameObject.transform.eulerAngles.z);

            // Setting name and assigning building component, isBeingPlaced value
            tempgameObject.name = building.gameObject.name;
            // The prefab must carry a BaseBuilding on its root.
            currentBuilding = tempgameObject.transform.GetComponent<BaseBuilding>();
            currentBuilding.isBeingPlaced = true;

            // Stopping load data on Building placing
            if (currentBuilding._saveData) currentBuilding._saveData._loadData = false;

            return true;
        }

        /// <summary>
        /// Allows to reset building instance by gamescripts
        /// </summary>
        /// <returns></returns>
        public void ResetBuildingInstance()
        {
            // Recreates the preview of the current element through the currentSlot setter, and
            // does nothing when the component is disabled or no slot is selected.
            if (!enabled) return;
            if (currentSlot == -1) return;
            if (buildingsCategoriesCurrent[currentSlot] == null) return;

            // Assigning the same slot reassigns currentId to itself. A preview still flagged
            // isBeingPlaced is destroyed, and currentBuilding is replaced by a new instance of the
            // same element.
            currentSlot = currentSlot;
        }

        /// <summary>
        /// Destorys the current building.
        /// </summary>
        public void DestroyCurrentBuilding()
        {
            // Clears the reference, which returns Update to inspection mode.
            if (currentBuilding != null)
            {
                Destroy(currentBuilding.gameObject);
                currentBuilding = null;
            }
        }

        public AudioClip placeBuildingSound;
        public AudioClip destroyBuildingSound;
        public AudioSource audioSource;

        /// <summary>
        /// Places the current building after a resource check.
        /// </summary>
        public void PlaceBuilding()
        {
            // Checks and takes resources and saves through _saveData when there is one. It then
            // places the preview and spawns a fresh one, charges tool durability, plays the sound,
            // grants Craft XP and completes a matching PlaceBuilding quest.
            if (currentBuilding != null)
            {
                // When resources are missing, a warning is shown and the preview is respawned.
                if (!HaveAllResources(currentBuilding.buildingResources))
                {
                    CORE.UI.Warning_NotHaveRequiredItems();
                    ResetBuildingInstance();
                    return;
                }
                else
                {
                    if (ConsumeResources(currentBuilding.buildingResources))
                    {
                        if (currentBuilding.targetPlaceCorrectArrow != null) currentBuilding.targetPlaceCorrectArrow.SetActive(false);

                        // Captured before ResetBuildingInstance replaces currentBuilding, because
                        // the quest check needs the placed building's item.
                        SO_Item_Data _item = currentBuilding.ITEM;

                        if (currentBuilding._saveData != null)
                        {
                            currentBuilding.CORE = CORE;
                            currentBuilding._saveData.CORE = CORE;

                            // Placement happens only after a successful save.
                            if (currentBuilding._saveData.Save())
                            {
                                currentBuilding.PlaceBuilding(false);
                                ResetBuildingInstance();
                            }
                            else
                            {
                                // A failed save refunds what was taken, except for admins, who
                                // were never charged; the preview stays in place.
                                if (!CORE.GetAdmin()) GetBacklResources(currentBuilding.buildingResources);
                                return;
                            }
                        }
                        else
                        {
                            currentBuilding.PlaceBuilding(false);
                            ResetBuildingInstance();
                        }

                        // The tool loses durability unless the zone disables it.
                        if (CORE.ZONE_SETUP.Disable_BuildingToolDurability == false) CORE.AMMO.WeaponAttack(false);

                        if (audioSource != null && placeBuildingSound != null) audioSource.PlayOneShot(placeBuildingSound);

                        // ++ CRAFTING SKILL XP for placing item
                        CORE.PlayerStats.UpdateSkill(null, _skills.Craft, 10, 1, false);

                        // HANDLE QUESTS -->>
                        if (CORE.QUESTS.Q_STATES.Contains(_questSystemStates.PlaceBuilding) && CORE.QUESTS.Q_STATES.Contains(_questSystemStates.AllowOnlyItem) && CORE.QUESTS.Q_STATES_AllowedItem != null && CORE.QUESTS.Q_STATES_AllowedItem == _item)
                        {
                            // Only the first active quest that matches subtype and item is
                            // completed.
                            foreach (A_QuestData _quest in CORE.QUESTS.ACTIVE_QUESTS)
                            {
                                if (_quest.Q_OBJECT.Q_SUBTYPE == _questSubType.PlaceBuilding && _quest.Q_OBJECT.Item == _item)
                                {
                                    CORE.QUESTS.CompleteQuest(_quest);
                                    break;
                                }
                            }
                        }
                        // << HANDLE QUESTS
                    }
                    else
                    {
                        Debug.Log("INTERNAL ERROR - A_BuildingSystem().Placebuilding().ConsumeResources()");
                        ResetBuildingInstance();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Destorys the inputed building.
        /// </summary>
        /// <param name="building">Building that should be removed.</param>
        public void DestroyBuilding(BaseBuilding building, RaycastHit hit)
        {
            // Refunds a building and marks it dead. The refund list is the base resources, or
            // those of the selected main variant when variants exist.
            SO_BuildingElementData _buildingResources = building.buildingResources;

            // handle with item variants
            if (building.buildingVariants.Count > 0) _buildingResources = building.buildingVariants[building.selectedMainVariant].resource;

            // When the building has save data, removing it from the save must succeed, or nothing
            // is refunded or changed.
            if (building._saveData != null)
            {
                building.CORE = CORE;
                building._saveData.CORE = CORE;

                if (!building._saveData.Destroy()) return;
            }

            // Passing the building lets GetBacklResources refund variant and side costs.
            if (GetBacklResources(_buildingResources, building))
            {
                // Health is set to 0 instead of destroying the object here.
                building.health = 0;

                if (audioSource != null && destroyBuildingSound != null) audioSource.PlayOneShot(destroyBuildingSound);
            }
        }

        public void HandlePlacingResults(BaseBuilding building, bool results)
        {
            building.HandleMaterial(results ? canBePlacedMat : cantBePlacedMat);
        }

        #endregion

        /// <summary>
        /// Maps 1 to 9 to KeyCode.Alpha1 to Alpha9; other values are clamped first, so 0 gives
        /// Alpha1 and 12 gives Alpha9.
        /// </summary>
        public KeyCode ReturnAlphaKey(int key)
        {
            key = Mathf.Clamp(key, 1, 9);
            return (KeyCode)Enum.Parse(typeof(KeyCode), "Alpha" + key);
        }

        #region Helpers

        /// <summary>
        /// Gets Craft skill Level from required building resources
        /// </summary>
        /// <param name="building"></param>
        /// <returns></returns>
        private int GetRequiredLV(uConstruct.BaseBuilding building)
        {
            // Returns the unit count of the first skill-family resource entry, or 1 when there are
            // no resources or no skill entry.
            int _result = 1;

            if (building.buildingResources == null) return _result;

            if (building.buildingResources._resource.Count <= 0) return _result;

            foreach (_wo_interact_required_item _reqItem in building.buildingResources._resource)
            {
                if (_reqItem._item._itemFamily == _item_Family.skill) return _reqItem._units;
            }

            return _result;
        }

        /// <summary>
        /// Builds the resources info text
        /// </summary>
        /// <param name="_buildingResources"></param>
        /// <param name="onlyInfo"></param>
        /// <returns></returns>
        private string CompileResourcesInfo(SO_BuildingElementData _buildingResources, bool onlyInfo, bool _showLV = true)
        {
            // Builds the resource text. With onlyInfo it is one line of "NAME units | " entries,
            // with skills shown as levels only when _showLV is set. Otherwise it is a "REQUIRED
            // MATERIALS:" list with one line per entry. A null or empty list gives an empty
            // string.
            if (_buildingResources == null) return "";

            if (_buildingResources._resource.Count <= 0) return "";

            string _result = "";
            if (!onlyInfo) _result = "REQUIRED MATERIALS:";

            string _nameI = "";
            foreach (_wo_interact_required_item _reqItem in _buildingResources._resource)
            {
                _nameI = CORE.A_CORE.OPTIONS.LANGUAGE.GetItemTranslate(_reqItem._item, true, CORE.A_CORE.OPTIONS.LNG);

                if (onlyInfo)
                {
                    if (_reqItem._item._itemFamily == _item_Family.skill)
                    {
                        if (_showLV) _result += _nameI.ToUpper() + " Level " + _reqItem._units + " | ";
                    }
                    else
                    {
                        _result += _nameI.ToUpper() + " " + _reqItem._units + " | ";
                    }
                }
                else
                {
                    // Each line shows the requirement coloured green when met and red when not,
                    // followed by what the player has. For example, "WOOD 5 | 3" in red means 5
                    // are needed and 3 are owned. Skills compare against Craft_LV.
                    if (_reqItem._item._itemFamily == _item_Family.skill & _showLV)
                    {
                        int skLV = CORE.PlayerStats.SKILLS.Craft_LV;

                        if (skLV >= _reqItem._units) _result += "\n" + _nameI.ToUpper() + " Level <color=#" + RenroRix_tool_vars.StringColorGREEN + ">" + _reqItem._units + "</color> | " + skLV;
                        else _result += "\n" + _nameI.ToUpper() + " Level <color=#" + RenroRix_tool_vars.StringColorRED + ">" + _reqItem._units + "</color> | " + skLV;
                    }
                    else
                    {
                        int iCount = CORE.UI.GlobalResources.GetItemCouns(null, _reqItem._item);
                        if (iCount >= _reqItem._units) _result += "\n" + _nameI.ToUpper() + " <color=#" + RenroRix_tool_vars.StringColorGREEN + ">" + _reqItem._units + "</color> | " + iCount;
                        else _result += "\n" + _nameI.ToUpper() + " <color=#" + RenroRix_tool_vars.StringColorRED + ">" + _reqItem._units + "</color> | " + iCount;
                    }
                }
            }

            return _result;
        }

        /// <summary>
        /// Removes the required resources from the inventory
        /// </summary>
        /// <param name="resources"></param>
        private bool ConsumeResources(SO_BuildingElementData resources)
        {
            // remove res
            if (CORE.GetAdmin()) return true;

            // Admins and free-build zones pay nothing, and a null or empty list costs nothing; in
            // every case this returns true.
            if (CORE.ZONE_SETUP.itsFreeBuildZone == true) return true;

            if (resources == null) return true;

            if (resources._resource.Count <= 0) return true;

            // Skill entries are requirements only and are never taken.
            foreach (_wo_interact_required_item _reqItem in resources._resource)
            {
                if (_reqItem._item._itemFamily == _item_Family.skill) continue;

                // Units are removed from the first inventory entry whose item data matches.
                foreach (A_ItemData _itemA in CORE.UI.GlobalResources.DATA)
                {
                    if (_itemA.AID_ITEM_DATA == _reqItem._item)
                    {
                        CORE.UI.GlobalResources.RemoveItem(true, _itemA, 0, _reqItem._units, false);
                        break;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Set when variant or side costs were refunded, so the general list passed in is not
        /// refunded as well.
        /// </summary>
        private bool _anyResGetBack = false;
        /// <summary>
        /// Gives resources back. A free-build zone refunds nothing. For a given building with
        /// variants, it refunds the base resources when there are no front/back types, or the
        /// selected front and back types' costs otherwise. It then refunds the passed list only if
        /// nothing was refunded before. It always returns true.
        /// </summary>
        private bool GetBacklResources(SO_BuildingElementData resources, uConstruct.BaseBuilding building = null)
        {
            if (CORE.ZONE_SETUP.itsFreeBuildZone == true) return true;

            // refund res of the building variants
            _anyResGetBack = false;
            if (building != null && building.buildingVariants.Count > 0)
            {
                // Without front/back types, the building's base buildingResources are refunded.
                if (building.buildingVariants[building.selectedMainVariant].variantsFrontBack.Count <= 0 && building.buildingResources != null)
                {
                    _anyResGetBack = true;
                    foreach (_wo_interact_required_item _reqItem in building.buildingResources._resource)
                    {
                        if (_reqItem._item._itemFamily == _item_Family.skill) continue;

                        CORE.UI.GlobalResources.AddToInventory(true, _reqItem._item.CreateNewItemDataFromSO(CORE, _liquidType.None, null, null, 0, false), 0f, _reqItem._units, true);
                    }
                }

                // With types, the selected type's cost is refunded for side 0 (front) and side 1
                // (back).
                if (building.buildingVariants[building.selectedMainVariant].variantsFrontBack.Count > 0)
                {
                    // front side
                    SO_BuildingElementData _sideResources = building.buildingVariants[building.selectedMainVariant].variantsFrontBack[0].posibleVariants[building.selectedVariantTypeFront].resource;
                    if (_sideResources != null)
                    {
                        _anyResGetBack = true;
                        foreach (_wo_interact_required_item _reqItem in _sideResources._resource)
                        {
                            if (_reqItem._item._itemFamily == _item_Family.skill) continue;

                            CORE.UI.GlobalResources.AddToInventory(true, _reqItem._item.CreateNewItemDataFromSO(CORE, _liquidType.None, null, null, 0, false), 0f, _reqItem._units, true);
                        }
                    }

                    // back side
                    _sideResources = building.buildingVariants[building.selectedMainVariant].variantsFrontBack[1].posibleVariants[building.selectedVariantTypeBack].resource;
                    if (_sideResources != null)
                    {
                        _anyResGetBack = true;
                        foreach (_wo_interact_required_item _reqItem in _sideResources._resource)
                        {
                            if (_reqItem._item._itemFamily == _item_Family.skill) continue;

                            CORE.UI.GlobalResources.AddToInventory(true, _reqItem._item.CreateNewItemDataFromSO(CORE, _liquidType.None, null, null, 0, false), 0f, _reqItem._units, true);
                        }
                    }
                }
            }

            // refund res
            if (resources == null) return true;

            if (resources._resource.Count <= 0) return true;

            // Skips the passed list when the variant branch already refunded something.
            if (_anyResGetBack) return true;

            foreach (_wo_interact_required_item _reqItem in resources._resource)
            {
                if (_reqItem._item._itemFamily == _item_Family.skill) continue;

                CORE.UI.GlobalResources.AddToInventory(true, _reqItem._item.CreateNewItemDataFromSO(CORE, _liquidType.None, null, null, 0, false), 0f, _reqItem._units, true);
            }

            return true;
        }
        /// <summary>
        /// Returns false at the first unmet requirement: a skill level above Craft_LV, or an item
        /// count below the required units. Admins, free-build zones and null or empty lists pass.
        /// </summary>
        private bool HaveAllResources(SO_BuildingElementData resources)
        {
            if (CORE.GetAdmin()) return true;

            if (CORE.ZONE_SETUP.itsFreeBuildZone == true) return true;

            if (resources == null) return true;

            if (resources._resource.Count <= 0) return true;

            foreach (_wo_interact_required_item _reqItem in resources._resource)
            {
                if (_reqItem._item._itemFamily == _item_Family.skill)
                {
                    // check for skill
                    if (CORE.PlayerStats.SKILLS.Craft_LV >= _reqItem._units) continue;
                    else return false;
                }
                else
                {
                    if (CORE.UI.GlobalResources.GetItemCouns(null, _reqItem._item) >= _reqItem._units) continue;
                    else return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Finds the element in the current set whose ITEM matches the building. In store mode it
        /// writes _pID as that element's remembered preview and returns 0; otherwise it returns the
        /// stored value, which is -1 after a reset. Without a match it returns the current
        /// _previewBuildingID unchanged.
        /// </summary>
        int FindCorectPreviewID(BaseBuilding _building, bool _store = false, int _pID = 0)
        {
            foreach (BuildingSlot _category in buildingsCategoriesCurrent)
            {
                foreach (BuildingVars _element in _category.buildings)
                {
                    if (_element.ITEM != null && _element.ITEM == _building.ITEM)
                    {
                        if (_store)
                        {
                            _element._storedLastPreviewID = _pID;
                            return 0;
                        }

                        return _element._storedLastPreviewID;
                    }
                }
            }
            return _previewBuildingID;
        }


        /// <summary>
        /// Blocks gamepad navigation in GetInputs while true.
        /// </summary>
        bool _categoryMoveWait = false;
        IEnumerator WaitToNextCategoryMove()
        {
            // Holding a D-pad direction therefore steps roughly every 0.05 seconds rather than
            // every frame.
            yield return RenroRix_tool_vars.WAIT_0_05_SEC;

            _categoryMoveWait = false;
        }
        #endregion
    }
}
