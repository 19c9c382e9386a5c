/*
 * Runs the upgrade shop. At startup it builds one button per shop entry, loads the saved upgrade
 * levels and derives the player's current stats from them. Buttons follow one fixed order: six
 * levelled upgrades, then EMP, health refill and ammo refill. Select stores a button index for Buy
 * to use. Each purchase recomputes level fractions, prices and stats, writes the levels back to
 * the save and saves, while Update animates the level bars toward their fractions.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    public ShopItems items;
    public Transform upgrades;
    public GameObject shopButton;
    public UIShift menuShift;
    /// <summary>
    /// These are the same objects as the six levelled entries of items, so a change made here also
    /// shows in items; GetLevels fills the array.
    /// </summary>
    private UpgradeLevels[] levels;
    /// <summary>
    /// Button index set by Select: 0 to 5 pick a levelled upgrade, 6 to 8 a one-off item.
    /// </summary>
    private int index;

    private Player player;
    private Save save;
    private PlayerUI PUI;

    void Start()
    {
        player = FindObjectOfType<Player>();
        save = FindObjectOfType<Save>();
        PUI = FindObjectOfType<PlayerUI>();
        GetLevels();
    }

    void Update()
    {
        // Bars animate only while the menu is on screen index 2. Each frame the width moves
        // save.speed of the way toward maxslide times percentage; for example, maxslide 200 at 0.4
        // targets 80.
        if(menuShift.index == 2)
        {
            for (int i = 0; i < levels.Length; i++)
            {
                RectTransform slide = levels[i].slide;
                slide.sizeDelta = Vector2.Lerp(slide.sizeDelta, new Vector2(levels[i].maxslide * levels[i].percentage, slide.sizeDelta.y), save.speed);
            }
        }
        
        if(Input.GetKeyDown(KeyCode.P)) { SetColorImage(); }
    }

    public void Select(int idx)
    {
        index = idx;
    }
    public void Buy()
    {
        // Indices past the six levelled upgrades map to extras by subtracting levels.Length, so 6
        // is EMP, 7 health refill and 8 ammo refill.
        if (index >= levels.Length)
        {
            UpgradeFeatures[] extras = new UpgradeFeatures[3]{items.emp, items.healthRefill, items.ammoRefill};
            if (save.upgrades.money >= extras[index - levels.Length].price)
            {
                save.upgrades.money -= extras[index - levels.Length].price;
                // Index 6 adds an EMP charge, 7 passes Health the gap between max health and
                // present health, and 8 passes Ammo the gap to maxAmmo.
                if (index == 6) { save.upgrades.emps++; }
                else if (index == 7) { player.Health(player.stats.current.health - player.health.value); }
                else { player.Ammo(player.maxAmmo - player.ammo.value); }
            }
            // Saves whether or not the item was affordable.
            save.SaveData();
            return;
        }
        // A levelled upgrade is bought only below maxLevel and when affordable; SetLevels(index)
        // runs either way, so price, bar target and stats are recomputed and saved.
        if(levels[index].currentLevel < levels[index].maxLevel && save.upgrades.money >= levels[index].feat.price)
        {
            save.upgrades.money -= levels[index].feat.price;
            levels[index].currentLevel++;
        }
        SetLevels(index);
    }
    
    /// <summary>
    /// Copies all six levels into the save, then sets each current stat linearly between min and
    /// max by its level fraction; for example, power with min 10, max 20 and percentage 0.4 gives
    /// 14.
    /// </summary>
    private void SetLevels()
    {
        save.upgrades.fireRate = items.fireRate.currentLevel;
        save.upgrades.reload = items.reload.currentLevel;
        save.upgrades.power = items.power.currentLevel;
        save.upgrades.agility = items.agility.currentLevel;
        save.upgrades.recharge = items.recharge.currentLevel;
        save.upgrades.health = items.health.currentLevel;
        
        PlayerAbilities min = player.stats.min;
        PlayerAbilities max = player.stats.max;

        player.stats.current.fireRate = ((max.fireRate - min.fireRate) * items.fireRate.percentage) + min.fireRate;
        player.stats.current.reload = ((max.reload - min.reload) * items.reload.percentage) + min.reload;

        // Integer stats truncate the scaled part: a range of 15 at 0.5 gives 7, not 8.
        player.stats.current.power = ((int)((max.power - min.power) * items.power.percentage)) + min.power;

        player.stats.current.agility = ((max.agility - min.agility) * items.agility.percentage) + min.agility;
        player.stats.current.recharge = ((max.recharge - min.recharge) * items.recharge.percentage) + min.recharge;

        player.stats.current.health = ((int)((max.health - min.health) * items.health.percentage)) + min.health;
        
        save.SaveData();
    }

    /// <summary>
    /// Runs from Start after save is found, since it reads saved levels and save.world.
    /// </summary>
    private void GetLevels()
    {
        ShopItems i = items;
        Upgrades u = save.upgrades;

        UpgradeFeatures[] feats = new UpgradeFeatures[9]{i.fireRate.feat, i.reload.feat, i.power.feat, i.agility.feat, i.recharge.feat, i.health.feat, i.emp, i.healthRefill, i.ammoRefill};
        levels = new UpgradeLevels[6]{i.fireRate, i.reload, i.power, i.agility, i.recharge, i.health};
        // Saved levels are copied out first because each SetLevels call below writes every entry's
        // currentLevel into save.upgrades, including entries not yet loaded.
        int[] upgrade = new int[6]{u.fireRate, u.reload, u.power, u.agility, u.recharge, u.health};

        //Instatiate Buttons
        for (int i1 = 0; i1 < feats.Length; i1++)
        {
            // Buttons are created in feats order, so child i of upgrades belongs to feats[i]; the
            // GetChild lookups here and in SetColorImage rely on that.
            GameObject b = Instantiate(shopButton);
            b.transform.SetParent(upgrades);
            b.transform.localScale = new Vector3(1, 1, 1);
            feats[i1].rim = b.transform.Find("Rim").GetComponent<Image>();
            // Levelled entries show a level bar, one-off entries a plus sign.
            b.transform.Find("Level").gameObject.SetActive(feats[i1].isSlide);
            b.transform.Find("Rim/Plus").gameObject.SetActive(!feats[i1].isSlide);
        }

        //Set Button Values
        for (int i2 = 0; i2 < levels.Length; i2++)
        {
            levels[i2].slide = upgrades.GetChild(i2).Find("Level/Slide").GetComponent<RectTransform>();
            levels[i2].currentLevel = upgrade[i2];
            
            // The bar's laid-out width becomes the full-level width that the animation scales.
            levels[i2].maxslide = levels[i2].slide.sizeDelta.x;
            SetLevels(i2);
        }

        SetColorImage();
    }

    private void SetLevels(int idx)
    {
        // Fraction of max level, so level 2 of 5 is 0.4; price is level times inflate, so with
        // inflate 100 that gives 200.
        levels[idx].percentage = (float)levels[idx].currentLevel / (float)levels[idx].maxLevel;
        levels[idx].feat.price = levels[idx].currentLevel * levels[idx].feat.inflate;
        SetLevels();
    }

    /// <summary>
    /// Tints and sets the icon of the first eight buttons; the ammo refill button is not touched.
    /// </summary>
    private void SetColorImage()
    {
        ShopItems i = items;
        UpgradeFeatures[] feats = new UpgradeFeatures[8]{i.fireRate.feat, i.reload.feat, i.power.feat, i.agility.feat, i.recharge.feat, i.health.feat, i.emp, i.healthRefill};
        Color white = new Color(1, 1, 1);
        // Indexed by the numeric value of an item's type; a type outside 0 to 5 keeps the icon's
        // existing colour.
        Color[] cols = new Color[6] { white, PUI.ammo.icon.color, save.gad[save.world].col, PUI.health.icon.color, white, white };

        for (int i1 = 0; i1 < feats.Length; i1++)
        {
            Image img = upgrades.GetChild(i1).Find("Icon").GetComponent<Image>();
            
            for (int i2 = 0; i2 < cols.Length; i2++)
            {
                   if((int)feats[i1].type == i2)
                   {
                        img.color = (cols[i2]); 
                   }
            }
            // Type None picks the sprite for the current world; other types take the first sprite.
            if(feats[i1].type == ShopItemTypes.None) { img.sprite = feats[i1].icons[save.world]; }
            else { img.sprite = feats[i1].icons[0]; }
        }
    }
}
/// <summary>
/// Inspector-set shop entries; Shop fixes their button order when it builds the buttons.
/// </summary>
[System.Serializable]
public class ShopItems
{
    public UpgradeLevels fireRate;
    public UpgradeLevels reload;
    public UpgradeLevels power;
    public UpgradeLevels agility;
    public UpgradeLevels recharge;
    public UpgradeLevels health;
    public UpgradeFeatures emp;
    public UpgradeFeatures healthRefill;
    public UpgradeFeatures ammoRefill;

    public Color[] rims;
}

/// <summary>
/// Per-upgrade level state; slide, maxslide and percentage are filled in at runtime by Shop.
/// </summary>
[System.Serializable]
public class UpgradeLevels
{
    public int maxLevel;
    public int currentLevel;
    public RectTransform slide;
    /// <summary>
    /// currentLevel divided by maxLevel, from 0 to 1 while the level is in range.
    /// </summary>
    public float percentage;
    public float maxslide;
    
    public UpgradeFeatures feat;
}
[System.Serializable]
public class UpgradeFeatures
{
    public ShopItemTypes type;
    public bool isSlide;
    public int price;
    /// <summary>
    /// Price step per level: price is recomputed as currentLevel times this.
    /// </summary>
    public int inflate;
    public Sprite[] icons;
    /// <summary>
    /// Set to the button's Rim image when the buttons are built.
    /// </summary>
    public Image rim;
}
