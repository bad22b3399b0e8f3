// Stand-in for the localization plug-in's Language (sheets of keyed strings): reads Resources/<LANG>.txt beside the program,
// lines "sheet.key=text" (UTF-8); a key missing in the current language falls back to English, then to the key itself.
using System;
using System.Collections.Generic;
using System.IO;

public static class Language
{
    static LanguageCode current = LanguageCode.EN;
    static readonly Dictionary<LanguageCode, Dictionary<string, string>> tables = new Dictionary<LanguageCode, Dictionary<string, string>>();

    // Grows on each switch, so LocalizedAsset's translate again.
    public static int Version { get; private set; } = 1;

    public static string Get(string key, string sheet)
    {
        string id = sheet + "." + key, text;
        if (Table(current).TryGetValue(id, out text) || Table(LanguageCode.EN).TryGetValue(id, out text)) return text;
        return key;
    }

    public static void SwitchLanguage(LanguageCode code)
    {
        current = code;
        Version++;
    }

    public static LanguageCode CurrentLanguage()
    {
        return current;
    }

    static Dictionary<string, string> Table(LanguageCode code)
    {
        Dictionary<string, string> t;
        if (tables.TryGetValue(code, out t)) return t;
        tables[code] = t = new Dictionary<string, string>();
        string path = Path.Combine(AppContext.BaseDirectory, "Resources", code + ".txt");
        if (File.Exists(path))
            foreach (string line in File.ReadAllLines(path))
            {
                int eq = line.IndexOf('=');
                if (eq > 0) t[line.Substring(0, eq)] = line.Substring(eq + 1);
            }
        return t;
    }
}
