/*
 * Tests of the arena's lava pools, lava-map grass and wave spawner. Each test starts with Arena
 * from the Play base class, steps frames or seconds of game time, and then checks the scene, the
 * player's health and speed, or the spawner's texts. NextWave plays a whole wave by killing each
 * enemy as it appears, so the wave test can count a wave's enemies and see where they came.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ArenaTests : Play
{
    /// <summary>
    /// Builds a lava prefab whose trigger collider starts off. The lava test expects no burn in the
    /// first 0.4 s, and expects the collider off again before the clone is removed.
    /// </summary>
    static GameObject LavaPool()
    {
        var lava = Host.Prefab(new GameObject("Lava"));
        lava.AddComponent<CapsuleCollider2D>().enabled = false;
        lava.GetComponent<CapsuleCollider2D>().isTrigger = true;
        lava.AddComponent<MeshRenderer>();
        lava.AddComponent<LavaPool>();
        return lava;
    }

    [Fact]
    public void LavaPoolsSpawnAtWavesThreeAndSixBurnAndGoAway()
    {
        Arena(0);
        var pools = new GameObject("Pools").AddComponent<LavaAndAcidPools>();
        pools.lava = LavaPool();
        // Both spawn points are the player's transform, so the pool lands under the player.
        pools.spawnPoints = new[] { Player.transform, Player.transform };
        var spawner = Find<WaveSpawner>();
        spawner.waveCurrent = 3;
        Frames(2);
        Assert.Single(Host.Scene, go => go.name == "Lava(Clone)");
        // Standing in the pool, the player loses nothing by 0.4 s and 4 to 6 points by 1.4 s, and
        // gains the Burning debuff.
        Seconds(0.4f);
        Assert.Equal(100f, Health.playerCurrentHealth);
        Seconds(1f);
        float burnt = Health.playerCurrentHealth;
        Assert.InRange(burnt, 94f, 96f);
        Assert.Contains("Burning, ", Find<UIManager>().debuffText.text);
        // At x = 8 the player is off the pool, yet the burn goes on for about 7 more points over 2
        // s. The debuff then ends and health holds still.
        Player.transform.position = new Vector3(8f, 0f, 0f);
        Seconds(2f);
        Assert.InRange(burnt - Health.playerCurrentHealth, 6.9f, 7.1f);
        Seconds(1.5f);
        Assert.DoesNotContain("Burning, ", Find<UIManager>().debuffText.text);
        float health = Health.playerCurrentHealth;
        Seconds(1f);
        Assert.Equal(health, Health.playerCurrentHealth);
        Seconds(6.2f);
        Assert.False(Named("Lava(Clone)").GetComponent<CapsuleCollider2D>().enabled);
        Seconds(4f);
        Assert.Null(Named("Lava(Clone)"));
        // Wave 4 must add no pool, so the single clone after wave 6 is the one wave 6 spawned.
        spawner.waveCurrent = 4;
        Frames();
        spawner.waveCurrent = 6;
        Frames();
        Assert.Single(Host.Scene, go => go.name == "Lava(Clone)");
    }

    [Fact]
    public void LavaMapGrassSlowsThePlayerByAThirdInside()
    {
        Arena(0);
        var grass = new GameObject("Grass");
        grass.transform.position = new Vector3(5f, 0f, 0f);
        grass.AddComponent<BoxCollider2D>().isTrigger = true;
        grass.AddComponent<LavaMapGrass>();
        Frames();
        Player.transform.position = grass.transform.position;
        Frames();
        // Inside the grass the speed drops from 5 to 3.5 (times 0.7), and it is 5 again back at
        // the origin.
        Assert.Equal(3.5f, Player.moveSpeed, 4);
        Player.transform.position = Vector3.zero;
        Frames();
        Assert.Equal(5f, Player.moveSpeed, 4);
    }

    // Runs frames of 0.1 s, killing each enemy as it comes, until the wave changes; gives where
    // the enemies came.
    static List<Vector3> NextWave(WaveSpawner spawner)
    {
        var seen = new List<EnemyHP>();
        string wave = spawner.waveInfo.text + spawner.loopInfo.text;
        while (spawner.waveInfo.text + spawner.loopInfo.text == wave)
        {
            Frames(1, 0.1f);
            foreach (var enemy in Host.Scene.Select(go => go.GetComponent<EnemyHP>()).Where(e => e).ToList())
            {
                // An enemy still present on a later frame adds null instead, so each enemy's
                // position is kept once, in spawn order.
                seen.Add(seen.Contains(enemy) ? null : enemy);
                enemy.HurtEnemy(1000);
            }
        }
        return seen.Where(e => e is not null).Select(e => e.transform.position).ToList();
    }

    [Fact]
    public void WavesSpawnWaitForTheEnemiesDropCoinsAndLoopWithMoreEnemies()
    {
        Arena(0, waves: true);
        var spawner = Find<WaveSpawner>();
        spawner.waves[2].enemy = spawner.waves[0].enemy;
        Assert.Equal("Wave: 1/3", spawner.waveInfo.text);
        // 4.9 s of frames bring no enemy yet, so the first wave waits longer than that.
        Frames(49, 0.1f);
        Assert.Null(GameObject.FindGameObjectWithTag("Enemy"));
        Assert.Equal(new[] { new Vector3(0f, 6f, 0f), new Vector3(0f, 6f, 0f) }, NextWave(spawner));
        Assert.Equal("Wave: 2/3", spawner.waveInfo.text);
        var edges = NextWave(spawner);
        Assert.Equal(4, edges.Count);
        // Pairs each spawn point with the next one: no two enemies in a row share a point, and
        // none uses the first wave's point.
        Assert.All(edges.Skip(1).Zip(edges), pair => Assert.NotEqual(pair.First, pair.Second));
        Assert.DoesNotContain(new Vector3(0f, 6f, 0f), edges);
        Assert.Null(Named("Coin(Clone)"));
        // The coin comes only after the third wave, and the counter then restarts at wave 1 of
        // loop 2.
        NextWave(spawner);
        Assert.NotNull(Named("Coin(Clone)"));
        Assert.Equal(("Wave: 1/3", "Loop: 2"), (spawner.waveInfo.text, spawner.loopInfo.text));
        // In loop 2 the second wave brings 5 enemies, where loop 1's brought 4.
        NextWave(spawner);
        Assert.Equal(5, NextWave(spawner).Count);
    }
}
