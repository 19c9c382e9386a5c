/*
 * Rebinds four gamepad actions. KeySelect highlights a slot and arms capture. Update then takes
 * the next KeyCode pressed, shows its name on that slot, stores it in save.controllers.gamepad and
 * saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gamepad : MonoBehaviour {

    public Color highLight;
    public Color nuetral;
    private int keyIndex;
    private bool isSelect;
    Image[] keys = new Image[4];
    private Save save;

    private void Start () {
        save = FindObjectOfType<Save>();
        for (int i = 0; i < keys.Length; i++) {
            // Slots 0–3 map in order to gadget, jump, fire and player, so the child order under
            // BtnOpt must match the switch in Update.
            keys[i] = transform.Find("GamePad/BtnOpt").GetChild(i).GetComponent<Image>();
        }
	}
	
	void Update () {
        if (isSelect) {
            // Every KeyCode value is checked each frame, but only while a slot is armed.
            foreach (KeyCode key in System.Enum.GetValues(typeof(KeyCode))) {

                if (Input.GetKeyDown(key)) {
                    keys[keyIndex].transform.GetChild(0).GetComponent<Text>().text = key.ToString();
                    keys[keyIndex].color = nuetral;
                    isSelect = false;
                    switch (keyIndex) {
                        case 0: save.controllers.gamepad.gadget = key; break;
                        case 1: save.controllers.gamepad.jump = key; break;
                        case 2: save.controllers.gamepad.fire = key; break;
                        case 3: save.controllers.gamepad.player = key; break;
                    }
                    save.SaveData();

                }
            }
        }
	}

    /// <summary>
    /// index must be 0–3. All slots are reset to neutral first, so only the chosen one stays
    /// highlighted.
    /// </summary>
    public void KeySelect (int index) {
        keyIndex = index;
        isSelect = true;
        for (int i = 0; i < keys.Length; i++) {
            keys[i].color = nuetral;
        }
        keys[index].color = highLight;
    }
}
