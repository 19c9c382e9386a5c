/*
 * Checks menus, shop, HUD, control settings and info pages, mostly by clicking UI methods by name
 * and reading the resulting Save fields, the JSON written to the save folder, and the text or
 * images of named objects. Several tests trace one value through all three: the live field, what
 * the UI shows and what the file holds, so a setting must be stored, displayed and saved on the
 * same click.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game
{
    /// <summary>
    /// Takes the first active object with that name; the overload below also matches the parent's
    /// name for labels that share a name.
    /// </summary>
    static string Text(string name) => Named(name).GetComponent<Text>().text;

    [Fact]
    public void MainMenuLoadsTheChosenWorldAndLevel()
    {
        Start("MainMenu", false);
        Do("click LevelLoader.SetWorld 2", "click LevelLoader.SetLevel 3", "frames 10");
        // Ten frames after choosing the level, the loader's fade image is mostly opaque; ten
        // frames later the new scene reports "World2Level3 paused" and the fade has cleared.
        Assert.True(Get<LevelLoader>().GetComponent<Image>().color.a > 0.5f);
        Assert.StartsWith("World2Level3 paused", Do("frames 10"));
        Assert.Equal(2, Save.world);
        Do("frames 10");
        Assert.True(Get<LevelLoader>().GetComponent<Image>().color.a < 0.5f);
        Do("click LevelLoader.Menu", "frames 20");
        // Returning to the menu gives a status of exactly "MainMenu", with no pause word after it.
        Assert.Equal("MainMenu", Do("frames 1"));
    }

    [Fact]
    public void ProgressIsSavedAndLoadedByTheNextScene()
    {
        Start();
        // KeyChange 5 captures the next key pressed, here L, as the jump binding; with money at
        // 40, one purchase of shop item 6 leaves 20 and raises emps from 3 to 4.
        Do("click Pause.Mute true", "click Keyboard.KeyChange 5", "down L", "frames 1", "up L");
        Save.upgrades.money = 40;
        Do("click Shop.Select 6", "click Shop.Buy");
        // The file is read right after the click, so the mute setting must be saved at once.
        Assert.False(Saved("music").GetBoolean());
        // Loads the level through the main menu, so the values checked next come from what the new
        // scene loads rather than from the old scene's objects.
        Do("click LevelLoader.SetWorld 3", "click LevelLoader.Menu", "frames 20", "click LevelLoader.SetLevel 2", "frames 20");
        Assert.StartsWith("World3Level2", Do("frames 1"));
        Assert.False(Save.music);
        Assert.Equal(KeyCode.L, Save.controllers.keyboard.jump);
        Assert.Equal(new Upgrades { money = 20, emps = 4 }, Save.upgrades);
    }

    [Fact]
    public void MusicAndSoundSwitch()
    {
        Start();
        AudioSource music = Get<Pause>().GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        // The clicks switch state rather than set it: a second Mute click with the same true
        // argument starts the music again.
        Do("click Pause.Mute true", "click Pause.Sound true");
        Assert.False(music.isPlaying);
        Assert.Equal("musicOff", Get<Pause>().assets.music.sprite.name);
        Assert.Equal("soundOff", Get<Pause>().assets.sound.sprite.name);
        Assert.False(Saved("sound").GetBoolean());
        Do("click Pause.Mute true");
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void HudShowsBarsColoursAndCounts()
    {
        Start();
        Do("frames 20");
        RectTransform health = Get<PlayerUI>().health.icon.GetComponent<RectTransform>();
        // A full bar is 200 wide; two DownArrow presses of 10 health each leave 80, and after 60
        // frames the bar is 160 wide and turns red 0.2.
        Assert.Equal(200, health.sizeDelta.x, 0);
        Hold("DownArrow", 1);
        Hold("DownArrow", 1);
        Do("frames 60");
        Assert.Equal(160, health.sizeDelta.x, 0);
        Assert.Equal(0.2f, Get<PlayerUI>().health.icon.color.r, 2);
        Do("down H", "frames 31", "up H", "frames 30");
        // The ammo sprite is named for the shots fired, 30 minus the ammo left, and the EMP
        // counter shows the 3 EMPs a new save starts with.
        Assert.Equal("ammo" + (30 - Player.ammo.value), Get<PlayerUI>().ammo.icon.sprite.name);
        Assert.Equal("3", Text("Value", "EMP"));
    }

    static string Text(string name, string parent) => Engine.Active().First(o => o.name == name && o.transform.parent.name == parent).GetComponent<Text>().text;

    [Fact]
    public void ShopBuysUpToTheMaxAtInflatingPrices()
    {
        Start();
        Save.upgrades.money = 100;
        // From 100 money, two fire-rate purchases leave 90 at level 2, which sets the player's
        // current fire rate to 9.
        Do("click Shop.Select 0", "click Shop.Buy", "click Shop.Buy");
        Assert.Equal(90, Save.upgrades.money);
        Assert.Equal(2, Save.upgrades.fireRate);
        Assert.Equal(9, Player.stats.current.fireRate, 3);
        Assert.Equal(2, Saved("upgrades").GetProperty("fireRate").GetInt32());
        // Five more clicks end at level 5 with 0 money; with nothing left, two clicks on item 2
        // leave power at 1.
        for (int i = 0; i < 5; i++) { Do("click Shop.Buy"); }
        Assert.Equal(5, Save.upgrades.fireRate);
        Assert.Equal(0, Save.upgrades.money);
        Do("click Shop.Select 2", "click Shop.Buy", "click Shop.Buy");
        Assert.Equal(1, Save.upgrades.power);
        Do("click Menu:UIShift.SetPos 2", "frames 30");
        // The level slide is read only after shifting to shop page 2 and 30 frames of animation.
        Assert.Equal(20, Get<Shop>().upgrades.GetChild(2).Find("Level/Slide").GetComponent<RectTransform>().sizeDelta.x, 0);
    }

    [Fact]
    public void ShopExtrasRefillAndAddEmps()
    {
        Start();
        Save.upgrades.money = 25;
        // The arrow presses lower health and ammo so that items 8 and 7 have something to refill;
        // together they use all 25 money, so item 6 then changes nothing and emps stays 3.
        Hold("DownArrow", 1);
        Hold("LeftArrow", 1);
        Do("frames 30", "click Shop.Select 8", "click Shop.Buy", "click Shop.Select 7", "click Shop.Buy", "frames 30");
        Assert.Equal(100, Player.health.value);
        Assert.Equal(30, Player.ammo.value);
        Assert.Equal(0, Save.upgrades.money);
        Do("click Shop.Select 6", "click Shop.Buy");
        Assert.Equal(3, Save.upgrades.emps);
    }

    [Fact]
    public void MenuTabsMoveAndControllerTypeIsSaved()
    {
        Start();
        Do("click Menu:UIShift.SetPos 2", "frames 40");
        // Menu position 2 puts the main panel at x -800 once 40 frames of movement have passed.
        Assert.Equal(-800, Get<Shop>().menuShift.main.anchoredPosition.x, 0);
        Do("click Controller:UIShift.SetPos 2");
        Assert.Equal(ControllerType.Gamepad, Save.controllers.contType);
        Assert.Equal((int)ControllerType.Gamepad, Saved("controllers").GetProperty("contType").GetInt32());
    }

    [Fact]
    public void NotificationSlidesInWithSoundOrVibration()
    {
        Start();
        RectTransform note = Get<Notifications>().GetComponent<RectTransform>();
        Do("frames 30");
        // The notification rests at y 35 and slides to y 0 when a key change asks for input.
        Assert.Equal(35, note.anchoredPosition.y, 0);
        Do("click Keyboard.KeyChange 5", "frames 30");
        Assert.Equal(0, note.anchoredPosition.y, 0);
        Assert.StartsWith("Press Any", Text("Message"));
        Assert.True(Get<Notifications>().GetComponent<AudioSource>().isPlaying);
        // The second KeyChange closes the prompt and the sound is switched off; the audio is then
        // paused by hand so that only a new play would make isPlaying true on the third prompt.
        Do("click Keyboard.KeyChange 5", "click Pause.Sound true", "frames 30");
        Get<Notifications>().GetComponent<AudioSource>().Pause();
        Do("click Keyboard.KeyChange 5");
        Assert.False(Get<Notifications>().GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void KeyboardBindingsAreShownChangedAndSaved()
    {
        Start();
        Do("click Keyboard.KeyChange 5", "down L", "frames 1", "up L");
        Assert.Equal(KeyCode.L, Save.controllers.keyboard.jump);
        Assert.Equal("L", Named("Jump").transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal((int)KeyCode.L, Saved("controllers").GetProperty("keyboard").GetProperty("jump").GetInt32());
        Do("down L", "frames 1");
        // While the bound key is held, its label takes this colour.
        Assert.Equal(new Color(0, 255, 0, 255), Named("Jump").GetComponent<Image>().color);
        Do("up L", "click Keyboard.Direction 2", "frames 1");
        Assert.Equal(KeyCode.UpArrow, Save.controllers.keyboard.up);
        Assert.True(Named("Up").transform.Find("Arrow").gameObject.activeInHierarchy);
        // With the arrow layout, holding DownArrow for 30 frames leaves health plus its pending
        // adVal at 100.
        Hold("DownArrow", 30);
        Assert.Equal(100, Player.health.value + Player.health.adVal);
        // A second Direction 2 click returns to the letter layout, putting down back on K.
        Do("click Keyboard.Direction 2");
        Assert.Equal(KeyCode.K, Save.controllers.keyboard.down);
        Do("click Keyboard.Default");
        Assert.Equal(KeyCode.J, Save.controllers.keyboard.jump);
    }

    [Fact]
    public void KeyChangeIsCancelledWithEscape()
    {
        Start();
        // Escape cancels the wait, so the L pressed afterwards is not captured, fire stays on H
        // and the prompt slides back to y 35.
        Do("click Keyboard.KeyChange 6", "down Escape", "frames 1", "up Escape", "down L", "frames 1", "up L", "frames 30");
        Assert.Equal(35, Get<Notifications>().GetComponent<RectTransform>().anchoredPosition.y, 0);
        Assert.Equal(KeyCode.H, Save.controllers.keyboard.fire);
        Assert.Equal("H", Named("Fire").transform.GetChild(0).GetComponent<Text>().text);
    }

    [Fact]
    public void GamepadButtonIsCaughtStoredAndSaved()
    {
        Start();
        Do("click Gamepad.KeySelect 1", "down JoystickButton5", "frames 1", "up JoystickButton5");
        Assert.Equal(KeyCode.JoystickButton5, Save.controllers.gamepad.jump);
        // Two objects are named Jump, so the gamepad label is found by its parent BtnOpt.
        Assert.Equal("JoystickButton5", Engine.Active().First(o => o.name == "Jump" && o.transform.parent.name == "BtnOpt").transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal((int)KeyCode.JoystickButton5, Saved("controllers").GetProperty("gamepad").GetProperty("jump").GetInt32());
    }

    [Fact]
    public void TouchpadSlidersSetButtonsAndSave()
    {
        Start();
        // Slider 0 sets the button alpha and slider 2 the size, which is both applied to the
        // button group's scale and saved.
        Do("click Touchpad.SliderVal 0 0.3", "click Touchpad.SliderVal 1 1", "click Touchpad.SliderVal 2 1.5");
        Image jump = Get<Touchpad>().playerButtons.Find("Jump").GetComponent<Image>();
        Assert.Equal(new Color(0, 1, 1, 0.3f), jump.color);
        Assert.Equal(1.5f, Get<Touchpad>().playerButtons.localScale.x);
        Assert.Equal(1.5f, Saved("controllers").GetProperty("touchpad").GetProperty("size").GetSingle());
    }

    [Fact]
    public void EnemyInfoCyclesAndHidesUnseenBots()
    {
        Start();
        // The index starts at 0 and the step wraps over two bots: +1 shows "2 | 2", another +1
        // shows "1 | 2", and -1 wraps back to index 1.
        Do("click InfoEnemy.BotSelect 1");
        Assert.Equal("2 | 2", Text("Line8"));
        Assert.Equal("Strength: ????????", Text("Line0"));
        Do("click InfoEnemy.BotSelect 1");
        Assert.Equal("1 | 2", Text("Line8"));
        // Marking bot 1 as seen is what turns its question marks into real text.
        Save.enemyIndex[1] = true;
        Do("click InfoEnemy.BotSelect -1");
        Assert.Equal("Strength: Beast", Text("Line0"));
        Assert.Equal("Blastbot guards the way", Text("Line7"));
    }

    [Fact]
    public void PlayerInfoPagesShowTheCurrentControls()
    {
        Start();
        Do("click InfoPlayer.ActionIndex 1");
        Assert.Equal("A and D: run", Text("Caption"));
        // Captions are built from the current controller's bindings, so switching to Gamepad
        // changes the same page's wording.
        Do("click Controller:UIShift.SetPos 2", "click InfoPlayer.ActionIndex 0");
        Assert.Equal("Stick Left and Stick Right: run", Text("Caption"));
        Assert.Equal("JoystickButton2", Text("Button6"));
        Do("click InfoPlayer.ActionIndex -2");
        Assert.True(Named("EMP").GetComponent<Image>().enabled);
        // Clearing the world 0 gadget flag makes the gadget page say so and dims its frame to red
        // 0.4.
        Save.gad[0].isGad = false;
        Do("click InfoPlayer.ActionIndex 1");
        Assert.Equal("World 0 has no gadget", Text("Caption"));
        Assert.Equal(0.4f, Named("ImageEnclose").GetComponent<Image>().color.r);
    }
}
