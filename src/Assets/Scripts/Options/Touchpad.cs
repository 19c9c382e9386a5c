/*
 * Applies the three touch-control sliders. SliderVal writes the changed slider's value into
 * save.controllers.touchpad. It then recolours every child of playerButtons with the chosen
 * palette colour and alpha, rescales the group and saves.
 */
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
        float val = Levels[index].value;
        if (index == 0) {
            save.controllers.touchpad.alpha = val;
        }
        else if (index == 1) {
            // The colour slider value is truncated to an index into assets, so the slider range
            // must stay below assets.Length.
            save.controllers.touchpad.color = (int)val;
        }
        else {
            save.controllers.touchpad.size = val;
        }

        TouchVal touch = save.controllers.touchpad;
        Color col = assets[touch.color].col;
        for (int i = 0; i < playerButtons.childCount; i++) {
            playerButtons.GetChild(i).GetComponent<Image>().color = new Color(col.r, col.g, col.b, touch.alpha);
        }
        playerButtons.localScale = new Vector3(touch.size, touch.size, 1);
        save.SaveData();
    }
}
