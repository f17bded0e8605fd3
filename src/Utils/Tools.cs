using System;
using System.Globalization;

namespace zenmevik.Utils
{
    /// <summary>
    /// Small helpers: price text to int, a URL's query parameter, the Unix time.
    /// </summary>
    public static class Tools
    {
        /// <summary>The whole-number part of a price such as "68" or "68.00"; 0 when it is not a number.</summary>
        public static int GetInt(string text)
        {
            double value;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return (int)value;
            }
            return 0;
        }

        /// <summary>The unescaped value of query parameter name in url; "" when it is absent.</summary>
        public static string GetQueryString(string name, string url)
        {
            int start = url.IndexOf('?');
            if (start < 0)
            {
                return string.Empty;
            }
            string query = url.Substring(start + 1);
            int hash = query.IndexOf('#');
            if (hash >= 0)
            {
                query = query.Substring(0, hash);
            }
            foreach (string pair in query.Split('&'))
            {
                int eq = pair.IndexOf('=');
                string key = eq < 0 ? pair : pair.Substring(0, eq);
                if (key == name)
                {
                    return eq < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
                }
            }
            return string.Empty;
        }

        /// <summary>Unix time in seconds.</summary>
        public static int GetTimeStamp()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}
