/*
 * Keeps the runtime config as shared static state: Initialize parses a key=value buffer into one
 * Config, and each property reads its key afresh on every access and converts the text to int,
 * bool or string. A null buffer leaves the values loaded before it in place.
 */
using System.Collections.Generic;
using Commons.Util;

public partial class Runtimes
{
    #region Channel标签
    private const string CHANNEL = "channel";
    #endregion

    #region SkipLogic标签
    private const string SKIPLOGIC = "skiplogic";
    #endregion

    #region Address标签
    private const string ADDRESS = "address";
    #endregion

    #region DefaultLanguage标签
    private const string DEFAULTLANGUAGE = "defaultlanguage";
    #endregion

    #region Languages标签
    private const string LANGUAGES = "languages";
    #endregion
}

public partial class Runtimes
{
    private static Config m_Config = new Config();

    public static void Initialize(byte[] buffer)
    {
        if (buffer == null)
        {
            return;
        }

        m_Config.InitializeFromBuffer(buffer);
    }

    private static T Get_impl<T>(string key)
    {
        string result = m_Config.Get(key);
        // An absent or empty value gives default(T), so a missing channel reads 0, skiplogic false
        // and address null.
        if (string.IsNullOrEmpty(result))
        {
            return default(T);
        }

        return PropertyTransformerFactory.Transform<T>(result);
    }

    #region static property
    public static int Channel
    {
        get
        {
            return Get_impl<int>(CHANNEL);
        }
    }

    public static bool SkipLogic
    {
        get
        {
            return Get_impl<bool>(SKIPLOGIC);
        }
    }

    public static string Address
    {
        get
        {
            return Get_impl<string>(ADDRESS);
        }
    }

    public static string DefaultLanguage
    {
        get
        {
            return Get_impl<string>(DEFAULTLANGUAGE);
        }
    }

    public static List<string> Languages
    {
        get
        {
            // Needs a non-empty languages value; "en;zh" gives a new list [en, zh] on each read.
            return new List<string>(Get_impl<string>(LANGUAGES).Split(';'));
        }
    }

    /// <summary>
    /// The column of the chosen language in each language.config value.
    /// </summary>
    public static int LanguageIndex
    {
        get
        {
            // This is -1 when the chosen language is not listed; with en;zh and zh chosen it is 1.
            return Languages.IndexOf(RuntimeUtil.Language);
        }
    }
    #endregion
}
