/*
 * Reads one key of one section from an INI-style text file, reading the whole file again on every
 * call.
 */
using System;

public class IniFile
{
    private readonly string path;
    private readonly string section;

    public IniFile(string path, string section)
    {
        this.path = path;
        this.section = section;
    }

    public string read(string key)
    {
        string current = "";
        foreach (string raw in FileHelpers.readFile(path, "").Split('\n'))
        {
            // Trim also strips the \r of Windows line ends.
            string line = raw.Trim();
            int equals = line.IndexOf('=');
            if (line.StartsWith("[") && line.EndsWith("]"))
            {
                current = line.Substring(1, line.Length - 2).Trim();
            }
            else if (equals > 0 && current.Equals(section, StringComparison.OrdinalIgnoreCase) && line.Substring(0, equals).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
            {
                // The first match wins; section and key compare without case, and a missing file
                // or key gives an empty string.
                return line.Substring(equals + 1).Trim();
            }
        }
        return "";
    }
}
