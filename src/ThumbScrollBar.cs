using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The browser's scroll bar for smooth scrolling. The thumb follows the content as the browser
/// moves it (MoveBy). Dragging the thumb raises ScrollChanged with the distance to move the
/// content; a click on the track above or below the thumb raises ScrollPage with the pages to move.
/// </summary>
public sealed class ThumbScrollBar : Control
{
    public delegate void ScrollChangedHandler(object sender, int distance);
    public delegate void ScrollPageHandler(object sender, int pages);

    private event ScrollChangedHandler ScrollChanged;
    private event ScrollPageHandler ScrollPage;

    /// <summary>
    /// Set while the browser moves the content; drag moves are not raised meanwhile.
    /// </summary>
    public bool Locked;
    private bool active;
    private int range;
    private int offset;
    private bool dragging;
    private int dragStart;

    public ThumbScrollBar()
    {
        this.BackColor = Color.Black;
        this.ForeColor = Color.Gray;
    }

    public void AddScrollChangedHandler(ScrollChangedHandler handler)
    {
        ScrollChanged += handler;
    }

    public void AddScrollPageHandler(ScrollPageHandler handler)
    {
        ScrollPage += handler;
    }

    public void SetActive(bool active)
    {
        this.active = active;
        this.Visible = active;
    }

    public bool IsActive()
    {
        return active;
    }

    /// <summary>
    /// How far the content can move: its height less the visible height. The thumb goes to the top.
    /// </summary>
    public void SetScrollRange(int range)
    {
        this.range = Math.Max(range, 0);
        this.offset = 0;
        Invalidate();
    }

    /// <summary>
    /// The content moved by distance (negative moves it up, towards its end).
    /// </summary>
    public void MoveBy(int distance)
    {
        offset = Math.Max(0, Math.Min(range, offset - distance));
        Invalidate();
    }

    private Rectangle GetThumb()
    {
        int height = Math.Max(10, this.Height * this.Height / Math.Max(this.Height, range + this.Height));
        int top = range == 0 ? 0 : (this.Height - height) * offset / range;
        return new Rectangle(0, top, this.Width, height);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        e.Graphics.Clear(this.BackColor);
        using (SolidBrush brush = new SolidBrush(this.ForeColor))
        {
            e.Graphics.FillRectangle(brush, GetThumb());
        }
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        Rectangle thumb = GetThumb();
        if (thumb.Contains(e.X, e.Y))
        {
            dragging = true;
            dragStart = e.Y;
        }
        else if (ScrollPage != null)
        {
            ScrollPage(this, e.Y < thumb.Top ? 1 : -1);
        }
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);
        int track = this.Height - GetThumb().Height;
        if (!dragging || Locked || track <= 0 || ScrollChanged == null)
        {
            return;
        }
        int distance = -(e.Y - dragStart) * range / track;
        if (distance != 0)
        {
            dragStart = e.Y;
            ScrollChanged(this, distance);
        }
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        base.OnMouseUp(e);
        dragging = false;
    }
}
