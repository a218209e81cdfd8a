/*
 * Tells a tap from a long press on a UI element. Pointer down starts a timer, and Update advances
 * it each frame while the pointer is held. After LONG_PRESS_TIME seconds it fires onLongPress once
 * and marks the press as long. The click that follows the release is then suppressed.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CFramework
{
    /// <summary>
    /// A click calls onClick; held for LONG_PRESS_TIME it calls onLongPress instead.
    /// </summary>
    public class UIButton : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
    {
        const float LONG_PRESS_TIME = 0.5f;

        public Action<GameObject> onClick;

        public Action<GameObject> onLongPress;

        bool pressed;

        bool longPressed;

        float pressTime;

        public void OnPointerDown(PointerEventData eventData)
        {
            pressed = true;
            // Each new press clears the long flag, so a later short tap clicks again.
            longPressed = false;
            pressTime = 0;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            pressed = false;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!longPressed && null != onClick)
            {
                onClick(gameObject);
            }
        }

        void Update()
        {
            if (!pressed || longPressed)
            {
                return;
            }
            pressTime += Time.deltaTime;
            // At 60 frames a second, the timer passes 0.5 after about 30 frames of holding.
            if (pressTime >= LONG_PRESS_TIME)
            {
                longPressed = true;
                if (null != onLongPress)
                {
                    onLongPress(gameObject);
                }
            }
        }
    }
}
