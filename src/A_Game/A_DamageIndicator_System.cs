/*
 * Shows where an attack came from: CreateIndicator puts a copy of the hit or the miss indicator on
 * the HUD, turned towards the attacker as seen from the player's facing, and removes it after
 * ShowTime seconds. Without a system in the scene nothing is shown.
 */
using UnityEngine;
using UnityEngine.UI;

namespace A_Game
{
    public class A_DamageIndicator_System : MonoBehaviour
    {
        static A_DamageIndicator_System instance;

        public A_GameCore CORE;
        public Image HitIndicator;
        public Image MissIndicator;
        public float ShowTime = 1f;

        private void Awake()
        {
            instance = this;
        }

        public static void CreateIndicator(Transform _attacker, bool _hit)
        {
            if (instance == null || _attacker == null) return;
            Image _indicator = Instantiate(_hit ? instance.HitIndicator : instance.MissIndicator, instance.transform);
            _indicator.gameObject.SetActive(true);
            Transform _player = instance.CORE.PLAYER.transform;
            Vector3 _dir = _attacker.position - _player.position;
            float _angle = Vector3.SignedAngle(_player.forward, new Vector3(_dir.x, 0f, _dir.z), Vector3.up);
            _indicator.rectTransform.localEulerAngles = new Vector3(0f, 0f, -_angle);
            Destroy(_indicator.gameObject, instance.ShowTime);
        }
    }
}
