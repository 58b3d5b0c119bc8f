/*
 * Parses UTF-8 key=value text into a dictionary and looks values up by exact, case-sensitive key,
 * giving null when a key is absent.
 */
using System.Collections.Generic;
using System.Text;

namespace Commons.Util;

/// <summary>
/// One key=value a line; lines without '=' and lines starting with '#' are skipped.
/// </summary>
public class Config
{
    private Dictionary<string, string> m_Values = new Dictionary<string, string>();

    public void InitializeFromBuffer(byte[] buffer)
    {
        // Each call drops the keys of any earlier buffer.
        m_Values = new Dictionary<string, string>();
        foreach (string line in Encoding.UTF8.GetString(buffer).Split('\n'))
        {
            int index = line.IndexOf('=');
            if (index < 0 || line.TrimStart().StartsWith("#"))
            {
                continue;
            }

            // Splits at the first '=' only, so "address=a=b" yields the value "a=b"; a later
            // duplicate key wins.
            m_Values[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
        }
    }

    public string Get(string key)
    {
        string value;
        return m_Values.TryGetValue(key, out value) ? value : null;
    }
}
