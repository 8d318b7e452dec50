// The world scene (every world ID and the dev zone) and the zone scenes it adds.
using System.Reflection;
using A_Core;
using A_Game;
using UnityEngine;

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

        // A building piece as uConstruct places it: a prefab with its BaseBuilding, known to the saves.
        static GameObject BuildingPrefab(string name, int prefabID)
        {
            GameObject prefab = SceneFill.Prefab(name);
            prefab.AddComponent<uConstruct.BaseBuilding>().prefabID = prefabID;
            uConstruct.Core.Saving.UCSavingManager.RegisterPrefab(prefab);
            return prefab;
        }

        static void BuildWorld()
        {
            // What the world holds only when spawned or given its data: no enemy, car or event spawner
            // comes into being by being referred to.
            SceneFill.CanCreate = t => t != typeof(A_AI_Base) && t != typeof(A_AI_DmgHandler) && t != typeof(A_VehicleMain) && t != typeof(A_WorldSectorPOIEventsSpawn);
            var core = Add<A_GameCore>("A_GameCore");
            core.GAME_SETUP = GameData.GameSetup;
            core.ZONE_SETUP = GameData.ZoneSetup;
            var logic = Add<A_Core_GameBaseLogic>("A_Core_GameBaseLogic");
            logic.GAME_CORE = core;
            core.A_CORE = logic;
            logic.CORE_UI = Add<A_Core_GameUI>("A_Core_GameUI");
            logic.CORE_UI.GAME_SETUP = GameData.GameSetup;
            logic.CORE_UI.GAME_CORE = logic;
            logic.CORE_UI.Loading_TO_MAIN_MENU = LoadingScreens(logic.CORE_UI.transform);

            // The game's audio: master volume, music and ambience, each clip player with its source.
            var master = Add<A_Core_MasterAudio>("MasterAudio");
            master.GAME_CORE = logic;
            master.AUDIO = Add<A_Core_Audio>("Audio", master.transform);
            master.AUDIO.NI_MA = master;
            Each<A_Core_Audio_clips>(master.AUDIO, (name, clips) => clips.gameObject.AddComponent<AudioSource>());

            // The player: the first-person controller with the game's player scripts.
            var player = new GameObject("Player") { tag = "Player" };
            core.PLAYER = player;
            player.AddComponent<vp_FPPlayerEventHandler>();
            player.AddComponent<vp_FPController>();
            player.AddComponent<vp_FPInput>();
            player.AddComponent<vp_PlayerInventory>();
            player.AddComponent<vp_FPPlayerDamageHandler>();
            var camera = Add<Camera>("PlayerCamera", player.transform);
            camera.tag = "MainCamera";
            camera.gameObject.AddComponent<vp_FPCamera>();
            camera.gameObject.AddComponent<vp_FPInteractManager>();
            core.PLAYER_CAMERA = camera;
            core.PlayerStats = player.AddComponent<A_PlayerStats>();
            core.PLAYER_INTERACT = player.AddComponent<A_PlayerInteract>();
            player.AddComponent<A_PlayerInput>();
            core.PlayerController = player.AddComponent<A_PlayerController>();
            core.AMMO = player.AddComponent<A_InventoryAmmo>();

            // The raft, with the building pieces that its starter raft is made of.
            core.Raft = Add<A_RaftMovement>("Raft");
            core.Raft.CORE = core;
            core.Raft.RAFT_root_prefab = BuildingPrefab("RaftRoot", 1);
            core.Raft.RAFT_start_prefab = BuildingPrefab("RaftFloor", 2);

            // The UI with its inventories and panels.
            var ui = Add<A_UI>("UI");
            core.UI = ui;
            Each<A_Inventory>(ui, (name, inventory) =>
            {
                inventory.CORE = core;
                inventory._myUI = inventory.gameObject.AddComponent<A_UI_Inventory>();
                inventory._myUI._myInventory = inventory;
            });
            Each<A_CanvasAlpha>(ui);
            core.UI_STATS = ui.gameObject.AddComponent<A_UI_Stats>();
            Each<A_UI_FillBar>(core.UI_STATS);
            core.UI_INTERACT = Add<A_UI_Interact>("UI_Interact", ui.transform);
            for (int i = 0; i < 3; i++)
            {
                core.UI_INTERACT.InteractActions.Add(new A_UI_Interact._a_ui_interact_ui());
                core.UI_INTERACT.InteractSpecialActions.Add(new A_UI_Interact._a_ui_interact_ui());
                core.UI_INTERACT.BottomActions.Add(new A_UI_Interact._a_ui_interact_ui());
            }
        }

        static void BuildZone()
        {
            SceneFill.CanCreate = null;
        }
    }
}
