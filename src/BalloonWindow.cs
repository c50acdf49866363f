using System;
using System.Drawing;
using System.Windows.Forms;

namespace GmailForWin7
{
    /// <summary>
    /// A small notification window at the bottom right of the screen that shows one message at a
    /// time without taking the focus.
    /// </summary>
    public partial class BalloonWindow : Form
    {
        public event EventHandler<EventArgs> BalloonClosed;

        public BalloonWindow()
        {
            InitializeComponent();
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        public void ShowMessage(string title, string msg, Icon icon)
        {
            _iconPictureBox.Image = (icon == null) ? null : icon.ToBitmap();
            _titleLabel.Text = title;
            _messageLabel.Text = msg;

            Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(workingArea.Right - Width, workingArea.Bottom - Height);
            if (!Visible)
            {
                Show();
            }
        }

        private void _closeButton_Click(object sender, EventArgs e)
        {
            Hide();
            if (BalloonClosed != null)
            {
                BalloonClosed(this, EventArgs.Empty);
            }
        }
    }
}
