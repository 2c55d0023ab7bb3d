// Stand-in for the GoLogin cloud API: a table of profiles with number ids, copied, changed and started as LaunchBrowserProfile asks.
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;

public class GoLoginStub : StubServer
{
    private readonly Dictionary<long, List<string>> profiles = new Dictionary<long, List<string>>();
    private readonly Dictionary<long, int> started = new Dictionary<long, int>();

    public GoLoginStub(int port, params long[] ids) : base(port)
    {
        foreach (long id in ids)
        {
            profiles[id] = new List<string>();
        }
    }

    protected override byte[] Answer(HttpListenerRequest request, string body, HttpListenerResponse response)
    {
        string path = request.Url.AbsolutePath;
        if (request.HttpMethod == "GET" && path == "/browser")
        {
            return Text("[" + string.Join(", ", profiles.Keys.Select(id => "{\"id\": " + id + "}")) + "]");
        }
        // POST /browser/quick and PUT /browser/ name the profile by the digits that begin the body; GET /browser/<id> in the path.
        Match named = Regex.Match(request.HttpMethod == "GET" ? path : body, request.HttpMethod == "GET" ? "^/browser/(\\d+)$" : "^(\\d+)(.*)\"}$", RegexOptions.Singleline);
        if (!named.Success || !profiles.TryGetValue(long.Parse(named.Groups[1].Value), out List<string> settings))
        {
            response.StatusCode = 404;
            return Text("{\"message\": \"profile not found\"}");
        }
        long profile = long.Parse(named.Groups[1].Value);
        if (request.HttpMethod == "POST" && path == "/browser/quick")
        {
            long copy = profiles.Keys.Max() + 1;
            profiles[copy] = new List<string>(settings);
            return Text("{\"browserProfile\": \"" + copy + "\"}");
        }
        if (request.HttpMethod == "PUT" && path == "/browser/")
        {
            settings.Add(named.Groups[2].Value);
            return Text("{\"id\": \"" + profile + "\", \"secret\": " + JsonSerializer.Serialize(string.Join(",", settings)) + "}");
        }
        if (request.HttpMethod == "GET")
        {
            settings.Add(request.QueryString["secret"] ?? "");
            if (!started.ContainsKey(profile))
            {
                started[profile] = FreePort();
            }
            return Text("{\"status\": \"started\", \"wsUrl\": " + started[profile] + "}");
        }
        response.StatusCode = 404;
        return Text("{\"message\": \"unknown call\"}");
    }
}
