using System.Collections.Generic;
using System.Globalization;

namespace GlobeSpotterAPI
{
    /// <summary>
    /// Reads typed values from a table of the viewer's properties: the fallback when the key is
    /// missing, else the value parsed in invariant culture.
    /// </summary>
    internal static class TableUtils
    {
        public static string GetString(Dictionary<string, string> table, string key, string fallback)
        {
            string value;
            return table.TryGetValue(key, out value) ? value : fallback;
        }

        public static double GetDouble(Dictionary<string, string> table, string key, double fallback)
        {
            string value;
            return table.TryGetValue(key, out value) ? double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture) : fallback;
        }

        public static int GetInt(Dictionary<string, string> table, string key, int fallback)
        {
            string value;
            return table.TryGetValue(key, out value) ? int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture) : fallback;
        }

        public static bool GetBool(Dictionary<string, string> table, string key, bool fallback)
        {
            string value;
            return table.TryGetValue(key, out value) ? bool.Parse(value) : fallback;
        }
    }
}
