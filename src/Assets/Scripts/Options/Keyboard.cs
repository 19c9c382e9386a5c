using UnityEngine;
using UnityEngine.UI;


public class Keyboard : MonoBehaviour {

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
            contBtns[i] = transform.Find("KeyBoard/KeyOpt/Button").GetChild(i).gameObject;
            contBtns[i+4] = transform.Find("KeyBoard/KeyOpt").GetChild(i).gameObject;
        }
        Direction(0);
        KeyRelease();

    }
    void Update() {
        KeyCheck();
    }
        
    private void KeyCheck() {

        for (int i = 0; i < contBtns.Length; i++) {
        }

    }

    void OnGUI() {

        if (iskeyChange) {

            Event evt = Event.current;

            if (evt.isKey) {
                if (evt.keyCode == KeyCode.Escape) {
                    KeyRelease();
                    iskeyChange = false;
                }
                else {
                    if (iskeyChange) {
                        SetKey(keyNum, evt.keyCode, nuetral);
                    }
                }
            }
        } 
    }

    public void Direction (int next) {
    }

    private void DirectionKeys (KeyCode up, KeyCode down, KeyCode left, KeyCode right, bool isArrow) {
        KeyCode[] dirKeys = new KeyCode[] { up, down, left, right };

        for (int i = 0; i < 4; i++) {
            SetKey(i, dirKeys[i], highlight);
            contBtns[i].transform.GetChild(2).gameObject.SetActive(isArrow);
            contBtns[i].transform.GetChild(0).gameObject.SetActive(!isArrow);
        }
    }

    public void KeyRelease() {
        for (int i = 0; i < contBtns.Length; i++) {
            contBtns[i].GetComponent<Image>().color = nuetral;
        }
    }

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
    }

    public void Default () {
        KeyCode[] keys = new KeyCode[]{ KeyCode.K, KeyCode.J, KeyCode.H, KeyCode.E };
        Direction(0);
        for (int i = 0; i < 4; i++) {
            SetKey(i+4, keys[i], highlight);
        }
    }
}
