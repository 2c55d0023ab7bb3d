/*
 * Small helpers for arrays, lists and dictionaries that give a fallback instead of throwing for a
 * missing item.
 */
using System.Collections.Generic;
using System.Text.Json;

public static class ListHelpers
{
    public static string toJson(Dictionary<string, object> data, bool indented)
    {
        return JsonSerializer.Serialize(data, new JsonSerializerOptions { WriteIndented = indented });
    }

    public static bool empty<T>(T[] array)
    {
        return array == null || array.Length == 0;
    }

    public static string getValue(string[] array, int index)
    {
        // An index past the end gives an empty string, so absent words read as "".
        return index < array.Length ? array[index] : "";
    }

    public static string getValue(Dictionary<string, string> data, string key, string fallback)
    {
        return data.TryGetValue(key, out var value) ? value : fallback;
    }

    public static string toString(List<string> list, string separator)
    {
        return string.Join(separator, list);
    }
}
