/*
 * Answers browser-setup questions and prepares launch settings for a browser profile.
 * ResolveBrowserSettings turns a setting code into a dictionary: "pro_" codes check for profile
 * files under the getNightOwl root, and "set_" codes read a reset flag from config.ini next to the
 * executable. CreateProfileEnvironment first lets PrepareProxyProfile create the profile folder
 * and any proxy extension, then asks GetFreePort for a loopback port. It packs the id, port and
 * folder into JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;

public static partial class RandomSubsetPicker
{
    /// <summary>
    /// Every path sets "result". It is "ok" when nothing is missing, the ini value for "set_"
    /// codes, or another text when a profile check fails. A "folder" key is added only by the
    /// "pro_1", "pro_5" and "pro_6" success paths.
    /// </summary>
    public static Dictionary<string, string> ResolveBrowserSettings(string trinhduyetsetting)
    {
        var result = new Dictionary<string, string>();

        switch (trinhduyetsetting)
        {
            // Check Profile Cent Profile
            case "pro_0":
                // One missing file out of the five is enough to answer "Cent". Only when all five
                // exist does the break reach the final "ok".
                if (!FileHelpers.checkExistFile(PathHeplers.getNightOwl() + "//Centbrowser/Default/Preferences") || !FileHelpers.checkExistFile(PathHeplers.getNightOwl() + "//Centbrowser/Default/Extensions/1.0_0/manifest.json") || !FileHelpers.checkExistFile(PathHeplers.getNightOwl() + "//Centbrowser/Default/Extensions/2.3.1_0/manifest.json") || !FileHelpers.checkExistFile(PathHeplers.getNightOwl() + "//Centbrowser/Default/Extensions/4.19.2_1/manifest.json") || !FileHelpers.checkExistFile(PathHeplers.getNightOwl() + "//Centbrowser/Default/Shortcuts"))
                {
                    result["result"] = "Cent";
                    return result;
                }
                break;
            // Check Profile Chrome
            case "pro_1":
                var Devices = new Dictionary<string, string>
                {
                    {
                        "10",
                        "Windows-10"
                    },
                    {
                        "11",
                        "Windows-11"
                    }
                };
                var version = SystemHelpers.getWindowVersion();
                var folderChrome = "Windows-10";
                // The folder is "Windows-10" unless the reported version contains "11".
                if (StringHelpers.contains(version,"11"))
                {
                    folderChrome = "Windows-11";
                }
                var chromeFolder = PathHeplers.getNightOwl() + "//Data/" + folderChrome + "/Chrome/Default";
                if (FileHelpers.checkExistFile(chromeFolder + "/Preferences"))
                {
                    result["result"] = "ok";  
                    result["folder"] = chromeFolder;
                }
                else
                {
                    // On this path the dictionary has no "folder" key, so callers get only the
                    // text in "result".
                    result["result"] = "Windows-11" + ListHelpers.getValue(Devices, folderChrome, "Windows-10");
                }
                return result;
            case "pro_2":
                var list = FileHelpers.getFiles(PathHeplers.getNightOwl() + "//NST_Custom/Search_Results");
                // An empty or small folder with, say, 150 files answers "Chrome". With 200 or more
                // files the case breaks to the final "ok".
                if (list.Count < 200)
                {
                    result["result"] = "Chrome";
                    return result;
                }

                break;
            // Check Profile MS EDGE
            case "pro_3":
                if (!FileHelpers.checkExistFile(PathHeplers.getNightOwl() + "//Data/Chromium"))
                {
                    result["result"] = "MS Edge";
                    return result;
                }
                break;
            // Check Profile Chromium Windows 10
            case "pro_5":
                var Devices5 = new Dictionary<string, string>
                {
                    {
                        "10",
                        "Windows-10"
                    }
                };
                var folderChrome5 = "Windows-10";

                var chromeFolder5 = PathHeplers.getNightOwl() + "//Data/" + folderChrome5 + "/Default";
                // Replace turns ".../Data/Windows-10/Default" into
                // ".../Data/Windows-10/Default/Preferences" for the check, but the returned folder
                // keeps the Default path.
                if (FileHelpers.checkExistFile(chromeFolder5.Replace("Default", "Default/Preferences")))
                {
                    result["result"] = "ok";
                    result["folder"] = chromeFolder5;
                    return result;
                }
                else
                {
                    result["result"] = "Windows-11" + ListHelpers.getValue(Devices5, folderChrome5, "Windows-10");
                    return result;
                }
            // Check Setting Cent
            case "set_0":
                var centConfig = new IniFile(PathHeplers.FolderExe() + "config.ini", "Cent");
                result["result"] = "ok";
                // Concatenating with "" makes a null read come back as an empty string, so
                // "result" always holds a string read from the Cent section.
                result["result"] = "" + centConfig.read("RESET_PROFILE_CENT");
                return result;
            // Check Setting Chrome
            case "set_1":
                var chromeConfig = new IniFile(PathHeplers.FolderExe() + "config.ini", "Chrome");
                result["result"] = "ok";
                result["result"] = "" + chromeConfig.read("RESET_PROFILE_CHROME");
                return result;
            // Check Setting MS
            case "set_2":
                var edgeConfig = new IniFile(PathHeplers.FolderExe() + "config.ini", "Edge");
                result["result"] = "ok";
                result["result"] = "" + edgeConfig.read("RESET_PROFILE_EDGE");
                return result;
            // Check Setting Chromium
            case "set_3":
                var chromiumConfig = new IniFile(PathHeplers.FolderExe() + "config.ini", "Chromium");
                result["result"] = "ok";
                result["result"] = "" + chromiumConfig.read("RESET_PROFILE_CHROMIUM");
                return result;
            default:
                // Check Profile Chromium
                if (trinhduyetsetting.StartsWith("pro_6"))
                {
                    // The shared Data/Chromium path is checked first. If it is missing, the answer
                    // is "Chromium" and no per-version folder is examined.
                    if (!FileHelpers.checkExistFile(PathHeplers.getNightOwl() + "//Data/Chromium"))
                    {
                        result["result"] = "Chromium";
                        return result;
                    }
                    var Devices6 = new Dictionary<string, string>
                    {
                        {
                            "10",
                            "Windows-10"
                        },
                        {
                            "11",
                            "Windows-11"
                        },
                        {
                            "amd",
                            "ChromiumAMD"
                        }
                    };
                    var version6 = SystemHelpers.getWindowVersion();
                    var folderChrome6 = "Windows-10";
                    // The amd folder and the Windows-11 folder can be chosen only when the version
                    // mentions 10 or 11, and "amd" in the code takes precedence over 11.
                    if (StringHelpers.contains(version6, "10") || StringHelpers.contains(version6, "11"))
                    {
                        if (StringHelpers.contains(trinhduyetsetting, "amd"))
                        {
                            folderChrome6 = "ChromiumAMD";
                        }
                        else if (StringHelpers.contains(version6, "11"))
                        {
                            folderChrome6 = "Windows-11";
                        }
                    }
                    // None of the folder names contain a dot, so Split keeps the whole name. For
                    // Windows-11 this builds root + "//Data/Windows-11\Windows-11/Chromium".
                    var chromeFolder6 = PathHeplers.getNightOwl() + "//Data/" + folderChrome6.Split('.')[0] + "\\" + folderChrome6 + "/Chromium";
                    // Success needs both this folder's Preferences file and the shared
                    // Data/Chromium/Version file.
                    if (FileHelpers.checkExistFile(chromeFolder6 + "/Preferences") && FileHelpers.checkExistFile(PathHeplers.getNightOwl() + "//Data/Chromium/Version"))
                    {
                        result["result"] = "ok";
                        // Dropping the repeated name leaves, for Windows-11, root +
                        // "//Data/Windows-11\Chromium" as the reported folder.
                        result["folder"] = chromeFolder6.Replace(folderChrome6 + "/Chromium", "Chromium");
                        return result;
                    }
                    else
                    {
                        result["result"] = "Windows-10" + ListHelpers.getValue(Devices6, folderChrome6, "Windows-10");
                        return result;
                    }
                }
                // Codes matching no case, such as "pro_4", report "ok" without any check.
                result["result"] = "ok";
                return result;
        }
        result["result"] = "ok";
        return result;
    }

    /// <summary>
    /// Lets the operating system choose an unused TCP port on the loopback address.
    /// </summary>
    public static int GetFreePort()
    {
        // Port 0 asks the system to assign a port, which can be read from LocalEndpoint after
        // Start.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        // Stopping the listener releases the port so the caller can bind it for the browser.
        listener.Stop();
        return port;
    }

    // Creates the profile folder and, when a proxy is given, its proxy extension; answers the folder, "" when it fails.
    public static string PrepareProxyProfile(string email, string proxy, string folder, int[] size, string proxyType)
    {
        FileHelpers.createDir(folder);
        // The checks short-circuit: the proxy extension is attempted only when the folder exists
        // and proxy is not empty. An empty return from createExtensionProxy counts as failure.
        if (!FileHelpers.checkExistFile(folder) || (!StringHelpers.empty(proxy) && FileHelpers.createExtensionProxy(folder, proxy, null) == ""))
        {
            return "";
        }
        return folder;
    }

    /// <summary>
    /// Returns either an "Err, ..." message naming the folder, or JSON with the email as id, a
    /// fresh port and the prepared folder as user_data_dir.
    /// </summary>
    public static string CreateProfileEnvironment(string email, string proxy, string folder, int[] size, string proxyType)
    {
        string profileFolder = PrepareProxyProfile(email, proxy, folder, size, proxyType);
        if (profileFolder == "")
        {
            return "Err, can't prepare profile folder " + folder;
        }
        // GetFreePort is called only after the folder is ready, so a failed preparation never
        // picks a port.
        return ListHelpers.toJson(new Dictionary<string, object>
        {
            { "id", email },
            { "port", GetFreePort() },
            { "user_data_dir", profileFolder }
        }, false);
    }
}
