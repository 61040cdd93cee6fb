/*
 * Exercises the knight's spells in the arena: the divinity buff, the curse form toggled with E,
 * the concentration channel held on R, and the divine bobbles that killed enemies drop. Each test
 * loads hero 0 with Arena, which holds the first wave back. It then drives time with Frames or
 * Seconds and input with Key or Host.Hold, and checks KnightSpells, PlayerStats, UIManager labels
 * and player health. Where a test sets a KnightSpells field directly, it runs a frame before
 * reading the stats or text that follow from it.
 */
using UnityEngine;
using Xunit;

public class KnightTests : Play
{
    [Fact]
    public void FullDivinityGivesTheDivineBuffAndLosingItTakesItBack()
    {
        Arena(0);
        var knight = Find<KnightSpells>();
        // Seconds(1f) is 60 frames of 1/60 s, enough for divinity to climb past 0.9 on its own.
        Seconds(1f);
        Assert.True(knight.Divinity > 0.9f);
        // The buff shows after one frame as attack 20, twice the 10 read once divinity drops to
        // 50, when the buff label is cleared again.
        knight.Divinity = 99.99f;
        Frames();
        var stats = Find<PlayerStats>();
        Assert.Equal(20f, stats.currentAttack);
        Assert.Equal("Divine, ", Find<UIManager>().buffText.text);
        knight.Divinity = 50f;
        Frames();
        Assert.Equal(10f, stats.currentAttack);
        Assert.Equal("", Find<UIManager>().buffText.text);
    }

    [Fact]
    public void CurseFormTogglesOnEAndAFullCurseLeavesTheKnightCursedUntilItDrains()
    {
        Arena(0);
        var knight = Find<KnightSpells>();
        var stats = Find<PlayerStats>();
        Seconds(1f);
        // Key holds E for one frame and runs one more after release; the form lifts defence 1→2.5,
        // speed 5→7.5 and attack 10→25.
        Key(KeyCode.E);
        Assert.True(knight.DivineShield);
        Assert.Equal((2.5f, 7.5f, 25f), (stats.currentDefence, Player.moveSpeed, stats.currentAttack));
        Assert.Contains("Cursed power, ", Find<UIManager>().buffText.text);
        // A second in the form builds about 2 curse and costs health, and pressing E again
        // restores the base values.
        Seconds(1f);
        Assert.InRange(knight.Curse, 1.9f, 2.1f);
        Assert.True(Health.playerCurrentHealth < 100f);
        Key(KeyCode.E);
        Assert.False(knight.DivineShield);
        Assert.Equal((1f, 5f, 10f), (stats.currentDefence, Player.moveSpeed, stats.currentAttack));

        Seconds(1f);
        Key(KeyCode.E);
        // With the form re-entered, forcing the curse to 100 ends the form on the next frame and
        // leaves the Cursed debuff with base defence.
        knight.Curse = 100f;
        Frames();
        Assert.True(knight.Cursed);
        Assert.False(knight.DivineShield);
        Assert.Equal(1f, stats.currentDefence, 4);
        Assert.Equal("Cursed, ", Find<UIManager>().debuffText.text);
        Seconds(1f);
        // While cursed, E does not bring the form back.
        Key(KeyCode.E);
        Assert.False(knight.DivineShield);
        // 21 frames of a full second each give the curse 21 simulated seconds to drain before
        // Cursed and its label clear.
        Frames(21, 1f);
        Assert.False(knight.Cursed);
        Assert.Equal("", Find<UIManager>().debuffText.text);
    }

    [Fact]
    public void ConcentrationHurtsEveryEnemyInItsBoxEachTickAndDrainsDivinity()
    {
        Arena(0);
        var knight = Find<KnightSpells>();
        // Only 10 divinity is given, so the channel runs dry within about 0.55 s even though R
        // stays held.
        knight.Divinity = 10f;
        // Enemies sit at (2,0), (-2,2) and (6,0); the first two fall inside the spell's box and
        // the third does not.
        var near = Spawn(0, 2f, 0f);
        var other = Spawn(0, -2f, 2f);
        var far = Spawn(0, 6f, 0f);
        Frames();
        // Host.Hold keeps R down across frames, unlike Key, which releases it.
        Host.Hold(KeyCode.R);
        Frames(2);
        Assert.False(Player.canMove);
        Assert.True(knight.ConcentrationActive);
        Seconds(0.25f);
        // Each tick costs 2: 28 after the first tick, 26 after the next 0.2 s later, while the far
        // enemy is untouched.
        Assert.Equal((28, 28, 30), (near.CurrentHealth, other.CurrentHealth, far.CurrentHealth));
        Seconds(0.2f);
        Assert.Equal(26, near.CurrentHealth);
        Seconds(0.1f);
        Assert.True(knight.Divinity <= 0f);
        Assert.True(knight.concentrationCD > 0f);
        Seconds(0.3f);
        // The channel ends with R still held, but movement only comes back after R is released.
        Assert.False(knight.ConcentrationActive);
        Host.Release(KeyCode.R);
        Frames();
        Assert.True(Player.canMove);
    }

    [Fact]
    public void KilledEnemyDropsABobbleThatCanBeTakenAfterAMomentAndIsGoneLater()
    {
        Arena(0);
        var knight = Find<KnightSpells>();
        // Starting at 50 health makes the bobble's heal visible.
        Health.playerCurrentHealth = 50f;
        var slime = Spawn(0, 0.5f, 3f);
        Frames();
        slime.HurtEnemy(100);
        Frames(2);
        var bobble = Named("Divine Bobble(Clone)");
        Assert.NotNull(bobble);
        // Standing on the bobble does nothing for 0.5 s; by 0.8 s it is taken for 5 health and at
        // least 15 divinity.
        Player.transform.position = bobble.transform.position;
        Seconds(0.5f);
        Assert.NotNull(Named("Divine Bobble(Clone)"));
        Assert.Equal(50f, Health.playerCurrentHealth);
        Seconds(0.3f);
        Assert.Null(Named("Divine Bobble(Clone)"));
        Assert.Equal(55f, Health.playerCurrentHealth);
        Assert.True(knight.Divinity >= 15f);

        // A bobble at (8,8) is out of reach; after 190 frames of 0.1 s (19 s) it remains, and 1.5
        // s later it is gone.
        Object.Instantiate(knight.DivineBobble, new Vector3(8f, 8f, 0f), Quaternion.identity);
        Frames(190, 0.1f);
        Assert.NotNull(Named("Divine Bobble(Clone)"));
        Frames(15, 0.1f);
        Assert.Null(Named("Divine Bobble(Clone)"));
    }

    [Theory]
    [InlineData(false, false, 95f, 100f, 100f, 100f, 0f)]
    [InlineData(false, true, 10f, 40f, 40f, 50f, 0f)]
    [InlineData(true, false, 10f, 40f, 10f, 40f, 5f)]
    public void BobbleGainsAreCappedDoubledByTheUpgradeAndLowerTheCurseWhenCursed(bool cursed, bool upgrade, float divinity, float health, float divinityAfter, float healthAfter, float curseAfter)
    {
        Arena(0);
        var knight = Find<KnightSpells>();
        knight.BobbleBuff = upgrade;
        var bobble = Object.Instantiate(knight.DivineBobble, new Vector3(3f, 0f, 0f), Quaternion.identity);
        // Waiting 0.8 s before moving the player onto it lets the pickup delay pass.
        Seconds(0.8f);
        knight.Cursed = cursed;
        knight.Curse = cursed ? 15f : 0f;
        knight.Divinity = divinity;
        Health.playerCurrentHealth = health;
        Player.transform.position = bobble.transform.position;
        Frames();
        // Rounding absorbs a frame of regeneration. Row 1 caps 95 and 100 at 100; with the
        // upgrade, 10 divinity and 40 health become 40 and 50; while cursed, nothing is gained and
        // the curse drops 15→5.
        Assert.Equal((divinityAfter, healthAfter, curseAfter), (Mathf.Round(knight.Divinity), Mathf.Round(Health.playerCurrentHealth), Mathf.Round(knight.Curse)));
    }
}
