/*
 * Shows and edits keyboard bindings. Eight on-screen buttons light up while their bound key is
 * held. KeyChange arms a capture, and OnGUI completes it with the next key event. Direction cycles
 * the movement keys among three preset layouts. Every binding write goes through SetKey, which
 * stores the KeyCode in save.controllers.keyboard, relabels the button, ends capture, dismisses
 * the notification and saves.
 */
using UnityEngine;
using UnityEngine.UI;


public class Keyboard : MonoBehaviour {

    /// <summary>
    /// Slots 0–3 are the direction buttons and slots 4–7 are gadget, jump, fire and player,
    /// matching SetKey's switch and KeyCheck's array.
    /// </summary>
    private GameObject[] contBtns = new GameObject[8];
    private bool iskeyChange;
    private Save save;
    private int keyNum;
    private Notifications notify;
    private Color highlight = new Color(0, 255, 0, 255);
    private Color nuetral = new Color(255, 255, 255, 255);

    private void Start() {
        notify = FindObjectOfType<Notifications>();
        save = FindObjectOfType<Save>();
        for (int i = 0; i < 4; i++) {
            // Direction buttons sit under KeyOpt/Button. The other four are the first four
            // children of KeyOpt itself.
            contBtns[i] = transform.Find("KeyBoard/KeyOpt/Button").GetChild(i).gameObject;
            contBtns[i+4] = transform.Find("KeyBoard/KeyOpt").GetChild(i).gameObject;
        }
        // Direction(0) reapplies the saved layout and highlights the direction buttons through
        // SetKey. KeyRelease then returns all eight buttons to neutral.
        Direction(0);
        KeyRelease();

    }
    void Update() {
        KeyCheck();
    }
        
    private void KeyCheck() {
        KeyboardKeys k = save.controllers.keyboard;
        // The order matches the contBtns slots, so index i lights the button of the key bound to
        // slot i.
        KeyCode[] keys = new KeyCode[] { k.up, k.down, k.left, k.right, k.gadget, k.jump, k.fire, k.player };

        for (int i = 0; i < contBtns.Length; i++) {
            if (!iskeyChange) {
                // While a capture is armed, held-key highlighting pauses so the selected button
                // stays lit.
                contBtns[i].GetComponent<Image>().color = Input.GetKey(keys[i]) ? highlight : nuetral;
            }
        }

    }

    void OnGUI() {

        if (iskeyChange) {

            Event evt = Event.current;

            if (evt.isKey) {
                // Escape cancels the capture instead of being bound, so Escape can't be assigned
                // here.
                if (evt.keyCode == KeyCode.Escape) {
                    KeyRelease();
                    notify.NotifyRelease();
                    iskeyChange = false;
                }
                else {
                    if (iskeyChange) {
                        // SetKey clears iskeyChange, so later key events are ignored until
                        // KeyChange arms again.
                        SetKey(keyNum, evt.keyCode, nuetral);
                    }
                }
            }
        } 
    }

    public void Direction (int next) {
        KeyCode[][] combos = new KeyCode[][] {
            new KeyCode[] { KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D },
            new KeyCode[] { KeyCode.I, KeyCode.K, KeyCode.J, KeyCode.L },
            new KeyCode[] { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow }
        };
        // Adding combos.Length before the modulo keeps the result non-negative. For example, from
        // WASD (0) with next -1, (0 - 1 + 3) % 3 = 2 selects the arrows.
        int combo = ((int)save.controllers.keyboard.keyCombo + next + combos.Length) % combos.Length;
        save.controllers.keyboard.keyCombo = (KeyCombo)combo;
        KeyCode[] keys = combos[combo];
        DirectionKeys(keys[0], keys[1], keys[2], keys[3], (KeyCombo)combo == KeyCombo.Arrows);
    }

    private void DirectionKeys (KeyCode up, KeyCode down, KeyCode left, KeyCode right, bool isArrow) {
        KeyCode[] dirKeys = new KeyCode[] { up, down, left, right };

        for (int i = 0; i < 4; i++) {
            SetKey(i, dirKeys[i], highlight);
            // The arrow layout shows child 2 of each direction button and hides child 0, the text
            // label that SetKey writes.
            contBtns[i].transform.GetChild(2).gameObject.SetActive(isArrow);
            contBtns[i].transform.GetChild(0).gameObject.SetActive(!isArrow);
        }
    }

    public void KeyRelease() {
        for (int i = 0; i < contBtns.Length; i++) {
            contBtns[i].GetComponent<Image>().color = nuetral;
        }
    }

    /// <summary>
    /// This is a toggle: calling it again while capturing cancels the capture, even with a
    /// different index.
    /// </summary>
    public void KeyChange(int keyIndex) {
        iskeyChange = !iskeyChange;

        if (iskeyChange) {
            keyNum = keyIndex;
            KeyRelease();
            contBtns[keyIndex].GetComponent<Image>().color = highlight;
            notify.Notify("Press Any <color=#34FC26FF>key</color> to Change this Button", false, null);
        }
        else if (!iskeyChange) {
            
            KeyRelease();
            notify.NotifyRelease();
        }
    }

    private void SetKey (int index, KeyCode key, Color state) {
        switch (index) {
            case 0: save.controllers.keyboard.up = key; break;
            case 1: save.controllers.keyboard.down = key; break;
            case 2: save.controllers.keyboard.left = key; break;
            case 3: save.controllers.keyboard.right = key; break;
            case 4: save.controllers.keyboard.gadget = key; break;
            case 5: save.controllers.keyboard.jump = key; break;
            case 6: save.controllers.keyboard.fire = key; break;
            case 7: save.controllers.keyboard.player = key; break;
        }
        contBtns[index].transform.GetChild(0).GetComponent<Text>().text = key.ToString();
        contBtns[index].GetComponent<Image>().color = state;
        iskeyChange = false;
        notify.NotifyRelease();
        save.SaveData();
    }

    public void Default () {
        // Direction(0) keeps the current direction layout rather than resetting to WASD. These
        // four keys then go to slots 4–7.
        KeyCode[] keys = new KeyCode[]{ KeyCode.K, KeyCode.J, KeyCode.H, KeyCode.E };
        Direction(0);
        for (int i = 0; i < 4; i++) {
            SetKey(i+4, keys[i], highlight);
        }
    }
}
