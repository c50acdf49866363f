/*
 * Tests that the settings dialog validates the interval and browser on OK and stays open with an
 * ErrorProvider mark until they pass. It then saves every field to appSettings and applies it to
 * the main window, while Cancel changes neither.
 */
using System.Windows.Forms;
using Xunit;

namespace GmailForWin7.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void OkChecksTheFieldsThenSavesAndAppliesThemAndCancelChangesNothing()
        {
            Ui.Run(() =>
            {
                Ui.Settings(new[] { Ui.Account("Home", "alice", "pw") });
                using (GmailMain main = Ui.Start())
                {
                    Ui.WhenShown<SettingsDlg>(dlg =>
                    {
                        TextBox interval = Ui.Find<TextBox>(dlg, "_intervalTextBox");
                        // The interval box starts from MailCheckInterval, which Ui.Settings writes
                        // as 5 unless told otherwise.
                        Assert.Equal("5", interval.Text);
                        interval.Text = "soon";
                        Ui.Click(dlg, "_okButton");
                        Assert.True(dlg.Visible);
                        Assert.Equal("Invalid number for interval.", Ui.Error(dlg, "_intervalTextBox"));

                        // A negative number gets its own error, distinct from text that does not
                        // parse.
                        interval.Text = "-1";
                        Ui.Click(dlg, "_okButton");
                        Assert.True(dlg.Visible);
                        Assert.Equal("Interval must be greater than or equal to 0.", Ui.Error(dlg, "_intervalTextBox"));

                        interval.Text = "7";
                        // A browser path that does not exist is refused, with the error shown
                        // beside the radio button rather than the path box.
                        Ui.Find<RadioButton>(dlg, "_useSpecifiedBrowserRadioButton").Checked = true;
                        Ui.Find<TextBox>(dlg, "_browserExeTextBox").Text = "/no/such/browser";
                        Ui.Click(dlg, "_okButton");
                        Assert.True(dlg.Visible);
                        Assert.Equal("Browser specified does not exist.", Ui.Error(dlg, "_useSpecifiedBrowserRadioButton"));

                        // /bin/sh is used only because it is a file that exists on the test
                        // machine.
                        Ui.Find<TextBox>(dlg, "_browserExeTextBox").Text = "/bin/sh";
                        Ui.Find<RadioButton>(dlg, "_noNotificationRadioButton").Checked = true;
                        // One button from the notification group and one from the sound group,
                        // giving notification None and sound Specified.
                        Ui.Find<RadioButton>(dlg, "_playSoundRadioButton").Checked = true;
                        Ui.Find<TextBox>(dlg, "_soundFileTextBox").Text = "/tmp/new-mail.wav";
                        Ui.Click(dlg, "_okButton");
                    });
                    Ui.Modal(() => Ui.Menu(main, "&Settings...").PerformClick());

                    Assert.Equal(7, main.MailCheckIntervalInMinutes);
                    Assert.Equal("/bin/sh", main.Browser);
                    Assert.Equal(NotificationMode.None, main.MessageNotificationMode);
                    Assert.Equal(SoundMode.Specified, main.NewMailSoundMode);
                    Assert.Equal("/tmp/new-mail.wav", main.NewMailSoundFile);
                    AssertSaved("7", "/bin/sh", "None", "Specified", "/tmp/new-mail.wav");

                    Ui.WhenShown<SettingsDlg>(dlg =>
                    {
                        Assert.Equal("7", Ui.Find<TextBox>(dlg, "_intervalTextBox").Text);
                        // Cancel after an edit must leave the interval at 7 both in the main
                        // window and in the saved file.
                        Ui.Find<TextBox>(dlg, "_intervalTextBox").Text = "9";
                        Ui.Click(dlg, "_cancelButton");
                    });
                    Ui.Modal(() => Ui.Menu(main, "&Settings...").PerformClick());
                    Assert.Equal(7, main.MailCheckIntervalInMinutes);
                    AssertSaved("7", "/bin/sh", "None", "Specified", "/tmp/new-mail.wav");
                }
            });
        }

        /// <summary>
        /// Compares all five saved keys in one assertion, so a failure shows every value at once.
        /// </summary>
        private static void AssertSaved(string interval, string browser, string notification, string sound, string soundFile)
        {
            var saved = Ui.Saved();
            Assert.Equal(new[] { interval, browser, notification, sound, soundFile },
                new[] { saved["MailCheckInterval"].Value, saved["Browser"].Value, saved["NotificationMode"].Value, saved["SoundMode"].Value, saved["SoundFile"].Value });
        }
    }
}
