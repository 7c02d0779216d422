using System;
using System.Windows.Forms;

/// <summary>
/// While the browser is left idle, steps the selected tile through its thumbnails.
/// </summary>
public sealed class IdleTimer
{
    private ImageBrowserForm browser;
    private Timer timer = new Timer();

    public IdleTimer(ImageBrowserForm browser)
    {
        this.browser = browser;
        timer.Interval = 2000;
        timer.Tick += new EventHandler(Tick);
        timer.Enabled = true;
    }

    public void Stop()
    {
        timer.Enabled = false;
        timer.Dispose();
    }

    private void Tick(object sender, EventArgs e)
    {
        if (browser.SelectedThumbnail != null)
        {
            browser.SelectedThumbnail.ShowSecondaryImage();
        }
    }
}
