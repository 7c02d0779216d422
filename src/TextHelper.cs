/*
 * Holds static string helpers. CleanText turns null into an empty string and then runs 24
 * replacements in a fixed order, taking each search and replacement string from StringTable. It
 * then removes four more strings, trimming after each pair of removals. ExtractBetween returns the
 * text between the first start delimiter and the first end delimiter after it, or an empty string
 * when the source is null or a delimiter is not found.
 */
using System;

public sealed class TextHelper
{
    public static string CleanText(string text)
    {
        // Null input gives an empty string rather than an exception, so callers such as the row's
        // title label can pass the value straight through.
        if (text == null)
            return string.Empty;

        // Each replacement works on the output of the one before, so a later pair can match text
        // an earlier pair produced, and changing the order can change the result.
        text = text.Replace(StringTable.Get(-955863263), StringTable.Get(-955863243));
        text = text.Replace(StringTable.Get(-955863236), StringTable.Get(-955863293));
        text = text.Replace(StringTable.Get(-955863285), StringTable.Get(-955863266));
        text = text.Replace(StringTable.Get(-955863066), StringTable.Get(-955870919));
        text = text.Replace(StringTable.Get(-955863061), StringTable.Get(-955863044));
        text = text.Replace(StringTable.Get(-955863100), StringTable.Get(-955863083));
        text = text.Replace(StringTable.Get(-955863075), StringTable.Get(-955863133));
        text = text.Replace(StringTable.Get(-955863125), StringTable.Get(-955863112));
        text = text.Replace(StringTable.Get(-955863168), StringTable.Get(-955863146));
        text = text.Replace(StringTable.Get(-955863138), StringTable.Get(-955863953));
        text = text.Replace(StringTable.Get(-955863945), StringTable.Get(-955863996));
        text = text.Replace(StringTable.Get(-955863988), StringTable.Get(-955863971));
        text = text.Replace(StringTable.Get(-955864027), StringTable.Get(-955864022));
        text = text.Replace(StringTable.Get(-955864014), StringTable.Get(-955864064));
        text = text.Replace(StringTable.Get(-955864056), StringTable.Get(-955864033));
        text = text.Replace(StringTable.Get(-955863833), StringTable.Get(-955863820));
        text = text.Replace(StringTable.Get(-955863812), StringTable.Get(-955863859));
        text = text.Replace(StringTable.Get(-955863851), StringTable.Get(-955863845));
        text = text.Replace(StringTable.Get(-955863901), StringTable.Get(-955863882));
        text = text.Replace(StringTable.Get(-955863874), StringTable.Get(-955863924));
        text = text.Replace(StringTable.Get(-955863916), StringTable.Get(-955863909));
        text = text.Replace(StringTable.Get(-955863709), StringTable.Get(-955863695));
        text = text.Replace(StringTable.Get(-955863687), StringTable.Get(-955863732));
        text = text.Replace(StringTable.Get(-955863724), StringTable.Get(-955863293));

        // Trim runs after the removals so that whitespace left at either end by them is dropped.
        text = text.Replace(StringTable.Get(-955873389), string.Empty).Replace(StringTable.Get(-955874203), string.Empty).Trim();
        text = text.Replace(StringTable.Get(-955863720), string.Empty).Replace(StringTable.Get(-955863763), string.Empty).Trim();

        return text;
    }

    public static string ExtractBetween(string source, string startDelimiter, string endDelimiter)
    {
        if (source == null)
            return string.Empty;

        //Delimitador inicial delimitador final
        int startIndex, endIndex;

        // find the beginning delimiter
        startIndex = source.IndexOf(startDelimiter);
        if (startIndex == -1)
            return string.Empty;

        // find the closing delimiter
        endIndex = source.IndexOf(endDelimiter, startIndex + startDelimiter.Length);

        if (startIndex == -1 | endIndex == -1)
            return string.Empty;

        // return substring
        return source.Substring(startIndex + startDelimiter.Length, endIndex - (startIndex + startDelimiter.Length));
    }
}
