/*
 * Drives the detail screen (MainForm4) from tiles in the image browser and checks what it shows
 * and does. WithTiles points a registered ChannelPlaylistLoader at the test server, loads the
 * given items as its album, shows the browser and hands each test the detail form, the item tiles
 * and the source. The source's template is put back and the detail form hidden even when an
 * assertion fails. Small helpers read private controls by name through Ui.Get, raise a tile's
 * double-click, and read one pixel of the shown picture to tell which served PNG is on screen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class DetailScreenTests
{
    private static T F<T>(object o, string name) => Ui.Get<T>(o, name);

    private static string Png(string name, Color color) => TestServer.Serve(name, TestServer.Png(color));

    /// <summary>
    /// Each served PNG is filled with a single colour, so the top-left pixel's ARGB value is enough
    /// to tell which picture the form is showing.
    /// </summary>
    private static int Pixel(MainForm4 form) => ((Bitmap)F<PictureBox>(form, "pbImage").Image).GetPixel(0, 0).ToArgb();

    /// <summary>
    /// The rating is read from the RatingControl's private field rather than from anything drawn,
    /// so 0 means no rating was set.
    /// </summary>
    private static decimal Rating(MainForm4 form) => F<decimal>(F<RatingControl>(form, "rtngMain"), "rating");

    // Runs the action with an answer armed: gives the message told, or null when none was (the
    // armed answer is then used up, so nothing waits for a later box).
    private static string Told(Action act, DialogResult result = DialogResult.OK)
    {
        Ui.MessageAnswer answer = Ui.AnswerMessage(result);
        act();
        if (answer.Shown) return answer.Text;
        MessageBox.Show("");
        return null;
    }

    /// <summary>
    /// Raises the double-click by calling the tile's OnDoubleClick directly, without any mouse
    /// input, so the tile's own handler opens the detail form.
    /// </summary>
    private static void DoubleClick(PreviewControlBase tile) => Ui.Call(tile, "OnDoubleClick", EventArgs.Empty);

    // Shows the items as tiles of a registered source in the browser, with the source's search
    // address (query, page) pointed at the test server; puts the address back afterwards.
    private static void WithTiles(Action<MainForm4, List<PreviewControlBase>, SourceBase> body, params VideoItem[] items)
    {
        Ui.Run(delegate
        {
            SourceBase source = SourceBase.GetSources().OfType<ChannelPlaylistLoader>().First();
            string url = source.urlTemplate;
            // Serves an empty page only to learn the server's address, then swaps the "root" path
            // segment for the fixed template text, so searches go to the test server.
            source.urlTemplate = TestServer.Serve("root", "").Replace("root", "d-955871828_-955871835");
            source.items = new List<VideoItem>(items);
            ImageBrowserForm browser = ImageBrowserForm.GetInstance();
            // Starts from page 1 with an empty query, so the search test can see its own query
            // land in Paging.
            browser.Paging = new PageState("", 1, "", "");
            browser.ShowAlbum(source);
            browser.Show();
            try
            {
                // Only tiles that carry an item are passed on, in panel order, so tiles[0] and
                // tiles[1] match the items in the order they were given.
                body(MainForm4.GetInstance(), browser.ThumbnailPanel.Controls.OfType<PreviewControlBase>().Where(t => t.GetItem() != null).ToList(), source);
            }
            finally
            {
                source.urlTemplate = url;
                // The detail form is a single instance shared across tests, so it is hidden here
                // to leave the next test starting with it closed.
                MainForm4.GetInstance().Hide();
            }
        });
    }

    [Fact]
    public void TileOpensDetailWithDataPicturesRatingAndAddress()
    {
        // The item's own picture is red and two thumbnails are added, lime then blue, which gives
        // the cycle red, lime, blue and back to red.
        VideoItem full = new VideoItem("alpha", Png("red.png", Color.Red), "http://127.0.0.1:9/alpha");
        full.GetThumbnails().Add(new Thumbnail(Png("lime.png", Color.Lime)));
        full.GetThumbnails().Add(new Thumbnail(Png("blue.png", Color.Blue)));
        string[] keys = { "-955872024", "-955872002", "-955872062", "-955872041", "-955871549" };
        foreach (string key in keys) full.AddAttribute(key, "v" + key);
        // The attribute under this key feeds the rating: "1" must show as 1, while the bare item's
        // "x" must show as 0.
        full.AddAttribute("-955872069", "1");
        VideoItem bare = new VideoItem("beta", "", "beta");
        bare.AddAttribute("-955872069", "x");
        WithTiles((form, tiles, source) =>
        {
            DoubleClick(tiles[0]);
            Assert.True(form.Visible);
            Assert.Equal("alpha", F<Label>(form, "lblTitle").Text);
            // The five attribute keys map in order onto the five labels, each label showing "v"
            // followed by its key.
            Assert.Equal(keys.Select(k => "v" + k), new[] { "lblWeb", "lblLabel", "lblNews", "lblTracks", "lblPerformer" }.Select(n => F<Label>(form, n).Text));
            Assert.Equal(1m, Rating(form));
            // Clicking the picture steps through the thumbnails and wraps round.
            Assert.Equal(Color.Red.ToArgb(), Pixel(form));
            foreach (Color next in new[] { Color.Lime, Color.Blue, Color.Red })
            {
                Ui.Click(F<PictureBox>(form, "pbImage"));
                Assert.Equal(next.ToArgb(), Pixel(form));
            }
            // After a step, a shorter picture list starts again at its first picture.
            Ui.Click(F<PictureBox>(form, "pbImage"));
            // GetRange(2, 1) needs at least three entries, so the list includes the main picture,
            // and only blue is kept. The next click is expected to land on blue, whatever position
            // the form held before.
            full.SetThumbnails(full.GetThumbnails().GetRange(2, 1));
            Ui.Click(F<PictureBox>(form, "pbImage"));
            Assert.Equal(Color.Blue.ToArgb(), Pixel(form));
            // Clicking the songs label must tell the fixed message. Once it is answered No, the
            // item's link must be on the clipboard.
            Assert.Equal("-955871897", Told(() => Ui.Click(F<Control>(form, "lblSongs")), DialogResult.No));
            Assert.Equal("http://127.0.0.1:9/alpha", Clipboard.GetText());

            // No summary: the fixed text; a rating that does not parse shows none.
            DoubleClick(tiles[1]);
            Assert.Equal("-955872037", F<Label>(form, "lblPerformer").Text);
            Assert.Equal("", F<Label>(form, "lblWeb").Text);
            Assert.Equal(0m, Rating(form));
            // The back menu item must close the detail form.
            F<MenuItem>(form, "mnuBack").PerformClick();
            Assert.False(form.Visible);
        }, full, bare);
    }

    [Fact]
    public void DetailSearchShowsResultInBrowserOrTellsNothingFound()
    {
        WithTiles((form, tiles, source) =>
        {
            // Serves the results page that the alpha search on page 1 is expected to fetch: one
            // summary link whose title, "result", becomes the found item's title.
            TestServer.Serve("dalpha_1", "<a class=\"summary\" href=\"/x\" title=\"result\">");
            DoubleClick(tiles[1]);
            // No page is served for "nothing", so the search must tell the not-found message and
            // leave the detail form open.
            Assert.Equal("-955871986", Told(() => F<MenuItem>(form, "mnuOpenSongs").PerformClick()));
            Assert.True(form.Visible);

            DoubleClick(tiles[0]);
            // A search that finds something tells no message. It closes the detail form and shows
            // the results in the browser under the same source, with the query stored in Paging.
            Assert.Null(Told(() => F<MenuItem>(form, "mnuOpenSongs").PerformClick()));
            Assert.False(form.Visible);
            ImageBrowserForm browser = ImageBrowserForm.GetInstance();
            Assert.Same(source, browser.CurrentAlbum);
            Assert.Equal("alpha", browser.Paging.Query);
            Assert.Equal(new[] { "result" }, browser.ThumbnailPanel.Controls.OfType<PreviewControlBase>()
                .Where(t => t.GetItem() != null).Select(t => t.GetItem().Title));
        }, new VideoItem("alpha", "", "a"), new VideoItem("nothing", "", "n"));
    }
}
