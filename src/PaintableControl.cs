using System.Drawing;
using System.Windows.Forms;
using System;

/// <summary>
/// This class is the base-class for all user-defined controls
/// The default behavior associated with these controls is to
/// make them visible and be transparent
/// </summary>
public class PaintableControl : Control
{
	/// <summary>
	/// Determines if the control is actually visible (ie drawn on the form)
	/// </summary>
	private bool _isVisible = true;

	/// <summary>
	/// Base Visible stays false, so the control's own window never paints. The face is drawn
	/// through PaintIfEnabled onto the parent's Graphics.
	/// </summary>
	public PaintableControl()
	{
		// Set the control to invisible
		this.Visible = false;
	}

	/// <summary>
	/// Determines if the control is visible.
	/// Note that the data member used by this method has been designed
	/// to be distinct from the base class's (Control) Visible property.
	/// </summary>
	/// <returns>true if the control is visible (default) or false if not.</returns>
	public bool GetDrawEnabled()
	{
		return this._isVisible;
	}

	/// <summary>
	/// Set the visibility flag for the control
	/// </summary>
	/// <param name="visible">true to set the visible flag (default) or false to reset it.</param>
    public void SetDrawEnabled(bool visible)
    {
        // An unchanged value returns early, so no repaint is requested.
        if (this._isVisible == visible) return;
        this._isVisible = visible;
        this.Refresh();
    }

	#region Overridden base class properties/methods

	/// <summary>
	/// Property used to set/signal what might appear on the control face
	/// and is inherited by subclasses.
	/// </summary>
	public override string Text
	{
		get { return base.Text; }
		set
		{
			// Setting the same text again returns without invalidating the parent.
			if (base.Text == value) return;

			base.Text = value;
			this.Refresh();
		}
	}

	/// <summary>
	/// Asks the control to repaint itself, which depending upon the setting
	/// of the GetDrawEnabled() method means that a control will either draw itself
	/// on the screen (if visible) or not (if invisible).
	/// </summary>
	public override void Refresh()
	{
		// Invalidate only the bounds of this control on the parent form
		if (this.Parent != null)
			this.Parent.Invalidate(this.Bounds);
	}

	/// <summary>
	/// Tests whether a particular X,Y coordinate is within the bounds
	/// of this control.
	/// </summary>
	/// <param name="x">X-coordinate</param>
	/// <param name="y">Y-coordinate</param>
	/// <returns>true if the point lies within the control's bounds, or false.</returns>
	public bool ContainsPoint(int x, int y)
	{
		// Bounds are in parent coordinates, so x and y must be too, as the parent's mouse events
		// supply.
		return this.Bounds.Contains(x, y);
	}

	/// <summary>
	/// Called whenever the control is resized
	/// </summary>
	/// <param name="e">event args.</param>
	protected override void OnResize(EventArgs e)
	{
		base.OnResize(e);

		// Refresh invalidates the parent area. Without a parent, a resize repaints nothing.
		this.Refresh();
	}

	/// <summary>
	/// Forces a redraw/repaint of this button to the screen, but only if the
	/// control exists in a visible state.
	/// </summary>
	/// <param name="g">reference to the graphics device context</param>
	internal void PaintIfEnabled(Graphics g)
	{
        // When draw is disabled, nothing is painted and whatever the parent draws in these bounds
        // shows through.
        if (this._isVisible)
            this.DrawContent(g);
	}
	#endregion

	#region Control Methods

	/// <summary>
	/// Called when the control face should be drawn.  This is effectively
	/// a call-back which is generated as a result of invalidating the control
	/// on the parent form.
	/// </summary>
	/// <param name="g">Reference to a graphics object that can be used to draw upon.</param>
    public virtual void DrawContent(Graphics g)
    {
        // By default this method is a no-op that effectively makes this
		// control invisible - since it doesn't draw anything thus has no face.
		// Descendent classes will need to override this method in order to
		// "turn on" visibility of this control.
	}
	#endregion
}
