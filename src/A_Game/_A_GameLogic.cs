/*
 * Static helpers for liquids held in items. They name a liquid, pick a random one, check whether a
 * transfer between two items is allowed, set the receiver's liquid when poured into, clear emptied
 * items, and turn drinking into ZIZEN gain and a stat bonus. Capacity comes from CurCapacity for
 * world items or from AID_CurCapacity for inventory entries. LiquidCanProcess is the check, while
 * LiquidToTarget only sets liquid types and prefabs, not amounts.
 */
using UnityEngine;


namespace A_Game
{
	public class _A_GameLogic : MonoBehaviour
	{
		public static string GetCorrectLiquidName ( _liquidType _liq )
		{
			if ( _liq == _liquidType.SaltWater ) { return " - Unsafe Water"; }
			if ( _liq == _liquidType.Water     ) { return " - Fresh Water"; }
			if ( _liq == _liquidType.Gas       ) { return " - Gas"; }

			return "";
		}

		/// <summary>
		/// Integer Random.Range excludes the upper bound, so with N values this returns one of 1 to
		/// N-1 cast to the enum, skipping the value at 0.
		/// </summary>
		public static _liquidType DefineRandomLiquidType ()
		{
			return (_liquidType)Random.Range ( 1, System.Enum.GetValues ( typeof ( _liquidType ) ).Length );
		}

		/// <summary>
		/// Salt water and gas overwrite the receiver's liquid whenever it has room. Fresh water
		/// only fills an empty or fresh-water receiver.
		/// </summary>
		public static void LiquidToTarget ( A_Item _from, A_Item _to )
		{
			if ( _from._liquid == _liquidType.SaltWater && _to.CurCapacity < _to.MaxCapacity )
			{
				_to._liquid = _liquidType.SaltWater;
				_to.SwapLiquidPrefab ();
			}

			if ( _from._liquid == _liquidType.Gas && _to.CurCapacity < _to.MaxCapacity )
			{
				_to._liquid = _liquidType.Gas;
				_to.SwapLiquidPrefab ();
			}

			if ( _from._liquid == _liquidType.Water )
			{
				if ( _to._liquid == _liquidType.None || _to._liquid == _liquidType.Water )
				{
					if ( _to.CurCapacity < _to.MaxCapacity )
					{
						_to._liquid = _liquidType.Water;
						_to.SwapLiquidPrefab ();
					}
				}
			}

			// After pouring, a source that has run dry is cleared.
			if ( _from.CurCapacity <= 0 )
			{
				EmptyLiquit ( _from );
			}
		}

		/// <summary>
		/// Containers of the listed families keep their liquid type even when empty. Any other item
		/// at or below 0.01 is set to zero and reset to no liquid.
		/// </summary>
		public static void EmptyLiquit ( A_Item _item )
		{
			if ( _item.ITEM_DATA._itemFamily == _item_Family.fuelContainer ) { return; }
			if ( _item.ITEM_DATA._itemFamily == _item_Family.canWatering ) { return; }
			if ( _item.ITEM_DATA._itemFamily == _item_Family.Water ) { return; }
			if ( _item.ITEM_DATA._itemFamily == _item_Family.PurifierIn ) { return; }
			if ( _item.ITEM_DATA._itemFamily == _item_Family.PurifierOut ) { return; }

			if ( _item.CurCapacity <= 0.01f )
			{
				_item.CurCapacity = 0;
				_item._liquid = _liquidType.None;
				_item.SwapLiquidPrefab ();
			}
		}

		/// <summary>
		/// Family rules come first: fuel containers take only gas, watering cans only fresh water,
		/// and purifier inputs only salt water. After that, a filled receiver accepts only an empty
		/// source or the same liquid. Example: salt water into a fresh-water bottle returns false.
		/// </summary>
		public static bool LiquidCanProcess ( A_Item _from, A_Item _to )
		{
			if ( _to.ITEM_DATA._itemFamily == _item_Family.fuelContainer && _from._liquid != _liquidType.Gas )
			{
				return false;
			}
			if ( _to.ITEM_DATA._itemFamily == _item_Family.canWatering && _from._liquid != _liquidType.Water )
			{
				return false;
			}
			if ( _to.ITEM_DATA._itemFamily == _item_Family.PurifierIn && _from._liquid != _liquidType.SaltWater )
			{
				return false;
			}

			if ( _to._liquid != _liquidType.None )
			{
				if ( _from._liquid == _liquidType.None )
				{
					return true;
				}
				if ( _from._liquid != _to._liquid ) { return false; }
			}

			return true;
		}

		/// <summary>
		/// When both arguments are given, the world item wins because it is read last.
		/// </summary>
		public static bool Drink ( A_GameCore CORE, A_ItemData _itemData, A_Item _item )
		{
			float _liqTaking = 0;

			if ( _itemData != null )
			{
				_liqTaking = _itemData.AID_CurCapacity;
			}
			if ( _item != null )
			{
				_liqTaking = _item.CurCapacity;
			}

			// Converts litres to ZIZEN points, where LitruVodyNaDen litres equal 100 points.
			// Example: with LitruVodyNaDen 2, 0.5 l gives 25 points. If 10 points are missing, 10
			// are gained, and the other 15 points (0.3 l) stay in the container.
			float _dsnem = _liqTaking / (CORE.GAME_SETUP.LitruVodyNaDen / 100F);
			float _dan = Mathf.Min ( _dsnem, CORE.PlayerStats.SKILLS.maxZIZEN - CORE.PlayerStats.SKILLS.ZIZEN );
			float _from = _dsnem - _dan;
			_from *= (CORE.GAME_SETUP.LitruVodyNaDen / 100F);
			// When ZIZEN is already full nothing changes, and the method still returns true.
			if ( _dan > 0 )
			{
				CORE.PlayerStats.UpdateZizenDirectly ( _dan );

				// from inventory slot
				if ( _itemData != null )
				{
					_itemData.AID_CurCapacity = Mathf.Max ( 0, _from );
					CORE.PlayerStats.UpdateBaseStats ( _A_GameLogic.GetCorrectBonusMat ( _itemData, null, null, false ) );
					if ( _itemData.AID_CurCapacity < 0.01f )
					{
						_itemData.AID_liquidType = _liquidType.None;
					}
				}

				// from WorldItem
				if ( _item != null )
				{
					_item.CurCapacity = Mathf.Max ( 0, _from );
					CORE.PlayerStats.UpdateBaseStats ( _A_GameLogic.GetCorrectBonusMat ( null, _item, null, false ) );
					if ( _item.CurCapacity < 0.01f )
					{
						_item._liquid = _liquidType.None;
					}
				}
			}


			return true;
		}

		/// <summary>
		/// Takes the item and liquid from the world item first, then the inventory entry, then
		/// ITEM. For crafting it switches to the item's _globalResources and that resource's
		/// liquid. A general MAT_Bonus beats liquid-specific ones, only salt water and gas have
		/// their own bonus, and null is returned when none applies.
		/// </summary>
		public static SO_ItemMaterialBonus GetCorrectBonusMat ( A_ItemData _itemData, A_Item _item = null, SO_Item_Data ITEM = null, bool _toCraft = false )
		{
			_liquidType _liq = _liquidType.None;

			if ( _itemData != null )
			{
				ITEM = _itemData.AID_ITEM_DATA;
				_liq = _itemData.AID_liquidType;
			}
			if ( _item != null )
			{
				ITEM = _item.ITEM_DATA;
				_liq = _item._liquid;
			}

			if ( _toCraft )
			{
				ITEM = ITEM._globalResources;
				_liq = ITEM._liquid;
			}

			if ( ITEM.MAT_Bonus != null )
			{
				return ITEM.MAT_Bonus;
			}
			else
			if ( _liq == _liquidType.SaltWater && ITEM.MAT_Bonus_WaterSalt != null )
			{
				return ITEM.MAT_Bonus_WaterSalt;
			}
			else
			if ( _liq == _liquidType.Gas && ITEM.MAT_Bonus_WaterGas != null )
			{
				return ITEM.MAT_Bonus_WaterGas;
			}

			return null;
		}
	}
}
