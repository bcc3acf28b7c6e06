/*
 * Exposes a pressed state for a UI element: pointer-down sets isHeld and pointer-up clears it, for
 * other code to poll.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class ButtonHold: MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool isHeld;
    public void OnPointerDown(PointerEventData pointerData)
    {
        isHeld = true;
    }

    public void OnPointerUp(PointerEventData pointerData)
    {
        isHeld = false;
    }

}
