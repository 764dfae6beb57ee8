// Replacement for the Qarth framework's Helper, written from the game's calls.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Qarth
{
    public static class Helper
    {
        /// <summary>Splits s on separator into ints, skipping empty parts: "1|3|5" gives 1, 3, 5.</summary>
        public static List<int> String2ListInt(string s, string separator)
        {
            List<int> result = new List<int>();
            if (string.IsNullOrEmpty(s))
            {
                return result;
            }
            foreach (string part in s.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (part.Trim().Length > 0)
                {
                    result.Add(int.Parse(part.Trim(), CultureInfo.InvariantCulture));
                }
            }
            return result;
        }
    }
}
