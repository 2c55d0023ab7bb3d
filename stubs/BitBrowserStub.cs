// Stand-in for the BitBrowser local API (127.0.0.1:54345): answers the driver zip, made when asked.
using System.IO;
using System.IO.Compression;
using System.Net;

public class BitBrowserStub : StubServer
{
    public const int DefaultPort = 54345;

    public BitBrowserStub(int port = DefaultPort) : base(port)
    {
    }

    protected override byte[] Answer(HttpListenerRequest request, string body, HttpListenerResponse response)
    {
        if (request.Url.AbsolutePath != "/browser/list")
        {
            response.StatusCode = 404;
            return Text("{\"success\": false}");
        }
        var zip = new MemoryStream();
        using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
        using (var driver = new StreamWriter(archive.CreateEntry("chromedriver.exe").Open()))
        {
            driver.Write("driver of the BitBrowser stand-in");
        }
        return zip.ToArray();
    }
}
