/*
 * Runs the game-over score upload and the lobby's score download against a local
 * LeaderboardService. The constructor picks a free loopback port by briefly binding a listener to
 * port 0. It starts the service there with code pairs for indices 0 and 1, and points
 * HttpClient.DefaultProxy at it in place of the base constructor's port 9. Dispose stops the
 * service after each test. GameOver drives a fresh arena to death and submits a name, and Until
 * polls the log while advancing frames.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// The leaderboard download and the score submit against the leaderboard stand-in on this
// machine; the proxy setting points the game's own requests at it.
public class LeaderboardTests : Play, IDisposable
{
    readonly LeaderboardService service;

    public LeaderboardTests()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        // Pairs are built from (0,0) and (1,1), giving codes suffixed _0 and _1.
        service = new LeaderboardService(port, new[] { (0, 0), (1, 1) }.Select(i => ("YOUR_PRIVATE_CODE_CHARACTER_" + i.Item1, "YOUR_PUBLIC_CODE_CHARACTER_" + i.Item2)));
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
    }

    public void Dispose() => service.Dispose();

    static void Until(Func<bool> done, float frame = 1f / 60f)
    {
        // Up to 300 rounds of a 20 ms sleep and one frame, about 6 s; the final assert fails the
        // test if the condition never held.
        for (int i = 0; i < 300 && !done(); i++)
        {
            Thread.Sleep(20);
            Frames(1, frame);
        }
        Assert.True(done());
    }

    static void GameOver(string name, int score)
    {
        // Clearing the log first means the Upload lines checked afterwards come only from this
        // submission.
        Host.Output.Clear();
        Arena(0);
        Find<PlayerStats>().AddScore(score);
        Health.playerCurrentHealth = 0f;
        var menu = Find<GameOverMenu>();
        menu.PlayerNameText.text = name;
        Frames();
        menu.AddScore();
    }

    [Fact]
    public void GameOverScoresAreUploadedAndTheLobbyShowsThemBestFirst()
    {
        // The trailing "!" is dropped, so the board later lists "Al ice"; after a successful
        // upload the button and the name field are disabled.
        GameOver("Al ice!", 50);
        Until(() => Host.Output.Contains("Upload successful"));
        var menu = Find<GameOverMenu>();
        Assert.False(menu.ButtonScore.interactable || menu.PlayerNameText.interactable);
        GameOver("Bob", 70);
        Until(() => Host.Output.Contains("Upload successful"));

        Host.LoadScene("Lobby");
        Frames();
        var rows = Find<DisplayLeaderboard>().highscoreText;
        Assert.Equal("1. fetching...", rows[0].text);
        Until(() => rows[0].text != "1. fetching...");
        Assert.Equal(new[] { "1. Bob -- 70", "2. Al ice -- 50", "3. " }, rows.Take(3).Select(r => r.text));
        Find<characterSelection>().ToggleRight();
        // After switching hero the board reads from the other pair and shows an empty first row;
        // one-second frames give the download time.
        Until(() => rows[0].text == "1. ", 1f);
    }

    [Fact]
    public void AnEmptyOrLongNameIsRefusedAndNothingIsSent()
    {
        // An empty name, the prompt text and an eight-letter name are each refused: the field is
        // reset to the prompt, the button stays usable and no Upload line is logged.
        foreach (var name in new[] { "", "ENTER NAME", "Longname" })
        {
            GameOver(name, 10);
            Assert.Equal("ENTER NAME", Find<GameOverMenu>().PlayerNameText.text);
            Assert.True(Find<GameOverMenu>().ButtonScore.interactable);
            Thread.Sleep(50);
            Frames(3);
            Assert.DoesNotContain(Host.Output, line => line.StartsWith("Upload"));
        }
    }
}
