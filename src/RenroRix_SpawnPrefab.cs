/*
 * On start, creates one prefab from the list as a child at the parent's origin, then removes only
 * this component so the spawn happens once. The prefab is picked by the shared noise generator at
 * this X,Z position, or at random when procedural is off.
 */
using UnityEngine;
using System.Collections.Generic;

public class RenroRix_SpawnPrefab : MonoBehaviour
{
	public bool _procedural=true;
	public List<GameObject> _objects = new List<GameObject>();

    void Start()
    {
        Spawn();
    }

    void Spawn()
    {
        GameObject go = (GameObject)Instantiate(SelectObject(), RenroRix_tool_vars.Vector3zero, Quaternion.identity, transform);
        // Instantiate with a parent takes world coordinates, so the child is moved back to the
        // parent's local origin afterwards.
        go.transform.localPosition = RenroRix_tool_vars.Vector3zero;

        Destroy(this);
    }

    GameObject SelectObject()
    {
        if (_procedural) {return _objects[RenroRix_tool_vars.SelectRandomObject (transform.position.x, transform.position.z, RenroRix_tool_vars.GetSeed(),0 ,_objects.Count-1, false)];}

        return _objects[RenroRix_tool_vars.TryRandomInt(0, _objects.Count)];
    }
}
