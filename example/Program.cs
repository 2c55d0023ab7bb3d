// Reads calls from standard input, one a line, and prints each answer's keys and values:
//   settings <name>
//   launch <browserConfig> [email] [proxy]
using System;
using System.Collections.Generic;
using System.Linq;

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    string word(int index) => ListHelpers.getValue(words, index);
    IEnumerable<KeyValuePair<string, string>> answer = word(0) switch
    {
        "settings" => RandomSubsetPicker.ResolveBrowserSettings(word(1)),
        "launch" => RandomSubsetPicker.LaunchBrowserProfile(word(1), new List<string>(), new[] { 0, 0 }, new[] { 800, 600 }, 1f, "", word(2), word(3))
            .Select(pair => new KeyValuePair<string, string>(pair.Key, "" + pair.Value)),
        _ => null
    };
    Console.WriteLine(line + ": " + (answer == null ? "unknown call" : string.Join(", ", answer.Select(pair => pair.Key + " = " + pair.Value))));
}
