using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A button drawn from three skins, chosen by its enabled and pressed state, with its text centered
/// on top. Input comes from the parent's mouse events.
/// </summary>
public sealed class ImageButton : PaintableControl
{
    private uint _scale;
    private bool _mouseIsDown = false;
    private bool _mouseIsInBounds = false;
    private Control _hookedParent;

    
    ImageHolder normalAppearance = new ImageHolder();
    
    ImageHolder clickedAppearance = new ImageHolder();
    
    ImageHolder disabledAppearance = new ImageHolder();

    
    public ImageButton()
    {
        this.Size = new Size(72, 20);
        this.ForeColor = SystemColors.ControlText;

        // The parent's mouse events are hooked instead of the button's own, since the button's
        // window is kept hidden.
        this.ParentChanged += new EventHandler(ButtonParentChanged);
        this.EnabledChanged += new EventHandler(ButtonEnabledChanged);

    }

    public ImageHolder GetNormalSkin()
    {
        return this.normalAppearance;
    }

    public void SetNormalSkin(ImageHolder normalAppearance)
    {
        this.normalAppearance = normalAppearance;
    }

    public ImageHolder GetDisabledSkin()
    {
        return this.disabledAppearance;
    }

    public void SetDisabledSkin(ImageHolder disabledAppearance)
    {
        this.disabledAppearance = disabledAppearance;
    }

    public ImageHolder GetPressedSkin()
    {
        return this.clickedAppearance;
    }

    public void SetPressedSkin(ImageHolder clickedAppearance)
    {
        this.clickedAppearance = clickedAppearance;
    }

    public uint GetScale()
    {
        return this._scale;
    }

    public void SetScale(uint scale)
    {
        // The scale is passed as alpha to each skin present now. A skin set later through a setter
        // does not receive it.
        this._scale = scale;
        // Update each appearance
        if (this.normalAppearance != null)
        {
            this.normalAppearance.SetAlpha(this._scale);
        }
        if (this.clickedAppearance != null)
        {
            this.clickedAppearance.SetAlpha(this._scale);
        }
        if (this.disabledAppearance != null)
        {
            this.disabledAppearance.SetAlpha(this._scale);
        }
    }


    #region Protected methods
    protected override void Dispose(bool all)
    {
        // The button disposes all three skins, so a skin passed to a setter must not be used after
        // the button is disposed.
        if (all)
        {
            // Remove all images from the specific appearances
            if (this.normalAppearance != null)
            {
                this.normalAppearance.Dispose();
            }
            if (this.clickedAppearance != null)
            {
                this.clickedAppearance.Dispose();
            }
            if (this.disabledAppearance != null)
            {
                this.disabledAppearance.Dispose();
            }
        }
        base.Dispose(all);
    }
    #endregion

    #region Event Handlers

    private void ButtonParentChanged(object sender, EventArgs e)
    {
        // The previous parent's mouse events are let go first.
        if (this._hookedParent != null)
        {
            this._hookedParent.MouseDown -= new MouseEventHandler(ButtonMouseDown);
            this._hookedParent.MouseUp -= new MouseEventHandler(ButtonMouseUp);
            this._hookedParent.MouseMove -= new MouseEventHandler(ButtonMouseMove);
        }
        this._hookedParent = this.Parent;
        // A null parent means the button was removed, so there is nothing to hook.
        if (this.Parent == null) return;
        // Hook up the parent's mouse events
        this.Parent.MouseDown += new MouseEventHandler(ButtonMouseDown);
        this.Parent.MouseUp += new MouseEventHandler(ButtonMouseUp);
        this.Parent.MouseMove += new MouseEventHandler(ButtonMouseMove);
    }

    private void ButtonEnabledChanged(object sender, EventArgs e)
    {

        this.Refresh();
    }
    private void ButtonMouseDown(object sender, MouseEventArgs e)
    {
        if (!this.GetDrawEnabled() || !this.Enabled || !ContainsPoint(e.X, e.Y))
            return;

        this._mouseIsDown = true;
        this._mouseIsInBounds = true;
        this.Refresh();
    }

    /// <summary>
    /// Processes a mouse-up event.
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">Mouse event arguments</param>
    private void ButtonMouseUp(object sender, MouseEventArgs e)
    {
        // A click fires only when a press that started inside is released inside the bounds. Any
        // release ends the press, inside or not.
        if (!this.GetDrawEnabled() || !this.Enabled || !this._mouseIsDown)
            return;

        this._mouseIsDown = false;
        this._mouseIsInBounds = false;
        this.Refresh();
        if (!ContainsPoint(e.X, e.Y))
            return;

        // Signal the event
        base.OnClick(null);
    }

    private void ButtonMouseMove(object sender, MouseEventArgs e)
    {
        if (!this.GetDrawEnabled() || !this.Enabled || !this._mouseIsDown)
            return;
        bool isInBounds = ContainsPoint(e.X, e.Y);
        // A repaint happens only when the pointer crosses the edge, so the pressed look follows
        // the pointer while the button is held.
        if (isInBounds == this._mouseIsInBounds) return;
        this._mouseIsInBounds = isInBounds;

        // "Redraw" the button to indicate that we are not pressed
        this.Refresh();
    }

    #endregion

    #region Overrides of PaintableControl methods
    /// <summary>
    /// Draws the button on the display.
    /// </summary>
    /// <param name="g">Graphics device context.</param>
    public override void DrawContent(Graphics g)
    {
        ImageHolder appearanceToUse = null;
        // The disabled state wins over pressed.
        if (!this.Enabled)
        {
            // If disabled then we need to make ourselves look like it.
            appearanceToUse = this.disabledAppearance;
        }
        else if (this._mouseIsDown && this._mouseIsInBounds)
        {
            // Use the clicked appearance
            appearanceToUse = this.clickedAppearance;
        }
        else
        {
            // Use the normal appearance
            appearanceToUse = this.normalAppearance;
        }

        // A null skin draws no image; only the text is drawn.
        if (appearanceToUse != null)
        {    // the paint here
            appearanceToUse.Draw(g, this.Bounds);
        }

        // Determine upper-left coordinates that place the given string at the center of the control
        if (this.Text != null && this.Text != string.Empty)
        {
            SizeF strSize = g.MeasureString(this.Text, this.Font);
            // Text is centered in the bounds. For example, a width of 72 and text 40 wide put it
            // 16 pixels in from the left edge.
            float strX = this.Bounds.X + (this.Bounds.Width  / 2 - strSize.Width / 2);
            float strY = this.Bounds.Y + (this.Bounds.Height / 2 - strSize.Height / 2);
            using (SolidBrush brush = new SolidBrush(this.ForeColor))
            {
                g.DrawString(this.Text, this.Font, brush, strX, strY);
            }
        }
    }
    #endregion

}
