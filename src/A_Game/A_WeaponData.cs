/*
 * Shows one weapon's meshes at a time. ActiveThisWeapon first hides every pack, then shows the
 * meshes of the first pack whose data ID matches and records that data as current. With no match,
 * everything stays hidden and _currentWeapon stays null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
    public class A_WeaponData : MonoBehaviour
    {
        /// <summary>
        /// Pairs an item definition with the GameObjects that display it.
        /// </summary>
        [System.Serializable]
        public class A_WeaponPack
        {
            public SO_Item_Data _data;
            public List<GameObject> meshs = new List<GameObject>();
        }

        public List<A_WeaponPack> _weapons = new List<A_WeaponPack>();

        public SO_Item_Data _currentWeapon;

        public GameObject _specialAmmoModel;
        void Start()
        {
            ClearAllMesh();
        }
        public void ActiveThisWeapon(string ID)
        {
            ClearAllMesh();


            foreach (A_WeaponPack _pack in _weapons)
            {
                // The first matching pack wins. Later packs with the same ID are never shown.
                if (_pack._data.ID == ID)
                {
                    _currentWeapon = _pack._data;
                    foreach (GameObject _go in _pack.meshs)
                    {
                        RenroRix_tool_vars.ActiveObject(_go, true);
                    }
                    return;
                }
            }


        }
        private void ClearAllMesh()
        {
            _currentWeapon = null;
            foreach (A_WeaponPack _pack in _weapons)
            {
                foreach (GameObject _go in _pack.meshs)
                {
                    RenroRix_tool_vars.ActiveObject(_go, false);
                }
            }
        }
    }
}
