/*
 * Shows a small borderless modal box with an animated icon and a message while an IActionRequest
 * runs. ShowSplash builds one static instance, centers it, starts the request and blocks in
 * ShowDialog. Each timer tick then swaps in the next animation frame from embedded resources and
 * polls the request, while the close button cancels it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using System.Threading;
using System.IO;

public sealed class SplashForm : Form
{
    static SplashForm instance;
    /// <summary>
    /// Frames 0 through 8 are cycled, nine in all.
    /// </summary>
    int lastFrame = 8; 
    int frameIndex = 0;
    IActionRequest request;
    bool finished = false;
    IContainer components;
    Label messageLabel;
    ImageButton2 closeButton;
    PictureBox animationBox;
    Label cancelLabel;
    System.Windows.Forms.Timer animationTimer;
    Panel panel;
    #region conctructor and main functions

    private SplashForm() 
    {
        InitializeComponent();
    }

    /// <summary>
    /// Blocks in ShowDialog until the form closes. Returns true only when a timer tick saw
    /// request.IsRunning() return false; closing with the button leaves it false.
    /// </summary>
    public static bool ShowSplash(string message, IActionRequest actionRequest)
    {
        instance = new SplashForm();
        instance.Left = Screen.PrimaryScreen.WorkingArea.Width / 2 - instance.Width / 2;
        instance.Top = Screen.PrimaryScreen.WorkingArea.Height / 2 - instance.Height / 2;
        instance.request = actionRequest;
        instance.messageLabel.Text = message;

        // Start() runs before the modal loop starts, so the splash is not shown until it returns.
        actionRequest.Start();

        // The timer's Interval is never set, so it ticks at the Timer default of 100 ms.
        instance.animationTimer.Enabled = true;
        instance.ShowDialog();
        // Once closed, the splash's timer ends and the form is let go.
        instance.animationTimer.Dispose();
        instance.Dispose();
        return instance.finished;
    }

    #endregion

    #region UIEvents
    
    /// <summary>
    /// Close button click event
    /// </summary>
    
    private void OnCloseClick(object sender, EventArgs e)
    {
        // Cancel() is called before Close so the request sees it before ShowSplash returns false. The
        // timer stops first, so no later tick can take the cancelled work for finished.
        animationTimer.Enabled = false;
        request.Cancel();
        this.Close();
        GC.Collect();
        GC.WaitForPendingFinalizers();
    }

    /// <summary>
    /// Animation frame event
    /// </summary>
    
    private void OnAnimationTick(object sender, EventArgs e)
    {
        try
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // The resource name is a prefix, the frame number and a suffix. A missing or
            // unreadable resource throws, is caught, and leaves the previous frame shown while the
            // index still advances.
            Stream stream = assembly.GetManifestResourceStream(StringTable.nl(-955853025) + frameIndex + StringTable.nl(-955861694));
            Bitmap frame = new Bitmap(stream);
            Image previous = animationBox.Image;
            animationBox.Image = frame;
            // The old bitmap is disposed only after the PictureBox holds the new one.
            if (previous != null) previous.Dispose();
            
        }
        catch 
        { 
        }
        frameIndex++;
        if (frameIndex > lastFrame) frameIndex = 0;

        if (!request.IsRunning())
        {
            finished = true;
            Close();
        }
    }

    #endregion

    #region Dispose

    /// <summary>
    /// Dispose
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #endregion

    #region Layout

    /// <summary>
    /// The 194 by 64 panel sits at (3, 3) in a 200 by 70 client area, which leaves a three-pixel
    /// DarkGray border on every side.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(SplashForm));
        this.messageLabel = new Label();
        this.animationBox = new PictureBox();
        this.cancelLabel = new Label();
        this.animationTimer = new System.Windows.Forms.Timer();
        this.panel = new Panel();
        this.closeButton = new ImageButton2();
        this.panel.SuspendLayout();
        this.SuspendLayout();
        // 
        // messageLabel
        // 
        this.messageLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.messageLabel.Font = new Font(StringTable.nl(-955872940), 9F, FontStyle.Bold);
        this.messageLabel.ForeColor = Color.White;
        this.messageLabel.Location = new Point(39, 0);
        this.messageLabel.Name = StringTable.nl(-955868729);
        this.messageLabel.Size = new Size(152, 30);
        this.messageLabel.Text = StringTable.nl(-955868714);
        // 
        // animationBox
        // 
        this.animationBox.Image = (Image)resources.GetObject(StringTable.nl(-955852816));
        this.animationBox.Location = new Point(3, 0);
        this.animationBox.Name = StringTable.nl(-955852851);
        this.animationBox.Size = new Size(30, 30);
        this.animationBox.SizeMode = PictureBoxSizeMode.StretchImage;
        // 
        // cancelLabel
        // 
        this.cancelLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.cancelLabel.ForeColor = Color.White;
        this.cancelLabel.Location = new Point(108, 39);
        this.cancelLabel.Name = StringTable.nl(-955872406);
        this.cancelLabel.Size = new Size(50, 18);
        this.cancelLabel.Text = StringTable.nl(-955864579);
        this.cancelLabel.TextAlign = ContentAlignment.TopRight;
        // 
        // animationTimer
        // 
        this.animationTimer.Tick += new EventHandler(this.OnAnimationTick);
        // 
        // panel
        // 
        this.panel.BackColor = Color.Black;
        this.panel.Controls.Add(this.animationBox);
        this.panel.Controls.Add(this.closeButton);
        this.panel.Controls.Add(this.cancelLabel);
        this.panel.Controls.Add(this.messageLabel);
        this.panel.Location = new Point(3, 3);
        this.panel.Name = StringTable.nl(-955872418);
        this.panel.Size = new Size(194, 64);
        // 
        // closeButton
        // 
        this.closeButton.SetNormalImage((Image)resources.GetObject(StringTable.nl(-955872467)));
        this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.closeButton.Location = new Point(163, 33);
        this.closeButton.Name = StringTable.nl(-955872512);
        this.closeButton.SetPressedImage((Image)resources.GetObject(StringTable.nl(-955872493)));
        this.closeButton.Size = new Size(28, 28);
        this.closeButton.TabIndex = 6;
        this.closeButton.Click += new EventHandler(this.OnCloseClick);
        // 
        // SplashForm
        // 
        this.AutoScaleDimensions = new SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.BackColor = Color.DarkGray;
        this.ClientSize = new Size(200, 70);
        this.ControlBox = false;
        this.Controls.Add(this.panel);
        this.FormBorderStyle = FormBorderStyle.None;
        this.KeyPreview = true;
        this.Location = new Point(30, 60);
        this.Name = StringTable.nl(-955852848);
        this.panel.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    #endregion
}
