/*
 * Covers the player's health rules and the arena's pickups: coins, the health potion, the random
 * potion and the silver pistol's ammo. Loot reads a drop prefab from a wave enemy's EnemyDropLoot,
 * and Drop places a prefab on the x axis. Tests then move the player onto it and advance frames.
 * For random potions, each attempt resets the host, reloads the arena and seeds Random so results
 * repeat.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PickupTests : Play
{
    static GameObject Loot(int wave, int item) => Waves[wave].enemy.GetComponent<EnemyDropLoot>().dropItem[item].itemDrop;

    static GameObject Drop(GameObject prefab, float x = 0f) => Object.Instantiate(prefab, new Vector3(x, 0f, 0f), Quaternion.identity);

    [Fact]
    public void PlayerIsDeadAtZeroFlashesWhenHurtAndHealsHalfAtTheFirstWaveOfALoop()
    {
        Arena(0);
        var spawner = Find<WaveSpawner>();
        // The next frame after 30 damage shows the sprite's alpha at 0, the hurt flash.
        Health.HurtPlayer(30);
        Frames();
        Assert.Equal(0f, Player.GetComponent<SpriteRenderer>().color.a);
        // Dropping waveCurrent from 2 to 1 counts as a new loop and heals half of 100: from 70 it
        // caps at 100, and from 20 it reaches 70.
        spawner.waveCurrent = 2;
        Frames();
        spawner.waveCurrent = 1;
        Frames();
        Assert.Equal(100f, Health.playerCurrentHealth);
        Health.playerCurrentHealth = 20f;
        spawner.waveCurrent = 2;
        Frames();
        spawner.waveCurrent = 1;
        Frames();
        Assert.Equal(70f, Health.playerCurrentHealth);
        Assert.False(Health.dead);
        // Dead is only set after a frame spent at zero health.
        Health.playerCurrentHealth = 0f;
        Frames();
        Assert.True(Health.dead);
    }

    [Fact]
    public void CoinAddsACoinWithTextAndSound()
    {
        Arena(0);
        // The coin lands on the player at the origin, raising 5 coins to 6.
        Drop(Find<WaveSpawner>().coin);
        Frames(2);
        Assert.Equal(6, Find<StatsUP>().coins);
        Assert.Null(Named("Coin(Clone)"));
        Assert.Equal("+1 Coin", Assert.Single(Host.Scene, go => go.GetComponent<FloatingText>()).GetComponent<FloatingText>().displayText.text);
        Assert.True(Heard("pickupCoin"));
    }

    [Fact]
    public void HealthPotionHealsAQuarterAfterAMomentButNotAtFullHealthNorPastIt()
    {
        Arena(0);
        // A potion under a player at full health stays. At 50 health a new one at (6,0) is taken
        // between 0.5 and 0.8 s for 25; at 90 the first one caps health at 100.
        Drop(Loot(0, 0));
        Seconds(1f);
        Assert.NotNull(Named("Health Potion(Clone)"));
        Player.transform.position = new Vector3(6f, 0f, 0f);
        Health.playerCurrentHealth = 50f;
        Drop(Loot(0, 0), 6f);
        Seconds(0.5f);
        Assert.Equal(50f, Health.playerCurrentHealth);
        Seconds(0.3f);
        Assert.Equal(75f, Health.playerCurrentHealth);
        Assert.True(Heard("pickupPotion"));
        Health.playerCurrentHealth = 90f;
        Player.transform.position = Vector3.zero;
        Frames(2);
        Assert.Equal(100f, Health.playerCurrentHealth);
        Assert.Null(Named("Health Potion(Clone)"));
    }

    [Fact]
    public void RandomPotionGivesEachOfItsSpeedMaxHealthAndHealthEffects()
    {
        // With 5 speed, 100 maximum and 60 health as the start, each outcome changes one value.
        // The loop stops once all six are seen or after 60 seeds, and the speed is back to 5 after
        // 5.1 s.
        var effects = new[] { (0f, 100f, 60f), (7.5f, 100f, 60f), (5f, 120f, 60f), (5f, 80f, 60f), (5f, 100f, 100f), (5f, 100f, 27f) };
        var seen = new System.Collections.Generic.HashSet<(float, float, float)>();
        for (int seed = 1; seed <= 60 && seen.Count < effects.Length; seed++)
        {
            Host.Reset();
            Scenes.Register();
            Arena(0);
            Random.InitState(seed);
            Health.playerCurrentHealth = 60f;
            Drop(Loot(2, 1), 3f);
            Seconds(1f);
            Player.transform.position = new Vector3(3f, 0f, 0f);
            Frames();
            var effect = (Player.moveSpeed, Health.playerMaxHealth, Health.playerCurrentHealth);
            Assert.Contains(effect, effects);
            seen.Add(effect);
            Seconds(5.1f);
            Assert.Equal(5f, Player.moveSpeed);
        }
        Assert.Equal(effects.Length, seen.Count);
    }

    [Fact]
    public void TwoSpeedPotionsTakenInTheirLastSecondsGiveTheSpeedBackWhenTheyEnd()
    {
        // Speed potions stay hidden while they work: seeds are tried until both are speed potions.
        for (int seed = 1; seed <= 60 && Host.Scene.Count(go => go.name == "Random Potion(Clone)") < 2; seed++)
        {
            // Each attempt starts over; the loop ends when two Random Potion objects remain in the
            // scene after the pickup.
            Host.Reset();
            Scenes.Register();
            Arena(0);
            Random.InitState(seed);
            Drop(Loot(2, 1), 3f);
            Drop(Loot(2, 1), 3f);
            // The player steps onto both potions only after 16 s.
            Seconds(16f);
            Player.transform.position = new Vector3(3f, 0f, 0f);
            Frames();
        }
        // At least one effect is still active, and it has worn off 5.1 s later.
        Assert.NotEqual(5f, Player.moveSpeed);
        Seconds(5.1f);
        Assert.Equal(5f, Player.moveSpeed);
    }

    [Fact]
    public void PistolPickupRefillsTheSilverPistolWhichFiresOnRWhileAmmoLasts()
    {
        Arena(0);
        var pistol = Find<SilverPistol>();
        Drop(Loot(2, 0), 3f);
        Frames();
        Player.transform.position = new Vector3(3f, 0f, 0f);
        Frames();
        // The pickup fills the pistol to 7. Disabling the knight spells leaves R to the pistol,
        // and each shot costs one.
        Assert.Equal(7, pistol.ammo);
        Find<KnightSpells>().enabled = false;
        Key(KeyCode.R);
        Assert.Equal(6, pistol.ammo);
        Assert.NotNull(Named("Silver Pistol Bullet(Clone)"));
        // At 0 ammo, after the earlier bullet is gone, R fires nothing.
        pistol.ammo = 0;
        Seconds(2f);
        Key(KeyCode.R);
        Assert.Null(Named("Silver Pistol Bullet(Clone)"));
    }
}
