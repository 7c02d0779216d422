/*
 * Modal picker that binds a source's statusOptions to a drop-down list and, on OK, writes the
 * chosen NamedValue into that source's category. The single instance comes from GetInstance.
 * Callers call ShowPicker, which blocks until the dialog closes, and then read Cancelled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Asks for one of a source's status options before Edit and Run. The pick becomes the source's
/// category; Cancelled is true when the user cancels.
/// </summary>
public sealed class ItemPickerForm : Form
{
    private static ItemPickerForm instance;
    private ComboBox optionList = new ComboBox();
    private Button okButton = new Button();
    private Button cancelButton = new Button();
    private SourceBase source;
    /// <summary>
    /// Stays true unless OK closes the dialog with an item chosen; ShowPicker resets it so that an
    /// earlier OK never carries over.
    /// </summary>
    public bool Cancelled = true;

    private ItemPickerForm()
    {
        this.BackColor = Color.Black;
        this.ClientSize = new Size(200, 60);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.ControlBox = false;
        optionList.DropDownStyle = ComboBoxStyle.DropDownList;
        optionList.SetBounds(4, 4, 192, 22);
        okButton.SetBounds(120, 32, 76, 24);
        okButton.Text = "OK";
        okButton.BackColor = Color.White;
        okButton.Click += new EventHandler(OkClicked);
        cancelButton.SetBounds(4, 32, 76, 24);
        cancelButton.Text = "X";
        cancelButton.BackColor = Color.White;
        cancelButton.Click += new EventHandler(CancelClicked);
        this.Controls.Add(optionList);
        this.Controls.Add(okButton);
        this.Controls.Add(cancelButton);
    }

    public static ItemPickerForm GetInstance()
    {
        if (instance == null)
        {
            instance = new ItemPickerForm();
        }
        return instance;
    }

    public void ShowPicker(SourceBase source)
    {
        this.source = source;
        this.Cancelled = true;
        // Clearing the data source first makes the list rebind even when the same options list is
        // passed again.
        optionList.DataSource = null;
        optionList.DataSource = source.statusOptions;
        this.ShowDialog();
    }

    private void OkClicked(object sender, EventArgs e)
    {
        // OK with nothing selected leaves the dialog open and the category unchanged.
        if (optionList.SelectedItem == null)
        {
            return;
        }
        source.category = (NamedValue)optionList.SelectedItem;
        Cancelled = false;
        this.Close();
    }

    private void CancelClicked(object sender, EventArgs e)
    {
        this.Close();
    }
}
