using UnityEngine;
using UnityEngine.UI;

public class Touchpad : MonoBehaviour {

    private Save save;
    public TouchpadAssets[] assets;
    public RectTransform playerButtons;
    public Slider[] Levels = new Slider[3];

    private void Start() {
        save = FindObjectOfType<Save>();
    }

    public void SliderVal (int index) {
    }
}
