/*
 * A panel that hands its resize and paint handling to a FormLayout built over itself, with
 * background painting left empty so only the layout draws.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

public sealed class PreviewPanel : Panel
{
  IContainer components;
  FormLayout layout;
  public PreviewPanel()
  {
    this.layout = new FormLayout(this);
    this.InitializeComponent();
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
  }

  protected override void OnResize(EventArgs e)
  {
    // The layout reacts before base.OnResize raises Resize to listeners.
    this.layout.HandleEvent(e);
    base.OnResize(e);
  }

  protected override void OnPaintBackground(PaintEventArgs e)
  {
    // 기본적인 배경 그리는 작업을 방지
  }

  protected override void OnPaint(PaintEventArgs e)
  {
    this.layout.HandleEvent(e);
  }
}
