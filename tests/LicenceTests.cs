/*
 * Checks the start-up path and the pieces it relies on. It covers the update check failing with a
 * licence refusal message, licence validation against the file beside the assembly, the device id
 * format, and the update file's hash check. Validate clears LicenseManager's cached instance, so
 * each call reads the licence file anew.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

public class LicenceTests
{
    /// <summary>
    /// The licence file name comes from StringTable.nl and sits in the assembly's own folder.
    /// </summary>
    private static readonly string LicensePath = Path.GetDirectoryName(typeof(LicenseManager).Assembly.Location) + Path.DirectorySeparatorChar + StringTable.nl(-955843636);

    private static bool Validate()
    {
        Ui.Set(typeof(LicenseManager), "instance", null);
        return LicenseManager.GetInstance().ValidateLicense();
    }

    [Fact]
    public void StartChecksUpdateThenRefusesWithoutLicenceAndEnds()
    {
        Ui.Run(delegate
        {
            Ui.MessageAnswer answer = Ui.AnswerMessage(DialogResult.OK);
            // Main runs with an OK answer armed: the update check must fail and the message shown
            // must mention the licence.
            Program.Main();
            Assert.True(UpdateChecker.GetInstance().HasFailed);
            Assert.True(answer.Shown);
            Assert.Contains("licence", answer.Text);
        });
    }

    [Fact]
    public void LicenceIsRefusedWithNoFileAndWithAFileThatDoesNotVerify()
    {
        File.Delete(LicensePath);
        Assert.False(Validate());
        // A 300-byte file that does not verify must be refused just like a missing one. It is
        // deleted afterwards either way.
        File.WriteAllBytes(LicensePath, new byte[300]);
        try
        {
            Assert.False(Validate());
        }
        finally
        {
            File.Delete(LicensePath);
        }
    }

    [Fact]
    public void DeviceIdIsThisMachinesIdentityAsTwoHexRuns()
    {
        string id = DeviceInfoReader.ReadDeviceId();
        Assert.Matches(new Regex("^[0-9A-F]+-[0-9A-F]+$"), id);
        // Where /etc/machine-id exists, the id must be its upper-cased text split after 16
        // characters: 32 hex characters give two runs of 16.
        string machineId = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim().ToUpperInvariant() : null;
        if (!string.IsNullOrEmpty(machineId))
        {
            Assert.Equal(machineId.Substring(0, 16) + "-" + machineId.Substring(16), id);
        }
    }

    [Fact]
    public void UpdateFileVerifiesAgainstTheTextHashOfTheSameBytes()
    {
        UpdateChecker updater = UpdateChecker.GetInstance();
        string file = Ui.Get<string>(updater, "m_sUpdateFile");
        File.WriteAllText(file, "update-1");
        try
        {
            // VerifyFileHash compares the file's hash with the stored checksum. HashText and
            // HashFile must agree on the same bytes, shown here for empty text too.
            Ui.Set(updater, "m_sChkSum", HashHelper.HashText("update-1"));
            Assert.True(updater.VerifyFileHash());
            Ui.Set(updater, "m_sChkSum", HashHelper.HashText("update-2"));
            Assert.False(updater.VerifyFileHash());
            File.WriteAllText(file, string.Empty);
            Assert.Equal(HashHelper.HashText(string.Empty), HashHelper.HashFile(file));
        }
        finally
        {
            File.Delete(file);
        }
    }
}
