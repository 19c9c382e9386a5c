using UnityEngine;

public class Parallaxing : MonoBehaviour
{

    public GameObject background;
    GameObject[] backgrounds;

    float[] parallaxScales;
    public float smoothing = 0.5f;      // the value of smoothing you'd like applied to the parallax effect

    Transform cam;                      // the transform of the camera
    Vector3 previousCamPos;             // a position marker for how the camera has moved since the last frame



    void Start()
    {
        cam = Camera.main.transform;             // setting up reference to the main camera's transform
        previousCamPos = cam.position;           // the previous frame's position is the camera's start position

        backgrounds = new GameObject[background.transform.childCount];
        parallaxScales = new float[backgrounds.Length];

        for (int i = 0; i < backgrounds.Length; i++)
        {
            backgrounds[i] = background.transform.GetChild(i).gameObject;
            parallaxScales[i] = backgrounds[i].transform.position.z * -1;
        }
    }



    void FixedUpdate()
    {
        for (int i = 0; i < backgrounds.Length; i++){
            float parallax = (previousCamPos.x - cam.position.x) * parallaxScales[i];

            float backgroundTargetPosX = backgrounds[i].transform.position.x + parallax;

            Vector3 backgroundTargetPos = new Vector3(backgroundTargetPosX, backgrounds[i].transform.position.y, backgrounds[i].transform.position.z);

            backgrounds[i].transform.position = Vector3.Lerp(backgrounds[i].transform.position, backgroundTargetPos, smoothing * Time.deltaTime);
        }
        
        previousCamPos = cam.position;
    }
}
