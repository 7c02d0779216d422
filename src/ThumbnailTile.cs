/*
 * Shows one item as a 74-pixel square tile with the title on top, the genre at the bottom and a
 * picture filling the middle. Mouse events from both the tile and its picture box go to shared
 * handlers, which forward them to the owning browser form. Selecting highlights this tile and
 * resets the previously selected one. A double-click opens the item through MainForm4.GetInstance.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

public sealed class ThumbnailTile : PreviewControlBase {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PictureBox pbcover;
    private System.Windows.Forms.Label lblAlbum;
    private System.Windows.Forms.Label lblGenre;

    public ThumbnailTile(VideoItem item, ImageBrowserForm browser) : base(item, browser) {
        this.InitializeComponent();
        lblAlbum.Text = TextHelper.CleanText(item.Title);
        lblGenre.Text = item.GetAttributeValue("Genre");
        // The base class's pictureBox is pointed at the designer-built control, so
        // InitializeComponent must run before this line.
        pictureBox = pbcover;
    }
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent() {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ThumbnailTile));
        this.pbcover = new System.Windows.Forms.PictureBox();
        this.lblAlbum = new System.Windows.Forms.Label();
        this.lblGenre = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // pbcover
        // 
        this.pbcover.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pbcover.Image = ((System.Drawing.Image)(resources.GetObject("pbcover.Image")));
        this.pbcover.Location = new System.Drawing.Point(0, 12);
        this.pbcover.Name = "pbcover";
        this.pbcover.Size = new System.Drawing.Size(74, 50);
        this.pbcover.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
        this.pbcover.DoubleClick += new System.EventHandler(this.Tile_DoubleClick);
        this.pbcover.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Tile_MouseMove);
        this.pbcover.Click += new System.EventHandler(this.Tile_Click);
        this.pbcover.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Tile_MouseDown);
        this.pbcover.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Tile_MouseUp);
        // 
        // lblAlbum
        // 
        this.lblAlbum.Dock = System.Windows.Forms.DockStyle.Top;
        this.lblAlbum.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
        this.lblAlbum.ForeColor = System.Drawing.Color.White;
        this.lblAlbum.Location = new System.Drawing.Point(0, 0);
        this.lblAlbum.Name = "lblAlbum";
        this.lblAlbum.Size = new System.Drawing.Size(74, 12);
        this.lblAlbum.Text = "Track Name";
        // 
        // lblGenre
        // 
        this.lblGenre.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.lblGenre.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
        this.lblGenre.ForeColor = System.Drawing.Color.White;
        this.lblGenre.Location = new System.Drawing.Point(0, 62);
        this.lblGenre.Name = "lblGenre";
        this.lblGenre.Size = new System.Drawing.Size(74, 12);
        this.lblGenre.Text = "Genre";
        this.lblGenre.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // GVASection
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.Color.Black;
        this.Controls.Add(this.pbcover);
        this.Controls.Add(this.lblGenre);
        this.Controls.Add(this.lblAlbum);
        this.Name = "GVASection";
        this.Size = new System.Drawing.Size(74, 74);
        this.DoubleClick += new System.EventHandler(this.Tile_DoubleClick);
        this.Click += new System.EventHandler(this.Tile_Click);
        this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Tile_MouseMove);
        this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Tile_MouseDown);
        this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Tile_MouseUp);
        this.ResumeLayout(false);

    }
    /// <summary>
    /// Picture box coordinates are relative to the box, so adding its Left and Top turns them into
    /// tile coordinates. For example, (5,3) in a box at Left 0, Top 12 becomes (5,15). The rebuilt
    /// arguments always report the left button, one click and delta 1.
    /// </summary>
    private MouseEventArgs TranslateMouseEvent(object sender, MouseEventArgs e) {
        if (sender.GetType() == typeof(PictureBox)) {
            PictureBox pb = (PictureBox)sender;
            e = new MouseEventArgs(MouseButtons.Left, 1, pb.Left + e.X, pb.Top + e.Y, 1);
        }
        return e;
    }
    private void Tile_MouseDown(object sender, MouseEventArgs e) {
        e = this.TranslateMouseEvent(sender, e);
        browser.OnMouseDown(this, e);
    }
    private void Tile_MouseMove(object sender, MouseEventArgs e) {
        e = this.TranslateMouseEvent(sender, e);
        browser.OnMouseMove(this, e);
    }
    private void Tile_MouseUp(object sender, MouseEventArgs e) {
        e = this.TranslateMouseEvent(sender, e);
        browser.OnMouseUp(this, e);
    }
    public override void SelectTile() {
        browser.CaptureScrollOffset();
        this.BackColor = Color.DimGray;
        // The old selection is reset to black only when it is another tile, so reselecting this
        // tile keeps its highlight.
        if (browser.SelectedThumbnail != null && browser.SelectedThumbnail != this) {
            browser.SelectedThumbnail.BackColor = Color.Black;
        }
        browser.SelectedThumbnail = this;
    }
    private void Tile_Click(object sender, EventArgs e) {
        // Clicking the tile that is already selected does nothing.
        if (browser.SelectedThumbnail != this) {
            SelectTile();
        }
    }
    private void Tile_DoubleClick(object sender, EventArgs e) {
        MainForm4.GetInstance().ShowItem(item);
    }
}
