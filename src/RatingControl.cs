using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Draws a rating, a fraction from 0 to 1, as five marks: full marks, then a half mark for a
/// remainder of at least half a mark.
/// </summary>
public sealed class RatingControl : Control
{
    private decimal rating;

    public void SetRating(decimal rating)
    {
        this.rating = rating;
        Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        e.Graphics.Clear(this.Parent == null ? this.BackColor : this.Parent.BackColor);
        decimal marks = Math.Max(0, Math.Min(5, rating * 5));
        int size = Math.Min(this.Height - 1, this.Width / 5 - 1);
        using (Pen pen = new Pen(Color.Gold))
        using (SolidBrush brush = new SolidBrush(Color.Gold))
        {
            for (int i = 0; i < 5; i++)
            {
                Rectangle mark = new Rectangle(i * this.Width / 5, 0, size, size);
                if (marks >= i + 1)
                {
                    e.Graphics.FillEllipse(brush, mark);
                }
                else if (marks >= i + 0.5m)
                {
                    e.Graphics.FillPie(brush, mark, 90, 180);
                }
                e.Graphics.DrawEllipse(pen, mark);
            }
        }
    }
}
