/*
 * Drives the world map's shared info panel from a single map icon. Pointer hover or UI selection
 * fills the panel's title and management text from the icon's runtime data and shows the panel.
 * Pointer exit, deselection or disabling the icon hides it again. The panel objects belong to the
 * world map fetched in Awake, so every icon writes into the same widgets, and the icon entered or
 * selected last decides what is shown.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace A_Game
{
    public class A_WorldMapIcon_UI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        [Header("SetUp")]
        public bool itsPlayerCar;
        public GameObject OK;
        public GameObject BAD;
        [Header(" - Attack")]
        public GameObject ATK_Container;
        public Image ATK_Fill;
        public Text ATK_Text;
        [Header("RunTime")]
        public A_ActiveMapIconsData MAP_ICO;
        private A_WorldMap MAP;

        //----------------------------------------
        //-------------- AWAKE -------------------
        private void Awake()
        {
            // Fetched once here, because Select and DeSelect both dereference MAP and so depend on
            // Awake having run first.
            MAP = RenroRix_tool_vars.GetCore().WORLD_MAP;
            // The status and attack markers start hidden, and nothing in this class turns them
            // back on.
            OK.SetActive(false);
            BAD.SetActive(false);
            ATK_Container.SetActive(false);
        }


        public void Select()
        {
            // The player's car never reads MAP_ICO and hides the management block. It returns
            // before INFO_ICO is activated, so the car shows no icon.
            if (itsPlayerCar)
            {
                MAP.INFO_Title.text = "Your car"; 
                MAP.INFO_Container.SetActive(true);
                MAP.INFO_Managment.SetActive(false);
                return;
            }
            // The type flags are tested one after another. If more than one is set, a later block
            // overwrites the title: itsPOi together with itsQuest ends with the quest title.
            if (MAP_ICO.itsPOi)
            {
                if (MAP_ICO.DATA_POI.POI_DATA != null)
                {
                    MAP.INFO_Title.text = MAP_ICO.DATA_POI.POI_DATA.GetName();
                }
                else
                {
                    // With no linked POI asset, the name is looked up in the global POI list by
                    // the POI's ID and TYPE.
                    MAP.INFO_Title.text = RenroRix_tool_vars.GetCore().GAME_ALL_POIS.GetName(MAP_ICO.DATA_POI.ID, MAP_ICO.DATA_POI.TYPE);
                }
                if (MAP_ICO.DATA_POI.POI_DATA != null)
                {
                    if (MAP_ICO.DATA_POI.POI_DATA.haveManagment)
                    {
                        MAP.INFO_ManagmentText.text = MAP_ICO.DATA_POI.POI_DATA.GetManagmentResourcesInfoForMapIcon(MAP_ICO.DATA_POI);
                        MAP.INFO_Managment.SetActive(true);
                    }
                    else
                    {
                        MAP.INFO_Managment.SetActive(false);
                    }
                }
                else
                {
                    MAP.INFO_Managment.SetActive(false);
                }
            }
            if (MAP_ICO.itsOther)
            {
                MAP.INFO_Title.text = A_WorldMapIcons.GetCorrectBaseMapIcoName(MAP_ICO.DATA_OTHER.TYPE);
                MAP.INFO_Managment.SetActive(false);
            }
            if (MAP_ICO.itsQuest)
            {
                MAP.INFO_Title.text = "QUEST: " + MAP_ICO.DATA_QUEST.Q_OBJECT.Q_NAME;
                MAP.INFO_Managment.SetActive(false);
            }

            // Reached for every icon except the car, even when no type flag is set. In that case
            // the title and management block keep whatever the previous selection left.
            MAP.INFO_Container.SetActive(true);
            MAP.INFO_ICO.SetActive(true);
        }
        public void DeSelect()
        {
            MAP.INFO_Container.SetActive(false);
            MAP.INFO_Managment.SetActive(false);
            MAP.INFO_ICO.SetActive(false);
        }
        //----------------------------------------
        //------------- DISABLE ------------------
        private void OnDisable()
        {
            // Closes the shared panel when this icon is disabled, so a hidden icon cannot leave it
            // showing.
            DeSelect();
        }

        //----------------------------------------
        //------------- ON POINTER ENTER ---------
        public void OnPointerEnter(PointerEventData eventData)
        {
            Select();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            DeSelect();
        }
        public void OnSelect(BaseEventData eventData)
        {
            Select();
        }
        public void OnDeselect(BaseEventData eventData)
        {
            DeSelect();
        }
    }
}
