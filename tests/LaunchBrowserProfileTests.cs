using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

// One class, so that the tests that set HOME and HTTP_REQUEST_REDIRECT run one after another.
public class LaunchBrowserProfileTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with an empty temporary
    /// folder, which Dispose removes.
    /// </summary>
    private readonly string home = Directory.CreateTempSubdirectory().FullName;

    public LaunchBrowserProfileTests()
    {
        Environment.SetEnvironmentVariable("HOME", home);
    }

    public void Dispose()
    {
        Directory.Delete(home, true);
    }

    /// <summary>
    /// The other arguments stay fixed, so a test varies only the config, the email and the proxy.
    /// </summary>
    private static Dictionary<string, object> Launch(string browserConfig, string email, string proxy = "")
    {
        return RandomSubsetPicker.LaunchBrowserProfile(browserConfig, new List<string>(), new[] { 0, 0 }, new[] { 800, 600 }, 1f, "", email, proxy);
    }

    private static string Get(string url)
    {
        // Going through HttpRequestNet applies the same redirect that the launch used.
        using (var request = new HttpRequestNet(5000))
        {
            return request.get(url);
        }
    }

    [Fact]
    public void GoLoginCopiesAProfileAndStartsIt()
    {
        // Port 0 lets the stub pick a free port; with only profile 7 there, the copy gets id 8,
        // which is max plus one.
        using (var goLogin = new GoLoginStub(0, 7))
        {
            Environment.SetEnvironmentVariable("HTTP_REQUEST_REDIRECT", "https://api.gologin.com=http://127.0.0.1:" + goLogin.Port);
            var result = Launch("gologin`KEY", "gologin@test.local", "host:8080:user:pass");
            Assert.True((bool)result["isSuccessful"]);
            Assert.Equal("8", result["data"]);
            // The stub keeps the port it gave a started profile, so starting profile 8 again shows
            // the same port as profileCode.
            Assert.Contains("\"wsUrl\": " + result["profileCode"] + "}", Get("https://api.gologin.com/browser/8"));
        }
        using (var empty = new GoLoginStub(0))
        {
            Environment.SetEnvironmentVariable("HTTP_REQUEST_REDIRECT", "https://api.gologin.com=http://127.0.0.1:" + empty.Port);
            Assert.Equal("not profile exits in gologin.", Launch("gologin`KEY", "gologin@test.local")["error"]);
        }
    }

    [Fact]
    public void AdsPowerCreatesAUserAtTheAddressOfPortTxt()
    {
        Assert.Equal("Err in adspower, can't create profile.adspower", Launch("adspower`x", "adspower@test.local")["error"]);
        using (var adsPower = new AdsPowerStub(0))
        {
            File.WriteAllText(Path.Combine(home, "port.txt"), "http://127.0.0.1:" + adsPower.Port);
            // The stub numbers users from 1, so the first user created is user1.
            var result = Launch("adspower`x", "adspower@test.local", "proxy-id");
            Assert.True((bool)result["isSuccessful"]);
            Assert.Equal("user1", result["data"]);
            Assert.Contains(":" + result["profileCode"] + "\"", Get("http://127.0.0.1:" + adsPower.Port + "/api/v1/browser/start?user_id=user1"));
        }
    }

    [Fact]
    public void BitBrowserUnzipsTheDriverIntoTheProfile()
    {
        // The stub's driver is text, not a program, so starting it fails, yet the check below
        // finds the zip already unpacked into the profile.
        using (new BitBrowserStub())
        {
            Assert.Equal("Err from profile BitBrowser, start chromedriver failed.", Launch("bit-browser`KEY", "bitbrowser@test.local")["error"]);
        }
        Assert.True(File.Exists(PathHeplers.getNightOwl() + "virtual/bitbrowser@test.local/chromedriver.exe"));
    }

    [Fact]
    public void MoreLoginStartsItsExecutable()
    {
        // /bin/true serves as the executable here.
        var result = Launch("morelogin`/bin/true", "morelogin@test.local");
        Assert.True((bool)result["isSuccessful"]);
        Assert.InRange((int)result["driverPid"], 1, 65535);
        Assert.True((int)result["portListening"] > 0);
        Assert.Equal("Err from profile morelogin, args exe chrome is not null.", Launch("morelogin`", "morelogin-none@test.local")["error"]);
    }

    [Fact]
    public void OwnBrowserStartsWithAProxyExtension()
    {
        var result = Launch("browser`/bin/true", "own@test.local", "proxy.test:8080:user:pass");
        Assert.True((bool)result["isSuccessful"]);
        string script = File.ReadAllText(PathHeplers.getNightOwl() + "virtual/own@test.local/Ext_for_proxy/background.js");
        Assert.Contains("host: \"proxy.test\", port: 8080", script);
    }

    [Fact]
    public void ProviderWithoutNameReachesNoServer()
    {
        // A config with no backtick part fails with an empty error.
        var result = Launch("plain", "plain@test.local");
        Assert.False((bool)result["isSuccessful"]);
        Assert.Equal("", result["error"]);
    }
}
