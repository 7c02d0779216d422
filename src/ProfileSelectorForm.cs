/*
 * Shows one modal, borderless picker of favourite profiles, listing each .xml file in the
 * favourites folder by name without its extension. Callers use ShowSelector, which resets
 * Cancelled and blocks until OK or cancel closes the form, then read Cancelled and SelectedName.
 * The list is filled when the form loads and again after the reload button's favourites dialog
 * closes, preselecting the profile ImageBrowserForm currently holds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// 파일 선택창
/// </summary>
public sealed class ProfileSelectorForm : Form
{
  private IContainer components;
  private Label labelTitle;
  private ComboBox cbbFiles;
  private Label labelName;
  private Panel panelBack;
  private ImageButton2 btnOk;
  private ImageButton2 btnCancel;
  private ImageButton2 btnReload;
  private static ProfileSelectorForm instance;
  /// <summary>
  /// The favourites folder beside the running assembly; LoadProfiles lists no files if it does not
  /// exist.
  /// </summary>
  private String profileDirectory = SYTANO.WebSiteUtil.FavoriteXml.Folder;
  /// <summary>
  /// Stays true unless OK is pressed with a non-empty selection; ShowSelector sets it back to true
  /// before each showing.
  /// </summary>
  public bool Cancelled = true;
  /// <summary>
  /// 선택된 파일의 이름
  /// </summary>
  public String SelectedName = String.Empty;

  #region ==== 싱글톤 ====
  private ProfileSelectorForm()
  {
    this.InitializeComponent();
  }

  static ProfileSelectorForm()
  {
  }
  #endregion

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
    System.ComponentModel.ComponentResourceManager resources =
      new System.ComponentModel.ComponentResourceManager(typeof(ProfileSelectorForm));
    this.labelTitle = new System.Windows.Forms.Label();
    this.cbbFiles = new System.Windows.Forms.ComboBox();
    this.labelName = new System.Windows.Forms.Label();
    this.panelBack = new System.Windows.Forms.Panel();
    this.btnReload = new ImageButton2();
    this.btnCancel = new ImageButton2();
    this.btnOk = new ImageButton2();
    this.panelBack.SuspendLayout();
    this.SuspendLayout();
    // 
    // label1
    // 
    this.labelTitle.BackColor = System.Drawing.Color.DarkGray;
    this.labelTitle.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
    this.labelTitle.ForeColor = System.Drawing.Color.Black;
    this.labelTitle.Location = new System.Drawing.Point(2, 2);
    this.labelTitle.Name = "label1";
    this.labelTitle.Size = new System.Drawing.Size(200, 18);
    this.labelTitle.Text = "프리뷰 파일 선택";
    // 
    // comboBoxFiles
    // 
    this.cbbFiles.Location = new System.Drawing.Point(4, 24);
    this.cbbFiles.Name = "cbbFiles";
    this.cbbFiles.Size = new System.Drawing.Size(189, 22);
    this.cbbFiles.TabIndex = 1;
    // 
    // label2
    // 
    this.labelName.ForeColor = System.Drawing.Color.White;
    this.labelName.Location = new System.Drawing.Point(4, 5);
    this.labelName.Name = "label2";
    this.labelName.Size = new System.Drawing.Size(144, 20);
    this.labelName.Text = "Wtf Human Saver";
    // 
    // panelBack
    // 
    this.panelBack.BackColor = System.Drawing.Color.Black;
    this.panelBack.Controls.Add(this.btnReload);
    this.panelBack.Controls.Add(this.btnCancel);
    this.panelBack.Controls.Add(this.btnOk);
    this.panelBack.Controls.Add(this.cbbFiles);
    this.panelBack.Controls.Add(this.labelName);
    this.panelBack.Location = new System.Drawing.Point(2, 18);
    this.panelBack.Name = "panelBack";
    this.panelBack.Size = new System.Drawing.Size(196, 80);
    // 
    // btnReload
    // 
    this.btnReload.SetNormalImage(((System.Drawing.Image)(resources.GetObject("btnReload.Image1"))));
    this.btnReload.Location = new System.Drawing.Point(4, 49);
    this.btnReload.Name = "btnReload";
    this.btnReload.SetPressedImage(((System.Drawing.Image)(resources.GetObject("btnReload.Image2"))));
    this.btnReload.Size = new System.Drawing.Size(56, 28);
    this.btnReload.TabIndex = 8;
    this.btnReload.Click += new System.EventHandler(this.ReloadClicked);
    // 
    // btnCancel
    // 
    this.btnCancel.SetNormalImage(((System.Drawing.Image)(resources.GetObject("btnCancel.Image1"))));
    this.btnCancel.Location = new System.Drawing.Point(131, 49);
    this.btnCancel.Name = "btnCancel";
    this.btnCancel.SetPressedImage(((System.Drawing.Image)(resources.GetObject("btnCancel.Image2"))));
    this.btnCancel.Size = new System.Drawing.Size(28, 28);
    this.btnCancel.TabIndex = 6;
    this.btnCancel.Click += new System.EventHandler(this.CancelClicked);
    // 
    // btnOk
    // 
    this.btnOk.SetNormalImage(((System.Drawing.Image)(resources.GetObject("btnOk.Image1"))));
    this.btnOk.SetHighlightEnabled(true);
    this.btnOk.Location = new System.Drawing.Point(165, 49);
    this.btnOk.Name = "btnOk";
    this.btnOk.SetPressedImage(((System.Drawing.Image)(resources.GetObject("btnOk.Image2"))));
    this.btnOk.Size = new System.Drawing.Size(28, 28);
    this.btnOk.TabIndex = 5;
    this.btnOk.Click += new System.EventHandler(this.OkClicked);
    // 
    // FormFileList
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
    this.BackColor = System.Drawing.Color.DarkGray;
    this.ClientSize = new System.Drawing.Size(200, 100);
    this.ControlBox = false;
    this.Controls.Add(this.labelTitle);
    this.Controls.Add(this.panelBack);
    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
    this.KeyPreview = true;
    this.Location = new System.Drawing.Point(30, 60);
    this.Name = "FormFileList";
    this.Load += new System.EventHandler(this.FormLoaded);
    this.KeyDown += new KeyEventHandler(this.FormKeyDown);
    this.panelBack.ResumeLayout(false);
    this.ResumeLayout(false);
  }

  #region ==== 다른 곳에서 호출 ====

  /// <summary>
  /// 다른 곳에서 호출하여 생성하기
  /// </summary>
  public static ProfileSelectorForm GetInstance()
  {
    if (ProfileSelectorForm.instance == null)
    {
      ProfileSelectorForm.instance = new ProfileSelectorForm();
    }
    return instance;
  }

  /// <summary>
  /// 창을 띄우기
  /// </summary>
  public void ShowSelector()
  {
    // display the dialog at the center of screen
    this.Left = (Screen.PrimaryScreen.WorkingArea.Width / 2) - (this.Width / 2);
    // For a 240 by 268 working area and this 200 by 100 form, the dialog lands at 20, 84.
    this.Top = (Screen.PrimaryScreen.WorkingArea.Height / 2) - (this.Height / 2);

    this.btnCancel.Focus();
    this.Cancelled = true;

    // show the dialog
    this.ShowDialog();
  }
  #endregion

  #region ==== 이벤트 처리 ====
  /// <summary>
  /// ok 버튼을 누르는 경우 선택된 이름을 저장
  /// </summary>
  private void OkClicked(object sender, EventArgs e)
  {
    // 파일 목록에서 선택한 경우
    if (this.cbbFiles.SelectedItem == null)
    {
      // With nothing selected the form stays open.
      return;
    }
    this.SelectedName = this.cbbFiles.SelectedItem.ToString().Trim();
    // A name that trims to empty still closes the form but leaves Cancelled true.
    if (this.SelectedName != String.Empty)
    {
      this.Cancelled = false;
    }

    this.Close();
  }

  private void CancelClicked(object sender, EventArgs e)
  {
    this.Close();
  }

  /// <summary>
  /// 리로드 버튼 누를시
  /// </summary>
  private void ReloadClicked(object sender, EventArgs e)
  {
    // Blocks on the favourites dialog, then rebuilds the list from the folder.
    FavoritesForm.GetInstance().ShowDialog();
    this.LoadProfiles();
  }

  /// <summary>
  /// 파일 목록을 다시 불러오기
  /// </summary>
  public void LoadProfiles()
  {
    this.cbbFiles.Items.Clear();
    if (Directory.Exists(this.profileDirectory))
    {
      DirectoryInfo directory = new DirectoryInfo(this.profileDirectory);
      String fileName;
      foreach (FileInfo file in directory.GetFiles("*.xml"))
      {
        fileName = file.Name;
        // Drops the four characters of the .xml extension, so news.xml becomes news.
        fileName = fileName.Substring(0, fileName.Length - 4);
        this.cbbFiles.Items.Add(fileName);
      }
    }

    if (this.cbbFiles.Items.Count > 0)
    {
      // Preselects the profile the image browser holds, falling back to the first file when it
      // holds none.
      if (ImageBrowserForm.GetInstance().Favorites == null)
      {
        this.cbbFiles.SelectedIndex = 0;
      }
      else
      {
        this.cbbFiles.SelectedItem = ImageBrowserForm.GetInstance().Favorites.name;
      }
    }
  }

  private void FormLoaded(object sender, EventArgs e)
  {
    this.LoadProfiles();
  }

  private void FormKeyDown(object sender, KeyEventArgs e)
  {
  }
  #endregion
}
