using System;
using System.Windows.Forms;

namespace GmailForWin7
{
    /// <summary>
    /// Edits one account in place; nothing is changed unless OK passes the checks.
    /// </summary>
    public partial class AccountDlg : Form
    {
        private GmailMain _mainWin;
        private AccountInfo _account;

        public AccountDlg(GmailMain mainWin, AccountInfo account)
        {
            _mainWin = mainWin;
            _account = account;
            InitializeComponent();

            _accountNameTextBox.Text = account.AccountName;
            _userNameTextBox.Text = account.UserName;
            _passwordTextBox.Text = account.Password;
            _colorComboBox.SelectedIndex = account.IconIndex;
        }

        private void _okButton_Click(object sender, EventArgs e)
        {
            bool hadErrors = false;
            _errorProvider.Clear();

            string accountName = _accountNameTextBox.Text;
            if (String.IsNullOrEmpty(accountName))
            {
                hadErrors = true;
                _errorProvider.SetError(_accountNameTextBox, "Account name must not be empty.");
            }
            else
            {
                AccountInfo other = _mainWin.GetAccountNamed(accountName);
                if (null != other && other != _account)
                {
                    hadErrors = true;
                    _errorProvider.SetError(_accountNameTextBox, "Another account already has this name.");
                }
            }

            if (String.IsNullOrEmpty(_userNameTextBox.Text))
            {
                hadErrors = true;
                _errorProvider.SetError(_userNameTextBox, "User name must not be empty.");
            }

            if (!hadErrors)
            {
                _account.AccountName = accountName;
                _account.UserName = _userNameTextBox.Text;
                _account.Password = _passwordTextBox.Text;
                _account.IconIndex = _colorComboBox.SelectedIndex;
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
