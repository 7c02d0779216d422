/*
 * UI tests for the catalog form, opened through the browser's catalog button with the first
 * ChannelPlaylistLoader pointed at the test server. Each listing is served only under the name the
 * source fills in from Template, so seeing its titles in the browser proves which page, query and
 * options were sent. Told catches the message box a step raises, and WithCatalog builds a new
 * catalog and puts the source's templates back. A last test checks that the splash form stops
 * polling its request once it has closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class CatalogTests
{
    // Page, query, first and second option placeholders, as SourceBase.BuildUrlWithArgs fills them.
    private const string Template = "c-955871835_-955871828_-955871810_-955871817";

    // A one-item ChannelPlaylistLoader page. FetchPage joins lines with StringTable.Get(-955871852),
    // so under the stand-in the page is one line anyway.
    private static void Listing(string name, string title)
    {
        // The title attribute becomes the item's title, read back through Titles.
        TestServer.Serve(name, "<a class=\"summary\" href=\"/x\" title=\"" + title + "\">");
    }

    private static void Press(Control form, string name, int times = 1)
    {
        // Each press is a separate click on the named child control.
        for (int i = 0; i < times; i++) Ui.Click(Ui.Get<Control>(form, name));
    }

    // Runs the action with an answer armed: gives the message told, or null when none was (the
    // armed answer is then used up, so nothing waits for a later box).
    private static string Told(Action act)
    {
        Ui.MessageAnswer answer = Ui.AnswerMessage(DialogResult.OK);
        act();
        // Only a box shown during act counts, and its text is returned.
        if (answer.Shown) return answer.Text;
        MessageBox.Show("");
        return null;
    }

    private static IEnumerable<string> Titles()
    {
        // Cells without an item are skipped, so only item titles are compared.
        return ImageBrowserForm.GetInstance().ThumbnailPanel.Controls.OfType<PreviewControlBase>()
            .Where(t => t.GetItem() != null).Select(t => t.GetItem().Title);
    }

    // Opens a fresh catalog through the browser's catalog button with the first source pointed at
    // the test server, and puts the source's addresses back afterwards.
    private static void WithCatalog(Action<CatalogForm, SourceBase> body)
    {
        Ui.Run(delegate
        {
            SourceBase source = SourceBase.GetSources().OfType<ChannelPlaylistLoader>().First();
            string url = source.urlTemplate, empty = source.emptyUrlTemplate;
            // Both templates point at the server root with Template appended, so every request
            // goes to a name built from it.
            source.urlTemplate = source.emptyUrlTemplate = TestServer.Serve("root", "").Replace("root", Template);
            // Clearing the static field makes GetInstance build a new catalog, free of choices
            // left by earlier tests.
            Ui.Set(typeof(CatalogForm), "_frmSelectOeuvre", null);
            ImageBrowserForm browser = ImageBrowserForm.GetInstance();
            browser.Show();
            try
            {
                Press(browser, "FCatalogButton");
                CatalogForm catalog = CatalogForm.GetInstance();
                Assert.True(catalog.Visible);
                // The test source must be offered in the catalog's list before it can be chosen.
                Assert.Contains(source, catalog.CatalogBox.Items.Cast<SourceBase>());
                catalog.CatalogBox.SelectedItem = source;
                body(catalog, source);
            }
            finally
            {
                source.urlTemplate = url;
                source.emptyUrlTemplate = empty;
                CatalogForm.GetInstance().Hide();
            }
        });
    }

    [Fact]
    public void CatalogSendsCategoryFilterAndPageAndShowsListingInBrowser()
    {
        WithCatalog((catalog, source) =>
        {
            // Only page 3, with an empty query and the options chosen below, is served, so seeing
            // its title proves that all of them were sent.
            Listing("c3__-955856763_-955856498", "spot");
            Press(catalog, "radioOnTheSpot");
            catalog.ItemList.SelectedIndex = 1;
            catalog.FilterList.SelectedIndex = 1;
            // Minus on page 1 keeps it at 1; the two pluses then reach 3.
            Press(catalog, "btnMoins");
            Assert.Equal("1", Ui.Get<Label>(catalog, "txtboxIndex").Text);
            Press(catalog, "btnPlus", 2);
            // No message means the listing loaded; the catalog then hides and the browser shows
            // the source at page 3.
            Assert.Null(Told(() => Press(catalog, "btnOK")));

            ImageBrowserForm browser = ImageBrowserForm.GetInstance();
            Assert.False(catalog.Visible);
            Assert.Same(source, browser.CurrentAlbum);
            Assert.Equal(3, browser.Paging.Page);
            Assert.Equal(new[] { "spot" }, Titles());
        });
    }

    [Fact]
    public void CatalogUserModeNeedsNameAndEmptyListingIsTold()
    {
        WithCatalog((catalog, source) =>
        {
            Listing("c1_anne_-955856577_", "user");
            // User mode binds the source's sortOptions to ItemList.
            Press(catalog, "radioChezl_User");
            Assert.Same(source.sortOptions, catalog.ItemList.DataSource);
            catalog.ItemList.SelectedIndex = 1;
            catalog.FilterList.SelectedIndex = 1;
            // OK with no user name shows a message and keeps the catalog open.
            Assert.StartsWith("Nom", Told(() => Press(catalog, "btnOK")));
            Assert.True(catalog.Visible);

            // The user name is the query; the filter is not sent in user mode.
            Ui.Get<TextBox>(catalog, "txtboxEditing").Text = "anne";
            // The served name has the user name as the query and an empty last slot, so only that
            // request succeeds.
            Assert.Null(Told(() => Press(catalog, "btnOK")));
            Assert.False(catalog.Visible);
            Assert.Equal("anne", ImageBrowserForm.GetInstance().Paging.Query);
            Assert.Equal(new[] { "user" }, Titles());

            // Reopened with the same choices, plus moves to page 2, which is not served: a message
            // is shown, the catalog stays open and the browser keeps the earlier items.
            Press(ImageBrowserForm.GetInstance(), "FCatalogButton");
            Press(catalog, "btnPlus");
            Assert.Equal("Aucun Duel", Told(() => Press(catalog, "btnOK")));
            Assert.True(catalog.Visible);
            Assert.Equal(new[] { "user" }, Titles());
        });
    }

    [Fact]
    public void CatalogWithEverySourceSwitchedOffTakesUserNameAndOkWithoutCrash()
    {
        Ui.Run(delegate
        {
            List<SourceBase> sources = SourceBase.GetSources();
            // Every source is switched off, which leaves the catalog list empty.
            sources.ForEach(s => s.disabled = true);
            Ui.Set(typeof(CatalogForm), "_frmSelectOeuvre", null);
            CatalogForm catalog = CatalogForm.GetInstance();
            try
            {
                catalog.Show();
                Assert.Empty(catalog.CatalogBox.Items);
                Press(catalog, "radioChezl_User");
                Ui.Get<TextBox>(catalog, "txtboxEditing").Text = "anne";
                // With no source chosen, OK raises no message and no exception, and the catalog
                // stays open.
                Assert.Null(Told(() => Press(catalog, "btnOK")));
                Assert.True(catalog.Visible);
            }
            finally
            {
                // Sources are switched back on and the catalog is dropped, so later tests get a
                // fresh one.
                sources.ForEach(s => s.disabled = false);
                catalog.Hide();
                Ui.Set(typeof(CatalogForm), "_frmSelectOeuvre", null);
            }
        });
    }

    // Work that is done at once; counts how often the splash asks after it.
    private sealed class Polled : IActionRequest
    {
        /// <summary>
        /// Counts every IsRunning call; returning false at once tells the splash that the work is
        /// done.
        /// </summary>
        public int Polls;
        public void Start() { }
        public void Cancel() { }
        public bool IsRunning() { Polls++; return false; }
    }

    [Fact]
    public void SplashAsksNoMoreOnceItHasClosed()
    {
        Ui.Run(delegate
        {
            Polled request = new Polled();
            // ShowSplash returns true here, with the work already finished.
            Assert.True(SplashForm.ShowSplash("m", request));
            int polls = request.Polls;
            DateTime end = DateTime.Now.AddMilliseconds(600);
            // Messages are pumped for 600 ms, so any timer left running in the splash would fire
            // and poll again.
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            // The count is unchanged, so nothing polled the request after the splash returned.
            Assert.Equal(polls, request.Polls);
        });
    }
}
