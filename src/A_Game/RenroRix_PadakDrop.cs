/*
 * Simulates a parachute drop on a rigidbody. Awake resets rotation, and Start gives one sideways
 * push away from the centre to start a swing. While airborne, each physics step adds mass and
 * applies a fixed upward force at canopy height. The first contact with a layer in layerCollide
 * fires AfterDrop once and stops those forces.
 */
using UnityEngine;

namespace A_Game
{
    public class RenroRix_PadakDrop : MonoBehaviour
    {
        // Drop Container with Animator and Player Controll
        [Header("Setup")]
        public GameObject Container;
        public Rigidbody rb;
        public Collider coll;
        public LayerMask layerCollide;

        bool onGround = false;

        //Dragging
        [Header("- Parachute")]
        public float parachuteDrag = 10f;
        public float canopyHeight = 3f;

        //Events
        [Header("Events")]
        public A_Core.A_Game_UIEvent AfterDrop;

        private void Awake()
        {
            gameObject.transform.rotation = Quaternion.identity;
        }

        void Start()
        {
            // Give it a single nudge so it swings like a pendulum
            rb.AddForceAtPosition(Vector3.left * 20f, transform.TransformPoint(Vector3.left * 5f));
        }

        void FixedUpdate()
        {
            if (onGround)
                return;
            // Mass grows by 10 per second of physics time while the upward force stays the same,
            // so lift weakens. With parachuteDrag 10, mass 1 gets an upward acceleration of 10 and
            // mass 2 gets 5.
            rb.mass += 10 * Time.deltaTime;
            rb.AddForceAtPosition(Vector3.up * parachuteDrag,
                                  transform.TransformPoint(Vector3.up * canopyHeight));
        }

        private void OnCollisionEnter(Collision collision)
        {
            // Tests this layer's bit in the mask; for layer 8 that is the bit with value 256.
            if (!onGround && (layerCollide.value & (1 << (collision.gameObject.layer))) == 1 << collision.gameObject.layer)
            {
                AfterDrop.Invoke();
                onGround = true;
            }
        }

        public void RemoveRBFromContainer()
        {
            // Removes only this component; the rigidbody, collider and GameObject remain.
            Destroy(this);
        }
    }
}
