/*
 * Shows an outpost's title and, every frame, whether each of its eight stocks covers the daily
 * cost. The costs come from DATA.POI and the current stocks from its save data.
 */
using UnityEngine;
using UnityEngine.UI;

namespace A_Game
{
	public class A_OutpostTabuleInfo : MonoBehaviour
	{
		[Header("Setup")]
		public A_WorldPOIProgress DATA;

		[Header("UI - Texts")]
		public Text UI_Title;
		public Text UI_Food;
		public Text UI_Water;
		public Text UI_Energy;
		public Text UI_Fuel;
		public Text UI_Materials;
		public Text UI_Ammo;
		public Text UI_Meds;
		public Text UI_Beds;

		[Header("UI - Icons")]
		public Image UI_FoodIco;
		public Image UI_WaterIco;
		public Image UI_EnergyIco;
		public Image UI_FuelIco;
		public Image UI_MaterialsIco;
		public Image UI_AmmoIco;
		public Image UI_MedsIco;
		public Image UI_BedsIco;

		private void Start()
		{
			UI_Title.text = DATA.POI.GetName(false);
			// When the outpost consumes resources, only the icons for negative values stay
			// visible; without consume, all icons remain.
			if ( DATA.POI.consume )
			{
				if ( DATA.POI.FOOD >= 0 ) { UI_FoodIco.gameObject.SetActive(false); }
				if ( DATA.POI.WATER >= 0 ) { UI_WaterIco.gameObject.SetActive(false); }
				if ( DATA.POI.ENERGY >= 0 ) { UI_EnergyIco.gameObject.SetActive(false); }
				if ( DATA.POI.FUEL >= 0 ) { UI_FuelIco.gameObject.SetActive(false); }
				if ( DATA.POI.MATERIALS >= 0 ) { UI_MaterialsIco.gameObject.SetActive(false); }
				if ( DATA.POI.AMMO >= 0 ) { UI_AmmoIco.gameObject.SetActive(false); }
				if ( DATA.POI.MEDS >= 0 ) { UI_MedsIco.gameObject.SetActive(false); }
				if ( DATA.POI.BEDS >= 0 ) { UI_BedsIco.gameObject.SetActive(false); }
			}
		}

		private void Update()
		{
			// Texts are left unchanged until save data and its current materials exist.
			if ( DATA.ME_SAVE_DATA == null ) { return; }
			if ( DATA.ME_SAVE_DATA.CUR_MATERIALS == null ) { return; }

			UI_Food.text = ManagmentConsumeCompare( DATA.ME_SAVE_DATA.CUR_MATERIALS.FOOD, DATA.POI.FOOD);
			UI_Water.text = ManagmentConsumeCompare( DATA.ME_SAVE_DATA.CUR_MATERIALS.WATER, DATA.POI.WATER );
			UI_Energy.text = ManagmentConsumeCompare( DATA.ME_SAVE_DATA.CUR_MATERIALS.ENERGY, DATA.POI.ENERGY );
			UI_Fuel.text = ManagmentConsumeCompare( DATA.ME_SAVE_DATA.CUR_MATERIALS.FUEL, DATA.POI.FUEL );
			UI_Materials.text = ManagmentConsumeCompare( DATA.ME_SAVE_DATA.CUR_MATERIALS.MATERIALS, DATA.POI.MATERIALS );
			UI_Ammo.text = ManagmentConsumeCompare( DATA.ME_SAVE_DATA.CUR_MATERIALS.AMMO, DATA.POI.AMMO );
			UI_Meds.text = ManagmentConsumeCompare( DATA.ME_SAVE_DATA.CUR_MATERIALS.MEDS, DATA.POI.MEDS );
			UI_Beds.text = ManagmentConsumeCompare( DATA.ME_SAVE_DATA.CUR_MATERIALS.BEDS, DATA.POI.BEDS );

		}

		private string ManagmentConsumeCompare( int have, int need)
		{
			// The cost sign is dropped before comparing. Example: have 5 and need -8 gives 5 < 8,
			// so the text is "(!) - Daily Cost 8"; have 8 gives "(OK)".
			if ( have >= Mathf.Abs( need ) ) { return "<color=#" + RenroRix_tool_vars.StringColorGREEN + ">(OK)</color> - Daily Cost " + ( Mathf.Abs( need ) ) + ""; } else { return "<color=#" + RenroRix_tool_vars.StringColorREDLight + ">(!)</color> - Daily Cost " + ( Mathf.Abs( need ) ) + ""; }
		}

	}
}
