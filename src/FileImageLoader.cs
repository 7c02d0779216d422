using System;
using System.Drawing;
using System.IO;
using System.Net;

/// <summary>
/// Loads an image from its address (http or file).
/// </summary>
public static class FileImageLoader
{
    /// <summary>
    /// Returns null when the image cannot be had, so the caller tries again later.
    /// </summary>
    public static Image LoadImage(string url)
    {
        try
        {
            WebRequest request = WebRequest.Create(url);
            request.Timeout = 10000;
            using (WebResponse response = request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            {
                MemoryStream data = new MemoryStream();
                stream.CopyTo(data);
                // Mono makes a Bitmap of bytes that are no image and fails only on use: Width
                // throws then, so such bytes give null as well.
                Bitmap image = new Bitmap(data);
                return image.Width > 0 ? image : null;
            }
        }
        catch (Exception)
        {
            return null;
        }
    }
}
