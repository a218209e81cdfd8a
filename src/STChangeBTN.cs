/*
 * Switches between Vuforia cloud recognition and the STCarmera object. isVuforia starts true, so
 * the first click closes cloud recognition and shows STCarmera.
 */
using UnityEngine;



public class STChangeBTN : MonoBehaviour {
		public GameObject STCarmera;

    private bool isVuforia=true; 

	void Start () {
        
	}
		

    public void ClickSTChangeBTN()  
	{
		isVuforia = !isVuforia;
		if (isVuforia) {
			VuforiaScanManager.OpenCloudReco ();
			STCarmera.SetActive (false);
		}else{
			VuforiaScanManager.CloseCloudReco ();
			STCarmera.SetActive (true);
		}
	}
		
}
