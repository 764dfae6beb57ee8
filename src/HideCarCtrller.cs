/*
 * Shows or hides a car display. SetState makes the background and timer text white or fully
 * transparent and switches the car object on or off.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class HideCarCtrller : MonoBehaviour
    {
        public Image imgBG;
        public Text txtTime;
        public GameObject objCar;

        public void SetState(bool state)
        {
            imgBG.color = state ? Color.white : Color.clear;
            txtTime.color = state ? Color.white : Color.clear;
            objCar.SetActive(state);
        }
    }
}
