/*
 * Drives the in-game HUD and passes input to the player. Start caches the Save, Player and
 * PlayerController, records each bar's full width, and tints the gadget visuals with the world
 * colour. Each physics step, PlayerStats drains gadget charge while the gadget is active and eases
 * the gadget, health and ammo bars toward their ratios. Update turns the configured gadget key
 * into calls to that world's gadget. GetSetItems must run before PlayerStats, which reads the
 * cached references and maxSize.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerUI : MonoBehaviour
{
    public HudAssets gadget;
    public HudAssets health;
    public HudAssets ammo;
    private Text money;
    private Text emps;
    private Player player;
    private PlayerController playercont;
    /// <summary>
    /// Gadget charge, clamped to 0–1 by GadCharge; feul and feulMaxed are recomputed from it every
    /// physics step.
    /// </summary>
    public float GadVal;
    public bool gadEnabled;
    public bool gadActive;
    public bool feul;
    public bool feulMaxed;
    public PlayerUIAssets[] assets;
    public Sprite[] ammos;
    private Save save;

    void Start()
    {
        GetSetItems();
        PlayerStats();
    }

    void Update()
    {
        // Only the binding for the active controller type counts; a Touchpad type matches neither
        // branch.
        KeyCode key = save.controllers.keyboard.gadget;
        KeyCode pad = save.controllers.gamepad.gadget;
        bool isKey = (save.controllers.contType == ControllerType.Keyboard);
        bool isPad = (save.controllers.contType == ControllerType.Gamepad);

        // Press is checked before release, so if both happen in one frame only the press is sent.
        if((Input.GetKeyDown(key) && isKey) || (Input.GetKeyDown(pad) && isPad)){ 
            Gadget(true); 
        }else if((Input.GetKeyUp(key) && isKey) || (Input.GetKeyUp(pad) && isPad)){     
            Gadget(false); 
        }
    }

    void FixedUpdate()
    {
        PlayerStats();
    }

    public void Run(int dir)
    {
        playercont.direction = new Vector2(dir, playercont.direction.y);
    }
    public void Point(int dir)
    {
        playercont.Point(dir);
    }
    public void Jump(bool jump)
    {
        playercont.jump = jump;
    }
    public void Fire(bool isFire)
    {
        playercont.Fire(isFire);
    }
    public void Gadget(bool active)
    {
        if(gadEnabled)
        {
            // Worlds 0, 1 and 3 act only on press, while the others also get the release, so they
            // run while the key is held. Worlds 2 and 4 share the jet pack, and any other world
            // index does nothing.
            switch(save.world)
            {
                case 0: if(active) { FindObjectOfType<Invisibility>().Invisiblity(); } break;
                case 1: if(active) { FindObjectOfType<AntiGravity>().GavitySwitch(); } break;
                case 2: FindObjectOfType<JetPack>().Fly(active); break;
                case 3: if(active) { FindObjectOfType<Psionics>().PsionicSpawn(); } break;
                case 4: FindObjectOfType<JetPack>().Fly(active); break;
                case 5: FindObjectOfType<Morphing>().Morph(active); break;
                case 6: FindObjectOfType<SizeManipulation>().SizeShift(active); break;
                case 7: FindObjectOfType<TimeWatch>().TimeShift(active); break;
            }
        }       
    }

    private void GetSetItems()
    {
        save = FindObjectOfType<Save>();
        player = FindObjectOfType<Player>();
        playercont = FindObjectOfType<PlayerController>();


        GadVal = 0;

        HudAssets[] huds = new HudAssets[3] {gadget, health, ammo};
        for (int i = 0; i < huds.Length; i++)
        {
            // The editor width becomes the full-bar size that SetSize scales from.
            huds[i].maxSize = huds[i].icon.GetComponent<RectTransform>().sizeDelta.x;
        }

        money = transform.Find("Head/Money/Value").GetComponent<Text>();
        emps = transform.Find("Head/EMP/Value").GetComponent<Text>();

        
        Color col = save.gad[save.world].col;
        gadget.icon.color = col;
        SpriteRenderer glow = player.transform.Find("Gadget/Glow").GetComponent<SpriteRenderer>();
        TrailRenderer trail = player.transform.Find("Gadget/Trail").GetComponent<TrailRenderer>();
        glow.color = new Color(col.r, col.g, col.b, glow.color.a);
        trail.startColor = new Color(col.r, col.g, col.b, trail.startColor.a);
        trail.endColor = new Color(col.r, col.g, col.b, trail.endColor.a);
        
    }
    public void GadCharge(float rate)
    {
        // Scaled by frame time, so at rate -0.5 the charge falls 0.05 per second: 20 seconds from
        // full to empty.
        GadVal += (Time.deltaTime) * rate * 0.1F;
        if(GadVal <= 0) {GadVal = 0;} else if(GadVal >= 1) {GadVal = 1;}
    }
    private void SetSize(HudAssets hud, float min, float max)
    {
        // Here min is the current value and max the full value. With minSize 10, maxSize 110 and
        // value 0.5 of 1, size is 10 + 100 × 0.5 = 60.
        float percentage = min / max;
        float size = ((hud.maxSize - hud.minSize) * percentage) + hud.minSize;

        RectTransform rectTran = hud.icon.GetComponent<RectTransform>();
        // Lerping by save.speed on each call eases the width toward the target instead of jumping.
        rectTran.sizeDelta = Vector2.Lerp(rectTran.sizeDelta, new Vector2(size, rectTran.sizeDelta.y), save.speed);
    }
    private void PlayerStats()
    {
        if(gadActive && gadEnabled)
        {
            GadCharge(-0.5F);
        }
        
        feul = (GadVal > 0);
        feulMaxed = (GadVal >= 1);
        
        SetSize(gadget, GadVal, 1);
        player.transform.Find("Gadget/Glow").gameObject.SetActive(gadActive);

        SetSize(health, player.health.value, player.stats.current.health);
        // Fades from red at zero health to the world's full-health colour at maximum.
        health.icon.color = Color.Lerp(new Color(1, 0, 0, 1), assets[save.world].healthFull, (float)player.health.value / (float)player.stats.current.health);

        SetSize(ammo, player.ammo.value, player.maxAmmo);
        // The sprite is chosen by how many rounds are missing. With maxAmmo 5 and 3 left it is
        // ammos[2]; once the gap reaches the sprite count, the last sprite is used.
        if(player.maxAmmo - player.ammo.value < ammos.Length)
        {
            ammo.icon.sprite = ammos[player.maxAmmo - player.ammo.value];
        }
        else
        {
            ammo.icon.sprite = ammos[ammos.Length - 1];
        }


        money.text = save.upgrades.money.ToString();
        emps.text = save.upgrades.emps.ToString();
    }

    
    public void AssignHud()
    {
        // save.player picks one of the world's two HUD sets by index 0 or 1.
        PlayerHud[] huds = new PlayerHud[2]{assets[save.world].dan, assets[save.world].mec};
        transform.Find("Head/Hud/Icon").GetComponent<Image>().sprite = huds[save.player].hud;
        ammo.icon.color = huds[save.player].ammoCol;
    }

    public void Tools(ToolAssets[] tools, bool active)
    {
        Transform selection = player.transform.Find("Gadget/Tools");
        selection.GetComponent<Animator>().SetBool("Active", active);
        player.transform.Find("Gadget/Glow").gameObject.SetActive(active);
        playercont.stationary = active;
        
        // The i-th child of Tools takes the i-th tool's animator and glow, so Tools needs at least
        // as many children as there are tools.
        for (int i = 0; i < tools.Length; i++)
        {
            selection.GetChild(i).GetComponent<Animator>().runtimeAnimatorController = tools[i].anim;
            selection.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().color = tools[i].glow;
        }
        
    }
}

[System.Serializable]
public class HudAssets
{
    public Image icon;
    public float minSize;
    public float maxSize;
}
