using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
[assembly: Xunit.AssemblyFixture(typeof(GmailForWin7.Tests.FeedStandIn))]

namespace GmailForWin7.Tests
{
    /// <summary>
    /// Drives the program's own forms: writes the settings it starts from, starts the main window,
    /// and acts on modal dialogs from a timer while a click blocks in ShowDialog.
    /// </summary>
    static class Ui
    {
        public static readonly int FeedPort = FreePort();
        public static readonly string Mailbox = Path.Combine(Path.GetTempPath(), "gmailforwin7-test-mailbox.tsv");
        private static Exception _dialogError;
        private static Control _uiThread;
        private static readonly List<Form> _dialogs = new List<Form>();
        private static readonly List<GmailMain> _mains = new List<GmailMain>();

        /// <summary>
        /// Runs a test's body on the one thread that holds all windows and keeps pumping messages
        /// between tests, as the program's own message loop does.
        /// </summary>
        public static void Run(Action body)
        {
            if (_uiThread == null)
            {
                ManualResetEvent ready = new ManualResetEvent(false);
                Thread thread = new Thread(() =>
                {
                    _uiThread = new Control();
                    _uiThread.CreateControl();
                    ready.Set();
                    Application.Run();
                });
                thread.IsBackground = true;
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                ready.WaitOne();
            }
            Exception error = null;
            IAsyncResult done = _uiThread.BeginInvoke((Action)(() =>
            {
                try
                {
                    body();
                }
                catch (Exception e)
                {
                    error = e;
                }
            }));
            // a window that stops answering (a sound that never ends) fails the test instead of hanging the run
            if (!done.AsyncWaitHandle.WaitOne(TimeSpan.FromMinutes(1)))
            {
                throw new TimeoutException("The program's window stopped answering.");
            }
            // the program leaves its Settings dialog to the finalizer (Mono crashes at exit)
            // and its timers outlive the main window, so both are ended before the next test
            _uiThread.Invoke((Action)(() =>
            {
                foreach (GmailMain main in _mains)
                {
                    foreach (string timer in new[] { "_mailCheckTimer", "_iconTimer" })
                    {
                        ((System.Windows.Forms.Timer)typeof(GmailMain).GetField(timer, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main)).Stop();
                    }
                }
                _dialogs.Concat(Application.OpenForms.Cast<Form>()).ToList().ForEach(d => d.Dispose());
            }));
            _mains.Clear();
            _dialogs.Clear();
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static void WriteMailbox(params string[] lines)
        {
            File.WriteAllLines(Mailbox, lines);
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
            _mains.Add(main);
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
        public static void WhenShown<T>(Action<T> act, string typeName = null) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (typeName == null || f.GetType().Name == typeName));
                if (form != null)
                {
                    timer.Stop();
                    _dialogs.Add(form);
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
            messageBox.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == text).PerformClick();
        }

        /// <summary>The text of a MessageBox (Mono draws it, so no Label holds it).</summary>
        public static string MessageText(Form messageBox)
        {
            return (string)messageBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(messageBox);
        }

        /// <summary>The error mark that a dialog's own ErrorProvider shows beside a control.</summary>
        public static string Error(Form dialog, string controlName)
        {
            ErrorProvider provider = (ErrorProvider)dialog.GetType().GetField("_errorProvider", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            return provider.GetError(Find<Control>(dialog, controlName));
        }

        /// <summary>The appSettings that the program's own dialogs saved to GmailForWin7.exe.config.</summary>
        public static KeyValueConfigurationCollection Saved()
        {
            return ConfigurationManager.OpenExeConfiguration(typeof(GmailMain).Assembly.Location).AppSettings.Settings;
        }
    }

    /// <summary>The feed stand-in, run beside the tests as its own process on Ui.FeedPort.</summary>
    public sealed class FeedStandIn : IDisposable
    {
        private readonly Process _process;

        public FeedStandIn()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FeedServer.exe");
            _process = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" {1} \"{2}\"", exe, Ui.FeedPort, Ui.Mailbox)) { UseShellExecute = false });
            for (int tries = 0; tries < 100; tries++)
            {
                try
                {
                    new TcpClient("127.0.0.1", Ui.FeedPort).Close();
                    return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            _process.Kill();
        }
    }
}
