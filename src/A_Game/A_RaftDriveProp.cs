/*
 * Holds two scene references: a steering wheel and a drive position.
 */
namespace A_Game
{
	using UnityEngine;

	public class A_RaftDriveProp : MonoBehaviour
	{
		public Transform SteeringWheel;
		public Transform DRIVE_pos;
	}
}
