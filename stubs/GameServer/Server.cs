// Stand-in for the game's server: the leaderboard from highscores.json, and ghosts kept in memory.
using System.Collections.Concurrent;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer;

public sealed class Server : IDisposable
{
    private readonly HttpListener listener = new HttpListener();
    private readonly JsonArray runs;
    private readonly ConcurrentDictionary<string, string> ghosts = new ConcurrentDictionary<string, string>();

    public string Url { get; }

    /// <summary>Listens on 127.0.0.1 at the port, or at a free one for 0.</summary>
    public Server(int port = 0)
    {
        runs = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "highscores.json"))).AsArray();
        if (port == 0)
        {
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint) probe.LocalEndpoint).Port;
            probe.Stop();
        }
        Url = $"http://127.0.0.1:{port}";
        listener.Prefixes.Add(Url + "/");
        listener.Start();
        Task.Run(Serve);
    }

    private async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception) when (!listener.IsListening)
            {
                return;
            }
            var (status, body) = Answer(context.Request);
            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes);
            context.Response.Close();
        }
    }

    private (int, string) Answer(HttpListenerRequest request)
    {
        switch (request.HttpMethod + " " + request.Url.AbsolutePath)
        {
            case "GET /api/highscore/list":
                var track = request.QueryString["track"];
                var list = new JsonArray(runs.Where(run => (string) run["track"] == track)
                    .Select(run => run.DeepClone()).ToArray());
                return (200, new JsonObject { ["highScores"] = list }.ToJsonString());
            case "POST /api/ghost/send":
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    var ghost = reader.ReadToEnd();
                    var id = (string) JsonNode.Parse(ghost)?["highScoreId"];
                    if (id == null)
                        return (400, "{\"error\":\"highScoreId missing\"}");
                    ghosts[id] = ghost;
                    return (200, "{}");
                }
            case "GET /api/ghost/show":
                return ghosts.TryGetValue(request.QueryString["highScoreId"] ?? "", out var kept)
                    ? (200, kept)
                    : (404, "{\"error\":\"no ghost\"}");
            default:
                return (404, "{\"error\":\"not found\"}");
        }
    }

    public void Dispose() => listener.Close();
}
