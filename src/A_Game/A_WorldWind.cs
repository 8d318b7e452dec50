/*
 * Turns this object about the world up axis to vary the wind direction while _use is set:
 * ChangeWind picks a target within maxChange degrees of the current rotation and a random speed,
 * then reschedules itself after a random delay, and FixedUpdate eases toward that target.
 */
using UnityEngine;

namespace A_Game
{
    public class A_WorldWind : MonoBehaviour
    {
        [Header("Setup")]
        public bool _use;

        public Transform WorldWind;
        public float minChangeSpeed = 0.5f;
        public float maxChangeSpeed = 2.0f;

        public float maxChange = 45f;
        public float minChangeTime = 1.0f;
        public float maxChangeTime = 2.5f;

        private float changeSpeed;

        private Quaternion qTo = Quaternion.identity;

        void Awake()
        {
            WorldWind = transform;
        }

        void Start()
        {
            if (!_use) return;

            Invoke("ChangeWind", 0);
        }

        void FixedUpdate()
        {
            if (!_use) return;

            WindInput();
        }

        void WindInput()
        {
            // Slerp by speed times step closes a fixed fraction of the gap each step: speed 2 with
            // a 0.02 step moves 4% of the way.
            WorldWind.rotation = Quaternion.Slerp(WorldWind.rotation, qTo, changeSpeed * Time.deltaTime);
        }

        void ChangeWind()
        {
            changeSpeed = Random.Range(minChangeSpeed, maxChangeSpeed);
            qTo = Quaternion.AngleAxis(Random.Range(-maxChange, maxChange), Vector3.up) * WorldWind.rotation;

            Invoke("ChangeWind", Random.Range(minChangeTime, maxChangeTime));
        }
    }
}
