/*
 * UI tests for the image browser, run inside Ui.Run. They fill the registered SiteScraper with
 * items, show them as tiles or list rows, and check layout, selection, keyboard and swipe paging,
 * smooth scrolling, idle thumbnail cycling and tool-panel drawing. Settings change only inside
 * WithSettings so that each test leaves them as it found them, and source URL templates are put
 * back in finally blocks. Private members are reached through Ui.Get, Ui.Set and Ui.Call, and
 * pages and images come from TestServer. Because the browser is a singleton, B rebuilds it when an
 * earlier test has disposed it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class BrowserTests
{
    private static ImageBrowserForm B
    {
        get
        {
            // Clearing FInstance makes the next GetInstance build a fresh browser instead of
            // returning the disposed one.
            if (ImageBrowserForm.GetInstance().IsDisposed) Ui.Set(typeof(ImageBrowserForm), "FInstance", null);
            return ImageBrowserForm.GetInstance();
        }
    }

    private static SourceBase Site()
    {
        // The first registered source that is a SiteScraper; the tests change its items and
        // template, and all of them share it.
        return SourceBase.GetSources().Find(s => s is SiteScraper);
    }

    private static VideoItem Item(string title, params string[] thumbs)
    {
        VideoItem item = new VideoItem();
        item.Title = title;
        foreach (string t in thumbs) item.Thumbnails.Add(new Thumbnail(t));
        return item;
    }

    // Shows the registered SiteScraper holding n plain items (layout only) on the given page.
    private static SourceBase ShowItems(int n, int page = 1, Func<int, VideoItem> make = null)
    {
        SourceBase source = Site();
        source.items = new List<VideoItem>();
        // Without a maker, each item gets the title i plus its index and one thumbnail with an
        // empty address.
        for (int i = 0; i < n; i++) source.items.Add(make == null ? Item("i" + i, "") : make(i));
        B.Show();
        // Paging is set before ShowAlbum so the footer shows this page number.
        B.Paging = new PageState("q", page, "", "");
        B.ShowAlbum(source);
        return source;
    }

    private static List<T> Cells<T>() where T : Control
    {
        // Only direct children of the thumbnail panel of type T, in panel order, which the tests
        // treat as item order.
        return B.ThumbnailPanel.Controls.OfType<T>().ToList();
    }

    private static NavigationFooter Footer { get { return Ui.Get<NavigationFooter>(B, "FFooter"); } }

    // A SiteScraper page with one entry whose id is the title and whose image is the thumbnail.
    private static string SitePage(string id, string image)
    {
        // The anchor's class and replayId are what the scraper reads; the tests get the id back as
        // the item's title.
        return "<p> <a class=\"b-video-thumb\" href=\"/r/?replayId=" + id + "\" a=\"\" b=\"\" c=\"\" d=\"\" src=\"" + image + "\">\n</p>";
    }

    // Runs body with the settings given as key, value pairs, restoring them after.
    private static void WithSettings(Action body, params string[] pairs)
    {
        AppSettings settings = AppSettings.GetInstance();
        // Each old value is kept at the same even index as its key, so the odd slots stay unused;
        // an odd number of pairs makes pairs[i + 1] throw IndexOutOfRangeException.
        string[] old = new string[pairs.Length];
        for (int i = 0; i < pairs.Length; i += 2)
        {
            old[i] = settings.GetValue(pairs[i]);
            settings.SetValue(pairs[i], pairs[i + 1]);
        }
        try { body(); }
        finally
        {
            // Restored even when body fails an assertion, so later tests see the settings as they
            // were.
            for (int i = 0; i < pairs.Length; i += 2) settings.SetValue(pairs[i], old[i]);
        }
    }

    private static string Grid { get { return StringTable.GetString(-955873841); } }

    private static MouseEventArgs At(int x, int y)
    {
        return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
    }

    private static void Key(Keys key)
    {
        // Calls the browser's KeyDown handler directly, whatever has focus; KeyToFocus is the path
        // that goes through the focused control.
        Ui.Call(B, "ImageBrowserForm_KeyDown", B, new KeyEventArgs(key));
    }

    // Sends a key down as the message loop does: to the focused control, through its dialog-key
    // processing, then its window procedure. With nothing focused the key goes nowhere.
    private static void KeyToFocus(Keys key)
    {
        // The form itself is checked first, then every descendant, depth-first, through All.
        Control target = new[] { (Control)B }.Concat(B.Controls.Cast<Control>().SelectMany(All)).FirstOrDefault(c => c.Focused);
        if (target == null) return;
        // 0x100 is the Windows key-down message, with the key code as its wParam.
        Message message = Message.Create(target.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
        // If dialog-key processing has already handled the key, the window procedure is not
        // called, as in the real message loop.
        if (target.PreProcessControlMessage(ref message) != PreProcessControlState.MessageProcessed)
        {
            Ui.Call(target, "WndProc", message);
        }
    }

    private static IEnumerable<Control> All(Control control)
    {
        // Depth-first, with each control before its children.
        return new[] { control }.Concat(control.Controls.Cast<Control>().SelectMany(All));
    }

    [Fact]
    public void AlbumShowsInTilesAndInListRowsWithFooterUnderLastItem()
    {
        Ui.Run(delegate
        {
            WithSettings(delegate
            {
                // Five items on page 2 with three columns: a row of three tiles, a row of two, and
                // the footer beneath.
                ShowItems(5, 2);
                List<ThumbnailTile> tiles = Cells<ThumbnailTile>();
                Assert.Equal(5, tiles.Count);
                int size = tiles[0].Width;
                Assert.Equal(size, tiles[0].Height);
                for (int i = 0; i < 5; i++)
                {
                    // Tiles are square and one pixel apart; tile 4 is in column 1 of row 1, offset
                    // (size + 1, size + 1) from tile 0.
                    Assert.Equal((i % 3) * (size + 1), tiles[i].Left - tiles[0].Left);
                    Assert.Equal((i / 3) * (size + 1), tiles[i].Top - tiles[0].Top);
                }
                // The footer is the panel's sixth control, after the five tiles, and it starts
                // where the last tile ends.
                Assert.Same(Footer, B.ThumbnailPanel.Controls[5]);
                Assert.Equal(tiles[4].Bottom, Footer.Top);
                Assert.Equal("2", Ui.Get<Label>(Footer, "pageLabel").Text);
                // Page 2 has a page before it, so previous is enabled.
                Assert.True(Ui.Get<Button>(Footer, "previousButton").Enabled);

                // The list button's handler: one row per item, each under the one before.
                Ui.Call(B, "FSetListMode", null, EventArgs.Empty);
                List<ListThumbnail> rows = Cells<ListThumbnail>();
                Assert.Equal(5, rows.Count);
                Assert.Empty(Cells<ThumbnailTile>());
                for (int i = 0; i < 5; i++)
                {
                    Assert.Equal(rows[0].Left, rows[i].Left);
                    // Rows stack with no gap, so row 3 starts three row heights below row 0.
                    Assert.Equal(i * rows[0].Height, rows[i].Top - rows[0].Top);
                    Assert.Equal(Footer.Width, rows[i].Width);
                }
                Assert.Equal(rows[4].Bottom, Footer.Top);
            }, "SmartArrangeMode", Grid, "-955868582", "3");
        });
    }

    [Fact]
    public void ThumbnailsAppearAsTheyLoadInTheBackground()
    {
        Ui.Run(delegate
        {
            SourceBase source = Site();
            string template = source.urlTemplate;
            try
            {
                string png = TestServer.Serve("load.png", TestServer.Png(Color.Blue));
                // The template is built from load1's address so that filling it in for the listing
                // request reaches the served page.
                source.urlTemplate = TestServer.Serve("load1", SitePage("7", png)).Replace("load1", "load-955871835");
                source.LoadListing("q", 1, "", "");
                // The scraper took the replayId as the item's title.
                Assert.Equal("7", source.items[0].Title);
                B.Show();
                B.Paging = new PageState("q", 1, "", "");
                B.ShowAlbum(source);
                PictureBox box = Ui.Get<PictureBox>(Cells<PreviewControlBase>()[0], "pictureBox");
                // Images load after ShowAlbum returns, so the test waits for the picture to change
                // instead of expecting it at once.
                Ui.WaitFor(() => box.Image != null && box.Image.Width == 4);
                Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)box.Image).GetPixel(1, 1).ToArgb());
                // A real image is stretched over the tile, unlike the centred placeholder.
                Assert.Equal(PictureBoxSizeMode.StretchImage, box.SizeMode);
            }
            finally
            {
                source.urlTemplate = template;
            }
        });
    }

    [Fact]
    public void ThumbnailImageRulesAndPlaceholders()
    {
        Ui.Run(delegate
        {
            AppSettings settings = AppSettings.GetInstance();
            // An empty address gives the shared EmptyThumbnail object itself, not a new image.
            Assert.Same(settings.EmptyThumbnail, new Thumbnail("").GetImage());
            Assert.Null(new Thumbnail("resource://none.png").GetImage());
            Thumbnail late = new Thumbnail(TestServer.Serve("late.png", "no image"));
            // The server first answers with text that is not an image, so the load fails and null
            // comes back.
            Assert.Null(late.GetImage());
            // A failed load is tried again on the next call; a loaded image is kept.
            TestServer.Serve("late.png", TestServer.Png(Color.Red));
            Image image = late.GetImage();
            Assert.NotNull(image);
            Assert.Same(image, late.GetImage());

            ThumbnailTile tile = new ThumbnailTile(Item("x", "resource://none.png"), B);
            tile.ShowPrimaryImage();
            PictureBox box = Ui.Get<PictureBox>(tile, "pictureBox");
            // A thumbnail that yields no image shows the MissingThumbnail placeholder, centred
            // rather than stretched.
            Assert.Same(settings.MissingThumbnail, box.Image);
            Assert.Equal(PictureBoxSizeMode.CenterImage, box.SizeMode);
            tile.Dispose();
        });
    }

    [Fact]
    public void ClickSelectsAndArrowKeysMoveTheSelection()
    {
        Ui.Run(delegate
        {
            WithSettings(delegate
            {
                ShowItems(7);
                List<ThumbnailTile> tiles = Cells<ThumbnailTile>();
                Ui.Click(Ui.Get<PictureBox>(tiles[0], "pictureBox"));
                Assert.Same(tiles[0], B.SelectedThumbnail);
                Assert.Equal(Color.DimGray, tiles[0].BackColor);
                // With three columns and seven items the rows hold tiles 0-2, 3-5 and 6; Right
                // moves from 0 to 1, Down from 1 to 4, Left from 4 to 3, and Up from 3 to 0.
                Key(Keys.Right);
                Assert.Same(tiles[1], B.SelectedThumbnail);
                // Moving the selection turns the old tile back to black.
                Assert.Equal(Color.Black, tiles[0].BackColor);
                Key(Keys.Down);
                Assert.Same(tiles[4], B.SelectedThumbnail);
                Key(Keys.Left);
                Assert.Same(tiles[3], B.SelectedThumbnail);
                Key(Keys.Up);
                Assert.Same(tiles[0], B.SelectedThumbnail);
                // Up from the top row leaves the selection where it is.
                Key(Keys.Up);
                Assert.Same(tiles[0], B.SelectedThumbnail);
                // Below the last row is the footer, which takes no selection.
                Ui.Click(tiles[5]);
                Key(Keys.Down);
                Assert.Same(tiles[5], B.SelectedThumbnail);
            }, "SmartArrangeMode", Grid, "-955868582", "3");
            WithSettings(delegate
            {
                ShowItems(3);
                List<ListThumbnail> rows = Cells<ListThumbnail>();
                Ui.Click(rows[0]);
                Assert.Same(rows[0], B.SelectedThumbnail);
                // In list mode Right does nothing, and Down moves to the next row.
                Key(Keys.Right);
                Assert.Same(rows[0], B.SelectedThumbnail);
                Key(Keys.Down);
                Assert.Same(rows[1], B.SelectedThumbnail);
            }, "SmartArrangeMode", "rows");
        });
    }

    [Fact]
    public void DoubleClickOpensDetailAndReturnKeepsScrollOffset()
    {
        Ui.Run(delegate
        {
            WithSettings(delegate
            {
                ShowItems(30);
                Assert.True(B.ThumbnailPanel.AutoScroll);
                B.ThumbnailPanel.PerformLayout();
                // AutoScrollPosition is set with a positive offset but read back negative, hence
                // -150.
                B.ThumbnailPanel.AutoScrollPosition = new Point(0, 150);
                Assert.Equal(-150, B.ThumbnailPanel.AutoScrollPosition.Y);
                ThumbnailTile tile = Cells<ThumbnailTile>()[9];
                // The click selects the tile, which records the current scroll offset before the
                // detail form opens.
                Ui.Click(tile);
                Ui.Call(Ui.Get<PictureBox>(tile, "pictureBox"), "OnDoubleClick", EventArgs.Empty);
                MainForm4 detail = MainForm4.GetInstance();
                try
                {
                    Assert.True(detail.Visible);
                    // The detail form shows the very item of the double-clicked tile.
                    Assert.Same(tile.GetItem(), Ui.Get<VideoItem>(detail, "currentItem"));
                }
                finally
                {
                    detail.Hide();
                }
                B.ThumbnailPanel.AutoScrollPosition = new Point(0, 0);
                // Reactivating the browser puts back the offset recorded at selection, undoing the
                // reset to zero just above.
                Ui.Call(B, "OnActivated", EventArgs.Empty);
                Assert.Equal(-150, B.ThumbnailPanel.AutoScrollPosition.Y);
            }, "SmartArrangeMode", Grid, "-955868582", "3");
        });
    }

    [Fact]
    public void FooterAndSwipeChangePageThroughTheRequest()
    {
        Ui.Run(delegate
        {
            SourceBase source = Site();
            string template = source.urlTemplate;
            try
            {
                // Pages 1 to 3 are served, each with one item titled P plus its number; page 4 is
                // not.
                for (int p = 1; p <= 3; p++) TestServer.Serve("pg" + p, SitePage("P" + p, ""));
                // Page n of the listing is fetched from pgn, as each shows() call confirms by its
                // title.
                source.urlTemplate = TestServer.Serve("pg-955871835", "");
                source.LoadListing("q", 1, "", "");
                B.Show();
                B.Paging = new PageState("q", 1, "", "");
                B.ShowAlbum(source);
                Action<int> shows = delegate (int page)
                {
                    Assert.Equal(page, B.Paging.Page);
                    Assert.Equal("P" + page, Cells<PreviewControlBase>()[0].GetItem().Title);
                    Assert.Equal(page.ToString(), Ui.Get<Label>(Footer, "pageLabel").Text);
                };
                // A horizontal drag on the panel: 150 pixels to the left goes forward a page and
                // 150 to the right goes back, while 90 pixels is too short to count.
                Action<int> swipe = delegate (int dx)
                {
                    Ui.Call(B.ThumbnailPanel, "OnMouseDown", At(120, 50));
                    Ui.Call(B.ThumbnailPanel, "OnMouseUp", At(120 + dx, 60));
                };
                // The arrow keys still reach the browser after each page change.
                Action keys = delegate
                {
                    // Down, sent to the focused control, selects the first cell of the newly shown
                    // page.
                    KeyToFocus(Keys.Down);
                    Assert.Same(Cells<PreviewControlBase>()[0], B.SelectedThumbnail);
                };
                shows(1);
                Ui.Click(Ui.Get<Button>(Footer, "nextButton"));
                shows(2);
                keys();
                swipe(-150);
                shows(3);
                keys();
                swipe(-90);
                shows(3);
                swipe(150);
                shows(2);
                keys();
                Ui.Click(Ui.Get<Button>(Footer, "previousButton"));
                shows(1);
                keys();
                // On page 1, both a backward swipe and the previous button leave the page at 1.
                swipe(150);
                Ui.Click(Ui.Get<Button>(Footer, "previousButton"));
                shows(1);

                // A page with nothing on it is told, and the shown page stays.
                B.Paging.Page = 3;
                Ui.MessageAnswer answer = Ui.AnswerMessage(DialogResult.OK);
                swipe(-150);
                Assert.True(answer.Shown);
                Assert.Equal(StringTable.GetString(-955871986), answer.Text);
                Assert.Equal("P1", Cells<PreviewControlBase>()[0].GetItem().Title);
            }
            finally
            {
                source.urlTemplate = template;
            }
        });
    }

    [Fact]
    public void SmoothScrollBarDragMovesContentAndTrackClickPages()
    {
        Ui.Run(delegate
        {
            WithSettings(delegate
            {
                // Sixty tiles in three columns make the content far taller than the panel.
                ShowItems(60);
                WithSettings(delegate
                {
                    // The inner setting switches on smooth scrolling, which turns off the panel's
                    // AutoScroll and uses the ThumbScrollBar instead.
                    B.ApplyDisplaySettings();
                    Assert.True(B.UseSmoothScroll);
                    Assert.False(B.ThumbnailPanel.AutoScroll);
                    ThumbScrollBar bar = Ui.Get<ThumbScrollBar>(B, "FScrollBar");
                    Assert.True(bar.IsActive());
                    ThumbnailTile first = Cells<ThumbnailTile>()[0];
                    int top = first.Top;
                    // Dragging the thumb 20 pixels moves the content more than 20, since the track
                    // is shorter than the content; after release, Top equals topPosition.
                    Ui.Call(bar, "OnMouseDown", At(2, 2));
                    Ui.Call(bar, "OnMouseMove", At(2, 22));
                    Ui.Call(bar, "OnMouseUp", At(2, 22));
                    Assert.True(top - first.Top > 20);
                    Assert.Equal(first.topPosition, first.Top);
                    top = first.topPosition;
                    // A press low on the track, below the thumb, pages down by exactly one panel
                    // height.
                    Ui.Call(bar, "OnMouseDown", At(2, bar.Height - 2));
                    Ui.Call(bar, "OnMouseUp", At(2, bar.Height - 2));
                    Assert.Equal(top - B.ThumbnailPanel.Height, first.topPosition);

                    // A favourites list has no footer: paging down stops at its last tile.
                    FavoriteAlbum album = new FavoriteAlbum();
                    for (int i = 0; i < 12; i++) album.items.Add(Item("f" + i, ""));
                    B.ShowAlbum(album);
                    Assert.True(bar.IsActive());
                    ThumbnailTile last = Cells<ThumbnailTile>()[11];
                    // The page is clamped so the last tile's bottom meets the panel's bottom edge.
                    Ui.Call(bar, "OnMouseDown", At(2, bar.Height - 2));
                    Assert.Equal(B.ThumbnailPanel.Height, last.topPosition + last.Height);
                }, "-955868656", StringTable.GetString(-955871779));
                // With the inner setting restored, applying the settings again turns smooth
                // scrolling back off.
                B.ApplyDisplaySettings();
                Assert.False(B.UseSmoothScroll);
            }, "SmartArrangeMode", Grid, "-955868582", "3");
        });
    }

    [Fact]
    public void SelectedTileCyclesItsThumbnailsWhenIdle()
    {
        Ui.Run(delegate
        {
            WithSettings(delegate
            {
                string[] urls = new string[3];
                // Three images served under different names with different red values, so each
                // thumbnail's image is a separate object.
                for (int i = 0; i < 3; i++) urls[i] = TestServer.Serve("idle" + i + ".png", TestServer.Png(Color.FromArgb(40 * i, 0, 0)));
                ShowItems(2, 1, i => Item("i" + i, urls));
                B.ResetRefreshTimer();
                ThumbnailTile tile = Cells<ThumbnailTile>()[1];
                PictureBox box = Ui.Get<PictureBox>(tile, "pictureBox");
                List<Thumbnail> thumbs = tile.GetItem().Thumbnails;
                // Before it is selected the tile shows its first thumbnail; images load in the
                // background, so the test waits.
                Ui.WaitFor(() => box.Image != null && box.Image == thumbs[0].GetImage());
                Ui.Click(tile);
                // Once selected, the tile steps to the second thumbnail and then the third, each
                // within five seconds.
                Ui.WaitFor(() => box.Image == thumbs[1].GetImage(), 5000);
                Ui.WaitFor(() => box.Image == thumbs[2].GetImage(), 5000);
                // The unselected tile keeps showing its first thumbnail.
                Assert.Same(Cells<ThumbnailTile>()[0].GetItem().Thumbnails[0].GetImage(), Ui.Get<PictureBox>(Cells<ThumbnailTile>()[0], "pictureBox").Image);
            }, "SmartArrangeMode", Grid);
        });
    }

    [Fact]
    public void ToolPanelButtonsSitWhereTheSkinSaysAndAnswerClicksThere()
    {
        Ui.Run(delegate
        {
            ShowItems(1);
            PreviewPanel panel = Ui.Get<PreviewPanel>(B, "FToolPanel");
            // The skin file gives one button per line as name;left;top;width;height, and stripping
            // a fixed prefix from the name gives the panel control's name.
            string skin = AppSettings.GetInstance().ProductPath + "-955873906" + "-955873885" + "-955873891-955872519";
            foreach (string line in File.ReadAllLines(skin))
            {
                string[] p = line.Split(';');
                Control button = panel.Controls[p[0].Substring("-955868571".Length)];
                Assert.Equal(new Rectangle(int.Parse(p[1]), int.Parse(p[2]), int.Parse(p[3]), int.Parse(p[4])), button.Bounds);
            }
            ImageButton catalog = Ui.Get<ImageButton>(B, "FCatalogButton");
            // Centre of the catalog button in panel coordinates; 30 pixels left of its left edge
            // is outside the button.
            Point c = new Point(catalog.Left + catalog.Width / 2, catalog.Top + catalog.Height / 2);
            CatalogForm form = CatalogForm.GetInstance();
            form.Hide();
            try
            {
                // Pressed on the button but let go beside it: no click.
                Ui.Call(panel, "OnMouseDown", At(c.X, c.Y));
                Ui.Call(panel, "OnMouseUp", At(catalog.Left - 30, c.Y));
                Assert.False(form.Visible);
                // Then pressed beside it and let go on it: no click either.
                Ui.Call(panel, "OnMouseDown", At(catalog.Left - 30, c.Y));
                Ui.Call(panel, "OnMouseUp", At(c.X, c.Y));
                Assert.False(form.Visible);
                // A press and release both on the button is the only pair that opens the catalog
                // form.
                Ui.Call(panel, "OnMouseDown", At(c.X, c.Y));
                Ui.Call(panel, "OnMouseUp", At(c.X, c.Y));
                Assert.True(form.Visible);
            }
            finally
            {
                form.Hide();
            }
        });
    }

    [Fact]
    public void ToolPanelPaintsEachDrawEnabledButtonThroughFormLayout()
    {
        Ui.Run(delegate
        {
            ShowItems(1);
            PreviewPanel panel = Ui.Get<PreviewPanel>(B, "FToolPanel");
            ImageButton catalog = Ui.Get<ImageButton>(B, "FCatalogButton");
            ImageButton delete = Ui.Get<ImageButton>(B, "FDeleteFavoriteButton");
            // The delete-favourite button is not draw-enabled here, so its area must stay blank
            // even though it has text.
            Assert.False(delete.GetDrawEnabled());
            // Wide text ensures that a drawn button leaves pixels inside its bounds.
            catalog.Text = delete.Text = "WW";
            try
            {
                using (Bitmap bitmap = new Bitmap(panel.Width, panel.Height))
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    // The panel paints its buttons itself: the catalog button's area gets ink and
                    // the delete button's does not.
                    Ui.Call(panel, "OnPaint", new PaintEventArgs(g, new Rectangle(Point.Empty, panel.Size)));
                    Assert.True(Inked(bitmap, catalog.Bounds, panel.BackColor));
                    Assert.False(Inked(bitmap, delete.Bounds, panel.BackColor));
                }
            }
            finally
            {
                catalog.Text = delete.Text = "";
            }
        });
    }

    // Whether any pixel in the area differs from the background.
    private static bool Inked(Bitmap bitmap, Rectangle area, Color background)
    {
        // Stops at the first differing pixel; an empty area gives false.
        for (int x = area.Left; x < area.Right; x++)
            for (int y = area.Top; y < area.Bottom; y++)
                if (bitmap.GetPixel(x, y).ToArgb() != background.ToArgb()) return true;
        return false;
    }

    [Fact]
    public void MainForm2OpensAndPaintsItsPaintableChildren()
    {
        Ui.Run(delegate
        {
            using (MainForm2 form = new MainForm2())
            {
                PageLabel label = new PageLabel();
                label.Bounds = new Rectangle(10, 10, 40, 20);
                form.Controls.Add(label);
                label.Text = "88";
                form.Show();
                Assert.True(form.Visible);
                // The PageLabel is hidden once the form shows, yet the form's own paint draws its
                // text inside the label's bounds.
                Assert.False(label.Visible);
                form.Width += 10;
                using (Bitmap bitmap = new Bitmap(100, 60))
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    Ui.Call(form, "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, 100, 60)));
                    Assert.True(Inked(bitmap, label.Bounds, form.BackColor));
                    // The strip to the right of x 60 holds no child, so it stays in the background
                    // colour.
                    Assert.False(Inked(bitmap, new Rectangle(60, 0, 40, 60), form.BackColor));
                }
                form.Close();
            }
        });
    }
}
