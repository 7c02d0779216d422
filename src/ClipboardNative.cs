using System.Windows.Forms;

/// <summary>
/// Puts text on the clipboard.
/// </summary>
public static class ClipboardNative
{
    public static void SetText(string text)
    {
        Clipboard.SetDataObject(text, true);
    }
}
