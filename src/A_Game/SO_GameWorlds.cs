/*
 * Serializable plain class pairing a world id with player and car start positions.
 */
using UnityEngine;

namespace A_Game {
	[System.Serializable]
	public class SO_GameWorlds {

		public string DEV_name;
		public int WORLD_ID;

		public Vector3 PLAYER_START_POS;
		public Vector3 CAR_START_POS;

	}
}
