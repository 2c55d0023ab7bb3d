/*
 * Wraps file and folder calls so that a failure comes back as a fallback value, false, an empty
 * path or nothing at all, never as an exception. createExtensionProxy builds on these: it parses a
 * proxy string and writes a two-file browser extension whose script sets that proxy and answers
 * its login, then returns the extension's folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

public static class FileHelpers
{
    public static string readFile(string path, string fallback)
    {
        try
        {
            return File.ReadAllText(path);
        }
        catch
        {
            // Any failure, a missing file included, gives the fallback.
            return fallback;
        }
    }

    public static void createDir(string path)
    {
        // Errors are swallowed, so a caller that needs the folder must check for it afterwards.
        try
        {
            Directory.CreateDirectory(path);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Removes the folder with everything in it; a missing folder or any other error is ignored.
    /// </summary>
    public static void DeleteDir(string path)
    {
        try
        {
            Directory.Delete(path, true);
        }
        catch
        {
        }
    }

    public static bool bytesToFile(byte[] bytes, string path)
    {
        try
        {
            File.WriteAllBytes(path, bytes);
            return true;
        }
        catch
        {
            return false;
        }
    }

    public static bool checkExistFile(string path)
    {
        // True for a folder as well as for a file.
        return File.Exists(path) || Directory.Exists(path);
    }

    public static void fileDelete(string path)
    {
        try
        {
            File.Delete(path);
        }
        catch
        {
        }
    }

    public static List<string> getFiles(string folder)
    {
        // Only the files directly in the folder, as full paths; a missing folder gives an empty
        // list.
        return Directory.Exists(folder) ? Directory.GetFiles(folder).ToList() : new List<string>();
    }

    // Writes a browser extension that sets the proxy host:port[:user:pass] and answers its folder.
    public static string createExtensionProxy(string folder, string proxy, string name)
    {
        // Example: "@h:8080:u:p" loses its leading @ and splits into h, 8080, u and p; missing
        // parts read as empty strings through getValue.
        string[] parts = proxy.TrimStart('@').Split(':');
        string extension = Path.Combine(folder, name ?? "Ext_for_proxy");
        // A port that does not parse, once any "/" is removed, stays 0.
        int.TryParse(ListHelpers.getValue(parts, 1).Replace("/", ""), out int port);
        try
        {
            Directory.CreateDirectory(extension);
            File.WriteAllText(Path.Combine(extension, "manifest.json"), "{\"manifest_version\": 2, \"name\": \"Ext_for_proxy\", \"version\": \"1.0\", \"permissions\": [\"proxy\", \"webRequest\", \"webRequestBlocking\", \"<all_urls>\"], \"background\": {\"scripts\": [\"background.js\"]}}");
            // Serialize writes each value as a quoted, escaped JSON string, so a host proxy.test
            // appears as "proxy.test" in the script.
            File.WriteAllText(Path.Combine(extension, "background.js"),
                "chrome.proxy.settings.set({value: {mode: \"fixed_servers\", rules: {singleProxy: {host: " + JsonSerializer.Serialize(parts[0]) + ", port: " + port + "}}}, scope: \"regular\"});\n" +
                "chrome.webRequest.onAuthRequired.addListener(() => ({authCredentials: {username: " + JsonSerializer.Serialize(ListHelpers.getValue(parts, 2)) + ", password: " + JsonSerializer.Serialize(ListHelpers.getValue(parts, 3)) + "}}), {urls: [\"<all_urls>\"]}, [\"blocking\"]);\n");
            return extension;
        }
        catch
        {
            // An empty path tells the caller that the extension was not written.
            return "";
        }
    }
}
