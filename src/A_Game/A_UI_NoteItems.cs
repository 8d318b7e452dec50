/*
 * Shows a notes panel that lists what an object or blueprint needs and how much of each the player
 * has. CreateNotes works as a toggle: calling it again for the source already shown closes the
 * panel. Otherwise CompileDataForNotes fills the DATA rows from the source's requirements, and
 * CompileUIForNotes writes the title and a coloured have/need count into each row. Update keeps
 * the canvas in step with _show: while _show is false it hides the canvas and blanks the rows, and
 * while shown it recomputes the counts when _rebuild is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace A_Game
{
	public class A_UI_NoteItems : MonoBehaviour
	{
		/// <summary>
		/// One row of the notes, holding the required item, its amount and liquid, and the Text it
		/// is written into. Rows are filled in order from index 0.
		/// </summary>
		[System.Serializable]
		public class A_UI_NoteItemsData
		{
			[Header("Vars")]
			public SO_Item_Data _ITEM;
			public int _needUnits;
			public _liquidType _needLiquid;
			[Header("UI")]
			public Text _UI_text;
		}
		[Header("SetUp")]
		public A_UI UI;
		public Canvas ME_Canvas;
		/// <summary>
		/// Must hold at least as many rows as one source lists requirements, because
		/// CompileDataForNotes indexes it directly.
		/// </summary>
		public List<A_UI_NoteItemsData> DATA = new List<A_UI_NoteItemsData>();
		
		[Header("Runtime")]
		public bool _show;
		/// <summary>
		/// Set it to recompute the counts of the open notes. If the notes are hidden, the flag is
		/// cleared without effect.
		/// </summary>
		public bool _rebuild;
		public A_Item _fromITEM;
		public SO_Item_Data _fromSOITEM;
		
		[Header("UI")]
		public GameObject _panel;
		public Text _title;
		
		// Start is called before the first frame update
		void Start()
		{
			Hide();
		}
		
		// Update is called once per frame
		void Update()
		{
			// A rebuild asked for while hidden is dropped, and ShowHide is skipped for that frame.
			if(_rebuild && _show == false)
			{
				_rebuild = false;
			}
			else
			{
				ShowHide();
			}
		}
		
		public void CreateNotes(A_Item _from, SO_Item_Data _fromSO = null)
		{
			// Asking again for the source already shown closes the notes instead of rebuilding
			// them.
			if(_fromITEM != null && _fromITEM == _from && _show == true)
			{
				FinishNotes();
			}
			else if(_fromSOITEM != null && _fromSOITEM == _from && _show == true)
			{
				FinishNotes();
			}
			else
			{
				if(CompileDataForNotes(_from, _fromSO))
				{
					// CompileUIForNotes only returns true, so finding a requirement always shows
					// the notes.
					if(CompileUIForNotes() == true)
					{
						_show = true;
					}
					// SOUND
					UI.CORE.A_CORE.MASTER_AUDIO._writeNotes.Play();
				}
				else
				{
					Debug.Log("ERROR - Akce povoluje notes ale nic nenalezeno!");
					_show = false;
				}
			}			
		}
		/// <summary>
		/// Only clears the flag and the sources. The next Update then calls Hide, which blanks the
		/// rows and deactivates the canvas.
		/// </summary>
		public void FinishNotes()
		{
			_show = false;
			
			_fromITEM = null;
			_fromSOITEM = null;
		}
		private void ShowHide()
		{
			if(_show == true)
			{
				Show();
			}
			if(_show == false)
			{
				Hide();
			}
		}
		
		private void Show()
		{
			// Does nothing unless a rebuild is pending, because CompileUIForNotes already
			// activated the canvas when the notes were created.
			if(_rebuild == true)
			{
				if(_rebuild == true)
				{
					Rebuild();
				}
			
				if(ME_Canvas.gameObject.activeSelf == false)
				{
					ME_Canvas.gameObject.SetActive(true);
				}
			}
		}
		
		private bool Rebuild()
		{
			CompileUIForNotes();
			_rebuild = false;
			return true;
		}
		
		private void Hide()
		{
			// Clear only returns true, so each call deactivates the canvas, and this runs every
			// frame while hidden.
			if(Clear())
			{
				ME_Canvas.gameObject.SetActive(false);
			}
		}
		/// <summary>
		/// Resets item, units and text but leaves _needLiquid, which the next fill overwrites for
		/// each row it uses.
		/// </summary>
		private bool Clear()
		{	
			foreach(A_UI_NoteItemsData ITEMDATA in DATA)
			{
				ITEMDATA._ITEM = null;
				ITEMDATA._needUnits = 0;
				ITEMDATA._UI_text.text = "";
			}
			
			return true;
		}
		
		private bool CompileDataForNotes(A_Item _from, SO_Item_Data _fromSO)
		{
			// Rows are blanked first, so leftovers from a longer earlier list do not show.
			if(Clear())
			{
				bool _find = false;
				
				_fromITEM = _from;
				_fromSOITEM = _fromSO;
				int _INDEX = 0;
				// type 1 :  jestli zdroj notes je predmet
				// InteractObject je OBJEKT
				foreach(_wo_interact_action ACTION in _from.ITEM_DATA.InteractObject_Action)
				{
					if(ACTION._requiredItems.Count > 0)
					{
						// nastavit spravnou reparaci
						_wo_interact_action CORRECT_ACTION = ACTION;
						// For car repair items, the action matching the vehicle's damage is used
						// instead. If none matches, this pass stops without filling any rows.
						if( _from.ITEM_DATA._itemFamily == _item_Family.repair &&
							_from.ITEM_DATA._itemSubFamily == _item_subFamily.car)
						{
							CORRECT_ACTION = GetCorrectRepairAction(_from);
							if(CORRECT_ACTION == null)
							{
								break;
							}
						}
						
						foreach(_wo_interact_required_item ITEMS in CORRECT_ACTION._requiredItems)
						{
							DATA[_INDEX]._ITEM = ITEMS._item;
							DATA[_INDEX]._needUnits = ITEMS._units;
							DATA[_INDEX]._needLiquid = ITEMS._Liquid;
							_INDEX += 1;
						}
						_find = true;
						break;
					}
				}
				// type 2 :  jestli zdroj notes je Blueprint
				// Inventory_Action je INVENTAR
				if(_from.ITEM_DATA._itemFamily == _item_Family.blueprint)
				{
					foreach(_inventory_object_action ACTION in _from.ITEM_DATA.Inventory_Action)
					{
						if(ACTION._requiredItems.Count > 0)
						{
							foreach(_wo_interact_required_item ITEMS in ACTION._requiredItems)
							{
								DATA[_INDEX]._ITEM = ITEMS._item;
								DATA[_INDEX]._needUnits = ITEMS._units;
								DATA[_INDEX]._needLiquid = ITEMS._Liquid;
								_INDEX += 1;
							}
							_find = true;
							break;
						}
					}	
				}
				if(_find == false)
				{
					return false;
				}
			}			
			
			return true;
		}
		
		/// <summary>
		/// Returns the first action with requirements that is RepairCarSmall, RepairCarNormal or
		/// RepairCarFull and that the vehicle reports as a possible damage type. Returns null if
		/// there is none.
		/// </summary>
		private _wo_interact_action GetCorrectRepairAction(A_Item _from)
		{
			foreach(_wo_interact_action ACTION in _from.ITEM_DATA.InteractObject_Action)
			{
				if(ACTION._requiredItems.Count > 0)
				{
					if( _from.ITEM_DATA._itemFamily == _item_Family.repair &&
						_from.ITEM_DATA._itemSubFamily == _item_subFamily.car)
					{
						if(_from._vehicle.GetPosibleDamageType(ACTION._sysName) == true && 
							ACTION._sysName == _wo_actionSystemName.RepairCarSmall)
						{
							return ACTION;
						}
						else if(_from._vehicle.GetPosibleDamageType(ACTION._sysName) == true && 
							ACTION._sysName == _wo_actionSystemName.RepairCarNormal)
						{
							return ACTION;
						}
						else if(_from._vehicle.GetPosibleDamageType(ACTION._sysName) == true && 
							ACTION._sysName == _wo_actionSystemName.RepairCarFull)
						{
							return ACTION;
						}
					}
				}
			}
			return null;
		}
		
		private bool CompileUIForNotes()
		{
			
			
			// If an asset was passed to CreateNotes it names the title; otherwise the item
			// instance does.
			if(_fromSOITEM != null)
			{
			_title.text = 
				A_Item.NameCompile(
				UI.CORE,
				null,
				null,
				_fromSOITEM,
				false,
				false,
				_liquidType.None);
			}
			else
			{
			_title.text = 
				A_Item.NameCompile(
				UI.CORE,
				null,
				_fromITEM,
				_fromITEM.ITEM_DATA,
				false,
				false,
				_liquidType.None);
			}
			
			int[] _needs = new int[DATA.Count];
			int[] _hasGot = new int[DATA.Count];
			_liquidType[] _liquids = new _liquidType[DATA.Count];
			
			int _INDEX = 0;
			foreach(A_UI_NoteItemsData ITEMDATA in DATA)
			{
				if(ITEMDATA._ITEM != null)
				{
					_liquids[_INDEX] = ITEMDATA._needLiquid;
					ITEMDATA._UI_text.text = 
					A_Item.NameCompile(
					UI.CORE,
					null,
					null,
					ITEMDATA._ITEM,
					true,
					false,
					ITEMDATA._needLiquid) + "  ";
					
					// ZISKEJ NUTNE HODNOTY
					_needs[_INDEX] = ITEMDATA._needUnits;
					
					// ZISKAT DOSTUPNE ZDROJE Z INVENTARE NEBO PROGRESU
					List<A_ItemData> CHECK_INV_ITEMS = UI.PlayerBackpack.DATA;
					// Have-counts come from the backpack by default and from global resources for
					// that family. Credits, reputation level and skill come from player stats and
					// skip the inventory sum.
					if(ITEMDATA._ITEM._itemFamily == _item_Family.globalResource)
					{
						CHECK_INV_ITEMS = UI.GlobalResources.DATA;
					}
					
					bool _checkItemsInInv = true;
					
					if(ITEMDATA._ITEM._itemFamily == _item_Family.credits)
					{
						_checkItemsInInv = false;
						_hasGot[_INDEX] += UI.CORE.PlayerStats.GetCredits();
					}
					if(ITEMDATA._ITEM._itemFamily == _item_Family.Reputation)
					{
						_checkItemsInInv = false;
						_hasGot[_INDEX] += UI.CORE.PlayerStats.GetReputationLv(ITEMDATA._ITEM.FACTION.FACTION);
					}
					
					if(ITEMDATA._ITEM._itemFamily == _item_Family.skill)
					{
						// Skill
						_checkItemsInInv = false;
						_hasGot[_INDEX] += UI.CORE.PlayerStats.GetSkillValue(ITEMDATA._ITEM._itemSubFamily, _skills.None);
					}
					
					
					
					
					if(_checkItemsInInv == true)
					{
						// Adds the units of every matching stack, so an item split over several
						// stacks counts as their total.
						foreach(A_ItemData INV_DATA in CHECK_INV_ITEMS)
						{
							if(INV_DATA.AID_ITEM_DATA == ITEMDATA._ITEM)
							{
								_hasGot[_INDEX] += INV_DATA.AID_Units;
							}
						}
					}
					
				}
				_INDEX += 1;
			}
			for(int i = 0; i < DATA.Count; i++)
			{
				if(DATA[i]._ITEM != null)
				{
					string _COLOR = 
					"<color=#" + RenroRix_tool_vars.StringColorRED + ">" + 
					_hasGot[i] + 
					"</color>" + 
					" / " + 
					_needs[i];
					
					// A met count turns green: holding 3 of 5 shows red "3 / 5", while holding 5
					// of 5 shows green "5 / 5".
					if(_hasGot[i] >= _needs[i])
					{
						_COLOR = 
						"<color=#" + RenroRix_tool_vars.StringColorGREEN + ">" + 
						_hasGot[i] + 
						"</color>" + 
						" / " + 
						_needs[i];
					}
					if(DATA[i]._ITEM._itemFamily == _item_Family.fluidContainer)
					{
						_COLOR += (_liquids[i] != _liquidType.None ? " 100%" : "");
					}
					// Reputation rows show faction state names for both levels instead of numbers,
					// with the same colour rule.
					if(DATA[i]._ITEM._itemFamily == _item_Family.Reputation)
					{
						_COLOR = 
						"<color=#" + RenroRix_tool_vars.StringColorRED + ">" + 
						DATA[i]._ITEM.FACTION.GetFactionStateViaLv(_hasGot[i]) + 
						"</color>" + 
						" / " + 
						DATA[i]._ITEM.FACTION.GetFactionStateViaLv(_needs[i]);
					
						if(_hasGot[i] >= _needs[i])
						{
							_COLOR = 
							"<color=#" + RenroRix_tool_vars.StringColorGREEN + ">" + 
							DATA[i]._ITEM.FACTION.GetFactionStateViaLv(_hasGot[i]) + 
							"</color>" + 
							" / " + 
							DATA[i]._ITEM.FACTION.GetFactionStateViaLv(_needs[i]);
						}
					}
					DATA[i]._UI_text.text += _COLOR;
				}
				else
				{
					DATA[i]._UI_text.text = "";
				}
			}
			
			// Activating the canvas here is what makes newly created notes visible.
			ME_Canvas.gameObject.SetActive(true);
			return true;
		}
	}
}
