using System;
using System.Windows.Forms;

namespace GmailForWin7
{
    /// <summary>
    /// Lists the unread messages of one account in its tab.
    /// </summary>
    public partial class ShowMailControl : UserControl
    {
        public class ShowLinkEventArgs : EventArgs
        {
            public ShowLinkEventArgs(string link)
            {
                Link = link;
            }

            public string Link { get; private set; }
        }

        private AccountInfo _account;

        public event EventHandler<ShowLinkEventArgs> ShowLink;

        public ShowMailControl(AccountInfo account)
        {
            _account = account;
            InitializeComponent();
            UpdateEmailList();
        }

        public void UpdateEmailList()
        {
            _messageListView.BeginUpdate();
            _messageListView.Items.Clear();
            foreach (EmailMessage msg in _account.Messages)
            {
                ListViewItem item = new ListViewItem(new string[] { msg.Subject, msg.Author, msg.Date.ToString("ddMMMyy hh:mm tt") });
                item.Tag = msg;
                _messageListView.Items.Add(item);
            }
            _messageListView.EndUpdate();
        }

        private void _messageListView_DoubleClick(object sender, EventArgs e)
        {
            ShowSelectedMessage();
        }

        private void _messageListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && e.Shift)
            {
                ShowSelectedMessage();
            }
        }

        private void ShowSelectedMessage()
        {
            if (_messageListView.SelectedItems.Count != 0 && ShowLink != null)
            {
                EmailMessage msg = (EmailMessage)_messageListView.SelectedItems[0].Tag;
                ShowLink(this, new ShowLinkEventArgs(msg.Link));
            }
        }
    }
}
