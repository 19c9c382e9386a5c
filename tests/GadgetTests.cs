/*
 * Exercises the gadget that each world gives the player, driving a running scene through the Game
 * helpers with simulated key presses, button clicks and frame steps. Each test first calls Charge
 * with a world number, which picks the gadget tested, then turns the gadget on with K, either as a
 * one-frame Toggle or as a held key, and checks the player, PlayerUI fuel and active flag while
 * the gadget is on and after it ends.
 */
using UnityEngine;
using Xunit;

public class GadgetTests : Game
{
    PlayerUI PUI => Get<PlayerUI>();

    /// <summary>
    /// Holds A for 140 frames and waits 150 more, which must end with full fuel (GadVal 1), then
    /// walks right for 40 frames so each test begins from the same place.
    /// </summary>
    void Charge(int world)
    {
        Start("World" + world + "Level1");
        Do("down A", "frames 140", "up A", "frames 150");
        Assert.Equal(1, PUI.GadVal);
        Hold("D", 40);
    }

    /// <summary>
    /// One-frame press and release, used for gadgets that switch on and off; the held gadgets use
    /// "down K" and "up K" instead.
    /// </summary>
    void Toggle(string key = "K") => Hold(key, 1);

    [Fact]
    public void InvisibilityHidesThePlayerFromEnemiesUntilToggledOff()
    {
        Charge(0);
        Toggle();
        Assert.Equal("Untagged", Player.tag);
        Assert.Equal(0.3f, Player.GetComponent<SpriteRenderer>().color.a);
        Do("frames 20");
        // Fuel starts at 1 after Charge, so any value below 1 after 20 frames shows that it drains
        // while the gadget is on.
        Assert.True(PUI.GadVal < 1);
        Assert.True(Player.transform.Find("Gadget/Glow").gameObject.activeInHierarchy);
        // Clicking the PlayerUI gadget button ends the mode just as a second K press would, giving
        // back the Player tag.
        Do("click PlayerUI.Gadget true", "frames 1");
        Assert.Equal("Player", Player.tag);
        Assert.False(PUI.gadActive);
    }

    [Fact]
    public void AntiGravityTurnsThePlayerUpsideDown()
    {
        Charge(1);
        Toggle();
        Do("frames 20");
        Assert.True(Player.transform.position.y > 1);
        Assert.Equal(-1, Player.transform.localScale.y);
        Toggle();
        Do("frames 100");
        Assert.Equal(1, Player.GetComponent<Rigidbody2D>().gravityScale);
        // The third argument compares to 2 decimal places, so the player must settle back at
        // ground height within 0.005.
        Assert.Equal(0.5f, Player.transform.position.y, 2);
    }

    [Theory]
    [InlineData(2)]
    [InlineData(4)]
    public void JetPackLiftsWhileHeld(int world)
    {
        Charge(world);
        Do("down K", "frames 30");
        Assert.True(Player.transform.position.y > 2);
        Assert.True(PUI.gadActive);
        Do("up K", "frames 1");
        Assert.False(PUI.gadActive);
    }

    [Fact]
    public void PsionicsSpawnsAndRemovesItsPsionic()
    {
        Charge(3);
        Toggle();
        // The second Toggle must destroy the clone, which is why Find over active objects returns
        // null afterwards.
        Assert.Equal(Player.transform, Named("Psionic(Clone)").transform.parent);
        Toggle();
        Assert.Null(Engine.Active().Find(o => o.name == "Psionic(Clone)"));
    }

    [Fact]
    public void MorphingShowsTheToolsAndHoldsThePlayer()
    {
        Charge(5);
        Do("down K", "frames 2");
        Assert.True(Get<PlayerController>().stationary);
        Assert.True(Player.transform.Find("Gadget/Tools").GetComponent<Animator>().GetBool("Active"));
        Assert.Equal("tool1", Player.transform.Find("Gadget/Tools").GetChild(1).GetComponent<Animator>().runtimeAnimatorController.name);
        Do("up K", "frames 1");
        Assert.False(Get<PlayerController>().stationary);
    }

    [Fact]
    public void SizeManipulationShrinksWhileHeld()
    {
        Charge(6);
        Do("down K", "frames 2");
        Assert.Equal(new Vector3(0.5f, 0.5f, 0), Player.transform.localScale);
        Do("up K", "frames 1");
        Assert.Equal(new Vector3(1, 1, 0), Player.transform.localScale);
        Assert.Equal(1, Get<PlayerController>().scale);
    }

    [Fact]
    public void TimeWatchRewindsThePlayer()
    {
        Charge(7);
        Hold("D", 60);
        float x = Player.transform.position.x;
        // Holding the gadget button for 30 frames must move the player back more than 2 units from
        // where the 60 frames of running ended.
        Do("click PlayerUI.Gadget true", "frames 30");
        Assert.True(Player.transform.position.x < x - 2);
        Do("click PlayerUI.Gadget false", "frames 1");
        Assert.False(PUI.gadActive);
        float rise = 0;
        // Walks left, waits, then starts rewinding while J is held; the loop keeps the highest
        // upward speed over 100 frames, which must not exceed jumpForce.
        Do("down A", "frames 40", "up A", "frames 100", "click PlayerUI.Gadget true", "down J");
        for (int i = 0; i < 100; i++) { Do("frames 1"); rise = System.Math.Max(rise, Player.GetComponent<Rigidbody2D>().velocity.y); }
        Assert.True(rise <= Get<PlayerController>().jumpForce);
    }

    [Fact]
    public void GadgetEndsWhenTheFuelRunsOut()
    {
        Charge(0);
        Toggle();
        // 1100 frames drain the full tank to exactly 0, and the gadget switches itself off; the
        // Toggle that follows with no fuel must leave the tag unchanged.
        Do("frames 1100");
        Assert.Equal(0, PUI.GadVal);
        Assert.False(PUI.gadActive);
        Assert.Equal("Player", Player.tag);
        Toggle();
        Assert.Equal("Player", Player.tag);
    }
}
