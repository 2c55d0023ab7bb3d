// Base of the stand-ins for the outside servers: a plain HttpListener on 127.0.0.1 that hands each request to Answer.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public abstract class StubServer : IDisposable
{
    private readonly HttpListener listener = new HttpListener();

    public int Port { get; }

    protected StubServer(int port)
    {
        Port = port == 0 ? FreePort() : port;
        listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
        listener.Start();
        Task.Run(Serve);
    }

    // Answers the body to send; sets the status on the response when it is not 200.
    protected abstract byte[] Answer(HttpListenerRequest request, string body, HttpListenerResponse response);

    protected static byte[] Text(string text)
    {
        return Encoding.UTF8.GetBytes(text);
    }

    protected static int FreePort()
    {
        var socket = new TcpListener(IPAddress.Loopback, 0);
        socket.Start();
        int port = ((IPEndPoint)socket.LocalEndpoint).Port;
        socket.Stop();
        return port;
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
            catch
            {
                return;
            }
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            byte[] answer;
            lock (this)
            {
                answer = Answer(context.Request, body, context.Response);
            }
            context.Response.OutputStream.Write(answer);
            context.Response.Close();
        }
    }

    public void Dispose()
    {
        listener.Close();
    }
}
