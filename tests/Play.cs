// The tests' host: each test starts from an empty engine with the example's build list.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    protected Play()
    {
        Host.Reset();
        // No request leaves this machine: the leaderboard tests point this at their stand-in.
        System.Net.Http.HttpClient.DefaultProxy = new System.Net.WebProxy("http://127.0.0.1:9");
        PauseMenu.GameIsPaused = false;
        Scenes.Register();
    }

    protected static void Frames(int count = 1, float seconds = 1f / 60f)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame(seconds);
        }
    }

    protected static void Seconds(float seconds) => Frames((int)System.Math.Round(seconds * 60f));

    protected static void Key(KeyCode key, int frames = 1)
    {
        Host.Hold(key);
        Frames(frames);
        Host.Release(key);
        Frames();
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    protected static GameObject Named(string name) => Host.Scene.FirstOrDefault(go => go.name == name);

    protected static bool Heard(string clip) => Host.Output.Any(line => line.StartsWith("sound: " + clip + " "));

    // The arena with the hero of that index; the first wave waits unless told otherwise.
    protected static void Arena(int hero, bool waves = false)
    {
        PlayerPrefs.SetInt("CharacterSelected", hero);
        Host.LoadScene("Arena");
        if (!waves)
        {
            Find<WaveSpawner>().timeBetweenWaves = 1e6f;
        }
        Frames();
    }

    protected static WaveSpawner.Wave[] Waves => Find<WaveSpawner>().waves;

    protected static EnemyHP Spawn(int wave, float x, float y) =>
        Object.Instantiate(Waves[wave].enemy, new Vector3(x, y, 0f), Quaternion.identity).GetComponent<EnemyHP>();

    protected static PlayerController Player => Find<PlayerController>();

    protected static PlayerHpManager Health => Find<PlayerHpManager>();
}
