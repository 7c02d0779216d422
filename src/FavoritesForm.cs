/*
 * Lists the favourite lists stored as XML files in FavoriteXml.Folder, each shown as its name and
 * size, and creates a new empty list under the name typed in. The one instance comes from
 * GetInstance. The list box is refilled from the folder on Load and after each successful add, so
 * it always reflects the files on disk rather than any kept state.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Manages the favourite lists: shows each with its size and makes a new, empty list under the
/// name the user gives.
/// </summary>
public sealed class FavoritesForm : Form
{
    /// <summary>
    /// Created on the first GetInstance call and kept afterwards; the private constructor means no
    /// other instance can exist.
    /// </summary>
    private static FavoritesForm instance;
    private ListBox lists = new ListBox();
    private TextBox newName = new TextBox();
    private Button addButton = new Button();
    private Button closeButton = new Button();

    private FavoritesForm()
    {
        this.BackColor = Color.Black;
        this.ClientSize = new Size(200, 160);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.ControlBox = false;
        lists.SetBounds(4, 4, 192, 96);
        newName.SetBounds(4, 104, 140, 22);
        addButton.SetBounds(148, 104, 48, 22);
        addButton.Text = "+";
        addButton.BackColor = Color.White;
        addButton.Click += new EventHandler(AddClicked);
        closeButton.SetBounds(120, 132, 76, 24);
        closeButton.Text = "OK";
        closeButton.BackColor = Color.White;
        closeButton.Click += new EventHandler(CloseClicked);
        this.Controls.Add(lists);
        this.Controls.Add(newName);
        this.Controls.Add(addButton);
        this.Controls.Add(closeButton);
        this.Load += new EventHandler(FormLoaded);
    }

    public static FavoritesForm GetInstance()
    {
        if (instance == null)
        {
            instance = new FavoritesForm();
        }
        return instance;
    }

    private void FormLoaded(object sender, EventArgs e)
    {
        ShowLists();
    }

    private void ShowLists()
    {
        // Cleared first so that a refill after adding never shows a list twice; with no folder the
        // box stays empty.
        lists.Items.Clear();
        string folder = SYTANO.WebSiteUtil.FavoriteXml.Folder;
        if (!Directory.Exists(folder))
        {
            return;
        }
        foreach (FileInfo file in new DirectoryInfo(folder).GetFiles("*.xml"))
        {
            // Each file is reopened by its base name, so work.xml loads the list named work, and
            // the loaded name and size make the row text.
            SYTANO.WebSiteUtil.FavoriteXml list = new SYTANO.WebSiteUtil.FavoriteXml(Path.GetFileNameWithoutExtension(file.Name)).Load();
            lists.Items.Add(list.name + "  " + list.size);
        }
    }

    private void AddClicked(object sender, EventArgs e)
    {
        string name = newName.Text.Trim();
        // A blank name, or one whose file already exists, does nothing, so an existing list is
        // never overwritten by an empty one.
        if (name == string.Empty || File.Exists(SYTANO.WebSiteUtil.FavoriteXml.Folder + name + ".xml"))
        {
            return;
        }
        new SYTANO.WebSiteUtil.FavoriteXml(name).Save();
        newName.Text = string.Empty;
        ShowLists();
    }

    private void CloseClicked(object sender, EventArgs e)
    {
        this.Close();
    }
}
