/*
 * Tests of enemy health scaled by the loop, of death with its score, loot and sound, and of the
 * ways enemies hurt the player: contact, the gunslinger's bullet, blasts and shrapnel. Each test
 * places enemies with Spawn by wave index and position, steps game time, and then checks health,
 * named clones and heard sounds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : Play
{
    [Fact]
    public void EnemyScalesByLoopTakesDamageAndDiesWithScoreLootAndSound()
    {
        Arena(0);
        // At loop 2 the slime has 60 health, twice the 30 it has in the hero tests.
        Find<WaveSpawner>().loopCurrent = 2;
        // A drop rate of 1 makes this loot entry drop every time.
        Waves[0].enemy.GetComponent<EnemyDropLoot>().dropItem[0].dropRate = 1f;
        var slime = Spawn(0, 6f, 6f);
        Frames();
        Assert.Equal(60, slime.CurrentHealth);
        slime.HurtEnemy(59);
        Frames();
        Assert.False(slime.dead);
        slime.HurtEnemy(1);
        Frames();
        Assert.True(slime.dead);
        // The dead slime stays for one frame with its collider and renderer off. After the next
        // frame it has been destroyed, so Unity's object truth test gives false.
        Assert.False(slime.GetComponent<BoxCollider2D>().enabled || slime.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(10, (int)Find<PlayerStats>().currentScore);
        Assert.True(Heard("slimeDeath"));
        Assert.NotNull(Named("Divine Bobble(Clone)"));
        Frames();
        Assert.False(slime);
        var potion = Named("Health Potion(Clone)").transform.position;
        Assert.InRange(potion.x, 4.5f, 7.5f);
        Assert.InRange(potion.y, 4.5f, 7.5f);
    }

    [Fact]
    public void EachEnemyRollsItsOwnLootTableAroundItself()
    {
        Arena(0);
        var first = Spawn(0, -8f, -8f);
        // Index 2 is the enemy with WildWestMove. Its first drop is certain and its second never
        // happens.
        var second = Spawn(1 + 1, 8f, 8f);
        first.GetComponent<EnemyDropLoot>().dropItem = new EnemyDropLoot.Drop[0];
        second.GetComponent<EnemyDropLoot>().dropItem[0].dropRate = 1f;
        second.GetComponent<EnemyDropLoot>().dropItem[1].dropRate = 0f;
        Frames();
        // Stopping its movement keeps it at (8, 8), so the pistol's range is checked around that
        // point.
        second.GetComponent<WildWestMove>().enabled = false;
        second.HurtEnemy(100);
        Frames();
        var pistol = Named("Pistol(Clone)").transform.position;
        Assert.InRange(pistol.x, 6.5f, 9.5f);
        Assert.Null(Named("Random Potion(Clone)"));
    }

    [Fact]
    public void ContactHurtsThePlayerByDefenceWithTheHeroSoundANumberAndAFlash()
    {
        Arena(1);
        Find<PlayerStats>().currentDefence = 2f;
        // At 0.8 away the slime touches the player, and with defence 2 the hit costs 5 of the 80.
        Spawn(0, 0.8f, 0f);
        Frames(2);
        Assert.Equal(80f - 5f, Health.playerCurrentHealth);
        Assert.True(Heard("oofWoman"));
        Assert.Equal(5, Named("Damage Number(Clone)").GetComponent<FloatingNumbers>().damageNumber);
        Assert.Equal(0f, Player.GetComponent<SpriteRenderer>().color.a);
        // Further contact costs nothing while the sprite's alpha is 0, and the alpha is back to 1
        // after 0.5 s.
        Frames(2);
        Assert.Equal(80f - 5f, Health.playerCurrentHealth);
        Seconds(0.5f);
        Assert.Equal(1f, Player.GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void GunslingerHoldsItsDistanceAndShootsABulletThatHurtsThePlayer()
    {
        Arena(0);
        var gunslinger = Spawn(2, 10f, 0f).transform;
        Seconds(2f);
        // From x = 10 the gunslinger comes in to 6, and from 2 it backs off to 3. At 4 it never
        // moves, so it only moves outside that band.
        Assert.InRange(gunslinger.position.x, 5.9f, 6.1f);
        gunslinger.position = new Vector3(2f, 0f, 0f);
        Seconds(0.5f);
        Assert.InRange(gunslinger.position.x, 2.9f, 3.1f);
        gunslinger.position = new Vector3(4f, 0f, 0f);
        // There is no bullet 6.2 s after the spawn and there is one by 6.6 s. Within 0.6 s more it
        // has hit the player for 15.
        Seconds(3.7f);
        Assert.Null(Named("Silver Bullet(Clone)"));
        Seconds(0.4f);
        Assert.NotNull(Named("Silver Bullet(Clone)"));
        Assert.True(Heard("magmaFireballShoot"));
        Seconds(0.6f);
        Assert.Null(Named("Silver Bullet(Clone)"));
        Assert.Equal(85f, Health.playerCurrentHealth);
        Assert.True(Heard("Hurt"));
        Assert.Equal(4f, gunslinger.position.x);
    }

    [Fact]
    public void SilverBulletIsGoneOnAWallOrAfterASecond()
    {
        Arena(0);
        // Reads the gunslinger prefab's private bullet prefab by reflection.
        var bullet = (GameObject)typeof(WildWestMove).GetField("bullet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Waves[2].enemy.GetComponent<WildWestMove>());
        Player.transform.position = new Vector3(0f, -20f, 0f);
        Object.Instantiate(bullet, new Vector3(0f, -9f, 0f), Quaternion.identity);
        Object.Instantiate(bullet, new Vector3(0f, 0f, 0f), Quaternion.identity);
        // With the player far away, the bullet near the bottom is expected to meet a wall within
        // 0.5 s. The other one lasts past 0.5 s and is gone by 1.05 s.
        Seconds(0.5f);
        Assert.Single(Host.Scene, go => go.name == "Silver Bullet(Clone)");
        Seconds(0.55f);
        Assert.Null(Named("Silver Bullet(Clone)"));
    }

    /// <summary>
    /// Makes a blast with a 2 by 2 box around (x, y), switched off at first, and 25 damage.
    /// </summary>
    static explosion Blast(float x, float y = 0f)
    {
        var blast = new GameObject("Blast");
        blast.transform.position = new Vector3(x, y, 0f);
        var bomb = blast.AddComponent<explosion>();
        bomb.explosionRadius = blast.AddComponent<BoxCollider2D>();
        bomb.explosionRadius.size = new Vector2(2f, 2f);
        bomb.explosionRadius.enabled = false;
        bomb.explosionDamage = 25;
        return bomb;
    }

    [Fact]
    public void BlastHurtsThePlayerInItsBoxOnceScaledByLoopAndIsGoneAfterASecond()
    {
        Arena(0);
        Find<WaveSpawner>().loopCurrent = 2;
        // The boxes span x from 0 to 2 and from 3 to 5. The loss of 50, which is 25 doubled by
        // loop 2, comes as one hit.
        Blast(1f);
        Blast(4f);
        Seconds(0.5f);
        Assert.Equal(50f, Health.playerCurrentHealth);
        Assert.True(Heard("Hurt"));
        Seconds(0.6f);
        Assert.Null(Named("Blast"));
    }

    [Fact]
    public void ExplodeForEnemiesHurtsEnemiesAndNotThePlayer()
    {
        Arena(0);
        var slime = Spawn(0, 5f, 5.5f);
        var bomb = Blast(5f, 5f);
        Frames();
        // The slime at (5, 5.5) is inside the box from 4 to 6. 20 damage leaves it 10 of 30, and
        // with the flag set the player is unharmed.
        bomb.Explode(20, true);
        Assert.Equal(10, slime.CurrentHealth);
        Assert.Equal(100f, Health.playerCurrentHealth);
    }

    [Fact]
    public void ShrapnelIsPushedOutStopsAndHurtsThePlayerOnContact()
    {
        Arena(0);
        GameObject Piece(float y)
        {
            var shrapnel = new GameObject("Shrapnel");
            shrapnel.transform.position = new Vector3(0f, y, 0f);
            shrapnel.AddComponent<BoxCollider2D>().isTrigger = true;
            shrapnel.AddComponent<Rigidbody2D>();
            shrapnel.AddComponent<bombSchrapnel>().damageNumber = Waves[0].enemy.GetComponent<HurtPlayer>().damageNumber;
            return shrapnel;
        }
        var piece = Piece(2f);
        var body = piece.GetComponent<Rigidbody2D>();
        Frames();
        // A piece at y = 2 gets velocity (0, 6) on its first frame and has stopped by 2.6 s.
        Assert.Equal(new Vector2(0f, 6f), body.velocity);
        Seconds(2.6f);
        float y = piece.transform.position.y;
        Seconds(0.5f);
        Assert.Equal(y, piece.transform.position.y);
        Assert.Equal(100f, Health.playerCurrentHealth);
        // Only contact hurts: each piece the player touches costs 20, the slime's contact damage
        // number.
        Player.transform.position = piece.transform.position;
        Frames();
        Assert.Equal(80f, Health.playerCurrentHealth);
        Piece(Player.transform.position.y);
        Frames();
        Assert.Equal(60f, Health.playerCurrentHealth);
    }
}
