/*
 * Runs the pause overlay: it toggles pause by slowing Time.timeScale, persists the music and sound
 * toggles, and switches between two player characters. Start toggles pause once, so the scene
 * opens paused, then applies the saved audio settings without flipping them. Each frame SetRects
 * eases every panel toward its in or out position. Escape and the character key route through
 * Paused and CharacterSelect, which update Save, the Player and the HUD together.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pause : MonoBehaviour {

    public bool ispaused;
    private Player player;
    private PlayerUI PUI;
    private Save save;
    public PauseAssets assets;
    public Pausegroup group;
    private Image pnlPause;
    private UIShift menu;
    public AudioClip pop;

    private void Start() {
        save = GetComponent<Save>();
        PUI = FindObjectOfType<PlayerUI>();
        player = FindObjectOfType<Player>();
        pnlPause = GetComponent<Image>();
        menu = transform.Find("Menu").GetComponent<UIShift>();
        assets.danSelect.sprite = assets.icons[save.world].dan;
        assets.mecSelect.sprite = assets.icons[save.world].mec;
        Paused();
        Mute(false);
        Sound(false);
    }
    void Update () {
        SetRects();

        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (group.pauseTop.deactive) {
                // On the character selection screen, Escape picks one of the two characters at
                // random (Range's int upper bound is exclusive).
                CharacterSelect(Random.Range(0, 2));
            }
            // Escape first returns a submenu to index 0, and only toggles pause from the root
            // menu.
            if (menu.index != 0) {
                menu.index = 0;
            }
            else {
                Paused();
            }
        }
        else if (Input.GetKeyDown(save.controllers.keyboard.player)) {
            Playerswitcher();
        }

    }

    public void Paused() {
        ispaused = !ispaused;
        if (ispaused) {
            // Any value other than 1 also stops PlayerController from reading input.
            Time.timeScale = 0.00001f;
        }
        else {
            Time.timeScale = 1;
        }
    }

    public void Mute(bool isSwitch) {

        // Passing false only repaints the icon from the saved value, while true flips it; the
        // result is written back and saved.
        save.music = Audio(isSwitch,save.music, assets.music, assets.icons[save.world].musicOn, assets.icons[save.world].musicOff);
        if (save.music) {
            GetComponent<AudioSource>().Play();
        } else {
            GetComponent<AudioSource>().Pause();
        }
        save.SaveData();
    }

    public void Sound(bool isSwitch) {
        save.sound = Audio(isSwitch, save.sound, assets.sound, assets.icons[save.world].soundOn, assets.icons[save.world].soundOff);
        save.SaveData();
    }



    private bool Audio(bool isSwitch, bool switcher, Image aud, Sprite on, Sprite off) {

        if (isSwitch) {
            // Flips the flag, then the icon is chosen from the resulting value.
            switcher =! switcher;
        }

        if (switcher) {
            aud.sprite = on;
        }
        else {
            aud.sprite = off;
        }
        return switcher;
    }
    public void Playerswitcher() {
        // Any index other than 0 switches to 0.
        if (save.player == 0) {
            CharacterSelect(1);
        }
        else {
            CharacterSelect(0);
        }
    }

    public void CharacterSelect(int idx) {

        save.player = idx;
        // Index 0 is the mec sprite and 1 is dan, matching save.player.
        Sprite[] playerSprite = new Sprite[] { assets.icons[save.world].mec, assets.icons[save.world].dan };
        assets.player.sprite = playerSprite[idx];
        player.AssignPlayer();
        PUI.AssignHud();

        // The pop plays only when switching from the visible pause panel, not when leaving the
        // selection screen.
        if (!group.pauseTop.deactive) {
            player.PlayerPop(pop);
        }
        group.pauseTop.deactive = group.pauseBottom.deactive = false;
        group.playerSelectHead.deactive = group.playerSelection.deactive = true;
    }
    private void SetRects() {

        // On Touchpad, the buttons panel is marked inactive on menu 3 or when unpaused; other
        // controller types never mark it inactive.
        group.buttons.deactive = (save.controllers.contType == ControllerType.Touchpad) && (menu.index == 3 || !ispaused);

        PauseRect[] rects = new PauseRect[] { group.pauseTop,group.pauseBottom,group.playerhud,group.buttons,group.playerSelectHead,group.playerSelection};
        for (int i =0; i < rects.Length; i++) {
            if (ispaused && !rects[i].deactive) {
                // The lerp factor is applied per frame without deltaTime, so panels still move
                // under the tiny timeScale. For example, a speed of 0.1 closes 10% of the
                // remaining gap each frame.
                rects[i].rect.anchoredPosition = Vector2.Lerp(rects[i].rect.anchoredPosition,new Vector2(0,rects[i].posIn),save.speed);
                // The backdrop alpha is lerped once per rect, toward 0.6 or 0 depending on that
                // rect, so it can move several steps in one frame.
                pnlPause.color = Color.Lerp(pnlPause.color,new Color(pnlPause.color.r,pnlPause.color.g,pnlPause.color.b,0.6f),save.speed);
            }
            else {
                rects[i].rect.anchoredPosition = Vector2.Lerp(rects[i].rect.anchoredPosition, new Vector2(0, rects[i].posOut), save.speed);
                pnlPause.color = Color.Lerp(pnlPause.color, new Color(pnlPause.color.r, pnlPause.color.g, pnlPause.color.b, 0), save.speed);
            }
        }
    }
}
