/*
 * Fills the player help panel. ActionIndex pages through actionText with wraparound, formats each
 * page with the current control names, and sets the portrait and ability icon for the chosen
 * character and world. SetController builds those names from save.controllers as plain labels,
 * keyboard keys or gamepad keys, depending on contType. Captions writes the text and tints the
 * portrait, its frame and the ability icon.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InfoPlayer : MonoBehaviour {

    private Image playerIcon;
    private Image abilityIcon;
    private Image empIcon;
    private GameObject enclosure;
    public int playerIndex;
    private Pause pause;
    private Save save;
    public InfoAssets[] info;
    char[] pun;

    [TextArea]
    public string[] actionText;
    [TextArea]
    public string[] abilities;
    private string playerId;
    private Text playerName;
    private Text caption;
    private Shop shop;
    /// <summary>
    /// Takes the first seven children of Descript by index, one per control name.
    /// </summary>
    private Text[] powerLevel = new Text[7];
    private Image[] btns = new Image[4];
    private string[] buttons = new string[7];

    private void Start () {
        
        pun = "!@#$%^&*(){}[]<>/-+*=;:\',.?*|".ToCharArray();
        shop = FindObjectOfType<Shop>();
        pause = FindObjectOfType<Pause>();
        save = FindObjectOfType<Save>();
        string playerInfoPanel = "PlayerPanel/InfoPanel/";
        playerName = transform.Find(playerInfoPanel + "Descript/Name").GetComponent<Text>();
        caption = transform.Find(playerInfoPanel + "Descript/Caption").GetComponent<Text>();
        for (int i =0; i < powerLevel.Length;i++) {
            powerLevel[i] = transform.Find(playerInfoPanel+"Descript").transform.GetChild(i).GetComponent<Text>();

        }
        // The sprite order (enemies, player, misc, back) must match the child order under Buttons.
        Sprite[] btnsOpts = new Sprite[] { info[save.world].enemies, info[save.world].player, info[save.world].misc, info[save.world].back };
        for (int i = 0; i < btns.Length; i++) {
            btns[i] = transform.Find("Buttons").GetChild(i).GetComponent<Image>();
            btns[i].sprite = btnsOpts[i];
        }
        playerIcon = transform.Find(playerInfoPanel + "ImageEnclose/Player").GetComponent<Image>();
        enclosure = transform.Find(playerInfoPanel + "ImageEnclose").gameObject;
        abilityIcon = transform.Find(playerInfoPanel + "ImageEnclose/Ability").GetComponent<Image>();
        empIcon = transform.Find(playerInfoPanel + "ImageEnclose/Player/EMP").GetComponent<Image>();

        ActionIndex(0);
        
    }
    private string AddHeader(string label) {
        return label;
    }

    public void ActionIndex(int inc) {
        
        playerIndex += inc;
        // Rebuilds buttons on every call, so bindings changed on other panels appear the next time
        // a page is shown.
        SetController();

        // Wraps over actionText, so info[save.world].players needs at least as many entries. For
        // example, with 8 pages, -1 from page 0 gives page 7.
        if (playerIndex >= actionText.Length) {
            playerIndex = 0;
        }
        else if (playerIndex < 0) {
            playerIndex = actionText.Length - 1;
        }
        abilityIcon.sprite = info[save.world].players[playerIndex].ability;
        PlayerInfoAssets page = info[save.world].players[playerIndex];
        playerIcon.sprite = (save.player == 0) ? page.dan : page.mec;
        // buttons is the format argument array, so placeholders {0}–{6} in a page become the seven
        // control names. The full-brightness tints undo any dimming from an earlier page.
        Captions(string.Format(actionText[playerIndex], buttons), 1, 1, 1, 1, 1);
        // This runs after Captions, which always enables the icon, so PlayerUI.gadEnabled decides
        // whether the icon shows.
        abilityIcon.enabled = FindObjectOfType<PlayerUI>().gadEnabled;
        // If the world's gadget flag is off, page 0 shows the abilities text and dims the portrait
        // and frame to 0.4. If the flag is on, page 0 forces the ability icon visible.
        if (!save.gad[save.world].isGad) {
            if (playerIndex == 0) {
                Captions(abilities[save.world], 0.4f, 1, 0.4f, 0.4f, 1);
            }
        } else if (save.gad[save.world].isGad) {
            if (playerIndex == 0) {
                abilityIcon.enabled = true;
            }
        }

        enclosure.transform.GetChild(0).GetChild(0).GetComponent<Image>().enabled = false;
        // The portrait's first child is shown only on page 7 and hidden on every other page.
        if (playerIndex == 7) {
            enclosure.transform.GetChild(0).GetChild(0).GetComponent<Image>().enabled = true;
        }

        // Both arrays hold seven entries, and each SetController row has seven names.
        for (int i = 0; i < powerLevel.Length; i++) {
            powerLevel[i].text = buttons[i];
        }
    }

    private void Captions(string captiontxt,float shade,float alpha, float enclosureShade, float abilityShade, float abilityAlpha) {

        caption.text = captiontxt;
        enclosure.transform.GetChild(0).GetComponent<Image>().color = new Color(shade, shade, shade,alpha);
        enclosure.GetComponent<Image>().color = new Color(enclosureShade, enclosureShade, enclosureShade,1);
        enclosure.transform.GetChild(1).GetComponent<Image>().enabled = true;
        enclosure.transform.GetChild(1).GetComponent<Image>().color = new Color(abilityShade, abilityShade, abilityShade,abilityAlpha);
    }

    /// <summary>
    /// Row 0 holds fixed labels, row 1 the keyboard keys and row 2 the gamepad keys. The gamepad
    /// row uses stick labels for the directions.
    /// </summary>
    private void SetController() {
        KeyboardKeys k = save.controllers.keyboard;
        GameboardKeys g = save.controllers.gamepad;
        string[][] names = new string[][] {
            new string[] { "Up", "Down", "Left", "Right", "Gadget", "Jump", "Fire" },
            new string[] { k.up.ToString(), k.down.ToString(), k.left.ToString(), k.right.ToString(), k.gadget.ToString(), k.jump.ToString(), k.fire.ToString() },
            new string[] { "Stick Up", "Stick Down", "Stick Left", "Stick Right", g.gadget.ToString(), g.jump.ToString(), g.fire.ToString() }
        };
        // contType as an int selects the row, so it must be 0–2.
        buttons = names[(int)save.controllers.contType];
    }
}
