using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class LicenceTests
{
    private static readonly string LicensePath = AppDomain.CurrentDomain.BaseDirectory + StringTable.nl(-955843636);

    [Fact]
    public void StartRefusesWithoutLicenceAndEnds()
    {
        Ui.Run(delegate
        {
            Ui.MessageAnswer answer = Ui.AnswerMessage(DialogResult.OK);
            Program.Main();
            Assert.True(answer.Shown);
            Assert.Contains("licence", answer.Text);
        });
    }
}
