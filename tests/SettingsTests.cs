/*
 * Exercises the settings store and the options screen with xUnit facts that all run on the shared
 * UI thread through Ui.Run. Each fact goes through WithSettings, which nulls the AppSettings and
 * MainForm3 singletons by reflection so the next GetInstance reads Settings.xml again. Afterwards
 * it puts back the file text, the per-source disabled flags and the catalog form. Tests change
 * values through AppSettings or by clicking private controls with Ui.Click, call NewStart to act
 * as a restart, and check that what was saved is read back.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class SettingsTests
{
    /// <summary>
    /// ProductPath and the file name are joined with plain concatenation, so no separator is added
    /// between them.
    /// </summary>
    private static string File0 => AppSettings.GetInstance().ProductPath + "Settings.xml";

    /// <summary>
    /// Acts as a restart by nulling the private static fields instance and optionsForm, so that the
    /// tests' following GetInstance calls start from scratch rather than reuse the objects already
    /// built.
    /// </summary>
    private static void NewStart()
    {
        Ui.Set(typeof(AppSettings), "instance", null);
        Ui.Set(typeof(MainForm3), "optionsForm", null);
    }

    /// <summary>
    /// Short alias for Ui.Get, which reads a private field by name and searches the base types too.
    /// </summary>
    private static T F<T>(object o, string name) => Ui.Get<T>(o, name);

    /// <summary>
    /// Each press goes through the control's OnClick, so the stepper labels and checkboxes react as
    /// they would to a real click.
    /// </summary>
    private static void Press(MainForm3 form, string button, int times = 1)
    {
        for (int i = 0; i < times; i++) Ui.Click(F<Control>(form, button));
    }

    // Runs the body on a fresh start and puts Settings.xml, the settings, the options screen and
    // the sources' flags back afterwards.
    private static void WithSettings(Action<string> body)
    {
        // The whole body, restore included, runs on the one UI thread so that the forms are
        // created and disposed there.
        Ui.Run(delegate
        {
            NewStart();
            // The text is read before the body runs, so a file the body deletes is written back in
            // full by the finally block.
            string file = File0, original = File.ReadAllText(file);
            // Flags are kept by position, so the restore at the end relies on GetSources giving
            // the same sources in the same order after NewStart.
            bool[] flags = SourceBase.GetSources().Select(s => s.disabled).ToArray();
            try { body(file); }
            finally
            {
                File.WriteAllText(file, original);
                // NewStart runs again after the file is restored, so the next test does not pick
                // up singletons built from this test's changes.
                NewStart();
                for (int i = 0; i < flags.Length; i++) SourceBase.GetSources()[i].disabled = flags[i];
                // The catalog form singleton built during a test is dropped as well, so its source
                // list is rebuilt on the next use.
                Ui.Set(typeof(CatalogForm), "_frmSelectOeuvre", null);
            }
        });
    }

    [Fact]
    public void SettingsAreKeptInTheFileBesideTheProgram()
    {
        WithSettings(file =>
        {
            AppSettings.GetInstance().SetValue("DownloadCount", "5");
            AppSettings.GetInstance().SetValue("NewKey", "a b");
            AppSettings.GetInstance().Save();
            NewStart();
            // Values saved under both an existing and a new key come back after the restart; a key
            // that was never written reads as an empty string, not null.
            Assert.Equal("5", AppSettings.GetInstance().GetValue("DownloadCount"));
            Assert.Equal("a b", AppSettings.GetInstance().GetValue("NewKey"));
            Assert.Equal("", AppSettings.GetInstance().GetValue("NoSuchKey"));
            // Without the file every setting reads as empty.
            File.Delete(file);
            // The restart after the delete makes the empty read come from a reload rather than
            // from the cached instance.
            NewStart();
            Assert.Equal("", AppSettings.GetInstance().GetValue("DownloadCount"));
        });
    }

    [Fact]
    public void OptionsFromBrowserAreSavedAndReadOnNextStart()
    {
        WithSettings(file =>
        {
            // A scaleT subfolder under Scales is created so that it appears as an entry in
            // cbScales.
            string scales = AppSettings.GetInstance().ProductPath + "Scales";
            // hadScales decides the cleanup: only the subfolder is removed when Scales already
            // existed, and the whole folder otherwise.
            bool hadScales = Directory.Exists(scales);
            string scale = Path.Combine(scales, "scaleT");
            Directory.CreateDirectory(scale);
            // A unique temp folder with a trailing '/' is used, because tbFileLocation and
            // DataFolder are later compared with exactly that text.
            string logs = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sytano-logs-" + Guid.NewGuid().ToString("N"))).FullName + "/";
            try
            {
                ImageBrowserForm browser = ImageBrowserForm.GetInstance();
                // The options screen is opened from the browser's overlay button, which is why
                // closing it is expected to show the browser again.
                Ui.Click(F<Control>(browser, "FOverlayButton"));
                MainForm3 options = MainForm3.GetInstance();
                Assert.True(options.Visible);
                ComboBox scaleBox = F<ComboBox>(options, "cbScales");
                Assert.Contains("scaleT", scaleBox.Items.Cast<string>());
                scaleBox.SelectedItem = "scaleT";
                Press(options, "lbPlus");
                Assert.Equal("2", F<Label>(options, "lbSnap").Text);
                Press(options, "cbSerialLogging");
                // The first DetailParser is chosen in cbFormat, and pressing cbGrouping then marks
                // that source as disabled.
                SourceBase source = SourceBase.GetSources().OfType<DetailParser>().First();
                F<ComboBox>(options, "cbFormat").SelectedItem = source;
                Press(options, "cbGrouping");
                Assert.True(source.disabled);
                // The log folder is chosen in the save dialog, as a path with '/' here.
                Ui.When("DialogForm", delegate (Form dialog)
                {
                    SaveFileDialog save = F<SaveFileDialog>(options, "saveFileDialog");
                    // A file name inside the log folder is typed in; the text box is expected to
                    // keep only the folder part, ending in '/'.
                    F<ComboBox>(save, "fileNameComboBox").Text = logs + "SYTANO.exe";
                    Ui.Click(F<Button>(save, "openSaveButton"));
                });
                Press(options, "btBrowse");
                Assert.Equal(logs, F<TextBox>(options, "tbFileLocation").Text);

                // menuItem3 is expected to save and close: options hidden, browser shown, and the
                // disabled source gone from the catalog list.
                F<MenuItem>(options, "menuItem3").PerformClick();
                Assert.False(options.Visible);
                Assert.True(browser.Visible);
                Assert.DoesNotContain(source, CatalogForm.GetInstance().CatalogBox.Items.Cast<SourceBase>());

                // After the restart every choice must be read back from Settings.xml, and
                // DataFolder must equal the chosen log folder.
                NewStart();
                options = MainForm3.GetInstance();
                Assert.Equal("2", F<Label>(options, "lbSnap").Text);
                Assert.True(F<CheckBox>(options, "cbSerialLogging").Checked);
                Assert.Equal("scaleT", F<ComboBox>(options, "cbScales").SelectedItem);
                Assert.Equal(logs, F<TextBox>(options, "tbFileLocation").Text);
                Assert.Equal(logs, AppSettings.GetInstance().DataFolder);
                // Written as name + "Selected"; GetSources reads name + StringTable.Get(-955871799),
                // which only the real string table makes equal.
                Assert.Equal("1", AppSettings.GetInstance().GetValue(source + "Selected"));
            }
            finally
            {
                // The deletion is recursive, so any files the program wrote into these folders go
                // with them.
                Directory.Delete(hadScales ? scale : scales, true);
                Directory.Delete(logs, true);
            }
        });
    }

    [Fact]
    public void OptionStepsStopAtTheirBoundsAndSourceButtonsSwitchSources()
    {
        WithSettings(file =>
        {
            MainForm3 options = MainForm3.GetInstance();
            Func<string, string> text = name => F<Label>(options, name).Text;
            // Five presses each way are enough to reach the ends: lbSnapMulti reads 5 and then 1,
            // and the value is also stored under CumulativeSnap.
            Press(options, "lbSnapMultiPlus", 5);
            Assert.Equal("5", text("lbSnapMulti"));
            Assert.Equal("5", AppSettings.GetInstance().GetValue("CumulativeSnap"));
            Press(options, "lbSnapMultiMinus", 5);
            Assert.Equal("1", text("lbSnapMulti"));
            // lbMinus at the low end still reads 1, so a press past the bound leaves the value
            // unchanged.
            Press(options, "lbMinus");
            Assert.Equal("1", text("lbSnap"));
            // lbReadLdsValue reads 2048 after five presses up and 128 after five presses down.
            Press(options, "lbReadLdsPlus", 5);
            Assert.Equal("2048", text("lbReadLdsValue"));
            Press(options, "lbReadLdsMinus", 5);
            Assert.Equal("128", text("lbReadLdsValue"));
            // Choosing rbScales enables panelScales and disables panel2.
            Press(options, "rbScales");
            Assert.True(F<Panel>(options, "panelScales").Enabled);
            Assert.False(F<Panel>(options, "panel2").Enabled);
            Press(options, "btAdapterMinus");
            Assert.Equal("0", text("lbAdapterPort"));

            // Select All disables exactly the sources with usesTextSearch and writes "1" for them;
            // for the others the key reads empty.
            Press(options, "btSelectAll");
            foreach (SourceBase s in SourceBase.GetSources())
            {
                Assert.Equal(s.usesTextSearch, s.disabled);
                Assert.Equal(s.usesTextSearch ? "1" : "", AppSettings.GetInstance().GetValue(s + "Selected"));
            }
            // Select None clears every disabled flag and writes "0" under every source's key.
            Press(options, "btSelectNone");
            Assert.All(SourceBase.GetSources(), s => Assert.False(s.disabled));
            Assert.All(SourceBase.GetSources(), s => Assert.Equal("0", AppSettings.GetInstance().GetValue(s + "Selected")));
        });
    }
}
