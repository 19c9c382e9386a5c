/*
 * Builds every scene in code. Build chooses by name: "WorldNLevel..." builds a level for world N,
 * and any other name builds a menu with only a Save and a fade. Level builds, in order, the enemy
 * projectile and two bot prefabs, the pause canvas that carries the Save, then the menu tabs,
 * shop, options, info pages, notification, the HUD, the player, the camera and the world. Later
 * steps reuse objects made by earlier ones, such as the bots for the info page and the HUD buttons
 * for the touchpad. worldColors is shared throughout and indexed by world, tab, tool or pick-up
 * value.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Builds the scenes in code with the values that a level's editor would hold; art and sound are blank placeholders.
public static class Scenes
{
    /// <summary>
    /// Equals the length of worldColors; every PerWorld array has this many entries and is indexed
    /// by world number.
    /// </summary>
    const int Worlds = 8;
    /// <summary>
    /// Also indexed by tab index in Tabs and by tool index 0 to 2, so no caller may pass an index
    /// above 7.
    /// </summary>
    static readonly Color[] worldColors = {
        new Color(0.2f, 0.6f, 1), new Color(0.6f, 0.2f, 1), new Color(1, 0.5f, 0), new Color(1, 0.2f, 0.6f),
        new Color(0.2f, 1, 0.4f), new Color(1, 0.9f, 0.2f), new Color(0, 0.9f, 0.9f), new Color(0.9f, 0.1f, 0.1f) };

    static Sprite Art(string name) => new Sprite(name);
    static AudioClip Clip(string name) => new AudioClip(name);
    static RuntimeAnimatorController Anim(string name) => new RuntimeAnimatorController(name);
    /// <summary>
    /// Calls make with 0 through 7 in order, giving one entry per world.
    /// </summary>
    static T[] PerWorld<T>(Func<int, T> make) => Enumerable.Range(0, Worlds).Select(make).ToArray();
    /// <summary>
    /// Arts("screen", 3) gives sprites named screen0, screen1 and screen2.
    /// </summary>
    static Sprite[] Arts(string name, int count) => Enumerable.Range(0, count).Select(i => Art(name + i)).ToArray();

    /// <summary>
    /// Creates the last segment of a slash path under parent and makes any missing levels above it
    /// as plain objects. Node(opt, "KeyBoard/KeyOpt/Gadget") looks up "KeyBoard/KeyOpt"; if that is
    /// absent, it recurses to make KeyBoard and then KeyOpt, and then adds Gadget with the given
    /// types.
    /// </summary>
    static GameObject Node(Transform parent, string path, params Type[] types)
    {
        int cut = path.LastIndexOf('/');
        if (cut >= 0)
        {
            string above = path.Substring(0, cut);
            // A path containing '/' needs a non-null parent, because Find is called on it.
            parent = parent.Find(above) ?? Node(parent, above).transform;
            path = path.Substring(cut + 1);
        }
        GameObject obj = new GameObject(path, types);
        // With a null parent the object stays at the scene root.
        if (parent != null) { obj.transform.SetParent(parent); }
        return obj;
    }

    /// <summary>
    /// Width and height are used as local scale, not size; the object is returned so calls can be
    /// chained.
    /// </summary>
    static GameObject At(GameObject obj, float x, float y, float width = 1, float height = 1)
    {
        obj.transform.localPosition = new Vector3(x, y, 0);
        obj.transform.localScale = new Vector3(width, height, 1);
        return obj;
    }

    /// <summary>
    /// Every UI node gets a RectTransform besides T.
    /// </summary>
    static T Ui<T>(Transform parent, string path) where T : Component => Node(parent, path, typeof(RectTransform), typeof(T)).GetComponent<T>();

    public static void Build(string name)
    {
        if (name.StartsWith("World"))
        {
            // "World3Level1" gives Substring(5, 10 - 5) = "3", so Level(3). A "World" name without
            // "Level" makes the length negative and throws.
            Level(int.Parse(name.Substring(5, name.IndexOf("Level") - 5)));
        }
        else
        {
            // The menu's Save uses world 0 and 2 bots, the same count that Level passes.
            MakeSave(new GameObject("Menu"), 0, 2);
            Node(null, "Fade", typeof(Image), typeof(LevelLoader));
        }
    }

    /// <summary>
    /// Gives a Save its defaults: music and sound on, speed 0.2, 3 EMPs, WASD movement with K, J, H
    /// and E for gadget, jump, fire and player, gamepad buttons 3, 0, 2 and 1, and one enabled
    /// gadget per world in that world's colour.
    /// </summary>
    static Save MakeSave(GameObject obj, int world, int bots)
    {
        Save save = obj.AddComponent<Save>();
        save.world = world;
        save.botNum = bots;
        // Its length must equal the number of bots in InfoEnemy.bots, because EnemyUnlock writes
        // enemyIndex[i] for each bot index i.
        save.enemyIndex = new bool[bots];
        save.music = save.sound = true;
        save.speed = 0.2f;
        save.upgrades = new Upgrades { emps = 3 };
        save.controllers = new Controllers {
            contType = ControllerType.Keyboard,
            touchpad = new TouchVal { alpha = 0.5f, color = 0, size = 1 },
            keyboard = new KeyboardKeys { keyCombo = KeyCombo.WASD, up = KeyCode.W, down = KeyCode.S, left = KeyCode.A, right = KeyCode.D,
                gadget = KeyCode.K, jump = KeyCode.J, fire = KeyCode.H, player = KeyCode.E },
            gamepad = new GameboardKeys { gadget = KeyCode.JoystickButton3, jump = KeyCode.JoystickButton0, fire = KeyCode.JoystickButton2, player = KeyCode.JoystickButton1 } };
        save.gad = PerWorld(w => new GadIndex { col = worldColors[w], isGad = true });
        return save;
    }

    static void Level(int world)
    {
        // One enemy-shot prefab is shared by both bots.
        GameObject enemyShot = Projectile("EnemyShot", "EnemyFire", typeof(EnemyAmmo));
        EnemyAmmo enemyAmmo = enemyShot.GetComponent<EnemyAmmo>();
        // EnemyAmmo picks its colour from this array by its AmmoColor value.
        enemyAmmo.colors = new[] { Color.white, new Color(1, 0, 0), new Color(0.6f, 0, 1), new Color(0, 0, 1), new Color(0, 1, 1), new Color(0, 1, 0), new Color(1, 1, 0), new Color(1, 0.5f, 0) };
        // One stat per Weapon name, in enum order, because EnemyAmmo indexes stats by (int)weapon,
        // so the Weapon values must run 0, 1, 2 and so on. Entry 0 has power 5 and speed 8; entry
        // 5 has power 15 and speed 13, and it aims (odd index) and trails (index 4 or more).
        enemyAmmo.stats = Enum.GetNames(typeof(Weapon)).Select((n, i) => new EnemyAmmoStat { Rim = Art(n + "Rim"), Center = Art(n + "Center"), ammoAnim = Anim(n),
            fireSound = Clip(n + "Fire"), hitSound = Clip(n + "Hit"), power = 5 + 2 * i, speed = 8 + i, isTarget = i % 2 == 1, isTrail = i >= 4 }).ToArray();
        // The order matters: index 0 is the bot placed in the level, and the indices match
        // save.enemyIndex.
        GameObject[] bots = { Bot("Zapbot", enemyShot, Weapon.Zapper, Strength.Weak, WalkSpeed.Slow), Bot("Blastbot", enemyShot, Weapon.MegaBlaster, Strength.Beast, WalkSpeed.Medium) };

        GameObject canvas = new GameObject("Pause", typeof(Image), typeof(AudioSource));
        Transform ui = canvas.transform;
        // The Save lives on the pause canvas, which is where the other scripts'
        // FindObjectOfType<Save> finds it.
        Save save = MakeSave(canvas, world, bots.Length);
        save.pop = Engine.Prefab(new GameObject("Pop", typeof(ParticleSystem), typeof(AudioSource), typeof(TimedDeath)));
        // Pops get a TimedDeath MaxTime of 1 and debris 2.
        save.pop.GetComponent<TimedDeath>().MaxTime = 1;
        save.debris = Engine.Prefab(new GameObject("Debris", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(TimedDeath)));
        save.debris.GetComponent<TimedDeath>().MaxTime = 2;
        save.pickUp = PickUp();

        Pause pause = canvas.AddComponent<Pause>();
        pause.pop = Clip("pop");
        // These three rects, with the menu and the HUD parts, later become the sliding members of
        // pause.group.
        RectTransform top = Ui<RectTransform>(ui, "Top"), selection = Ui<RectTransform>(ui, "Selection"), selectHead = Ui<RectTransform>(ui, "SelectHead");
        pause.assets = new PauseAssets {
            music = Ui<Image>(top, "Music"), sound = Ui<Image>(top, "Sound"), player = Ui<Image>(top, "Player"),
            danSelect = Ui<Image>(selection, "Dan"), mecSelect = Ui<Image>(selection, "Mec"),
            icons = PerWorld(w => new PauseIcons { musicOn = Art("musicOn"), musicOff = Art("musicOff"), soundOn = Art("soundOn"), soundOff = Art("soundOff"), dan = Art("dan" + w), mec = Art("mec" + w) }) };

        UIShift menu = Tabs(Ui<UIShift>(ui, "Menu"), "Menu", new[] { "Home", "Info", "Shop", "Options" });
        // The menu's own rect becomes pauseBottom further down.
        RectTransform bottom = (RectTransform)menu.transform;
        // Replaces the main rect that Tabs set to "Select"; the Shop, Options and Info panels are
        // then placed under this Panel. imgs likewise replaces the empty array from Tabs with each
        // tab button's Image.
        menu.main = Ui<Image>(menu.transform, "Panel").GetComponent<RectTransform>();
        menu.imgs = menu.rect.Select(r => r.btn.GetComponent<Image>()).ToArray();

        Shop shop = Node(menu.main, "Shop", typeof(Shop)).GetComponent<Shop>();
        shop.upgrades = Node(shop.transform, "Upgrades").transform;
        shop.menuShift = menu;
        shop.shopButton = Engine.Prefab(new GameObject("ShopButton", typeof(RectTransform), typeof(Image)));
        Ui<Image>(Ui<Image>(shop.shopButton.transform, "Rim").transform, "Plus");
        Ui<RectTransform>(shop.shopButton.transform, "Level/Slide").sizeDelta = new Vector2(100, 10);
        Ui<Image>(shop.shopButton.transform, "Icon");
        // Price and inflate start equal; each feature gets one icon per world.
        Func<ShopItemTypes, int, bool, UpgradeFeatures> feat = (type, money, isSlide) => new UpgradeFeatures { type = type, isSlide = isSlide, price = money, inflate = money, icons = Arts(type.ToString(), Worlds) };
        // Every levelled upgrade has 5 levels, starts at price 10 and uses a slider.
        Func<ShopItemTypes, UpgradeLevels> level = type => new UpgradeLevels { maxLevel = 5, feat = feat(type, 10, true) };
        shop.items = new ShopItems {
            fireRate = level(ShopItemTypes.Ammo), reload = level(ShopItemTypes.Ammo), power = level(ShopItemTypes.None),
            agility = level(ShopItemTypes.Agility), recharge = level(ShopItemTypes.None), health = level(ShopItemTypes.Health),
            emp = feat(ShopItemTypes.Emp, 20, false), healthRefill = feat(ShopItemTypes.HealthRefill, 15, false), ammoRefill = feat(ShopItemTypes.Ammo, 10, false),
            rims = worldColors };

        GameObject options = Node(menu.main, "Options", typeof(Keyboard), typeof(Gamepad), typeof(Touchpad));
        Transform opt = options.transform;
        KeyboardKeys keys = save.controllers.keyboard;
        GameboardKeys padKeys = save.controllers.gamepad;
        string[] labels = { "Gadget", "Jump", "Fire", "Player" };
        // bound[i] holds the keyboard key and the gamepad button for labels[i], so the Gadget
        // labels read "K" and "JoystickButton3".
        KeyCode[][] bound = { new[] { keys.gadget, padKeys.gadget }, new[] { keys.jump, padKeys.jump }, new[] { keys.fire, padKeys.fire }, new[] { keys.player, padKeys.player } };
        for (int i = 0; i < labels.Length; i++)
        {
            Ui<Text>(Ui<Image>(opt, "KeyBoard/KeyOpt/" + labels[i]).transform, "Label").text = bound[i][0].ToString();
            Ui<Text>(Ui<Image>(opt, "GamePad/BtnOpt/" + labels[i]).transform, "Label").text = bound[i][1].ToString();
        }
        // The direction buttons get Label, Frame and Arrow children, but no text is set on them
        // here.
        foreach (string key in new[] { "Up", "Down", "Left", "Right" })
        {
            Transform button = Ui<Image>(opt, "KeyBoard/KeyOpt/Button/" + key).transform;
            Ui<Text>(button, "Label");
            Ui<Image>(button, "Frame");
            Ui<Image>(button, "Arrow");
        }
        options.GetComponent<Gamepad>().highLight = new Color(0, 1, 0);
        options.GetComponent<Gamepad>().nuetral = Color.white;
        Touchpad touch = options.GetComponent<Touchpad>();
        touch.assets = new[] { new TouchpadAssets { name = "White", col = Color.white }, new TouchpadAssets { name = "Cyan", col = new Color(0, 1, 1) }, new TouchpadAssets { name = "Gold", col = new Color(1, 0.8f, 0) } };
        // Slider order Alpha, Color, Size gives the index used by the console click's slider
        // argument.
        touch.Levels = new[] { "Alpha", "Color", "Size" }.Select(s => Ui<Slider>(opt, "TouchPad/" + s)).ToArray();
        // One controller tab per ControllerType name, flagged as the controller selector.
        Tabs(Ui<UIShift>(opt, "Controller"), "Controller", Enum.GetNames(typeof(ControllerType))).isController = true;

        GameObject infoPanel = Node(menu.main, "Info", typeof(InfoEnemy), typeof(InfoPlayer), typeof(Animator), typeof(AudioSource));
        Transform info = infoPanel.transform;
        for (int i = 0; i < 9; i++) { Ui<Text>(info, "EnemiesPanel/InfoPanel/Descript/Line" + i); }
        Ui<Image>(Ui<Image>(info, "EnemiesPanel/InfoPanel/ImageEnclose").transform, "Bot");
        for (int i = 0; i < 7; i++) { Ui<Text>(info, "PlayerPanel/InfoPanel/Descript/Button" + i); }
        Ui<Text>(info, "PlayerPanel/InfoPanel/Descript/Name");
        Ui<Text>(info, "PlayerPanel/InfoPanel/Descript/Caption");
        Transform enclose = Ui<Image>(info, "PlayerPanel/InfoPanel/ImageEnclose").transform;
        Ui<Image>(Ui<Image>(enclose, "Player").transform, "EMP");
        Ui<Image>(enclose, "Ability");
        foreach (string b in new[] { "Enemies", "Player", "Misc", "Back" }) { Ui<Image>(info, "Buttons/" + b); }
        // Ability names come from the bot name with "bot" removed: "Zapbot" gives "Zap" and
        // "Blastbot" gives "Blast".
        infoPanel.GetComponent<InfoEnemy>().bots = bots.Select(b => new Bots { Enemies = b, icon = Art(b.name), ability = b.name.Replace("bot", "") }).ToArray();
        InfoPlayer infoPlayer = infoPanel.GetComponent<InfoPlayer>();
        string[] pages = { "Gadget", "Run", "Jump", "Point", "Fire", "Shoot down", "Switch", "EMP" };
        // Each world gets eight player pages, with a dan and a mec sprite for every entry of
        // pages.
        infoPlayer.info = PerWorld(w => new InfoAssets { players = pages.Select(p => new PlayerInfoAssets { dan = Art("dan " + p), mec = Art("mec " + p), ability = Art("ability" + w) }).ToArray(),
            enemies = Art("enemies"), player = Art("player"), misc = Art("misc"), back = Art("back") });
        // One action text per page, in the same order as pages.
        infoPlayer.actionText = new[] { "{4}: use the gadget", "{2} and {3}: run", "{5}: jump", "{0} and {1}: point up and down", "{6}: fire",
            "{1} and {6} in the air: fire down", "switch between Dan and Mec", "{1} and {6} on the ground: throw an EMP" };
        infoPlayer.abilities = PerWorld(w => "World " + w + " has no gadget");

        Transform note = Ui<AudioSource>(ui, "Notification").transform;
        Ui<Text>(note, "Message");
        note.gameObject.AddComponent<Notifications>().maxTime = 2;
        Node(ui, "Fade", typeof(Image), typeof(LevelLoader));

        GameObject hud = Node(null, "HUD", typeof(PlayerUI));
        PlayerUI PUI = hud.GetComponent<PlayerUI>();
        RectTransform head = Ui<RectTransform>(hud.transform, "Head");
        Ui<Text>(hud.transform, "Head/Money/Value");
        Ui<Text>(hud.transform, "Head/EMP/Value");
        Ui<Image>(hud.transform, "Head/Hud/Icon");
        // Makes a 200 by 20 bar image under Head/Bars and wraps it as HUD assets.
        Func<string, HudAssets> bar = s =>
        {
            Image icon = Ui<Image>(hud.transform, "Head/Bars/" + s);
            icon.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 20);
            return new HudAssets { icon = icon };
        };
        PUI.gadget = bar("Gadget");
        PUI.health = bar("Health");
        PUI.ammo = bar("Ammo");
        PUI.gadEnabled = true;
        PUI.ammos = Arts("ammo", 5);
        PUI.assets = PerWorld(w => new PlayerUIAssets { healthFull = new Color(0, 1, 0), dan = new PlayerHud { hud = Art("danHud"), ammoCol = worldColors[w] }, mec = new PlayerHud { hud = Art("mecHud"), ammoCol = Color.white } });
        // These touch buttons go both to the touchpad and to the pause group.
        RectTransform touchButtons = Ui<RectTransform>(hud.transform, "TouchButtons");
        foreach (string b in new[] { "Up", "Down", "Left", "Right", "Gadget", "Jump", "Fire" }) { Ui<Image>(touchButtons, b); }
        touch.playerButtons = touchButtons;
        pause.group = new Pausegroup {
            pauseTop = Slide(top, true), pauseBottom = Slide(bottom, true), playerhud = Slide(head, false),
            buttons = Slide(touchButtons, false), playerSelectHead = Slide(selectHead, false), playerSelection = Slide(selection, false) };

        // The world comes last, because it places a copy of bots[0], which was built at the start.
        MakePlayer(PUI);
        MakeCamera();
        MakeWorld(bots[0]);
    }

    /// <summary>
    /// Every pause slide moves between 0 and 300; hidden is stored as deactive, and it is true only
    /// for the top and bottom menus.
    /// </summary>
    static PauseRect Slide(RectTransform rect, bool hidden) => new PauseRect { rect = rect, posIn = 0, posOut = 300, deactive = hidden };

    /// <summary>
    /// Builds the player at (0, 0.5), tagged Player, with a gun, a fire point 0.6 ahead, a ground
    /// check 0.5 below, and one Gadget child that carries every gadget script.
    /// </summary>
    static void MakePlayer(PlayerUI PUI)
    {
        GameObject obj = At(new GameObject("Player", typeof(Player), typeof(PlayerController), typeof(Animator), typeof(Rigidbody2D), typeof(CapsuleCollider2D), typeof(SpriteRenderer), typeof(AudioSource)), 0, 0.5f);
        obj.tag = "Player";
        Node(obj.transform, "Gun", typeof(Animator));
        At(Node(obj.transform, "FirePoint"), 0.6f, 0);
        At(Node(obj.transform, "GroundCheck"), 0, -0.5f);
        GameObject gadget = Node(obj.transform, "Gadget", typeof(Invisibility), typeof(AntiGravity), typeof(JetPack), typeof(Psionics), typeof(Morphing), typeof(SizeManipulation), typeof(TimeWatch));
        Node(gadget.transform, "Glow", typeof(SpriteRenderer)).SetActive(false);
        Node(gadget.transform, "Trail", typeof(TrailRenderer));
        // Node makes Tools and each Tool i as plain parents of Glow, so each Tool i gets its
        // Animator afterwards, and Tools gets one on the next line.
        for (int i = 0; i < 3; i++) { Node(gadget.transform, "Tools/Tool" + i + "/Glow", typeof(SpriteRenderer)).transform.parent.gameObject.AddComponent<Animator>(); }
        gadget.transform.Find("Tools").gameObject.AddComponent<Animator>();
        gadget.GetComponent<JetPack>().force = 4;
        gadget.GetComponent<Psionics>().psionic = Engine.Prefab(new GameObject("Psionic", typeof(SpriteRenderer)));
        gadget.GetComponent<Morphing>().tools = Enumerable.Range(0, 3).Select(i => new ToolAssets { anim = Anim("tool" + i), glow = worldColors[i] }).ToArray();

        Player player = obj.GetComponent<Player>();
        player.maxAmmo = 30;
        PlayerAbilities min = new PlayerAbilities { fireRate = 5, reload = 1, power = 1, agility = 5, recharge = 5, health = 100 };
        // Current starts from the same minimum abilities; max gives each ability's upper bound,
        // such as health 100 to 200.
        player.stats = new PlayerStats { min = min, current = min, max = new PlayerAbilities { fireRate = 15, reload = 3, power = 4, agility = 10, recharge = 15, health = 200 } };
        player.health = new ReloadAssets();
        player.ammo = new ReloadAssets();
        Func<string, int, PlayerStock> stock = (who, w) => new PlayerStock { player = Anim(who + w), gun = Anim(who + "Gun" + w), head = worldColors[w], chest = Color.white, legs = new Color(0.3f, 0.3f, 0.3f) };
        player.players = PerWorld(w => new PlayerAssets { dan = stock("dan", w), mec = stock("mec", w) });

        PlayerController control = obj.GetComponent<PlayerController>();
        control.jumpForce = 11;
        // Mask 1 << 8 = 256 selects layer 8, which MakeWorld gives both ground pieces.
        control.ground = 1 << 8;
        control.items = new[] { obj.GetComponent<SpriteRenderer>() };
        // Player shots are tagged "Weapon", the tag that EnemyHealth and EnemyAmmo react to.
        control.ammo = Projectile("Shot", "Weapon", typeof(Shooting));
        Shooting shooting = control.ammo.GetComponent<Shooting>();
        shooting.speed = 20;
        shooting.shootAssets = PerWorld(w => new ShootAssets { center = Art("center" + w), rim = Art("rim" + w), danFire = worldColors[w], mecFire = Color.white, fire = Clip("fire"), hit = Clip("hit") });

        control.emp = At(Engine.Prefab(new GameObject("EMP", typeof(EMP), typeof(SpriteRenderer), typeof(AudioSource), typeof(Rigidbody2D), typeof(BoxCollider2D))), 0, 0, 0.4f, 0.4f);
        EMP emp = control.emp.GetComponent<EMP>();
        emp.red = new EmpAssets { icon = Art("empRed"), col = new Color(1, 0, 0) };
        emp.blue = new EmpAssets { icon = Art("empBlue"), col = new Color(0, 0, 1) };
        emp.beep = Clip("beep");
        emp.pop = Clip("burst");
        emp.feild = Engine.Prefab(new GameObject("EmpField", typeof(SpriteRenderer), typeof(EmpField)));
    }

    /// <summary>
    /// Builds a kinematic trigger projectile at scale 0.3 with TimedDeath MaxTime 3. "Center" must
    /// remain its first child, because EnemyAmmo reads GetChild(0) for the centre sprite.
    /// </summary>
    static GameObject Projectile(string name, string tag, Type script)
    {
        GameObject shot = At(Engine.Prefab(new GameObject(name, script, typeof(SpriteRenderer), typeof(Animator), typeof(TrailRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(TimedDeath))), 0, 0, 0.3f, 0.3f);
        shot.tag = tag;
        Node(shot.transform, "Center", typeof(SpriteRenderer));
        shot.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        shot.GetComponent<BoxCollider2D>().isTrigger = true;
        shot.GetComponent<TimedDeath>().MaxTime = 3;
        return shot;
    }

    static GameObject PickUp()
    {
        // The first BoxCollider2D stays solid, and the one added next is the trigger.
        GameObject obj = At(Engine.Prefab(new GameObject("PickUp", typeof(PickUps), typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D))), 0, 0, 0.5f, 0.5f);
        obj.AddComponent<BoxCollider2D>().isTrigger = true;
        // The pop colour is worldColors[value % 8], so value 20 gives index 4 and value 50 gives
        // index 2.
        Func<PickupType, int, int, PickUpAssets> item = (type, value, chance) => new PickUpAssets { type = type, value = value, likelyhood = chance,
            popCols = new[] { worldColors[value % Worlds] }, anim = Anim(type.ToString() + value), sound = Clip("collect") };
        // The likelyhood weights add up to 40 + 25 + 12 + 6 + 2 + 8 + 7 = 100.
        obj.GetComponent<PickUps>().pickUps = new PickUpItems {
            silver = item(PickupType.Money, 1, 40), gold = item(PickupType.Money, 5, 25), emerald = item(PickupType.Money, 10, 12), ruby = item(PickupType.Money, 20, 6),
            diamond = item(PickupType.Money, 50, 2), health = item(PickupType.Health, 20, 8), ammo = item(PickupType.Ammo, 10, 7),
            worldAmmo = PerWorld(w => new AmmoAssets { ammoAnim = Anim("ammo" + w), popCols = new[] { worldColors[w] } }) };
        return obj;
    }

    /// <summary>
    /// Builds a gray bot prefab tagged Enemy with a fire point 0.7 ahead, using the shared enemy
    /// ammo with red colour, short range and low fire rate.
    /// </summary>
    static GameObject Bot(string name, GameObject ammo, Weapon weapon, Strength strength, WalkSpeed speed)
    {
        GameObject bot = Engine.Prefab(new GameObject(name, typeof(EnemyHealth), typeof(EnemyShooting), typeof(EnemyMovement), typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D)));
        bot.tag = "Enemy";
        bot.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f);
        At(Node(bot.transform, "Gun/FirePoint"), 0.7f, 0);
        bot.GetComponent<EnemyHealth>().strength = strength;
        bot.GetComponent<EnemyHealth>().caption = name + " guards the way";
        bot.GetComponent<EnemyMovement>().speed = speed;
        EnemyShooting shooting = bot.GetComponent<EnemyShooting>();
        shooting.Ammo = ammo;
        shooting.weapon = weapon;
        shooting.AmmoColor = AmmoColor.Red;
        shooting.range = Range.Short;
        shooting.rate = FireRate.Low;
        Aim(bot);
        return bot;
    }

    /// <summary>
    /// Runs on the prefab and again on each placed copy, so each copy's Gun and FirePoint fields
    /// point at that copy's own children.
    /// </summary>
    static void Aim(GameObject bot)
    {
        bot.GetComponent<EnemyShooting>().Gun = bot.transform.Find("Gun");
        bot.GetComponent<EnemyShooting>().FirePoint = bot.transform.Find("Gun/FirePoint");
    }

    static void MakeCamera()
    {
        GameObject cam = new GameObject("Camera", typeof(Camera), typeof(PlayerCam));
        // The camera starts at (0, 2.5, -10) and is bounded between (-20, 0) and (100, 10).
        cam.transform.localPosition = new Vector3(0, 2.5f, -10);
        cam.tag = "MainCamera";
        Node(cam.transform, "Shake");
        cam.GetComponent<PlayerCam>().minCamPos = new Vector2(-20, 0);
        cam.GetComponent<PlayerCam>().maxCamPos = new Vector2(100, 10);
        GameObject background = new GameObject("Background");
        // Three background layers sit at z 1, 2 and 3.
        for (int i = 1; i <= 3; i++) { Node(background.transform, "Layer" + i, typeof(SpriteRenderer)).transform.localPosition = new Vector3(0, 0, i); }
        new GameObject("Parallax", typeof(Parallaxing)).GetComponent<Parallaxing>().background = background;
    }

    static GameObject Solid(string name, float x, float y, float width, float height) => At(new GameObject(name, typeof(BoxCollider2D)), x, y, width, height);

    static void MakeWorld(GameObject bot)
    {
        // The first ground spans x -4 to 100 and the second x -30 to -8; the elevator at -6, 3.9
        // wide, spans about -7.95 to -4.05 in the gap between them.
        foreach (GameObject ground in new[] { Solid("Ground", 48, -0.5f, 104, 1), Solid("Ground", -19, -0.5f, 22, 1) })
        {
            ground.tag = "Ground";
            // Layer 8 matches the player's ground mask.
            ground.layer = 8;
        }
        // Spans x -40 to 150 at y -6, under both ground pieces.
        GameObject death = Solid("DeathZone", 55, -6, 190, 2);
        death.tag = "Death";
        death.GetComponent<BoxCollider2D>().isTrigger = true;

        GameObject check = Solid("CheckPoint", 4, 0.25f, 1, 0.5f);
        check.AddComponent<AudioSource>();
        Node(check.transform, "SpawnPoint/Glow", typeof(SpriteRenderer)).transform.parent.gameObject.AddComponent<SpriteRenderer>();
        CheckPoint point = check.AddComponent<CheckPoint>();
        point.dan = Anim("danGhost");
        point.mec = Anim("mecGhost");
        point.maxTime = 1;
        point.transcend = Clip("transcend");
        point.boop = Clip("boop");

        GameObject crate = Solid("Crate", 8, 0.5f, 1, 1);
        crate.AddComponent<SpriteRenderer>();
        Crate box = crate.AddComponent<Crate>();
        box.color = new Color(0.6f, 0.4f, 0.2f);
        box.hit = Clip("crack");
        box.debris = new[] { "Lid", "Side" }.Select(n => new DebrisAssets { icon = Art(n), tran = At(Node(crate.transform, n), 0, 0, 0.5f, 0.5f).transform }).ToArray();

        GameObject console = Solid("Consol", 12, 0.75f, 1, 1.5f);
        console.AddComponent<SpriteRenderer>();
        Consol screen = console.AddComponent<Consol>();
        screen.console = Arts("screen", 3);
        screen.hit = Arts("broken", 4);
        screen.rate = 0.2f;
        screen.boom = Clip("boom");
        screen.explodes = worldColors.Take(3).Select(c => new PopAssets { col = c }).ToArray();

        // The elevator has a solid collider plus a trigger, and it has a Top marker child.
        GameObject lift = Solid("Elevator", -6, -0.25f, 3.9f, 0.5f);
        lift.AddComponent<BoxCollider2D>().isTrigger = true;
        lift.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        lift.AddComponent<Elevator>().speed = 3;
        At(Node(lift.transform, "Top"), 0, 10);

        GameObject charger = Solid("Recharger", -14, 0.05f, 2, 0.1f);
        charger.AddComponent<SpriteRenderer>();
        charger.AddComponent<Animator>();
        charger.AddComponent<Recharger>();
        Node(charger.transform, "Glow", typeof(SpriteRenderer));

        // The bot is placed at x 60. Its name is reset to the prefab's name, because EnemyUnlock
        // matches names against InfoEnemy.bots.
        GameObject enemy = UnityEngine.Object.Instantiate(bot, new Vector3(60, 0.5f, 0), Quaternion.identity);
        enemy.name = bot.name;
        Aim(enemy);
    }

    /// <summary>
    /// Tab i gets pos x = -400 * i (tab 3 gives -1200) and worldColors[i], so at most 8 tabs. Icons
    /// are named name + world + tab, so "Menu" in world 3 has Menu30 to Menu33.
    /// </summary>
    static UIShift Tabs(UIShift shift, string name, string[] tabs)
    {
        shift.rect = tabs.Select((t, i) => new Rects { btn = Ui<Image>(shift.transform, "Tabs/" + t).GetComponent<RectTransform>(), pos = new Vector2(-400 * i, 0), col = worldColors[i] }).ToArray();
        shift.main = shift.select = Ui<RectTransform>(shift.transform, "Select");
        shift.imgs = new Image[0];
        shift.worldSprites = PerWorld(w => new WorldSprite { icons = Arts(name + w, tabs.Length) });
        return shift;
    }
}
