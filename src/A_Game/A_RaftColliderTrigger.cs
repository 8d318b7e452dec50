/*
 * Stops the raft when a terrain-tagged collider touches this trigger while the player drives it or
 * it is following the player. Unless TerrainTrigger is set, it also lifts a touching player by one
 * unit while Waypoint is at or below the water level.
 */
namespace A_Game
{
	using UnityEngine;

	public class A_RaftColliderTrigger : MonoBehaviour
	{
		public A_RaftMovement RAFT;
		public bool TerrainTrigger;

		void Start()
		{
			RAFT = FindObjectOfType<A_RaftMovement>();
		}

		void OnTriggerStay(Collider other)
		{
			if( RAFT == null )
				return;

			if( !RAFT.CORE.PlayerStats.inRaft && !RAFT._followPlayer )
				return;

			// Once a hit is flagged, continued contact is ignored until the raft clears the flag.
			if( RAFT.getHitFromTerrain )
				return;

			if( other.gameObject.CompareTag( RenroRix_tool_vars.TAG_Terrain ) )
			{
				RAFT.getHitFromTerrain = true;
				RAFT.StopMovement();
			}
		}

		void OnTriggerEnter(Collider other)
		{
			if( RAFT == null )
				return;

			if( other.gameObject.CompareTag( RenroRix_tool_vars.TAG_Terrain ) )
			{
				if( RAFT.CORE.PlayerStats.inRaft )
				{
					RAFT.getHitFromTerrain = true;
					RAFT.StopMovement();
				}

				if( RAFT._followPlayer )
				{
					RAFT.getHitFromTerrain = true;
					RAFT.StopMovement();
				}
			}

			if( TerrainTrigger )
				return;

			if( other.gameObject.CompareTag( RenroRix_tool_vars.TAG_Player ) )
			{
				if( RAFT.Waypoint.position.y > RAFT.CORE.GAME_SETUP.Weather_waterLv )
					return;

				// Sets the swimming flag, then raises the player by one unit.
				RAFT.CORE.PlayerStats._swimmingDisableHladinaHold = true;
				var plPos = RAFT.CORE.PlayerController.vpPlayer.Position.Get();
				plPos.y += 1;
				RAFT.CORE.PlayerController.vpPlayer.Position.Set( plPos );
			}
		}
	}
}
