using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// A small HTTP server on 127.0.0.1 serving what a test puts in it, and a temp folder of pages
/// reached through file:// addresses.
/// </summary>
public static class TestServer
{
    /// <summary>
    /// Keyed by request path with a leading slash, so Serve("dpt", ...) is found at "/dpt".
    /// </summary>
    private static readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
    /// <summary>
    /// Declared after files, so the dictionary exists before Start's thread can read it.
    /// </summary>
    private static readonly string root = Start();
    /// <summary>
    /// The GUID gives each run its own folder, and the trailing separator lets Page append a name
    /// directly.
    /// </summary>
    public static readonly string Folder = Path.Combine(Path.GetTempPath(), "sytano-pages-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

    private static string Start()
    {
        // HttpListener needs a concrete port, so a listener on port 0 gets a free one from the OS
        // and then releases it.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        HttpListener listener = new HttpListener();
        string prefix = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(prefix);
        listener.Start();
        Thread thread = new Thread(delegate ()
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                byte[] body;
                lock (files)
                {
                    // An unknown path leaves body null, which is answered with 404 and no body.
                    files.TryGetValue(context.Request.Url.AbsolutePath, out body);
                }
                context.Response.StatusCode = body == null ? 404 : 200;
                if (body != null)
                {
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
                context.Response.Close();
            }
        });
        // Background, so the endless loop does not keep the test process alive.
        thread.IsBackground = true;
        thread.Start();
        return prefix;
    }

    /// <summary>
    /// Serves the bytes at http://127.0.0.1:port/name and returns that address.
    /// </summary>
    public static string Serve(string name, byte[] body)
    {
        lock (files)
        {
            // Serving the same name again replaces the earlier bytes.
            files["/" + name] = body;
        }
        return root + name;
    }

    public static string Serve(string name, string text)
    {
        return Serve(name, Encoding.UTF8.GetBytes(text));
    }

    /// <summary>
    /// Writes a page into the temp folder and returns its file:// address.
    /// </summary>
    public static string Page(string name, string text)
    {
        // Does nothing if the folder already exists, so every call can run it.
        Directory.CreateDirectory(Folder);
        File.WriteAllText(Folder + name, text);
        return new Uri(Folder + name).AbsoluteUri;
    }

    /// <summary>
    /// A small PNG image's bytes.
    /// </summary>
    public static byte[] Png(System.Drawing.Color color)
    {
        using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(4, 4))
        using (MemoryStream stream = new MemoryStream())
        {
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
            {
                g.Clear(color);
            }
            bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            return stream.ToArray();
        }
    }
}
