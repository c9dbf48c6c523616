/*
 * Looks up one key in an INI text file by rereading and scanning every line on each call. It
 * tracks the most recent [section] header and returns the value of the first matching key in the
 * requested section.
 */
using System;
using System.IO;

namespace System.Ini
{
    // Odczyt pliku INI (sekcje [Nazwa] i wiersze klucz=wartość)
    public class IniFile
    {
        public string path;

        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        // Wartość klucza z sekcji; brak klucza lub pliku daje pusty tekst
        public string Read(string Section, string Key)
        {
            // A missing file gives the same empty text as a missing key.
            if (!File.Exists(path)) return "";
            // Stays null until the first header, so keys above any header never match.
            string section = null;
            foreach (string line in File.ReadAllLines(path))
            {
                string l = line.Trim();
                // eq > 0 skips lines with no '=' or an empty key. For " sklep = nowy ", trimming
                // gives "sklep = nowy", eq is 6, the key is "sklep" and the value is "nowy".
                int eq = l.IndexOf('=');
                // Header test comes first, so "[a=b]" counts as a section.
                if (l.StartsWith("[") && l.EndsWith("]"))
                    section = l.Substring(1, l.Length - 2).Trim();
                else if (eq > 0 && string.Equals(section, Section.Trim(), StringComparison.OrdinalIgnoreCase)
                    && string.Equals(l.Substring(0, eq).Trim(), Key.Trim(), StringComparison.OrdinalIgnoreCase))
                    return l.Substring(eq + 1).Trim();
            }
            return "";
        }
    }
}
