/*
 * Decodes URL-encoded text, turning '+' into spaces and %XX escapes into characters.
 */
using System.Net;

namespace Commons.Util;

public static class HttpUtil
{
    public static string urldecode(string str)
    {
        return WebUtility.UrlDecode(str);
    }
}
