using System;
using System.Windows.Forms;

public static class Program
{
    /// <summary>
    /// Checks for an update, then the licence, then opens the browser. Without a valid licence the
    /// user is told so and the program ends.
    /// </summary>
    [STAThread]
    public static void Main()
    {
        UpdateChecker updater = UpdateChecker.GetInstance();
        if (updater.IsUpdateAvailable())
        {
            updater.DownloadUpdate();
            if (updater.VerifyFileHash())
            {
                updater.RestartApplication();
                return;
            }
        }
        if (!LicenseManager.GetInstance().ValidateLicense())
        {
            Console.Error.WriteLine("No valid licence for this device.");
            DialogHelper.Show("SYTANO", "No valid licence for this device.", DialogHelper.MessageKind.Notice);
            return;
        }
        Application.Run(ImageBrowserForm.GetInstance());
    }
}
