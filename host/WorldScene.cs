// The world scene (every world ID and the dev zone) and the zone scenes it adds.
using System.Collections.Generic;
using System.Reflection;
using A_Core;
using A_Game;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class GameScenes
    {
        // Gives each null field of type T on the owner an object of its own, named after the field,
        // where a scene holds one element per field (the inventories of the UI, its fill bars ...).
        static void Each<T>(Component owner, System.Action<string, T> setUp = null) where T : Component
        {
            foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.FieldType != typeof(T) || f.GetValue(owner) as T != null) continue;
                T c = Add<T>(f.Name, owner.transform);
                f.SetValue(owner, c);
                setUp?.Invoke(f.Name, c);
            }
        }

        // Moves the parts of the owner whose names begin with one of the names given under the panel that
        // shows and hides them, as a scene nests them.
        static void Under(GameObject panel, object owner, params string[] names)
        {
            foreach (FieldInfo f in owner.GetType().GetFields())
                if (System.Array.Exists(names, n => f.Name.StartsWith(n)) && (f.GetValue(owner) is GameObject go ? go.transform : (f.GetValue(owner) as Component)?.transform) is Transform t && t != panel.transform)
                    t.SetParent(panel.transform, false);
        }

        // A list's slots on a panel of the inventory's name (the inventory, whose work goes on while its
        // panel is hidden, keeps an object of its own): each slot's button selects it, and so does the event
        // system's select, its deselect deselects it, and the arrows or a pad step to the slot before or after.
        static void Slots(A_Inventory inventory, int count, GameObject panel)
        {
            Transform list = Add<RectTransform>(inventory.name, panel.transform).transform;
            inventory.name += "Data";
            List<A_UI_ItemSlot> slots = inventory._myUI._slots;
            for (int i = 0; i < count; i++)
            {
                var slot = Add<A_UI_ItemSlot>("Slot" + i, list);
                slot._button = slot.gameObject.AddComponent<Button>();
                Wire(slot._button, slot.Select);
                var trigger = slot.gameObject.AddComponent<EventTrigger>();
                foreach (var (kind, call) in new (EventTriggerType, UnityAction)[] { (EventTriggerType.Select, slot.Select), (EventTriggerType.Deselect, slot.DeSelect) })
                {
                    var entry = new EventTrigger.Entry { eventID = kind };
                    UnityEventTools.AddVoidPersistentListener(entry.callback, call);
                    trigger.triggers.Add(entry);
                }
                slots.Add(slot);
            }
            for (int i = 0; i < count; i++)
            {
                Button before = i > 0 ? slots[i - 1]._button : null, after = i < count - 1 ? slots[i + 1]._button : null;
                slots[i]._button.navigation = new Navigation { selectOnLeft = before, selectOnUp = before, selectOnRight = after, selectOnDown = after };
            }
        }

        // A building piece as uConstruct places it: a prefab with its BaseBuilding, known to the saves.
        static GameObject BuildingPrefab(string name, int prefabID)
        {
            GameObject prefab = SceneFill.Prefab(name);
            prefab.AddComponent<uConstruct.BaseBuilding>().prefabID = prefabID;
            uConstruct.Core.Saving.UCSavingManager.RegisterPrefab(prefab);
            return prefab;
        }

        // A building tool slot prefab with its own name, panel, background, icon and marker elements.
        static A_BuildingSystemUISlot BuildingUISlot(string name, bool category)
        {
            var slot = SceneFill.Prefab(name).AddComponent<A_BuildingSystemUISlot>();
            slot._imCategory = category;
            slot.gameObject.AddComponent<RectTransform>();
            slot._namePanel = new GameObject("NamePanel");
            slot._namePanel.transform.SetParent(slot.transform, false);
            slot._name = Add<Text>("Name", slot._namePanel.transform);
            slot._BG = Add<Image>("BG", slot.transform);
            slot._ico = Add<Image>("Ico", slot.transform);
            slot._lem = new GameObject("Lem");
            slot._lem.transform.SetParent(slot.transform, false);
            slot.ElementsHandler = new GameObject("Elements");
            slot.ElementsHandler.transform.SetParent(slot.transform, false);
            Elements(slot, slot.transform);
            return slot;
        }

        // A collectibles bar prefab: its own fill bar with its texts and marks, and a button to select.
        static A_UI_CollectiblesBar CollectiblesBar()
        {
            var bar = SceneFill.Prefab("CollectiblesBar").AddComponent<A_UI_CollectiblesBar>();
            bar._rect = bar.gameObject.AddComponent<RectTransform>();
            bar.gameObject.AddComponent<Button>();
            bar._lem = Add<Image>("Lem", bar.transform);
            bar.FillBar = Add<A_UI_FillBar>("FillBar", bar.transform);
            bar.FillBar.FillBar = Add<Image>("Fill", bar.FillBar.transform);
            bar.FillBar.ValueA = Add<Text>("ValueA", bar.FillBar.transform);
            bar.FillBar.ValueB = Add<Text>("ValueB", bar.FillBar.transform);
            bar.FillBar.wholeBar = Add<Transform>("WholeBar", bar.FillBar.transform).gameObject;
            bar.FillBar._specialObject = Add<Transform>("Done", bar.FillBar.transform).gameObject;
            Elements(bar, bar.transform);
            Elements(bar.FillBar, bar.FillBar.transform);
            return bar;
        }

        // What each part of the world adds to its scene (host/Items.cs, Building.cs, Vehicles.cs, Enemies.cs).
        static partial void WorldScenario(A_GameCore core, int scene);
        static partial void WorldItems(A_GameCore core, int scene);
        static partial void WorldBuilding(A_GameCore core, int scene);
        static partial void WorldVehicles(A_GameCore core, int scene);
        static partial void WorldEnemies(A_GameCore core, int scene);
        static partial void ZoneVehicles();
        static partial void ZoneEnemies();

        static void BuildWorld(int scene)
        {
            // What the world holds only when spawned or given its data: no enemy, car or event spawner
            // comes into being by being referred to.
            // The world's systems, each one object that the world's fields of its type point at.
            SceneFill.Link = new HashSet<System.Type> { typeof(A_GameCore), typeof(A_Core_GameBaseLogic), typeof(A_Core_GameUI), typeof(A_UI), typeof(A_Core_MasterAudio),
                typeof(A_Core_Audio), typeof(A_Weather), typeof(A_BuildingSystem), typeof(A_WorldEnvironment), typeof(A_CORE_CutScene), typeof(A_ConfirmNotify),
                typeof(A_TravelMap), typeof(A_Crosshair), typeof(A_Quests), typeof(A_WorldMap), typeof(A_Garage), typeof(A_PlayerStats),
                typeof(A_PlayerInteract), typeof(A_PlayerController), typeof(A_InventoryAmmo), typeof(A_UI_Stats), typeof(A_UI_Interact), typeof(A_Craft),
                typeof(TOD_Sky), typeof(TOD_Time), typeof(TOD_WeatherManager), typeof(RCC_Camera), typeof(MapMagic.MapMagic), typeof(Crosstales.Radio.RadioManager),
                typeof(A_WorldTerrainProccess), typeof(A_UI_ItemInfoPanel), typeof(A_WorldWind), typeof(A_WorldSectorsOrganize), typeof(A_ItemNotifyInfo), typeof(A_UI_NoteItems),
                typeof(vp_FPPlayerEventHandler), typeof(vp_FPController), typeof(vp_FPInput), typeof(vp_FPCamera), typeof(vp_PlayerInventory), typeof(vp_FPInteractManager) };
            var core = Add<A_GameCore>("A_GameCore");
            core.GAME_SETUP = GameData.GameSetup;
            core.ZONE_SETUP = GameData.ZoneSetup;
            core.GAME_CRAFT_LIST = GameData.Blueprints;
            core.GAME_FACTIONS_LIST = GameData.Factions;
            var logic = Add<A_Core_GameBaseLogic>("A_Core_GameBaseLogic");
            logic.GAME_CORE = core;
            core.A_CORE = logic;
            logic.InputModule = EventSystem();
            logic.CORE_UI = Add<A_Core_GameUI>("A_Core_GameUI");
            logic.CORE_UI.GAME_SETUP = GameData.GameSetup;
            logic.CORE_UI.GAME_CORE = logic;
            logic.CORE_UI.Loading_TO_MAIN_MENU = LoadingScreens(logic.CORE_UI.transform);

            // Sky and time of day, weather, the world's records, building, cut scenes, travel and notices.
            logic.TOD_SKY = Add<TOD_Sky>("Sky");
            logic.TOD_TIME = logic.TOD_SKY.gameObject.AddComponent<TOD_Time>();
            logic.TOD_SKY.gameObject.AddComponent<TOD_WeatherManager>();
            core.AURA_MAIN_Light = logic.TOD_SKY.gameObject.AddComponent<Aura2API.AuraLight>();
            core.TOD_NonAuraLight = Add<Light>("NonAuraLight", logic.TOD_SKY.transform).gameObject;
            core.AURA_VOLUME = Add<Aura2API.AuraVolume>("AuraVolume");
            core.WEATHER = Add<A_Weather>("Weather");
            core.ENV = Add<A_WorldEnvironment>("WorldEnvironment");
            core.BUILDING_SYSTEM = Add<A_BuildingSystem>("BuildingSystem");
            core.CUT_SCENE = Add<A_CORE_CutScene>("CutScene");
            core.CUT_SCENE.cutSceneCamera = Add<Camera>("CutSceneCamera", core.CUT_SCENE.transform);
            core.AURA_CutScene_Camera = core.CUT_SCENE.cutSceneCamera.gameObject.AddComponent<Aura2API.AuraCamera>();
            core.TOD_CAMERA_CutScene_RAYS = core.CUT_SCENE.cutSceneCamera.gameObject.AddComponent<TOD_Rays>();
            core.TRAVEL = Add<A_TravelMap>("TravelMap");
            core.CONFIRM_NOTIFY = Add<A_ConfirmNotify>("ConfirmNotify");
            core.MM = Add<MapMagic.MapMagic>("MapMagic");
            core.D4SWorld = Add<A_WorldTerrainProccess>("Terrain");
            core.D4SWorld._terrainsRoot = core.D4SWorld.transform;
            core._radioManager = Add<Crosstales.Radio.RadioManager>("RadioManager");
            core.PLAYER_START_GO_collider = Add<Transform>("PlayerStart");
            core.WorldObjectHandler = Add<Transform>("WorldObjects");
            core.NewGameLoot = Add<Transform>("NewGameLoot").gameObject;
            // The sea: its surface, collider and the handler of what floats on it.
            core.WATER = new GameObject("Water");
            core.WATER_collider = core.WATER.AddComponent<BoxCollider>();
            core.WATER_ObjectsHandler = Add<Transform>("WaterObjects", core.WATER.transform);
            // The car camera.
            core.RCC_CAMERA = Add<Camera>("RCCCamera");
            core.RCC_Camera = core.RCC_CAMERA.gameObject.AddComponent<RCC_Camera>();
            core.AURA_RCC_Camera = core.RCC_CAMERA.gameObject.AddComponent<Aura2API.AuraCamera>();
            core.TOD_CAMERA_RCC_RAYS = core.RCC_CAMERA.gameObject.AddComponent<TOD_Rays>();
            core.RCC_FixedCamera = Add<Transform>("RCCFixedCamera").gameObject;

            // The game's audio: master volume, music and ambience, each clip player with its source and a
            // blank placeholder clip (the wind's is played from its list whenever it blows).
            var master = Add<A_Core_MasterAudio>("MasterAudio");
            master.GAME_CORE = logic;
            master.AUDIO = Add<A_Core_Audio>("Audio", master.transform);
            master.AUDIO.NI_MA = master;
            Each<A_Core_Audio_clips>(master.AUDIO, (name, clips) =>
            {
                clips.AS = clips.gameObject.AddComponent<AudioSource>();
                clips.CLIP = new[] { AudioClip.Create(name, 1, 1, 44100, false) };
            });

            // The player: the first-person controller with its camera, under the object of the game's player
            // scripts (stats, input, controller, ammo), which reach it through the core and run on while it
            // is off (in a car, in a cut scene).
            var root = new GameObject("PlayerRoot");
            var player = new GameObject("Player") { tag = "Player" };
            player.transform.SetParent(root.transform, false);
            core.PLAYER = player;
            player.AddComponent<vp_FPPlayerEventHandler>();
            player.AddComponent<vp_FPController>();
            player.AddComponent<vp_FPInput>();
            player.AddComponent<vp_PlayerInventory>();
            player.AddComponent<vp_FPPlayerDamageHandler>();
            var camera = Add<Camera>("PlayerCamera", player.transform);
            camera.tag = "MainCamera";
            camera.gameObject.AddComponent<AudioListener>();
            camera.gameObject.AddComponent<vp_FPCamera>();
            camera.gameObject.AddComponent<vp_FPInteractManager>();
            core.PLAYER_CAMERA = camera;
            core.PPL_main = camera.gameObject.AddComponent<UnityEngine.Rendering.PostProcessing.PostProcessLayer>();
            // The camera's post-processing profile, whose bloom and vignette the options turn on and off.
            core.PPP = ScriptableObject.CreateInstance<UnityEngine.Rendering.PostProcessing.PostProcessProfile>();
            core.AURA_MAIN_Camera = camera.gameObject.AddComponent<Aura2API.AuraCamera>();
            core.TOD_CAMERA_RAYS = camera.gameObject.AddComponent<TOD_Rays>();
            core.FX_CAMERA_waterDrop = camera.gameObject.AddComponent<CameraFilterPack_AAA_WaterDrop>();
            core.FX_CAMERA_underWater = camera.gameObject.AddComponent<CameraFilterPack_Distortion_Wave_Horizontal>();
            core.FPS = camera.gameObject.AddComponent<RenroRix_CameraResolutionScaler>();
            core.PLAYER_CAMERA_UnderwaterInteriors = Add<Camera>("UnderwaterInteriorsCamera", camera.transform);
            core.FX_CAMERA_UnderwaterInteriorFog = core.PLAYER_CAMERA_UnderwaterInteriors.gameObject.AddComponent<FlatKit.FogImageEffect>();
            core.Crosshair = Add<A_Crosshair>("Crosshair", camera.transform);
            // The weapons the camera holds, one slot (SetWeapon 1..8) per weapon type: a shooting weapon for
            // each ammo kind of A_InventoryAmmo (its type a unit bank that holds the loaded rounds), a melee
            // weapon, a tool and the building tool (the building system runs while a weapon of the type named
            // "BuildingTool" is held). A weapon item equips into the slot of its MAT_Bonus._vpItemType.
            string[] weapons = { "Handgun", "Rifle", "Shotgun", "AssaultRifle", "Bow", "Melee", "Tool", "BuildingTool" };
            for (int i = 0; i < weapons.Length; i++)
            {
                var weapon = Add<vp_FPWeapon>(weapons[i], camera.transform);
                vp_ItemType type = i < 5 ? ScriptableObject.CreateInstance<vp_UnitBankType>() : ScriptableObject.CreateInstance<vp_ItemType>();
                type.name = type.DisplayName = weapons[i];
                weapon.gameObject.AddComponent<vp_ItemIdentifier>().Type = type;
                if (i < 5) weapon.gameObject.AddComponent<vp_FPWeaponShooter>();
                if (i == 5) weapon.gameObject.AddComponent<vp_FPWeaponMeleeAttack>();
                weapon.gameObject.AddComponent<A_WeaponData>();
            }
            player.AddComponent<CapsuleCollider>();
            // The player's big trigger, which the spawn triggers, map icons and POIs wait for.
            var bigTrigger = Add<SphereCollider>("BigTrigger", player.transform);
            bigTrigger.isTrigger = true;
            bigTrigger.tag = RenroRix_tool_vars.TAG_BigTrigger;
            core.PlayerStats = root.AddComponent<A_PlayerStats>();
            // A full bar of hunger, thirst and fatigue a game day, and warmth as fast.
            core.PlayerStats.HLAD_perDay = core.PlayerStats.ZIZEN_perDay = core.PlayerStats.UNAVA_perDay = core.PlayerStats.WARM_perDay = 100f;
            // The player's interaction (with getting out of a car) on its own object, which the core
            // keeps at the player or the car the player drives.
            core.PLAYER_INTERACT = Add<A_PlayerInteract>("PlayerInteract");
            // The player's target for the enemies' AI, which rides with the interaction.
            core.PlayerAI_TAG = Add<MalbersAnimations.Tags>("PlayerAITag", core.PLAYER_INTERACT.transform);
            root.AddComponent<A_PlayerInput>();
            core.PlayerController = root.AddComponent<A_PlayerController>();
            core.AMMO = root.AddComponent<A_InventoryAmmo>();

            // The world map, with its icon prefabs: each an image with its icon script and marks (its attack's
            // fill and text in its attack container), and a button that selects it (the place's name read).
            core.WORLD_MAP = Add<A_WorldMap>("WorldMap");
            core.WORLD_MAP.CORE = core;
            foreach (FieldInfo f in typeof(A_WorldMap).GetFields())
            {
                if (f.FieldType != typeof(RectTransform) || !f.Name.StartsWith("ICO_")) continue;
                GameObject icon = SceneFill.Prefab(f.Name);
                f.SetValue(core.WORLD_MAP, icon.AddComponent<RectTransform>());
                icon.AddComponent<Image>();
                var iconUI = icon.AddComponent<A_WorldMapIcon_UI>();
                iconUI.OK = Add<RectTransform>("OK", icon.transform).gameObject;
                iconUI.BAD = Add<RectTransform>("BAD", icon.transform).gameObject;
                iconUI.ATK_Container = Add<RectTransform>("Attack", icon.transform).gameObject;
                Elements(iconUI, icon.transform);
                Under(iconUI.ATK_Container, iconUI, "ATK_");
                Wire(icon.AddComponent<Button>(), iconUI.Select);
            }

            // The world's sectors: a 3 x 3 grid of 500 m squares centred on the origin, shown near the camera.
            var sectors = Add<A_WorldSectorsOrganize>("Sectors");
            sectors._sectorRoot = sectors.transform;
            for (int x = -1; x <= 1; x++)
                for (int z = -1; z <= 1; z++)
                {
                    var sector = Add<A_WorldSectorData>("Sector" + x + "_" + z, sectors.transform);
                    sector.transform.position = new Vector3(x * 500, 0, z * 500);
                    sectors.SECTOR_LIST.Add(sector);
                }

            // The UI with its inventories and panels: the inventory UI (UI_MAIN) with a container per list,
            // shown while the UI is open, and the HUD, which the Hide UI setting hides.
            var ui = Add<A_UI>("UI");
            core.UI = ui;
            ui.CompassUI = Add<CompassNavigatorPro.CompassPro>("Compass", ui.transform);
            ui.UI_MAIN = Add<RectTransform>("UI_MAIN", ui.transform).gameObject;
            foreach (FieldInfo f in typeof(A_UI).GetFields())
                if (f.FieldType == typeof(GameObject) && f.Name.EndsWith("_Container")) f.SetValue(ui, Add<RectTransform>(f.Name, ui.UI_MAIN.transform).gameObject);
            ui.UI_PlayerStats_Container.SetActive(false);
            // The HUD is hidden until the game's first check of the Hide UI setting shows it.
            var hud = Add<RectTransform>("HUD", ui.transform).gameObject;
            hud.SetActive(false);
            core.HidableUI_GO.Add(hud);
            for (int i = 0; i < 5; i++)
            {
                ui.UI_BottomGamepadButtons.Add(new UI_BottomActionKey());
                ui.UI_BottomKeyboardButtons.Add(new UI_BottomActionKey());
            }
            for (int i = 0; i < 4; i++)
            {
                ui.UI_PlayerBackpackGamepadButtons.Add(new UI_BottomActionKey());
                ui.UI_PlayerBackpackKeyboardButtons.Add(new UI_BottomActionKey());
            }
            Each<A_Inventory>(ui, (name, inventory) =>
            {
                inventory.CORE = core;
                inventory.TYPE = name switch
                {
                    "PlayerPerks" => _inventoryType.PlayerPerks, "PlayerBackpack" => _inventoryType.BackPack,
                    "GlobalResources" => _inventoryType.GlobalResource, "WeaponList" => _inventoryType.WeaponsList,
                    "ArmorList" => _inventoryType.ArmorsList, "Bank" => _inventoryType.Bank, "MailBox" => _inventoryType.MailBox,
                    "ActiveStorageBox" => _inventoryType.StorageBox, "ActiveTrader" => _inventoryType.Trader,
                    "ActiveTraderBuyBack" => _inventoryType.BuyBack, _ => _inventoryType.NotSet
                };
                inventory._myUI = inventory.gameObject.AddComponent<A_UI_Inventory>();
                inventory._myUI._myInventory = inventory;
                // The backpack panel's 24 slots and every other panel's 10 (as many as a trader opens), in its
                // container (the trader's two lists in the trader's), which opening a panel selects and
                // FinalClick moves items to and from.
                Slots(inventory, inventory.TYPE == _inventoryType.BackPack ? 24 : 10, (GameObject)typeof(A_UI).GetField("UI_" + name.Replace("BuyBack", "") + "_Container").GetValue(ui));
            });
            // The backpack's tabs, each wired to the list it shows.
            ui.UI_ButtonInBackpack = Add<RectTransform>("UI_ButtonInBackpack", ui.UI_MAIN.transform).gameObject;
            Button Tab(string name, UnityAction click)
            {
                var tab = Add<Button>(name);
                Wire(tab, click, ui.UI_ButtonInBackpack);
                return tab;
            }
            ui.ButtonInBackpack_Backpack = Tab("ButtonInBackpack_Backpack", ui.ClickBackpackShow);
            ui.ButtonInBackpack_Resources = Tab("ButtonInBackpack_Resources", ui.ClickGlobalResourcesShow);
            ui.ButtonInBackpack_Weapons = Tab("ButtonInBackpack_Weapons", ui.ClickWeaponListShow);
            ui.ButtonInBackpack_Armors = Tab("ButtonInBackpack_Armors", ui.ClickArmorListShow);
            ui.ButtonInBackpack_Players = Tab("ButtonInBackpack_Players", ui.ClickBackPackPlayerStatsShow);
            ui.ButtonInBackpack_Craft = Tab("ButtonInBackpack_Craft", ui.ClickBackPackSurviveCraftShow);
            ui.ButtonInBackpack_SurviveGuide = Tab("ButtonInBackpack_SurviveGuide", ui.ClickBackPackSurviveGuideShow);
            ui.ButtonInBackPack_WorldMap = Tab("ButtonInBackPack_WorldMap", ui.ClickBackPackWorldMapShow);
            ui.ButtonInBackpack_PlayersCollectibles = Tab("ButtonInBackpack_PlayersCollectibles", ui.ClickBackPackPlayerCollectiblesShow);
            ui.ButtonInBackpack_PlayersPerks = Tab("ButtonInBackpack_PlayersPerks", ui.ClickBackPackPlayerPerksShow);
            // The storage box's, bank's and mailbox's button that takes all they hold (a method that answers a
            // bool, wired by its object and name as the scene file holds it).
            foreach (var (box, panel) in new[] { (ui.ActiveStorageBox, ui.UI_ActiveStorageBox_Container), (ui.Bank, ui.UI_Bank_Container), (ui.MailBox, ui.UI_MailBox_Container) })
                UnityEventTools.RegisterVoidPersistentListenerWithoutValidation(Add<Button>("TakeAll", panel.transform).onClick, 0, box, nameof(A_Inventory.TakeAll));
            // The craft panel: its blueprints and its rewards are inventories of the craft type, in its own
            // container; its reputation bar.
            ui.Craft = Add<A_Craft>("Craft", ui.transform);
            ui.Craft.CORE = core;
            ui.Craft.MyUIContainer = Add<RectTransform>("MyUIContainer", ui.UI_MAIN.transform).gameObject;
            Each<A_UI_FillBar>(ui.Craft);
            Each<A_Inventory>(ui.Craft, (name, inventory) =>
            {
                inventory.CORE = core;
                inventory.TYPE = _inventoryType.Craft;
                inventory._myUI = inventory.gameObject.AddComponent<A_UI_Inventory>();
                inventory._myUI._myInventory = inventory;
                Slots(inventory, 10, ui.Craft.MyUIContainer);
            });
            // Opening a list selects its first slot.
            ui.UI_PlayerBackPackDefaultSelect = ui.PlayerBackpack._myUI._slots[0]._button;
            ui.UI_GlobalResourcesSelectDefaultSelect = ui.GlobalResources._myUI._slots[0]._button;
            ui.UI_WeaponListDefaultSelect = ui.WeaponList._myUI._slots[0]._button;
            ui.UI_ArmorListDefaultSelect = ui.ArmorList._myUI._slots[0]._button;
            ui.UI_PlayerPerksDefaultSelect = ui.PlayerPerks._myUI._slots[0]._button;
            ui.UI_CraftDefaultSelect = ui.Craft._myInventory._myUI._slots[0]._button;
            Each<A_CanvasAlpha>(ui);
            // The UI's colours: the map's icons (lost, liberated, managed), the slots' marks, the fills.
            ui.ColorRed = Color.red; ui.ColorRedLight = new Color(1f, 0.5f, 0.5f); ui.ColorGreen = Color.green; ui.ColorCyan = Color.cyan;
            ui.ColorYellow = Color.yellow; ui.ColorOrange = new Color(1f, 0.5f, 0f); ui.ColorGrayLight = new Color(0.75f, 0.75f, 0.75f); ui.ColorGrayDark = Color.gray;
            // The notes panel with its four rows for the items a task needs.
            ui.UI_NOTES = Add<A_UI_NoteItems>("UI_Notes", ui.transform);
            for (int i = 0; i < 4; i++)
                ui.UI_NOTES.DATA.Add(new A_UI_NoteItems.A_UI_NoteItemsData { _UI_text = Add<Text>("Note" + i, ui.UI_NOTES.transform) });
            // The item info panel the inventories show a selected item in, with a fill bar of its own per stat;
            // the craft panel shows a blueprint in one of its own, with a row per resource that it takes.
            A_UI_ItemInfoPanel InfoPanel(string name, Transform parent)
            {
                var panel = Add<A_UI_ItemInfoPanel>(name, parent);
                Each<A_UI_FillBar>(panel);
                panel.VALUE = Add<RectTransform>("Value", panel.transform).gameObject;
                return panel;
            }
            var info = InfoPanel("ItemInfoPanel", ui.UI_MAIN.transform);
            var craftInfo = InfoPanel("CraftInfoPanel", ui.Craft.MyUIContainer.transform);
            craftInfo._itsCraft = true;
            for (int i = 0; i < 4; i++)
                craftInfo._craftResources.Add(new A_UI_ItemInfoPanel.A_UI_ItemInfoPanelCraftResources { _panel = Add<RectTransform>("Resource" + i, craftInfo.transform).gameObject });
            foreach (A_UI_Inventory inventory in ui.GetComponentsInChildren<A_UI_Inventory>(true)) inventory._myPanel = inventory == ui.Craft._myInventory._myUI ? craftInfo : info;
            ui.UI_PlayerCollectibles_PanelInfo = info;
            // The global resources' one page, and the backpack's stats panel with a row per stat.
            ui.UI_GlobalResourcesPages.Add(new UI_ScrollPages());
            for (var stat = A_BackPackPlayerStatsElement.A_PlayerStatsValue.HP; stat <= A_BackPackPlayerStatsElement.A_PlayerStatsValue.WARM; stat++)
            {
                var row = Add<A_BackPackPlayerStatsElement>(stat + "Row", ui.UI_PlayerStats_Container.transform);
                row.TYPE = stat;
                row.NAME = stat.ToString();
            }
            ui.UI_PlayerCollectiblesBarPrefab = CollectiblesBar();
            core.UI_STATS = ui.gameObject.AddComponent<A_UI_Stats>();
            // Each HUD bar fades in and out on its own.
            Each<A_UI_FillBar>(core.UI_STATS, (name, bar) => bar._group = bar.gameObject.AddComponent<A_CanvasAlpha>());
            // The interaction prompt: the focused object's name and its actions, in one panel; below it the
            // actions and name of what the player holds, and the items that a build, repair, craft or fire
            // action needs (a row for each, up to four), each in a panel of its own.
            core.UI_INTERACT = Add<A_UI_Interact>("UI_Interact", ui.transform);
            core.UI_INTERACT.InteractMainPanel = Add<RectTransform>("InteractMainPanel", core.UI_INTERACT.transform).gameObject;
            core.UI_INTERACT.InteractBottomPanel = Add<RectTransform>("InteractBottomPanel", core.UI_INTERACT.transform).gameObject;
            core.UI_INTERACT.InteractBuildPanel = Add<RectTransform>("InteractBuildPanel", core.UI_INTERACT.transform).gameObject;
            core.UI_INTERACT._NameHandleObject = Add<Text>("_NameHandleObject", core.UI_INTERACT.InteractBottomPanel.transform);
            core.UI_INTERACT._SpecialNameHandleObject = Add<Text>("_SpecialNameHandleObject", core.UI_INTERACT.InteractBottomPanel.transform);
            Elements(core.UI_INTERACT, core.UI_INTERACT.InteractMainPanel.transform);
            for (int i = 0; i < 3; i++)
            {
                core.UI_INTERACT.InteractActions.Add(new A_UI_Interact._a_ui_interact_ui { Panel = Add<RectTransform>("Action" + i, core.UI_INTERACT.InteractMainPanel.transform).gameObject });
                core.UI_INTERACT.InteractSpecialActions.Add(new A_UI_Interact._a_ui_interact_ui { Panel = Add<RectTransform>("SpecialAction" + i, core.UI_INTERACT.InteractMainPanel.transform).gameObject });
                core.UI_INTERACT.BottomActions.Add(new A_UI_Interact._a_ui_interact_ui { Panel = Add<RectTransform>("BottomAction" + i, core.UI_INTERACT.InteractBottomPanel.transform).gameObject });
            }
            for (int i = 0; i < 4; i++)
                core.UI_INTERACT.BuildSlots.Add(new A_UI_Interact._a_ui_interact_ui { Panel = Add<RectTransform>("BuildSlot" + i, core.UI_INTERACT.InteractBuildPanel.transform).gameObject });

            // The item notices with the notice prefab that AddToNotify copies, right and left.
            ui.UI_ItemNotify = Add<A_ItemNotifyInfo>("ItemNotify", ui.transform);
            ui.UI_ItemNotify.UI = ui;
            foreach (string side in new[] { "", "LEFT" })
            {
                var note = SceneFill.Prefab("Notify" + side).AddComponent<A_ItemNotifyInfoData>();
                note.gameObject.AddComponent<RectTransform>();
                note._ico = Add<Image>("Ico", note.transform);
                note._name = Add<Text>("Name", note.transform);
                note._group = note.gameObject.AddComponent<A_CanvasAlpha>();
                note._group._this = note.gameObject.AddComponent<CanvasGroup>();
                Elements(note, note.transform);
                if (side == "") ui.UI_ItemNotify.UI_Notify_prefab = note.gameObject; else ui.UI_ItemNotify.UI_Notify_prefabLEFT = note.gameObject;
            }

            // The quests with the start's quest list and the quest slot the UI copies for each quest.
            // The world's wind, water-wind sound, a flag and a day/night lamp.
            Add<A_WaterWindAudio>("WaterWindAudio"); Add<A_WorldWind>("WorldWind")._use = true; var flag = Add<A_WindFlag>("WindFlag"); flag._transform = flag.transform; Add<A_DayNightLightProps>("DayNightLamp");
            core.QUESTS = Add<A_Quests>("Quests", ui.transform);
            core.QUESTS.ALL_QUESTS = GameData.Quests;
            var slot = SceneFill.Prefab("QuestSlot").AddComponent<A_QuestUISlot>();
            slot.gameObject.AddComponent<RectTransform>();
            slot.UI_Q_Name = Add<Text>("Name", slot.transform);
            slot.UI_Q_Description = Add<Text>("Description", slot.transform);
            slot.UI_Q_DescriptionLong = Add<Text>("DescriptionLong", slot.transform);
            for (int i = 0; i < 5; i++)
            {
                var row = new A_UI_QuestDataList { Q_Slot = new GameObject("Row" + i) };
                row.Q_Slot.transform.SetParent(slot.transform, false);
                row.Q_Text = Add<Text>("Text", row.Q_Slot.transform);
                slot.UI_Q_List.Add(row);
            }
            Elements(slot, slot.transform);
            core.QUESTS.UI_Q_SLOT_TEMPLATE = slot.gameObject;

            // The building tool's category slot, with the element slot it copies for each piece.
            var element = BuildingUISlot("BuildingElementSlot", false);
            var category = BuildingUISlot("BuildingCategorySlot", true);
            category.UI_ElementSlotPrefab = element.gameObject;
            ui.UI_Building_CategorySlotPrefab = category.gameObject;

            // The UI, the player and the systems hold their own elements; the parts of the world below
            // set what their objects hold.
            SceneElements();
            // Each part lies under the panel that shows and hides it: the boxes' and the trader's titles and
            // infos; the travel map in the inventory UI; the HUD's bars, credits and ammo (its texts in the ammo
            // panel, in its base with the durability); a weapon's stats, the durability, the prices (the store's in
            // their panel; the stack's and this item's in their groups), the collectibles' and the perk texts in
            // the item info panels; each slot's trade texts in its trade box.
            Under(ui.UI_ActiveStorageBox_Container, ui, "UI_ActiveStorageBoxTitle");
            Under(ui.UI_ActiveTrader_Container, ui, "UI_ActiveTraderCreditsInfo", "UI_ActiveTraderTitle");
            Under(ui.UI_MailBox_Container, ui, "UI_MailBox_NextItemsInfo");
            Under(ui.UI_MAIN, core.TRAVEL, "CONTAINER");
            Under(hud, core.UI_STATS, "PLAYER_LV", "HP", "ST", "HLAD", "ZIZEN", "UNAVA", "O2", "WARM", "CHLAD", "HORKO", "RESIST", "CREDI");
            Under(hud, ui, "UI_AmmoBase");
            Under(ui.UI_AmmoBase, ui, "UI_Ammo");
            Under(ui.UI_Ammo, ui, "UI_AmmoUnits", "UI_AmmoIco");
            foreach (A_UI_ItemInfoPanel panel in new[] { info, craftInfo })
            {
                Under(panel.WeaponsStatsContainer, panel, "W_");
                Under(panel.DURABILITY, panel, "DURABILITY_");
                Under(panel.PerksPanel, panel, "Perk");
                Under(panel.CollectiblesRewards, panel, "CollectiblesPerk", "CollectiblesDone");
                Under(panel.VALUE, panel, "VALUE_");
                Under(panel.VALUE_Store, panel, "VALUE_Store");
                panel.VALUE_GO_Stack = new List<GameObject> { panel.VALUE_Stack.gameObject, panel.VALUE_StoreStack.gameObject };
                panel.VALUE_GO_This = new List<GameObject> { panel.VALUE_This.gameObject, panel.VALUE_StoreThis.gameObject };
            }
            foreach (A_UI_ItemSlot itemSlot in ui.GetComponentsInChildren<A_UI_ItemSlot>(true)) Under(itemSlot._tradeBoxNEW, itemSlot, "_tradeBoxText");
            // The game-over screen, hidden until the game shows it, with its button back to the menu.
            Wire(Add<Button>("BTN_GAME_OVER"), logic.CORE_UI.BTN_GameOverBackToMainMenuBtnClick, ui.GameOver);
            ui.GameOver.SetActive(false);
            // The clip players under the music, the ambience and the special ambience that they play in.
            A_Core_Audio audio = master.AUDIO;
            Under(audio.GO_MUSIC, audio, "MUSIC_");
            Under(audio.GO_AMBIENT, audio, "AMBIENT_", "WIND");
            Under(audio.GO_AMBIENT_SPECIAL, audio, "BIRDS_", "FOREST_RANDOM", "INSECT_", "DUNGEON_RANDOM");
            WorldScenario(core, scene);
            WorldItems(core, scene);
            WorldVehicles(core, scene);
            WorldBuilding(core, scene);
            WorldEnemies(core, scene);
        }

        static void BuildZone()
        {
            SceneFill.Link = new HashSet<System.Type>();
            ZoneVehicles();
            ZoneEnemies();
        }
    }
}
