/*
 * Parses an ini file once at load into a table of sections, each holding keys and values. Get
 * calls answer from that table, giving the default when the section or key is missing or the text
 * doesn't parse. SetInt rewrites the whole file from the table. Keys that come before any section
 * header are dropped, and a repeated key keeps its last value. The rewrite writes only the table,
 * so comment lines, blank lines and the original layout are lost.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// A plain-text ini file: "[Section]" lines, "key=value" lines, ';' starts a comment line. Set*
/// writes the whole file back at once unless it was loaded read-only.
/// </summary>
public class XQIni
{
    private string m_strPath = null;
    private bool m_bReadOnly = false;
    private Dictionary<string, Dictionary<string, string>> m_Sections = new Dictionary<string, Dictionary<string, string>>();

    /// <summary>
    /// Encrypted ini files are not read here; every caller passes bEncrypt false. A missing file
    /// leaves the table empty, so every Get answers its default.
    /// </summary>
    public bool LoadIni(string strPath, bool bEncrypt, bool bReadOnly)
    {
        m_strPath = strPath;
        m_bReadOnly = bReadOnly;
        // The table is cleared before the existence check, so a failed load also wipes values from
        // an earlier load, while the path and the read-only flag still take effect.
        m_Sections.Clear();
        if (!File.Exists(strPath))
        {
            return false;
        }

        Dictionary<string, string> section = null;
        foreach (string rawLine in File.ReadAllLines(strPath))
        {
            string line = rawLine.Trim();
            if (line.Length == 0 || line.StartsWith(";"))
            {
                continue;
            }
            // A header such as "[ Video ]" gives the section name "Video" after the inner Trim. A
            // repeated header reopens the same section rather than starting a new one.
            if (line.StartsWith("[") && line.EndsWith("]"))
            {
                section = GetSection(line.Substring(1, line.Length - 2).Trim());
                continue;
            }
            // Only the first '=' splits the line, so "a=b=c" gives key "a" and value "b=c". The
            // iPos > 0 test drops lines with no '=' or with an empty key.
            int iPos = line.IndexOf('=');
            if (section != null && iPos > 0)
            {
                section[line.Substring(0, iPos).Trim()] = line.Substring(iPos + 1).Trim();
            }
        }
        return true;
    }

    public string GetString(string strSection, string strKey, string strDefault)
    {
        Dictionary<string, string> section = null;
        string value = null;
        if (m_Sections.TryGetValue(strSection, out section) && section.TryGetValue(strKey, out value))
        {
            return value;
        }
        return strDefault;
    }

    public int GetInt(string strSection, string strKey, int nDefault)
    {
        int value = 0;
        // A missing key gives null from GetString, and int.TryParse(null) fails, so the default
        // comes back.
        return int.TryParse(GetString(strSection, strKey, null), out value) ? value : nDefault;
    }

    public float GetFloat(string strSection, string strKey, float fDefault)
    {
        float value = 0;
        // The invariant culture makes "1.5" parse the same on every system, while "1,5" fails and
        // gives the default.
        return float.TryParse(GetString(strSection, strKey, null), System.Globalization.NumberStyles.Float,
            System.Globalization.CultureInfo.InvariantCulture, out value) ? value : fDefault;
    }

    public void SetInt(string strSection, string strKey, int nValue)
    {
        // The value goes into the table even when read-only or before any LoadIni, so later Get
        // calls see it although the file is unchanged.
        GetSection(strSection)[strKey] = nValue.ToString();
        if (!m_bReadOnly && m_strPath != null)
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, Dictionary<string, string>> section in m_Sections)
            {
                lines.Add("[" + section.Key + "]");
                foreach (KeyValuePair<string, string> pair in section.Value)
                {
                    lines.Add(pair.Key + "=" + pair.Value);
                }
            }
            File.WriteAllLines(m_strPath, lines.ToArray());
        }
    }

    private Dictionary<string, string> GetSection(string strSection)
    {
        Dictionary<string, string> section = null;
        if (!m_Sections.TryGetValue(strSection, out section))
        {
            section = new Dictionary<string, string>();
            m_Sections.Add(strSection, section);
        }
        return section;
    }
}
