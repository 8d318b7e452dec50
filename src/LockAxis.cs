/*
 * Every frame, sets each selected world-position axis of its object to zero.
 */
using UnityEngine;

public class LockAxis : MonoBehaviour
{

	public bool LockX = true;
	public bool LockY = false;
	public bool LockZ = false;

	void Update ()
	{

		Vector3 position = transform.position;

		if (LockX) {
			position.x = 0;
		}
		if (LockY) {
			position.y = 0;
		}
		if (LockZ) {
			position.z = 0;
		}

		transform.position = position;
	}

}
