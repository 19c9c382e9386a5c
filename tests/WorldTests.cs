/*
 * Checks level objects by walking the player around the starting scene: damage and healing steps,
 * death and checkpoints, crates, consoles, pickups, the elevator, the recharger, the enemy, the
 * camera and short-lived effects. Walk moves the player to a given x by holding A or D, and Until
 * waits on enemy state, so most tests depend on the layout of World0Level1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : Game
{
    void Walk(float x)
    {
        // The direction is fixed at the start, so Walk cannot correct an overshoot.
        string key = x > Player.transform.position.x ? "D" : "A";
        Do("down " + key);
        // The sign makes the remaining distance positive on either side; walking left to -6 uses A
        // and stops once x + 6 ≤ 0.05, so at x ≤ -5.95.
        Until(() => (x - Player.transform.position.x) * (key == "D" ? 1 : -1) <= 0.05f);
        Do("up " + key, "frames 1");
    }

    [Fact]
    public void HealthAndAmmoMoveOneStepAtATimeAndDeathReloads()
    {
        Start();
        Hold("DownArrow", 1);
        // A DownArrow hit of 10 is applied one point per frame: 99 after 2 frames, 90 after 30.
        Do("frames 2");
        Assert.Equal(99, Player.health.value);
        Do("frames 30");
        Assert.Equal(90, Player.health.value);
        Hold("LeftArrow", 1);
        Hold("UpArrow", 1);
        Hold("RightArrow", 1);
        Do("frames 30");
        Assert.Equal(100, Player.health.value);
        Assert.Equal(30, Player.ammo.value);
        Player old = Player;
        // Ten hits use up all 100 health; after 400 frames a new Player object exists and the
        // status names the same level.
        for (int i = 0; i < 10; i++) { Hold("DownArrow", 1); }
        Do("frames 400");
        Assert.NotSame(old, Player);
        Assert.Equal("World0Level1", Do("frames 1").Split(' ')[0]);
    }

    [Fact]
    public void CheckpointRespawnsAtHalfHealth()
    {
        Start();
        // Passing x 4 sets the checkpoint, so the death after walking to 20 respawns there with 51
        // health and the Player tag.
        Walk(4);
        CheckPoint point = Get<CheckPoint>();
        Assert.True(point.isCheck);
        Assert.Same(point, Player.checkpoint);
        Walk(20);
        for (int i = 0; i < 10; i++) { Hold("DownArrow", 1); }
        Do("frames 400");
        Assert.Equal(51, Player.health.value);
        Assert.InRange(Player.transform.position.x, 3.5f, 4.5f);
        Assert.Equal("Player", Player.tag);
    }

    [Fact]
    public void CrateBreaksIntoPickupsAndDebris()
    {
        Start();
        // Twenty frames of fire break the crate into 4 pickups and 2 debris sprites.
        Do("down H", "frames 20", "up H");
        Assert.Null(Get<Crate>());
        Assert.Equal(4, All<PickUps>().Length);
        Assert.Equal(2, All<SpriteRenderer>().Count(r => r.name == "Debris(Clone)"));
    }

    [Fact]
    public void ConsoleFlickersTakesHitsAndExplodes()
    {
        Start();
        Consol console = Get<Consol>();
        Sprite screen = console.GetComponent<SpriteRenderer>().sprite;
        Do("frames 30");
        // The screen sprite must change within 30 frames while nothing is firing at it.
        Assert.NotEqual(screen, console.GetComponent<SpriteRenderer>().sprite);
        Do("down H", "frames 40");
        Assert.Equal("broken2", console.GetComponent<SpriteRenderer>().sprite.name);
        Do("frames 40", "up H");
        Assert.Equal("broken0", console.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(console.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(8, All<PickUps>().Length);
    }

    [Fact]
    public void PickupsAreCollected()
    {
        Start();
        Do("down H", "frames 20", "up H", "frames 200");
        // Picks the money pickup nearest x 0; its pickup fields stay readable after Unity destroys
        // it, so the reward is checked after collection.
        PickUps money = All<PickUps>().Where(p => p.pickup.type == PickupType.Money).OrderBy(p => System.Math.Abs(p.transform.position.x)).First();
        int before = Save.upgrades.money;
        Walk(money.transform.position.x);
        Assert.False(money);
        Assert.Equal(before + money.pickup.value, Save.upgrades.money);
        Assert.Equal(Save.upgrades.money, Saved("upgrades").GetProperty("money").GetInt32());
    }

    [Fact]
    public void ElevatorCarriesThePlayerBetweenItsLimits()
    {
        Start();
        Walk(-6);
        // The lift stops at y 4.75 carrying the player at 5.5, and at y -0.25 with the player at
        // 0.5.
        Do("down W", "frames 200", "up W", "frames 5");
        Elevator lift = Get<Elevator>();
        Assert.Equal(4.75f, lift.transform.position.y, 1);
        Assert.Equal(5.5f, Player.transform.position.y, 1);
        Do("down S", "frames 200", "up S", "frames 5");
        Assert.Equal(-0.25f, lift.transform.position.y, 1);
        Assert.Equal(0.5f, Player.transform.position.y, 1);
        Walk(-3.1f);
        // An EMP thrown at the lift must leave it at the bottom even after the EMP object is gone
        // and W is held for 100 frames.
        Do("down A", "frames 1", "up A", "down S", "frames 2", "down H", "frames 2", "up H", "up S");
        Until(() => !Get<EMP>());
        Do("down W", "frames 100", "up W");
        Assert.Equal(-0.25f, lift.transform.position.y, 1);
        Walk(-3.7f);
        // A second EMP, then a short W press at the lift: 300 frames later the lift is at the top,
        // and once the EMP is gone S for 100 frames does not move it.
        Do("down S", "frames 2", "down H", "frames 2", "up H", "up S", "frames 20");
        Walk(-6);
        Do("down W", "frames 1", "up W");
        Walk(-3);
        Do("frames 300");
        Assert.Equal(4.75f, lift.transform.position.y, 1);
        Until(() => !Get<EMP>());
        Do("down S", "frames 100", "up S");
        Assert.Equal(4.75f, lift.transform.position.y, 1);
    }

    [Fact]
    public void RechargerFillsTheGadgetFuel()
    {
        Start();
        // Standing at x -14 for 150 frames fills the fuel to 1 and sets feulMaxed.
        Walk(-14);
        Do("frames 150");
        Assert.Equal(1, Get<PlayerUI>().GadVal);
        Assert.True(Get<PlayerUI>().feulMaxed);
    }

    [Fact]
    public void EnemyWalksUpAimsFiresAndFalls()
    {
        Start();
        EnemyShooting enemy = Get<EnemyShooting>();
        Do("frames 100");
        // The enemy starts to the right, so after 100 frames it has moved left of x 60 and faces
        // left.
        Assert.True(enemy.transform.position.x < 60);
        Assert.True(enemy.transform.localScale.x < 0);
        Until(() => enemy.inRange);
        // Once in range and after 60 more frames, its x must stay fixed to 2 decimals while its
        // shots hurt the player.
        Do("frames 60");
        float x = enemy.transform.position.x;
        Do("frames 100");
        Assert.Equal(x, enemy.transform.position.x, 2);
        Assert.True(Player.health.value < 100);
        Assert.Equal("Player", Player.tag);
        Do("click InfoEnemy.BotSelect 0");
        Assert.Equal("Zapbot", Named("Line6").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void EnemyFallsToShotsIntoPickups()
    {
        Start();
        Until(() => Get<EnemyShooting>().inRange && Get<EnemyAmmo>());
        Do("down H");
        int pickups = 0;
        // The pickup count is taken on each frame while the enemy lives, so the final count must
        // be exactly 4 more than just before it died.
        Until(() => { if (Get<EnemyHealth>()) { pickups = All<PickUps>().Length; } return !Get<EnemyHealth>(); });
        Assert.Equal(pickups + 4, All<PickUps>().Length);
    }

    [Fact]
    public void EnemyShotTakesItsPowerAndPops()
    {
        Start();
        Until(() => Get<EnemyAmmo>());
        EnemyAmmo shot = Get<EnemyAmmo>();
        Until(() => Player.health.value < 100);
        Do("frames 10");
        // One enemy shot takes 5 health and is destroyed within 10 frames of the hit.
        Assert.Equal(95, Player.health.value);
        Assert.False(shot);
        Walk(Get<EnemyShooting>().transform.position.x - 1);
        // The pending adVal is added so the baseline includes health still being applied.
        int health = Player.health.value + Player.health.adVal;
        Until(() => Player.health.value < health);
        Do("frames 10");
        Assert.Equal(health - 5, Player.health.value);
    }

    [Fact]
    public void PickupKindIsDrawnByLikelihood()
    {
        Start();
        PickUps prefab = Save.pickUp.GetComponent<PickUps>();
        // Zeroing every other kind's likelihood on the prefab must make every dropped pickup ammo.
        prefab.pickUps.silver.likelyhood = prefab.pickUps.gold.likelyhood = prefab.pickUps.emerald.likelyhood = 0;
        prefab.pickUps.ruby.likelyhood = prefab.pickUps.diamond.likelyhood = prefab.pickUps.health.likelyhood = 0;
        Do("down H", "frames 20", "up H");
        Assert.All(All<PickUps>(), p => Assert.Equal(PickupType.Ammo, p.pickup.type));
    }

    [Fact]
    public void CameraFollowsInsideItsBoundsAndShakes()
    {
        Start();
        Transform cam = Get<PlayerCam>().transform;
        Transform far = Named("Layer3").transform;
        Walk(10);
        Do("frames 30");
        // The camera follows to about x 10 and the far layer moves right; at x -25 the camera is
        // held at its -20 bound.
        Assert.InRange(cam.position.x, 9.9f, 10.2f);
        Assert.True(far.position.x > 0);
        Walk(-25);
        Do("frames 30");
        Assert.Equal(-20, cam.position.x);
        Do("down H", "frames 3");
        // Firing shakes the camera's first child away from x 0.
        Assert.NotEqual(0, cam.GetChild(0).localPosition.x);
    }

    [Fact]
    public void PopsVanishAfterTheirTime()
    {
        Start();
        Do("down H", "frames 3", "up H");
        TimedDeath pop = All<TimedDeath>().First(t => t.name == "Pop(Clone)");
        // A Pop from firing must still exist after 48 frames and be gone 3 frames later.
        Do("frames 48");
        Assert.True(pop);
        Do("frames 3");
        Assert.False(pop);
    }
}
