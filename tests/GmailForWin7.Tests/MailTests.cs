using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace GmailForWin7.Tests
{
    public class MailTests
    {
        /// <summary>
        /// Builds one mailbox line of tab-separated fields: the account's user and password, the
        /// sender's name and address, the subject, a summary made from the subject, and a
        /// timestamp.
        /// </summary>
        private static string Message(string user, string subject)
        {
            return string.Join("\t", user, "pw", "Bob Baker", "bob@example.com", subject, "About " + subject, "2026-12-10T12:30:00Z");
        }

        private static ListView MessageList(GmailMain main, int tab)
        {
            return Ui.Find<ListView>(Ui.Find<TabControl>(main, "_tabControl").TabPages[tab], "_messageListView");
        }

        /// <summary>
        /// The last BalloonWindow opened, taken as the one the program currently shows.
        /// </summary>
        private static BalloonWindow Balloon()
        {
            return Application.OpenForms.OfType<BalloonWindow>().Last();
        }

        /// <summary>
        /// Reads the balloon as title, a colon, then message, or hidden when it is not visible, so
        /// one string checks both what is shown and whether it is shown.
        /// </summary>
        private static string BalloonText()
        {
            BalloonWindow balloon = Balloon();
            return balloon.Visible ? Ui.Find<Label>(balloon, "_titleLabel").Text + ": " + Ui.Find<Label>(balloon, "_messageLabel").Text : "hidden";
        }

        /// <summary>
        /// Calls a protected On method by reflection and picks the overload by the runtime type of
        /// e, so a KeyEventArgs reaches OnKeyDown(KeyEventArgs).
        /// </summary>
        private static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        [Fact]
        public void CheckNowListsEachAccountsMessagesAndRecordsFeedErrors()
        {
            Ui.Run(() =>
            {
                // The mailbox has one message for alice and a bob entry with password pw and no
                // messages, so the Work account, set up with a wrong password, fails to log in.
                Ui.WriteMailbox(Message("alice", "Lunch"), "bob\tpw");
                Ui.Settings(new[] { Ui.Account("Home", "alice", "pw"), Ui.Account("Work", "bob", "wrong") });
                using (GmailMain main = Ui.Start())
                {
                    Assert.StartsWith("Work: Username or password error: ", BalloonText());
                    // A second message is added, so checking again must list both on the first
                    // tab: the subject, then the sender name with the address in parentheses.
                    Ui.WriteMailbox(Message("alice", "Lunch"), Message("alice", "Tickets"), "bob\tpw");
                    Ui.Menu(main, "&Check Now").PerformClick();

                    Assert.Equal(new[] { "Lunch|Bob Baker(bob@example.com)", "Tickets|Bob Baker(bob@example.com)" },
                        MessageList(main, 0).Items.Cast<ListViewItem>().Select(i => i.Text + "|" + i.SubItems[1].Text));
                    // Errors are kept per account: the failed login is Work's latest entry, while
                    // Home has none.
                    Assert.StartsWith("Username or password error: ", main.Accounts[1].Errors.Last());
                    Assert.Empty(main.Accounts[0].Errors);
                }

                // A free port with nothing listening makes the feed request fail; the error is
                // recorded for the account and shown in the balloon, and the window stays open.
                Ui.Settings(new[] { Ui.Account("Home", "alice", "pw") }, "GmailAtomUrl", string.Format("http://127.0.0.1:{0}/mail/feed/atom", Ui.FreePort()));
                using (GmailMain main = Ui.Start())
                {
                    Assert.StartsWith("Error retrieving mail: ", main.Accounts[0].Errors.Single());
                    Assert.StartsWith("Home: Error retrieving mail: ", BalloonText());
                    Assert.True(main.Visible);
                }
            });
        }

        [Fact]
        public void TheBalloonShowsEachNewMessageInTurnByTheNotificationMode()
        {
            Ui.Run(() =>
            {
                Ui.WriteMailbox(Message("alice", "M1"), Message("alice", "M2"));
                Ui.Settings(new[] { Ui.Account("Home", "alice", "pw") });
                using (GmailMain main = Ui.Start())
                {
                    // Two new messages arrive at start. The balloon shows the first with its
                    // subject, sender and formatted time, and after five and a half seconds of
                    // pumping it has moved on to the second.
                    Assert.StartsWith("Home: Subject: M1\r\nFrom: Bob Baker(bob@example.com)\r\nWhen: 10Dec26", BalloonText());
                    Ui.Pump(5500);
                    Assert.StartsWith("Home: Subject: M2", BalloonText());

                    // since the last check: only the new message is queued, then the balloon hides
                    Ui.WriteMailbox(Message("alice", "M1"), Message("alice", "M2"), Message("alice", "M3"));
                    Ui.Menu(main, "&Check Now").PerformClick();
                    Assert.StartsWith("Home: Subject: M3", BalloonText());
                    Ui.Pump(5500);
                    Assert.Equal("hidden", BalloonText());

                    // closing the balloon drops what is left in the queue
                    Ui.WriteMailbox(Message("alice", "M1"), Message("alice", "M2"), Message("alice", "M3"), Message("alice", "M4"), Message("alice", "M5"));
                    Ui.Menu(main, "&Check Now").PerformClick();
                    // M4 is on show when the close button is pressed; the pumped interval
                    // afterwards proves M5 was dropped rather than shown next.
                    Assert.StartsWith("Home: Subject: M4", BalloonText());
                    Ui.Click(Balloon(), "_closeButton");
                    Ui.Pump(5500);
                    Assert.Equal("hidden", BalloonText());

                    // With notifications off, a check that finds a new message leaves the balloon
                    // hidden.
                    main.MessageNotificationMode = NotificationMode.None;
                    Ui.WriteMailbox(Message("alice", "M6"));
                    Ui.Menu(main, "&Check Now").PerformClick();
                    Assert.Equal("hidden", BalloonText());
                }
            });
        }

        [Fact]
        public void ACheckThatQueuedMessagesPlaysTheChosenSoundAndPlaySaysWhenTheFileIsMissing()
        {
            // The fixed temp path is deleted and recreated as a FIFO with mkfifo, so each run
            // starts from a fresh pipe.
            string sound = Path.Combine(Path.GetTempPath(), "gmailforwin7-test-sound.wav");
            File.Delete(sound);
            Process.Start("mkfifo", sound).WaitForExit();
            // the sound file is a pipe: the player opening it to read lets this writer through
            Process played = Process.Start("sh", "-c 'printf RIFF > " + sound + "'");
            string wav = Path.Combine(Path.GetTempPath(), "gmailforwin7-test-silence.wav");
            using (BinaryWriter w = new BinaryWriter(File.Create(wav)))
            {
                // 16-bit mono PCM at 8 kHz: a tenth of a second of silence
                w.Write(Encoding.ASCII.GetBytes("RIFF"));
                // The RIFF size counts everything after these eight bytes: 4 for WAVE, 24 for the
                // fmt chunk and 8 for the data header make 36, plus the 1600 data bytes.
                w.Write(36 + 1600);
                w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                // The fmt chunk holds its size, 16, then format 1 (PCM) and 1 channel packed into
                // one int, a rate of 8000, a byte rate of 16000 (8000 samples of 2 bytes), then
                // block align 2 and 16 bits packed the same way. Little-endian ints put each low
                // half first.
                foreach (int field in new[] { 16, 1 | 1 << 16, 8000, 16000, 2 | 16 << 16 })
                {
                    w.Write(field);
                }
                w.Write(Encoding.ASCII.GetBytes("data"));
                w.Write(1600);
                // The 1600 zero bytes are 800 two-byte samples, a tenth of a second at 8000
                // samples per second.
                w.Write(new byte[1600]);
            }
            try
            {
                Ui.Run(() =>
                {
                    Ui.WriteMailbox(Message("alice", "M1"));
                    Ui.Settings(new[] { Ui.Account("Home", "alice", "pw") }, "SoundMode", "Specified", "SoundFile", sound);
                    using (GmailMain main = Ui.Start())
                    {
                        // The writer exiting within five seconds shows that the check which queued
                        // M1 opened the sound file for reading.
                        Assert.True(played.WaitForExit(5000));

                        string message = null;
                        Ui.WhenShown<SettingsDlg>(dlg =>
                        {
                            Ui.WhenShown<Form>(box =>
                            {
                                message = Ui.MessageText(box);
                                Ui.Press(box, "OK");
                            }, "MessageBoxForm");
                            // a real sound plays to its end (on the sound card's stand-in here)
                            Ui.Find<TextBox>(dlg, "_soundFileTextBox").Text = wav;
                            Ui.Click(dlg, "_playButton");
                            // Playing the valid file raises no MessageBox, so message is still
                            // null here.
                            Assert.Null(message);
                            Ui.Find<TextBox>(dlg, "_soundFileTextBox").Text = "/no/such/sound.wav";
                            Ui.Click(dlg, "_playButton");
                            Ui.Click(dlg, "_cancelButton");
                        });
                        Ui.Modal(() => Ui.Menu(main, "&Settings...").PerformClick());
                        // The handler captures the missing file's message, which is asserted only
                        // after Modal returns.
                        Assert.Equal("Could not open the file: /no/such/sound.wav", message);
                    }
                });
            }
            finally
            {
                // If the program never opened the pipe, the writer is still blocked, so it is
                // killed to keep it from outliving the test.
                if (!played.HasExited)
                {
                    played.Kill();
                }
            }
        }

        [Fact]
        public void DoubleClickOrShiftEnterOpensTheMessageWithTheChosenBrowser()
        {
            string opened = Path.Combine(Path.GetTempPath(), "gmailforwin7-test-opened.txt");
            string browser = Path.Combine(Path.GetTempPath(), "gmailforwin7-test-browser.sh");
            File.WriteAllText(browser, "#!/bin/sh\necho \"$1\" >> " + opened + "\n");
            Process.Start("chmod", "+x " + browser).WaitForExit();
            // The record is removed first, so the assertion counts only this run's openings.
            File.Delete(opened);
            Ui.Run(() =>
            {
                Ui.WriteMailbox(Message("alice", "M1"));
                Ui.Settings(new[] { Ui.Account("Home", "alice", "pw") }, "Browser", browser);
                using (GmailMain main = Ui.Start())
                {
                    string link = main.Accounts[0].Messages.Single().Link;
                    Assert.StartsWith("https://mail.google.com/mail/#all/", link);
                    ListView list = MessageList(main, 0);
                    list.Items[0].Selected = true;
                    // Double-click and Shift+Enter should each open the selected message, while
                    // plain Enter opens nothing, so exactly two lines of the same link are
                    // expected.
                    Raise(list, "OnDoubleClick", EventArgs.Empty);
                    Raise(list, "OnKeyDown", new KeyEventArgs(Keys.Enter | Keys.Shift));
                    Raise(list, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                    // The script runs as a separate process, so messages are pumped for a second
                    // before its output is read.
                    Ui.Pump(1000);
                    Assert.Equal(new[] { link, link }, File.ReadAllLines(opened));
                }
            });
        }

        [Fact]
        public void ACheckReachesTheTaskbarWithCountThumbnailsAndJumpList()
        {
            // The taskbar stub reports each change as a Console line, so standard output is
            // captured for the whole run and restored in finally even if the test fails.
            StringWriter taskbar = new StringWriter();
            TextWriter stdout = Console.Out;
            Console.SetOut(taskbar);
            try
            {
                Ui.Run(() =>
                {
                    // Alice gets six messages and bob none; the Work account uses colour index 4.
                    Ui.WriteMailbox(Enumerable.Range(1, 6).Select(i => Message("alice", "M" + i)).Concat(new[] { "bob\tpw" }).ToArray());
                    Ui.Settings(new[] { Ui.Account("Home", "alice", "pw"), Ui.Account("Work", "bob", "pw", 4) });
                    using (GmailMain main = Ui.Start())
                    {
                    }
                });
            }
            finally
            {
                Console.SetOut(stdout);
            }
            // Lines are taken after the first Indeterminate progress line, where the check begins.
            // With six subjects the jump list shows four, then More Messages, and the overlay is
            // cleared before it is set again.
            string[] lines = taskbar.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            int check = Array.IndexOf(lines, "Taskbar: progress state Indeterminate");
            Assert.Equal(new[]
            {
                "Taskbar: jump list Home: M1 | M2 | M3 | M4 | More Messages...",
                "Taskbar: jump list tasks: Open Gmail | Check Now | Settings...",
                "Taskbar: thumbnail image: Home",
                "Taskbar: thumbnail image: Work",
                "Taskbar: progress state NoProgress",
                "Taskbar: overlay icon cleared (Gmail for Windows 7)",
                "Taskbar: overlay icon set (Gmail for Windows 7)",
            }, lines.Skip(check + 1).Take(7));
            // The Work preview only has to appear somewhere in the output, not within those seven
            // lines.
            Assert.Contains("Taskbar: thumbnail added: Work", lines);
        }
    }
}
