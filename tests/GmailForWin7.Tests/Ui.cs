using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GmailForWin7;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace GmailForWin7.Tests
{
    /// <summary>
    /// Drives the program's own forms: writes the settings it starts from, starts the main window,
    /// and acts on modal dialogs from a timer while a click blocks in ShowDialog.
    /// </summary>
    static class Ui
    {
        public const int FeedPort = 18765;
        public static readonly string Mailbox = Path.Combine(Path.GetTempPath(), "gmailforwin7-test-mailbox.tsv");
        private static Thread _feedServer;
        private static Exception _dialogError;

        public static void WriteMailbox(params string[] lines)
        {
            File.WriteAllLines(Mailbox, lines);
            if (_feedServer == null)
            {
                _feedServer = new Thread(() => FeedServer.Program.Main(new[] { FeedPort.ToString(), Mailbox }));
                _feedServer.IsBackground = true;
                _feedServer.Start();
                Thread.Sleep(500);
            }
        }

        /// <summary>Writes the test program's own appSettings, from which GmailMain reads its settings.</summary>
        public static void Settings(IEnumerable<AccountInfo> accounts, params string[] keyValues)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            KeyValueConfigurationCollection settings = config.AppSettings.Settings;
            foreach (string key in settings.AllKeys.Where(k => k.StartsWith("Account")))
            {
                settings.Remove(key);
            }
            int i = 1;
            foreach (AccountInfo account in accounts)
            {
                settings.Add("Account" + i++, account.ConfigString());
            }
            var values = new Dictionary<string, string>
            {
                { "MailCheckInterval", "5" }, { "Browser", "" }, { "SoundMode", "None" }, { "SoundFile", "" },
                { "NotificationMode", "MessagesFoundSinceLastCheck" },
                { "GmailAtomUrl", string.Format("http://127.0.0.1:{0}/mail/feed/atom", FeedPort) }
            };
            for (int k = 0; k < keyValues.Length; k += 2)
            {
                values[keyValues[k]] = keyValues[k + 1];
            }
            foreach (var pair in values)
            {
                settings[pair.Key].Value = pair.Value;
            }
            config.Save();
            ConfigurationManager.RefreshSection("appSettings");
            // Mono's RefreshSection does nothing: drop its cached configuration so the file is read again
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            FieldInfo cached = system.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance);
            if (cached != null)
            {
                cached.SetValue(system, null);
            }
        }

        public static AccountInfo Account(string name, string user, string password, int iconIndex = 0)
        {
            return new AccountInfo { AccountName = name, UserName = user, Password = password, IconIndex = iconIndex };
        }

        /// <summary>Shows the main window and lets its first timer tick (jump list, first check) run.</summary>
        public static GmailMain Start()
        {
            GmailMain main = new GmailMain();
            main.Show();
            Pump(2000);
            return main;
        }

        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Runs <paramref name="act"/> on the next shown form of type T, from a timer tick.</summary>
        public static void WhenShown<T>(Action<T> act) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null)
                {
                    timer.Stop();
                    try
                    {
                        act(form);
                    }
                    catch (Exception ex)
                    {
                        _dialogError = _dialogError ?? ex;
                        form.Close();
                    }
                }
            };
            timer.Start();
        }

        /// <summary>Runs a click that opens a modal dialog, then fails the test with any error of the dialog's actions.</summary>
        public static void Modal(Action click)
        {
            _dialogError = null;
            click();
            if (_dialogError != null)
            {
                throw new Exception("In a dialog: " + _dialogError.Message, _dialogError);
            }
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static ToolStripMenuItem Menu(GmailMain main, string text)
        {
            ToolStripMenuItem file = (ToolStripMenuItem)main.MainMenuStrip.Items[0];
            return file.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
        }

        public static void Click(Control parent, string buttonName)
        {
            Find<Button>(parent, buttonName).PerformClick();
        }

        /// <summary>Presses a button of a MessageBox by its text.</summary>
        public static void Press(Form messageBox, string text)
        {
            messageBox.Controls.OfType<Button>().Single(b => b.Text == text).PerformClick();
        }
    }
}
