/*
 * Edits the main window's mail settings and account list in a modal form. The constructor copies
 * current values from the GmailMain instance into the controls. OK validates the fields and writes
 * them both to the executable's appSettings and back onto the main window. Account add, edit and
 * delete take effect at once: each rewrites the account keys in the config and rebuilds the list
 * box, independent of OK or Cancel. When the form is shown with an empty account list, it jumps
 * straight to the add-account dialog and closes itself.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Media;
using System.Reflection;
using System.Windows.Forms;

namespace GmailForWin7
{
    public partial class SettingsDlg : Form
    {
        /// <summary>
        /// Source of the initial values and owner of the Accounts list; SaveSettings and the
        /// account handlers write straight back into it.
        /// </summary>
        private GmailMain _mainWin;

        /// <summary>
        /// InitializeComponent must run before FillSettingsControls, because the controls it fills
        /// do not exist until then.
        /// </summary>
        public SettingsDlg(GmailMain mainWin)
        {
            _mainWin = mainWin;
            InitializeComponent();
            FillSettingsControls();
        }

        /// <summary>
        /// Set true after any confirmed add, edit or delete, even if the user later cancels, since
        /// those changes are already saved.
        /// </summary>
        public bool ChangedAccounts { get; protected set; }

        private void _okButton_Click(object sender, EventArgs e)
        {
            // The dialog closes only when validation passes; otherwise it stays open with error
            // icons beside the bad fields.
            if (SaveSettings())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void _useSpecifiedBrowserRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // FillSettingsControls sets this same enabled pair directly at load, so both places
            // must stay in step.
            _browserExeTextBox.Enabled = true;
            _browserBtn.Enabled = true;
        }

        private void _defaultBrowserRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            _browserExeTextBox.Enabled = false;
            _browserBtn.Enabled = false;
        }

        private void _browserBtn_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.CheckFileExists = true;
            dlg.Filter = "Executables (*.exe)|*.exe";
            dlg.Title = "Select Web Browser to use for links";

            // CheckFileExists rejects missing files here, but the typed path is checked again in
            // SaveSettings.
            if (DialogResult.OK == dlg.ShowDialog())
            {
                _browserExeTextBox.Text = dlg.FileName;
            }
        }

        private void _accountListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableOrDisableAccountButtons();
        }

        private void _deleteAccountButton_Click(object sender, EventArgs e)
        {
            // The deletion is written to the config immediately, not deferred to OK.
            if (DialogResult.Yes == MessageBox.Show(this, "Delete this account?", "Delete Account", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                AccountInfo account = _accountListBox.SelectedItem as AccountInfo;
                if (null != account)
                {
                    // Cancel is relabeled because the account change cannot be undone by closing
                    // the dialog.
                    _cancelButton.Text = "Close";
                    _mainWin.Accounts.Remove(account);
                    _accountListBox.Items.Remove(account);
                    ChangedAccounts = true;
                    // Passing null rebuilds the list with no selection, so the following call
                    // disables Edit and Delete.
                    SaveAccounts(null);
                    EnableOrDisableAccountButtons();
                }
            }
        }

        private void _editAccountButton_Click(object sender, EventArgs e)
        {
            // Also wired to the list box's DoubleClick; with nothing selected it does nothing.
            AccountInfo account = _accountListBox.SelectedItem as AccountInfo;
            if (null != account)
            {
                AccountDlg dlg = new AccountDlg(_mainWin, account);
                if (DialogResult.OK == dlg.ShowDialog())
                {
                    _cancelButton.Text = "Close";
                    ChangedAccounts = true;
                    // Rewrites the config from _mainWin.Accounts and reselects the edited account
                    // in the refilled list.
                    SaveAccounts(account);
                }
                dlg.Dispose();
            }
        }

        private void _addAccountButton_Click(object sender, EventArgs e)
        {
            AddNewAccount();
        }

        private void _browseForSoundButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.CheckFileExists = true;
            dlg.Filter = "Wav Files (*.wav)|*.wav";
            dlg.Title = "Select Sound to play for new mail";

            if (DialogResult.OK == dlg.ShowDialog())
            {
                _soundFileTextBox.Text = dlg.FileName;
            }
        }

        private void soundRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            enableOrDisableSoundControls();
        }

        private void _playButton_Click(object sender, EventArgs e)
        {
            string fileToPlay = _soundFileTextBox.Text;
            // Checked up front so a missing file gets a clear message instead of an exception
            // text.
            if (!File.Exists(fileToPlay))
            {
                MessageBox.Show(this, "Could not open the file: " + fileToPlay, "File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                using (SoundPlayer soundPlayer = new SoundPlayer())
                {
                    soundPlayer.SoundLocation = fileToPlay;
                    // PlaySync blocks the UI thread until the sound ends; any load or play
                    // exception is reported in the catch below.
                    soundPlayer.PlaySync();
                }
            }
            catch (Exception ex)
            {
                String msg = String.Format("Could not play the file: {0} ({1})", fileToPlay, ex.Message);
                MessageBox.Show(this, msg, "Error Playing Sound", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SettingsDlg_Shown(object sender, EventArgs e)
        {
            BringToFront();
            Focus();

            // if no accounts, go straight to account dialog
            if (0 == _accountListBox.Items.Count)
            {
                AddNewAccount();
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void AddNewAccount()
        {
            // The account is added to _mainWin.Accounts and saved only if AccountDlg returns OK;
            // otherwise it is discarded.
            AccountInfo account = new AccountInfo();
            AccountDlg dlg = new AccountDlg(_mainWin, account);
            if (DialogResult.OK == dlg.ShowDialog())
            {
                _cancelButton.Text = "Close";
                ChangedAccounts = true;
                _mainWin.Accounts.Add(account);
                SaveAccounts(account);
                EnableOrDisableAccountButtons();
            }
            dlg.Dispose();
        }

        private void EnableOrDisableAccountButtons()
        {
            AccountInfo account = _accountListBox.SelectedItem as AccountInfo;
            // Add is disabled once the list holds GmailMain.MaxAccounts entries; Edit and Delete
            // need a selection.
            _addAccountButton.Enabled = _accountListBox.Items.Count < GmailMain.MaxAccounts;
            _editAccountButton.Enabled = (null != account);
            _deleteAccountButton.Enabled = (null != account);
        }

        private void enableOrDisableSoundControls()
        {
            // Shared by all three sound radio buttons; the file box, browse button and play button
            // are usable only in the play-this-sound mode.
            _soundFileTextBox.Enabled = _playSoundRadioButton.Checked;
            _browseForSoundButton.Enabled = _playSoundRadioButton.Checked;
            _playButton.Enabled = _playSoundRadioButton.Checked;
        }

        private void FillSettingsControls()
        {
            _intervalTextBox.Text = _mainWin.MailCheckIntervalInMinutes.ToString();

            // A null or empty Browser means the default browser, which is already checked in the
            // designer.
            bool specified = !String.IsNullOrEmpty(_mainWin.Browser);
            if (specified)
            {
                _browserExeTextBox.Text = _mainWin.Browser;
            }
            
            _useSpecifiedBrowserRadioButton.Checked = specified;
            _browserExeTextBox.Enabled = specified;
            _browserBtn.Enabled = specified;

            // A value outside these cases leaves the designer defaults checked: the default sound
            // here and new-messages-only below.
            switch (_mainWin.NewMailSoundMode)
            {
                case SoundMode.None:
                    _noSoundRadioButton.Checked = true;
                    break;
                case SoundMode.Default:
                    _defaultSoundRadioButton.Checked = true;
                    break;
                case SoundMode.Specified:
                    _playSoundRadioButton.Checked = true;
                    break;
            }

            switch (_mainWin.MessageNotificationMode)
            {
                case NotificationMode.None:
                    _noNotificationRadioButton.Checked = true;
                    break;
                case NotificationMode.MessagesFoundSinceLastCheck:
                    _newMessagesNotificationRadioButton.Checked = true;
                    break;
                case NotificationMode.AllMessagesInInbox:
                    _allMessagesNotificationRadioButton.Checked = true;
                    break;
            }

            // The stored path is filled in regardless of mode, so switching to play-this-sound
            // shows it.
            _soundFileTextBox.Text = _mainWin.NewMailSoundFile;

            FillAccountsListBox(null);
        }

        private void FillAccountsListBox(AccountInfo accountToSelect)
        {
            // The list is rebuilt from the accounts on each call rather than patched, so it always
            // mirrors _mainWin.Accounts.
            _accountListBox.Items.Clear();
            _accountListBox.Items.AddRange(_mainWin.Accounts.ToArray());
            if (null != accountToSelect)
            {
                // Changing the selection raises SelectedIndexChanged, which refreshes the account
                // buttons.
                _accountListBox.SelectedItem = accountToSelect;
            }
        }
        
        private void SaveAccounts(AccountInfo accountToSelect)
        {
            // Next key number; it counts accounts, so numbering is dense from 1.
            int i = 1;
           
            Configuration config = ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location);
            
            // remove account lines
            for (int slot = 1; slot <= 10; slot++)
            {
                // Clears Account1 through Account10 whatever the current count, so keys left by
                // deleted accounts disappear.
                string key = String.Format("Account{0}", slot.ToString());
                config.AppSettings.Settings.Remove(key);
            }

            // re-add the current accounts
            foreach (AccountInfo account in _mainWin.Accounts)
            {
                // After deleting the second of three accounts, the remaining two are written as
                // Account1 and Account2, and no Account3 remains.
                string key = String.Format("Account{0}", i.ToString());
                string value = account.ConfigString();
                config.AppSettings.Settings.Add(key, value);
                
                i++;
            }

            // Writes the config file before the list box is refilled from the same accounts.
            config.Save();

            FillAccountsListBox(accountToSelect);
        }

        private bool SaveSettings()
        {
            // Every check below runs even after an earlier failure, so all bad fields get error
            // icons at once.
            bool hadErrors = false;
            _errorProvider.Clear();
            
            // Stays empty for the default-browser choice, which FillSettingsControls reads back as
            // the default.
            string browser = String.Empty;
            if (_useSpecifiedBrowserRadioButton.Checked)
            {
                browser = _browserExeTextBox.Text;
                if (!File.Exists(browser))
                {
                    hadErrors = true;
                    _errorProvider.SetError(_useSpecifiedBrowserRadioButton, "Browser specified does not exist.");
                }
            }

            int interval;
            String intervalText = _intervalTextBox.Text;
            // For example, "abc" fails parsing, "-5" fails the range check, and "0" or "15" pass;
            // 0 means manual checking, as the form's label says.
            if (!Int32.TryParse(intervalText, out interval))
            {
                hadErrors = true;
                _errorProvider.SetError(_intervalTextBox, "Invalid number for interval.");
            }
            else
            {
                if (0 > interval)
                {
                    hadErrors = true;
                    _errorProvider.SetError(_intervalTextBox, "Interval must be greater than or equal to 0.");
                }
            }

            // Nothing is written unless every field is valid, so config and main window are never
            // partly updated.
            if (!hadErrors)
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location);
                // Each setting key must already exist in appSettings, since only Value is assigned
                // on the existing entry.
                config.AppSettings.Settings[GmailMain.SettingBrowser].Value = browser;
                _mainWin.Browser = browser;

                config.AppSettings.Settings[GmailMain.SettingInterval].Value = interval.ToString();
                _mainWin.MailCheckIntervalInMinutes = interval;

                // Falls back to None when neither of the other notification buttons is checked.
                NotificationMode notificationMode = NotificationMode.None;
                if (_newMessagesNotificationRadioButton.Checked)
                {
                    notificationMode = NotificationMode.MessagesFoundSinceLastCheck;
                }
                else if (_allMessagesNotificationRadioButton.Checked)
                {
                    notificationMode = NotificationMode.AllMessagesInInbox;
                }
                // Stored as the enum name, such as "AllMessagesInInbox".
                config.AppSettings.Settings[GmailMain.SettingNotificationMode].Value = notificationMode.ToString();
                _mainWin.MessageNotificationMode = notificationMode;
                
                SoundMode soundMode = SoundMode.None;
                if (_defaultSoundRadioButton.Checked)
                {
                    soundMode = SoundMode.Default;
                }
                else if (_playSoundRadioButton.Checked)
                {
                    soundMode = SoundMode.Specified;
                }
                config.AppSettings.Settings[GmailMain.SettingSoundMode].Value = soundMode.ToString();
                _mainWin.NewMailSoundMode = soundMode;

                // The sound path is saved even when the sound mode is not Specified, so it
                // survives mode changes.
                config.AppSettings.Settings[GmailMain.SettingSoundFile].Value = _soundFileTextBox.Text;
                _mainWin.NewMailSoundFile = _soundFileTextBox.Text;

                config.Save();
            }

            // True tells _okButton_Click to close the dialog with OK.
            return !hadErrors;
        }
    }
}
