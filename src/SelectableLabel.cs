/*
 * Hand-drawn label that shows a one-pixel border around its text while selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public sealed class SelectableLabel : PaintableControl {
    private Boolean selected;

    public SelectableLabel() {

    }

    public Boolean GetSelected() {
        return selected;
    }

    public void SetSelected(Boolean value) {
        // Repaints only when the value actually changes.
        if (selected == value)
            return;
        selected = value;
        this.Refresh();
    }

    public override void DrawContent(Graphics graphics) {
        Rectangle bounds;
        Pen pen;
        SolidBrush brush;

        // One pixel less in width and height keeps the right and bottom border edges inside; the
        // text then gets a 4 by 2 pixel inset, so a 100x20 control gives a 99x19 border and a
        // 91x15 text box.
        bounds = new Rectangle(this.Bounds.X, this.Bounds.Y, this.Bounds.Width - 1, this.Bounds.Height - 1);
        if (selected) {
            pen = new Pen(this.ForeColor);
            graphics.DrawRectangle(pen, bounds);
            pen.Dispose();
        }
        bounds.Inflate(-4, -2);
        brush = new SolidBrush(this.ForeColor);
        graphics.DrawString(this.Text, this.Font, brush, bounds);
        brush.Dispose();
    }
}
