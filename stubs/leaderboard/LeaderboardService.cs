// Stand-in for the online leaderboard web service that the game's LeaderBoard calls. It serves
// HTTP on a port with the framework's HttpListener and takes requests in proxy form (an absolute
// URL of any host, which needs the listener's wildcard prefix), so that the game's own URL reaches
// it through the http_proxy setting.
//   GET <any>/<privateCode>/add/<escaped name>/<score>  keeps the best score of that name
//   GET <any>/<publicCode>/pipe/                        one line a score, "name|score", best first
// An unknown code gets 404. Start: dotnet run -- <port> <privateCode>=<publicCode> ...
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

public sealed class LeaderboardService : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, Dictionary<string, int>> boards = new Dictionary<string, Dictionary<string, int>>();
    readonly Dictionary<string, string> publicToPrivate = new Dictionary<string, string>();

    public LeaderboardService(int port, IEnumerable<(string privateCode, string publicCode)> codes)
    {
        foreach (var (privateCode, publicCode) in codes)
        {
            boards[privateCode] = new Dictionary<string, int>();
            publicToPrivate[publicCode] = privateCode;
        }
        listener.Prefixes.Add("http://*:" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (HttpListenerException)
            {
                return;
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            var (status, body) = Answer(context.Request.Url.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries));
            context.Response.StatusCode = status;
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    // The path's last parts are <code>/add/<name>/<score> or <code>/pipe.
    (int, string) Answer(string[] parts)
    {
        lock (boards)
        {
            int add = Array.LastIndexOf(parts, "add");
            if (add > 0 && add == parts.Length - 3 && boards.TryGetValue(parts[add - 1], out var board) && int.TryParse(parts[add + 2], out int score))
            {
                string name = WebUtility.UrlDecode(parts[add + 1]);
                board[name] = board.TryGetValue(name, out int best) ? Math.Max(best, score) : score;
                return (200, "OK");
            }
            if (parts.Length >= 2 && parts[^1] == "pipe" && publicToPrivate.TryGetValue(parts[^2], out var privateCode))
            {
                var rows = boards[privateCode].OrderByDescending(e => e.Value).Select(e => e.Key + "|" + e.Value + "\n");
                return (200, string.Concat(rows));
            }
            return (404, "ERROR: unknown leaderboard code");
        }
    }

    public void Dispose() => listener.Close();

    static void Main(string[] args)
    {
        var codes = args.Skip(1).Select(pair => pair.Split('=')).Select(p => (p[0], p[1]));
        using var service = new LeaderboardService(int.Parse(args[0]), codes);
        Console.WriteLine("leaderboard stand-in listening on port " + args[0]);
        Thread.Sleep(Timeout.Infinite);
    }
}
