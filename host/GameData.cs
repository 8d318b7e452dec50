// The game's assets in their plainest working form: as few entries as let the code run, blank
// texts (so every Translate() shows the code's own "EN MAIN_MENU 3" label), no invented content.
using System.Collections.Generic;
using A_Game;
using UnityEngine;

namespace GameHost
{
    public static partial class GameData
    {
        public static SO_GameSetup GameSetup;
        public static SO_ZoneSetting ZoneSetup;
        public static SO_TranslateData Translate;
        public static SO_TranslateItems TranslateItems;
        public static SO_AllQuests Quests;
        public static SO_Blueprints Blueprints;
        public static SO_AllFactions Factions;

        // Rows asked for by the code, per table of SO_TranslateData.
        static readonly Dictionary<string, int> TranslateRows = new Dictionary<string, int>
        {
            { "MAIN_MENU", 14 }, { "SETTINGS", 27 }, { "LEADERBOARDS", 18 }, { "LOADING", 7 },
            { "ENUMS", 20 }, { "GLOBALS", 61 }, { "MAIN_GAME", 3 },
        };

        // The assets of each part of the game (host/Items.cs, Building.cs, Vehicles.cs, Enemies.cs).
        static partial void RegisterScenarios();
        static partial void RegisterItems();
        static partial void RegisterBuilding();
        static partial void RegisterVehicles();
        static partial void RegisterEnemies();

        public static void Register()
        {
            Translate = ScriptableObject.CreateInstance<SO_TranslateData>();
            foreach (var table in TranslateRows)
            {
                var rows = (List<SO_TWA_TranslateValues>)typeof(SO_TranslateData).GetField(table.Key).GetValue(Translate);
                for (int i = 0; i < table.Value; i++) rows.Add(Blank(""));
            }
            TranslateItems = ScriptableObject.CreateInstance<SO_TranslateItems>();

            GameSetup = ScriptableObject.CreateInstance<SO_GameSetup>();
            GameSetup.GAME_version = "1.0";
            GameSetup.SAVE_version = 1;
            GameSetup.GameLoadingArts = new List<Sprite> { Placeholder("LoadingArt") };
            GameSetup.GAME_WORLDS.Add(new SO_GameWorlds { DEV_name = "World", WORLD_ID = GameScenes.WorldScene, PLAYER_START_POS = new Vector3(0f, 50f, 0f) });
            // The craft XP that scrapping an item gives.
            GameSetup.SCRAP_SkillUp_BASE = ScriptableObject.CreateInstance<SO_SkillUp>();
            GameSetup.SCRAP_SkillUp_BASE._skill = _skills.Craft;
            GameSetup.SCRAP_SkillUp_BASE._skillUp = 1;

            // The quest list with the intro quest (ID 1) that a new game starts.
            // The factions the backpack's reputation bars ask for (A_UI_Stats.BackPackUIShowed).
            Factions = ScriptableObject.CreateInstance<SO_AllFactions>();
            Factions.FactionList = new List<SO_Faction>();
            foreach (_faction f in new[] { _faction.Home, _faction.Forest, _faction.Snow, _faction.Desert })
            {
                var faction = ScriptableObject.CreateInstance<SO_Faction>();
                faction.FACTION = f;
                faction.FACTION_ID = (int)f;
                faction.FACTION_NAME = f.ToString();
                Factions.FactionList.Add(faction);
            }
            Quests = ScriptableObject.CreateInstance<SO_AllQuests>();
            Quests.TutorialQuests = new List<SO_Quest> { Quest(1, _questType.None) };
            foreach (var f in typeof(SO_AllQuests).GetFields()) if (f.GetValue(Quests) == null) f.SetValue(Quests, new List<SO_Quest>());

            // The workbenches' blueprint lists, all empty.
            Blueprints = ScriptableObject.CreateInstance<SO_Blueprints>();
            foreach (var f in typeof(SO_Blueprints).GetFields()) f.SetValue(Blueprints, new List<SO_Item_Data>());

            ZoneSetup = ScriptableObject.CreateInstance<SO_ZoneSetting>();
            ZoneSetup.WORLD_ID = GameScenes.WorldScene;
            ZoneSetup.ZONE_SCENES_ASYNCH_LOADING.Add(GameScenes.ZoneScene);

            RegisterScenarios();
            RegisterItems();
            RegisterBuilding();
            RegisterVehicles();
            RegisterEnemies();
        }

        // A quest asset with one task row and its (empty) events.
        public static SO_Quest Quest(int id, _questType type)
        {
            var q = ScriptableObject.CreateInstance<SO_Quest>();
            q.name = "A_QUEST_" + id;
            q.Q_ID = id;
            q.Q_TYPE = type;
            q.Q_NAME = q.Q_DESCRIPTION = q.Q_DESCRIPTION_NEXT = "";
            q.BeforeActivate = new A_Core.A_Game_UIEvent();
            q.BeforeComplete = new A_Core.A_Game_UIEvent();
            q.Q_DATA.Add(new A_SO_QuestDataList { Q_NEED_text = "" });
            return q;
        }

        // A blank placeholder for a missing piece of art, named so that `show` tells it apart.
        public static Sprite Placeholder(string name)
        {
            Sprite art = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
            art.name = name;
            return art;
        }

        static SO_TWA_TranslateValues Blank(string name)
        {
            var v = new SO_TWA_TranslateValues { Name = name };
            foreach (var f in typeof(SO_TWA_TranslateValues).GetFields()) if (f.GetValue(v) == null) f.SetValue(v, "");
            return v;
        }
    }
}
