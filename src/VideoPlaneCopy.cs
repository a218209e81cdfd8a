/*
 * Highlights a video plane while it is pressed. Each frame, a held primary button or touch is cast
 * as a ray from ARCamera/Camera. A hit on the object named VideoPlaneCopy gives shang, xia, zuo
 * and you the showMaterials and shows the particle object. Letting go restores oldMaterials and
 * hides the particles.
 */
using UnityEngine;

public class VideoPlaneCopy : MonoBehaviour {

    public GameObject shang;

    public GameObject xia;

    public GameObject zuo;

    public GameObject you;

    public Material showMaterials;

    public Material oldMaterials;

    public GameObject particlePretab;

    bool pressed;

    Vector3 touchPos;

    void Start()
    {
        // Hidden at start so the particles appear only during a press.
        particlePretab.SetActive(false);
    }

    void Update()
    {
        //还是需要点击屏幕操作
        // pressed holds while the screen is pressed, at touchPos.
        pressed = Input.GetMouseButton(0);
        touchPos = Input.mousePosition;
        if (pressed)
        {
            Ray ray = GameObject.Find("ARCamera/Camera").GetComponent<Camera>().ScreenPointToRay(touchPos);
            RaycastHit hit;
            // The ray reaches 10000 units; a press that misses the plane keeps whatever materials
            // are already set until release.
            if (Physics.Raycast(ray, out hit, 10000))
            {
                if (hit.collider.gameObject.name == "VideoPlaneCopy")
                {
                    OnClickPlane();
                }
            }
        }
        else
        {
            ShowOldMaterial();
        }
    }

    public void OnClickPlane()
    {
        shang.GetComponent<MeshRenderer>().material = showMaterials;
        xia.GetComponent<MeshRenderer>().material = showMaterials;
        zuo.GetComponent<MeshRenderer>().material = showMaterials;
        you.GetComponent<MeshRenderer>().material = showMaterials;
        particlePretab.SetActive(true);
        // The particle object copies this object's local scale on every hit.
        particlePretab.transform.localScale = gameObject.transform.localScale;
    }

    public void ShowOldMaterial()
    {
        shang.GetComponent<MeshRenderer>().material = oldMaterials;
        xia.GetComponent<MeshRenderer>().material = oldMaterials;
        zuo.GetComponent<MeshRenderer>().material = oldMaterials;
        you.GetComponent<MeshRenderer>().material = oldMaterials;
        particlePretab.SetActive(false);
    }
}
