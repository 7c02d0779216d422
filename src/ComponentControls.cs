using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Xml;  
using System.Xml.Serialization; 

/// <summary>
/// Only Url is serialized. The loaded image is a private field, which XmlSerializer skips, so it is
/// reloaded after deserializing.
/// </summary>
public sealed class Thumbnail
{
    [XmlAttribute("Url")]  //Attribute! :cannot create instance of abstract class System.Drawing.Image!
    public String Url;

    private Image thumbnail = null;

    /// <summary>
    /// Parameterless constructor needed by XmlSerializer.
    /// </summary>
    public Thumbnail()
    {
    }

    public Thumbnail(String _url)
    {
        Url = _url;
    }

    public String GetUrl()
    {
        return Url;
    }

    /// <summary>
    /// Loads at most once and then returns the cached image. A null result is retried on the next
    /// call. Url must not be null, or StartsWith throws.
    /// </summary>
    public Image GetImage()
    {
        if (thumbnail == null)
        {
            if (Url == String.Empty)
            {
                thumbnail = AppSettings.GetInstance().EmptyThumbnail;
            }
            else if (Url.StartsWith(@"resource://"))
            {
                thumbnail = EmptyComponent.LoadImage(Url);
            }
            else
            {
                thumbnail = FileImageLoader.LoadImage(Url);
            }
        }
        return thumbnail;
    }
}

// a picture box that behaves like a button:
// while the user holds their finger on the image,
// the pressed image is shown;
// when they lift their finger, the normal image is shown
// and the click event is fired

// in addition, keyboard sensitivity can be switched on
public sealed class ImageButton2 : UserControl
{
    private System.ComponentModel.IContainer components;
    private PictureBox primaryPictureBox;

    public ImageButton2()
    {
        // This call is required by the Windows.Forms Designer.
        InitializeComponent();
    }

    #region Dispose
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if ((this.components != null))
            {
                this.components.Dispose();
            }
        }
        base.Dispose(disposing);
    }
    #endregion


    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.primaryPictureBox = new System.Windows.Forms.PictureBox();
        this.SuspendLayout();
        // 
        // primaryPictureBox
        // 
        this.primaryPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
        this.primaryPictureBox.Location = new System.Drawing.Point(0, 0);
        this.primaryPictureBox.Name = "primaryPictureBox";
        this.primaryPictureBox.Size = new System.Drawing.Size(36, 32);
        this.primaryPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.primaryPictureBox.Click += new System.EventHandler(this.primaryPictureBox_Click);
        this.primaryPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.primaryPictureBox_MouseDown);
        this.primaryPictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.primaryPictureBox_MouseUp);
        // 
        // PictureButton
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.Color.White;
        this.Controls.Add(this.primaryPictureBox);
        this.Name = "PictureButton";
        this.Size = new System.Drawing.Size(36, 32);
        this.Paint += new System.Windows.Forms.PaintEventHandler(this.PictureButton_Paint);
        this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.PictureButton_KeyUp);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PictureButton_KeyDown);
        this.ResumeLayout(false);
    }
    #endregion

    #region Get/Set methods for the primaryPictureBox
    public PictureBoxSizeMode GetSizeMode()
    {
        return primaryPictureBox.SizeMode;
    }
    public void SetSizeMode(PictureBoxSizeMode value)
    {
        primaryPictureBox.SizeMode = value;
    }

    private Boolean enableKeyboard = false;

    public Boolean GetHighlightEnabled()
    {
        return enableKeyboard;
    }

    public void SetHighlightEnabled(Boolean value)
    {
        enableKeyboard = value;
    }

    private Image downImage;

    public Image GetPressedImage()
    {
        return downImage;
    }

    /// <summary>
    /// Unlike SetNormalImage, this does not change what is shown until the next press.
    /// </summary>
    public void SetPressedImage(Image value)
    {
        downImage = value;
    }

    private Image upImage;

    public Image GetNormalImage()
    {
        return upImage;
    }

    public void SetNormalImage(Image value)
    {
        upImage = value;
        primaryPictureBox.Image = upImage;
    }
    #endregion

    #region MouseEvent
    private void primaryPictureBox_MouseDown(object sender, MouseEventArgs e)
    {
        primaryPictureBox.Image = downImage;
    }
    private void primaryPictureBox_MouseUp(object sender, MouseEventArgs e)
    {
        try
        {
            // A disabled picture box keeps the pressed image after the finger lifts.
            if (primaryPictureBox.Enabled)
            {
                primaryPictureBox.Image = upImage;
            }
        }
        catch
        {
        }
    }
    //we need to simulate the behavior of a click event being fired and forward it on

    private void primaryPictureBox_Click(object sender, EventArgs e)
    {
        // Re-raises the click on the control itself, so handlers attached to this control's Click
        // run.
        this.OnClick(new System.EventArgs());
    }
    #endregion

    #region Paint event
    private void PictureButton_Paint(object sender, PaintEventArgs e)
    {
    }
    #endregion

    #region KeyEvent
    private void PictureButton_KeyDown(object sender, KeyEventArgs e)
    {
        if (primaryPictureBox.Enabled && enableKeyboard)
        {
            // Only Enter shows the pressed image; other keys change nothing on the way down.
            if (e.KeyCode == Keys.Enter)
            {
                primaryPictureBox.Image = downImage;
            }
        }
    }

    // any released key restores the normal image,
    // only the enter key fires the click event
    private void PictureButton_KeyUp(object sender, KeyEventArgs e)
    {
        try
        {
            if ((primaryPictureBox.Enabled) && (enableKeyboard))
            {
                primaryPictureBox.Image = upImage;
                if (e.KeyCode == Keys.Enter)
                {
                    this.OnClick(new System.EventArgs());
                }
            }
        }
        catch
        {
        }
    }
    #endregion
}
