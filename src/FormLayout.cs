using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Paints a host whose PaintableControl children keep their own windows hidden: on paint, the
/// host's background and then each child through PaintIfEnabled; on resize, a repaint.
/// </summary>
public sealed class FormLayout
{
    private Control host;

    public FormLayout(Control host)
    {
        this.host = host;
    }

    public void HandleEvent(EventArgs e)
    {
        PaintEventArgs paint = e as PaintEventArgs;
        if (paint == null)
        {
            host.Invalidate();
            return;
        }
        using (SolidBrush brush = new SolidBrush(host.BackColor))
        {
            paint.Graphics.FillRectangle(brush, paint.ClipRectangle);
        }
        foreach (Control control in host.Controls)
        {
            PaintableControl paintable = control as PaintableControl;
            if (paintable != null && paintable.Bounds.IntersectsWith(paint.ClipRectangle))
            {
                paintable.PaintIfEnabled(paint.Graphics);
            }
        }
    }
}
