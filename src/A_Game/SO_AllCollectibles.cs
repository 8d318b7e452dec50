/*
 * Keeps the player's achievement and milestone progress in the core player stats and draws it as a
 * scrolling list of bars. Game events (kills, loot, crafting, picking up items) go through the
 * Compile methods, which map each event to collectible types and call UpdateCollectibles for each
 * one. UpdateCollectibles finds or creates the player's record, adds progress, and awards the
 * reward once, at the moment the goal is first reached. After a load,
 * CompileLoadedCollectiblesData must run first, so that saved records point to their asset again.
 * CreateCollectiblesUIBars rebuilds the list from the same records: open goals first, then
 * completed ones.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A_Game 
{
    [CreateAssetMenu(fileName = "A_GAME_COLLECTIBLES_LIST", menuName = "GAME Scriptable Objects/Game CollectiblesList", order = 1)]
    public class SO_AllCollectibles : ScriptableObject
    {
        //the complete list
        public List<SO_Collectibles> CollectiblesList;

        /// <summary>
        /// Relinks each saved record to the asset whose COLLECTIBLES_ID matches, checking every
        /// asset, so if two assets share an ID the last one wins. A record with no matching asset
        /// keeps its old COLLECTIBLES_OBJECT.
        /// </summary>
        public bool CompileLoadedCollectiblesData()
        {
            foreach (var _col in RenroRix_tool_vars.GetCore().PlayerStats.SKILLS.Collectibles)
            {
                foreach (var _co2 in CollectiblesList)
                {
                    if (_co2.COLLECTIBLES_ID == _col.COLLECTIBLES_ID)
                        _col.COLLECTIBLES_OBJECT = _co2;
                }
            }
            return true;
        }

        /// <summary>
        /// Every kill advances all four Kill_Any tiers at once, since the tiers are separate goals
        /// with their own targets. The enemy type, enemy subtype and weapon each add further goals
        /// on their own.
        /// </summary>
        public bool CompileKillCollectibles(A_EnemyAiType EnemyType, A_EnemyAiSpecificType EnemySubtype, _item_subFamily WeaponType)
        {
            UpdateCollectibles(_collectibles.Kill_Any_T1);
            UpdateCollectibles(_collectibles.Kill_Any_T2);
            UpdateCollectibles(_collectibles.Kill_Any_T3);
            UpdateCollectibles(_collectibles.Kill_Any_T4);

            if (EnemyType == A_EnemyAiType.Humanoid)
                UpdateCollectibles(_collectibles.Animal_Kill_Humanoid);

            if (EnemyType == A_EnemyAiType.Animal)
                UpdateCollectibles(_collectibles.Animal_Kill_Any);

            if (EnemyType == A_EnemyAiType.Zombie)
                UpdateCollectibles(_collectibles.Animal_Kill_Zombie);

            if (EnemyType == A_EnemyAiType.ZombieBoss)
                UpdateCollectibles(_collectibles.Animal_Kill_ZombieBoss);

            if (EnemySubtype == A_EnemyAiSpecificType.Wolf)
                UpdateCollectibles(_collectibles.Animal_Kill_Wolf);

            if (EnemySubtype == A_EnemyAiSpecificType.Bear)
                UpdateCollectibles(_collectibles.Animal_Kill_Bear);

            if (WeaponType == _item_subFamily.pistol)
            {
                UpdateCollectibles(_collectibles.Kill_Pistol_T1);
                UpdateCollectibles(_collectibles.Kill_Pistol_T2);
                UpdateCollectibles(_collectibles.Kill_Pistol_T3);
                UpdateCollectibles(_collectibles.Kill_Pistol_T4);
            }
            if (WeaponType == _item_subFamily.rifle)
            {
                UpdateCollectibles(_collectibles.Kill_Rifle_T1);
                UpdateCollectibles(_collectibles.Kill_Rifle_T2);
                UpdateCollectibles(_collectibles.Kill_Rifle_T3);
                UpdateCollectibles(_collectibles.Kill_Rifle_T4);
            }
            if (WeaponType == _item_subFamily.assaultRifle)
            {
                UpdateCollectibles(_collectibles.Kill_AssaultRifle_T1);
                UpdateCollectibles(_collectibles.Kill_AssaultRifle_T2);
                UpdateCollectibles(_collectibles.Kill_AssaultRifle_T3);
                UpdateCollectibles(_collectibles.Kill_AssaultRifle_T4);
            }
            if (WeaponType == _item_subFamily.shotgun)
            {
                UpdateCollectibles(_collectibles.Kill_Shotgun_T1);
                UpdateCollectibles(_collectibles.Kill_Shotgun_T2);
                UpdateCollectibles(_collectibles.Kill_Shotgun_T3);
                UpdateCollectibles(_collectibles.Kill_Shotgun_T4);
            }
            if (WeaponType == _item_subFamily.crossbow)
            {
                UpdateCollectibles(_collectibles.Kill_Crossbow_T1);
                UpdateCollectibles(_collectibles.Kill_Crossbow_T2);
                UpdateCollectibles(_collectibles.Kill_Crossbow_T3);
                UpdateCollectibles(_collectibles.Kill_Crossbow_T4);
            }

            return true;
        }

        /// <summary>
        /// Each enemy material advances two goals: a group goal, such as any humanoid, any animal
        /// or any zombie, and a goal for that enemy.
        /// </summary>
        public bool CompileLootCollectibles(_material EnemyType, _material_spec EnemySubtype)
        {
            if (EnemyType == _material.Raider)
            {
                UpdateCollectibles(_collectibles.Loot_AnyHumanoid);
                UpdateCollectibles(_collectibles.Loot_Raider);
            }
            if (EnemyType == _material.Survivor)
            {
                UpdateCollectibles(_collectibles.Loot_AnyHumanoid);
                UpdateCollectibles(_collectibles.Loot_Survivor);
            }
            if (EnemyType == _material.Wolf)
            {
                UpdateCollectibles(_collectibles.Loot_AnyAnimal);
                UpdateCollectibles(_collectibles.Loot_Wolf);
            }
            if (EnemyType == _material.Bear)
            {
                UpdateCollectibles(_collectibles.Loot_AnyAnimal);
                UpdateCollectibles(_collectibles.Loot_Bear);
            }
            if (EnemyType == _material.Zombie)
            {
                UpdateCollectibles(_collectibles.Loot_AnyZombie);
                UpdateCollectibles(_collectibles.Loot_Zombie);
            }
            if (EnemyType == _material.ZombieBoss)
            {
                UpdateCollectibles(_collectibles.Loot_AnyZombie);
                UpdateCollectibles(_collectibles.Loot_ZombieBoss);
            }

            return true;
        }

        /// <summary>
        /// Adds the whole unit count to CraftAny, so one craft of 5 units adds 5 progress.
        /// </summary>
        public bool CompileCraftItemCollectibles(SO_Item_Data ITEM, int units = 1)
        {
            UpdateCollectibles(_collectibles.CraftAny, units);
            return true;
        }


        /// <summary>
        /// GetAny always gains 1 per call, whatever the unit count. Every asset whose
        /// COLLECTIBLE_ITEM is this item then gains 1 on its own collectible type.
        /// </summary>
        public bool CompileGetItemCollectibles(SO_Item_Data ITEM, int units)
        {
            UpdateCollectibles(_collectibles.GetAny, 1);

            if (ITEM == null)
                return true;
            foreach (var _col in CollectiblesList)
            {
                if (_col.COLLECTIBLE_ITEM != null && _col.COLLECTIBLE_ITEM == ITEM)
                    UpdateCollectibles(_col.COLLECTIBLES);
            }

            return true;
        }

        /// <summary>
        /// Looks up the player's record by collectible type, reading each record's
        /// COLLECTIBLES_OBJECT. The done state is taken before progress is added, so a goal that
        /// was already complete keeps counting but pays no second reward. Example: the goal needs
        /// 10 and progress is 9. Adding 1 makes 10, _done was false, so NowItsDone runs. The next
        /// call sees 10 &gt;= 10, sets _done, moves to 11 and returns.
        /// </summary>
        public bool UpdateCollectibles(_collectibles TYPE, float _value = 1)
        {
            //locate item
            A_PlayerCollectiblesData _col = null;
            bool _done = false;
            foreach (var _col2 in RenroRix_tool_vars.GetCore().PlayerStats.SKILLS.Collectibles)
            {
                if (_col2.COLLECTIBLES_OBJECT.COLLECTIBLES == TYPE)
                {
                    _col = _col2;
                    _done = CheckPosibleDone(_col);
                    break;
                }
            }
            //if no item, create it
            if (_col == null)
            {
                // The first progress on a type creates its record from the first asset of that
                // type and stores it in the player stats, so later calls find it.
                foreach (var _col2 in CollectiblesList)
                {
                    if (_col2.COLLECTIBLES == TYPE)
                    {
                        _col = Create(_col2);
                        RenroRix_tool_vars.GetCore().PlayerStats.SKILLS.Collectibles.Add(_col);
                        break;
                    }
                }
            }
            if (_col != null)
            {
                _col.PROGRESS += _value;
                //already finished before
                if (_done)
                    return true;
                if (CheckPosibleDone(_col))
                    NowItsDone(_col);
            }
            return true;
        }
       /// <summary>
       /// A new record starts at 0 progress and links directly to its asset, so type lookups work
       /// without CompileLoadedCollectiblesData.
       /// </summary>
       private A_PlayerCollectiblesData Create(SO_Collectibles _col)
        {
            A_PlayerCollectiblesData data = new A_PlayerCollectiblesData
            {
                COLLECTIBLES_ID = _col.COLLECTIBLES_ID,
                PROGRESS = 0,
                COLLECTIBLES_OBJECT = _col
            };
            return data;
        }

        /// <summary>
        /// Adds the asset's perk point reward to the player and shows a milestone or achievement
        /// notice, depending on the asset's TYPE.
        /// </summary>
        private void NowItsDone(A_PlayerCollectiblesData _toCheck)
        {
            RenroRix_tool_vars.GetCore().PlayerStats.SKILLS.PerkPoints += _toCheck.COLLECTIBLES_OBJECT.PerkPointsReward;

            RenroRix_tool_vars.GetCore().UI.UI_ItemNotify.AddToNotify(_toCheck.COLLECTIBLES_OBJECT.TYPE == _collectiblesTypes.Challenge ? A_notifyType.Challenge : A_notifyType.Collectibles, null, null, null, 0, true, _toCheck);
        }

        /// <summary>
        /// Uses &gt;=, so progress that overshoots the target still counts as done.
        /// </summary>
        private bool CheckPosibleDone(A_PlayerCollectiblesData _toCheck)
        {
            if (_toCheck.PROGRESS >= _toCheck.COLLECTIBLES_OBJECT.CollectiblesNeed)
            {
                return true;
            }
            return false;
        }

        //-------------------------UI---------------------------------

        public bool CreateCollectiblesUIBars()
        {
            //Delete old UI elements
            foreach (var _data in RenroRix_tool_vars.GetCore().UI.UI_PlayerCollectibles_List)
                GameObject.Destroy(_data.gameObject);
            // Clears the list after destroying the bars, so it never holds references to destroyed
            // objects.
            RenroRix_tool_vars.GetCore().UI.UI_PlayerCollectibles_List.Clear();

            // Running vertical offset: each bar shown moves it down by 60 and skipped entries move
            // it by 0. Example: 3 open bars and 2 completed bars give -300, so the container
            // height becomes 360.
            float _y = 0;

            //create not completed collectibles
            foreach (var _col in CollectiblesList)
                _y -= CreateUIPrefab(_col, _y, false);

            //create completed collectibles at the end
            foreach (var _col in CollectiblesList)
                _y -= CreateUIPrefab(_col, _y, true);

            //auto size container UI
            RenroRix_tool_vars.GetCore().UI.UI_PlayerCollectibles_root.sizeDelta = new Vector2(RenroRix_tool_vars.GetCore().UI.UI_PlayerCollectibles_root.sizeDelta.x, Mathf.Abs(_y) + 60);

            // The content height is the absolute value of the offset plus 60.
            return true;
        }

        /// <summary>
        /// Returns the height used, 60 for a bar or 0 when skipped, which the caller subtracts from
        /// its offset. onlyDone picks which pass this call belongs to.
        /// </summary>
        private float CreateUIPrefab(SO_Collectibles _col, float y, bool onlyDone)
        {
            //look for collectible
            bool _doneCheck = false;
            // A collectible with no player record counts as not done.
            foreach (var _saveData in RenroRix_tool_vars.GetCore().PlayerStats.SKILLS.Collectibles)
            {
                if (_saveData.COLLECTIBLES_OBJECT == _col)
                {
                    _doneCheck = CheckPosibleDone(_saveData);
                    break;
                }
            }

            // The open pass skips completed goals, and the completed pass below skips open ones,
            // so each collectible appears once.
            if (_doneCheck && !onlyDone)
                return 0;

            if (!_doneCheck && onlyDone)
                return 0;



            //custom rules for parent collectibles
            if (_col.ME_PARENT != null && !_doneCheck)
            {
                // An open child goal is shown only when its parent has a record and that record is
                // done. Completed children are always shown.
                bool _parentCheck = false;
                foreach (var _saveData in RenroRix_tool_vars.GetCore().PlayerStats.SKILLS.Collectibles)
                {
                    if (_saveData.COLLECTIBLES_OBJECT == _col.ME_PARENT)
                    {
                        _parentCheck = true;
                        if (!CheckPosibleDone(_saveData))
                            return 0;
                        break;
                    }
                }
                if (!_parentCheck)
                    return 0;
            }

            // Creates a bar under the list root, at the running offset, stretched across the width
            // with 20 units kept free on the right.
            A_UI_CollectiblesBar _UI_magazine = GameObject.Instantiate<A_UI_CollectiblesBar>(RenroRix_tool_vars.GetCore().UI.UI_PlayerCollectiblesBarPrefab);
            _UI_magazine._rect.SetParent(RenroRix_tool_vars.GetCore().UI.UI_PlayerCollectibles_root);
            _UI_magazine._rect.localScale = RenroRix_tool_vars.Vector3one;
            _UI_magazine._rect.anchoredPosition = new Vector2(0, y);
            _UI_magazine._rect.offsetMin = new Vector2(0, _UI_magazine._rect.offsetMin.y);
            _UI_magazine._rect.offsetMax = new Vector2(-20, _UI_magazine._rect.offsetMax.y);
            _UI_magazine._myRoot = RenroRix_tool_vars.GetCore().UI.UI_PlayerCollectibles_root;
            // DATA stays null for a goal the player has no record for. FillData is then called on
            // a bar with no player data.
            _UI_magazine.DATA = null;
            _UI_magazine.COLLECTIBLES = _col;

            foreach (var _saveData in RenroRix_tool_vars.GetCore().PlayerStats.SKILLS.Collectibles)
            {
                if (_saveData.COLLECTIBLES_OBJECT == _col)
                {
                    _UI_magazine.DATA = _saveData;
                    break;
                }
            }

            _UI_magazine.FillData();

            RenroRix_tool_vars.GetCore().UI.UI_PlayerCollectibles_List.Add(_UI_magazine);

            // Fixed row height, matching the 60 added to the container size.
            return 60;
        }
    }
}
