/*
 * A trigger volume that raises UnityEvents. Awake shows or hides the optional navMesh object
 * according to createNavMesh and then fires _Awake, and Start fires _Start. When a collider not
 * tagged TAG_BigTrigger enters or leaves, Enter or Exit fires. The public methods act on the
 * shared core object: the Enter/Exit pair shows or hides a confirm notification chosen by
 * _messageType and the current vehicle. CreateAiDestroyEnemyExitEvent registers an AI corpse and
 * hooks its destruction onto Exit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

namespace A_Game
{
	public class A_ZoneTrigger : MonoBehaviour 
	{
        public GameObject navMesh;
        public A_ZoneTriggerMessageType _messageType;

        [Header("SetUp")]
        public bool createNavMesh = true;
        public bool removeEnemyExit = true;

        [Header("Events")]
        public UnityEvent _Awake;
        public UnityEvent _Start;

		public UnityEvent Enter;
		public UnityEvent Exit;
			
		public void Awake()
        {
            if (navMesh != null) { navMesh.SetActive(createNavMesh); }

			_Awake.Invoke();
		}

		private void Start()
		{
			_Start.Invoke();
		}

		void OnTriggerEnter(Collider other)
		{
			// Colliders tagged TAG_BigTrigger are ignored, so they fire neither Enter nor Exit.
			if(other.CompareTag(RenroRix_tool_vars.TAG_BigTrigger)) { return; }
			Enter.Invoke();
		}

		void OnTriggerExit(Collider other)
		{
			if(other.CompareTag(RenroRix_tool_vars.TAG_BigTrigger)) { return; }
			// When removeEnemyExit is false, Exit never fires, so listeners added by
			// CreateAiDestroyEnemyExitEvent never run.
			if (removeEnemyExit)
			{
				Exit.Invoke();
			}
		}

		#region Event Methods 
		public void DestroyGO(GameObject GO)
		{
			if(GO != null)
			{
				vp_Utility.Destroy(GO);
			}
		}

		/// <summary>
		/// With no current vehicle the method returns without any change. SellCar and ScrapCar
		/// store _exitPoint in GARAGE._exitJunkyardPoint. StoreCar and DeliveryCarTruck clear that
		/// point instead.
		/// </summary>
		public void CallCoreAndSendMessageEnter(Transform _exitPoint = null)
		{
            if (_messageType == A_ZoneTriggerMessageType.None)                { return; }

			#region Sell Car
			if(_messageType == A_ZoneTriggerMessageType.SellCar)
			{
				if(RenroRix_tool_vars.GetCore().CurVehicle == null) { return; }
                RenroRix_tool_vars.GetCore().GARAGE._exitJunkyardPoint = _exitPoint;
                RenroRix_tool_vars.GetCore().CONFIRM_NOTIFY.ShowNotify(A_ConfirmNotifyType.SellCar);
			}
			#endregion 

			#region StoreCar Car
			if(_messageType == A_ZoneTriggerMessageType.StoreCar)
			{
				if(RenroRix_tool_vars.GetCore().CurVehicle == null) { return; }
                // StoreCar only prompts when the current vehicle's CAR_ITEM.itsMeCar is false.
                // Otherwise nothing happens.
                if (RenroRix_tool_vars.GetCore().CurVehicle.CAR_ITEM.itsMeCar == false)
                {
                    RenroRix_tool_vars.GetCore().GARAGE._exitJunkyardPoint = null;
                    RenroRix_tool_vars.GetCore().CONFIRM_NOTIFY.ShowNotify(A_ConfirmNotifyType.StoreCar);
                }
			}
			#endregion

			#region Scrap Car
			if(_messageType == A_ZoneTriggerMessageType.ScrapCar)
			{
				if(RenroRix_tool_vars.GetCore().CurVehicle == null) { return; }
                RenroRix_tool_vars.GetCore().GARAGE._exitJunkyardPoint = _exitPoint;
                RenroRix_tool_vars.GetCore().CONFIRM_NOTIFY.ShowNotify(A_ConfirmNotifyType.ScrapCar);
			}
			#endregion 

			#region DeliveryCarTruck
			if(_messageType == A_ZoneTriggerMessageType.DeliveryCarTruck)
			{
				if(RenroRix_tool_vars.GetCore().CurVehicle == null) { return; }
				// The delivery prompt appears only for vehicles whose item subfamily is
				// DeliveryCarTruck.
				if(RenroRix_tool_vars.GetCore().CurVehicle.CAR_ITEM.ITEM_DATA._itemSubFamily != _item_subFamily.DeliveryCarTruck) { return; }
                RenroRix_tool_vars.GetCore().GARAGE._exitJunkyardPoint = null;
                RenroRix_tool_vars.GetCore().CONFIRM_NOTIFY.ShowNotify(A_ConfirmNotifyType.DeliveryCarTruck);
			}
			#endregion 
		}

		public void CallCoreAndSendMessageExit()
		{
            if(_messageType == A_ZoneTriggerMessageType.None)               { return; }
            // For every type except None, the stored exit point is cleared before the vehicle
            // checks, so it resets even when no vehicle is current.
            RenroRix_tool_vars.GetCore().GARAGE._exitJunkyardPoint = null;

            #region Sell Car
            if (_messageType == A_ZoneTriggerMessageType.SellCar)
            {
                if(RenroRix_tool_vars.GetCore().CurVehicle == null) { return; }

                RenroRix_tool_vars.GetCore().CONFIRM_NOTIFY.HideNotify();
            }
            #endregion

            #region StoreCar Car
            if (_messageType == A_ZoneTriggerMessageType.StoreCar)
            {
                if (RenroRix_tool_vars.GetCore().CurVehicle == null) { return; }
                RenroRix_tool_vars.GetCore().CONFIRM_NOTIFY.HideNotify();
            }
            #endregion

            #region Scrap Car
            if (_messageType == A_ZoneTriggerMessageType.ScrapCar)
            {
				if(RenroRix_tool_vars.GetCore().CurVehicle == null) { return; }
                RenroRix_tool_vars.GetCore().CONFIRM_NOTIFY.HideNotify();
            }
            #endregion 

            #region DeliveryCarTruck
            if (_messageType == A_ZoneTriggerMessageType.DeliveryCarTruck)
            {
                if(RenroRix_tool_vars.GetCore().CurVehicle == null) { return; }
                if (RenroRix_tool_vars.GetCore().CurVehicle.CAR_ITEM.ITEM_DATA._itemSubFamily != _item_subFamily.DeliveryCarTruck) { return; }
                RenroRix_tool_vars.GetCore().CONFIRM_NOTIFY.HideNotify();
            }
            #endregion 
        }

        /// <summary>
        /// Every Exit invocation after this call runs the added listener, and each call adds one
        /// more.
        /// </summary>
        public void CreateAiDestroyEnemyExitEvent()
        {
            // Looks for A_AI_Base two levels up, on the grandparent. It requires this transform to
            // have both a parent and a grandparent.
            A_AI_Base AI = transform.parent.parent.GetComponent<A_AI_Base>();

            if(AI != null)
            {
                AI._dieCheckDistanceUpdate = true;
                // The Contains check keeps the corpse list free of duplicates when this is called
                // more than once.
                if (!RenroRix_tool_vars.GetCore().ENV.CORPSES.Contains(AI.gameObject))
                {
                    RenroRix_tool_vars.GetCore().ENV.CORPSES.Add(AI.gameObject);
                }

                // The lambda captures AI and, when Exit fires, destroys the enemy and then its
                // corpse.
                Exit.AddListener(() =>
                {
                    AI.DestroyEnemy();
                    AI.DestroyEnemyCorpse();
                });
            }
        }

        #endregion
    }
}
