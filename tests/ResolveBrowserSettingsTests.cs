/*
 * Checks ResolveBrowserSettings by creating and deleting files under the program's folder and
 * reading the answer's result and folder keys. The tests share that folder, so each profile test
 * first deletes the part it uses.
 */
using System.IO;
using Xunit;

// The data lies in the test's output folder, where PathHeplers finds the program's folder.
public class ResolveBrowserSettingsTests
{
    private static readonly string Folder = PathHeplers.getNightOwl();

    /// <summary>
    /// A missing key gives null rather than an empty string.
    /// </summary>
    private static string Check(string name, string key = "result")
    {
        return ListHelpers.getValue(RandomSubsetPicker.ResolveBrowserSettings(name), key, null);
    }

    private static void Write(string path, string text = "")
    {
        // Parent folders are created first; Folder already ends with a separator.
        Directory.CreateDirectory(Path.GetDirectoryName(Folder + path));
        File.WriteAllText(Folder + path, text);
    }

    [Fact]
    public void ChromiumProfileAnswersItsNameUntilItsDataIsThere()
    {
        FileHelpers.DeleteDir(Folder + "Data");
        Assert.Equal("Chromium", Check("pro_6"));
        Write("Data/Chromium/Version");
        Assert.Equal("Windows-10Windows-10", Check("pro_6"));
        // On Linux a backslash is an ordinary file-name character, so Windows-10\Windows-10 is a
        // single folder name.
        Write("Data/Windows-10\\Windows-10/Chromium/Preferences");
        Write("Data/Windows-11\\Windows-11/Chromium/Preferences");
        Assert.Equal("ok", Check("pro_6"));
        // The folder pattern expects a doubled slash before Data and a literal backslash before
        // Chromium.
        Assert.Matches(@"//Data/Windows-1[01]\\Chromium$", Check("pro_6", "folder"));
    }

    [Fact]
    public void ChromeProfileNeedsItsPreferences()
    {
        FileHelpers.DeleteDir(Folder + "Data");
        Assert.Equal("Windows-11Windows-10", Check("pro_1"));
        Write("Data/Windows-10/Chrome/Default/Preferences");
        Write("Data/Windows-11/Chrome/Default/Preferences");
        Assert.Equal("ok", Check("pro_1"));
        Assert.Matches(@"//Data/Windows-1[01]/Chrome/Default$", Check("pro_1", "folder"));
    }

    [Fact]
    public void EdgeProfileNeedsTheChromiumFolder()
    {
        FileHelpers.DeleteDir(Folder + "Data");
        Assert.Equal("MS Edge", Check("pro_3"));
        Directory.CreateDirectory(Folder + "Data/Chromium");
        Assert.Equal("ok", Check("pro_3"));
    }

    [Fact]
    public void SearchResultsNeedTwoHundredFiles()
    {
        FileHelpers.DeleteDir(Folder + "NST_Custom");
        Assert.Equal("Chrome", Check("pro_2"));
        // 199 files still give Chrome; the 200th turns the answer to ok.
        for (int i = 0; i < 199; i++)
        {
            Write("NST_Custom/Search_Results/" + i);
        }
        Assert.Equal("Chrome", Check("pro_2"));
        Write("NST_Custom/Search_Results/199");
        Assert.Equal("ok", Check("pro_2"));
    }

    [Fact]
    public void SettingIsReadUnderItsSectionOfConfigIni()
    {
        // Mixes \n and \r\n line ends and puts spaces around =; the same key under [Cent] must not
        // be picked.
        Write("config.ini", "[Cent]\nRESET_PROFILE_CHROME=no\n[Chrome]\r\nRESET_PROFILE_CHROME = yes\r\n");
        Assert.Equal("yes", Check("set_1"));
        Assert.Equal("", Check("set_2"));
    }
}
