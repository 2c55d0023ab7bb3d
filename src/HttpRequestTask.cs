/*
 * Fetches bytes over one HttpClient, whose default headers go with every later request.
 */
using System;
using System.Net.Http;

public class HttpRequestTask : IDisposable
{
    private readonly HttpClient client = new HttpClient();

    public void addHeader(string header)
    {
        // Splits at the first colon, so a value may hold colons; a line with no name before a
        // colon is dropped.
        int colon = header.IndexOf(':');
        if (colon > 0)
        {
            client.DefaultRequestHeaders.TryAddWithoutValidation(header.Substring(0, colon).Trim(), header.Substring(colon + 1).Trim());
        }
    }

    public byte[] getBytes(string url)
    {
        try
        {
            // A failed request or a non-success status gives null.
            return client.GetByteArrayAsync(url).Result;
        }
        catch
        {
            return null;
        }
    }

    public void Dispose()
    {
        client.Dispose();
    }
}
