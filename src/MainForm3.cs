/*
 * A settings screen that loads every option from AppSettings into its controls when it is
 * constructed. Each handler then writes its change back through SetValue as soon as the control
 * changes. Only the Done menu item calls Save and then refreshes the catalog, image browser and
 * main form. The form is a lazily created single instance, so settings are read into the controls
 * only once, and later openings through ShowOverlay show whatever the controls last held. Numeric
 * options are stored as label text and stepped by plus and minus buttons that parse, adjust and
 * write back that text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

public sealed partial class MainForm3 : Form
{
    private static MainForm3 optionsForm;
    private Form callerForm;
    /// <summary>
    /// Index of the next aboutStr entry that timerAbout_Tick will show.
    /// </summary>
    private int aboutInt = 0;
    private String[] aboutStr = { "John Sample", string.Empty, "Sample Company", string.Empty };

    private MainForm3()
    {            
        InitializeComponent();

        cbFormat.DataSource = SourceBase.GetSources();
        // Setting Checked here can raise the CheckStateChanged handlers below, which write the
        // same value back to AppSettings. They do not call Save.
        cbGroupingOn.Checked = (AppSettings.GetInstance().GetValue("GroupingON") == "1");
        cbSerialLogging.Checked = (AppSettings.GetInstance().GetValue("SerialLogging") == "1");
        cbContinuousRead.Checked = (AppSettings.GetInstance().GetValue("ContinuousRead") == "1");
        lbSnap.Text = AppSettings.GetInstance().GetValue("CumulativeSnapInterval");
        lbSnapMulti.Text = AppSettings.GetInstance().GetValue("CumulativeSnap");
        lbCooldownValue.Text = AppSettings.GetInstance().GetValue("CooldownTime");
        lbReadLdsValue.Text = AppSettings.GetInstance().GetValue("ReadLds");
        lbTrainHopValue.Text = AppSettings.GetInstance().GetValue("TrainHopInterval");
        if (AppSettings.GetInstance().GetValue("GPSLF") == "1")
            cbGPS.Checked = true;
        else
            cbGPS.Checked = false;
        // Calls the click handlers directly so that the radio pair, the enabled panel and the
        // UseScales setting match the stored mode.
        if (AppSettings.GetInstance().GetValue("UseScales") == "1")
        {
            rbScales_Click(this, new EventArgs());
        }
        else
        {
            rbNullScales_Click(this, new EventArgs());
        }
        lbAdapterPort.Text = AppSettings.GetInstance().GetValue("AdaperPort");
        tbFileLocation.Text = AppSettings.GetInstance().GetValue("LogFileLocation");
        tbFileLocation.Focus();

        // loadScales reads the Scales folder under ProductPath. If that read throws, for example
        // because the folder is missing, the exception is swallowed and construction still
        // finishes with an empty scale list.
        try
        {
            loadScales();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Creates the form on the first call and returns that same object afterwards. The
    /// constructor's reads from AppSettings therefore happen once per process.
    /// </summary>
    public static MainForm3 GetInstance()
    {
        if (optionsForm == null)
        {
            optionsForm = new MainForm3();
        }
        return optionsForm;
    }


    /// <summary>
    /// Fills cbScales with the names of the subfolders of Scales and selects the one equal to the
    /// stored Scale value. With subfolders A, B and C and a stored value of B, the selected index
    /// becomes 1. With no match it stays -1.
    /// </summary>
    private void loadScales()
    {
        DirectoryInfo di = new DirectoryInfo(AppSettings.GetInstance().ProductPath + "Scales");
        cbScales.Items.Clear();
        String selectedScale = AppSettings.GetInstance().GetValue("Scale");
        int count = 0;
        int selectedIndex = -1;
        foreach (DirectoryInfo item in di.GetDirectories())
        {
            cbScales.Items.Add(item.Name);
            if (item.Name == selectedScale)
            {
                selectedIndex = count;
            }
            count++;
        }
        // A match raises cbScales_SelectedIndexChanged, which stores the same name again.
        cbScales.SelectedIndex = selectedIndex;
    }

    private void hideAbout()
    {
        panelSplash.Visible = false;
        timerAbout.Enabled = false;
    }

    /// <summary>
    /// Hides the splash panel and stops its timer before showing, so the form always reappears
    /// without the about overlay.
    /// </summary>
    public void ShowOverlay()
    {
        hideAbout();
        this.Show();
    }

    //UI Events
    private void btBrowse_Click(object sender, EventArgs e)
    {
        saveFileDialog.FileName = "SYTANO.exe";
        DialogResult dr = saveFileDialog.ShowDialog();
        if (dr == DialogResult.OK)
        {
            String fileLocation = saveFileDialog.FileName;
            // Splits on both separator kinds, so the last part is always the file name whichever
            // separator the dialog used.
            String[] fileLocationParts = fileLocation.Split(new char[] { '\\', '/' });
            // Strips the file name but keeps the trailing backslash: "\Storage\Logs\SYTANO.exe"
            // becomes "\Storage\Logs\".
            String tempFileLocation = fileLocation.Substring(0, fileLocation.Length - fileLocationParts[fileLocationParts.Length - 1].Length);
            tbFileLocation.Text = tempFileLocation;
            AppSettings.GetInstance().SetValue("LogFileLocation", tempFileLocation);
        }
    }

    private void MainForm3_Load(object sender, EventArgs e)
    {
        lbVersion.Text = "Version:" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
    }

    /// <summary>
    /// Setting Checked can raise cbGrouping_CheckStateChanged, which stores the source's current
    /// flag back under its key.
    /// </summary>
    private void cbFormat_SelectedIndexChanged(object sender, EventArgs e)
    {            
        SourceBase source = (SourceBase)cbFormat.SelectedItem;
        cbGrouping.Checked = source.disabled;
    }

    /// <summary>
    /// The key is the source's ToString plus Selected. A checked box sets the source's disabled
    /// field to true and stores "1". An unchecked box sets it to false and stores "0".
    /// </summary>
    private void cbGrouping_CheckStateChanged(object sender, EventArgs e)
    {
        SourceBase source = (SourceBase)cbFormat.SelectedItem;
        source.disabled = cbGrouping.Checked;
        String selected = "0";
        if(cbGrouping.Checked)
        {
            selected = "1";
        }
        AppSettings.GetInstance().SetValue(source.ToString() + "Selected", selected);
    }

    /// <summary>
    /// Marks only the sources whose usesTextSearch is set. cbGrouping shows the new flag only after
    /// cbFormat's selection next changes.
    /// </summary>
    private void btSelectAll_Click(object sender, EventArgs e)
    {
        foreach (SourceBase item in (List<SourceBase>)this.cbFormat.DataSource)
        {
            if (item.usesTextSearch)
            {
                AppSettings.GetInstance().SetValue(item.ToString() + "Selected", "1");
                item.disabled = true;
            }
        }
    }

    /// <summary>
    /// Unlike btSelectAll, this clears every source, whether or not it uses text search.
    /// </summary>
    private void btSelectNone_Click(object sender, EventArgs e)
    {
        foreach (SourceBase item in (List<SourceBase>)this.cbFormat.DataSource)
        {
            AppSettings.GetInstance().SetValue(item.ToString() + "Selected", "0");
            item.disabled = false;
        }
    }

    private void menuItem3_Click(object sender, EventArgs e)
    {
        // Only Save persists; every handler on this screen calls SetValue. Saving before the
        // other forms refresh lets them see the new values.
        AppSettings.GetInstance().Save();
        CatalogForm.GetInstance().CatalogBox.DataSource = SourceBase.GetEnabledSources();
        ImageBrowserForm.GetInstance().ApplyDisplaySettings();
        MainForm.GetInstance().ReloadLimit();
        this.Hide();
        ImageBrowserForm.GetInstance().Show();
    }

    private void cbGroupingOn_CheckStateChanged(object sender, EventArgs e)
    {
        if (cbGroupingOn.Checked)
        {
            AppSettings.GetInstance().SetValue("GroupingON", "1");
        }
        else
        {
            AppSettings.GetInstance().SetValue("GroupingON", "0");
        }
    }

    public void SetParentForm(Form form)
    {
        this.callerForm = form;
    }

    private void cbGPS_CheckStateChanged(object sender, EventArgs e)
    {
        if (cbGPS.Checked)
        {
            AppSettings.GetInstance().SetValue("GPSLF", "1");
        }
        else
        {
            AppSettings.GetInstance().SetValue("GPSLF", "0");
        }
    }

    private void cbSerialLogging_CheckStateChanged(object sender, EventArgs e)
    {
        if (cbSerialLogging.Checked)
        {
            AppSettings.GetInstance().SetValue("SerialLogging", "1");
        }
        else
        {
            AppSettings.GetInstance().SetValue("SerialLogging", "0");
        }
    }

    /// <summary>
    /// Lowers CumulativeSnapInterval by one, but never below 1. lbPlus raises it with no upper
    /// limit checked.
    /// </summary>
    private void lbMinus_Click(object sender, EventArgs e)
    {
        int lbValue = int.Parse(lbSnap.Text);
        if (lbValue == 1)
            return;
        lbValue--;
        lbSnap.Text = lbValue.ToString();
        AppSettings.GetInstance().SetValue("CumulativeSnapInterval", lbValue.ToString());
    }

    private void lbPlus_Click(object sender, EventArgs e)
    {
        int lbValue = int.Parse(lbSnap.Text);
        
        lbValue++;
        lbSnap.Text = lbValue.ToString();
        AppSettings.GetInstance().SetValue("CumulativeSnapInterval", lbValue.ToString());
    }

    /// <summary>
    /// Keeps CumulativeSnap within 1 to 5 together with lbSnapMultiMinus. For example, 4 becomes 5,
    /// and a further click is ignored.
    /// </summary>
    private void lbSnapMultiPlus_Click(object sender, EventArgs e)
    {
        int lbValue = int.Parse(lbSnapMulti.Text);
        if (lbValue == 5)
            return;
        lbValue++;
        lbSnapMulti.Text = lbValue.ToString();
        AppSettings.GetInstance().SetValue("CumulativeSnap", lbValue.ToString());
    }

    private void lbSnapMultiMinus_Click(object sender, EventArgs e)
    {
        int lbValue = int.Parse(lbSnapMulti.Text);
        if (lbValue == 1)
            return;
        lbValue--;
        lbSnapMulti.Text = lbValue.ToString();
        AppSettings.GetInstance().SetValue("CumulativeSnap", lbValue.ToString());

    }

    private void lbSnap_ParentChanged(object sender, EventArgs e)
    {

    }

    private void lbSnapMulti_ParentChanged(object sender, EventArgs e)
    {

    }

    private void lbSnapMultiCaption_ParentChanged(object sender, EventArgs e)
    {

    }

    private void lbSnapHeader_ParentChanged(object sender, EventArgs e)
    {

    }

    private void lbPortLabel_ParentChanged(object sender, EventArgs e)
    {

    }

    private void lbFormatSelection_ParentChanged(object sender, EventArgs e)
    {

    }

    private void lbLatitude_ParentChanged(object sender, EventArgs e)
    {

    }

    private void lbVersion_ParentChanged(object sender, EventArgs e)
    {

    }

    private void panel1_GotFocus(object sender, EventArgs e)
    {

    }

    private void cbContinuousRead_CheckStateChanged(object sender, EventArgs e)
    {
        if (cbContinuousRead.Checked)
        {
            AppSettings.GetInstance().SetValue("ContinuousRead", "1");
        }
        else
        {
            AppSettings.GetInstance().SetValue("ContinuousRead", "0");
        }
    }

    private void lbIncreaseCooldown_Click(object sender, EventArgs e)
    {
        int lbValue = int.Parse(lbCooldownValue.Text);

        lbValue++;
        lbCooldownValue.Text = lbValue.ToString();
        AppSettings.GetInstance().SetValue("CooldownTime", lbValue.ToString());
    }

    /// <summary>
    /// Lowers the cooldown by one down to a floor of 1. lbIncreaseCooldown raises it by one each
    /// click.
    /// </summary>
    private void lbDecreaseCooldown_Click(object sender, EventArgs e)
    {
        int lbValue = int.Parse(lbCooldownValue.Text);
        if (lbValue == 1)
            return;
        lbValue--;
        lbCooldownValue.Text = lbValue.ToString();
        AppSettings.GetInstance().SetValue("CooldownTime", lbValue.ToString());
    }

    /// <summary>
    /// Doubles the read cycle value and stops once it equals 2048. For example, 512 becomes 1024.
    /// </summary>
    private void lbReadLdsPlus_Click(object sender, EventArgs e)
    {
        int lbValue = int.Parse(lbReadLdsValue.Text);
        if (lbValue == 2048)
            return;
        lbValue = lbValue * 2;
        lbReadLdsValue.Text = lbValue.ToString();
        AppSettings.GetInstance().SetValue("ReadLds", lbValue.ToString());
    }

    /// <summary>
    /// Halves the value and stops once it equals 128. Integer division drops any remainder, so 256
    /// becomes 128 and the next click is ignored.
    /// </summary>
    private void lbReadLdsMinus_Click(object sender, EventArgs e)
    {
        int lbValue = int.Parse(lbReadLdsValue.Text);
        if (lbValue == 128)
            return;
        lbValue = lbValue / 2;
        lbReadLdsValue.Text = lbValue.ToString();
        AppSettings.GetInstance().SetValue("ReadLds", lbValue.ToString());
    }

    /// <summary>
    /// Runs on timerAbout's 500 ms interval and shows the entries in turn. After the fourth entry
    /// the index wraps to 0, so the cycle repeats.
    /// </summary>
    private void timerAbout_Tick(object sender, EventArgs e)
    {
        lbSplashAbout.Text = aboutStr[aboutInt];
        aboutInt++;
        if (aboutInt == aboutStr.Length)
        {
            aboutInt = 0;
        }
    }

    private void lbSplashAbout_Click(object sender, EventArgs e)
    {
        hideAbout();
    }

    /// <summary>
    /// No base call is made, so the form's own Paint event is not raised.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
    }

    /// <summary>
    /// Keeps the train hop interval at 1 or above. btTrainPlus raises it by one with no ceiling.
    /// </summary>
    private void btTrainMinus_Click(object sender, EventArgs e)
    {
        int lbValue = int.Parse(lbTrainHopValue.Text);
        if (lbValue == 1)
            return;
        lbValue--;
        lbTrainHopValue.Text = lbValue.ToString();
        AppSettings.GetInstance().SetValue("TrainHopInterval", lbValue.ToString());
    }

    private void btTrainPlus_Click(object sender, EventArgs e)
    {
        int lbValue = int.Parse(lbTrainHopValue.Text);

        lbValue++;
        lbTrainHopValue.Text = lbValue.ToString();
        AppSettings.GetInstance().SetValue("TrainHopInterval", lbValue.ToString());
    }

    private void cbScales_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The count check stops the handler from storing anything while the list is empty.
        if (cbScales.Items.Count > 0) { 
            String scale = cbScales.SelectedItem.ToString();
            AppSettings.GetInstance().SetValue("Scale", scale);
        }
    }

    private void btAdapterPlus_Click(object sender, EventArgs e)
    {
        int lbValue = int.Parse(lbAdapterPort.Text);

        lbValue++;
        lbAdapterPort.Text = lbValue.ToString();
        AppSettings.GetInstance().SetValue("AdaperPort", lbValue.ToString());
    }

    /// <summary>
    /// The adapter port may go down to 0, unlike the other counters, whose floor is 1.
    /// </summary>
    private void btAdapterMinus_Click(object sender, EventArgs e)
    {
        int lbValue = int.Parse(lbAdapterPort.Text);
        if (lbValue == 0)
            return;
        lbValue--;
        lbAdapterPort.Text = lbValue.ToString();
        AppSettings.GetInstance().SetValue("AdaperPort", lbValue.ToString());
    }

    /// <summary>
    /// The radio states are set by hand so the pair stays exclusive. The None mode enables the
    /// cooldown, read cycle and GPS group and disables the adapter port group. rbScales_Click does
    /// the reverse.
    /// </summary>
    private void rbNullScales_Click(object sender, EventArgs e)
    {
        rbScales.Checked = false;
        rbNullScales.Checked = true;
        panel2.Enabled = true;
        panelScales.Enabled = false;
        AppSettings.GetInstance().SetValue("UseScales", "0");
    }

    private void rbScales_Click(object sender, EventArgs e)
    {
        rbNullScales.Checked = false;
        rbScales.Checked = true;
        panel2.Enabled = false;
        panelScales.Enabled = true;
        AppSettings.GetInstance().SetValue("UseScales", "1");
    }

    private void rbNullScales_CheckedChanged(object sender, EventArgs e)
    {

    }

    private void rbScales_CheckedChanged(object sender, EventArgs e)
    {

    }
}
