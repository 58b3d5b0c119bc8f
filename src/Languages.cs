/*
 * Holds localized strings read from a language config buffer, where each key stores one entry per
 * language separated by ';'. Initialize must run before any property is read. Each property looks
 * up its key, splits the value and picks the entry at Runtimes.LanguageIndex.
 */
using System;
using Commons.Util;

public partial class Languages
{
    #region Button标签
    private const string BUTTON = "button";
    #endregion

    #region Hint标签
    private const string HINT = "hint";
    #endregion

    #region Close标签
    private const string CLOSE = "close";
    #endregion

    #region Maintain标签
    private const string MAINTAIN = "maintain";
    #endregion
}

public partial class Languages
{
    private static Config m_Config = new Config();

    public static void Initialize(byte[] buffer)
    {
        // A null buffer is ignored, so any config already loaded stays in place.
        if (buffer == null)
        {
            return;
        }

        m_Config.InitializeFromBuffer(buffer);
    }

    private static T Get_impl<T>(string key)
    {
        string result = m_Config.Get(key);
        // A missing or empty entry yields default(T) instead of being passed to the transformer.
        if (string.IsNullOrEmpty(result))
        {
            return default(T);
        }

        return PropertyTransformerFactory.Transform<T>(result);
    }

    /// <summary>
    /// Unlike Get_impl, this hands the raw lookup result to the transformer even when it is empty.
    /// </summary>
    public static object Get(string key, Type type)
    {
        string result = m_Config.Get(key);
        return PropertyTransformerFactory.Transform(result, type);
    }

    #region static property
    public static string Button
    {
        get
        {
            // Example: a value "A;B;C" with LanguageIndex 1 gives "B"; with LanguageIndex 3 it
            // gives an empty string.
            string[] strs = Get_impl<string>(BUTTON).Split(';');
            return Runtimes.LanguageIndex < strs.Length ? strs[Runtimes.LanguageIndex] : string.Empty;
        }
    }

    public static string Hint
    {
        get
        {
            string[] strs = Get_impl<string>(HINT).Split(';');
            return Runtimes.LanguageIndex < strs.Length ? strs[Runtimes.LanguageIndex] : string.Empty;
        }
    }

    public static string Close
    {
        get
        {
            string[] strs = Get_impl<string>(CLOSE).Split(';');
            return Runtimes.LanguageIndex < strs.Length ? strs[Runtimes.LanguageIndex] : string.Empty;
        }
    }

    public static string Maintain
    {
        get
        {
            string[] strs = Get_impl<string>(MAINTAIN).Split(';');
            return Runtimes.LanguageIndex < strs.Length ? strs[Runtimes.LanguageIndex] : string.Empty;
        }
    }
    #endregion
}
