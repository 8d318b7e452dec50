/*
 * Gives a single inspector-wired component for an item info panel: it holds references to every
 * section's UI elements, grouped under inspector headers, and provides the methods that hide or
 * show those sections. The hide helpers each switch off one section. ImCollectiblesInfoPanel calls
 * two of them, clears or hides the stack text, stat bars, durability and value blocks, and then
 * shows only the collectibles rewards section. All fields must be assigned in the inspector, since
 * the methods call them with no null checks.
 */
using UnityEngine;
using UnityEngine.UI;

namespace A_Game
{
    public class A_UI_ItemInfoPanel : MonoBehaviour
    {
        //Base Elements
        [Header("Base")]
        public Image _itemPanel_Ico;
        public Text _itemPanel_itemName;

        //Normal Pack
        [Header("Normal Pack")]
        public Text _itemPanel_stackInfo;
        public Text _itemPanel_itemInfo;

        //Stats
        [Header("Stats")]
        public A_UI_FillBar HP;
        public A_UI_FillBar HP_OverTime;
        public A_UI_FillBar UNAVA;
        public A_UI_FillBar HLAD;
        public A_UI_FillBar ZIZEN;
        public A_UI_FillBar POISON;

        public A_UI_FillBar ARMOR;
        public A_UI_FillBar RESIST_CHLAD;
        public A_UI_FillBar RESIST_HORKO;

        //Values
        [Header("Value")]
        public GameObject VALUE;
        public Text VALUE_Title;
        public GameObject VALUE_Store;
        public Text VALUE_StoreTitle;
        public Text VALUE_StoreOne;
        public Text VALUE_StoreStack;
        public Text VALUE_StoreThis;

        public Text VALUE_One;
        public Text VALUE_Stack;
        public Text VALUE_This;

        public System.Collections.Generic.List<GameObject> VALUE_GO_Stack;
        public System.Collections.Generic.List<GameObject> VALUE_GO_This;

        //Durability
        [Header("Durability")]
        public GameObject DURABILITY;
        public Image DURABILITY_Image;
        public Text DURABILITY_Value;
        public Text DURABILITY_RepairValue;

        //Craft
        [Header("Craft")]
        public bool _itsCraft;

        /// <summary>
        /// One row of the craft resource list. HideAllCraftResources only touches _panel, so each
        /// row needs that reference set; the other fields are for filling the row in.
        /// </summary>
        [System.Serializable]
        public class A_UI_ItemInfoPanelCraftResources
        {
            public GameObject _panel;
            public Image _ico;
            public Text _name;
            public Text _units;
        }
        /// <summary>
        /// Initialised here so Count is zero rather than failing when nothing is assigned in the
        /// inspector.
        /// </summary>
        public System.Collections.Generic.List<A_UI_ItemInfoPanelCraftResources> _craftResources = new System.Collections.Generic.List<A_UI_ItemInfoPanelCraftResources>();


        //Collectibles Info Panel
        [Header("Collectibles")]
        public GameObject CollectiblesRewards;
        [System.Serializable]
        public class A_UI_ItemInfoPanelCollectiblesPerkRewards
        {
            public GameObject _panel;
            public Image _ico;
            public Text _name;
            public Text _units;
        }
        public Text CollectiblesPerkValue; //% 20 Aquired
        public Text CollectiblesPerkInfoText; //Car Walking
        public GameObject CollectiblesDone; //DONE

        //Perk Info Panel
        [Header("Perks")]
        public GameObject PerksPanel;

        [Header(" - Available Points")]
        public Text Perks_AvailablePoints;

        [Header(" - Price")]
        public Text PerkPrice;
        public Text PerkPriceText;

        [Header(" - Aquired")]
        public GameObject PerkAquired;

        //Weapons
        [Header("Weapons")]
        public GameObject WeaponsStatsContainer;
        public A_UI_FillBar W_Damage;
        public A_UI_FillBar W_Accuracy;
        public A_UI_FillBar W_RateOfFire;
        public A_UI_FillBar W_Handling;
        public A_UI_FillBar W_Ammo;

        public void HideAllCraftResources()
        {
            // Hides rows by index without removing them, so the list keeps its size for reuse; a
            // null row throws here.
            for (int panel = 0; panel < _craftResources.Count; panel++)
            {
                _craftResources[panel]._panel.SetActive(false);
            }
        }

        /// <summary>
        /// Only deactivates the container; the collectibles texts keep whatever values they last
        /// had.
        /// </summary>
        public void HideCollectiblesData()
        {
            CollectiblesRewards.SetActive(false);
        }

        public void HidePerksData()
        {
            PerksPanel.SetActive(false);
        }


        //IM COLLECTIBLES PANEL
        public bool ImCollectiblesInfoPanel()
        {
            //Clean Old Perks
            HideAllCraftResources();
            // Perks and craft rows are hidden first, so a panel last used for a perk or a recipe
            // does not leave those sections showing behind the collectibles data.
            HidePerksData();

            // An empty string clears the stack text while its object stays active, unlike the bars
            // and blocks below, which are deactivated.
            _itemPanel_stackInfo.text = "";
            HP.gameObject.SetActive(false);
            HP_OverTime.gameObject.SetActive(false);
            UNAVA.gameObject.SetActive(false);
            HLAD.gameObject.SetActive(false);
            ZIZEN.gameObject.SetActive(false);
            POISON.gameObject.SetActive(false);
            RESIST_CHLAD.gameObject.SetActive(false);
            RESIST_HORKO.gameObject.SetActive(false);
            ARMOR.gameObject.SetActive(false);
            DURABILITY.SetActive(false);
            VALUE.SetActive(false);

            // Enabled last, after every other section is switched off, so collectibles is the only
            // detail section left visible.
            CollectiblesRewards.SetActive(true);
            // Always true; no step reports failure.
            return true;
        }
    }
}
