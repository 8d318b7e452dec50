/*
 * Asks the player to confirm an action on the current vehicle: selling it, scrapping it, storing
 * it in the garage or delivering it. On confirmation, the vehicle goes to the matching garage
 * call. ShowNotify records the pending type in _currentType, fills the title and description, and
 * raises NotifiShowEvent. ClickNotifyYES carries out the pending type through FinishNotify, while
 * ClickNotifyNO and HideNotify drop it. For the four vehicle types, a coroutine also keeps the
 * vehicle out of the player's control for two seconds, and Update reapplies that lock while
 * StopCar is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace A_Game
{
    public class A_ConfirmNotify : MonoBehaviour
    {
        [Header("Setup")]
        public A_Core.A_Game_UIEvent NotifiShowEvent;

        [Header("UI")]
        public GameObject Notify_Container;
        public Text UI_Title;
        public Text UI_Description;
        /// <summary>
        /// Action awaiting confirmation. None means confirming only closes the container.
        /// </summary>
        public A_ConfirmNotifyType _currentType = A_ConfirmNotifyType.None;

        [Header("Runtime")]
        public bool StopCar = false;

        void Update()
        {
            // This is set every frame, so control stays off for the whole wait and not just the
            // first frame. If there is no vehicle, nothing happens.
            if (StopCar)
            {
                if (RenroRix_tool_vars.GetCore().CurVehicle == null) { return; }

                RenroRix_tool_vars.GetCore().CurVehicle._controller.canControl = false;
            }
        }

        public void ShowNotify(A_ConfirmNotifyType _type)
        {
            _currentType = _type;

            if (_currentType == A_ConfirmNotifyType.SellCar)
            {
                UI_Title.text = "Sell this vehicle?".ToUpper();
                // The sale price is computed by the vehicle's item data from the current vehicle
                // itself.
                UI_Description.text = "This car can be sold for " + RenroRix_tool_vars.GetCore().CurVehicle.CAR_ITEM.ITEM_DATA.GetCarSellValue(RenroRix_tool_vars.GetCore().CurVehicle) + " credits.";
                StartCoroutine(StopCarWait());
            }

            if (_currentType == A_ConfirmNotifyType.ScrapCar)
            {
                UI_Title.text = "Disassemble this vehicle?".ToUpper();
                UI_Description.text = "This car can be disassembled into spare parts.";
                StartCoroutine(StopCarWait());
            }

            if (_currentType == A_ConfirmNotifyType.StoreCar)
            {
                UI_Title.text = "Store the vehicle in the garage?".ToUpper();
                UI_Description.text = "If you have free space in the garage, it is possible to store this car here for further use.";
                StartCoroutine(StopCarWait());
            }

            if (_currentType == A_ConfirmNotifyType.DeliveryCarTruck)
            {
                UI_Title.text = "Deliver this car to this place?".ToUpper();
                UI_Description.text = "You will receive useful raw materials.";
                StartCoroutine(StopCarWait());
            }

            // The show event fires for every type, including None, in which case the title and
            // description keep their previous text.
            NotifiShowEvent.Invoke();
        }

        public void HideNotify()
        {
            ClickNotifyNO();
        }

        public void ClickNotifyYES()
        {
            FinishNotify();
        }

        public void ClickNotifyNO()
        {
            _currentType = A_ConfirmNotifyType.None;
            Notify_Container.SetActive(false);
        }

        void FinishNotify()
        {
            if(_currentType == A_ConfirmNotifyType.None)
            {
                Notify_Container.SetActive(false);
                return;
            }

            // Selling and scrapping share one garage call, which receives the vehicle's garage
            // slot and tells the two apart by the type.
            if (_currentType == A_ConfirmNotifyType.SellCar || _currentType == A_ConfirmNotifyType.ScrapCar)
            {
                RenroRix_tool_vars.GetCore().GARAGE.SellScrapCar(RenroRix_tool_vars.GetCore().CurVehicle.GarageSlot, _currentType);
            }

            if (_currentType == A_ConfirmNotifyType.StoreCar)
            {
                RenroRix_tool_vars.GetCore().GARAGE.StoreCar(RenroRix_tool_vars.GetCore().CurVehicle);
            }

            if (_currentType == A_ConfirmNotifyType.DeliveryCarTruck)
            {
                RenroRix_tool_vars.GetCore().GARAGE.DeliveryCar(RenroRix_tool_vars.GetCore().CurVehicle);
            }

            // The pending type is reset after acting, so a second confirm without a new ShowNotify
            // only closes the container.
            _currentType = A_ConfirmNotifyType.None;
            Notify_Container.SetActive(false);
        }

        /// <summary>
        /// After two seconds this clears StopCar and gives control back if a vehicle is still
        /// current.
        /// </summary>
        IEnumerator StopCarWait()
        {
            StopCar = true;

            yield return RenroRix_tool_vars.WAIT_2_SEC;

            StopCar = false;
            if(RenroRix_tool_vars.GetCore().CurVehicle != null)
            {
                RenroRix_tool_vars.GetCore().CurVehicle._controller.canControl = true;
            }
        }
    }
}
