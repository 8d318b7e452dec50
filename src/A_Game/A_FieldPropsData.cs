/*
 * Shows one slot's plant as a small, medium or large model. ActiveProps picks the entry whose ITEM
 * matches the planted item and shows its small model. UpdateProps switches the stage from the
 * growth value, and RemoveProps hides everything. _activeProps is the shared state that ties these
 * together.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
    public class A_FieldPropsData : MonoBehaviour
    {
        public List<A_FieldPropsContent> DATA = new List<A_FieldPropsContent>();
        [System.Serializable] public class A_FieldPropsContent
        {
            public SO_Item_Data ITEM;
            public GameObject _root;
            public GameObject L;
            public GameObject M;
            public GameObject S;
        }

        /// <summary>
        /// Null when nothing is planted or no entry matched, which makes UpdateProps do nothing.
        /// </summary>
        public A_FieldPropsContent _activeProps;

        void Start()
        {
            DisableAll();
        }

        public void ActiveProps(SO_Item_Data _prop)
        {
            // DisableAll always returns true, so this always hides every entry first; if no entry
            // matches, the slot stays empty.
            if (DisableAll() == true) 
            {
                foreach (A_FieldPropsContent _p in DATA)
                {
                    if(_p.ITEM == _prop)
                    {
                        _p._root.SetActive(true);
                        _p.S.SetActive(true);
                        _p.M.SetActive(false);
                        _p.L.SetActive(false);
                        _activeProps = _p;
                        return;
                    }
                }
            }
        }

        public void UpdateProps(float _value)
        {
            if(_activeProps == null) { return; }

            // Stages by value: above 50 up to 100 is small, above 0 up to 50 is medium, and 0 or
            // less is large, so 60 gives S, 30 gives M and 0 gives L. The activeSelf checks skip
            // repeat SetActive calls on frames where the stage has not changed, and values above
            // 100 change nothing.
            if(_value <= 0 && _activeProps.L.activeSelf == false)
            {
                _activeProps.S.SetActive(false);
                _activeProps.M.SetActive(false);
                _activeProps.L.SetActive(true);
            }
            if(_value <= 50 && _value > 0 && _activeProps.M.activeSelf == false)
            {
                _activeProps.S.SetActive(false);
                _activeProps.M.SetActive(true);
                _activeProps.L.SetActive(false);
            }
            if (_value <= 100 && _value > 50 && _activeProps.S.activeSelf == false)
            {
                _activeProps.S.SetActive(true);
                _activeProps.M.SetActive(false);
                _activeProps.L.SetActive(false);
            }
        }

        public void RemoveProps()
        {
            DisableAll();
        }

        private bool DisableAll()
        {
            foreach(A_FieldPropsContent _p in DATA)
            {
                _p.S.SetActive(false);
                _p.M.SetActive(false);
                _p.L.SetActive(false);
                _p._root.SetActive(false);
            }
            _activeProps = null;
            return true;
        }

    }
}
