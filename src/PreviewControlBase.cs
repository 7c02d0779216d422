/*
 * Base tile that shows a VideoItem inside an ImageBrowserForm. It holds the item and its owning
 * form, and swaps the picture between the first and next thumbnails. When a thumbnail is missing
 * it falls back to a shared placeholder image, and it records its top position when placed.
 */
using System;
using System.Windows.Forms;

using System.Drawing;
using System.ComponentModel;


public abstract class PreviewControlBase : UserControl {
    private IContainer components;
    protected VideoItem item;
    /// <summary>
    /// Never created here; a subclass must assign it before either Show method runs.
    /// </summary>
    protected PictureBox pictureBox;
    public ImageBrowserForm browser;
    /// <summary>
    /// Updated only by SetLocation, so moving the control through Location directly leaves it
    /// stale.
    /// </summary>
    public int topPosition = 0;

    /*
     * ===========================================
     *  Abstract methods
     * ===========================================
     */
    public abstract void SelectTile();

    /*
     * ===========================================
     *  Constructor methods
     * ===========================================
     */
    public PreviewControlBase(VideoItem videoItem, ImageBrowserForm browser) {
        InitializeComponent();
        this.item = videoItem;
        this.browser = browser;
    }

    /// <summary>
    /// Leaves item and browser null.
    /// </summary>
    public PreviewControlBase() {
        InitializeComponent();
    }

    /*
     * ===========================================
     *  Overridden methods
     * ===========================================
     */
    protected override void Dispose(Boolean disposing) {
        if (disposing && (components != null))
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        this.SuspendLayout();
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = Color.White;
        this.Name = StringTable.nl(-955874232);
        this.Size = new Size(27, 23);
        this.ResumeLayout(false);
    }

    public VideoItem GetItem() {
        return item;
    }

    public virtual void ShowPrimaryImage() {
        Image image = item.GetFirstThumbnailImage();
        pictureBox.Image = image;
        // A null thumbnail is replaced by the MissingThumbnail from AppSettings, centred rather
        // than stretched.
        if (pictureBox.Image == null) {
            pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBox.Image = AppSettings.GetInstance().MissingThumbnail;
        } else {
            pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
        }
    }

    public virtual void ShowSecondaryImage() {
        // Same display rule as ShowPrimaryImage, using the item's next thumbnail.
        Image image = item.NextThumbnailImage();
        pictureBox.Image = image;
        if (pictureBox.Image == null) {
            pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBox.Image = AppSettings.GetInstance().MissingThumbnail;
        } else {
            pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
        }
    }

    public Point GetLocation() {
        return this.Location;
    }

    public void SetLocation(Point location) {
        this.Location = location;
        topPosition = this.Top;
    }
}
