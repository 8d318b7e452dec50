/*
 * Moves the opened "Dropdown List" child's canvas onto the configured sorting layer, and does
 * nothing when that child is absent.
 */
using UnityEngine;

public class DropDownFix : MonoBehaviour
{
    public string sortingLayer = "UI";

    public void OnDropDownClicked()
    {
        Transform dropDown = transform.Find("Dropdown List");
        if (dropDown != null)
        {
            var canvas = dropDown.GetComponent<Canvas>();
            canvas.sortingLayerName = sortingLayer;
        } 
    }
}
