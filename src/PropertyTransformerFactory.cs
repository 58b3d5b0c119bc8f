/*
 * Converts a string to a requested type with invariant-culture Convert.ChangeType, so "1.5" parses
 * the same under every locale.
 */
using System;
using System.Globalization;

namespace Commons.Util;

public static class PropertyTransformerFactory
{
    public static T Transform<T>(string value)
    {
        return (T)Transform(value, typeof(T));
    }

    public static object Transform(string value, Type type)
    {
        return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }
}
