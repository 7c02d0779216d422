/*
 * Tests each web-listing source against pages written to a local folder by TestServer. P writes a
 * page and returns its address, U makes an absolute URI from a name in that folder, and With<T>
 * points the registered source's templates at a test address. With<T> then runs the body on the UI
 * thread and puts back the templates, category and items. Since each fetched page arrives as one
 * line, several tests pin down what a parser does when it reads past its marker line: empty
 * attributes, or an exception from LoadListing or LoadDetails. Other tests cover
 * FolderEntryProvider, which is registered by a marker file, ConfirmRequest shown behind
 * SplashForm, and cancelling a blocked request by closing the splash.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Under the StringTable stand-in FetchPage joins a page's lines with "-955871852", so every fetched
// page reads as ONE line: parsers that read further lines after their marker throw on any page.
public class SourcesPart2Tests
{
    /// <summary>
    /// Uri turns the local path into a file URI, which is the form the sources are given as a
    /// template.
    /// </summary>
    private static string U(string name) { return new Uri(TestServer.Folder + name).AbsoluteUri; }
    private static string P(string name, string text) { return TestServer.Page(name, text); }
    /// <summary>
    /// Builds an item with the fixed title "t" and the given thumbnail and page addresses.
    /// </summary>
    private static VideoItem Item(string thumb, string page) { return new VideoItem("t", thumb, page); }

    /// <summary>
    /// List.Find returns null when no source of type T is registered, which the FolderEntryProvider
    /// test relies on.
    /// </summary>
    private static T Src<T>() where T : SourceBase
    {
        return (T)SourceBase.GetSources().Find(s => s is T);
    }

    // Runs the body on the registered T with both templates set to url, then restores them.
    private static void With<T>(string url, Action<T> body) where T : SourceBase
    {
        Ui.Run(delegate
        {
            T s = Src<T>();
            string u = s.urlTemplate, e = s.emptyUrlTemplate;
            NamedValue c = s.category;
            // The items are copied into a new list because the body clears and refills s.items in
            // place.
            List<VideoItem> old = new List<VideoItem>(s.items);
            s.urlTemplate = s.emptyUrlTemplate = url;
            try { body(s); }
            finally { s.urlTemplate = u; s.emptyUrlTemplate = e; s.category = c; s.items.Clear(); s.items.AddRange(old); }
        });
    }

    [Fact]
    public void ListingSourceListsByOffsetAndReadsDetailsFromSecondPage()
    {
        // The pages chain together: the listing entry links to the item page, and the item page's
        // b attribute links to the detail page.
        string detail = P("ls_d.html", "x -955873319Plot text-955873364 y");
        string page = P("ls_i.html", "a=\"1\" b=\"" + detail + "\" -955873288");
        // The listing is served as ls_64_cats.html, so LoadListing with " cats " and page 3 must
        // ask for offset 64 and the trimmed query; from the entry, e gives the thumbnail, g the
        // page and h the title.
        P("ls_64_cats.html", "-955873358 a=\"1\" b=\"2\" c=\"3\" d=\"4\" e=\"th.png\" f=\"6\" g=\"" + page + "\" h=\"Title\"");
        With<ListingSource>(U("ls_-955871835_-955871828.html"), s =>
        {
            s.LoadListing(" cats ", 3, "", "");
            VideoItem v = Assert.Single(s.items);
            Assert.Equal("Title", v.Title);
            Assert.Equal(page, v.VideoPageURL);
            Assert.Equal("th.png", v.Thumbnails[0].Url);
            // the attribute lines come after the marker line: on a one-line page they are empty
            Assert.Equal("", v.GetAttributeValue("-955872024"));
            Assert.Equal("", v.GetAttributeValue("-955872002"));
            // The details are the text between the detail page's two markers, giving "Plot text".
            s.LoadDetails(v);
            Assert.Equal("Plot text", v.DetailText);
        });
    }

    [Fact]
    public void ListingSourceDetailsNeedBothMarkers()
    {
        string noStart = P("ls_ns.html", "Plot text-955873364");
        With<ListingSource>(null, s =>
        {
            // No end marker on the item page, so no detail link is followed and the text stays
            // empty.
            VideoItem v = Item("", P("ls_nm.html", "a=\"1\" b=\"" + noStart + "\""));
            s.LoadDetails(v);
            Assert.Equal("", v.DetailText);
            // The item page is complete but the detail page lacks the start marker, which also
            // gives empty text.
            v.VideoPageURL = P("ls_ns_i.html", "a=\"1\" b=\"" + noStart + "\" -955873288");
            s.LoadDetails(v);
            Assert.Equal("", v.DetailText);
            // A marker with only one attribute before it makes the parser index past the
            // attributes it found.
            v.VideoPageURL = P("ls_short.html", "a=\"1\" -955873288");
            Assert.Throws<IndexOutOfRangeException>(() => s.LoadDetails(v));
        });
    }

    [Fact]
    public void ListingParserListsItemsAndFramesAndReadsDetails()
    {
        string detail = P("lp_My_Clip.html", "-955869739 -955869817http://v/file.flv-955869804 x");
        // The page name lp_1_abc shows that query " ABC " with page 2 becomes "abc" and page 1.
        P("lp_1_abc.html", "-955847351 <a -955866970=\"" + detail + "\" -955866950=\"http://img.site.com/abc.jpg\">");
        P("lpe_2.html", "-955847351 -955866970=\"http://v/e/Empty_One\" -955866950=\"a.b.c.d\"");
        With<ListingParser>(null, s =>
        {
            s.urlTemplate = U("lp_-955871835_-955871828.html");
            s.emptyUrlTemplate = U("lpe_-955871835.html");
            // a query is trimmed and lowered and its page goes down by one
            s.LoadListing(" ABC ", 2, "", "");
            VideoItem v = Assert.Single(s.items);
            // The title comes from the detail link's file name, with '_' turned into spaces.
            Assert.Equal("lp My Clip.html", v.Title);
            Assert.Equal(detail, v.VideoPageURL);
            string img = "http://img-955847335jpg";
            // Eleven thumbnails are built from the one image address, as the asserted strings
            // show: a first one, then numbered frames up to index 10.
            Assert.Equal(11, v.Thumbnails.Count);
            Assert.Equal(img + "-955847371", v.Thumbnails[0].Url);
            Assert.Equal(img + "-9558685972-955864994", v.Thumbnails[1].Url);
            Assert.Equal(img + "-95586859729-955864994", v.Thumbnails[10].Url);
            s.LoadDetails(v);
            // The detail text is the address found between the detail page's two markers.
            Assert.Equal("http://v/file.flv", v.DetailText);
            // no query: the empty template with the page as given
            s.LoadListing("", 2, "", "");
            Assert.Equal("Empty One", Assert.Single(s.items).Title);
            // GetSearchUrl returns the third dot-separated part of its argument.
            Assert.Equal("c", s.GetSearchUrl("a.b.c"));
        });
    }

    [Fact]
    public void ListingParserSkipsLinesWithOneMarkerAndDetailsWithoutMarker()
    {
        // The line uses src instead of the link attribute, so it has only one of the two markers
        // and yields no item; page 1 maps to offset 0.
        P("lp_0_one.html", "-955847351 src=\"http://v/x\" -955866950=\"a.b.c.d\"");
        With<ListingParser>(U("lp_-955871835_-955871828.html"), s =>
        {
            s.LoadListing("one", 1, "", "");
            Assert.Empty(s.items);
            // A detail page without the start marker leaves the text empty.
            VideoItem v = Item("", P("lp_nod.html", "-955869817x-955869804"));
            s.LoadDetails(v);
            Assert.Equal("", v.DetailText);
        });
    }

    [Fact]
    public void MovieScraperReadsOffsetPageAndDetailLink()
    {
        P("ms_20.html", "-955853670 a='1' b='L' c='3'img/a_1.jpg'");
        With<MovieScraper>(U("ms_-955871835.html"), s =>
        {
            // page 3 is offset 20; the entry needs its title lines after the marker line
            Assert.Throws<NullReferenceException>(() => s.LoadListing("", 3, "", ""));
            Assert.Empty(s.items);
            // The detail page has its marker, so the detail text is built from the href value v42.
            VideoItem v = Item("http://i/55/a_1.jpg", P("ms_d.html", "<a href='v42'>-955853571"));
            s.LoadDetails(v);
            Assert.Equal("-955853603v42", v.DetailText);
        });
    }

    [Fact]
    public void MovieScraperDetailsFallBackToThumbnailPath()
    {
        With<MovieScraper>(null, s =>
        {
            // Without the marker on the detail page, the text is built from the thumbnail address
            // instead, using its 55 and a_1 parts.
            VideoItem v = Item("http://i/shots/55/a_1-955865014", P("ms_nod.html", "<a href='v42'>"));
            s.LoadDetails(v);
            Assert.Equal("-95585363555-955869747a_1-955853679", v.DetailText);
        });
    }

    [Fact]
    public void ReportLoaderReadsPageAsGivenAndDetailValue()
    {
        // The served name rl_4_k shows that page 4 is used as given and the third argument becomes
        // part of the address.
        P("rl_4_k.html", "-955861474");
        With<ReportLoader>(U("rl_-955871835_-955871810.html"), s =>
        {
            // the item's attributes are on the line after the marker
            Assert.Throws<NullReferenceException>(() => s.LoadListing("", 4, "k", "v"));
            Assert.Empty(s.items);
            // The y value after the marker is returned with one path segment changed, as the
            // asserted address shows.
            VideoItem v = Item("", P("rl_d.html", "-955861444 x='a' y='http://h/-955867061/f.mp3' z"));
            s.LoadDetails(v);
            Assert.Equal("http://h/-955867043/f.mp3", v.DetailText);
            // Without the marker no value is read, and the text is reset to empty.
            v.VideoPageURL = P("rl_nod.html", "x='a' y='b'");
            s.LoadDetails(v);
            Assert.Equal("", v.DetailText);
        });
    }

    [Fact]
    public void ResultParserSkipsPartialEntriesAndReadsDetailsThroughAlternateSource()
    {
        // The template is a full page address, so every listing request gets this same page.
        With<ResultParser>(P("rp_part.html", "x=\"7\" y=\"gtaPlAudio Local\"Radio.MP3"), s =>
        {
            // A leftover item shows that LoadListing clears the list even when no entry on the
            // page is complete.
            s.items.Add(Item("", ""));
            s.LoadListing("", 1, "", "");
            Assert.Empty(s.items);
            // The details are the src value that follows the detail marker.
            VideoItem v = Item("", P("rp_d.html", "-955874322 src=\"http://h/a.mp3\" x"));
            s.LoadDetails(v);
            Assert.Equal("http://h/a.mp3", v.DetailText);
        });
    }

    [Fact]
    public void ShowScraperFollowsTwoPagesForDetails()
    {
        // LoadDetails reads the href on the first page, fetches that second page and keeps the
        // text between its markers.
        string second = P("sh_2.html", "-955853183clip-42-955853167");
        With<ShowScraper>(P("sh_l.html", "-955852960"), s =>
        {
            // the entry's link and image are on the lines after its marker
            Assert.Throws<NullReferenceException>(() => s.LoadListing("", 1, "", ""));
            VideoItem v = Item("", P("sh_1.html", "<a x=\"1\" href=\"" + second + "\">-955853151"));
            s.LoadDetails(v);
            // the whole one-line page minus its markers: the stand-in's line break stays
            Assert.Equal("clip-42-955871852", v.DetailText);
        });
    }

    [Fact]
    public void ShowScraperAttributesNeedAnEntryAndDetailsFollowRedirects()
    {
        string final = TestServer.Serve("sh_final", "ok");
        // A raw listener on a free loopback port answers one request with a 302 to the served
        // final page and then closes.
        TcpListener hop = new TcpListener(IPAddress.Loopback, 0);
        hop.Start();
        new Thread(delegate ()
        {
            try
            {
                using (TcpClient c = hop.AcceptTcpClient())
                {
                    NetworkStream st = c.GetStream();
                    StreamReader r = new StreamReader(st);
                    // The request headers are read up to the blank line, or the end of the stream,
                    // before the reply is sent.
                    while ((r.ReadLine() ?? "") != "") { }
                    byte[] b = Encoding.ASCII.GetBytes("HTTP/1.1 302 Found\r\nLocation: " + final + "\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                    st.Write(b, 0, b.Length);
                }
            }
            catch (Exception) { }
        }) { IsBackground = true }.Start();
        // The text between the second page's markers is the redirecting address, so the detail
        // text must become the final address after the redirect.
        string second = P("sh_r2.html", "-955853183http://127.0.0.1:" + ((IPEndPoint)hop.LocalEndpoint).Port + "/go-955853167");
        try
        {
            With<ShowScraper>(P("sh_a.html", "<b>12-955852980"), s =>
            {
                Assert.Throws<NullReferenceException>(() => s.LoadListing("", 1, "", ""));
                // LoadDetails needs the end marker after the b attribute on the first page to find
                // the second page.
                VideoItem v = Item("", P("sh_r1.html", "a=\"1\" b=\"" + second + "\" -955853151"));
                s.LoadDetails(v);
                Assert.Equal(final, v.DetailText);
                // no marker on the first page: the second fetch has no address
                v.VideoPageURL = P("sh_nod.html", "href=\"x\" href=\"y\"");
                s.LoadDetails(v);
                Assert.Equal("", v.DetailText);
            });
        }
        finally
        {
            hop.Stop();
        }
    }

    [Fact]
    public void SiteScraperListsReplaysWithBothOptions()
    {
        // The page name carries category, option and page, matching the arguments cat, new and 2
        // given to ConfirmRequest below.
        P("ss_cat_new_2.html", " <a class=\"b-video-thumb\" href=\"/en/videoLog/stats/?replayId=36\"><img a=\"1\" b=\"2\" c=\"3\" d=\"4\" src=\"http://i/36.jpg\">");
        With<SiteScraper>(U("ss_-955871810_-955871817_-955871835.html"), s =>
        {
            // as the program loads a listing: a ConfirmRequest behind the splash
            Assert.True(SplashForm.ShowSplash("m", new ConfirmRequest(s, "", 2, "cat", "new")));
            // The title is the replayId, and the page address is the href with "Replay " in front.
            VideoItem v = Assert.Single(s.items);
            Assert.Equal("36", v.Title);
            Assert.Equal("http://i/36.jpg", v.Thumbnails[0].Url);
            Assert.Equal("Replay /en/videoLog/stats/?replayId=36", v.VideoPageURL);
            // A single-quoted href on the listing-style line is not read, so the detail text stays
            // empty.
            v.VideoPageURL = P("ss_nod.html", " <a class=\"b-video-thumb\" href='x'>");
            s.LoadDetails(v);
            Assert.Equal("", v.DetailText);
            // the second value is six lines below the download line
            v.VideoPageURL = P("ss_d.html", " <a class=\"b-video-dl\" href=\"x\" a='A' b='B1'>");
            Assert.Throws<NullReferenceException>(() => s.LoadDetails(v));
        });
    }

    [Fact]
    public void FolderEntryProviderIsRegisteredAndListsDFiles()
    {
        string root = TestServer.Folder + "fe";
        Directory.CreateDirectory(root + "/Databases");
        // Only d_*.sqlite files become genre options; each line holding d_name becomes one item,
        // and a line without it, such as "head", is skipped.
        File.WriteAllText(root + "/Databases/d_menus.sqlite", "head\nd_name='Main Menu',d_param_id='p1',d_row_modified='1',d_sytano_path='img/a.png',_timestamp='2'\nd_name='Tools',d_param_id='p2',d_row_modified='0'\n");
        File.WriteAllText(root + "/Databases/d_bars.sqlite", "d_name='Menu Bar',d_param_id='p3',d_row_modified='0'\n");
        File.WriteAllText(root + "/Databases/d_note.txt", "d_name='Note',d_param_id='p5',d_row_modified='0'\n");
        File.WriteAllText(root + "/Databases/x_other.sqlite", "d_name='Other',d_param_id='p4',d_row_modified='0'\n");
        // The query file names a database path under root, from which the provider takes the
        // folder it reads.
        string query = Environment.GetFolderPath(Environment.SpecialFolder.Programs) + "\\SQLiteBrowserQuery.txt";
        string marker = Environment.GetFolderPath(Environment.SpecialFolder.Programs) + "-955871746";
        Ui.Run(delegate
        {
            File.WriteAllText(query, "path=\"" + root + "\\Sqlite.sqlite\"\n");
            // ClearSources makes the next GetSources rebuild the list; without the marker file
            // FolderEntryProvider is not in it.
            SourceBase.ClearSources();
            try
            {
                Assert.Null(Src<FolderEntryProvider>());
                File.WriteAllText(marker, "");
                SourceBase.ClearSources();
                FolderEntryProvider s = Src<FolderEntryProvider>();
                List<string> files = s.genreOptions.ConvertAll(g => g.Value);
                files.Sort();
                Assert.Equal(new[] { "bars", "menus" }, files);
                s.LoadListing("", 1, "", "");
                // Three items: two from d_menus and one from d_bars, while d_note.txt and
                // x_other.sqlite are ignored.
                Assert.Equal(3, s.items.Count);
                VideoItem v = s.items.Find(i => i.Title == "Main Menu");
                // The thumbnail joins the root folder and d_sytano_path.
                Assert.Equal("-955872548" + root + "-955865600img/a.png", v.Thumbnails[0].Url);
                Assert.Equal("Komponente", v.GetAttributeValue("ServiceType"));
                s.LoadDetails(v);
                // The details are the entry's d_param_id.
                Assert.Equal("p1", v.DetailText);
                s.category = s.statusOptions[0];
                Assert.Equal("d:d_servicetyp", s.GetSearchUrl("x"));
                // a line name reads only that file; a service name keeps names holding it, any case
                s.LoadListing("", 1, "MENU", "d_menus.sqlite");
                VideoItem only = Assert.Single(s.items);
                Assert.Equal("p1", only.VideoPageURL);
                // "tool" matches Tools, which has no d_sytano_path, so its thumbnail is empty.
                s.LoadListing("", 1, "tool", "");
                Assert.Equal("", Assert.Single(s.items).Thumbnails[0].Url);
            }
            finally
            {
                // Both files are removed and the sources rebuilt, so later tests see the source
                // list without the provider.
                File.Delete(marker);
                File.Delete(query);
                SourceBase.ClearSources();
            }
        });
    }

    [Fact]
    public void ConfirmRequestSwallowsParserErrorAndSplashEnds()
    {
        // the entry's audio line is ten lines below its marker line
        With<ResultParser>(P("rp_bad.html", "x=\"7\" y=\"gtaPlAudio Local\"SOUNDRadio.MP3"), s =>
        {
            s.items.Add(Item("", ""));
            // ShowSplash still returns true when the parser throws, and the items were already
            // cleared.
            Assert.True(SplashForm.ShowSplash("m", new ConfirmRequest(s, "", 1, "", "")));
            Assert.Empty(s.items);
        });
    }

    [Fact]
    public void SplashCloseCancelsBlockedListing()
    {
        // The listener accepts no connections, so a request to it gets no reply and the listing
        // fetch blocks.
        TcpListener mute = new TcpListener(IPAddress.Loopback, 0);
        mute.Start();
        try
        {
            With<ListingSource>("http://127.0.0.1:" + ((IPEndPoint)mute.LocalEndpoint).Port + "/-955871835", s =>
            {
                ConfirmRequest request = new ConfirmRequest(s, "", 1, "", "");
                // The click stops the splash's timer: no later tick takes the cancelled work for done.
                Ui.When("SplashForm", f => Ui.Call(f, "OnCloseClick", f, EventArgs.Empty));
                // ShowSplash returns false when the splash is closed before the request finishes.
                Assert.False(SplashForm.ShowSplash("m", request));
                // WaitFor pumps until the cancelled request stops, so it ends before With puts the
                // templates back.
                Ui.WaitFor(() => !request.IsRunning());
            });
        }
        finally
        {
            mute.Stop();
        }
    }
}
