/*
 * Plays a static NPC pose by firing an Animator trigger named after the chosen enum value whenever
 * it changes. Resetting the last value to None on enable and disable makes the current pose fire
 * again.
 */
using UnityEngine;


namespace A_Game
{
    public class A_NPC_StaticAnim : MonoBehaviour
    {
		[Header("Setup")]
        public Animator     _animator;

		[System.Serializable]
		public enum A_NPC_AnimType
		{
			None,
			Default,
			SitToGround,
			SitOnChair,
			Sleep,
			Die,
			Kneel
		}	// anims
		public A_NPC_AnimType TYPE = A_NPC_AnimType.Default;
		[Header("Runtime")]
		public A_NPC_AnimType TYPE_Before;

		private void Update ()
		{
			if ( TYPE != TYPE_Before )
			{
				_animator.SetTrigger ( TYPE.ToString () );
				TYPE_Before = TYPE;
			}
		}

		private void OnEnable ()
		{
			TYPE_Before = A_NPC_AnimType.None;
		}

		private void OnDisable ()
		{
			TYPE_Before = A_NPC_AnimType.None;
		}



	}
}
