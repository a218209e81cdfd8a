/*
 * A radio-style toggle among siblings. Setting isOn to true first clears the flag of every sibling
 * UIToggle under the same parent, itself included, then sets its own. This leaves only this one
 * on. A click does this and then calls onClick.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CFramework
{
    /// <summary>
    /// One of a group of siblings: a click turns it on, the others off, and calls onClick.
    /// </summary>
    public class UIToggle : MonoBehaviour, IPointerClickHandler
    {
        public Action<GameObject> onClick;

        bool on;

        public bool isOn
        {
            get { return on; }
            set
            {
                // Turning a toggle off changes only that toggle, so every toggle in the group can
                // end up off.
                if (value && null != transform.parent)
                {
                    for (int i = 0; i < transform.parent.childCount; i++)
                    {
                        UIToggle toggle = transform.parent.GetChild(i).GetComponent<UIToggle>();
                        if (null != toggle)
                        {
                            toggle.on = false;
                        }
                    }
                }
                on = value;
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            isOn = true;
            if (null != onClick)
            {
                onClick(gameObject);
            }
        }
    }
}
