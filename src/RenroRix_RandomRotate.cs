/*
 * Keeps the object's local X and Z tilt and replaces only its Y heading with the yaw of a random
 * rotation at start.
 */
using UnityEngine;

public class RenroRix_RandomRotate : MonoBehaviour
{
	void Start ()
	{
		Quaternion randomRotation = Random.rotation;
		Quaternion newQuat = transform.localRotation;
		Vector3 vec = new Vector3 (newQuat.eulerAngles.x, randomRotation.eulerAngles.y, newQuat.eulerAngles.z);
		transform.localRotation = Quaternion.Euler (vec);
	}


}
