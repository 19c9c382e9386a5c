/*
 * Covers basic play in a running level: pausing with Escape, choosing a character, moving and
 * jumping with keyboard, gamepad axis and touch buttons, firing and throwing an EMP. Movement
 * checks use position ranges after a fixed number of frames, and shooting checks count ammo and
 * inspect the bullets' Rigidbody2D velocities.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : Game
{
    [Fact]
    public void LevelStartsPausedAndEscapeToggles()
    {
        // Without the Escape press in Start the level stays paused, so holding D for 20 frames
        // must leave x at 0.
        Start(play: false);
        Assert.True(Time.timeScale < 0.001f);
        Hold("D", 20);
        Assert.Equal(0, Player.transform.position.x, 2);
        Do("down Escape", "frames 1", "up Escape");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Get<Pause>().ispaused);
        Do("down Escape", "frames 1", "up Escape");
        Assert.True(Get<Pause>().ispaused);
    }

    [Fact]
    public void CharacterIsChosenAndSwitched()
    {
        Start();
        // CharacterSelect 1 swaps the player and HUD art; one E press switches back to character 0
        // and its gun.
        Do("click Pause.CharacterSelect 1");
        Assert.Equal("mec0", Player.GetComponent<Animator>().runtimeAnimatorController.name);
        Assert.Equal("mecHud", Get<PlayerUI>().transform.Find("Head/Hud/Icon").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal(Color.white, Get<PlayerUI>().ammo.icon.color);
        Hold("E", 1);
        Assert.Equal(0, Save.player);
        Assert.Equal("danGun0", Player.transform.Find("Gun").GetComponent<Animator>().runtimeAnimatorController.name);
    }

    [Fact]
    public void KeyboardRunsFacesJumpsAndPoints()
    {
        Start();
        Hold("D", 50);
        // 50 frames of D must land the player between x 4 and 6; the touch and gamepad tests use
        // the same range.
        Assert.InRange(Player.transform.position.x, 4, 6);
        Hold("A", 5);
        Assert.True(Player.transform.localScale.x < 0);
        Do("down J", "frames 10", "up J");
        Assert.True(Player.transform.position.y > 1.5f);
        Do("frames 100", "down W", "frames 2");
        Assert.Equal(1, Player.GetComponent<Animator>().GetInteger("Point"));
    }

    [Fact]
    public void GamepadRunsAndJumps()
    {
        Start();
        // Controller position 2 selects the gamepad, whose run comes from the Horizontal axis set
        // to 1 and then back to 0.
        Do("click Controller:UIShift.SetPos 2", "axis Horizontal 1", "frames 50", "axis Horizontal 0");
        Assert.InRange(Player.transform.position.x, 4, 6);
        Do("down JoystickButton0", "frames 10", "up JoystickButton0");
        Assert.True(Player.transform.position.y > 1.5f);
    }

    [Fact]
    public void TouchButtonsRunJumpAndFire()
    {
        Start();
        // Controller position 0 selects the touch buttons, whose Run click takes 1 to start and 0
        // to stop.
        Do("click Controller:UIShift.SetPos 0", "click PlayerUI.Run 1", "frames 50", "click PlayerUI.Run 0");
        Assert.InRange(Player.transform.position.x, 4, 6);
        Do("click PlayerUI.Fire true", "frames 30", "click PlayerUI.Fire false");
        Assert.True(Player.ammo.value < 30);
        Do("click PlayerUI.Jump true", "frames 10", "click PlayerUI.Jump false");
        Assert.True(Player.transform.position.y > 1.5f);
    }

    [Fact]
    public void FireShootsAtTheFireRateWhileAmmoLasts()
    {
        Start();
        Do("down H", "frames 41");
        // 41 frames of holding fire spend 4 of the 30 rounds, and every bullet moves right because
        // the player faces right.
        Assert.Equal(26, Player.ammo.value);
        Assert.All(All<Shooting>(), s => Assert.True(s.GetComponent<Rigidbody2D>().velocity.x > 0));
        Do("frames 300");
        // After 300 more frames all ammo is spent, including any pending adVal.
        Assert.Equal(0, Player.ammo.value + Player.ammo.adVal);
        Do("up H", "down W", "down H", "frames 5");
        // With no ammo, holding W while firing must create no bullet that moves upward.
        Assert.Empty(All<Shooting>().Where(s => s.GetComponent<Rigidbody2D>().velocity.y > 0));
    }

    [Fact]
    public void EmpIsThrownAndBurstsIntoAField()
    {
        Start();
        // Down plus fire throws an EMP, using one of the 3 and saving the count of 2 at once.
        Do("down S", "frames 2", "down H", "frames 2", "up H");
        Assert.Equal(2, Save.upgrades.emps);
        Assert.Equal(2, Saved("upgrades").GetProperty("emps").GetInt32());
        Assert.Single(All<EMP>());
        // Once the thrown EMP is destroyed, its field must grow and fade over the next 5 frames.
        Until(() => !Get<EMP>());
        Vector3 size = Get<EmpField>().transform.localScale;
        Do("frames 5");
        Assert.True(Get<EmpField>().transform.localScale.x > size.x);
        Assert.True(Get<EmpField>().GetComponent<SpriteRenderer>().color.a < 1);
    }
}
