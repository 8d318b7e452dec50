/*
 * Hides every object in a non-empty list, then enables one. The shared noise generator picks it
 * from this object's X,Z position, or Unity's random range picks it when procedural is off.
 */
using UnityEngine;
using System.Collections.Generic;

public class RenroRix_SelectRandomObject : MonoBehaviour
{
	public bool _debug;
	public bool _procedural=true;
	public List<GameObject> _objects = new List<GameObject>();

    void Start()
    {
        foreach (GameObject go in _objects)
        {
            go.SetActive(false);
        }
        // Debug mode replaces the shared generator for every later caller, not only this one.
        if (_debug) { RenroRix_tool_vars.SetSeed(123456); }
		if (_procedural) {_objects[RenroRix_tool_vars.SelectRandomObject(transform.position.x, transform.position.z,RenroRix_tool_vars.GetSeed(),0 ,_objects.Count-1, _debug)].SetActive(true);}
		if (!_procedural) {_objects[UnityEngine.Random.Range (0, _objects.Count)].SetActive(true);}		
    }
}
