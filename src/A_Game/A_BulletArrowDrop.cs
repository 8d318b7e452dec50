/*
 * Spawns a one-unit arrow item at a given point, turned to face the player camera, and returns it.
 */
using UnityEngine;

namespace A_Game
{
    public class A_BulletArrowDrop : MonoBehaviour
    {
        public GameObject Arrow;

        public GameObject SpawnArrow(Vector3 pos)
        {
            GameObject a = Instantiate(Arrow, pos, Quaternion.identity);
            a.transform.LookAt(RenroRix_tool_vars.GetCore().PLAYER_CAMERA.transform);
            a.GetComponent<A_Item>().Units = 1;

            return a;
        }
    }
}
