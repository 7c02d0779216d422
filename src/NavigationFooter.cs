using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The footer under the last item: shows the page and steps to the previous or next one.
/// </summary>
public sealed class NavigationFooter : PreviewControlBase
{
    public delegate void PageChangedHandler(object sender, int page);

    private event PageChangedHandler PageChanged;
    private Button previousButton = new FooterButton();
    private Button nextButton = new FooterButton();
    private Label pageLabel = new Label();
    private int page = 1;

    public NavigationFooter()
    {
        this.BackColor = Color.Black;
        this.ForeColor = Color.White;
        this.Height = 30;
        previousButton.Text = "<";
        previousButton.Dock = DockStyle.Left;
        previousButton.Width = 40;
        previousButton.Click += new EventHandler(PreviousClicked);
        nextButton.Text = ">";
        nextButton.Dock = DockStyle.Right;
        nextButton.Width = 40;
        nextButton.Click += new EventHandler(NextClicked);
        pageLabel.Dock = DockStyle.Fill;
        pageLabel.ForeColor = Color.White;
        pageLabel.TextAlign = ContentAlignment.MiddleCenter;
        this.Controls.Add(pageLabel);
        this.Controls.Add(previousButton);
        this.Controls.Add(nextButton);
    }

    public void AddPageChangedHandler(PageChangedHandler handler)
    {
        PageChanged += handler;
    }

    public void SetPage(int page)
    {
        this.page = page;
        pageLabel.Text = page.ToString();
        previousButton.Enabled = page > 1;
    }

    public int GetPage()
    {
        return page;
    }

    public override void SelectTile()
    {
    }

    private void PreviousClicked(object sender, EventArgs e)
    {
        if (page > 1 && PageChanged != null)
        {
            PageChanged(this, page - 1);
        }
    }

    /// <summary>
    /// A button that lets the arrow keys through to the browser's key handler (the form's
    /// KeyPreview) instead of taking them as dialog keys, and takes the focus again after its click,
    /// since the splash or the message that the click brings up takes it.
    /// </summary>
    private sealed class FooterButton : Button
    {
        protected override bool IsInputKey(Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            return key == Keys.Left || key == Keys.Right || key == Keys.Up || key == Keys.Down || base.IsInputKey(keyData);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Focus();
        }
    }

    private void NextClicked(object sender, EventArgs e)
    {
        if (PageChanged != null)
        {
            PageChanged(this, page + 1);
        }
    }
}
