/*
 * Detail screen for one VideoItem, kept as a single instance created on first use. ShowItem copies
 * the item's URL, thumbnail, title, performer, rating and attributes into the controls and then
 * shows the form. Tapping the picture moves to the next thumbnail, and the link label copies the
 * URL and can open it. The date label and the menu item each start a new search on the source that
 * ImageBrowserForm currently holds. ChangeImage reads currentItem, which ShowItem sets, so
 * ShowItem has to run first.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

public sealed class MainForm4 : Form
{
    /// <summary>
    /// The form is created on the first GetInstance call and reused afterwards. HideForm only hides
    /// it, so one form and its controls serve every item.
    /// </summary>
    private static MainForm4 instance;

    private VideoItem currentItem;

    public MainForm4()
    {
        InitializeComponent();
    }

    #region Windows Form Designer generated code

    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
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
        this.mnuMain = new MainMenu();
        this.mnuBack = new System.Windows.Forms.MenuItem();
        this.lblPerformer = new System.Windows.Forms.Label();
        this.lblTitle = new System.Windows.Forms.Label();
        this.lblWeb = new System.Windows.Forms.Label();
        this.pbImage = new System.Windows.Forms.PictureBox();
        this.lblHomepage = new System.Windows.Forms.Label();
        this.lblLabel = new System.Windows.Forms.Label();
        this.lblArtist = new System.Windows.Forms.Label();
        this.lblCreated = new System.Windows.Forms.Label();
        this.lblNews = new System.Windows.Forms.LinkLabel();
        this.lblGenre = new System.Windows.Forms.Label();
        this.lblBitmove = new System.Windows.Forms.Label();
        this.edtWeb = new System.Windows.Forms.TextBox();
        this.lblSongs = new System.Windows.Forms.LinkLabel();
        this.lblTracks = new System.Windows.Forms.Label();
        this.lblDownloads = new System.Windows.Forms.Label();
        this.rtngMain = new RatingControl();
        this.mnuOpenSongs = new System.Windows.Forms.MenuItem();
        this.SuspendLayout();
        // 
        // mnuMain
        // 
        this.mnuMain.MenuItems.Add(this.mnuBack);
        this.mnuMain.MenuItems.Add(this.mnuOpenSongs);
        // 
        // mnuBack
        // 
        this.mnuBack.Text = StringTable.Get(-955872382);
        this.mnuBack.Click += new System.EventHandler(this.HideForm);
        // 
        // lblPerformer
        // 
        this.lblPerformer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.lblPerformer.Font = new Font(StringTable.Get(-955872940), 7F, FontStyle.Regular);
        this.lblPerformer.ForeColor = Color.White;
        this.lblPerformer.Location = new Point(3, 132);
        this.lblPerformer.Name = StringTable.Get(-955871500);
        this.lblPerformer.Size = new Size(234, 48);
        this.lblPerformer.Text = StringTable.Get(-955871549);
        // 
        // lblTitle
        // 
        this.lblTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.lblTitle.Font = new Font(StringTable.Get(-955872940), 7F, FontStyle.Bold);
        this.lblTitle.ForeColor = Color.White;
        this.lblTitle.Location = new Point(3, 9);
        this.lblTitle.Name = StringTable.Get(-955871523);
        this.lblTitle.Size = new Size(234, 25);
        this.lblTitle.Text = StringTable.Get(-955871582);
        // 
        // lblWeb
        // 
        this.lblWeb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.lblWeb.Font = new Font(StringTable.Get(-955872940), 8F, FontStyle.Bold);
        this.lblWeb.ForeColor = Color.White;
        this.lblWeb.Location = new Point(160, 37);
        this.lblWeb.Name = StringTable.Get(-955871374);
        this.lblWeb.Size = new Size(77, 20);
        this.lblWeb.Text = StringTable.Get(-955871411);
        // 
        // pbImage
        // 
        this.pbImage.Location = new Point(3, 37);
        this.pbImage.Name = StringTable.Get(-955871402);
        this.pbImage.Size = new Size(115, 92);
        this.pbImage.SizeMode = PictureBoxSizeMode.StretchImage;
        this.pbImage.Click += new EventHandler(this.ChangeImage);
        // 
        // lblHomepage
        // 
        this.lblHomepage.Font = new Font(StringTable.Get(-955872940), 8F, FontStyle.Regular);
        this.lblHomepage.ForeColor = Color.White;
        this.lblHomepage.Location = new Point(119, 37);
        this.lblHomepage.Name = StringTable.Get(-955872406);
        this.lblHomepage.Size = new Size(35, 20);
        this.lblHomepage.Text = StringTable.Get(-955871452);
        // 
        // lblLabel
        // 
        this.lblLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.lblLabel.Font = new Font(StringTable.Get(-955872940), 8F, FontStyle.Italic);
        this.lblLabel.ForeColor = Color.White;
        this.lblLabel.Location = new Point(160, 56);
        this.lblLabel.Name = StringTable.Get(-955871445);
        this.lblLabel.Size = new Size(77, 20);
        this.lblLabel.Text = StringTable.Get(-955871432);
        // 
        // lblArtist
        // 
        this.lblArtist.Font = new Font(StringTable.Get(-955872940), 8F, FontStyle.Regular);
        this.lblArtist.ForeColor = Color.White;
        this.lblArtist.Location = new Point(119, 56);
        this.lblArtist.Name = StringTable.Get(-955872908);
        this.lblArtist.Size = new Size(47, 20);
        this.lblArtist.Text = StringTable.Get(-955871477);
        // 
        // lblCreated
        // 
        this.lblCreated.Font = new Font(StringTable.Get(-955872940), 8F, FontStyle.Regular);
        this.lblCreated.ForeColor = Color.White;
        this.lblCreated.Location = new Point(119, 91);
        this.lblCreated.Name = StringTable.Get(-955871463);
        this.lblCreated.Size = new Size(47, 20);
        this.lblCreated.Text = StringTable.Get(-955871252);
        // 
        // lblNews
        // 
        this.lblNews.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.lblNews.Font = new Font(StringTable.Get(-955872940), 8F, FontStyle.Underline);
        this.lblNews.ForeColor = Color.White;
        this.lblNews.Location = new Point(160, 91);
        this.lblNews.Name = StringTable.Get(-955871245);
        this.lblNews.Size = new Size(80, 20);
        this.lblNews.TabIndex = 17;
        this.lblNews.Text = StringTable.Get(-955871290);
        this.lblNews.Click += new EventHandler(this.FilterCreationDate);
        // 
        // lblGenre
        // 
        this.lblGenre.Font = new Font(StringTable.Get(-955872940), 8F, FontStyle.Regular);
        this.lblGenre.ForeColor = Color.White;
        this.lblGenre.Location = new Point(119, 108);
        this.lblGenre.Name = StringTable.Get(-955873207);
        this.lblGenre.Size = new Size(47, 20);
        this.lblGenre.Text = StringTable.Get(-955871276);
        // 
        // lblBitmove
        // 
        this.lblBitmove.Font = new Font(StringTable.Get(-955872940), 8F, FontStyle.Regular);
        this.lblBitmove.ForeColor = Color.White;
        this.lblBitmove.Location = new Point(3, 180);
        this.lblBitmove.Name = StringTable.Get(-955871323);
        this.lblBitmove.Size = new Size(94, 20);
        this.lblBitmove.Text = StringTable.Get(-955871320);
        // 
        // edtWeb
        // 
        this.edtWeb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.edtWeb.Location = new Point(2, 195);
        this.edtWeb.Name = StringTable.Get(-955871359);
        this.edtWeb.ReadOnly = true;
        this.edtWeb.Size = new Size(234, 21);
        this.edtWeb.TabIndex = 23;
        // 
        // lblSongs
        // 
        this.lblSongs.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.lblSongs.Font = new Font(StringTable.Get(-955872940), 8F, FontStyle.Italic | FontStyle.Underline);
        this.lblSongs.ForeColor = Color.White;
        this.lblSongs.Location = new Point(1, 217);
        this.lblSongs.Name = StringTable.Get(-955871344);
        this.lblSongs.Size = new Size(94, 20);
        this.lblSongs.TabIndex = 34;
        this.lblSongs.Text = StringTable.Get(-955872153);
        this.lblSongs.Click += new EventHandler(this.OpenWebPage);
        // 
        // lblTracks
        // 
        this.lblTracks.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.lblTracks.Font = new Font(StringTable.Get(-955872940), 8F, FontStyle.Italic);
        this.lblTracks.ForeColor = Color.White;
        this.lblTracks.Location = new Point(160, 74);
        this.lblTracks.Name = StringTable.Get(-955872129);
        this.lblTracks.Size = new Size(77, 20);
        this.lblTracks.Text = StringTable.Get(-955872180);
        // 
        // lblDownloads
        // 
        this.lblDownloads.Font = new Font(StringTable.Get(-955872940), 8F, FontStyle.Regular);
        this.lblDownloads.ForeColor = Color.White;
        this.lblDownloads.Location = new Point(119, 74);
        this.lblDownloads.Name = StringTable.Get(-955872176);
        this.lblDownloads.Size = new Size(47, 20);
        this.lblDownloads.Text = StringTable.Get(-955872217);
        // 
        // rtngMain
        // 
        this.rtngMain.Location = new Point(160, 111);
        this.rtngMain.Name = StringTable.Get(-955872203);
        this.rtngMain.Size = new Size(56, 11);
        this.rtngMain.TabIndex = 20;
        // 
        // mnuOpenSongs
        // 
        this.mnuOpenSongs.Text = StringTable.Get(-955872251);
        this.mnuOpenSongs.Click += new EventHandler(this.OpenSongsForAlbum);
        // 
        // MainForm4
        // 
        this.AutoScaleDimensions = new SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.AutoScroll = true;
        this.BackColor = Color.Black;
        this.ClientSize = new Size(240, 268);
        this.Controls.Add(this.lblTracks);
        this.Controls.Add(this.lblDownloads);
        this.Controls.Add(this.lblSongs);
        this.Controls.Add(this.edtWeb);
        this.Controls.Add(this.lblBitmove);
        this.Controls.Add(this.rtngMain);
        this.Controls.Add(this.lblGenre);
        this.Controls.Add(this.lblNews);
        this.Controls.Add(this.lblCreated);
        this.Controls.Add(this.lblLabel);
        this.Controls.Add(this.lblArtist);
        this.Controls.Add(this.lblWeb);
        this.Controls.Add(this.lblHomepage);
        this.Controls.Add(this.lblPerformer);
        this.Controls.Add(this.lblTitle);
        this.Controls.Add(this.pbImage);
        this.Menu = this.mnuMain;
        this.Name = StringTable.Get(-955872245);
        this.Text = StringTable.Get(-955872027);
        this.ResumeLayout(false);

    }

    #endregion

    public static MainForm4 GetInstance()
    {
        if (instance == null)
        {
            instance = new MainForm4();
        }
        return instance;
    }

    public void ShowItem(VideoItem item)
    {
        currentItem = item;
        edtWeb.Text = item.VideoPageURL;
        pbImage.Image = item.GetFirstThumbnailImage();

        lblWeb.Text = item.GetAttributeValue(StringTable.Get(-955872024));
        lblLabel.Text = item.GetAttributeValue(StringTable.Get(-955872002));
        lblNews.Text = item.GetAttributeValue(StringTable.Get(-955872062));
        lblTracks.Text = item.GetAttributeValue(StringTable.Get(-955872041));
        lblTitle.Text = TextHelper.CleanText(item.Title);
        // The performer text falls back to a StringTable default when the attribute is missing or
        // becomes empty after CleanText.
        string nameArtist = TextHelper.CleanText(item.GetAttributeValue(StringTable.Get(-955871549)));

        if (nameArtist == string.Empty)
        {
            nameArtist = StringTable.Get(-955872037);
        }
        lblPerformer.Text = nameArtist;

        // A missing rating is replaced by a default string. A rating that fails to parse shows as
        // none. decimal.Parse follows the device's current culture.
        try
        {
            string ratingStr = item.GetAttributeValue(StringTable.Get(-955872069));
            if (ratingStr == string.Empty)
            {
                ratingStr = StringTable.Get(-955872114);
            }
            decimal rating = decimal.Parse(ratingStr);
            rtngMain.SetRating(rating);
        }
        catch
        {
            rtngMain.SetRating(0);
        }

        lblSongs.Focus();

        Show();
    }

    private void ChangeImage(object sender, EventArgs e)
    {
        pbImage.Image = currentItem.NextThumbnailImage();
    }

    private void HideForm(object sender, EventArgs e)
    {
        Hide();
    }

    private void OpenWebPage(object sender, EventArgs e)
    {
        // The URL goes to the clipboard on every click. The browser is started only for an http or
        // https address, and only when the dialog returns true.
        ClipboardNative.SetText(edtWeb.Text);
        if (IsWebAddress(edtWeb.Text) && DialogHelper.Show(StringTable.Get(-955872106), StringTable.Get(-955871897), DialogHelper.MessageKind.Question))
        {
            Process.Start(edtWeb.Text, string.Empty);
        }
    }

    /// <summary>
    /// Text that Uri cannot parse, such as an empty string or a relative path, gives false instead
    /// of an exception.
    /// </summary>
    private static bool IsWebAddress(string text)
    {
        try
        {
            Uri uri = new Uri(text);
            return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
        }
        catch (UriFormatException)
        {
            return false;
        }
    }

    private void FilterCreationDate(object sender, EventArgs e)
    {
        // Whitespace-only text starts no search. The query begins with the same prefix BuildUrl
        // checks for, so BuildUrl removes the prefix and switches to defaultPath when one is set.
        if (lblNews.Text.Trim() != string.Empty)
        {
            SearchFor(StringTable.Get(-955871909) + lblNews.Text);
        }
    }

    /// <summary>
    /// Runs a page-1 search with both options empty on the source ImageBrowserForm currently holds,
    /// and stops when ShowSplash returns false. The result count is then read from source.items.
    /// With results, the browser form gets the paging state and the source, its refresh timer is
    /// reset and this form hides. With no results, an information dialog appears and this form
    /// stays open.
    /// </summary>
    private void SearchFor(string query)
    {
        SourceBase source = ImageBrowserForm.GetInstance().CurrentAlbum;
        PageState state = new PageState(query, 1, string.Empty, string.Empty);
        ConfirmRequest request = new ConfirmRequest(source, state.Query, state.Page, state.FirstOption, state.SecondOption);

        if (!SplashForm.ShowSplash(StringTable.Get(-955871959), request))
        {
            return;
        }

        if (source.items.Count != 0)
        {
            ImageBrowserForm.GetInstance().Paging = state;
            ImageBrowserForm.GetInstance().ShowAlbum(source);
            ImageBrowserForm.GetInstance().ResetRefreshTimer();
            Hide();
            return;
        }

        DialogHelper.Show(StringTable.Get(-955871942), StringTable.Get(-955871986), DialogHelper.MessageKind.Information);
    }

    private void OpenSongsForAlbum(object sender, EventArgs e)
    {
        // The search uses the displayed title, which is the item title after TextHelper.CleanText.
        SearchFor(lblTitle.Text);
    }

    private MainMenu mnuMain;
    private System.Windows.Forms.MenuItem mnuBack;
    private System.Windows.Forms.Label lblPerformer;
    private System.Windows.Forms.Label lblTitle;
    private System.Windows.Forms.Label lblWeb;
    private System.Windows.Forms.PictureBox pbImage;
    private System.Windows.Forms.Label lblHomepage;
    private System.Windows.Forms.Label lblLabel;
    private System.Windows.Forms.Label lblArtist;
    private System.Windows.Forms.Label lblCreated;
    private System.Windows.Forms.LinkLabel lblNews;
    private System.Windows.Forms.Label lblGenre;
    private RatingControl rtngMain;
    private System.Windows.Forms.Label lblBitmove;
    private System.Windows.Forms.TextBox edtWeb;
    private System.Windows.Forms.LinkLabel lblSongs;
    private System.Windows.Forms.Label lblTracks;
    private System.Windows.Forms.Label lblDownloads;
    private MenuItem mnuOpenSongs;
}
