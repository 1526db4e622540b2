using System;

/// <summary>
/// String helpers callable as extension methods, also on a null string.
/// </summary>
public static class StringExtension
{
    public static bool IsNullOrEmpty(this string value)
    {
        return string.IsNullOrEmpty(value);
    }

    /// <summary>
    /// Keeps the text up to and including the first match and drops the rest, e.g. "demoooo" with
    /// "o" gives "demo". Without a match the text comes back unchanged.
    /// </summary>
    public static string RemoveEverythingAfterFirst(this string value, string match)
    {
        if (value.IsNullOrEmpty() || match.IsNullOrEmpty())
            return value;

        int index = value.IndexOf(match, StringComparison.Ordinal);
        if (index < 0)
            return value;

        return value.Substring(0, index + match.Length);
    }
}
