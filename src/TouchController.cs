using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class TouchController : MonoBehaviour
{
    // Use this for initialization
	void Start ()
    {
        // The drag runs from Start while the button is still held; Unity also runs OnMouseDown on each
        // press on this object's collider.
        StartCoroutine(OnMouseDown());
    }
	
    IEnumerator OnMouseDown()
    {
        //Cahce Data 
        Vector3 ScreenSpace = Camera.main.WorldToScreenPoint(transform.position);
        // Keeping the grab offset moves the object with the pointer instead of snapping its centre
        // to it. Reusing ScreenSpace.z keeps its camera depth.
        Vector3 offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z));
        Debug.Log("down");
        // The drag ends when the button is released or the pointer is over UI.
        while (Input.GetMouseButton(0) && !EventSystem.current.IsPointerOverGameObject())
        {
            Debug.Log("asdasdas");
            
            //keep Tracking mouse Position;
            Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z);
            Vector3 CurPosition = Camera.main.ScreenToWorldPoint(curScreenSpace) + offset;
            transform.position = CurPosition;

            //Program Pause wait for Next Frame
            yield return new WaitForFixedUpdate();

        }
    }
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Debug.Log(EventSystem.current.gameObject.name);
            if (EventSystem.current.IsPointerOverGameObject())
            {
                Debug.Log("当前触摸在UI上");
            }
            else
            {

                Debug.Log("当前没有触摸在UI上");
            }
        }
    }
}
