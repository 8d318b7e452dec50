/*
 * One pop-up notification entry. Once another component sets _start, Update launches ShowNotify a
 * single time. ShowNotify builds the icon and text for the current _type, and for some types it
 * plays a sound or shows the perk panel. It then fades the group in, waits, fades it out and waits
 * again. Finally it increments NOTIFY's right or left counter and destroys its own game object.
 * Right-side entries stay visible for 2 seconds and wait 1 more after hiding; left-side entries
 * use 5 and 2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace A_Game
{
	public class A_ItemNotifyInfoData : MonoBehaviour
	{
		[Header("Setup")]
		public A_CanvasAlpha _group;
		public Image _ico;
		public Text _name;
		[Header(" - Perks Info")]
		public GameObject PerkPanel;
		public Text PerkValue;
		public Text PerkNextText;

		[Header("Runtime")]
		public bool _right = true;
		public A_ItemNotifyInfo NOTIFY;
		public bool _start;
		public bool _showed;
		public A_notifyType _type;
		public SO_Item_Data _SOitem;
		public A_ItemData _itemData;
		public A_Item _item;
		public float _value;
		public bool _plusValue;
		public A_PlayerCollectiblesData _collectibles;
		public A_WorldPOIProgress _poiData;
		public _worldMapIconType _MAP_ICOTYPE;
		public A_notifyTypePerkType _fromPerkType;
		public SO_POIs _poi;

		private void Update()
		{
			if (_showed)
			{
				return;
			}

			if (!_start)
			{
				return;
			}

			// _showed is set before the coroutine starts, so each entry runs ShowNotify only once
			// even though Update keeps being called.
			if (_start && !_showed)
			{
				_showed = true;
				StartCoroutine(ShowNotify());
			}
		}

		private IEnumerator ShowNotify()
		{
			// The perk panel starts hidden; only the AquirePerks, Challenge and Collectibles
			// branches turn it back on.
			if (PerkPanel != null)
			{
				PerkPanel.SetActive(false);
			}

			// The prefix is used only by the Item and Credits texts: green "Added" when _plusValue
			// is true, red "Removed" otherwise.
			string _plus = "<color=#" + RenroRix_tool_vars.StringColorGREEN + ">Added</color> ";
			if (!_plusValue)
			{
				_plus = "<color=#" + RenroRix_tool_vars.StringColorRED + ">Removed</color> ";
			}

			// This stays empty when _SOitem is null, so types that print _itemName then show no
			// name.
			string _itemName = "";
			if (_SOitem != null)
			{
				_itemName = RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.LANGUAGE.GetItemTranslate(_SOitem,true,RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.LNG);
			}

			// The liquid type comes from _item if it is set, else from _itemData, else it stays
			// None.
			_liquidType _corLiq = _liquidType.None;
			if (_itemData != null)
			{
				_corLiq = _itemData.AID_liquidType;
			}

			if (_item != null)
			{
				_corLiq = _item._liquid;
			}

			// The branches are independent ifs, but _type holds a single value, so only one of
			// them fills the entry.
			if ( _type == A_notifyType.NotingLoot ) { _ico.sprite = NOTIFY.UI._cleanIco; _name.text = "Nothing was found"; }
			// Item needs a non-null _SOitem. Example: a seed with _value 3 and _plusValue true
			// reads "Added  3 NAME (RESOURCE)", followed by whatever GetCorrectLiquidName returns
			// for _corLiq.
			if ( _type == A_notifyType.Item ) { _ico.sprite = _SOitem.GetIco( _corLiq, false ); string _itemName2 = _itemName.ToUpper();  if (_SOitem._itemFamily == _item_Family.seed) { _itemName2 = _itemName2 + " (" + RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.LANGUAGE.GetItemTranslate(_SOitem._globalResources._globalResources, true, RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.LNG) + ")"; } _itemName2 = _itemName2 + _A_GameLogic.GetCorrectLiquidName(_corLiq); _name.text = _plus + " " + _value + " " + _itemName2; }
			if ( _type == A_notifyType.Credits ) { _ico.sprite = _SOitem._ico; _name.text = _plus + " " + _value + " " + _itemName.ToUpper(); }
			// Exp and Skill ignore the Added/Removed prefix and print _value directly.
			if ( _type == A_notifyType.Exp ) { _ico.sprite = NOTIFY.UI._cleanIco; _name.text = "+ " + _value + " next Exp for skill " + _itemName.ToUpper(); }
			if ( _type == A_notifyType.Skill ) { _ico.sprite = NOTIFY.UI._cleanIco; _name.text = _itemName.ToUpper() + " Level Up To " + _value; NOTIFY.UI.CORE.A_CORE.MASTER_AUDIO._lvUp.Play(); }
			if ( _type == A_notifyType.AquirePerks )
			{
				_ico.sprite = NOTIFY.UI._cleanIco;
				_name.text = "Earned Perk points Reward!";

				if ( _fromPerkType != A_notifyTypePerkType.none ) {
					if ( _fromPerkType == A_notifyTypePerkType.fromPlayerLV ) { _name.text = _name.text + " <color=#" + RenroRix_tool_vars.StringColorGREEN + ">New Player Level</color>"; }
					if ( _fromPerkType == A_notifyTypePerkType.fromSupplyDrop ) { _name.text = _name.text + " <color=#" + RenroRix_tool_vars.StringColorGREEN + ">Looting supply drop</color>"; }
					if ( _fromPerkType == A_notifyTypePerkType.fromLiberateOutpost ) { _name.text = _name.text + " <color=#" + RenroRix_tool_vars.StringColorGREEN + ">Liberate Outpost</color>"; }
					if ( _fromPerkType == A_notifyTypePerkType.fromCleanCave ) { _name.text = _name.text + " <color=#" + RenroRix_tool_vars.StringColorGREEN + ">Cleaning the cave</color>"; }
					if ( _fromPerkType == A_notifyTypePerkType.fromDeliveryCar ) { _name.text = _name.text + " <color=#" + RenroRix_tool_vars.StringColorGREEN + ">Delivery a car</color>"; }

				}

				// F0 rounds to a whole number, so a _value of 2.6 is shown as "3".
				PerkValue.text = _value.ToString( "F0" );
				PerkNextText.text = "AWARDED!";
				PerkPanel.SetActive( true );

				// The level-up sound is skipped while the victory sound is playing, so the two do
				// not overlap.
				if ( !NOTIFY.UI.CORE.A_CORE.MASTER_AUDIO._Victory.isPlaying ) {
					NOTIFY.UI.CORE.A_CORE.MASTER_AUDIO._lvUp.Play();
				}
			}

			// Challenge and Collectibles both need _collectibles. They show the perk reward from
			// its COLLECTIBLES_OBJECT rather than _value.
			if ( _type == A_notifyType.Challenge ) { _ico.sprite = NOTIFY.UI._cleanIco; _name.text = "Challenge <color=#" + RenroRix_tool_vars.StringColorGREEN + ">" + _collectibles.COLLECTIBLES_OBJECT.GetName() + "</color> is completed!"; PerkValue.text = _collectibles.COLLECTIBLES_OBJECT.PerkPointsReward.ToString(); PerkNextText.text = "AWARDED!"; PerkPanel.SetActive( true ); NOTIFY.UI.CORE.A_CORE.MASTER_AUDIO._lvUp.Play(); }
			if ( _type == A_notifyType.Collectibles ) { _ico.sprite = NOTIFY.UI._cleanIco; _name.text = "Collectable <color=#" + RenroRix_tool_vars.StringColorGREEN + ">" + _collectibles.COLLECTIBLES_OBJECT.GetName() + "</color> is completed!"; PerkValue.text = _collectibles.COLLECTIBLES_OBJECT.PerkPointsReward.ToString(); PerkNextText.text = "AWARDED!"; PerkPanel.SetActive( true ); NOTIFY.UI.CORE.A_CORE.MASTER_AUDIO._lvUp.Play(); }
			// A named POI is shown when _poiData is set; otherwise the text falls back to the name
			// of the base map icon type.
			if ( _type == A_notifyType.Explore ) { _ico.sprite = NOTIFY.UI._cleanIco; if ( _poiData != null ) { _name.text = "Explored new location\n<color=#" + RenroRix_tool_vars.StringColorGREEN + ">" + _poiData.POI.GetName(false) + "</color>"; } else { _name.text = "Explored new location " + A_WorldMapIcons.GetCorrectBaseMapIcoName( _MAP_ICOTYPE ); } NOTIFY.UI.CORE.A_CORE.MASTER_AUDIO._lvUp.Play(); }

			if ( _type == A_notifyType.SupplyDrop ) { _ico.sprite = NOTIFY.UI._cleanIco; _name.text = "Supply Drop detected"; NOTIFY.UI.CORE.A_CORE.MASTER_AUDIO._anyOK.Play(); }
			// Both POI attack types read their name from _poi, which must be set for them.
			if ( _type == A_notifyType.POI_AttackStart ) { _ico.sprite = NOTIFY.UI._cleanIco; _name.text = "The <color=#" + RenroRix_tool_vars.StringColorRED + ">" + _poi.GetName(false) + "</color> is under attack!"; NOTIFY.UI.CORE.A_CORE.MASTER_AUDIO._anyOK.Play(); }
			if ( _type == A_notifyType.POI_AttackEnd ) { _ico.sprite = NOTIFY.UI._cleanIco; _name.text = "You lost the <color=#" + RenroRix_tool_vars.StringColorRED + ">" + _poi.GetName(false) + "</color>..."; NOTIFY.UI.CORE.A_CORE.MASTER_AUDIO._anyOK.Play(); }

			_group.Show(1,false);

			if ( _right ) { yield return RenroRix_tool_vars.WAIT_2_SEC; }
			else { yield return RenroRix_tool_vars.WAIT_5_SEC; }

			_group.Hide(1,false);

			if ( _right ) { yield return RenroRix_tool_vars.WAIT_1_SEC; }
			else { yield return RenroRix_tool_vars.WAIT_2_SEC; }

			// The counter is bumped only after the hide wait finishes, just before the object
			// destroys itself, so NOTIFY sees the slot end only once the entry is gone.
			if ( _right ) { NOTIFY._countRCache++; }
			else { NOTIFY._countLCache++; }

			Destroy( gameObject );
		}


	}
}
