// The game's items in their plainest form, where A_WorldEnvironment loads them (Resources
// "ItemData/Items/"): two resources and the material crafted from them, a food, a drink with its empty
// and full bottle, a medical item, a weapon with its ammo, an armour piece, the building tool and two seeds.
using System.Collections.Generic;
using A_Game;
using UnityEngine;

namespace GameHost
{
    public static partial class GameData
    {
        public static SO_Item_Data Wood, Stone, Plank, Food, EmptyBottle, WaterBottle, Medkit, Pistol, PistolAmmo, Vest, BuildingTool, CarrotSeed, PotatoSeed;

        // An item asset as the saves know it (by ID), with its family, stack limit and price.
        public static SO_Item_Data Item(string name, string id, _item_Family family, _item_subFamily sub = _item_subFamily.none, int stack = 20, int price = 10)
        {
            var item = ScriptableObject.CreateInstance<SO_Item_Data>();
            item.name = item._systemName = name;
            item.ID = item.SystemID = id;
            item._itemFamily = family;
            item._itemSubFamily = sub;
            item.StackLimit = stack;
            item.PriceBuy = price;
            item.MAT_Bonus = ScriptableObject.CreateInstance<SO_ItemMaterialBonus>();
            item.InteractObject_Action = new List<_wo_interact_action>();
            Resources.Register("ItemData/Items/" + name, item);
            return item;
        }

        static partial void RegisterItems()
        {
            Wood = Item("Wood", "1", _item_Family.none);
            Stone = Item("Stone", "2", _item_Family.none);
            Plank = Item("Plank", "3", _item_Family.none);
            Food = Item("Food", "4", _item_Family.Eatable);
            EmptyBottle = Item("EmptyBottle", "5", _item_Family.fluidContainer);
            WaterBottle = Item("WaterBottle", "6", _item_Family.Drinkable);
            Medkit = Item("Medkit", "7", _item_Family.firstAid);
            Pistol = Item("Pistol", "8", _item_Family.weapon, _item_subFamily.pistol, 1, 100);
            PistolAmmo = Item("PistolAmmo", "9", _item_Family.ammo);
            Vest = Item("Vest", "10", _item_Family.armor, _item_subFamily.armorUpper, 1, 50);
            BuildingTool = Item("BuildingTool", "11", _item_Family.weapon, _item_subFamily.buildingTool, 1);
            CarrotSeed = Item("CarrotSeed", "12", _item_Family.seed);
            PotatoSeed = Item("PotatoSeed", "13", _item_Family.seed);
        }
    }
}
