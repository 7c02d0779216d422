/*
 * A reusable single-instance form where the user picks a catalog source, an editing mode, a list
 * item, a filter, an edition name and a page index, then launches a request and hands the result
 * to the image browser. On Load, LoadItems binds CatalogBox and selects the first source. That
 * selection raises LoadOeuvres, which sets SelectedCatalog, binds the lists, builds the campaign
 * label and picks a cover picture. EditingChanged swaps the visible inputs when the mode radio
 * changes. btnOK_Click reads the selections and the shared _iIndex, runs the request behind a
 * splash screen and, if items came back, shows them in ImageBrowserForm.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.IO;
using System.Reflection;

public sealed class CatalogForm : Form
{

    #region Variables privées

    // appareil en cours
    string _sDevice;

    // Index courant sur les images
    int _iIndex = 1;

    /// <summary>
    /// Stays null until LoadOeuvres runs, so EditingChanged and btnOK_Click return early while no
    /// catalog is selected.
    /// </summary>
    public SourceBase SelectedCatalog;
    /// <summary>
    /// Created on the first GetInstance call and returned on later calls, so selections and the
    /// index persist between showings.
    /// </summary>
    private static CatalogForm _frmSelectOeuvre = null;

    private IContainer components = null;
    private PictureBox pictureBox1;
    private Panel panelSaisie;
    private ImageButton2 btnMoins;
    private ImageButton2 btnPlus;
    private ImageButton2 btnOK;
    public ComboBox ItemList;
    private RadioButton radioOnTheSpot;
    public ComboBox CatalogBox;
    private RadioButton radioChezl_User;
    private Label lblEdition;
    private Label txtboxIndex;
    private Label lblClub;
    private Label lblIndex;
    private Label lblOeuvre;
    private Label lblUser;
    public ComboBox FilterList;
    private TextBox txtboxEditing;
    private Label lblLieu;
    private MainMenu mainMenu1;
    private MenuItem menuItemAnnuler;
    private MenuItem menuItemValider;
    private Panel panelImage;
    private InputPanel inputPanel1;
    private Label lblCommapagne;
    private Label lblCampagnes;

    #endregion

    /// <summary>
    /// Constructeur
    /// </summary>
    public CatalogForm()
    {
        //
        // requis pour la prise en charge du Concepteur Windows Form
        //
        InitializeComponent();

        // On récupère le modèle de l'appareil
        _sDevice = AppSettings.GetInstance().GetModeleAppareil();

        // Below 260 pixels, the image panel under the 141-pixel input panel is small, so the cover
        // is stretched to fit rather than centred.
        if (this.Height < 260)
        {
            pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
        }
    }

    /// <summary>
    /// Retourne le singleton de formulaire de sélection d'oeuvres
    /// </summary>
    /// <returns></returns>
    public static CatalogForm GetInstance()
    {
        if (_frmSelectOeuvre == null)
        {
            _frmSelectOeuvre = new CatalogForm();
        }
        return _frmSelectOeuvre;
    }

    /// <summary>
    /// Charge la combo des oeuvres 
    /// </summary>
    private void LoadOeuvres(object sender, EventArgs e)
    {
        // Also raised by LoadItems when it programmatically selects index 0.
        SelectedCatalog = (SourceBase)CatalogBox.SelectedItem;


        // The same mode rule as EditingChanged applies: on-the-spot lists categories, user mode
        // lists sortOptions.
        if (radioOnTheSpot.Checked)
        {
            ItemList.DataSource = SelectedCatalog.categories;
        }
        else
        {
            ItemList.DataSource = SelectedCatalog.sortOptions;
        }

        FilterList.DataSource = SelectedCatalog.genreOptions;
        // Both radios share panelSaisie, so checking the user radio unchecks on-the-spot and
        // raises EditingChanged, which rebinds ItemList to sortOptions.
        if (SelectedCatalog.userModeOnly)
        {
            radioOnTheSpot.Enabled = false;
            radioChezl_User.Checked = true;
        }
        else
        {
            radioOnTheSpot.Enabled = true;
        }
        lblCommapagne.Text = string.Empty;

        string namesCampagnes = string.Empty;
        string[] nameSplit;

        foreach (NamedValue campagneItem in SelectedCatalog.statusOptions)
        {
            // A campaign name is the text before the first space of each status value: "Spring A",
            // "Spring B" and "Autumn" yield "Spring", "Spring" and "Autumn".
            nameSplit = campagneItem.Value.Split(' ');
            var campagneName = nameSplit[0];
            // The leading " | " lets the first name match as a whole token. In the example,
            // "Spring | " is added, the second "Spring" is found and skipped, and the result is
            // "Spring | Autumn | ".
            if ((" | " + namesCampagnes).IndexOf(" | " + campagneName + " | ") == -1)
            {
                namesCampagnes += campagneName + " | ";
            }
        }
        // Removes the final "| ", leaving "Spring | Autumn " with its space.
        if (namesCampagnes.Length >= 2)
        {
            namesCampagnes = namesCampagnes.Substring(0, namesCampagnes.Length - 2);
        }
        lblCommapagne.Text = namesCampagnes;

        // Any failure in the lookup or the decoding leaves the previous picture unchanged, and the
        // index reset below still runs.
        try
        {
            Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();

            // An embedded GIF named after the lowercased catalog name takes precedence over the
            // catalog's icon. If neither exists, the picture is cleared.
            Stream _Stream = assembly.GetManifestResourceStream("SYTANO.signature" + SelectedCatalog.name.ToLower() + ".gif");
            if (_Stream != null)
            {
                var _couverture = new Bitmap(_Stream);
                pictureBox1.Image = _couverture;
            }
            else if (SelectedCatalog.icon != null)
            {
                pictureBox1.Image = SelectedCatalog.icon;
            }
            else
            {
                pictureBox1.Image = null;
            }
        }
        catch
        {

        }
        // Each newly selected catalog starts again at page 1.
        _iIndex = 1;
        this.txtboxIndex.Text = _iIndex.ToString();
    }

    /// <summary>
    /// On recharge les IHM des oeuvres et leur couvertures
    /// </summary>
    private void LoadItems(object sender, EventArgs e)
    {
        // When no sources are enabled, nothing is selected, LoadOeuvres never runs and
        // SelectedCatalog stays null.
        CatalogBox.DataSource = SourceBase.GetEnabledSources();

        // si la liste n'est pas vide on prend la premiere campagne par défaut
        if (CatalogBox.Items.Count > 0)
        {
            CatalogBox.SelectedIndex = 0;
        }
    }

    private void FormSelectOeuvre_KeyDown(object sender, KeyEventArgs e)
    {
    }

    private void btnPlus_Click(object sender, EventArgs e)
    {
        // There is no upper limit.
        _iIndex = _iIndex + 1;
        this.txtboxIndex.Text = _iIndex.ToString();
    }


    private void btnMoins_Click(object sender, EventArgs e)
    {
        // Keeps the index at 1 or above.
        if (_iIndex > 1)
        {
            _iIndex = _iIndex - 1;
        }
        this.txtboxIndex.Text = _iIndex.ToString();
    }

    /// <summary>
    /// Sets the index directly, without the lower bound of 1 that btnMoins_Click keeps.
    /// </summary>
    public void SetPageNumber(int page)
    {
        _iIndex = page;
        this.txtboxIndex.Text = _iIndex.ToString();
    }

    private void EditingChanged(object sender, EventArgs e)
    {
        // The place filter and the user-name box occupy the same spot, and only the one for the
        // current mode is shown.
        lblLieu.Visible = this.radioOnTheSpot.Checked;
        FilterList.Visible = this.radioOnTheSpot.Checked;

        lblUser.Visible = !this.radioOnTheSpot.Checked;
        txtboxEditing.Visible = !this.radioOnTheSpot.Checked;
                
        // An empty catalogue list leaves SelectedCatalog null, with no lists to bind.
        if (SelectedCatalog == null)
        {
            return;
        }
        if (this.radioOnTheSpot.Checked)
        {
            ItemList.DataSource = SelectedCatalog.categories;
        }
        else
        {
            ItemList.DataSource = SelectedCatalog.sortOptions;
        }
    }

    /// <summary>
    /// Hiding instead of closing keeps the single instance usable for the next GetInstance call.
    /// </summary>
    private void menuItemAnnuler_Click(object sender, EventArgs e)
    {
        this.Hide();
    }

    private void txtboxEditing_GotFocus(object sender, EventArgs e)
    {
        // The soft keyboard is enabled only while the edition-name box has focus.
        inputPanel1.Enabled = true;
    }

    private void txtboxEditing_LostFocus(object sender, EventArgs e)
    {
        inputPanel1.Enabled = false;
    }

    private void txtboxEditing_KeyDown(object sender, KeyEventArgs e)
    {
    }

    private void txtboxEditing_KeyUp(object sender, KeyEventArgs e)
    {
        // Pressing Enter in the edition-name box acts as OK.
        if (e.KeyCode == Keys.Enter)
        {
            btnOK_Click(this, new System.EventArgs());
        }
    }

    /// <summary>
    /// The OK menu item is wired to this method too.
    /// </summary>
    private void btnOK_Click(object sender, EventArgs e)
    {
        if (SelectedCatalog == null)
        {
            return;
        }
        inputPanel1.Enabled = false;
        string siteCode = string.Empty;
        string siteSuppCode = string.Empty;

        string siteEditName = this.txtboxEditing.Text;

        if (ItemList.SelectedIndex != -1)
        {
            siteCode = ((NamedValue)this.ItemList.SelectedItem).Id;
        }
        if (this.FilterList.SelectedIndex != -1)
        {
            siteSuppCode = ((NamedValue)this.FilterList.SelectedItem).Id;
        }
        // On-the-spot mode sends the filter code and drops the edition name. User mode drops the
        // filter code and requires a name.
        if (radioOnTheSpot.Checked)
        {
            siteEditName = string.Empty;
        }
        else
        {
            siteSuppCode = string.Empty;
            if (siteEditName == string.Empty)
            {
                DialogHelper.Show("Calculs écarts...", "Nom d'édition non renseigné !", DialogHelper.MessageKind.Ok);
                return;
            }
        }

        // The paging state is captured before the reset and the request, and it reaches the
        // browser only when items come back.
        PageState paging = new PageState(siteEditName, _iIndex, siteCode, siteSuppCode);



        // All sources are reset before the new request is made.
        SourceBase.ResetAll();

        ConfirmRequest request = new ConfirmRequest(SelectedCatalog, siteEditName, _iIndex, siteCode, siteSuppCode);
        // If the splash returns false, the form stays open with its inputs unchanged.
        if (!SplashForm.ShowSplash("Calculs écarts...", request))
        {
            return;
        }



        // The items are filled by the request. When it returns none, a message is shown and the
        // form stays open.
        if (SelectedCatalog.items.Count != 0)
        {
            ImageBrowserForm.GetInstance().Paging = paging;
            ImageBrowserForm.GetInstance().ShowAlbum(SelectedCatalog);
            // Collection and finalizers run after the album is shown and before its refresh timer
            // restarts.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            ImageBrowserForm.GetInstance().ResetRefreshTimer();
            this.Hide();
            return;
        }

        DialogHelper.Show("Calculs écarts...", "Aucun Duel", DialogHelper.MessageKind.Ok);
    }

    /// <summary>
    /// Leaving this empty means the base method is never called, so Paint handlers on this form are
    /// not raised.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e) { }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Docks panelSaisie at the top with a height of 141 pixels and lets panelImage fill the rest.
    /// Wires Load to LoadItems, CatalogBox to LoadOeuvres, the on-the-spot radio to EditingChanged,
    /// and both the OK button and the OK menu item to btnOK_Click.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CatalogForm));
        this.pictureBox1 = new PictureBox();
        this.panelSaisie = new Panel();
        this.lblCommapagne = new Label();
        this.lblCampagnes = new Label();
        this.btnMoins = new ImageButton2();
        this.btnPlus = new ImageButton2();
        this.btnOK = new ImageButton2();
        this.ItemList = new ComboBox();
        this.radioOnTheSpot = new RadioButton();
        this.CatalogBox = new ComboBox();
        this.radioChezl_User = new RadioButton();
        this.lblEdition = new Label();
        this.txtboxIndex = new Label();
        this.lblClub = new Label();
        this.lblIndex = new Label();
        this.lblOeuvre = new Label();
        this.txtboxEditing = new TextBox();
        this.lblLieu = new Label();
        this.lblUser = new Label();
        this.FilterList = new ComboBox();
        this.mainMenu1 = new MainMenu();
        this.menuItemAnnuler = new MenuItem();
        this.menuItemValider = new MenuItem();
        this.panelImage = new Panel();
        this.inputPanel1 = new InputPanel();
        this.panelSaisie.SuspendLayout();
        this.panelImage.SuspendLayout();
        this.SuspendLayout();
        // 
        // pictureBox1
        // 
        this.pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.pictureBox1.Location = new Point(13, 17);
        this.pictureBox1.Name = "pictureBox1";
        this.pictureBox1.Size = new Size(212, 97);
        this.pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
        // 
        // panelSaisie
        // 
        this.panelSaisie.BackColor = Color.Black;
        this.panelSaisie.Controls.Add(this.lblCommapagne);
        this.panelSaisie.Controls.Add(this.lblCampagnes);
        this.panelSaisie.Controls.Add(this.btnMoins);
        this.panelSaisie.Controls.Add(this.btnPlus);
        this.panelSaisie.Controls.Add(this.btnOK);
        this.panelSaisie.Controls.Add(this.ItemList);
        this.panelSaisie.Controls.Add(this.radioOnTheSpot);
        this.panelSaisie.Controls.Add(this.CatalogBox);
        this.panelSaisie.Controls.Add(this.radioChezl_User);
        this.panelSaisie.Controls.Add(this.lblEdition);
        this.panelSaisie.Controls.Add(this.txtboxIndex);
        this.panelSaisie.Controls.Add(this.lblClub);
        this.panelSaisie.Controls.Add(this.lblIndex);
        this.panelSaisie.Controls.Add(this.lblOeuvre);
        this.panelSaisie.Controls.Add(this.txtboxEditing);
        this.panelSaisie.Controls.Add(this.lblLieu);
        this.panelSaisie.Controls.Add(this.lblUser);
        this.panelSaisie.Controls.Add(this.FilterList);
        this.panelSaisie.Dock = DockStyle.Top;
        this.panelSaisie.Location = new Point(0, 0);
        this.panelSaisie.Name = "panelSaisie";
        this.panelSaisie.Size = new Size(240, 141);
        // 
        // lblCommapagne
        // 
        this.lblCommapagne.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.lblCommapagne.Font = new Font("Tahoma", 8F, FontStyle.Bold);
        this.lblCommapagne.ForeColor = Color.White;
        this.lblCommapagne.Location = new Point(77, 120);
        this.lblCommapagne.Name = "lblCommapagne";
        this.lblCommapagne.Size = new Size(160, 18);
        // 
        // lblCampagnes
        // 
        this.lblCampagnes.Font = new Font("Tahoma", 8F, FontStyle.Regular);
        this.lblCampagnes.ForeColor = Color.White;
        this.lblCampagnes.Location = new Point(3, 120);
        this.lblCampagnes.Name = "lblCampagnes";
        this.lblCampagnes.Size = new Size(80, 18);
        this.lblCampagnes.Text = "Campagnes :";
        // 
        // btnMoins
        // 
        this.btnMoins.SetNormalImage((Image)resources.GetObject("btnMoins.Image"));
        this.btnMoins.Location = new Point(65, 89);
        this.btnMoins.Name = "btnMoins";
        this.btnMoins.SetPressedImage((Image)resources.GetObject("btnMoins.PressedImage"));
        this.btnMoins.Size = new Size(28, 28);
        this.btnMoins.TabIndex = 199;
        this.btnMoins.Click += new EventHandler(this.btnMoins_Click);
        // 
        // btnPlus
        // 
        this.btnPlus.SetNormalImage((Image)resources.GetObject("btnPlus.Image"));
        this.btnPlus.Location = new Point(129, 89);
        this.btnPlus.Name = "btnPlus";
        this.btnPlus.SetPressedImage((Image)resources.GetObject("btnPlus.PressedImage"));
        this.btnPlus.Size = new Size(28, 28);
        this.btnPlus.TabIndex = 198;
        this.btnPlus.Click += new EventHandler(this.btnPlus_Click);
        // 
        // btnOK
        // 
        this.btnOK.SetNormalImage((Image)resources.GetObject("btnOK.Image"));
        this.btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.btnOK.Location = new Point(208, 89);
        this.btnOK.Name = "btnOK";
        this.btnOK.SetPressedImage((Image)resources.GetObject("btnOK.PressedImage"));
        this.btnOK.Size = new Size(28, 28);
        this.btnOK.TabIndex = 197;
        this.btnOK.Click += new EventHandler(this.btnOK_Click);
        // 
        // ItemList
        // 
        this.ItemList.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.ItemList.BackColor = Color.White;
        this.ItemList.Font = new Font("Tahoma", 8F, FontStyle.Regular);
        this.ItemList.Location = new Point(65, 66);
        this.ItemList.Name = "ItemList";
        this.ItemList.Size = new Size(171, 20);
        this.ItemList.TabIndex = 193;
        // 
        // radioOnTheSpot
        // 
        this.radioOnTheSpot.Checked = true;
        this.radioOnTheSpot.Font = new Font("Tahoma", 7F, FontStyle.Regular);
        this.radioOnTheSpot.ForeColor = Color.White;
        this.radioOnTheSpot.Location = new Point(67, 23);
        this.radioOnTheSpot.Name = "radioOnTheSpot";
        this.radioOnTheSpot.Size = new Size(66, 20);
        this.radioOnTheSpot.TabIndex = 196;
        this.radioOnTheSpot.Text = "Sur place";
        this.radioOnTheSpot.CheckedChanged += new EventHandler(this.EditingChanged);
        // 
        // CatalogBox
        // 
        this.CatalogBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.CatalogBox.BackColor = Color.FromArgb(255, 255, 255);
        this.CatalogBox.Font = new Font("Tahoma", 8F, FontStyle.Regular);
        this.CatalogBox.ForeColor = Color.FromArgb(0, 0, 0);
        this.CatalogBox.Location = new Point(65, 2);
        this.CatalogBox.Name = "CatalogBox";
        this.CatalogBox.Size = new Size(171, 20);
        this.CatalogBox.TabIndex = 191;
        this.CatalogBox.SelectedIndexChanged += new EventHandler(this.LoadOeuvres);
        // 
        // radioChezl_User
        // 
        this.radioChezl_User.Font = new Font("Tahoma", 7F, FontStyle.Regular);
        this.radioChezl_User.ForeColor = Color.White;
        this.radioChezl_User.Location = new Point(149, 23);
        this.radioChezl_User.Name = "radioChezl_User";
        this.radioChezl_User.Size = new Size(59, 20);
        this.radioChezl_User.TabIndex = 195;
        this.radioChezl_User.TabStop = false;
        this.radioChezl_User.Text = "Utilisateur";
        // 
        // lblEdition
        // 
        this.lblEdition.Font = new Font("Tahoma", 8F, FontStyle.Regular);
        this.lblEdition.ForeColor = Color.White;
        this.lblEdition.Location = new Point(3, 25);
        this.lblEdition.Name = "lblEdition";
        this.lblEdition.Size = new Size(62, 13);
        this.lblEdition.Text = "Edition :";
        // 
        // txtboxIndex
        // 
        this.txtboxIndex.Font = new Font("Tahoma", 8F, FontStyle.Bold);
        this.txtboxIndex.ForeColor = Color.White;
        this.txtboxIndex.Location = new Point(99, 97);
        this.txtboxIndex.Name = "txtboxIndex";
        this.txtboxIndex.Size = new Size(24, 20);
        this.txtboxIndex.Text = "1";
        this.txtboxIndex.TextAlign = ContentAlignment.TopRight;
        // 
        // lblClub
        // 
        this.lblClub.Font = new Font("Tahoma", 8F, FontStyle.Regular);
        this.lblClub.ForeColor = Color.White;
        this.lblClub.Location = new Point(3, 66);
        this.lblClub.Name = "lblClub";
        this.lblClub.Size = new Size(63, 20);
        this.lblClub.Text = "Club :";
        // 
        // lblIndex
        // 
        this.lblIndex.Font = new Font("Tahoma", 8F, FontStyle.Regular);
        this.lblIndex.ForeColor = Color.White;
        this.lblIndex.Location = new Point(3, 86);
        this.lblIndex.Name = "lblIndex";
        this.lblIndex.Size = new Size(39, 17);
        this.lblIndex.Text = "Index :";
        // 
        // lblOeuvre
        // 
        this.lblOeuvre.Font = new Font("Tahoma", 8F, FontStyle.Regular);
        this.lblOeuvre.ForeColor = Color.White;
        this.lblOeuvre.Location = new Point(3, 5);
        this.lblOeuvre.Name = "lblOeuvre";
        this.lblOeuvre.Size = new Size(56, 17);
        this.lblOeuvre.Text = "Oeuvre :";
        // 
        // txtboxEditing
        // 
        this.txtboxEditing.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.txtboxEditing.Location = new Point(65, 44);
        this.txtboxEditing.Name = "txtboxEditing";
        this.txtboxEditing.Size = new Size(171, 21);
        this.txtboxEditing.TabIndex = 192;
        this.txtboxEditing.Visible = false;
        this.txtboxEditing.GotFocus += new EventHandler(this.txtboxEditing_GotFocus);
        this.txtboxEditing.KeyDown += new KeyEventHandler(this.txtboxEditing_KeyDown);
        this.txtboxEditing.KeyUp += new KeyEventHandler(this.txtboxEditing_KeyUp);
        this.txtboxEditing.LostFocus += new EventHandler(this.txtboxEditing_LostFocus);
        // 
        // lblLieu
        // 
        this.lblLieu.Font = new Font("Tahoma", 8F, FontStyle.Regular);
        this.lblLieu.ForeColor = Color.White;
        this.lblLieu.Location = new Point(3, 46);
        this.lblLieu.Name = "lblLieu";
        this.lblLieu.Size = new Size(63, 20);
        this.lblLieu.Text = "Lieu :";
        // 
        // lblUser
        // 
        this.lblUser.Font = new Font("Tahoma", 8F, FontStyle.Regular);
        this.lblUser.ForeColor = Color.White;
        this.lblUser.Location = new Point(3, 46);
        this.lblUser.Name = "lblUser";
        this.lblUser.Size = new Size(63, 15);
        this.lblUser.Text = "Utilisateur :";
        this.lblUser.Visible = false;
        // 
        // FilterList
        // 
        this.FilterList.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.FilterList.Font = new Font("Tahoma", 8F, FontStyle.Regular);
        this.FilterList.Location = new Point(65, 45);
        this.FilterList.Name = "FilterList";
        this.FilterList.Size = new Size(171, 20);
        this.FilterList.TabIndex = 194;
        // 
        // mainMenu1
        // 
        this.mainMenu1.MenuItems.Add(this.menuItemAnnuler);
        this.mainMenu1.MenuItems.Add(this.menuItemValider);
        // 
        // menuItemAnnuler
        // 
        this.menuItemAnnuler.Text = "Annuler";
        this.menuItemAnnuler.Click += new EventHandler(this.menuItemAnnuler_Click);
        // 
        // menuItemValider
        // 
        this.menuItemValider.Text = "OK";
        this.menuItemValider.Click += new EventHandler(this.btnOK_Click);
        // 
        // panelImage
        // 
        this.panelImage.BackColor = Color.Black;
        this.panelImage.Controls.Add(this.pictureBox1);
        this.panelImage.Dock = DockStyle.Fill;
        this.panelImage.Location = new Point(0, 141);
        this.panelImage.Name = "panelImage";
        this.panelImage.Size = new Size(240, 127);
        // 
        // CatalogForm
        // 
        this.AutoScaleDimensions = new SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.AutoScroll = true;
        this.BackColor = Color.Black;
        this.ClientSize = new Size(240, 268);
        this.Controls.Add(this.panelImage);
        this.Controls.Add(this.panelSaisie);
        this.Font = new Font("Tahoma", 8F, FontStyle.Regular);
        this.ForeColor = Color.White;
        this.Menu = this.mainMenu1;
        this.Name = "FormSelectOeuvre";
        this.Text = "Calculs écarts";
        this.Load += new EventHandler(this.LoadItems);
        this.KeyDown += new KeyEventHandler(this.FormSelectOeuvre_KeyDown);
        this.panelSaisie.ResumeLayout(false);
        this.panelImage.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
