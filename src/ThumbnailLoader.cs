using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Loads the first thumbnail of each item shown in the browser in the background and puts it on
/// its tile. The footer has no item and is passed over.
/// </summary>
public sealed class ThumbnailLoader
{
    private ImageBrowserForm browser;
    private List<PreviewControlBase> tiles = new List<PreviewControlBase>();
    private volatile bool stopped;

    public ThumbnailLoader(ImageBrowserForm browser)
    {
        this.browser = browser;
        foreach (Control control in browser.ThumbnailPanel.Controls)
        {
            PreviewControlBase tile = control as PreviewControlBase;
            if (tile != null && tile.GetItem() != null)
            {
                tiles.Add(tile);
            }
        }
        Thread worker = new Thread(Run);
        worker.IsBackground = true;
        worker.Start();
    }

    public void Stop()
    {
        stopped = true;
    }

    private void Run()
    {
        foreach (PreviewControlBase tile in tiles)
        {
            if (stopped)
            {
                return;
            }
            tile.GetItem().GetFirstThumbnailImage();
            try
            {
                browser.Invoke(new MethodInvoker(delegate
                {
                    if (!stopped)
                    {
                        tile.ShowPrimaryImage();
                    }
                }));
            }
            catch (Exception)
            {
                return;
            }
        }
    }
}
