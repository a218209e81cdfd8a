/*
 * Starts the device location service and copies its latest latitude and longitude into public
 * fields every frame. Other scripts reach the last awakened instance through the static _instance.
 */
using UnityEngine;

public class GetPhonePosition : MonoBehaviour {    
    public static GetPhonePosition _instance;   
    public float longitude;
    public float latitude;
    private void Awake()
    {
        _instance = this;
    }

	// Use this for initialization
	void Start () 
    {
        // Desired accuracy and update distance are both 10 metres.
        Input.location.Start(10f,10f);
	}
	
	// Update is called once per frame
	void Update () 
    {
	if(Input.location.status == LocationServiceStatus.Initializing
		|| Input.location.status == LocationServiceStatus.Running)
        {
           latitude = Input.location.lastData.latitude;
           longitude = Input.location.lastData.longitude;
		}
	}
}
