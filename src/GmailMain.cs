/*
 * Keeps a main window with one tab per configured mail account, polls each account's Atom inbox
 * feed on a timer, and mirrors the results onto the Windows taskbar through overlay icons, a jump
 * list and per-tab thumbnail previews. Settings and up to five accounts come from the application
 * config at startup. The first mail-check tick does the one-time setup, then each check rebuilds
 * the account message lists, the jump list and the thumbnails, and fills a queue of messages to
 * announce. A second timer then rotates the overlay icon between accounts with mail and pops one
 * balloon per tick, errors first. Flags on the form keep a check from starting while another check
 * or the settings dialog is running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.WindowsAPICodePack.Taskbar;
using System.Xml;
using System.Xml.Linq;
using System.Configuration;
using System.Diagnostics;
using Microsoft.WindowsAPICodePack.Shell;
using System.Media;

namespace GmailForWin7
{
    public partial class GmailMain : Form
    {
        #region Members
        /// <summary>
        /// Caps how many AccountN config keys ReadAccounts reads; SetupAccountGraphics also builds
        /// exactly five icon and brush pairs, indexed by each account's IconIndex.
        /// </summary>
        public const int MaxAccounts = 5;
        private const int IconBaseIndex = 1;       // first 0 is the main GmailApp icon, then start with all the others

        public const string FormTitle = "Gmail for Windows 7";
        public const string GmailAtomUrl = @"https://mail.google.com/mail/feed/atom";
        /// <summary>
        /// Keys into ConfigurationManager.AppSettings; ReadSettings reads the first five, and
        /// CheckMailForAccount reads the Atom URL key on every check so the feed address can be
        /// overridden.
        /// </summary>
        public const string SettingInterval = "MailCheckInterval";
        public const string SettingBrowser = "Browser";
        public const string SettingSoundMode = "SoundMode";
        public const string SettingSoundFile = "SoundFile";
        public const string SettingNotificationMode = "NotificationMode";
        public const string SettingAtomUrl = "GmailAtomUrl";

        /// <summary>
        /// Used as the target of the jump list's "Open Gmail" task and of the "More Messages..."
        /// entry when an account has more messages than its category can hold.
        /// </summary>
        public const string GoogleInboxUrl = @"https://mail.google.com/mail/#inbox";

        /// <summary>
        /// Static, so every form instance shares the one list that SetupAccountGraphics fills; the
        /// brush at the same index in _accountBrushes is the digit colour drawn on that icon.
        /// </summary>
        private static List<Icon> _accountIcons = null;
        private JumpList _jumpList;
        private System.Windows.Forms.Timer _mailCheckTimer;
        /// <summary>
        /// Index into Accounts of the account whose count the overlay shows; UpdateTaskbarIcon
        /// starts its round-robin search just after it.
        /// </summary>
        private int _currentlyDisplayingCountFor = -1;      // -1 = no messages to display
        /// <summary>
        /// Lets UpdateTaskbarIcon tell that the same account's count changed, so the overlay is
        /// redrawn even when the account stays the same.
        /// </summary>
        private int _lastDisplayedMessageCount = 0;
        private System.Windows.Forms.Timer _iconTimer;
        /// <summary>
        /// Set true at startup so the first OnMailCheckTick does the one-time setup before
        /// switching to the configured interval.
        /// </summary>
        private bool _isFirstCheck = true;
        /// <summary>
        /// Guards CheckForNewMail against running again while a check is in progress, for example
        /// through WndProc or the menu during a slow download.
        /// </summary>
        private bool _checkingForMail = false;
        /// <summary>
        /// True while the settings dialog is open; CheckForNewMail returns at once while it is set,
        /// so timer ticks during editing do nothing.
        /// </summary>
        private bool _editingSettings = false;
        private Icon _mainIcon;
        private List<AccountInfo> _accounts;
        private List<Brush> _accountBrushes;
        private Font _singleDigitFont;
        private Font _doubleDigitFont;
        private Font _thumbnailFont;
        private BalloonWindow _balloonWindow;
        /// <summary>
        /// HideBalloonWindow only clears the queues and hides the window when this is set;
        /// ShowBalloon sets it and closing the balloon resets it.
        /// </summary>
        private bool _showingBalloon;
        /// <summary>
        /// Recreated at the start of every CheckForNewMail; ShowNewMessages dequeues one message
        /// per icon-timer tick to show in the balloon.
        /// </summary>
        private Queue<EmailMessage> _newlyReadMessages;
        /// <summary>
        /// Created lazily on the first thumbnail close and reused afterwards; AddBackTabs stops it
        /// so it fires once per close.
        /// </summary>
        private System.Windows.Forms.Timer _createTabTimer;
        #endregion
    
        #region Form management and constructors
        public static List<Icon> AccountIcons
        {
            get 
            { 
                return _accountIcons; 
            }
            protected set
            {
                _accountIcons = value;
            }
        }

        /// <summary>
        /// InitializeComponent must run first because InitializeGmailApp reads this.Font and the
        /// tab control it creates.
        /// </summary>
        public GmailMain()
        {
            InitializeComponent();
            _mainIcon = Properties.Resources.Logo;
            InitializeGmailApp();
        }

        public string Browser { get; set; }

        /// <summary>
        /// Zero means no periodic checks: both OnMailCheckTick and EditSettings stop the timer
        /// instead of setting an interval.
        /// </summary>
        public int MailCheckIntervalInMinutes { get; set; }

        public SoundMode NewMailSoundMode { get; set; }

        public NotificationMode MessageNotificationMode { get; set; }

        public string NewMailSoundFile { get; set; }

        public List<AccountInfo> Accounts
        {
            get
            {
                return _accounts;
            }
            protected set
            {
                _accounts = value;
            }
        }

        private void InitializeGmailApp()
        {
            // All three fonts share the form font's family; the digit sizes are chosen per count
            // in CreateAccountIcon, 20 points for one digit and 14 for two or more.
            _singleDigitFont = new Font(this.Font.FontFamily, 20, FontStyle.Bold);
            _doubleDigitFont = new Font(this.Font.FontFamily, 14, FontStyle.Bold);
            _thumbnailFont = new Font(this.Font.FontFamily, 16);
            // Must come before any account icon is drawn, since CreateAccountIcon and
            // CreateAccountThumbnail index AccountIcons by IconIndex.
            SetupAccountGraphics();

            // must setup balloon before reading settings so we can pop up balloons if there are
            // errors due to those settings
            _balloonWindow = new BalloonWindow();
            _balloonWindow.BalloonClosed += new EventHandler<EventArgs>(_balloonWindow_Closed);

            // Fills the properties and Accounts; CreateAccountTabs below needs Accounts to be set.
            ReadSettings();

            // the thumbnails take each tab's handle before the form is shown; under Mono a tab page
            // only sits inside the tab control when the tab control's handle was made first
            IntPtr tabControlHandle = _tabControl.Handle;
            // Builds one tab and thumbnail per account; selecting the first tab afterwards gives a
            // defined starting tab when accounts exist.
            CreateAccountTabs();
            if (Accounts.Count != 0)
            {
                _tabControl.SelectedTab = _tabControl.TabPages[0];
            }

            _iconTimer = new System.Windows.Forms.Timer();
            // Every 5000 ms the overlay moves to the next account with mail and the next pending
            // balloon is shown, so notifications appear one every five seconds.
            _iconTimer.Interval = 5000;
            _iconTimer.Tick += new EventHandler(OnIconTimerTick);

            _currentlyDisplayingCountFor = -1;
            _isFirstCheck = true;

            _mailCheckTimer = new System.Windows.Forms.Timer();
            // Only the first tick uses this short delay; OnMailCheckTick then switches to
            // MailCheckIntervalInMinutes, for example 5 minutes becomes 300000 ms.
            _mailCheckTimer.Interval = 1500;      // quicken to make sure we pick up the first UI updates
            _mailCheckTimer.Tick += new EventHandler(OnMailCheckTick);
            _mailCheckTimer.Start();
        }

        /// <summary>
        /// Closing the balloon drops every message and error still waiting, so the remaining
        /// notifications from this check are skipped, not shown later.
        /// </summary>
        void _balloonWindow_Closed(object sender, EventArgs e)
        {
            _showingBalloon = false;
            if (_newlyReadMessages != null)
            {
                _newlyReadMessages.Clear();
            }
            ClearErrorsToDisplayForAllAccounts();
        }

        void preview_TabbedThumbnailActivated(object sender, TabbedThumbnailEventArgs e)
        {
            // Find the tab for this thumbnail, then make sure it's the active tab
            foreach (TabPage tab in _tabControl.TabPages)
            {
                // Matches the thumbnail to its tab by window handle, the same handle
                // CreateAccountThumbnail passed when building the preview.
                if (tab.Handle == e.WindowHandle)
                {
                    _tabControl.SelectedTab = tab;
                    TaskbarManager.Instance.TabbedThumbnail.SetActiveTab(tab);
                }
            }

            // now make sure the window isn't minimized
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
                BringToFront();
            }
        }

        /// <summary>
        /// Unhooks both handlers from the closed preview so the old object no longer calls into the
        /// form, then schedules CreateAccountThumbnail to build a fresh one.
        /// </summary>
        void preview_TabbedThumbnailClosed(object sender, TabbedThumbnailEventArgs e)
        {
            // detach the events from the old thumbnail
            e.TabbedThumbnail.TabbedThumbnailActivated -= new EventHandler<TabbedThumbnailEventArgs>(preview_TabbedThumbnailActivated);
            e.TabbedThumbnail.TabbedThumbnailClosed -= new EventHandler<TabbedThumbnailEventArgs>(preview_TabbedThumbnailClosed);

            // Don't respond to the tab getting deleted or we get an exception... queue up a timer to re-add the tabs to the display
            // makes no sense, but since we're keeping the tab data around, we might as well just add it back.
            if (_createTabTimer == null)
            {
                _createTabTimer = new System.Windows.Forms.Timer();
                // The 100 ms delay lets the close finish before a new preview is added for the
                // same tab handle.
                _createTabTimer.Interval = 100;
                _createTabTimer.Tick += new EventHandler(AddBackTabs);
            }

            // only ways to associate the timer with the account on this older .NET version is by storing the accountname in the tag
            _createTabTimer.Tag = e.TabbedThumbnail.Title;
            _createTabTimer.Start();
        }

        /// <summary>
        /// Looks the stored title up as an account name; if no account or tab matches, nothing is
        /// re-added and the timer simply stays stopped.
        /// </summary>
        void AddBackTabs(object sender, EventArgs e)
        {
            _createTabTimer.Stop();
            AccountInfo info = GetAccountNamed(_createTabTimer.Tag as string);      // only way to associate account with timer, when using account name
            if (info != null)
            {
                TabPage tab = GetTabForAccount(info);
                if (tab != null)
                {
                    CreateAccountThumbnail(tab, info);
                }
            }
        }

        /// <summary>
        /// The first tick comes shortly after the form is shown and does the initial setup;
        /// after that the timer runs at the configured interval and checks for mail.
        /// </summary>
        void OnMailCheckTick(object sender, EventArgs e)
        {
            // One-time setup runs here rather than in the constructor, so the jump list and a
            // possible settings dialog appear after the form is shown.
            if (_isFirstCheck)
            {
                _isFirstCheck = false;
                CreateJumpList();
                if (Accounts.Count == 0)
                {
                    // With no accounts configured the user is sent straight to the settings
                    // dialog; the check below then runs over whatever accounts the dialog left.
                    EditSettings();
                }

                if (MailCheckIntervalInMinutes == 0)
                {
                    // no timer, so stop looping
                    _mailCheckTimer.Stop();
                }
                else
                {
                    // Converts minutes to milliseconds; Timer.Interval is an int, so the product
                    // must stay below int.MaxValue.
                    _mailCheckTimer.Interval = MailCheckIntervalInMinutes * 60000;   // then go back to the original interval
                }
            }

            // Runs on every tick, including the first, so mail is fetched about 1.5 s after
            // startup.
            CheckForNewMail();
        }

        /// <summary>
        /// Simply changes the taskbar icon from 1..N where applicable
        /// </summary>
        void OnIconTimerTick(object sender, EventArgs e)
        {
            UpdateTaskbarIcon();
            ShowNewMessages();
        }

        /// <summary>
        /// Shows at most one balloon per call: pending account errors win over queued messages, and
        /// when neither is left the balloon is hidden.
        /// </summary>
        private void ShowNewMessages()
        {
            // See if there's an account with error messages to be displayed
            AccountInfo errorMsgInfo = Accounts.FirstOrDefault(a => a.ErrorsLeftToDisplay.Count > 0);
            if (errorMsgInfo != null)
            {
                string err = errorMsgInfo.ErrorsLeftToDisplay[0];
                errorMsgInfo.ErrorsLeftToDisplay.RemoveAt(0);
                ShowBalloon(errorMsgInfo.AccountName, err, errorMsgInfo.CurrentIcon);
            }
            else if (MessageNotificationMode != NotificationMode.None &&
                _newlyReadMessages != null && _newlyReadMessages.Count != 0)
            {
                EmailMessage msg = _newlyReadMessages.Dequeue();
                // Finds the owning account by searching every account's message list, for the
                // title and icon of the balloon.
                AccountInfo msgInfo = _accounts.FirstOrDefault(a => a.Messages.Contains(msg)); // yep, slow, but ok for this sending
                if (msgInfo == null)
                {
                    // shouldn't happen but just in case post back a new message
                    if (_newlyReadMessages.Count == 0)
                    {
                        HideBalloonWindow();
                    }
                    else
                    {
                        // Skips a message no account holds and tries the next one in the same
                        // call, until one is shown or the queue is empty.
                        ShowNewMessages();
                    }
                }
                else
                {
                    // Example: a message dated the 3rd of March 2024 at 14:05 formats its When
                    // line as 03Mar24 02:05 PM.
                    string msgBody = string.Format("Subject: {0}\r\nFrom: {1}\r\nWhen: {2}",
                        msg.Subject, msg.Author, msg.Date.ToString("ddMMMyy hh:mm tt"));     // no need for msg.Summary
                    ShowBalloon(msgInfo.AccountName, msgBody,  msgInfo.CurrentIcon);
                }
            }
            else
            {
                HideBalloonWindow();
            }
        }

        /// <summary>
        /// Catches special commands from user (sent via the Taskbar)
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // run a check
            if (m.Msg == WindowsMessageHelper.CheckNowMsgId)
            {
                // Custom message ids from WindowsMessageHelper trigger a check or the settings
                // dialog; every other message goes to the base form.
                CheckForNewMail();
            }
            else if (m.Msg == WindowsMessageHelper.ShowSettingsMsgId)
            {
                EditSettings();
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Called when a user hits 'shift-enter' or 'dblclick' on a message line
        /// </summary>
        private void OnShowLink(object sender, ShowMailControl.ShowLinkEventArgs e)
        {
            DisplayUrl(e.Link);
        }
        #endregion

        #region Main control events
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }
 
        private void checkNowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CheckForNewMail();
        }

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditSettings();
        }
        #endregion

        #region Startup and shutdown
        /// <summary>
        /// Five colour overlays with a digit brush each: white digits on blue, purple and red,
        /// black digits on green and orange. An account's IconIndex selects a pair.
        /// </summary>
        private void SetupAccountGraphics()
        {
            AccountIcons = new List<Icon>();
            _accountBrushes = new List<Brush>();
            AccountIcons.Add(Properties.Resources.OverlayBlueCount);
            _accountBrushes.Add(Brushes.White);
            AccountIcons.Add(Properties.Resources.OverlayGreenCount);
            _accountBrushes.Add(Brushes.Black);
            AccountIcons.Add(Properties.Resources.OverlayOrangeCount);
            _accountBrushes.Add(Brushes.Black);
            AccountIcons.Add(Properties.Resources.OverlayPurpleCount);
            _accountBrushes.Add(Brushes.White);
            AccountIcons.Add(Properties.Resources.OverlayRedCount);
            _accountBrushes.Add(Brushes.White);
        }

        /// <summary>
        /// Missing or unreadable values fall back: the interval to 1 minute when absent, and the
        /// enum properties keep their default when Enum.Parse throws.
        /// </summary>
        private void ReadSettings()
        {
            string intervalStr = ConfigurationManager.AppSettings[SettingInterval];
            int intervalInMinutes = 1;
            if (!string.IsNullOrEmpty(intervalStr))
            {
                // int.TryParse sets the result to 0 on failure, so a non-numeric value such as
                // "abc" gives an interval of 0 and disables periodic checks.
                int.TryParse(intervalStr, out intervalInMinutes);
            }
            MailCheckIntervalInMinutes = intervalInMinutes;      // store minutes so the UI is cleaner, but then convert to wait time upon calls

            Browser = ConfigurationManager.AppSettings[SettingBrowser];
            try
            {
                string soundMode = ConfigurationManager.AppSettings[SettingSoundMode];
                // A null setting makes Enum.Parse throw ArgumentNullException, which derives from
                // ArgumentException, so a missing key is caught too.
                this.NewMailSoundMode = (SoundMode)Enum.Parse(typeof(SoundMode), soundMode);
            }
            catch (ArgumentException)
            {
                // leave as default
            }
            this.NewMailSoundFile = ConfigurationManager.AppSettings[SettingSoundFile];
            try
            {
                string msgMode = ConfigurationManager.AppSettings[SettingNotificationMode];
                this.MessageNotificationMode = (NotificationMode)Enum.Parse(typeof(NotificationMode), msgMode);
            }
            catch (ArgumentException)
            {
                // leave as default
            }
            ReadAccounts();
        }

        private void OpenGmail()
        {
        }
        #endregion

        #region Mail checking
        /// <summary>
        /// Shows the overlay icon, then asks for the mail
        /// </summary>
        private void CheckForNewMail()
        {
            // Returns silently rather than queuing, so a check asked for during another check or
            // while editing settings is dropped.
            if (_checkingForMail || _editingSettings)
            {
                return;
            }

            // Stops rotation and hides the balloon, which also empties the previous queue and
            // pending errors, before the results are rebuilt.
            _iconTimer.Stop();
            HideBalloonWindow();
            bool foundNewMsg = false;
            using (Icon retrieveIcon = Properties.Resources.OverlayRetrieveMail)
            {
                // Set inside the using block and cleared in the finally, so the flag is reset even
                // when an account check throws.
                _checkingForMail = true;
                SetCheckingForMailIcon(retrieveIcon);
                _newlyReadMessages = new Queue<EmailMessage>();
                try
                {
                    foreach (AccountInfo account in Accounts)
                    {
                        if (CheckMailForAccount(account))
                        {
                            foundNewMsg = true;
                        }
                    }

                    // The jump list and thumbnails are rebuilt once after all accounts are read,
                    // not per account.
                    CreateJumpList();
                    foreach (TabPage tab in _tabControl.TabPages)
                    {
                        UpdateThumbnailForTab(tab);
                    }
                }
                finally
                {
                    _checkingForMail = false;
                    if (TaskbarManager.IsPlatformSupported)
                    {
                        // ClearIconOverlay resets _currentlyDisplayingCountFor to -1, so
                        // UpdateTaskbarIcon then starts from the first account with mail.
                        ClearIconOverlay();
                    }
                    UpdateTaskbarIcon();
                    if (foundNewMsg)
                    {
                        // Rotation and balloons only run when some account reported a message or
                        // an error; otherwise the icon timer stays stopped.
                        _iconTimer.Start();
                    }

                    // count the queue before showing its first message takes that one out
                    if (_newlyReadMessages.Count != 0)
                    {
                        PlayNewMailSound();
                    }
                    ShowNewMessages();
                }
            }
        }

        /// <summary>
        /// Reads one account's feed into its Messages, records failures in its Errors, queues
        /// notifications, and refreshes its tab. Returns true when the feed held at least one
        /// usable entry or an error occurred, not only when mail is unseen.
        /// </summary>
        private bool CheckMailForAccount(AccountInfo account)
        {
            bool foundNewMessage = false;

            XmlUrlResolver res = new XmlUrlResolver();
            // The resolver supplies the account's user name and password to the web request the
            // reader makes for the feed URL.
            res.Credentials = new NetworkCredential(account.UserName, account.Password);
            string atomUrl = ConfigurationManager.AppSettings[SettingAtomUrl];
            XmlTextReader reader = new XmlTextReader(string.IsNullOrEmpty(atomUrl) ? GmailAtomUrl : atomUrl);
            reader.XmlResolver = res;
            reader.DtdProcessing = DtdProcessing.Prohibit;
            try
            {
                XNamespace ns = XNamespace.Get("http://purl.org/atom/ns#");
                XDocument doc = XDocument.Load(reader);
                // The query is deferred and only runs in the foreach below; an entry missing
                // author, title, link, summary or issued throws there and lands in the general
                // catch as a retrieval error.
                var emails = from item in doc.Descendants(ns + "entry")
                             select new
                             {
                                 Author = item.Element(ns + "author").Element(ns + "name").Value + "(" +
                                          item.Element(ns + "author").Element(ns + "email").Value + ")",
                                 Title = item.Element(ns + "title").Value,
                                 Link = item.Element(ns + "link").Attribute("href").Value,
                                 Summary = item.Element(ns + "summary").Value,
                                 Date = item.Element(ns + "issued").Value
                             };

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(reader);
                // The old count and a copy of the old list are taken before clearing, for the icon
                // check and the since-last-check comparison below.
                int oldCount = account.Messages.Count;
                List<EmailMessage> savedMessages = new List<EmailMessage>();
                savedMessages.AddRange(account.Messages);
                account.Messages.Clear();
                // Errors are cleared only once the feed has loaded, so a failed load keeps the
                // account's earlier error list and adds to it.
                account.ClearErrors();
                foreach (var email in emails)
                {
                    // pull the message id out of the link to create a web-accessible path
                    int idx = email.Link.IndexOf("message_id=");
                    string messageLink = null;
                    if (-1 != idx)
                    {
                        int nextAmp = email.Link.IndexOf('&', idx);
                        string temp = null;
                        if (-1 != nextAmp)
                        {
                            temp = email.Link.Substring(idx + 11, nextAmp - idx - 11);
                        }
                        else
                        {
                            temp = email.Link.Substring(idx + 11);
                        }
                        temp = string.Format("#all/{0}", temp);
                        messageLink = "https://mail.google.com/mail/" + temp;
                    }

                    // Entries whose link has no message_id are skipped entirely and never appear
                    // in Messages.
                    if (messageLink != null)
                    {
                        DateTime date;
                        if (!DateTime.TryParse(email.Date, out date))
                        {
                            // An unparsable issued value falls back to the time of the check, so
                            // the entry still gets a date.
                            date = DateTime.Now;
                        }

                        // assign the replaced link with the latest URL format
                        foundNewMessage = true;
                        string subject = email.Title;
                        if (string.IsNullOrEmpty(subject))
                        {
                            subject = "(no subject)";
                        }
                        account.Messages.Add(new EmailMessage
                        {
                            Subject = subject,
                            Author = email.Author,
                            Summary = email.Summary,
                            Link = messageLink,
                            Date = date,
                        }
                        );
                    }
                }

                // A changed count drops the cached overlay so UpdateTaskbarIcon redraws it with
                // the new number; same-count changes keep the old icon.
                if (account.Messages.Count != oldCount)
                {
                    // only clear out icon for new content
                    ClearAccountIcon(account);
                }

                // queue up messages for notification according to the notification mode
                if (MessageNotificationMode != NotificationMode.None)
                {
                    foreach (EmailMessage msg in account.Messages)
                    {
                        if (MessageNotificationMode == NotificationMode.AllMessagesInInbox)
                        {
                            _newlyReadMessages.Enqueue(msg);
                        }
                        else if (MessageNotificationMode == NotificationMode.MessagesFoundSinceLastCheck)
                        {
                            // Compares links ordinally against the copy taken before this check,
                            // so only messages whose link was not in the previous list are
                            // announced.
                            if (!savedMessages.Exists(m=> 0 ==  String.CompareOrdinal(m.Link, msg.Link)))
                            {
                                _newlyReadMessages.Enqueue(msg);
                            }
                        }
                    }
                }

            }
            catch (WebException e)
            {
                // handle token/username/password failures specifically
                if (e.Message.Contains("401"))
                {
                    string msg = string.Format("Username or password error: {0}", e.Message);
                    account.Errors.Add(msg);
                    foundNewMessage = true;     // forces us to show the errors

                }
                else
                {
                    string msg = string.Format("Error retrieving mail: {0}", e.Message);
                    account.Errors.Add(msg);
                    foundNewMessage = true;     // forces us to show the errors
                }
            }
            catch (Exception e)
            {
                string msg = string.Format("Error retrieving mail: {0}", e.Message);
                account.Errors.Add(msg);
                foundNewMessage = true;     // forces us to show the errors
            }
            finally
            {
                // Closing in finally releases the reader on success and on every handled failure.
                reader.Close();
            }

            // Runs after success or failure, so the tab always reflects the current Messages list.
            UpdateEmailListFor(account);
            return foundNewMessage;
        }

        #endregion

        /// <summary>
        /// None plays nothing, Default plays the system exclamation, and Specified plays the
        /// configured file only if it exists; load and play exceptions are swallowed.
        /// </summary>
        private void PlayNewMailSound()
        {
            switch (NewMailSoundMode)
            {
                case SoundMode.None:
                    // do not play a new sound
                    return;

                case SoundMode.Default:
                    SystemSounds.Exclamation.Play();
                    break;

                case SoundMode.Specified:
                    if (System.IO.File.Exists(this.NewMailSoundFile))
                    {
                        using (var player = new SoundPlayer())
                        {
                            try
                            {
                                player.SoundLocation = this.NewMailSoundFile;
                                player.Play();
                            }
                            catch (TimeoutException)
                            {
                                // just stop playing sounds for now
                            }
                            catch (FileNotFoundException)
                            {
                                // oh well, just go on
                            }
                            catch (InvalidOperationException)
                            {
                                // weird, but whatever
                            }
                        }
                    }
                    break;
            }
        }

        private void EditSettings()
        {
            // Shows and raises the form first, since this can be reached from a taskbar message
            // while the window is not in front.
            this.Show();
            this.BringToFront();
            _editingSettings = true;
            HideBalloonWindow();
            // The browser is captured before the dialog so the jump list, whose links embed the
            // browser path, is rebuilt only when it changed.
            string browser = Browser;
            SettingsDlg dlg = new SettingsDlg(this);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                if (browser != Browser)
                {
                    CreateJumpList();
                }
                // Null during construction; otherwise an interval of 0 stops checks and any other
                // value restarts the timer with the new period.
                if (_mailCheckTimer != null)
                {
                    if (MailCheckIntervalInMinutes == 0)
                    {
                        _mailCheckTimer.Stop();
                    }
                    else
                    {
                        _mailCheckTimer.Interval = MailCheckIntervalInMinutes * 60000;
                        _mailCheckTimer.Start();
                    }
                }
            }
            // Checked regardless of OK or Cancel, so account changes the dialog reports are
            // applied to the tabs either way.
            if (dlg.ChangedAccounts)
            {
                CreateAccountTabs();
            }
            _editingSettings = false;
        }

        #region Launch jumplist
        /// <summary>
        /// Builds one custom category per account that has messages or errors, plus three fixed
        /// tasks, then refreshes the taskbar's list. Does nothing where the taskbar API is
        /// unsupported.
        /// </summary>
        private void CreateJumpList()
        {
            if (!TaskbarManager.IsPlatformSupported)
            {
                return;
            }

            _jumpList = JumpList.CreateJumpList();
            uint maxPerCategory = 10;
            if (Accounts.Count != 0)
            {
                // Splits the list's slots evenly; for example 10 slots across 3 accounts gives 3
                // per category through integer division.
                maxPerCategory = _jumpList.MaxSlotsInList / (uint)Accounts.Count;
            }
            if (maxPerCategory == 0)
            {
                maxPerCategory = 1;
            }
            // Hides the shell's recent and frequent categories so only the account categories and
            // tasks appear.
            _jumpList.KnownCategoryToDisplay = JumpListKnownCategoryType.Neither;

            // Pre accounts
            List<JumpListCustomCategory> customCategories = new List<JumpListCustomCategory>();
            foreach (AccountInfo account in Accounts)
            {
                if (account.Messages.Count > 0 || account.Errors.Count > 0)
                {
                    // Offsets by IconBaseIndex because icon 0 in the executable is the main
                    // application icon.
                    IconReference iconRef = new IconReference(Assembly.GetEntryAssembly().Location, IconBaseIndex + account.IconIndex);

                    JumpListCustomCategory category = new JumpListCustomCategory(account.AccountName);
                    customCategories.Add(category);
                    List<JumpListLink> links = new List<JumpListLink>();
                    if (account.Errors.Count != 0)
                    {
                        foreach (string err in account.Errors)
                        {
                            // Each error becomes an entry that starts the program with the
                            // Settings argument; errors are not counted against maxPerCategory.
                            JumpListLink link = new JumpListLink(Assembly.GetEntryAssembly().Location, err);
                            link.Arguments = "Settings";
                            links.Add(link);
                        }
                    }
                    UInt32 count = 1;
                    foreach (EmailMessage msg in account.Messages)
                    {
                        // count starts at 1, so with maxPerCategory 10 nine messages are listed
                        // and the tenth slot becomes "More Messages..."; with exactly nine
                        // messages no "More" entry is added.
                        if (count >= maxPerCategory)
                        {
                            JumpListLink link = BuildWebLink(GoogleInboxUrl, "More Messages...");
                            links.Add(link);
                            break;
                        }
                        JumpListLink msgLink = BuildWebLink(msg.Link, msg.Subject);
                        msgLink.IconReference = iconRef;
                        links.Add(msgLink);
                        count++;
                    }

                    // Custom
                    category.AddJumpListItems(links.ToArray());
                }
            }

            // Post accounts
            List<IJumpListTask> tasks = new List<IJumpListTask>();

            tasks.Add(BuildWebLink(GoogleInboxUrl, "Open Gmail"));
            JumpListLink link2 = new JumpListLink(Assembly.GetEntryAssembly().Location, "Check Now");
            link2.Arguments = "CheckNow";
            tasks.Add(link2);
            link2 = new JumpListLink(Assembly.GetEntryAssembly().Location, "Settings...");
            link2.Arguments = "Settings";
            tasks.Add(link2);

            _jumpList.AddUserTasks(tasks.ToArray());
            _jumpList.AddCustomCategories(customCategories.ToArray());
            _jumpList.Refresh();
        }

        /// <summary>
        /// If we're using a custom web-browser, create a link for that, rather than puting out the URL and
        /// trusting windows to find a browser.
        /// </summary>
        private JumpListLink BuildWebLink(string url, string title)
        {
            JumpListLink link = null;
            if (!string.IsNullOrEmpty(Browser))
            {
                link = new JumpListLink(Browser, title);
                link.Arguments = url;
            }
            else
            {
                link = new JumpListLink(url, title);
            }

            return link;
        }
        #endregion


        /// <summary>
        /// Same browser rule as BuildWebLink: the configured browser is launched with the URL,
        /// otherwise the URL is started directly.
        /// </summary>
        public void DisplayUrl(string url)
        {
            ProcessStartInfo info = new ProcessStartInfo(url);
            if (!string.IsNullOrEmpty(Browser))
            {
                info.FileName = Browser;
                info.Arguments = url;
            }
            Process.Start(info);
        }


        /// <summary>
        /// Polls all accounts in our settings to see what to monitor
        /// </summary>
        private void ReadAccounts()
        {
            Accounts = new List<AccountInfo>();
            // Keys run Account1 to Account5 and reading stops at the first empty one, so Account1
            // and Account3 without Account2 loads only Account1.
            for (int i = 0; i < MaxAccounts; i++)
            {
                string key = string.Format("Account{0}", (i + 1).ToString());
                string account = ConfigurationManager.AppSettings[key];
                if (string.IsNullOrEmpty(account))
                {
                    break;
                }

                AccountInfo info = AccountInfo.CreateFromConfigSetting(account);
                Accounts.Add(info);
            }
        }

        /// <summary>
        /// Rotates the overlay round-robin through accounts with messages. Example: accounts 0 and
        /// 2 have mail and 0 is shown; the first loop finds 2. Next tick, nothing is after 2, so
        /// the wrap-around loop finds 0.
        /// </summary>
        private void UpdateTaskbarIcon()
        {
            if (!TaskbarManager.IsPlatformSupported)
            {
                return;
            }

            int account = -1;
            for (int i = _currentlyDisplayingCountFor + 1; -1 == account && i < Accounts.Count; i++)
            {
                if (Accounts[i].Messages.Count != 0)
                {
                    account = i;
                }
            }
            if (-1 == account && -1 != _currentlyDisplayingCountFor)
            {
                // Wraps to the start and includes the current index, so a single account with mail
                // keeps being found.
                for (int i = 0; -1 == account && i <= _currentlyDisplayingCountFor; i++)
                {
                    if (Accounts[i].Messages.Count != 0)
                    {
                        account = i;
                    }
                }
            }

            if (-1 != account)
            {
                AccountInfo info = Accounts[account];
                // Skips redrawing when the same account is chosen with an unchanged count, so a
                // lone account's overlay is not reset every five seconds.
                if (account != _currentlyDisplayingCountFor || _lastDisplayedMessageCount != info.Messages.Count)
                {
                    if (info.CurrentIcon == null)
                    {
                        CreateAccountIcon(info);
                    }
                    SetIconOverlay(info.CurrentIcon, this.Text);
                    _currentlyDisplayingCountFor = account;
                    _lastDisplayedMessageCount = info.Messages.Count;
                    return;
                }
            }
            else if (-1 != _currentlyDisplayingCountFor)
            {
                // clear out the icon
                _currentlyDisplayingCountFor = -1;
                ClearIconOverlay();
            }
        }

        /// <summary>
        /// Shows the retrieve overlay with an indeterminate progress bar; ClearIconOverlay resets
        /// both when the check ends.
        /// </summary>
        private void SetCheckingForMailIcon(Icon retrieveIcon)
        {
            SetIconOverlay(retrieveIcon, "Retrieving mail");
            TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.Indeterminate);
        }

        private void ClearIconOverlay()
        {
            if (TaskbarManager.IsPlatformSupported)
            {
                TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.NoProgress);
                TaskbarManager.Instance.SetOverlayIcon(null, this.Text);
                // Resets the tracking fields so the next UpdateTaskbarIcon treats whatever it
                // finds as a change and sets a new overlay.
                _currentlyDisplayingCountFor = -1;
                _lastDisplayedMessageCount = 0;
            }
        }

        private void SetIconOverlay(Icon icon, string accessibilityText)
        {
            if (TaskbarManager.IsPlatformSupported)
            {
                TaskbarManager.Instance.SetOverlayIcon(icon, accessibilityText);
            }
        }

        /// <summary>
        /// Draws the account's message count centred on its colour icon and caches the result in
        /// CurrentIcon, disposing any earlier cached icon first. Counts above 9 use the smaller
        /// font, so 7 is drawn at 20 points and 12 at 14.
        /// </summary>
        private void CreateAccountIcon(AccountInfo accountInfo)
        {
            ClearAccountIcon(accountInfo);
            System.Diagnostics.Debug.Assert(accountInfo.IconIndex < AccountIcons.Count);
            Icon accountIcon = AccountIcons[accountInfo.IconIndex];

            using (Bitmap bm = accountIcon.ToBitmap())
            {
                using (Graphics g = Graphics.FromImage(bm))
                {
                    // same for ALL icons
                    StringFormat sf = new System.Drawing.StringFormat();
                    sf.LineAlignment = System.Drawing.StringAlignment.Center;
                    sf.Alignment = System.Drawing.StringAlignment.Center;

                    Font fontToUse = _singleDigitFont;
                    if (accountInfo.Messages.Count > 9)
                    {
                        fontToUse = _doubleDigitFont;
                    }
                    g.DrawString(accountInfo.Messages.Count.ToString(), fontToUse, _accountBrushes[accountInfo.IconIndex],
                        new RectangleF(0.0F, 0.0F, bm.Width, bm.Height), sf);
                    g.Flush();
                    accountInfo.CurrentIcon = Icon.FromHandle(bm.GetHicon());
                }
            }
        }

        #region Account tabs
        /// <summary>
        /// Syncs tabs with Accounts by matching tab text to account name: unmatched tabs and their
        /// thumbnails are removed, matched tabs refresh their list, and accounts without a tab get
        /// a new tab and thumbnail. A renamed account therefore loses its old tab and gets a new
        /// one.
        /// </summary>
        private void CreateAccountTabs()
        {
            TabPage selTab = null;
            if (_tabControl.TabPages.Count != 0)
            {
                selTab = _tabControl.SelectedTab;
            }

            // first delete old account tabs that are no longer represented
            List<TabPage> tabsToDelete = new List<TabPage>();
            foreach (TabPage tab in _tabControl.TabPages)
            {
                AccountInfo account = GetAccountNamed(tab.Text);
                if (account == null)
                {
                    tabsToDelete.Add(tab);

                    // remove thumbnail for previous tab (only if IsPlatformSupported)
                    if (TaskbarManager.IsPlatformSupported &&
                        TaskbarManager.Instance.TabbedThumbnail.IsThumbnailPreviewAdded(tab))
                    {
                        TaskbarManager.Instance.TabbedThumbnail.RemoveThumbnailPreview(tab);
                    }
                }
            }
            // under Mono, removing the page that holds the focus moves it into the tab control before
            // the page leaves the selected index, which then reads past the end: move it there first
            if (tabsToDelete.Count != 0)
            {
                ActiveControl = _tabControl;
            }
            tabsToDelete.ForEach((t) => _tabControl.TabPages.Remove(t));

            // make sure they have a tab, create one if not
            foreach (AccountInfo account in Accounts)
            {
                TabPage tab = GetTabForAccount(account);

                // just update existing
                if (tab != null)
                {
                    // only update the UI
                    UpdateEmailListFor(account);
                }
                else
                {
                    // a NEW window!
                    tab = new TabPage(account.AccountName);
                    ShowMailControl showMailControl = new ShowMailControl(account);
                    showMailControl.Dock = System.Windows.Forms.DockStyle.Fill;
                    showMailControl.Visible = true;
                    tab.Controls.Add(showMailControl);

                    // The new tab is added, selected and painted before its thumbnail is created,
                    // so the preview starts from a shown tab.
                    _tabControl.TabPages.Add(tab);
                    showMailControl.ShowLink += new EventHandler<ShowMailControl.ShowLinkEventArgs>(OnShowLink);
                    _tabControl.SelectedTab = tab;
                    _tabControl.Update();

                    CreateAccountThumbnail(tab, account);
                }
            }

            // With exactly one account its tab is selected, replacing whatever selection was saved
            // above.
            if (1 == Accounts.Count && 0 < _tabControl.TabPages.Count)
            {
                selTab = _tabControl.TabPages[0];
            }

            // Restores the selection saved at the start, since creating each new tab selected it,
            // and tells the taskbar which thumbnail is active.
            if (Accounts.Count != 0 && _tabControl.SelectedTab != selTab)
            {
                _tabControl.SelectedTab = selTab;
                this.Update();
                if (selTab != null && TaskbarManager.IsPlatformSupported)
                {
                    TaskbarManager.Instance.TabbedThumbnail.SetActiveTab(selTab);
                }
            }
        }

        private void CreateAccountThumbnail(TabPage tab, AccountInfo account)
        {
            if (!TaskbarManager.IsPlatformSupported)
            {
                return;
            }

            // add a thumbnail window for our breakaway preview
            TabbedThumbnail preview = new TabbedThumbnail(this.Handle, tab.Handle);
            if (preview != null)
            {
                preview.DisplayFrameAroundBitmap = false;
                // Uses the plain colour icon for the account rather than the one with the count
                // drawn on it.
                preview.SetWindowIcon(AccountIcons[account.IconIndex]);
                TaskbarManager.Instance.TabbedThumbnail.AddThumbnailPreview(preview);
                UpdateThumbnailForTab(tab);
                _tabControl.SelectedTab = tab;

                // show this tab by ACTIVATING the thumbnail
                preview.TabbedThumbnailActivated += new EventHandler<TabbedThumbnailEventArgs>(preview_TabbedThumbnailActivated);

                // re-add the thumbnail if the user closes it
                preview.TabbedThumbnailClosed += new EventHandler<TabbedThumbnailEventArgs>(preview_TabbedThumbnailClosed);
            }
        }

        /// <summary>
        /// Renders a 300 by 300 bitmap for the tab's preview: the account's errors if any,
        /// otherwise its messages, or "No Messages" when both are empty. Tabs without a preview or
        /// account are left alone.
        /// </summary>
        private void UpdateThumbnailForTab(TabPage tab)
        {
            if (!TaskbarManager.IsPlatformSupported)
            {
                return;
            }

            TabbedThumbnail preview = TaskbarManager.Instance.TabbedThumbnail.GetThumbnailPreview(tab);
            if (preview != null)
            {
                AccountInfo account = GetAccountNamed(tab.Text);
                if (account != null)
                {
                    using (Bitmap bm = new Bitmap(300,300))
                    {
                        if (bm != null)
                        {
                            StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
                            StringBuilder text = new StringBuilder();
                            if (account.Errors.Count != 0)
                            {
                                foreach (string err in account.Errors)
                                {
                                    if (text.Length != 0)
                                    {
                                        text.Append("\r\n");
                                    }

                                    text.Append(err);

                                    // Error messages should wrap in text so none is lost
                                    sf = new StringFormat(StringFormatFlags.NoClip);
                                }
                            }
                            else
                            {
                                int count = 1;
                                foreach (EmailMessage msg in account.Messages)
                                {
                                    count++;
                                    if (text.Length != 0)
                                    {
                                        text.Append("\r\n");
                                    }
                                    text.Append(msg.ToString());
                                    // count starts at 1 and is raised before each message, so the
                                    // loop stops after the fifteenth message is appended.
                                    if (count > 15)
                                    {
                                        break;
                                    }
                                }
                            }
                            if (text.Length == 0)
                            {
                                text.Append("No Messages");
                            }

                            using (Graphics g = Graphics.FromImage(bm))
                            {
                                try
                                {
                                    // Width and height minus one keep the right and bottom border
                                    // lines inside the bitmap.
                                    RectangleF rect = new RectangleF(0, 0, bm.Width - 1, bm.Height - 1);
                                    g.DrawRectangle(Pens.Black, rect.Left, rect.Top, rect.Width, rect.Height);
                                    g.DrawString(text.ToString(), _thumbnailFont, Brushes.Black,
                                                             rect, sf);
                                }
                                finally
                                {
                                    g.Dispose();
                                }

                                preview.SetImage(bm);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Exact, case-sensitive match on the name; returns the first match, or null when none
        /// exists, which callers check.
        /// </summary>
        public AccountInfo GetAccountNamed(string accountName)
        {
            return Accounts.FirstOrDefault(a => a.AccountName == accountName);
        }

        /// <summary>
        /// Tabs are tied to accounts only by their text, the account name given when
        /// CreateAccountTabs made the tab.
        /// </summary>
        private TabPage GetTabForAccount(AccountInfo account)
        {
            return _tabControl.TabPages.OfType<TabPage>().FirstOrDefault(t => t.Text == account.AccountName);
        }

        /// <summary>
        /// Disposes the cached count icon and nulls it, so UpdateTaskbarIcon knows to call
        /// CreateAccountIcon again.
        /// </summary>
        private static void ClearAccountIcon(AccountInfo accountInfo)
        {
            if (accountInfo.CurrentIcon != null)
            {
                accountInfo.CurrentIcon.Dispose();
            }
            accountInfo.CurrentIcon = null;
        }

        /// <summary>
        /// Hiding also discards every queued message and pending error, so notifications not yet
        /// shown are dropped.
        /// </summary>
        private void HideBalloonWindow()
        {
            if (_showingBalloon)
            {
                if (_newlyReadMessages != null)
                {
                    _newlyReadMessages.Clear();
                }
                ClearErrorsToDisplayForAllAccounts();
                _balloonWindow.Hide();
                _showingBalloon = false;
            }
        }

        private void ClearErrorsToDisplayForAllAccounts()
        {
            foreach (AccountInfo i in Accounts)
            {
                i.ErrorsLeftToDisplay.Clear();
            }
        }

        private void ShowBalloon(string title, string msg, Icon icon)
        {
            _showingBalloon = true;
            _balloonWindow.ShowMessage(title, msg, icon);
        }

        /// <summary>
        /// Finds the tab's ShowMailControl by exact type and asks it to refresh; accounts without a
        /// tab or control are skipped.
        /// </summary>
        private void UpdateEmailListFor(AccountInfo account)
        {
            TabPage tab = GetTabForAccount(account);
            if (tab != null)
            {
                ShowMailControl showMailControl = tab.Controls.OfType<Control>().FirstOrDefault(c => c.GetType() == typeof(ShowMailControl)) as ShowMailControl;
                if (showMailControl != null)
                {
                    showMailControl.UpdateEmailList();
                }
            }
        }
    }
}
