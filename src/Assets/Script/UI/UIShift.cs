/*
 * Animates a menu selector. Every frame, the main panel's position and colour, and an optional
 * highlight, ease toward the Rects entry at index. SetPos changes index, either flipping between
 * entries 0 and 1 in toggle mode or taking the given value. For a controller menu, it also stores
 * and saves the chosen controller type.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShift : MonoBehaviour
{
    public WorldSprite[] worldSprites;
    public Image[] imgs;
    public Rects[] rect;
    public RectTransform main;
    private Save save;
    public RectTransform select;
    public int index;
    public bool isController;
    public bool isToggle;
    private bool typeSwitch;

    void Start()
    {
        save = FindObjectOfType<Save>();
        SetImg();
    }

    void Update()
    {
        if(main.GetComponent<Image>())
        {
            Image col = main.GetComponent<Image>();
            col.color = Color.Lerp(col.color, rect[index].col, save.speed);
        }
        main.anchoredPosition = Vector2.Lerp(main.anchoredPosition, rect[index].pos, save.speed);
        if(select != null)
        {
            select.anchoredPosition = Vector2.Lerp(select.anchoredPosition, rect[index].btn.anchoredPosition, save.speed);
        }
    }

    public void SetPos(int idx)
    {
        if(isToggle)
        {
            typeSwitch = !typeSwitch;
            // Before the flip, the button at the old index gets its world icon. In toggle mode the
            // idx argument is ignored.
            rect[index].btn.GetComponent<Image>().sprite = worldSprites[save.world].icons[index];
            
            if(typeSwitch)
            {
                index = 1;
            }
            else
            {
                index = 0;
            }
        }
        else
        {
            index = idx;
        
            // idx is cast to ControllerType, so 0, 1 and 2 mean Touchpad, Keyboard and Gamepad.
            if(isController) { save.controllers.contType = (ControllerType)idx; save.SaveData();}
        }
    }

    private void SetImg()
    {
        if(isController) { index = (int)save.controllers.contType;}

        for (int i = 0; i < imgs.Length; i++)
        {
            imgs[i].sprite = worldSprites[save.world].icons[i];
        }
    }
}
[System.Serializable]
public struct Rects
{
    public RectTransform btn;
    public Vector2 pos;
    public Color col;
}
