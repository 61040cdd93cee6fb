/*
 * Tests of the player's controls and of both heroes' attacks: movement and standing still, the
 * knight's sword, and the archer's arrows, pickups, dash and fire-arrow spell. Each test sets
 * fields or holds and taps keys through Host and Key, steps game time, and then checks velocities,
 * cooldown flags, counters, clones and heard sounds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HeroTests : Play
{
    [Fact]
    public void PlayerMovesByTheAxesSlowerOnDiagonalsAndStandsStillWhenItCannotMove()
    {
        Arena(1);
        Host.Hold(KeyCode.RightArrow);
        Frames(2);
        // One held arrow gives speed 6 on its axis. With two held, each axis gets 4.5, three
        // quarters of that.
        Assert.Equal(new Vector2(6f, 0f), Player.myrigidbody.velocity);
        Assert.True(Player.GetComponent<Animator>().GetBool("PlayerMoving"));
        Host.Hold(KeyCode.UpArrow);
        Frames(2);
        Assert.Equal(new Vector2(4.5f, 4.5f), Player.myrigidbody.velocity);
        Assert.Equal(1f, Player.GetComponent<Animator>().GetFloat("Move Y"));
        // One frame lets the stop take hold. After it, velocity is zero and x stays within 0.001.
        Player.canMove = false;
        Frames();
        float x = Player.transform.position.x;
        Frames(2);
        Assert.Equal(Vector2.zero, Player.myrigidbody.velocity);
        Assert.Equal(x, Player.transform.position.x, 3);
    }

    [Fact]
    public void KnightSwingsOnFWithACooldownAndTheSwordHurtsEnemiesAndBreaksObjects()
    {
        Arena(0);
        // A press at the very start does not attack, but one after 0.5 s does, with one swing
        // sound. A second press right away adds no sound.
        Key(KeyCode.F);
        Assert.False(Player.attacking);
        Seconds(0.5f);
        Host.Hold(KeyCode.F);
        Frames();
        Assert.True(Player.attacking && Player.GetComponent<Animator>().GetBool("Attacking"));
        Assert.Single(Host.Output, line => line.StartsWith("sound: swing"));
        Host.Release(KeyCode.F);
        Key(KeyCode.F);
        Assert.Single(Host.Output, line => line.StartsWith("sound: swing"));

        var slime = Spawn(0, 1f, 0f);
        var crate = new GameObject("Crate") { tag = "DestroyableObject" };
        crate.AddComponent<BoxCollider2D>();
        crate.transform.position = new Vector3(1f, 0.5f, 0f);
        // With the sword's collider switched on by hand, the slime 1 away loses 10 of its 30 and
        // the DestroyableObject crate is destroyed.
        Named("Weapon").GetComponent<BoxCollider2D>().enabled = true;
        Frames(2);
        Assert.Equal(20, slime.CurrentHealth);
        Assert.Equal(10, Named("Damage Number(Clone)").GetComponent<FloatingNumbers>().damageNumber);
        Assert.NotNull(Named("Damage Burst(Clone)"));
        Assert.True(Heard("Impact"));
        Assert.False(crate);
    }

    [Fact]
    public void ArcherShootsAnArrowThatHurtsTheEnemyInItsPath()
    {
        // Laid out with an attack speed, the archer shoots once it has run out.
        PlayerPrefs.SetInt("CharacterSelected", 1);
        Host.LoadScene("Arena");
        // The next wave is put far off, so only the test's slimes stand in the arrow's way.
        Player.attackSpeed = 0.4f;
        Find<WaveSpawner>().timeBetweenWaves = 1e6f;
        var archer = Find<Archer>();
        archer.arrow = 3;
        Seconds(0.5f);
        Key(KeyCode.F);
        Assert.Equal(2, archer.arrow);
        Assert.True(Player.attacking);
        var slime = Spawn(0, 4f, 0f);
        // Two slimes side by side lose exactly 8 between them, so the arrow hits only one of them,
        // once.
        var other = Spawn(0, 4f, 0.3f);
        Seconds(0.5f);
        Assert.False(Player.attacking);
        Assert.True(Heard("bowShoot(1)") || Heard("bowShoot(2)") || Heard("bowShoot(3)"));
        Seconds(0.3f);
        Assert.Equal(30 + 30 - 8, slime.CurrentHealth + other.CurrentHealth);
        Assert.Null(Named("Arrow(Clone)"));
        // Walking onto the dropped arrow gives back the arrow that was shot.
        Player.transform.position = Named("Dropped Arrow(Clone)").transform.position;
        Frames(2);
        Assert.Equal(3, archer.arrow);
    }

    [Fact]
    public void ArrowsStopAtWallsPassThroughEnemiesWithPhantomArrowsAndNeedArrowsLeft()
    {
        Arena(1);
        // With this upgrade the arrow passes the slime at x = 4 and leaves its drop past x = 14.
        Find<StatsUP>().ArrowUpgrade = true;
        Find<Archer>().arrow = 1;
        Spawn(0, 4f, 0f);
        Seconds(0.5f);
        Key(KeyCode.F);
        Seconds(0.7f);
        Assert.NotNull(Named("Arrow(Clone)"));
        Seconds(1.2f);
        Assert.Null(Named("Arrow(Clone)"));
        Assert.True(Named("Dropped Arrow(Clone)").transform.position.x > 14f);
        // With no arrows left, a press shoots nothing.
        Key(KeyCode.F);
        Seconds(0.6f);
        Assert.Equal(0, Find<Archer>().arrow);
        Assert.Null(Named("Arrow(Clone)"));
    }

    [Fact]
    public void DroppedArrowGivesAnArrowBackUpToTheMaximum()
    {
        Arena(1);
        var archer = Find<Archer>();
        // One short of the maximum of 10: the first drop fills it, and the second is picked up too
        // but adds nothing.
        archer.arrow = 9;
        for (int i = 0; i < 2; i++)
        {
            var drop = new GameObject("Dropped Arrow");
            drop.AddComponent<BoxCollider2D>().isTrigger = true;
            drop.AddComponent<DroppedArrow>();
        }
        Frames(2);
        Assert.Equal(10, archer.arrow);
        Assert.Null(Named("Dropped Arrow"));
        Assert.True(Heard("pickupArrow"));
    }

    [Fact]
    public void ArcherDashesInTheLastDirectionThenCoolsDown()
    {
        Arena(1);
        // A tap right sets the last direction, so E with no arrow key held still dashes right at
        // 45.
        Key(KeyCode.RightArrow);
        Seconds(2f);
        float x = Player.transform.position.x;
        Host.Hold(KeyCode.E);
        Frames();
        Assert.Equal(new Vector2(45f, 0f), Player.myrigidbody.velocity);
        Assert.True(Heard("ArcherDash"));
        Assert.NotNull(Named("Dash Effect(Clone)"));
        Seconds(0.2f);
        Assert.True(Player.isDashCd);
        Assert.True(Player.transform.position.x - x > 3f);
        x = Player.transform.position.x;
        // Holding E for 2.2 s brings a second dash, and 2.2 s after the release the cooldown is
        // over.
        Seconds(2.2f);
        Host.Release(KeyCode.E);
        Assert.True(Player.transform.position.x - x > 3f);
        Seconds(2.2f);
        Assert.False(Player.isDashCd);
    }

    [Fact]
    public void MultiShotShootsFiveFireArrowsSpendsOilAndCoolsDown()
    {
        Arena(1);
        var archer = Find<Archer>();
        archer.oil = 10;
        var slime = Spawn(0, 6f, 0f);
        Spawn(0, 6f, 0.3f);
        // Five fire arrows use all 10 oil and start a cooldown. Another press during it leaves the
        // refilled 10 untouched.
        Key(KeyCode.R);
        Assert.Equal(5, Host.Scene.Count(go => go.name == "Fire Arrow(Clone)"));
        Assert.True(Heard("ArcherFireArrow"));
        Assert.Equal(0, archer.oil);
        Assert.True(archer.isArrowsCd);
        archer.oil = 10;
        Key(KeyCode.R);
        Assert.Equal(10, archer.oil);
        Seconds(0.5f);
        // A slime at 17 or less has taken an arrow's 8 and the fire's 5.
        Assert.Single(Host.Scene, go => go.name == "Fire(Clone)");
        Assert.True(slime.CurrentHealth <= 30 - 8 - 5);
        Seconds(5f);
        Assert.False(archer.isArrowsCd);
        Assert.Null(Named("Fire Arrow(Clone)"));
        Assert.Null(Named("Dropped Arrow(Clone)"));
    }

    [Fact]
    public void FireArrowsBurstAfterTheirTimeAndInfernalArrowsHalvesTheCost()
    {
        Arena(1);
        var archer = Find<Archer>();
        archer.oil = 5;
        Frames();
        // 5 oil cannot cast the spell until the upgrade halves its cost to 5.
        Assert.False(archer.canArrows);
        archer.UpgradedSpell = true;
        Key(KeyCode.R);
        Assert.Equal(0, archer.oil);
        // The arrows burst between 0.9 and 1.1 s into five fires, and a slime standing in one
        // loses 5.
        Seconds(0.9f);
        Assert.Null(Named("Fire(Clone)"));
        Seconds(0.2f);
        Assert.Equal(5, Host.Scene.Count(go => go.name == "Fire(Clone)"));
        var fire = Named("Fire(Clone)").transform.position;
        var slime = Spawn(0, fire.x, fire.y);
        Frames();
        Assert.Equal(30 - 5, slime.CurrentHealth);
    }

    [Fact]
    public void KilledEnemiesDropOilForTheArcherHalfTheTimeAndItIsPickedUp()
    {
        Arena(1);
        Find<SpellLogos>().enabled = false;
        int drops = 0;
        // Twenty kills, clearing each round's oil. Between 4 and 16 drops fits a one-in-two chance
        // with room for luck.
        for (int i = 0; i < 20; i++)
        {
            var slime = Spawn(0, 8f, 8f);
            Frames();
            slime.HurtEnemy(100);
            Frames(2);
            drops += Host.Scene.Count(go => go.name == "Oil(Clone)");
            foreach (var oil in Host.Scene.Where(go => go.name == "Oil(Clone)").ToList())
            {
                Object.Destroy(oil);
            }
        }
        Assert.InRange(drops, 4, 16);
        // Oil dropped at the origin is picked up within two frames and gives 1.
        Find<Archer>().DropOil(Vector3.zero);
        Frames(2);
        Assert.Equal(1, Find<Archer>().oil);
        Assert.True(Heard("pickupOil"));
    }
}
