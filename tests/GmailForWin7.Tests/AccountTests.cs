/*
 * Tests adding, editing and deleting accounts through the settings dialog, and how accounts are
 * written to and read back from config lines. Each test starts from settings written by
 * Ui.Settings and opens dialogs with menu clicks wrapped in Ui.Modal. It acts inside them from
 * handlers registered with Ui.WhenShown before the click that blocks. Results are checked on the
 * main window's tabs and on the appSettings the program saved.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace GmailForWin7.Tests
{
    public class AccountTests
    {
        /// <summary>
        /// Sets the four account dialog fields by control name; colour is an index into the colour
        /// combo box, whose items are asserted in order below, so 2 selects Orange.
        /// </summary>
        private static void Fill(AccountDlg dlg, string name, string user, string password, int colour)
        {
            Ui.Find<TextBox>(dlg, "_accountNameTextBox").Text = name;
            Ui.Find<TextBox>(dlg, "_userNameTextBox").Text = user;
            Ui.Find<TextBox>(dlg, "_passwordTextBox").Text = password;
            Ui.Find<ComboBox>(dlg, "_colorComboBox").SelectedIndex = colour;
        }

        private static string[] Tabs(GmailMain main)
        {
            return Ui.Find<TabControl>(main, "_tabControl").TabPages.Cast<TabPage>().Select(t => t.Text).ToArray();
        }

        [Fact]
        public void AddEditAndDeleteAreSavedAtOnceWithTheirPasswordEncryptedAndTheTabsFollow()
        {
            Ui.Run(() =>
            {
                Ui.Settings(new[] { Ui.Account("Home", "alice", "pw") });
                using (GmailMain main = Ui.Start())
                {
                    Ui.WhenShown<SettingsDlg>(dlg =>
                    {
                        // Registered before the Add click, because that click blocks in ShowDialog
                        // until this handler, run from a timer tick inside the modal loop, closes
                        // the dialog with OK.
                        Ui.WhenShown<AccountDlg>(acc =>
                        {
                            Assert.Equal(new[] { "Blue", "Green", "Orange", "Purple", "Red" },
                                Ui.Find<ComboBox>(acc, "_colorComboBox").Items.Cast<string>());
                            Assert.True(Ui.Find<TextBox>(acc, "_passwordTextBox").UseSystemPasswordChar);
                            Ui.Click(acc, "_okButton");
                            Assert.True(acc.Visible);
                            Assert.NotEmpty(Ui.Error(acc, "_accountNameTextBox"));
                            Assert.NotEmpty(Ui.Error(acc, "_userNameTextBox"));

                            // Home is already taken by the existing account, so this OK is refused
                            // with a name error and the dialog stays open.
                            Fill(acc, "Home", "bob", "secret", 2);
                            Ui.Click(acc, "_okButton");
                            Assert.True(acc.Visible);
                            Assert.Equal("Another account already has this name.", Ui.Error(acc, "_accountNameTextBox"));

                            // A new name is accepted and closes the dialog; this account becomes
                            // Account2 in the saved settings.
                            Fill(acc, "Work", "bob", "secret", 2);
                            Ui.Click(acc, "_okButton");
                        });
                        Ui.Click(dlg, "_addAccountButton");
                        // After an add the cancel button reads Close, and the later checks show
                        // the change is kept even though the dialog is left through that button.
                        Assert.Equal("Close", Ui.Find<Button>(dlg, "_cancelButton").Text);

                        ListBox list = Ui.Find<ListBox>(dlg, "_accountListBox");
                        list.SelectedIndex = 0;
                        Ui.WhenShown<AccountDlg>(acc =>
                        {
                            Assert.Equal("alice", Ui.Find<TextBox>(acc, "_userNameTextBox").Text);
                            Ui.Find<TextBox>(acc, "_accountNameTextBox").Text = "Personal";
                            Ui.Click(acc, "_okButton");
                        });
                        // OnDoubleClick is protected, so it is invoked by reflection; a
                        // double-click on the selected entry opens the edit dialog handled just
                        // above.
                        typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
                        // Entries read as account name, a dash, then user name, here after the
                        // rename from Home to Personal.
                        Assert.Equal(new[] { "Personal - alice", "Work - bob" }, list.Items.Cast<object>().Select(i => i.ToString()));

                        Ui.Click(dlg, "_cancelButton");
                    });
                    Ui.Modal(() => Ui.Menu(main, "&Settings...").PerformClick());

                    // Closing the dialog rebuilds the tabs from the edited list, in list order.
                    Assert.Equal(new[] { "Personal", "Work" }, Tabs(main));
                    var saved = Ui.Saved();
                    // The saved line must not hold the password as typed, yet parsing it back
                    // yields that password, so the stored form is encrypted and reversible.
                    Assert.DoesNotContain("secret", saved["Account2"].Value);
                    AccountInfo work = AccountInfo.CreateFromConfigSetting(saved["Account2"].Value);
                    Assert.Equal(new object[] { "Work", "bob", "secret", 2 }, new object[] { work.AccountName, work.UserName, work.Password, work.IconIndex });
                    Assert.Equal("Personal", AccountInfo.CreateFromConfigSetting(saved["Account1"].Value).AccountName);

                    Ui.WhenShown<SettingsDlg>(dlg =>
                    {
                        Ui.Find<ListBox>(dlg, "_accountListBox").SelectedIndex = 0;
                        // Deleting asks for confirmation in a MessageBox, found by Mono's form
                        // type name and answered Yes.
                        Ui.WhenShown<Form>(box => Ui.Press(box, "Yes"), "MessageBoxForm");
                        Ui.Click(dlg, "_deleteAccountButton");
                        Assert.False(Ui.Find<Button>(dlg, "_deleteAccountButton").Enabled);
                        Ui.Click(dlg, "_cancelButton");
                    });
                    Ui.Modal(() => Ui.Menu(main, "&Settings...").PerformClick());

                    Assert.Equal(new[] { "Work" }, Tabs(main));
                    // Deleting the first account renumbers the rest, so Work moves from Account2
                    // to Account1 and no Account2 key remains.
                    Assert.Null(Ui.Saved()["Account2"]);
                    Assert.Equal("Work", AccountInfo.CreateFromConfigSetting(Ui.Saved()["Account1"].Value).AccountName);
                }
            });
        }

        [Fact]
        public void DeletingTheAccountWhoseListHasTheFocusLeavesTheWindowWithTheOtherTabs()
        {
            Ui.Run(() =>
            {
                Ui.Settings(new[] { Ui.Account("Home", "alice", "pw"), Ui.Account("Work", "bob", "pw") });
                using (GmailMain main = Ui.Start())
                {
                    TabControl tabs = Ui.Find<TabControl>(main, "_tabControl");
                    // Selecting the second tab and focusing its message list sets up the case
                    // where the focused control belongs to the account about to be deleted.
                    tabs.SelectedIndex = 1;
                    main.ActiveControl = Ui.Find<ListView>(tabs.TabPages[1], "_messageListView");
                    Ui.WhenShown<SettingsDlg>(dlg =>
                    {
                        Ui.Find<ListBox>(dlg, "_accountListBox").SelectedIndex = 1;
                        Ui.WhenShown<Form>(box => Ui.Press(box, "Yes"), "MessageBoxForm");
                        Ui.Click(dlg, "_deleteAccountButton");
                        Ui.Click(dlg, "_cancelButton");
                    });
                    Ui.Modal(() => Ui.Menu(main, "&Settings...").PerformClick());

                    // The main window must survive the removal of the focused tab and keep only
                    // the other account's tab.
                    Assert.True(main.Visible);
                    Assert.Equal(new[] { "Home" }, Tabs(main));
                }
            });
        }

        [Fact]
        public void AddIsDisabledAtFiveAccounts()
        {
            Ui.Run(() =>
            {
                // Five accounts, A1 to A5, fill the list; Enabled is read inside the handler and
                // asserted only after Modal returns, once the dialog is closed.
                Ui.Settings(Enumerable.Range(1, 5).Select(i => Ui.Account("A" + i, "user" + i, "pw")));
                using (GmailMain main = Ui.Start())
                {
                    bool addEnabled = true;
                    Ui.WhenShown<SettingsDlg>(dlg =>
                    {
                        Ui.Find<ListBox>(dlg, "_accountListBox").SelectedIndex = 4;
                        addEnabled = Ui.Find<Button>(dlg, "_addAccountButton").Enabled;
                        Ui.Click(dlg, "_cancelButton");
                    });
                    Ui.Modal(() => Ui.Menu(main, "&Settings...").PerformClick());
                    Assert.False(addEnabled);
                }
            });
        }

        [Fact]
        public void AConfigLineOfAnotherShapeIsReportedAndAnUnknownColourFallsBackToBlue()
        {
            Ui.Run(() =>
            {
                Ui.Settings(new[] { Ui.Account("Home", "alice", "pw") });
                using (GmailMain main = Ui.Start())
                {
                    // Colour index 5 is past the five colours, so the parsed account falls back to
                    // 0, Blue; index 4, Red, is in range and kept.
                    Assert.Equal(0, AccountInfo.CreateFromConfigSetting(Ui.Account("Red", "bob", "pw", 5).ConfigString()).IconIndex);
                    Assert.Equal(4, AccountInfo.CreateFromConfigSetting(Ui.Account("Red", "bob", "pw", 4).ConfigString()).IconIndex);

                    string message = null;
                    // Registered before the parse, because the error MessageBox is modal and
                    // blocks the call until OK is pressed from the timer.
                    Ui.WhenShown<Form>(box =>
                    {
                        message = Ui.MessageText(box);
                        Ui.Press(box, "OK");
                    }, "MessageBoxForm");
                    // A line of three tab-separated fields is not an account line, so parsing
                    // returns null and the message shows the raw line in parentheses.
                    Assert.Null(AccountInfo.CreateFromConfigSetting("0\tbob\tWork"));
                    Assert.Equal("Error reading account settings in config file:(0\tbob\tWork)", message);
                }
            });
        }
    }
}
