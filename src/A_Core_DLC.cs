/*
 * Holds a DLC's display name and art sprite for the inspector.
 */
using UnityEngine;

public class A_Core_DLC : MonoBehaviour
{

	public string DLC_NAME;
	public Sprite ME_ART;

}
