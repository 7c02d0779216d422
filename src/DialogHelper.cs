using System.Windows.Forms;

/// <summary>
/// The program's message box. Question asks yes/no, Ok asks OK/cancel, Information and Notice only
/// tell. The result is true for yes or OK.
/// </summary>
public static class DialogHelper
{
    public enum MessageKind
    {
        Question,
        Ok,
        Information,
        Notice
    }

    public static bool Show(string caption, string text, MessageKind kind)
    {
        MessageBoxButtons buttons = MessageBoxButtons.OK;
        MessageBoxIcon icon = MessageBoxIcon.Asterisk;
        if (kind == MessageKind.Question)
        {
            buttons = MessageBoxButtons.YesNo;
            icon = MessageBoxIcon.Question;
        }
        else if (kind == MessageKind.Ok)
        {
            buttons = MessageBoxButtons.OKCancel;
            icon = MessageBoxIcon.Exclamation;
        }
        DialogResult result = MessageBox.Show(text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        return result == DialogResult.Yes || result == DialogResult.OK;
    }
}
