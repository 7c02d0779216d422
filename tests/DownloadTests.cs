/*
 * End-to-end tests for the download list (MainForm), fed from the image browser's buttons. Each
 * test starts a fresh list with NewList, serves item pages whose text carries a quoted link
 * (Marker), shows the items with Show and Select, and presses a browser button by name. Rows then
 * appear in panelList, and the list's timer moves them through Waiting, Preparing, Downloading,
 * Completed or Idle. SlowServe holds a response part-way on a ManualResetEvent, so a test can
 * catch a row while it runs. Every test deletes its files and Downloads.xml and clears the sources
 * in a finally block, so a failure does not leak into the next test.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using State = TaskItemControl.ItemState;

public class DownloadTests
{
    /// <summary>
    /// File paths are built by plain string concatenation onto this folder text, so it is used
    /// exactly as the settings give it, trailing separator included.
    /// </summary>
    private static readonly string Data = AppSettings.GetInstance().DataFolder;

    [Fact]
    public void EditLoadsLinkAndDownloadsItIntoDataFolder()
    {
        Ui.Run(delegate
        {
            MainForm list = NewList();
            // Random bytes seeded by their count, so the same length always gives the same content
            // to compare against.
            byte[] body = Bytes(30000);
            VideoItem item = Item("dl-edit", Marker(TestServer.Serve("dl-edit.bin", body)));
            try
            {
                Show(Source<AlternateSource>(), item);
                // Edit reads the item's page, takes the quoted link from it and adds exactly one
                // row, which downloads into the data folder under the link's file name.
                Press("FEditButton");
                TaskItemControl row = Rows().Single();
                Assert.Same(item, row.GetController().Item);
                Ui.WaitFor(() => row.State == State.Completed);
                Assert.Equal(body, File.ReadAllBytes(Data + "dl-edit.bin"));
                Assert.Equal(100, row.DownloadProgress.Value);
                Assert.Contains("done", row.GetController().LogText);
                // Once the only row has completed, the list-menu handler is expected to leave the
                // panel empty.
                Ui.Call(list, "MenuListClicked", list, EventArgs.Empty);
                Assert.Empty(Rows());
            }
            finally { Clean("dl-edit.bin"); }
        });
    }

    [Fact]
    public void EditTellsWhenDetailsGiveNoLinkOrItemIsBarred()
    {
        Ui.Run(delegate
        {
            NewList();
            // A page with the marker word but no quoted link must give a message. DetailText must
            // stay empty and no row must be added.
            VideoItem none = Item("dl-none", "-955874322 no quote\n");
            VideoItem barred = Item("dl-barred", Marker("http://127.0.0.1:9/x"));
            // This attribute bars the item: a different message must be told, and no row must be
            // added.
            barred.AddAttribute("-955868378", "-955871779");
            try
            {
                ImageBrowserForm browser = Show(Source<AlternateSource>(), none, barred);
                Ui.MessageAnswer told = Ui.AnswerMessage(DialogResult.OK);
                Press("FEditButton");
                Assert.True(told.Shown);
                Assert.Equal("-955868456", told.Text);
                Assert.Equal(string.Empty, none.DetailText);
                Select(browser, barred);
                told = Ui.AnswerMessage(DialogResult.OK);
                Press("FEditButton");
                Assert.Equal("-955868367", told.Text);
                Assert.Equal(string.Empty, barred.DetailText);
                Assert.Empty(Rows());
            }
            finally { Clean(); }
        });
    }

    [Fact]
    public void PauseKeepsPartThroughTicksLogOpensRemoveAsksResumeFinishes()
    {
        Ui.Run(delegate
        {
            NewList();
            byte[] body = Bytes(200000);
            ManualResetEvent go = new ManualResetEvent(false), hold = new ManualResetEvent(false);
            // The first 2000 bytes, headers included, are sent at once, so a part of the file
            // already exists when the row is paused.
            VideoItem item = Item("dl-pause", Marker(SlowServe(body, go, 2000) + "dl-pause.bin"));
            // With the shipped limit of 2, a second running row takes the other slot and a third waits.
            VideoItem busy = Item("dl-busy", Marker(SlowServe(body, hold, 0) + "dl-busy.bin"));
            VideoItem waiting = Item("dl-wait", Marker(TestServer.Serve("dl-wait.bin", body)));
            string file = Data + "dl-pause.bin", log = Data + "-955872759";
            try
            {
                ImageBrowserForm browser = Show(Source<AlternateSource>(), item, busy, waiting);
                Press("FEditButton");
                TaskItemControl row = Rows().Single();
                ItemEditor editor = row.GetController();
                Ui.WaitFor(() => row.State == State.Downloading);
                Select(browser, busy);
                Press("FEditButton");
                Select(browser, waiting);
                Press("FEditButton");
                TaskItemControl waitingRow = Rows()[2];
                // Lets 1.5 s of timer ticks pass. With both slots taken, the third row must still
                // be waiting.
                Pump(1500);
                Assert.Equal(State.Waiting, waitingRow.State);
                // A click on the row shows its buttons: a running download can be paused.
                Ui.Click(row);
                Assert.True(row.PauseButton.Visible);
                // Releases the rest of the body 300 ms later on a pool thread. The server can then
                // finish writing while the row is paused, and the partial file must still not
                // grow.
                ThreadPool.QueueUserWorkItem(delegate { Thread.Sleep(300); go.Set(); });
                Ui.Click(row.PauseButton);
                Assert.True(row.ResumeButton.Visible);
                Assert.False(row.PauseButton.Visible);
                // Some of the body arrived but not all of it. For 200000 bytes, the length must
                // lie between 1 and 199999.
                long part = new FileInfo(file).Length;
                Assert.InRange(part, 1, body.Length - 1);
                // The paused row takes no slot: the waiting row starts within a tick.
                Ui.WaitFor(() => waitingRow.State == State.Completed, 3000);
                // After the waiting row has finished, more ticks must not restart the paused row:
                // it stays Idle and its file keeps the same length.
                Pump(1500);
                Assert.Equal(State.Idle, row.State);
                Assert.Equal(part, new FileInfo(file).Length);

                // Opening the log may fail where no program opens that file. The reflective click
                // then wraps a Win32Exception, and either outcome is accepted.
                try { Ui.Click(row.OpenLogButton); }
                catch (TargetInvocationException e) { Assert.IsType<Win32Exception>(e.InnerException); }
                string[] lines = File.ReadAllLines(log);
                // The log starts with a fixed header line, then a fixed prefix followed directly
                // by the item title.
                Assert.Equal(new[] { "-955872743", "-955872529dl-pause" }, lines.Take(2));
                Assert.Contains(lines, l => l.EndsWith(" paused"));

                // Stopping an unfinished row asks first. Answering Cancel keeps the row.
                Ui.MessageAnswer asked = Ui.AnswerMessage(DialogResult.Cancel);
                Ui.Click(Ui.Get<Control>(row, "pictureBoxStop"));
                Assert.True(asked.Shown);
                Assert.Contains(row, Rows());

                Ui.Click(row.ResumeButton);
                Assert.True(row.PauseButton.Visible);
                Ui.WaitFor(() => row.State == State.Completed);
                Assert.Equal(body, File.ReadAllBytes(file));
                // A completed row is removed with no answer armed, and its log gains no "removed"
                // line.
                Ui.Click(Ui.Get<Control>(row, "pictureBoxStop"));
                Assert.DoesNotContain(row, Rows());
                Assert.DoesNotContain("removed", editor.LogText);
            }
            finally { go.Set(); hold.Set(); Clean("dl-pause.bin", "dl-busy.bin", "dl-wait.bin", "-955872759"); }
        });
    }

    [Fact]
    public void CloseSavesUnfinishedAndFavoritesButtonRestoresEachIntoItsFile()
    {
        Ui.Run(delegate
        {
            MainForm list = NewList();
            // Only the server root is served, so none of the four dl-rN.bin links exist and every
            // row must end with "error" in its log.
            string root = TestServer.Serve("", "");
            VideoItem[] items = Enumerable.Range(1, 4).Select(i => Item("dl-r" + i, Marker(root + "dl-r" + i + ".bin"))).ToArray();
            ManualResetEvent go = new ManualResetEvent(false);
            try
            {
                ImageBrowserForm browser = Show(Source<AlternateSource>(), items);
                foreach (VideoItem item in items)
                {
                    Select(browser, item);
                    Press("FEditButton");
                }
                Ui.WaitFor(() => Rows().All(r => r.GetController().LogText.Contains("error")));
                ItemEditor fourth = Rows()[3].GetController();
                Ui.MessageAnswer asked = Ui.AnswerMessage(DialogResult.OK);
                // Answering OK to the stop question removes the fourth row and logs " removed".
                // Only three unfinished rows are left for the close to save.
                Ui.Click(Ui.Get<Control>(fourth.Row, "pictureBoxStop"));
                Assert.True(asked.Shown);
                Assert.Equal(3, Rows().Count);
                Assert.EndsWith(" removed", fourth.LogText.Trim());
                // Closing the list writes the unfinished rows to Downloads.xml in the data folder.
                Ui.Call(list, "MenuCloseClicked", list, EventArgs.Empty);
                Assert.True(File.Exists(Data + "Downloads.xml"));

                NewList();
                byte[][] bodies = { Bytes(5000), Bytes(7000), Bytes(6000) };
                for (int i = 0; i < 2; i++)
                {
                    // The item pages are served again under the same names, now with working
                    // links. The first two are held by go, so they stay running while the third is
                    // checked.
                    Item("dl-r" + (i + 1), Marker(SlowServe(bodies[i], go, 0) + "x"));
                }
                // The third link names dl-new.bin, yet the row must still write dl-r3.bin, which
                // shows a restored row keeps the file saved for it.
                Item("dl-r3", Marker(TestServer.Serve("dl-new.bin", bodies[2])));
                Ui.MessageAnswer offer = Ui.AnswerMessage(DialogResult.Yes);
                // With Downloads.xml present, the favourites button offers to restore the saved
                // rows. Answering Yes brings them back in their saved order.
                Press("FFavoritesButton");
                Assert.True(offer.Shown);
                List<TaskItemControl> rows = Rows();
                Assert.Equal(new[] { "dl-r1", "dl-r2", "dl-r3" }, rows.Select(r => r.GetController().Item.Title));
                // With the shipped limit of 2, the third restored row waits while two run.
                Pump(1500);
                Assert.Equal(State.Waiting, rows[2].State);
                go.Set();
                Ui.WaitFor(() => rows.All(r => r.State == State.Completed));
                for (int i = 0; i < 3; i++)
                {
                    Assert.Equal(Data + "dl-r" + (i + 1) + ".bin", rows[i].GetController().File);
                    Assert.Equal(bodies[i], File.ReadAllBytes(rows[i].GetController().File));
                }
            }
            finally { go.Set(); Clean("dl-r1.bin", "dl-r2.bin", "dl-r3.bin"); }
        });
    }

    [Fact]
    public void RunWritesRunFileAndTellsWhenItCannotStart()
    {
        Ui.Run(delegate
        {
            string link = "http://127.0.0.1:9/dl-run.bin";
            // The run file path is the assembly folder joined to fixed text, with no separator
            // added between them.
            string run = Path.GetDirectoryName(typeof(ImageBrowserForm).Assembly.Location) + "-955873891-955872759";
            try
            {
                Show(Source<AlternateSource>(), Item("dl-run", Marker(link)));
                Ui.MessageAnswer notice = Ui.AnswerMessage(DialogResult.OK);
                Press("FRunButton");
                // The run file holds three lines: the header, the prefix followed by the title,
                // and the link. Because the run cannot start here, the fixed notice must be told.
                Assert.Equal(new[] { "-955872743", "-955872529dl-run", link }, File.ReadAllLines(run));
                Assert.True(notice.Shown);
                Assert.Equal("-955868532", notice.Text);
                // A title of two lines stays on its line: the link is still the third.
                Show(Source<AlternateSource>(), new VideoItem("dl-run\r\npart 2", string.Empty, TestServer.Serve("dl-run.html", Marker(link))));
                Ui.AnswerMessage(DialogResult.OK);
                Press("FRunButton");
                // The title "dl-run\r\npart 2" must come out as "dl-run  part 2", with two spaces
                // where the line break stood, so the link stays on the third line.
                Assert.Equal(new[] { "-955872743", "-955872529dl-run  part 2", link }, File.ReadAllLines(run));
            }
            finally { File.Delete(run); Clean(); }
        });
    }

    [Fact]
    public void StatusPickerBeforeEditSetsCategoryOrCancels()
    {
        Ui.Run(delegate
        {
            NewList();
            SeriesScraper series = Source<SeriesScraper>();
            string link = TestServer.Serve("", "") + "dl-pick.bin";
            // The series source's page carries the link as the last quoted value on the line.
            VideoItem item = Item("dl-pick", "-955851434 -955851485 \"-955851469\" \"" + link + "\"");
            try
            {
                Show(series, item);
                // Cancelling the status picker must abort the edit: DetailText stays empty and no
                // row is added.
                Ui.When("ItemPickerForm", f => Ui.Call(f, "CancelClicked", f, EventArgs.Empty));
                Press("FEditButton");
                Assert.Equal(string.Empty, item.DetailText);
                Assert.Empty(Rows());

                int[] offered = PickSecondStatus();
                Press("FEditButton");
                Assert.Equal(2, offered[0]);
                // The picker offered two options, and choosing the second sets the series category
                // to statusOptions[1] before the link is read.
                Assert.Same(series.statusOptions[1], series.category);
                Assert.Equal(link, item.DetailText);
                Assert.Same(item, Rows().Single().GetController().Item);
            }
            finally { Clean(); }
        });
    }

    [Fact]
    public void WithLimitOneSecondDownloadWaitsUntilFirstCompletes()
    {
        Ui.Run(delegate
        {
            // The setting is saved here and restored in the finally block together with
            // ReloadLimit, so later tests run with the shipped limit again.
            string limit = AppSettings.GetInstance().GetValue("DownloadCount");
            AppSettings.GetInstance().SetValue("DownloadCount", "1");
            ManualResetEvent go = new ManualResetEvent(false);
            try
            {
                NewList();
                byte[] body = Bytes(100000);
                VideoItem first = Item("dl-lim1", Marker(SlowServe(body, go, 0) + "dl-lim1.bin"));
                VideoItem second = Item("dl-lim2", Marker(TestServer.Serve("dl-lim2.bin", body)));
                ImageBrowserForm browser = Show(Source<AlternateSource>(), first, second);
                Press("FEditButton");
                Select(browser, second);
                Press("FEditButton");
                List<TaskItemControl> rows = Rows();
                // The first server sends nothing until go is set, so the first row stays
                // Preparing. With a limit of 1, the second row must wait and create no file.
                Pump(2500);
                Assert.Equal(State.Preparing, rows[0].State);
                Assert.Equal(State.Waiting, rows[1].State);
                Assert.False(File.Exists(Data + "dl-lim2.bin"));
                go.Set();
                Ui.WaitFor(() => rows[1].State == State.Completed);
                Assert.Equal(body, File.ReadAllBytes(Data + "dl-lim1.bin"));
                Assert.Equal(body, File.ReadAllBytes(Data + "dl-lim2.bin"));
            }
            finally
            {
                go.Set();
                AppSettings.GetInstance().SetValue("DownloadCount", limit);
                MainForm.GetInstance().ReloadLimit();
                Clean("dl-lim1.bin", "dl-lim2.bin");
            }
        });
    }

    internal static T Source<T>() where T : SourceBase
    {
        // Find returns the first registered source of type T. When none exists the cast yields
        // null.
        return (T)SourceBase.GetSources().Find(s => s is T);
    }

    internal static string Marker(string link)
    {
        // Wraps the link in double quotes after a fixed word, on a line of its own.
        return "-955874322 \"" + link + "\"\n";
    }

    internal static VideoItem Item(string name, string page)
    {
        // Serves the given text as the item's page, so pressing a button on the item fetches that
        // text from the test server.
        return new VideoItem(name, string.Empty, TestServer.Serve(name + ".html", page));
    }

    private static byte[] Bytes(int count)
    {
        byte[] bytes = new byte[count];
        new Random(count).NextBytes(bytes);
        return bytes;
    }

    /// <summary>
    /// Shows the items as the catalog does and selects the first one's tile as a click does.
    /// </summary>
    internal static ImageBrowserForm Show(SourceBase album, params VideoItem[] items)
    {
        ImageBrowserForm browser = ImageBrowserForm.GetInstance();
        // Keeps any existing paging state and only creates page 1 with an empty query when there
        // is none.
        browser.Paging = browser.Paging ?? new PageState(string.Empty, 1, string.Empty, string.Empty);
        album.items = new List<VideoItem>(items);
        browser.ShowAlbum(album);
        Select(browser, items[0]);
        return browser;
    }

    internal static void Select(ImageBrowserForm browser, VideoItem item)
    {
        // First throws when the item has no tile, which fails the test at the point of selection.
        browser.ThumbnailPanel.Controls.OfType<PreviewControlBase>().First(t => t.GetItem() == item).SelectTile();
    }

    /// <summary>
    /// Answers the next status picker with its second option; [0] is how many it offered.
    /// </summary>
    internal static int[] PickSecondStatus()
    {
        // A one-element array lets the callback pass the option count back. It is filled only once
        // the picker opens, so it is read after the button press.
        int[] offered = new int[1];
        Ui.When("ItemPickerForm", delegate (Form picker)
        {
            ComboBox options = Ui.Get<ComboBox>(picker, "optionList");
            offered[0] = options.Items.Count;
            options.SelectedIndex = 1;
            Ui.Call(picker, "OkClicked", picker, EventArgs.Empty);
        });
        return offered;
    }

    internal static void Press(string button)
    {
        Ui.Click(Ui.Get<Control>(ImageBrowserForm.GetInstance(), button));
    }

    internal static List<TaskItemControl> Rows()
    {
        return Ui.Get<Panel>(MainForm.GetInstance(), "panelList").Controls.Cast<TaskItemControl>().ToList();
    }

    /// <summary>
    /// A download list as on a fresh start: the old one's rows are stopped and it is let go.
    /// </summary>
    internal static MainForm NewList()
    {
        // Reads the private static instance. The timer is stopped first so no tick starts a row
        // while the rows are being removed.
        MainForm old = Ui.Get<MainForm>(typeof(MainForm), "instance");
        if (old != null)
        {
            Ui.Get<System.Windows.Forms.Timer>(old, "timerList").Stop();
            Rows().ForEach(r => r.RemoveTask());
            old.Dispose();
            // Clearing the instance makes GetInstance build a new list with an empty panel.
            Ui.Set(typeof(MainForm), "instance", null);
        }
        return MainForm.GetInstance();
    }

    internal static void Clean(params string[] files)
    {
        foreach (string name in files.Concat(new[] { "Downloads.xml" }))
        {
            // File.Delete does not throw for a file that is absent, so listing files a test never
            // wrote is harmless.
            File.Delete(Data + name);
        }
        // The registered sources are cleared as well, since tests set items and category on them.
        SourceBase.ClearSources();
    }

    private static void Pump(int milliseconds)
    {
        // Waits on a condition that never holds, so the call runs its full time. The
        // TimeoutException it ends with is swallowed.
        try { Ui.WaitFor(() => false, milliseconds); }
        catch (TimeoutException) { }
    }

    /// <summary>
    /// Serves body over HTTP on a port of its own: the first bytes of the response at once, the
    /// rest once go is set.
    /// </summary>
    private static string SlowServe(byte[] body, ManualResetEvent go, int first)
    {
        // Port 0 lets the system pick a free loopback port, read back from LocalEndpoint for the
        // returned address.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Thread thread = new Thread(delegate ()
        {
            // Serves any number of connections, each with the same body, so retried or restored
            // downloads hit the same data.
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    try
                    {
                        NetworkStream stream = client.GetStream();
                        // The request is read into one buffer and not parsed: every path gets the
                        // same response.
                        stream.Read(new byte[8192], 0, 8192);
                        byte[] all = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n").Concat(body).ToArray();
                        // first counts bytes of the whole response, headers included. With 0 not
                        // even the status line goes out until go is set.
                        stream.Write(all, 0, first);
                        go.WaitOne();
                        stream.Write(all, first, all.Length - first);
                    }
                    catch (IOException) { }
                }
            }
        });
        // A background thread, so the endless accept loop does not keep the test process alive.
        thread.IsBackground = true;
        thread.Start();
        return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
    }
}
