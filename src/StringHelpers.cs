/*
 * Pulls the first value of a given key out of JSON text with regular expressions rather than a
 * parser.
 */
using System.Text.RegularExpressions;

public static class StringHelpers
{
    public static bool contains(string s, string part)
    {
        return s != null && part != null && s.Contains(part);
    }

    public static bool empty(string s)
    {
        return string.IsNullOrEmpty(s);
    }

    public static string regexJson(string json, string key)
    {
        return match(json, key, "\"([^\"]*)\"");
    }

    public static string regexJsonNumber(string json, string key)
    {
        return match(json, key, "(\\d+)");
    }

    public static string regexJsonNumberFloat(string json, string key)
    {
        return match(json, key, "(-?\\d+(?:\\.\\d+)?)");
    }

    private static string match(string json, string key, string value)
    {
        // Example: {"port": 50325} with key port gives 50325 from regexJsonNumber; a quoted or
        // negative number, or no match at all, gives an empty string there.
        return Regex.Match(json ?? "", "\"" + Regex.Escape(key ?? "") + "\"\\s*:\\s*" + value).Groups[1].Value;
    }
}
