/*
 * Hosts a window whose resizing and painting are handed to a FormLayout.
 */
using System;
using System.Windows.Forms;

//this form just create a window
public sealed class MainForm2 : Form
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.MainMenu mainMenu1;
    private FormLayout layout;

    public MainForm2()
    {

        // Created before InitializeComponent so layout is set before OnResize or OnPaint can reach
        // it.
        layout = new FormLayout(this);
        InitializeComponent();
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
        this.components = new System.ComponentModel.Container();
        this.mainMenu1 = new System.Windows.Forms.MainMenu();
        this.Menu = this.mainMenu1;
        base.AutoScaleMode = AutoScaleMode.Dpi;
        this.Text = "SYTANO";
        this.AutoScroll = true;
    }

    protected override void OnResize(EventArgs e)
    {
        layout.HandleEvent(e);
        base.OnResize(e);
    }


    protected override void OnPaintBackground(PaintEventArgs e)
    {
    }

    /// <summary>
    /// base.OnPaint is not called, so Paint handlers on this form are not raised; with
    /// OnPaintBackground empty, all drawing comes from layout.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
        layout.HandleEvent(e);
    }

}
