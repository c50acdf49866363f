/*
 * Tests the main window at start: a tab per configured account with its mail view and the File
 * menu, the account dialog opened by the first tick when no account exists, and Exit disposing the
 * window.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GmailForWin7.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowHasATabPerAccountAndTheFileMenu()
        {
            Ui.Run(() =>
            {
                Ui.WriteMailbox("alice\tpw");
                // with no interval set, mail is checked every minute from the first tick on
                Ui.Settings(new[] { Ui.Account("Home", "alice", "pw"), Ui.Account("Work", "bob", "pw", 3) }, "MailCheckInterval", "");
                using (GmailMain main = Ui.Start())
                {
                    Assert.Equal(1, main.MailCheckIntervalInMinutes);
                    Assert.Equal("Gmail for Windows 7", main.Text);
                    TabControl tabs = Ui.Find<TabControl>(main, "_tabControl");
                    Assert.Equal(new[] { "Home", "Work" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
                    Assert.True(tabs.TabPages[0].Controls.OfType<ShowMailControl>().Single().Visible);
                    // OfType keeps only menu items, so any separators in the File menu are left
                    // out of the comparison.
                    Assert.Equal(new[] { "&Check Now", "&Settings...", "E&xit" },
                        ((ToolStripMenuItem)main.MainMenuStrip.Items[0]).DropDownItems.OfType<ToolStripMenuItem>().Select(i => i.Text));
                }
            });
        }

        [Fact]
        public void WithNoAccountsTheFirstTickGoesStraightToTheAccountDialog()
        {
            Ui.Run(() =>
            {
                Ui.Settings(new AccountInfo[0]);
                bool sawAccountDialog = false;
                // Handlers are registered before Start, because the first tick opens the dialog
                // modally while Start is pumping.
                Ui.WhenShown<AccountDlg>(dlg =>
                {
                    sawAccountDialog = true;
                    Ui.Click(dlg, "_cancelButton");
                });
                // This handler does nothing, so a SettingsDlg shown after the account dialog would
                // stay open and fail the check below.
                Ui.WhenShown<SettingsDlg>(dlg => { });
                using (GmailMain main = Ui.Start())
                {
                    Assert.True(sawAccountDialog);
                    Assert.Empty(Application.OpenForms.OfType<SettingsDlg>());
                    Assert.Equal(0, Ui.Find<TabControl>(main, "_tabControl").TabCount);
                }
            });
        }

        [Fact]
        public void FileExitClosesTheWindow()
        {
            Ui.Run(() =>
            {
                Ui.Settings(new[] { Ui.Account("Home", "alice", "pw") });
                // No using block here, since Exit itself must dispose the window, which is what
                // this test checks.
                GmailMain main = Ui.Start();
                Ui.Menu(main, "E&xit").PerformClick();
                Assert.True(main.IsDisposed);
            });
        }
    }
}
