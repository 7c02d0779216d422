/*
 * Builds one list-mode row for an item and forwards all of its mouse input to the browser form,
 * which handles dragging and selection. Presses on the picture or on either label are first
 * translated into the row's own coordinates, so the browser sees one control whichever child was
 * hit. Selection is shared through browser.SelectedThumbnail, and a double-click opens the item in
 * the detail form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The list-mode row: the picture on the left, the title and the item's attributes beside it.
/// </summary>
public sealed class ListThumbnail : PreviewControlBase
{
    private Label titleLabel = new Label();
    private Label attributesLabel = new Label();

    public ListThumbnail(VideoItem item, ImageBrowserForm browser) : base(item, browser)
    {
        pictureBox = new PictureBox();
        pictureBox.Dock = DockStyle.Left;
        pictureBox.Width = 50;
        pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
        titleLabel.Dock = DockStyle.Top;
        titleLabel.Height = 14;
        titleLabel.Font = new Font("Tahoma", 7F, FontStyle.Bold);
        titleLabel.ForeColor = Color.White;
        titleLabel.Text = TextHelper.CleanText(item.Title);
        attributesLabel.Dock = DockStyle.Fill;
        attributesLabel.Font = new Font("Tahoma", 7F, FontStyle.Regular);
        attributesLabel.ForeColor = Color.White;
        foreach (NamedValue attribute in item.Attributes)
        {
            // Each value is followed by a space, so attributes A and B read "A B ".
            attributesLabel.Text += attribute.Value + " ";
        }
        this.BackColor = Color.Black;
        this.Height = 44;
        this.Controls.Add(attributesLabel);
        this.Controls.Add(titleLabel);
        // Added last so it docks first: the picture takes the full-height left strip, and the
        // title and attribute labels share the rest.
        this.Controls.Add(pictureBox);
        foreach (Control control in new Control[] { this, pictureBox, titleLabel, attributesLabel })
        {
            control.MouseDown += new MouseEventHandler(Row_MouseDown);
            control.MouseMove += new MouseEventHandler(Row_MouseMove);
            control.MouseUp += new MouseEventHandler(Row_MouseUp);
            control.Click += new EventHandler(Row_Click);
            control.DoubleClick += new EventHandler(Row_DoubleClick);
        }
    }

    private MouseEventArgs ToRow(object sender, MouseEventArgs e)
    {
        Control control = (Control)sender;
        if (control != this)
        {
            // Child offsets are added, so a press at (5, 3) on the title label, whose Left is 50
            // beside the picture, reaches the browser as (55, 3).
            e = new MouseEventArgs(MouseButtons.Left, 1, control.Left + e.X, control.Top + e.Y, 1);
        }
        return e;
    }

    private void Row_MouseDown(object sender, MouseEventArgs e)
    {
        browser.OnMouseDown(this, ToRow(sender, e));
    }

    private void Row_MouseMove(object sender, MouseEventArgs e)
    {
        browser.OnMouseMove(this, ToRow(sender, e));
    }

    private void Row_MouseUp(object sender, MouseEventArgs e)
    {
        browser.OnMouseUp(this, ToRow(sender, e));
    }

    public override void SelectTile()
    {
        // The scroll offset is captured before the highlight changes, and the old selection is set
        // back to black so only one row is grey.
        browser.CaptureScrollOffset();
        this.BackColor = Color.DimGray;
        if (browser.SelectedThumbnail != null && browser.SelectedThumbnail != this)
        {
            browser.SelectedThumbnail.BackColor = Color.Black;
        }
        browser.SelectedThumbnail = this;
    }

    private void Row_Click(object sender, EventArgs e)
    {
        if (browser.SelectedThumbnail != this)
        {
            SelectTile();
        }
    }

    private void Row_DoubleClick(object sender, EventArgs e)
    {
        MainForm4.GetInstance().ShowItem(item);
    }
}
