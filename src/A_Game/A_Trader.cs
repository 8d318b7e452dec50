/*
 * Builds a trader's stock list, DATA, once from a base item list plus reputation-tier lists.
 * Building waits until _interact.CORE is available. Start tries first, and Update retries every
 * frame until _dataCreated is set. Tiers are cumulative, so a higher ReputationValue also adds
 * every lower tier's list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
    public class A_Trader : MonoBehaviour
    {
        [Header("Setup")]
        public string SHOP_SubName;
        public A_InteractOpenCloseStorageBox _interact;
        public SO_Faction FACTION;

        public List<SO_Item_Data> COMODITIES = new List<SO_Item_Data>();
        [Header("- Next for Reputations Traders")]
        public List<SO_Item_Data> COMODITIES_FRIENDLY = new List<SO_Item_Data>();
        public List<SO_Item_Data> COMODITIES_HONORED = new List<SO_Item_Data>();
        public List<SO_Item_Data> COMODITIES_REVERED = new List<SO_Item_Data>();
        public List<SO_Item_Data> COMODITIES_EXALTED = new List<SO_Item_Data>();

        /// <summary>
        /// A single price factor that GetTraderKoef returns for every item.
        /// </summary>
        public float _traderCoef = 1.2f;

        [Header("Runtime")]
        public bool _dataCreated;

        /// <summary>
        /// Read only when DATA is built. Changing it later does not rebuild the list, because
        /// _dataCreated stays true.
        /// </summary>
        public _reputation ReputationValue = _reputation.Neutral;
        public List<A_ItemData> DATA = new List<A_ItemData>();

        // -------------------------------------------------- UNITY
        void Start()
        {
            if (_interact.CORE != null)
            {
                FillDataList();
            }
        }
        private void Update()
        {
            // Once the list is filled, Update does nothing more.
            if (_dataCreated)
            {
                return;
            }

            if (_interact.CORE != null)
            {
                FillDataList();
            }
        }

        // -------------------------------------------------- FUNCTIONS
        public float GetTraderKoef(SO_Item_Data ITEM)
        {
            // The item argument is ignored, so every item gets the same factor.
            return _traderCoef;
        }
        public string GetShopSubName()
        {
            // A null sub name becomes an empty string.
            if (SHOP_SubName != null)
            {
                return SHOP_SubName;
            }

            return "";
        }

        private void FillDataList()
        {
            // --------------------- from DEFAULT Comodities
            foreach (SO_Item_Data _item in COMODITIES)
            {
                // Each item becomes a new A_ItemData with no liquid and an amount equal to its own
                // StackLimit.
                DATA.Add
                    (
                        _item.CreateNewItemDataFromSO(
                            _interact.CORE,
                            _liquidType.None,
                            null,
                            null, // -----------------------------------------DATA DEBUG 
                            _item.StackLimit,
                            false));
            }
            // --------------------- from FACTION reputation

            if (FACTION != null)
            {
                // Without a FACTION only base items are listed. Neutral adds nothing. Example:
                // Revered appends the Friendly, Honored and Revered lists after the base items, in
                // that order.
                if (ReputationValue == _reputation.Friendly)
                {
                    FillReputationData(COMODITIES_FRIENDLY);
                }
                if (ReputationValue == _reputation.Honored)
                {
                    FillReputationData(COMODITIES_FRIENDLY);
                    FillReputationData(COMODITIES_HONORED);
                }
                if (ReputationValue == _reputation.Revered)
                {
                    FillReputationData(COMODITIES_FRIENDLY);
                    FillReputationData(COMODITIES_HONORED);
                    FillReputationData(COMODITIES_REVERED);
                }
                if (ReputationValue == _reputation.Exalted)
                {
                    FillReputationData(COMODITIES_FRIENDLY);
                    FillReputationData(COMODITIES_HONORED);
                    FillReputationData(COMODITIES_REVERED);
                    FillReputationData(COMODITIES_EXALTED);
                }
            }

            // Marks the list as done even when every source list was empty.
            _dataCreated = true;
        }

        private void FillReputationData(List<SO_Item_Data> _list)
        {
            if (_list.Count <= 0)
            {
                return;
            }

            foreach (SO_Item_Data _item in _list)
            {
                DATA.Add
                    (
                        _item.CreateNewItemDataFromSO(
                            _interact.CORE,
                            _liquidType.None,
                            null,
                            null, // -----------------------------------------DATA DEBUG 
                            _item.StackLimit,
                            false));
            }
        }
    }
}
