/*
 * The crosshair on the HUD. It is hidden while the player sits in a vehicle (A_GameCore.Update) and
 * shown again once out; in building mode it shows the sprite that the building system chose,
 * elsewhere the base one.
 */
using UnityEngine;
using UnityEngine.UI;

namespace A_Game
{
    public class A_Crosshair : MonoBehaviour
    {
        public A_GameCore CORE;
        public Image _crosshair;
        public Sprite _interactCH;
        public Sprite _baseCH;

        private void Update()
        {
            if (CORE.PlayerStats.inVehicle) return;
            _crosshair.gameObject.SetActive(true);
            _crosshair.sprite = CORE.BUILDING_SYSTEM._run ? CORE.BUILDING_SYSTEM._curScrosshair : _baseCH;
        }
    }
}
