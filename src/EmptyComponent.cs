using System;
using System.Drawing;
using System.IO;
using System.Reflection;

/// <summary>
/// Loads an image embedded in the program, named by a resource://name address.
/// </summary>
public static class EmptyComponent
{
    public static Image LoadImage(string url)
    {
        Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(url.Substring("resource://".Length));
        return stream == null ? null : new Bitmap(stream);
    }
}
