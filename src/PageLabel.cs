using System.Drawing;

/// <summary>
/// The tool panel's page label: its skin with its text centred on it.
/// </summary>
public sealed class PageLabel : PaintableControl
{
    private ImageHolder skin;

    public void SetSkin(ImageHolder skin)
    {
        this.skin = skin;
        this.Refresh();
    }

    public override void DrawContent(Graphics g)
    {
        if (skin != null)
        {
            skin.Draw(g, this.Bounds);
        }
        SizeF size = g.MeasureString(this.Text, this.Font);
        using (SolidBrush brush = new SolidBrush(this.ForeColor))
        {
            g.DrawString(this.Text, this.Font, brush, this.Bounds.X + (this.Bounds.Width - size.Width) / 2, this.Bounds.Y + (this.Bounds.Height - size.Height) / 2);
        }
    }
}
