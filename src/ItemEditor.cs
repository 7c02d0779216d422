using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

/// <summary>
/// Drives one download row: loads the item's link when it has none, downloads it into the data
/// folder, shows status and progress on the row and keeps a log of what happened.
/// </summary>
public sealed class ItemEditor
{
    public VideoItem Item;
    public string File;
    public TaskItemControl Row;
    private SourceBase source;
    private SynchronizationContext context;
    private StringBuilder log = new StringBuilder();
    private Thread worker;
    private volatile bool stopping;
    private bool paused;
    private bool completed;

    public ItemEditor(SourceBase source, VideoItem item)
    {
        this.source = source;
        this.Item = item;
        if (item.Website == null)
        {
            item.Website = source.name;
        }
        this.context = SynchronizationContext.Current;
        // A new row waits for a download slot: MainForm starts Waiting rows when one is free.
        this.Row = new TaskItemControl(item, this, TaskItemControl.ItemState.Waiting);
    }

    public string LogText
    {
        get { lock (log) { return log.ToString(); } }
    }

    public void SetState(TaskItemControl.ItemState state)
    {
        Row.State = state;
    }

    /// <summary>
    /// Starts the download unless it runs, is paused by the user or is done. Preparing is posted,
    /// so it follows the state that the row's own click handler sets after this call.
    /// </summary>
    public void Start()
    {
        if (paused || completed || (worker != null && worker.IsAlive))
        {
            return;
        }
        Post(delegate
        {
            SetState(TaskItemControl.ItemState.Preparing);
            Row.PauseButton.Visible = true;
        });
        stopping = false;
        worker = new Thread(Download);
        worker.IsBackground = true;
        worker.Start();
    }

    /// <summary>
    /// Pauses a running download, keeping what has arrived. One that does not run is started, as
    /// MainForm starts rows through the row's PauseClicked (Start passes over paused or done ones).
    /// A paused row is Idle, posted after the Waiting that PauseClicked sets: it takes no download
    /// slot, and the list's timer passes over it to the rows that wait.
    /// </summary>
    public void Pause()
    {
        if (worker == null || !worker.IsAlive)
        {
            Start();
            return;
        }
        paused = true;
        Stop();
        Row.ResumeButton.Visible = true;
        Post(delegate { SetState(TaskItemControl.ItemState.Idle); });
        Write("paused");
    }

    public void Resume()
    {
        paused = false;
        Start();
    }

    public void Remove()
    {
        Stop();
        Write("removed");
    }

    private void Stop()
    {
        stopping = true;
        if (worker != null)
        {
            worker.Join();
        }
    }

    private void Write(string text)
    {
        lock (log)
        {
            log.AppendLine(DateTime.Now.ToString("HH:mm:ss") + " " + text);
        }
    }

    private void Post(SendOrPostCallback update)
    {
        if (context == null)
        {
            update(null);
        }
        else
        {
            context.Post(update, null);
        }
    }

    private void Download()
    {
        try
        {
            if (Item.DetailText == null || Item.DetailText.Trim() == string.Empty)
            {
                source.LoadDetails(Item);
            }
            Write("link " + Item.DetailText);
            if (File == null)
            {
                File = AppSettings.GetInstance().DataFolder + Path.GetFileName(new Uri(Item.DetailText).LocalPath);
            }
            long done = System.IO.File.Exists(File) ? new FileInfo(File).Length : 0;
            WebRequest request = WebRequest.Create(Item.DetailText);
            HttpWebRequest http = request as HttpWebRequest;
            if (http != null && done > 0)
            {
                http.AddRange(done);
            }
            using (WebResponse response = request.GetResponse())
            {
                if (http == null || ((HttpWebResponse)response).StatusCode != HttpStatusCode.PartialContent)
                {
                    done = 0;
                }
                long total = done + response.ContentLength;
                Write("file " + File + ", " + total + " bytes, from " + done);
                using (Stream input = response.GetResponseStream())
                using (FileStream output = new FileStream(File, done > 0 ? FileMode.Append : FileMode.Create))
                {
                    byte[] buffer = new byte[8192];
                    int count;
                    while (!stopping && (count = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, count);
                        done += count;
                        long received = done;
                        Post(delegate
                        {
                            if (stopping)
                            {
                                return;
                            }
                            SetState(TaskItemControl.ItemState.Downloading);
                            Row.StatusLabel.Text = received + " / " + total;
                            Row.DownloadProgress.Value = total > 0 ? (int)(100 * received / total) : 0;
                        });
                    }
                }
            }
            if (stopping)
            {
                return;
            }
            completed = true;
            Write("done");
            Post(delegate
            {
                Row.DownloadProgress.Value = 100;
                Row.ShowCompleted();
                SetState(TaskItemControl.ItemState.Completed);
            });
        }
        catch (Exception error)
        {
            Write("error " + error.Message);
            Post(delegate
            {
                Row.StatusLabel.Text = error.Message;
                Row.PauseButton.Visible = false;
                Row.ResumeButton.Visible = true;
                SetState(TaskItemControl.ItemState.Idle);
            });
        }
    }
}
