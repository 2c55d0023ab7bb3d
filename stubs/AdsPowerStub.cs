// Stand-in for the AdsPower local API: keeps the users it creates and starts them.
using System.Collections.Generic;
using System.Net;

public class AdsPowerStub : StubServer
{
    private readonly Dictionary<string, string> users = new Dictionary<string, string>();
    private readonly Dictionary<string, int> started = new Dictionary<string, int>();

    public AdsPowerStub(int port) : base(port)
    {
    }

    protected override byte[] Answer(HttpListenerRequest request, string body, HttpListenerResponse response)
    {
        if (request.HttpMethod == "POST" && request.Url.AbsolutePath == "/api/v1/user/create")
        {
            string id = "user" + (users.Count + 1);
            users[id] = body;
            return Text("{\"code\": 0, \"data\": {\"id\": \"" + id + "\"}}");
        }
        string user = request.QueryString["user_id"] ?? "";
        if (request.Url.AbsolutePath == "/api/v1/browser/start" && users.ContainsKey(user))
        {
            if (!started.ContainsKey(user))
            {
                started[user] = FreePort();
            }
            return Text("{\"code\": 0, \"data\": {\"webdriver\": \"127.0.0.1:" + started[user] + "\"}}");
        }
        response.StatusCode = 404;
        return Text("{\"code\": -1, \"msg\": \"user not found\"}");
    }
}
