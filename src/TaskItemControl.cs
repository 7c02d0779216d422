/*
 * Shows one download as a row in a list, with a cleaned title, a thumbnail, a status line, a
 * progress bar and a small button panel. The row does no download work itself: StartTask, the
 * pause, resume and remove buttons, and RemoveTask all forward to the ItemEditor given to the
 * constructor. Pause, Resume and OpenLog sit at the same spot in ButtonPanel, so their Visible
 * flags decide which one shows. The public State field records the row's state, and RemoveClicked
 * reads it to decide whether to ask before removing.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.IO;

public sealed partial class TaskItemControl : UserControl
{
    private ItemEditor controller;
    private IContainer components = null;
    private PictureBox Icon;
    private Label label1;
    private ImageButton2 pictureBoxStop;
    public Label StatusLabel;
    public ProgressBar DownloadProgress;
    public Panel ButtonPanel;
    public ImageButton2 PauseButton;
    public ImageButton2 ResumeButton;
    public ImageButton2 OpenLogButton;
    public ItemState State = ItemState.Idle;

    public TaskItemControl(VideoItem item, ItemEditor controller, ItemState state)
    {
        // Must run first, since every control field is null until InitializeComponent creates it.
        InitializeComponent();
        this.label1.Text = TextHelper.CleanText(item.Title);
        this.Icon.Image = item.GetFirstThumbnailImage();
        // This overrides the CenterImage mode set in InitializeComponent, so the thumbnail is
        // stretched to fill the 50x41 box.
        this.Icon.SizeMode = PictureBoxSizeMode.StretchImage;
        this.controller = controller;
        this.PauseButton.Visible = false;
        this.StatusLabel.Text = StringTable.Get(-955864803);
        this.ResumeButton.Visible = false;
        // Pause is hidden and then shown again, so the row starts with Pause visible and Resume
        // hidden.
        this.PauseButton.Visible = true;
        // The caller's state replaces the Idle default set on the field.
        this.State = state;
    }

    public ItemEditor GetController() { return controller; }

    public void ShowCompleted() { 
        this.State = ItemState.Completed;
        PauseButton.Visible = false;
        ResumeButton.Visible = false;
        OpenLogButton.Visible = true;
    }
   
    public void ResumeClicked(object sender, EventArgs e)
    {
        controller.Resume();
        ResumeButton.Visible = false;
        PauseButton.Visible = true;
        StatusLabel.Text = StringTable.Get(-955864595);
        this.State = ItemState.Disconnected;
    }

    public void PauseClicked(object sender, EventArgs e)
    {
        controller.Pause();
        PauseButton.Visible = false;
        this.State = ItemState.Waiting;
    }

    public void StartTask()
    {
        controller.Start();
    }

    /// <summary>
    /// A row in the Completed state, which ShowCompleted sets, is dropped from the list without
    /// asking and without calling controller.Remove. Any other state asks first, and cancelling
    /// keeps both the row and the download.
    /// </summary>
    private void RemoveClicked(object sender, EventArgs e)
    {
        if (this.State != ItemState.Completed)
        {
            if (DialogHelper.Show(StringTable.Get(-955864579), StringTable.Get(-955864640), DialogHelper.MessageKind.Ok))
            {
                MainForm.GetInstance().RemovePreview(this);
                controller.Remove();
            }
        }
        else
            MainForm.GetInstance().RemovePreview(this);
    }

    public void RemoveTask()
    {
        // Unlike RemoveClicked, this stops the task but leaves the row in the list.
        controller.Remove();
    }

    private void IconClicked(object sender, EventArgs e)
    {
        // Raises the row's own Click event, so subscribers see a click on the thumbnail as a click
        // on the row.
        this.OnClick(e);
    }

    private void ControlClicked(object sender, EventArgs e)
    {

    }

    private void OpenLogClicked(object sender, EventArgs e)
    {
        string title = controller.Item.Title;

        string path = AppSettings.GetInstance().DataFolder + StringTable.Get(-955872759);
        // The append argument is false, so each click overwrites the previous log file at the same
        // path.
        StreamWriter sw = new StreamWriter(path, false, System.Text.Encoding.Default);
        sw.WriteLine(StringTable.Get(-955872743));
        // Carriage returns and line feeds in the title become spaces, which keeps the title on a
        // single line of the file.
        sw.WriteLine((StringTable.Get(-955872529) + title).Replace('\r', ' ').Replace('\n', ' '));
        sw.WriteLine(controller.LogText);
        // The writer is closed before the file is opened, so everything written is flushed to disk
        // first.
        sw.Close();
        System.Diagnostics.Process.Start(path, string.Empty);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskItemControl));
        this.Icon = new System.Windows.Forms.PictureBox();
        this.label1 = new System.Windows.Forms.Label();
        this.StatusLabel = new System.Windows.Forms.Label();
        this.DownloadProgress = new System.Windows.Forms.ProgressBar();
        this.ButtonPanel = new System.Windows.Forms.Panel();
        this.OpenLogButton = new ImageButton2();
        this.pictureBoxStop = new ImageButton2();
        this.PauseButton = new ImageButton2();
        this.ResumeButton = new ImageButton2();
        this.ButtonPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // Icon
        // 
        this.Icon.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.Get(-955864661))));
        this.Icon.Location = new System.Drawing.Point(1, 4);
        this.Icon.Name = StringTable.Get(-955871402);
        this.Icon.Size = new System.Drawing.Size(50, 41);
        this.Icon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
        this.Icon.Click += new System.EventHandler(this.IconClicked);
        // 
        // label1
        // 
        this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.label1.Font = new System.Drawing.Font(StringTable.Get(-955872940), 7F, System.Drawing.FontStyle.Bold);
        this.label1.ForeColor = System.Drawing.Color.White;
        this.label1.Location = new System.Drawing.Point(52, 2);
        this.label1.Name = StringTable.Get(-955871523);
        this.label1.Size = new System.Drawing.Size(128, 23);
        this.label1.Text = StringTable.Get(-955874512);
        // 
        // StatusLabel
        // 
        this.StatusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
        this.StatusLabel.Font = new System.Drawing.Font(StringTable.Get(-955872940), 7F, System.Drawing.FontStyle.Italic);
        this.StatusLabel.ForeColor = System.Drawing.Color.White;
        this.StatusLabel.Location = new System.Drawing.Point(54, 28);
        this.StatusLabel.Name = StringTable.Get(-955864697);
        this.StatusLabel.Size = new System.Drawing.Size(176, 10);
        this.StatusLabel.Text = StringTable.Get(-955864687);
        // 
        // DownloadProgress
        // 
        this.DownloadProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.DownloadProgress.Location = new System.Drawing.Point(55, 41);
        this.DownloadProgress.Name = StringTable.Get(-955863450);
        this.DownloadProgress.Size = new System.Drawing.Size(177, 10);
        // 
        // ButtonPanel
        // 
        this.ButtonPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.ButtonPanel.BackColor = System.Drawing.Color.Black;
        this.ButtonPanel.Controls.Add(this.OpenLogButton);
        this.ButtonPanel.Controls.Add(this.pictureBoxStop);
        this.ButtonPanel.Controls.Add(this.PauseButton);
        this.ButtonPanel.Controls.Add(this.ResumeButton);
        this.ButtonPanel.Location = new System.Drawing.Point(176, 2);
        this.ButtonPanel.Name = StringTable.Get(-955863437);
        this.ButtonPanel.Size = new System.Drawing.Size(54, 20);
        // 
        // OpenLogButton
        // 
        this.OpenLogButton.SetNormalImage(((System.Drawing.Image)(resources.GetObject(StringTable.Get(-955863487)))));
        this.OpenLogButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.OpenLogButton.Location = new System.Drawing.Point(5, 0);
        this.OpenLogButton.Name = StringTable.Get(-955863464);
        this.OpenLogButton.SetPressedImage(((System.Drawing.Image)(resources.GetObject(StringTable.Get(-955863505)))));
        this.OpenLogButton.Size = new System.Drawing.Size(20, 20);
        this.OpenLogButton.TabIndex = 13;
        this.OpenLogButton.Visible = false;
        this.OpenLogButton.Click += new System.EventHandler(this.OpenLogClicked);
        // 
        // pictureBoxStop
        // 
        this.pictureBoxStop.SetNormalImage(((System.Drawing.Image)(resources.GetObject(StringTable.Get(-955863546)))));
        this.pictureBoxStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.pictureBoxStop.Location = new System.Drawing.Point(31, 0);
        this.pictureBoxStop.Name = StringTable.Get(-955863525);
        this.pictureBoxStop.SetPressedImage(((System.Drawing.Image)(resources.GetObject(StringTable.Get(-955863320)))));
        this.pictureBoxStop.Size = new System.Drawing.Size(20, 20);
        this.pictureBoxStop.TabIndex = 10;
        this.pictureBoxStop.Click += new System.EventHandler(this.RemoveClicked);
        // 
        // PauseButton
        // 
        this.PauseButton.SetNormalImage(((System.Drawing.Image)(resources.GetObject(StringTable.Get(-955863347)))));
        this.PauseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.PauseButton.Location = new System.Drawing.Point(5, 0);
        this.PauseButton.Name = StringTable.Get(-955863385);
        this.PauseButton.SetPressedImage(((System.Drawing.Image)(resources.GetObject(StringTable.Get(-955863371)))));
        this.PauseButton.Size = new System.Drawing.Size(20, 20);
        this.PauseButton.TabIndex = 11;
        this.PauseButton.Click += new System.EventHandler(this.PauseClicked);
        // 
        // ResumeButton
        // 
        this.ResumeButton.SetNormalImage(((System.Drawing.Image)(resources.GetObject(StringTable.Get(-955863409)))));
        this.ResumeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.ResumeButton.Location = new System.Drawing.Point(5, 0);
        this.ResumeButton.Name = StringTable.Get(-955863199);
        this.ResumeButton.SetPressedImage(((System.Drawing.Image)(resources.GetObject(StringTable.Get(-955863177)))));
        this.ResumeButton.Size = new System.Drawing.Size(20, 20);
        this.ResumeButton.TabIndex = 12;
        this.ResumeButton.Click += new System.EventHandler(this.ResumeClicked);
        // 
        // TaskItemControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.Color.Black;
        this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.Controls.Add(this.ButtonPanel);
        this.Controls.Add(this.DownloadProgress);
        this.Controls.Add(this.StatusLabel);
        this.Controls.Add(this.Icon);
        this.Controls.Add(this.label1);
        this.Name = StringTable.Get(-955863223);
        this.Size = new System.Drawing.Size(233, 50);
        this.Click += new System.EventHandler(this.ControlClicked);
        this.ButtonPanel.ResumeLayout(false);
        this.ResumeLayout(false);

    }
}
