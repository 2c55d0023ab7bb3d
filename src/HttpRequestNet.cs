/*
 * Sends blocking HTTP requests through one HttpClient and turns any failure, a timeout included,
 * into an empty string. Every call first passes its URL through redirect, which can swap a URL
 * prefix for another one named in the environment.
 */
using System;
using System.Net.Http;
using System.Text;

public class HttpRequestNet : IDisposable
{
    private readonly HttpClient client;

    public HttpRequestNet(int timeout)
    {
        // The timeout is given in milliseconds.
        client = new HttpClient { Timeout = TimeSpan.FromMilliseconds(timeout) };
    }

    public string get(string url)
    {
        return send(HttpMethod.Get, url, null, "");
    }

    public string post(string url, string data, string contentType)
    {
        return send(HttpMethod.Post, url, data, contentType);
    }

    public string upload(string url, string data, string contentType, string method)
    {
        return send(new HttpMethod(StringHelpers.empty(method) ? "PUT" : method), url, data, contentType);
    }

    private string send(HttpMethod method, string url, string data, string contentType)
    {
        try
        {
            var request = new HttpRequestMessage(method, redirect(url));
            // Only get passes null, so it sends no body; an empty content type means JSON.
            if (data != null)
            {
                request.Content = new StringContent(data, Encoding.UTF8, StringHelpers.empty(contentType) ? "application/json" : contentType);
            }
            using (var response = client.Send(request))
            {
                // Send does not throw on a non-success status, so an error page's body comes back
                // like any other answer.
                return response.Content.ReadAsStringAsync().Result;
            }
        }
        catch
        {
            return "";
        }
    }

    // HTTP_REQUEST_REDIRECT=FROM=TO sends a URL that begins with FROM to TO instead.
    private static string redirect(string url)
    {
        string setting = Environment.GetEnvironmentVariable("HTTP_REQUEST_REDIRECT") ?? "";
        int equals = setting.IndexOf('=');
        // Only the first = splits the setting, so FROM holds no = but TO may. Example: setting
        // ab=XY with URL ab/c gives XY/c, since the URL keeps everything after FROM's length.
        return equals > 0 && url.StartsWith(setting.Substring(0, equals)) ? setting.Substring(equals + 1) + url.Substring(equals) : url;
    }

    public void Dispose()
    {
        client.Dispose();
    }
}
