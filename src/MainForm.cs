/*
 * Keeps one list window of download rows, each a TaskItemControl stacked in a scrolling panel, and
 * caps how many run at once at the DownloadCount setting. Rows enter through AddPreview, called
 * directly or by LoadRemotePreviews when it restores the saved list, and leave through
 * RemovePreview. A one-second timer and AddPreview both compare CountActive, the Downloading and
 * Preparing rows, with downloadLimit before starting more rows. The panel's Controls collection is
 * the only record of rows, and SavePreviews rewrites the saved list from it after each add, after
 * completed rows are cleared and on close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

/// <summary>
/// 프리뷰 리스트
/// </summary>
public sealed class MainForm : Form
{
  IContainer components;
  private MainMenu mainMenu;
  private MenuItem menuClose;
  private Panel panelList;
  private Timer timerList;
  private MenuItem menuList;
  int downloadLimit; // 최대로 다운로드할 수 있는 파일의 개수 (설정에서 지정)
  private static MainForm instance;

  #region ==== 싱글톤 ====
  private MainForm()
  {
    this.InitializeComponent();
    // Int32.Parse throws if the DownloadCount setting is not a whole number; ReloadLimit repeats
    // this read so a changed setting takes effect on the existing instance.
    this.downloadLimit = Int32.Parse(AppSettings.GetInstance().GetValue("DownloadCount"));
  }

  static MainForm()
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
    this.mainMenu = new System.Windows.Forms.MainMenu();
    this.menuClose = new System.Windows.Forms.MenuItem();
    this.menuList = new System.Windows.Forms.MenuItem();

    this.panelList = new System.Windows.Forms.Panel();
    this.timerList = new System.Windows.Forms.Timer();
    this.SuspendLayout();

    // 
    // mainMenu
    // 
    this.mainMenu.MenuItems.Add(this.menuClose);
    this.mainMenu.MenuItems.Add(this.menuList);
    // 
    // menuClose
    // 
    this.menuClose.Text = "닫기";
    this.menuClose.Click += new System.EventHandler(this.MenuCloseClicked);
    // 
    // menuList
    // 
    this.menuList.Text = "목록";
    this.menuList.Click += new System.EventHandler(this.MenuListClicked);

    // 
    // panelList
    // 
    this.panelList.AutoScroll = true;
    this.panelList.BackColor = System.Drawing.Color.Black;
    this.panelList.Dock = System.Windows.Forms.DockStyle.Fill;
    this.panelList.Location = new System.Drawing.Point(0, 0);
    this.panelList.Name = "panelList";
    this.panelList.Size = new System.Drawing.Size(240, 268);
    this.panelList.GotFocus += new System.EventHandler(this.PanelListGotFocus);
    // 
    // timerList
    // 
    this.timerList.Enabled = true;
    this.timerList.Interval = 1000;
    this.timerList.Tick += new System.EventHandler(this.TimerListTick);
    // 
    // FormPreviewList
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
    this.BackColor = System.Drawing.Color.Black;
    this.ClientSize = new System.Drawing.Size(240, 268);
    this.Controls.Add(this.panelList);
    this.Menu = this.mainMenu;
    this.Name = "FormPreviewList";
    this.Text = "리스트";
    this.ResumeLayout(false);
  }

  public static MainForm GetInstance()
  {
    if (MainForm.instance == null)
    {
      // Created lazily on the first call; later calls return the same form, so its rows outlive
      // each hide and show.
      MainForm.instance = new MainForm();
    }
    return instance;
  }

  /// <summary>
  /// 환경설정 로드
  /// </summary>
  public void ReloadLimit()
  {
    this.downloadLimit = Int32.Parse(AppSettings.GetInstance().GetValue("DownloadCount"));
  }

  #region ==== 기능 ====

  /// <summary>
  /// 완료되지 않은 항목의 작업을 제거한다
  /// </summary>
  public void ClearUnselected()
  {
    foreach (TaskItemControl item in this.panelList.Controls)
    {
      if (item.State != TaskItemControl.ItemState.Completed)
      {
        item.RemoveTask();
      }
    }

    System.Threading.Thread.Sleep(100);
  }
  #endregion

  #region ==== 파일 ====
  /// <summary>
  /// 파일을 추가한다
  /// </summary>
  public void LoadRemotePreviews()
  {           
    FavoriteAlbum album = new FavoriteAlbum();
    SYTANO.WebSiteUtil.DownloadXml downloadXml = new SYTANO.WebSiteUtil.DownloadXml();

    downloadXml = downloadXml.Load();
            
    // Restores only into an empty list and only after the user agrees; Previews and Files are read
    // as parallel lists, so entry i of each belongs to the same row.
    if (downloadXml.Previews.Count > 0 && this.panelList.Controls.Count == 0)
    {
      if (DialogHelper.Show("첨부파일 여부 확인", "첨부파일 확인창", DialogHelper.MessageKind.Question))
      {
          for (int i = 0; i < downloadXml.Previews.Count; i++)
          {
              VideoItem video = downloadXml.Previews[i];
              album.AddVideo(video);
              ItemEditor editor = new ItemEditor(album, video);
              editor.File = downloadXml.Files[i];
              editor.SetState(TaskItemControl.ItemState.Waiting);
              // A row that AddPreview starts shows Preparing only once that is posted; it is set
              // here at once, so the next restored row counts its slot.
              bool slotFree = this.CountActive() < this.downloadLimit;
              this.AddPreview(editor.Row);
              if (slotFree) editor.SetState(TaskItemControl.ItemState.Preparing);
          }
      }
    }
  }

  public void SavePreviews()
  {
    SYTANO.WebSiteUtil.DownloadXml downloadXml = new SYTANO.WebSiteUtil.DownloadXml();

    foreach (TaskItemControl item in this.panelList.Controls)
    {
      // Only unfinished rows are written, so completed downloads drop out of the list that
      // LoadRemotePreviews restores.
      if (item.State != TaskItemControl.ItemState.Completed)
      {
        downloadXml.AddPreview(item.GetController().Item, item.GetController().File);
      }
    }

    downloadXml.Save();
  }
  #endregion

  #region ==== 타이틀 ====
  /// <summary>
  /// 타이틀을 정렬
  /// </summary>
  private void ArrangeItems()
  {
    Point position = new Point(0, 0);
    foreach (TaskItemControl item in this.panelList.Controls)
    {
      item.Location = position;
      position = new Point(0, item.Location.Y + item.Height);
    }

    int widthOffset = 0;
    // When the stacked rows are taller than the panel, rows are narrowed to leave room for the
    // scroll bar AutoScroll then shows; three 100-pixel rows reach 300, more than a 268-pixel
    // panel, so a 240-wide panel gives rows 222 wide, or 204 when the form is taller than 320.
    if (position.Y > this.panelList.Height)
    {
      widthOffset = -18;

      if (this.Height > 320)
      {
        widthOffset = -36;
      }
    }

    foreach (TaskItemControl item in this.panelList.Controls)
    {
      item.Width = this.panelList.Width + widthOffset;
    }
  }

  public void AddPreview(TaskItemControl item)
  {
    foreach (TaskItemControl other in this.panelList.Controls)
    {
      other.ButtonPanel.Visible = false;
    }

    this.panelList.Controls.Add(item);
    this.ArrangeItems();
    item.Click += new System.EventHandler(this.ItemClicked);

    // The new row's PauseClicked handler runs only if fewer than downloadLimit rows are active;
    // otherwise the row is left for TimerListTick.
    if (this.CountActive() < this.downloadLimit)
    {
      item.PauseClicked(item, new EventArgs());
    }

    this.SavePreviews();
  }

  /// <summary>
  /// 다운로드가 필요한 항목의 개수를 반환
  /// </summary>
  /// <returns></returns>
  private int CountActive()
  {
    int count = 0;

    foreach (TaskItemControl item in this.panelList.Controls)
    {
      if (item.State == TaskItemControl.ItemState.Downloading || item.State == TaskItemControl.ItemState.Preparing)
      {
        count++;
      }
    }

    return count;
  }

  /// <summary>
  /// 다른 타이틀 선택시 선택 취소 추가
  /// </summary>
  private void ItemClicked(object sender, EventArgs e)
  {

    foreach (TaskItemControl item in this.panelList.Controls)
    {
      // 오른쪽의 화면을 숨김
      item.ButtonPanel.Visible = (item == sender);
    }
  }

  public void RemovePreview(TaskItemControl item)
  {
    this.panelList.Controls.Remove(item);
    this.ArrangeItems();
    // Removing a newly built delegate works because delegates with the same target and method
    // compare equal.
    item.Click -= new System.EventHandler(this.ItemClicked);
  }

  /// <summary>
  /// 닫기 메뉴 클릭시
  /// </summary>
  private void MenuCloseClicked(object sender, EventArgs e)
  {
    this.SavePreviews();
    // Hides rather than closes, so the singleton form and its rows survive for the next
    // GetInstance call.
    base.Hide();
  }

  /// <summary>
  /// 타이머 이벤트
  /// </summary>
  private void TimerListTick(object sender, EventArgs e)
  {           
    int freeSlots = this.downloadLimit - this.CountActive();
    
    foreach (TaskItemControl item in this.panelList.Controls)
    {
      // Returning here ends the whole handler and skips the StartTask loop; with a limit of 2 and
      // one active row, the first Waiting row is started and the handler returns on reaching any
      // later row.
      if (freeSlots <= 0)
      {
        return;
      }
      if (item.State == TaskItemControl.ItemState.Waiting)
      {
        item.PauseClicked(item, new EventArgs());
        freeSlots--;
      }
    }

    // Reached only if the first loop ended with slots still free; StartTask is called on every row
    // still Waiting.
    foreach (TaskItemControl item in this.panelList.Controls)
    {
      if (item.State == TaskItemControl.ItemState.Waiting)
      {
        item.StartTask();
      }
    }
  }

  private void MenuListClicked(object sender, EventArgs e)
  {
    // Completed rows are gathered first so RemovePreview does not change Controls while it is
    // being enumerated.
    List<TaskItemControl> completedItems = new List<TaskItemControl>();
    foreach (TaskItemControl item in this.panelList.Controls)
    {
      if (item.State == TaskItemControl.ItemState.Completed)
      {
        completedItems.Add(item);
      }
    }

    foreach (TaskItemControl item in completedItems)
    {
      this.RemovePreview(item);
    }

    this.SavePreviews();
  }

  private void PanelListGotFocus(object sender, EventArgs e)
  {
  }
  #endregion
}
