using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

// Site sources, part 1: each through its registered instance, on pages written by the test.
// Markers are StringTable ids (their decimal text under the stand-in); ` stands for a double quote.
// FetchPage joins the lines with StringTable.Get(-955871852), so under the stand-in every page is
// one line ending in "-955871852": what a parser reads from a "next line" is not reachable here.
public class SourcesPart1Tests
{
    private static readonly string Dir = new Uri(TestServer.Folder).AbsoluteUri;

    // The site's fixed store-info address is reached through a proxy on this machine that answers
    // every request with the section "S1", so no request leaves the machine.
    private static readonly WebProxy StoreInfo = StartStoreInfo();

    private static WebProxy StartStoreInfo()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        new Thread(delegate ()
        {
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    StreamReader reader = new StreamReader(stream);
                    while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                    byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\n\r\n<div id=\"sp\">S1</div>");
                    stream.Write(reply, 0, reply.Length);
                }
            }
        }) { IsBackground = true }.Start();
        return new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
    }

    private static void With<T>(Action<T> body) where T : SourceBase
    {
        Ui.Run(delegate
        {
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = StoreInfo;
            try { body((T)SourceBase.GetSources().Find(s => s is T)); }
            finally { SourceBase.ClearSources(); WebRequest.DefaultWebProxy = proxy; }
        });
    }

    private static string Page(string name, string text)
    {
        return TestServer.Page(name, text.Replace('`', '"'));
    }

    private static string Attr(VideoItem v, params int[] ids)
    {
        return string.Join("|", Array.ConvertAll(ids, id => v.GetAttributeValue(id.ToString())));
    }

    [Fact]
    public void ChannelPlaylistLoader_ListsProductAndBuildsDetailLinkOfPickedStatus()
    {
        With<ChannelPlaylistLoader>(s =>
        {
            Page("cpl2.html", "<a class=`summary` href=`/p?id=42` title=`A &amp; &quot;B&quot;` data-id=`http://i/42.jpg`><span class=`short max`>19,99");
            s.urlTemplate = Dir + "cpl-955871835.html";
            s.LoadListing("tv", 2, "", "");
            VideoItem v = Assert.Single(s.items);
            Assert.Equal("A & 'B'", v.Title);
            Assert.Equal("http://www.billiger.de/p?id=42", v.VideoPageURL);
            Assert.Equal(3, v.Thumbnails.Count);
            Assert.Equal("http://i/42.jpg", v.Thumbnails[0].Url);
            Assert.Equal("19,99-955871852|/p?id=42", Attr(v, -955872062, -955872069));

            s.category = s.statusOptions[1];
            s.LoadDetails(v);
            Assert.Equal("http://www.billiger.de/preisvergleich/description/id/42.html?page=view&f=produktkategorie&s=S1&o=-955864161", v.DetailText);
            Assert.Equal("-955864144", s.GetSearchUrl("x"));

            // A title with fewer than two quoted values on its line adds no attribute.
            Page("cpl1.html", "<a class=`summary` title=Z>");
            s.LoadListing("tv", 1, "", "");
            Assert.Equal("", Attr(Assert.Single(s.items), -955872069));
        });
    }

    [Fact]
    public void ChannelPlaylistLoader_PriceSearchTurnsPageIntoResultOffset()
    {
        With<ChannelPlaylistLoader>(s =>
        {
            Page("cpl40.html", "<a class=`summary` href=`/z` title=`Z`>");
            s.urlTemplate = Dir + "cpl-955871835.html";
            s.LoadListing("http://preise-preissuchmaschine.billiger.de/preisvergleich/preis_ausgabe.php?q=z", 3, "", "");
            Assert.Equal("Z", Assert.Single(s.items).Title);
        });
    }

    // Its listing reads the lines after its marker, and its links start with a hidden prefix.
    [Fact]
    public void DetailParser_ResolvesDetailLinkOfPickedStatus()
    {
        With<DetailParser>(s =>
        {
            string target = TestServer.Serve("dpt", "ok");
            VideoItem v = new VideoItem { VideoPageURL = Page("dpd.html", "-955850268 a=`` b=`" + TestServer.Serve("dpw", "no") + "@-955850220^" + target.Replace(":", "%3A") + "@-955850005`") };
            s.category = s.statusOptions[1];
            s.LoadDetails(v);
            Assert.Equal(target, v.DetailText);
            Assert.Equal("-955874312", s.GetSearchUrl("x"));

            v.VideoPageURL = Page("dpn.html", "x");
            s.LoadDetails(v);
            Assert.Equal("", v.DetailText);
        });
    }

    // Its listing reads the line after "<entry" (null here, so it throws).
    [Fact]
    public void ItemListProvider_ReadsLinkLineOfEntryPage()
    {
        With<ItemListProvider>(s =>
        {
            VideoItem v = new VideoItem { VideoPageURL = Page("ild.html", "<d:d_linie = `x' 'srv|/shared/f.xml</d:d_linie>'") };
            s.LoadDetails(v);
            Assert.Equal("srv/f.xml-955867089", v.DetailText);
        });
    }

    // Its details fetch a hidden address with the item's address appended: not reachable here.
    [Fact]
    public void ConfigParser_ListsItem()
    {
        With<ConfigParser>(s =>
        {
            Page("cfg.html", "-955869259 a=`7` b=`c` d=`Name` e=`th.jpg` -955870096 -955870141Ed-955873964>Ti|>Mo|-955869298");
            s.emptyUrlTemplate = Dir + "cfg.html";
            s.LoadListing("", 1, "", "");
            VideoItem v = Assert.Single(s.items);
            Assert.Equal("Name", v.Title);
            Assert.Equal("-9558692937", v.VideoPageURL);
            Assert.Equal("th.jpg", v.Thumbnails[0].Url);
            // The editor cut skips one character after its marker (one character in the real table).
            Assert.Equal("955870141Ed|Ti|Mo", Attr(v, -955872024, -955872062, -955872041));
        });
    }

    // Listing and details both read the line after their marker, which never comes here.
    [Fact]
    public void AltParser_PageWithoutMarkersListsAndLinksNothing()
    {
        With<AltParser>(s =>
        {
            s.items.Add(new VideoItem());
            VideoItem v = new VideoItem { VideoPageURL = s.urlTemplate = Page("alt.html", "<a href=`L1` t=`x`>") };
            s.LoadListing("x", 1, "", "");
            Assert.Empty(s.items);
            s.LoadDetails(v);
            Assert.Equal("", v.DetailText);
        });
    }

    [Fact]
    public void CompositeParser_ListsItemsAndDelegatesDetailsOfPickedStatus()
    {
        With<CompositeParser>(s =>
        {
            Page("cpq.html", "-955865053^id=42-955870919-955865081 -955865069Alpha-955874203^skip^id=7-955870919-955865081 -955865069Beta-955874203");
            s.urlTemplate = Dir + "cp-955871828.html";
            s.LoadListing(" Q ", 1, "", "");
            Assert.Equal(2, s.items.Count);
            VideoItem v = s.items[0];
            Assert.Equal("Alpha|Beta", v.Title + "|" + s.items[1].Title);
            Assert.Equal("-955864862id=42", v.VideoPageURL);
            Assert.Equal("-955864888id=42-955864898", v.Thumbnails[1].Url);
            Assert.Equal(3, v.Thumbnails.Count);

            s.category = s.statusOptions[2];
            s.LoadDetails(v);
            Assert.Equal("http://www.billiger.de/preisvergleich/description/id/42.html?page=view&f=produktkategorie&s=S1&o=-955865021", v.DetailText);
            Assert.Equal("-955864986", s.GetSearchUrl("x"));
        });
    }

    [Fact]
    public void CompositeParser_SecondOptionIsTheAddressRead()
    {
        With<CompositeParser>(s =>
        {
            s.LoadListing("q", 1, "", Page("cp2.html", "-955865053^9-955870919-955865081 -955865069Gamma-955874203"));
            Assert.Equal("Gamma", Assert.Single(s.items).Title);
        });
    }

    // Its listing reads the fourth line after its marker (null here, so it throws).
    [Fact]
    public void AlternateSource_ReadsDetailLink()
    {
        With<AlternateSource>(s =>
        {
            VideoItem v = new VideoItem { VideoPageURL = Page("asd.html", "<a -955874322 href=`http://x/v.mp4`>") };
            s.LoadDetails(v);
            Assert.Equal("http://x/v.mp4", v.DetailText);
        });
    }

    // Its listing reads the line after each entry (null here, so it throws).
    [Fact]
    public void SeriesScraper_DetailLinkFollowsPickedStatus()
    {
        With<SeriesScraper>(s =>
        {
            VideoItem v = new VideoItem { VideoPageURL = Page("serd.html", "<a href=`u1` y=`-955851485http://v/1.mp4&q` -955851434 -955851469>") };
            s.category = s.statusOptions[1];
            s.LoadDetails(v);
            Assert.Equal("http://v/1.mp4", v.DetailText);
            s.category = s.statusOptions[0];
            s.LoadDetails(v);
            Assert.Equal("u1", v.DetailText);
            Assert.Equal("c", s.GetSearchUrl("a.b.c"));
        });
    }
}
