using System.Drawing;

/// <summary>
/// Brings the browser's thumbnail panel back to the scroll offset kept when a tile was selected.
/// </summary>
public sealed class ZoomViewer
{
    public ZoomViewer(ImageBrowserForm browser, Point offset)
    {
        browser.ThumbnailPanel.AutoScrollPosition = offset;
    }
}
