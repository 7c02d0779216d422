/*
 * Shows an album's items as thumbnails on a black panel, either as a grid of square tiles or as a
 * one-column list, with a skinnable bar of image buttons below. ShowAlbum rebuilds every thumbnail
 * control from CurrentAlbum, adds the paging footer after the last item, sizes the custom scroll
 * bar and starts a new ThumbnailLoader. Paging, mode switches, favorites edits and settings
 * changes all lead back to ShowAlbum followed by ResetRefreshTimer. Scrolling uses either the
 * panel's own AutoScroll or, in smooth mode, FScrollBy, which moves each control and keeps the
 * custom scroll bar in step. Arrow keys, drags and horizontal swipes select neighbouring tiles,
 * scroll or change page, and the one shared form is reached through GetInstance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

public sealed class ImageBrowserForm : Form
{
    /// <summary>
    /// Album on display; only ShowAlbum replaces it, and the command handlers return early while it
    /// or SelectedThumbnail is null.
    /// </summary>
    public SourceBase CurrentAlbum;
    /// <summary>
    /// Tile the run, edit and favorite commands act on and that arrow keys move from; ShowAlbum
    /// resets it to null.
    /// </summary>
    public PreviewControlBase SelectedThumbnail;
    /// <summary>
    /// Page number and query values sent with each ConfirmRequest; FPreviousPage treats 1 as the
    /// first page.
    /// </summary>
    public PageState Paging;
    /// <summary>
    /// Loader started by ShowAlbum; it is stopped before being replaced and again when the form
    /// closes.
    /// </summary>
    public ThumbnailLoader CurrentLoader;
    /// <summary>
    /// FScrollBy uses the first tile's topPosition to stop content from scrolling down past the top
    /// of the panel.
    /// </summary>
    private PreviewControlBase FFirstItem;
    /// <summary>
    /// Lower edge for scroll clamping when the footer is not in the panel.
    /// </summary>
    private PreviewControlBase FLastItem;
    /// <summary>
    /// True means controls are moved by FScrollBy and the custom scroll bar; false means the
    /// panel's AutoScroll handles scrolling. ApplyDisplaySettings sets it.
    /// </summary>
    public bool UseSmoothScroll;
    /// <summary>
    /// True selects the grid of ThumbnailTile controls in FColumns columns, false the ListThumbnail
    /// rows; ShowAlbum reads it again from the settings each time.
    /// </summary>
    private bool FSmartArrange;
    /// <summary>
    /// Drag anchor for smooth scrolling; OnMouseMove moves it after each scroll step it applies, so
    /// each step is measured from the previous one.
    /// </summary>
    private Point FDown;
    /// <summary>
    /// Press point kept for the whole gesture, so OnMouseUp can measure the full swipe distance.
    /// </summary>
    private Point FDownMove;
    private static ImageBrowserForm FInstance;
    /// <summary>
    /// Replaced by a fresh instance on every ResetRefreshTimer.
    /// </summary>
    private IdleTimer FIdleTimer;
    /// <summary>
    /// Favorites of the profile loaded last; null until a profile is first opened or added to.
    /// </summary>
    public SYTANO.WebSiteUtil.FavoriteXml Favorites;
    private System.ComponentModel.IContainer components;
    public System.Windows.Forms.Panel ThumbnailPanel;
    private System.Windows.Forms.Timer FTimer;
    private System.Windows.Forms.PictureBox FBackground;
    private ThumbScrollBar FScrollBar;
    private PreviewPanel FToolPanel;
    private ImageButton FDeleteFavoriteButton;
    private ImageButton FEditButton;
    private ImageButton FRunButton;
    private ImageButton FAddFavoriteButton;
    private ImageButton FGridModeButton;
    private ImageButton FOpenFavoritesButton;
    private ImageButton FFavoritesButton;
    private ImageButton FOverlayButton;
    private ImageButton FListModeButton;
    private ImageButton FCatalogButton;
    private PageLabel FPageLabel;
    /// <summary>
    /// Absolute scroll position saved by CaptureScrollOffset and passed to ZoomViewer on
    /// activation; ShowAlbum sets it back to zero.
    /// </summary>
    private Point FScrollOffset = new Point(0, 0);
    /// <summary>
    /// One footer reused across albums; ShowAlbum leaves it out of the disposal loop.
    /// </summary>
    private NavigationFooter FFooter = new NavigationFooter();
    /// <summary>
    /// Stays 1 until ShowAlbum reads the column setting; in grid mode it is also the index step for
    /// Up and Down.
    /// </summary>
    private int FColumns = 1;
    /// <summary>
    /// Vertical drag in pixels that must be exceeded before a smooth scroll step is applied.
    /// </summary>
    private int FDragThreshold = 5;
    /// <summary>
    /// Horizontal travel in pixels beyond which a release counts as a page swipe.
    /// </summary>
    private int FSwipeThreshold = 100;

    public ImageBrowserForm()
    {
        InitializeComponent();
        // Stays disabled until ShowAlbum shows the album it treats as favorites.
        this.FDeleteFavoriteButton.SetDrawEnabled(false);
        this.FScrollBar.AddScrollChangedHandler(new ThumbScrollBar.ScrollChangedHandler(this.FScrollBarMoved));
        this.FScrollBar.AddScrollPageHandler(new ThumbScrollBar.ScrollPageHandler(this.FScrollBarPaged));
        // Each mode button is enabled only when it would switch away from the current mode, so in
        // grid mode only the list button is live.
        this.FSmartArrange = (AppSettings.GetInstance().GetValue("SmartArrangeMode").ToLower() == StringTable.GetString(-955873841));
        this.FListModeButton.SetDrawEnabled(this.FSmartArrange);
        this.FGridModeButton.SetDrawEnabled(!this.FSmartArrange);
        // CurrentAlbum is still null here, so only the scroll, minimize and skin settings are
        // applied.
        this.ApplyDisplaySettings();
        this.FFooter.AddPageChangedHandler(new NavigationFooter.PageChangedHandler(this.FGoToPage));
        string skinName = AppSettings.GetInstance().GetValue(StringTable.GetString(-955873826));
        // When no skin is stored, one is picked by whether the primary screen's working area is
        // wider than 240 pixels. The choice is saved so later starts reuse it.
        if (skinName == string.Empty)
        {
            if (Screen.PrimaryScreen.WorkingArea.Width > 240)
            {
                skinName = StringTable.GetString(-955873885);
            }
            else
            {
                skinName = StringTable.GetString(-955873859);
            }
            AppSettings.GetInstance().SetValue(StringTable.GetString(-955873826), skinName);
        }
        this.FSkin(skinName);
    }
    static ImageBrowserForm()
    {
    }
    /// <summary>
    /// The form is created on the first call and every later call returns the same instance;
    /// FLoadPage also goes through this accessor.
    /// </summary>
    public static ImageBrowserForm GetInstance()
    {
        if (FInstance == null)
        {
            FInstance = new ImageBrowserForm();
        }
        return FInstance;
    }
    /// <summary>
    /// Reads the skin's description file and keeps only lines with a fixed prefix. It then loads
    /// the skin's background bitmap and places each tool-panel control from the line for that
    /// control. Fields are split on ';': indexes 1 to 4 are left, top, width and height, and index
    /// 5 is an image file in the skin folder. For example, fields 4;2;27;23 put a control at (4, 2)
    /// with a size of 27 by 23.
    /// </summary>
    private void FSkin(string skinName)
    {
        // An empty name leaves the current layout and images as they are.
        if (skinName == string.Empty)
        {
            return;
        }
        string skinPath = AppSettings.GetInstance().ProductPath + StringTable.GetString(-955873906) + skinName + StringTable.GetString(-955873891);
        StreamReader reader = new StreamReader(skinPath + StringTable.GetString(-955872519));
        List<string> lines = new List<string>();
        string line;
        while ((line = reader.ReadLine()) != null)
        {
            if (line.StartsWith(StringTable.GetString(-955868571)))
            {
                lines.Add(line);
            }
        }
        reader.Close();
        Bitmap background = new Bitmap(skinPath + StringTable.GetString(-955868563));
        // The previous background bitmap is disposed before it is replaced, so repeated reskinning
        // does not hold old images.
        if (this.FBackground.Image != null)
        {
            this.FBackground.Image.Dispose();
        }
        this.FBackground.Image = background;
        String entry = String.Empty;
        // If several lines match, the last one wins, and its fourth numeric field (index 4) sets
        // the tool panel height.
        foreach (String c in lines)
        {
            if (c.StartsWith(StringTable.GetString(-955868560)))
            {
                entry = c;
            }
        }
        if (entry != "")
        {
            this.FToolPanel.Height = Int32.Parse(entry.Split(';')[4]);
        }
        foreach (Control control in this.FToolPanel.Controls)
        {
            entry = "";
            // A line matches when it starts with the prefix plus the control's name; if several
            // match, the last one is used.
            foreach (String c in lines)
            {
                if (c.StartsWith(StringTable.GetString(-955868571) + control.Name))
                {
                    entry = c;
                }
            }
            if (entry != "")
            {
                String[] parts = entry.Split(';');
                int left = Int32.Parse(parts[1]);
                int top = Int32.Parse(parts[2]);
                int width = Int32.Parse(parts[3]);
                int height = Int32.Parse(parts[4]);
                String imageFile = parts[5];
                control.Location = new Point(left, top);
                control.Size = new Size(width, height);
                // The page label is skinned without a file check. Every other control is cast to
                // ImageButton and gets new images only when the file exists, so it otherwise keeps
                // its earlier images.
                if (control.GetType() == typeof(PageLabel))
                {
                    ((PageLabel)control).SetSkin(ImageHolder.LoadFromFile(skinPath + imageFile));
                }
                else if (File.Exists(skinPath + imageFile))
                {
                    ((ImageButton)control).SetNormalSkin(ImageHolder.LoadFromFile(skinPath + imageFile));
                    // The pressed image is the normal file name with one substring replaced; when
                    // that file is missing, the normal image is used for both states.
                    if (File.Exists(skinPath + imageFile.Replace(StringTable.GetString(-955868597), StringTable.GetString(-955868589))))
                    {
                        ((ImageButton)control).SetPressedSkin(ImageHolder.LoadFromFile(skinPath + imageFile.Replace(StringTable.GetString(-955868597), StringTable.GetString(-955868589))));
                    }
                    else
                    {
                        ((ImageButton)control).SetPressedSkin(ImageHolder.LoadFromFile(skinPath + imageFile));
                    }
                }
            }
        }
    }
    /// <summary>
    /// Handler for the footer's page choice: it records the page, mirrors it to CatalogForm, then
    /// loads it.
    /// </summary>
    private void FGoToPage(Object sender, int page)
    {
        this.Paging.Page = page;
        CatalogForm.GetInstance().SetPageNumber(this.Paging.Page);
        FLoadPage();
    }
    private void ImageBrowserForm_Load(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Rebuilds the thumbnail panel from the album's items, sizes the scroll range and swaps the
    /// loader. Every view change ends here.
    /// </summary>
    public void ShowAlbum(SourceBase album)
    {
        this.CurrentAlbum = album;
        this.FEditButton.SetDrawEnabled(!this.CurrentAlbum.editDisabled);
        // Walks backwards, so disposing a child never shifts the indexes still to be visited. The
        // footer and background are reused, so they are skipped.
        for (int shown = this.ThumbnailPanel.Controls.Count - 1; shown >= 0; shown--)
        {
            if (this.ThumbnailPanel.Controls[shown] != this.FFooter && this.ThumbnailPanel.Controls[shown] != this.FBackground)
            {
                this.ThumbnailPanel.Controls[shown].Dispose();
            }
        }
        // Clear also detaches the kept footer and background; the footer is added again below when
        // the album pages.
        this.ThumbnailPanel.Controls.Clear();
        this.FScrollOffset = new Point(0, 0);
        // In AutoScroll mode, width is kept free for the panel's own scroll bar: 18 pixels, or 38
        // when the form is taller than 320. Smooth mode keeps none, because its scroll bar is
        // docked beside the panel.
        int margin = 0;
        if (!this.UseSmoothScroll)
        {
            margin = 18;
            if (this.Height > 320)
            {
                margin = 38;
            }
        }
        this.ThumbnailPanel.AutoScroll = (!this.UseSmoothScroll);
        this.FColumns = Int32.Parse(AppSettings.GetInstance().GetValue(StringTable.GetString(-955868582)));
        // Square tile side; for example, a width of 240, a margin of 18 and 3 columns give (240 -
        // 18) / 3 = 74 pixels.
        int size = (this.ThumbnailPanel.Width - margin) / this.FColumns;
        int column = 0;
        int row = 0;
        // Gap of one pixel before and between tiles.
        Point spacing = new Point(1, 1);
        this.FSmartArrange = (AppSettings.GetInstance().GetValue("SmartArrangeMode").ToLower() == StringTable.GetString(-955873841));
        int totalHeight = 0;
        int index;
        for (index = 0; index != this.CurrentAlbum.items.Count; index++)
        {
            PreviewControlBase item = null;
            if (this.FSmartArrange)
            {
                item = new ThumbnailTile(this.CurrentAlbum.items[index], this);
                item.Size = new Size(size, size);
                // With 74-pixel tiles, column 2 of row 1 lands at x = 1 + 148 + 2 = 151 and y = 1
                // + 74 + 1 = 76.
                item.SetLocation(new Point(spacing.X + column * item.Width + column * spacing.X, spacing.Y + row * item.Height + row * spacing.Y));
                // Height is added once per row, on its first column; the one-pixel gaps are not
                // counted.
                if (column == 0)
                {
                    totalHeight = totalHeight + item.Height;
                }
                column++;
                if (column == this.FColumns)
                {
                    column = 0;
                    row++;
                }
                this.ThumbnailPanel.Controls.Add(item);
            }
            else
            {
                // List rows are stacked at index times the row height and stretched to the panel
                // width minus the margin.
                item = new ListThumbnail(this.CurrentAlbum.items[index], this);
                item.SetLocation(new Point(0, index * item.Height));
                item.Width = this.ThumbnailPanel.Width - margin;
                this.ThumbnailPanel.Controls.Add(item);
                totalHeight = totalHeight + item.Height;
            }
            // First and last controls are kept for the scroll clamping in FScrollBy.
            if (index == 0)
            {
                this.FFirstItem = item;
            }
            if (index == this.CurrentAlbum.items.Count - 1)
            {
                this.FLastItem = item;
            }
        }
        // Every album gets the footer except the one with this fixed name, which this class
        // elsewhere casts to FavoriteAlbum.
        if (this.CurrentAlbum.name != StringTable.GetString(-955874216))
        {
            this.FFooter.SetLocation(new Point(0, this.FLastItem.Top + this.FLastItem.Height));
            this.FFooter.Width = this.ThumbnailPanel.Width - margin;
            this.FFooter.SetPage(this.Paging.Page);
            this.FFooter.Visible = true;
            this.ThumbnailPanel.Controls.Add(this.FFooter);
            // A further 20 pixels are added below the footer.
            totalHeight = totalHeight + this.FFooter.Height + 20;
        }
        else
        {
            this.FFooter.Visible = false;
        }
        this.ThumbnailPanel.Focus();
        // The custom bar is active only in smooth mode when the content is taller than the panel.
        // Its range is the overflow, for example 600 - 262 = 338.
        this.FScrollBar.SetActive(this.UseSmoothScroll && totalHeight > this.ThumbnailPanel.Height);
        this.FScrollBar.SetScrollRange(totalHeight - this.ThumbnailPanel.Height);
        this.SelectedThumbnail = null;
        // The previous loader is stopped first; a new one is created only when this setting
        // differs from the fixed value.
        if (this.CurrentLoader != null)
        {
            this.CurrentLoader.Stop();
        }
        if (AppSettings.GetInstance().GetValue(StringTable.GetString(-955868624)) != StringTable.GetString(-955871779))
        {
            this.CurrentLoader = new ThumbnailLoader(this);
        }
        // Add and delete are mutually exclusive: deleting is offered only inside the favorites
        // album.
        FAddFavoriteButton.SetDrawEnabled(this.CurrentAlbum.name != StringTable.GetString(-955874216));
        FDeleteFavoriteButton.SetDrawEnabled(this.CurrentAlbum.name == StringTable.GetString(-955874216));
        // Forces a collection after many tile controls have just been disposed.
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
    }
    /// <summary>
    /// Stops the current idle timer, if any, and starts a new one, so every scroll or rebuild
    /// begins a fresh idle period.
    /// </summary>
    public void ResetRefreshTimer()
    {
        if (this.FIdleTimer != null)
        {
            this.FIdleTimer.Stop();
        }
        this.FIdleTimer = new IdleTimer(this);
    }
    /// <summary>
    /// Reads two settings, each true when it equals the same fixed string, rebuilds any shown album
    /// in the new scroll mode, then reapplies the stored skin.
    /// </summary>
    public void ApplyDisplaySettings()
    {
        this.UseSmoothScroll = (AppSettings.GetInstance().GetValue(StringTable.GetString(-955868656)) == StringTable.GetString(-955871779));
        this.MinimizeBox = (AppSettings.GetInstance().GetValue(StringTable.GetString(-955868439)) == StringTable.GetString(-955871779));
        if (CurrentAlbum != null)
        {
            this.ShowAlbum(this.CurrentAlbum);
            ResetRefreshTimer();
        }
        string skinName = AppSettings.GetInstance().GetValue(StringTable.GetString(-955873826));
        this.FSkin(skinName);
    }
    private void FShowCatalog(object sender, EventArgs e)
    {
        CatalogForm.GetInstance().Show();
    }
    private void FShowOverlay(object sender, EventArgs e)
    {
        // The overlay is given this form as its parent before it is shown.
        MainForm3.GetInstance().SetParentForm(this);
        MainForm3.GetInstance().ShowOverlay();
    }
    /// <summary>
    /// Prepares the selected item, asks for a status option when there is more than one, and
    /// confirms through the splash request. It then writes a three-line file next to the executable
    /// and starts that file. Any exception ends in a notice.
    /// </summary>
    private void FRunExternalProgram(object sender, EventArgs e)
    {
        if (CurrentAlbum == null || SelectedThumbnail == null)
        {
            return;
        }
        try
        {
            try
            {
                if (this.CurrentAlbum.name == StringTable.GetString(-955874216))
                {
                    ((FavoriteAlbum)CurrentAlbum).AppendStatusOptions(this.SelectedThumbnail.GetItem());
                    ((FavoriteAlbum)CurrentAlbum).RemoveForeignStatusOptions();
                }
                if (CurrentAlbum.statusOptions != null && CurrentAlbum.statusOptions.Count > 1)
                {
                    ItemPickerForm.GetInstance().ShowPicker(CurrentAlbum);
                    if (ItemPickerForm.GetInstance().Cancelled)
                    {
                        return;
                    }
                }
                string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + StringTable.GetString(-955873891);
                // Checked again because the picker and splash dialogs ran in between.
                if (CurrentAlbum == null || SelectedThumbnail == null)
                {
                    return;
                }
                ActionRequest request = new ActionRequest(CurrentAlbum, this.SelectedThumbnail.GetItem());
                if (!SplashForm.ShowSplash(StringTable.GetString(-955868474), request))
                {
                    return;
                }
                if (this.SelectedThumbnail.GetItem().DetailText.Trim() == string.Empty)
                {
                    DialogHelper.Show(StringTable.GetString(-955871942), StringTable.GetString(-955868456), DialogHelper.MessageKind.Notice);
                    return;
                }
                String title = this.SelectedThumbnail.GetItem().Title;
                String runFile = path + StringTable.GetString(-955872759);
                // The file is overwritten on every run in the system default encoding; CR and LF
                // are replaced by spaces, so the title and the detail text each stay on a single
                // line.
                StreamWriter writer = new StreamWriter(runFile, false, System.Text.Encoding.Default);
                writer.WriteLine(StringTable.GetString(-955872743));
                writer.WriteLine((StringTable.GetString(-955872529) + title).Replace('\r', ' ').Replace('\n', ' '));
                writer.WriteLine(this.SelectedThumbnail.GetItem().DetailText.Replace('\r', ' ').Replace('\n', ' '));
                writer.Close();
                Process.Start(runFile, string.Empty);
            }
            catch
            {
                DialogHelper.Show(StringTable.GetString(-955871942), StringTable.GetString(-955868532), DialogHelper.MessageKind.Notice);
                return;
            }
        }
        finally
        {
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
        }
    }
    private void FPreviousPage(object sender, EventArgs e)
    {
        // Page 1 is the lower bound; nothing happens there.
        if (this.Paging.Page == 1)
        {
            return;
        }
        this.Paging.Page--;
        CatalogForm.GetInstance().SetPageNumber(this.Paging.Page);
        FLoadPage();
    }
    /// <summary>
    /// Fetches the page held in Paging through the splash screen; a cancelled or failed request
    /// leaves the display unchanged.
    /// </summary>
    private void FLoadPage()
    {
        ConfirmRequest request = new ConfirmRequest(this.CurrentAlbum, this.Paging.Query, this.Paging.Page, this.Paging.FirstOption, this.Paging.SecondOption);
        if (!SplashForm.ShowSplash(StringTable.GetString(-955871959), request))
        {
            return;
        }
        if (this.CurrentAlbum.items.Count != 0)
        {
            ImageBrowserForm.GetInstance().ShowAlbum(this.CurrentAlbum);
            ResetRefreshTimer();
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
        }
        else
        {
            // An empty page falls back to the footer's page, the one last shown; for example,
            // going from page 3 to an empty page 4 puts Paging back to 3 and shows a notice.
            this.Paging.Page = this.FFooter.GetPage();
            CatalogForm.GetInstance().SetPageNumber(this.Paging.Page);
            DialogHelper.Show(StringTable.GetString(-955871942), StringTable.GetString(-955871986), DialogHelper.MessageKind.Notice);
        }
    }
    private void FNextPage(object sender, EventArgs e)
    {
        // There is no upper bound here; running past the last page is handled by the empty-result
        // branch of FLoadPage.
        this.Paging.Page++;
        CatalogForm.GetInstance().SetPageNumber(this.Paging.Page);
        FLoadPage();
    }
    /// <summary>
    /// The new mode is stored in the setting that ShowAlbum reads, then the album is rebuilt; an
    /// empty or missing album changes nothing.
    /// </summary>
    private void FSetGridMode(object sender, EventArgs e)
    {
        if (CurrentAlbum == null || this.CurrentAlbum.items == null || this.CurrentAlbum.items.Count == 0)
        {
            return;
        }
        Cursor.Current = Cursors.WaitCursor;
        this.FGridModeButton.SetDrawEnabled(false);
        this.FListModeButton.SetDrawEnabled(true);
        AppSettings.GetInstance().SetValue("SmartArrangeMode", StringTable.GetString(-955868351));

        this.ShowAlbum(this.CurrentAlbum);
        ResetRefreshTimer();
        Cursor.Current = Cursors.Default;
    }
    /// <summary>
    /// Mirror of FSetGridMode, storing the list value instead.
    /// </summary>
    private void FSetListMode(object sender, EventArgs e)
    {
        if (CurrentAlbum == null || this.CurrentAlbum.items == null || this.CurrentAlbum.items.Count == 0)
        {
            return;
        }
        Cursor.Current = Cursors.WaitCursor;
        this.FGridModeButton.SetDrawEnabled(true);
        this.FListModeButton.SetDrawEnabled(false);
        AppSettings.GetInstance().SetValue("SmartArrangeMode", StringTable.GetString(-955868336));
        this.ShowAlbum(this.CurrentAlbum);
        ResetRefreshTimer();
        Cursor.Current = Cursors.Default;
    }
    /// <summary>
    /// Uses the same option and splash checks as FRunExternalProgram. It also refuses items whose
    /// attribute equals the fixed value, then hands the editor's row to MainForm and shows it.
    /// </summary>
    private void FOpenEditor(object sender, EventArgs e)
    {
        if (CurrentAlbum == null || SelectedThumbnail == null)
        {
            return;
        }
        if (this.CurrentAlbum.name == StringTable.GetString(-955874216))
        {
            ((FavoriteAlbum)CurrentAlbum).AppendStatusOptions(this.SelectedThumbnail.GetItem());
            ((FavoriteAlbum)CurrentAlbum).RemoveForeignStatusOptions();
        }
        if (CurrentAlbum.statusOptions != null && CurrentAlbum.statusOptions.Count > 1)
        {
            ItemPickerForm.GetInstance().ShowPicker(CurrentAlbum);
            if (ItemPickerForm.GetInstance().Cancelled)
            {
                return;
            }
        }
        if (this.SelectedThumbnail.GetItem().GetAttributeValue(StringTable.GetString(-955868378)) == StringTable.GetString(-955871779))
        {
            DialogHelper.Show(StringTable.GetString(-955871942), StringTable.GetString(-955868367), DialogHelper.MessageKind.Notice);
            return;
        }
        ActionRequest request = new ActionRequest(CurrentAlbum, this.SelectedThumbnail.GetItem());
        if (!SplashForm.ShowSplash(StringTable.GetString(-955868474), request))
        {
            return;
        }
        if (this.SelectedThumbnail.GetItem().DetailText.Trim() == string.Empty)
        {
            DialogHelper.Show(StringTable.GetString(-955871942), StringTable.GetString(-955868456), DialogHelper.MessageKind.Notice);
            return;
        }
        ItemEditor editor = new ItemEditor(this.CurrentAlbum, this.SelectedThumbnail.GetItem());
        MainForm.GetInstance().AddPreview(editor.Row);
        MainForm.GetInstance().Show();
    }
    private void ImageBrowserForm_Deactivate(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// AutoScrollPosition is reported as negative offsets; Math.Abs stores them as positive
    /// distances.
    /// </summary>
    public void CaptureScrollOffset()
    {
        FScrollOffset = new Point((int)Math.Abs(this.ThumbnailPanel.AutoScrollPosition.X), (int)Math.Abs(this.ThumbnailPanel.AutoScrollPosition.Y));
    }
    /// <summary>
    /// Each activation opens a ZoomViewer with the last saved scroll offset.
    /// </summary>
    private void ImageBrowserForm_Activated(object sender, EventArgs e)
    {
        new ZoomViewer(this, FScrollOffset);
    }
    private void ThumbnailPanel_GotFocus(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Finds current by its place in the panel's Controls collection and moves step places forward,
    /// clamped to the last child; for example, 7 children, current at 5 and step 3 give index 6.
    /// With no selection, it returns the first child when there is more than one child and the
    /// first is not a PictureBox. It returns null when current is not in the panel.
    /// </summary>
    private PreviewControlBase FNextItem(PreviewControlBase current, int step)
    {
        PreviewControlBase result = null;
        if (current == null && this.ThumbnailPanel.Controls.Count > 1 &&
            this.ThumbnailPanel.Controls[0].GetType() != typeof(PictureBox))
        {
            result = ((PreviewControlBase)(this.ThumbnailPanel.Controls[0]));
            return result;
        }
        for (int index = 0; index < this.ThumbnailPanel.Controls.Count; index++)
        {
            if (this.ThumbnailPanel.Controls[index] == current)
            {
                index = index + step;
                if (index >= this.ThumbnailPanel.Controls.Count)
                {
                    index = this.ThumbnailPanel.Controls.Count - 1;
                }
                result = ((PreviewControlBase)(this.ThumbnailPanel.Controls[index]));
                break;
            }
        }
        return (result);
    }
    /// <summary>
    /// Mirror of FNextItem that moves backward and clamps at index 0.
    /// </summary>
    private PreviewControlBase FPreviousItem(PreviewControlBase current, int step)
    {
        PreviewControlBase result = null;
        if (current == null && this.ThumbnailPanel.Controls.Count > 1 &&
            this.ThumbnailPanel.Controls[0].GetType() != typeof(PictureBox))
        {
            result = ((PreviewControlBase)(this.ThumbnailPanel.Controls[0]));
            return result;
        }
        for (int index = 0; index < this.ThumbnailPanel.Controls.Count; index++)
        {
            if (this.ThumbnailPanel.Controls[index] == current)
            {
                index = index - step;
                if (index <= -1)
                {
                    index = 0;
                }
                result = ((PreviewControlBase)(this.ThumbnailPanel.Controls[index]));
                break;
            }
        }
        return (result);
    }

    /// <summary>
    /// Up and Down move by one row: 1 item in list mode, FColumns items in grid mode. Left and
    /// Right step by one item, in grid mode only. A selection that ends up outside the view is then
    /// scrolled into view.
    /// </summary>
    private void ImageBrowserForm_KeyDown(Object sender, KeyEventArgs e)
    {
        PreviewControlBase above;
        if (e.KeyCode == Keys.Up)
        {
            above = null;
            if (!this.FSmartArrange)
            {
                above = FPreviousItem(SelectedThumbnail, 1);
            }
            else
            {
                above = FPreviousItem(SelectedThumbnail, this.FColumns);
            }
            if (above == null)
            {
                return;
            }
            above.SelectTile();
            // In smooth mode, scrolling by -Top puts the tile's top edge at 0. In AutoScroll mode,
            // the position moves up by one tile height.
            if (above.Top < 0)
            {
                if (this.UseSmoothScroll)
                {
                    this.FScrollBy(-above.Top);
                    ResetRefreshTimer();
                }
                else
                {
                    this.ThumbnailPanel.AutoScrollPosition = new Point(0, (int)Math.Abs(this.ThumbnailPanel.AutoScrollPosition.Y) - above.Height);
                }
            }
        }
        PreviewControlBase below;
        if (e.KeyCode == Keys.Down)
        {
            below = null;
            if (!this.FSmartArrange)
            {
                below = FNextItem(SelectedThumbnail, 1);
            }
            else
            {
                below = FNextItem(SelectedThumbnail, this.FColumns);
            }
            if (below == null)
            {
                return;
            }
            below.SelectTile();
            // In smooth mode, the negative distance lines up the tile's bottom with the panel's
            // bottom: panel 262, top 230 and height 74 give 262 - 304 = -42.
            if (below.Top + below.Height > this.ThumbnailPanel.Height)
            {
                if (this.UseSmoothScroll)
                {
                    this.FScrollBy(this.ThumbnailPanel.Height - (below.Top + below.Height));
                    ResetRefreshTimer();
                }
                else
                {
                    this.ThumbnailPanel.AutoScrollPosition = new Point(0, (int)Math.Abs(this.ThumbnailPanel.AutoScrollPosition.Y) + below.Height);
                }
            }
        }
        PreviewControlBase left;
        if (e.KeyCode == Keys.Left && this.FSmartArrange)
        {
            left = FPreviousItem(SelectedThumbnail, 1);
            if (left == null)
            {
                return;
            }
            left.SelectTile();
            if (left.Top < 0)
            {
                if (this.UseSmoothScroll)
                {
                    this.FScrollBy(-left.Top);
                    ResetRefreshTimer();
                }
                else
                {
                    this.ThumbnailPanel.AutoScrollPosition = new Point(0, (int)Math.Abs(this.ThumbnailPanel.AutoScrollPosition.Y) - left.Height);
                }
            }
        }
        PreviewControlBase right;
        if (e.KeyCode == Keys.Right && this.FSmartArrange)
        {
            right = this.FNextItem(SelectedThumbnail, 1);
            if (right == null)
            {
                return;
            }
            right.SelectTile();
            if (right.Top + right.Height > this.ThumbnailPanel.Height)
            {
                if (this.UseSmoothScroll)
                {
                    this.FScrollBy(this.ThumbnailPanel.Height - (right.Top + right.Height));
                    ResetRefreshTimer();
                }
                else
                {
                    this.ThumbnailPanel.AutoScrollPosition = new Point(0, (int)Math.Abs(this.ThumbnailPanel.AutoScrollPosition.Y) + right.Height);
                }
            }
        }
    }

    /// <summary>
    /// Both anchors are stored in panel coordinates, so presses on tiles and on the bare panel
    /// compare alike.
    /// </summary>
    public void OnMouseDown(Object sender, MouseEventArgs e)
    {
        e = this.FConvertFormMouseLocation(sender, e);
        this.FDown = new Point(e.X, e.Y);
        this.FDownMove = new Point(e.X, e.Y);
    }

    /// <summary>
    /// A horizontal travel of more than 100 pixels is a swipe: leftward (dx &lt; 0) goes to the
    /// next page and rightward to the previous one. Swipes are ignored in the favorites album, and
    /// rightward swipes are ignored on page 1. A vertical release of more than 10 pixels in smooth
    /// mode restarts the idle timer.
    /// </summary>
    public void OnMouseUp(Object sender, MouseEventArgs e)
    {
        e = this.FConvertFormMouseLocation(sender, e);
        int dx = e.X - this.FDownMove.X;
        int dy = e.Y - this.FDownMove.Y;
        if (Math.Abs(dx) > this.FSwipeThreshold)
        {
            if (CurrentAlbum.name == StringTable.GetString(-955874216) || (this.Paging.Page == 1 && dx > 0))
            {
                return;
            }
            if (dx < 0)
            {
                FNextPage(this, new EventArgs());
            }
            else
            {
                FPreviousPage(this, new EventArgs());
            }
        }
        if (Math.Abs(dy) > 10 && this.UseSmoothScroll)
        {
            ResetRefreshTimer();
        }
    }
    /// <summary>
    /// Locked stays true only while this handler's own scroll runs FScrollBy, which calls MoveBy on
    /// the bar.
    /// </summary>
    private void FScrollBarMoved(object sender, int distance)
    {
        FScrollBar.Locked = true;
        this.FScrollBy(distance);
        FScrollBar.Locked = false;
        ResetRefreshTimer();
    }
    private void FScrollBarPaged(object sender, int pages)
    {
        // The page count is converted to pixels by multiplying by the panel height.
        this.FScrollBy(this.ThumbnailPanel.Height * pages);
        ResetRefreshTimer();
    }
    /// <summary>
    /// Moves all panel children by distance pixels; positive values move content down. It first
    /// clamps so the bottom control never rises above the panel's bottom and the first item never
    /// drops below 0. For example, panel 262, footer top 300, height 40 and distance -100 give 240
    /// &lt; 262, so distance becomes 262 - 340 = -78.
    /// </summary>
    private void FScrollBy(int distance)
    {
        PreviewControlBase bottom = this.ThumbnailPanel.Controls.Contains(this.FFooter) ? this.FFooter : this.FLastItem;
        if (bottom.topPosition + bottom.Height + distance < this.ThumbnailPanel.Height)
        {
            distance = this.ThumbnailPanel.Height - (bottom.topPosition + bottom.Height);
        }
        else if (this.FFirstItem.topPosition + distance > 0)
        {
            distance = -this.FFirstItem.topPosition;
        }
        foreach (PreviewControlBase cell in this.ThumbnailPanel.Controls)
        {
            // topPosition always gets the full shift. Top is written only for controls that end
            // within 10 pixels of the view or past it in the direction of travel, so controls left
            // far outside are not moved until they come back in range.
            int disp = 10;
            int top = cell.topPosition + distance;
            cell.topPosition = cell.topPosition + distance;
            if (distance > 0)
            {
                if (top + cell.Height + disp >= 0)
                {
                    cell.Top = cell.topPosition;
                }
            }
            else if (distance < 0)
            {
                if (top - disp < this.ThumbnailPanel.Height)
                {
                    cell.Top = cell.topPosition;
                }
            }
        }
        // The bar moves by the clamped distance, so it stays in step with the content.
        FScrollBar.MoveBy(distance);
    }
    /// <summary>
    /// Dragging scrolls only when the custom bar is active and smooth mode is on. FDown moves after
    /// each applied step, so the content follows the pointer in steps of more than 5 pixels.
    /// </summary>
    public void OnMouseMove(Object sender, MouseEventArgs e)
    {
        if (!this.FScrollBar.IsActive())
        {
            return;
        }
        e = this.FConvertFormMouseLocation(sender, e);
        int dy = e.Y - this.FDown.Y;
        if (Math.Abs(dy) > this.FDragThreshold && this.UseSmoothScroll)
        {
            this.FDown = new Point(e.X, e.Y);
            this.FScrollBy(dy);
            this.ThumbnailPanel.Refresh();
        }
    }
    /// <summary>
    /// Events raised by a tile carry tile-relative coordinates; adding the tile's Left and Top
    /// converts them to panel coordinates. Only senders whose direct base type is
    /// PreviewControlBase are converted, and the new arguments always report a single left click.
    /// </summary>
    private MouseEventArgs FConvertFormMouseLocation(Object sender, MouseEventArgs args)
    {
        if (sender.GetType().BaseType == typeof(PreviewControlBase))
        {
            PreviewControlBase item = (PreviewControlBase)sender;
            args = new MouseEventArgs(MouseButtons.Left, 1, item.Left + args.X, item.Top + args.Y, 1);
        }
        return args;
    }
    private void FTimer_Tick(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Saves settings, previews and any loaded favorites, then stops the loader and waits 100 ms.
    /// </summary>
    private void ImageBrowserForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
        AppSettings.GetInstance().Save();
        MainForm.GetInstance().SavePreviews();
        MainForm.GetInstance().ClearUnselected();
        if (Favorites != null)
        {
            Favorites.Save();
        }
        if (this.CurrentLoader != null)
        {
            CurrentLoader.Stop();
            System.Threading.Thread.Sleep(100);
        }
    }
    private void FShowFavorites(object sender, EventArgs e)
    {
        // When this setting equals the fixed value, the target is read from the first line of a
        // file in the Programs folder, taking the text between the first pair of double quotes (a
        // line `x "y" z` gives y), and started. Otherwise MainForm is shown with its remote
        // previews.
        if (AppSettings.GetInstance().GetValue(StringTable.GetString(-955868391)) == StringTable.GetString(-955871779))
        {
            String path = Environment.GetFolderPath(Environment.SpecialFolder.Programs) + @"\.Favorites.ee";
            if (!File.Exists(path)) {
                DialogHelper.Show(StringTable.GetString(-955871942), StringTable.GetString(-955868202), DialogHelper.MessageKind.Notice);
                return;
            }
            StreamReader reader = new StreamReader(path, System.Text.Encoding.UTF8);
            String firstLine = reader.ReadLine();
            reader.Close();
            String target;
            target = firstLine.Split('\"')[1];
            System.Diagnostics.Process.Start(target, string.Empty);
            return;
        }
        MainForm.GetInstance().LoadRemotePreviews();
        MainForm.GetInstance().Show();
    }
    /// <summary>
    /// Saves the current profile before the selector opens, then loads the chosen profile and shows
    /// its previews as a new FavoriteAlbum.
    /// </summary>
    private void FOpenFavorites(object sender, EventArgs e)
    {
        if (this.Favorites != null)
        {
            Favorites.Save();
        }
        ProfileSelectorForm.GetInstance().ShowSelector();
        if (ProfileSelectorForm.GetInstance().Cancelled)
        {
            return;
        }
        System.Threading.Thread.Sleep(1);
        FLoadFavorite(ProfileSelectorForm.GetInstance().SelectedName);
        FavoriteAlbum album = new FavoriteAlbum();
        album.items = Favorites.Previews;
        this.ShowAlbum(album);
        ResetRefreshTimer();
    }
    /// <summary>
    /// The object returned by Load replaces the instance. Switching to another name saves the old
    /// profile first; the same name keeps the loaded one.
    /// </summary>
    private void FLoadFavorite(String name)
    {
        if (this.Favorites == null)
        {
            this.Favorites = new SYTANO.WebSiteUtil.FavoriteXml(name);
            this.Favorites = this.Favorites.Load();
            return;
        }
        if (this.Favorites.name != name)
        {
            this.Favorites.Save();
            this.Favorites = new SYTANO.WebSiteUtil.FavoriteXml(name);
            this.Favorites = this.Favorites.Load();
        }
    }
    private void FAddFavorite(object sender, EventArgs e)
    {
        if (CurrentAlbum == null || SelectedThumbnail == null)
        {
            return;
        }
        // Centres the selector over this form before showing it.
        ProfileSelectorForm.GetInstance().Left = this.Width / 2 - ProfileSelectorForm.GetInstance().Width / 2;
        ProfileSelectorForm.GetInstance().Top = this.Height / 2 - ProfileSelectorForm.GetInstance().Height / 2;
        ProfileSelectorForm.GetInstance().ShowSelector();
        if (ProfileSelectorForm.GetInstance().Cancelled)
        {
            return;
        }
        FLoadFavorite(ProfileSelectorForm.GetInstance().SelectedName);
        this.Favorites.AddPreview(this.SelectedThumbnail.GetItem(), this.CurrentAlbum);
    }
    private void FDeleteFavorite(object sender, EventArgs e)
    {
        if (CurrentAlbum == null || SelectedThumbnail == null)
        {
            return;
        }
        // After confirmation, the item is removed from the loaded profile's previews and the
        // favorites album is rebuilt from what remains.
        if (DialogHelper.Show(StringTable.GetString(-955868276),
                 StringTable.GetString(-955868262), DialogHelper.MessageKind.Question))
        {
            this.Favorites.Previews.Remove(this.SelectedThumbnail.GetItem());
            FavoriteAlbum album = new FavoriteAlbum();
            album.items = Favorites.Previews;
            this.ShowAlbum(album);
            ResetRefreshTimer();
        }
    }
    private void FBackground_Paint(object sender, PaintEventArgs e)
    {
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Lays out the scroll bar on the right, the tool panel at the bottom and the thumbnail panel
    /// in the remaining space. The panel's mouse events drive dragging and swiping, and KeyPreview
    /// lets the form receive arrow keys before the focused child.
    /// </summary>
    private void InitializeComponent()
    {
        this.ThumbnailPanel = new System.Windows.Forms.Panel();
        this.FBackground = new System.Windows.Forms.PictureBox();
        this.FTimer = new System.Windows.Forms.Timer();
        this.FScrollBar = new ThumbScrollBar();
        this.FToolPanel = new PreviewPanel();
        this.FDeleteFavoriteButton = new ImageButton();
        this.FEditButton = new ImageButton();
        this.FRunButton = new ImageButton();
        this.FAddFavoriteButton = new ImageButton();
        this.FGridModeButton = new ImageButton();
        this.FOpenFavoritesButton = new ImageButton();
        this.FFavoritesButton = new ImageButton();
        this.FOverlayButton = new ImageButton();
        this.FListModeButton = new ImageButton();
        this.FCatalogButton = new ImageButton();
        this.FPageLabel = new PageLabel();
        this.ThumbnailPanel.SuspendLayout();
        this.FToolPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // ThumbnailPanel
        // 
        this.ThumbnailPanel.BackColor = System.Drawing.Color.Black;
        this.ThumbnailPanel.Controls.Add(this.FBackground);
        this.ThumbnailPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.ThumbnailPanel.Location = new System.Drawing.Point(0, 0);
        this.ThumbnailPanel.Name = StringTable.GetString(-955869118);
        this.ThumbnailPanel.Size = new System.Drawing.Size(240, 262);
        this.ThumbnailPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
        this.ThumbnailPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
        this.ThumbnailPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
        this.ThumbnailPanel.GotFocus += new System.EventHandler(this.ThumbnailPanel_GotFocus);
        // 
        // FBackground
        // 
        this.FBackground.Dock = System.Windows.Forms.DockStyle.Fill;
        this.FBackground.Location = new System.Drawing.Point(0, 0);
        this.FBackground.Name = StringTable.GetString(-955869102);
        this.FBackground.Size = new System.Drawing.Size(240, 262);
        this.FBackground.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.FBackground.Paint += new System.Windows.Forms.PaintEventHandler(this.FBackground_Paint);
        // 
        // FTimer
        // 
        this.FTimer.Interval = 750;
        this.FTimer.Tick += new System.EventHandler(this.FTimer_Tick);
        // 
        // FScrollBar
        // 
        this.FScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
        this.FScrollBar.Location = new System.Drawing.Point(229, 0);
        this.FScrollBar.Name = StringTable.GetString(-955869141);
        this.FScrollBar.Size = new System.Drawing.Size(11, 262);
        this.FScrollBar.TabIndex = 1;
        this.FScrollBar.SetActive(false);
        // 
        // FToolPanel
        // 
        this.FToolPanel.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
        this.FToolPanel.Controls.Add(this.FDeleteFavoriteButton);
        this.FToolPanel.Controls.Add(this.FEditButton);
        this.FToolPanel.Controls.Add(this.FRunButton);
        this.FToolPanel.Controls.Add(this.FAddFavoriteButton);
        this.FToolPanel.Controls.Add(this.FGridModeButton);
        this.FToolPanel.Controls.Add(this.FOpenFavoritesButton);
        this.FToolPanel.Controls.Add(this.FFavoritesButton);
        this.FToolPanel.Controls.Add(this.FOverlayButton);
        this.FToolPanel.Controls.Add(this.FListModeButton);
        this.FToolPanel.Controls.Add(this.FCatalogButton);
        this.FToolPanel.Controls.Add(this.FPageLabel);
        this.FToolPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.FToolPanel.Location = new System.Drawing.Point(0, 262);
        this.FToolPanel.Name = StringTable.GetString(-955869128);
        this.FToolPanel.Size = new System.Drawing.Size(240, 32);
        // 
        // FDeleteFavoriteButton
        // 
        this.FDeleteFavoriteButton.Location = new System.Drawing.Point(0, 0);
        this.FDeleteFavoriteButton.Name = StringTable.GetString(-955869164);
        this.FDeleteFavoriteButton.Size = new System.Drawing.Size(27, 23);
        this.FDeleteFavoriteButton.TabIndex = 11;
        this.FDeleteFavoriteButton.Click += new System.EventHandler(this.FDeleteFavorite);
        // 
        // FEditButton
        // 
        this.FEditButton.Location = new System.Drawing.Point(0, 0);
        this.FEditButton.Name = StringTable.GetString(-955868959);
        this.FEditButton.Size = new System.Drawing.Size(27, 23);
        this.FEditButton.TabIndex = 10;
        this.FEditButton.Click += new System.EventHandler(this.FOpenEditor);
        // 
        // FRunButton
        // 
        this.FRunButton.Location = new System.Drawing.Point(0, 0);
        this.FRunButton.Name = StringTable.GetString(-955868932);
        this.FRunButton.Size = new System.Drawing.Size(27, 23);
        this.FRunButton.TabIndex = 9;
        this.FRunButton.Click += new System.EventHandler(this.FRunExternalProgram);
        // 
        // FAddFavoriteButton
        // 
        this.FAddFavoriteButton.Location = new System.Drawing.Point(0, 0);
        this.FAddFavoriteButton.Name = StringTable.GetString(-955868983);
        this.FAddFavoriteButton.Size = new System.Drawing.Size(27, 23);
        this.FAddFavoriteButton.TabIndex = 8;
        this.FAddFavoriteButton.Click += new System.EventHandler(this.FAddFavorite);
        // 
        // FGridModeButton
        // 
        this.FGridModeButton.Location = new System.Drawing.Point(0, 0);
        this.FGridModeButton.Name = StringTable.GetString(-955868966);
        this.FGridModeButton.Size = new System.Drawing.Size(27, 23);
        this.FGridModeButton.TabIndex = 7;
        this.FGridModeButton.Click += new System.EventHandler(this.FSetGridMode);
        // 
        // FOpenFavoritesButton
        // 
        this.FOpenFavoritesButton.Location = new System.Drawing.Point(0, 0);
        this.FOpenFavoritesButton.Name = StringTable.GetString(-955869007);
        this.FOpenFavoritesButton.Size = new System.Drawing.Size(27, 23);
        this.FOpenFavoritesButton.TabIndex = 6;
        this.FOpenFavoritesButton.Click += new System.EventHandler(this.FOpenFavorites);
        // 
        // FFavoritesButton
        // 
        this.FFavoritesButton.Location = new System.Drawing.Point(0, 0);
        this.FFavoritesButton.Name = StringTable.GetString(-955869044);
        this.FFavoritesButton.Size = new System.Drawing.Size(27, 23);
        this.FFavoritesButton.TabIndex = 5;
        this.FFavoritesButton.Click += new System.EventHandler(this.FShowFavorites);
        // 
        // FOverlayButton
        // 
        this.FOverlayButton.Location = new System.Drawing.Point(0, 0);
        this.FOverlayButton.Name = StringTable.GetString(-955869026);
        this.FOverlayButton.Size = new System.Drawing.Size(27, 23);
        this.FOverlayButton.TabIndex = 4;
        this.FOverlayButton.Click += new System.EventHandler(this.FShowOverlay);
        // 
        // FListModeButton
        // 
        this.FListModeButton.Location = new System.Drawing.Point(0, 0);
        this.FListModeButton.Name = StringTable.GetString(-955868811);
        this.FListModeButton.Size = new System.Drawing.Size(27, 23);
        this.FListModeButton.TabIndex = 3;
        this.FListModeButton.Click += new System.EventHandler(this.FSetListMode);
        // 
        // FCatalogButton
        // 
        this.FCatalogButton.Location = new System.Drawing.Point(0, 0);
        this.FCatalogButton.Name = StringTable.GetString(-955868863);
        this.FCatalogButton.Size = new System.Drawing.Size(27, 23);
        this.FCatalogButton.TabIndex = 1;
        this.FCatalogButton.Click += new System.EventHandler(this.FShowCatalog);
        // 
        // FPageLabel
        // 
        this.FPageLabel.Location = new System.Drawing.Point(33, 2);
        this.FPageLabel.Name = StringTable.GetString(-955868846);
        this.FPageLabel.Size = new System.Drawing.Size(26, 23);
        this.FPageLabel.TabIndex = 0;
        // 
        // ImageBrowserForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
        this.ClientSize = new System.Drawing.Size(240, 294);
        this.Controls.Add(this.FScrollBar);
        this.Controls.Add(this.ThumbnailPanel);
        this.Controls.Add(this.FToolPanel);
        this.KeyPreview = true;
        this.MinimizeBox = false;
        this.Name = StringTable.GetString(-955868886);
        this.Text = "OneTips";
        this.Deactivate += new System.EventHandler(this.ImageBrowserForm_Deactivate);
        this.Load += new System.EventHandler(this.ImageBrowserForm_Load);
        this.Activated += new System.EventHandler(this.ImageBrowserForm_Activated);
        this.Closing += new System.ComponentModel.CancelEventHandler(this.ImageBrowserForm_Closing);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ImageBrowserForm_KeyDown);
        this.ThumbnailPanel.ResumeLayout(false);
        this.FToolPanel.ResumeLayout(false);
        this.ResumeLayout(false);

    }

}
