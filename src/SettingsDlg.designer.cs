namespace GmailForWin7
{
    partial class SettingsDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.GroupBox groupBox1;
            System.Windows.Forms.GroupBox groupBox2;
            System.Windows.Forms.GroupBox groupBox3;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsDlg));
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._browserBtn = new System.Windows.Forms.Button();
            this._useSpecifiedBrowserRadioButton = new System.Windows.Forms.RadioButton();
            this._browserExeTextBox = new System.Windows.Forms.TextBox();
            this._defaultBrowserRadioButton = new System.Windows.Forms.RadioButton();
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this._deleteAccountButton = new System.Windows.Forms.Button();
            this._editAccountButton = new System.Windows.Forms.Button();
            this._addAccountButton = new System.Windows.Forms.Button();
            this._accountListBox = new System.Windows.Forms.ListBox();
            this._intervalTextBox = new System.Windows.Forms.TextBox();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._playButton = new System.Windows.Forms.Button();
            this._noSoundRadioButton = new System.Windows.Forms.RadioButton();
            this._playSoundRadioButton = new System.Windows.Forms.RadioButton();
            this._soundFileTextBox = new System.Windows.Forms.TextBox();
            this._browseForSoundButton = new System.Windows.Forms.Button();
            this._defaultSoundRadioButton = new System.Windows.Forms.RadioButton();
            this._noNotificationRadioButton = new System.Windows.Forms.RadioButton();
            this._newMessagesNotificationRadioButton = new System.Windows.Forms.RadioButton();
            this._allMessagesNotificationRadioButton = new System.Windows.Forms.RadioButton();
            groupBox1 = new System.Windows.Forms.GroupBox();
            groupBox2 = new System.Windows.Forms.GroupBox();
            groupBox3 = new System.Windows.Forms.GroupBox();
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            groupBox2.SuspendLayout();
            groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            groupBox1.Controls.Add(this._browserBtn);
            groupBox1.Controls.Add(this._useSpecifiedBrowserRadioButton);
            groupBox1.Controls.Add(this._browserExeTextBox);
            groupBox1.Controls.Add(this._defaultBrowserRadioButton);
            groupBox1.Location = new System.Drawing.Point(12, 236);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(489, 78);
            groupBox1.TabIndex = 5;
            groupBox1.TabStop = false;
            groupBox1.Text = "Web Browser";
            // 
            // _browserBtn
            // 
            this._browserBtn.Location = new System.Drawing.Point(459, 44);
            this._browserBtn.Name = "_browserBtn";
            this._browserBtn.Size = new System.Drawing.Size(21, 23);
            this._browserBtn.TabIndex = 3;
            this._browserBtn.Text = "...";
            this._browserBtn.UseVisualStyleBackColor = true;
            this._browserBtn.Click += new System.EventHandler(this._browserBtn_Click);
            // 
            // _useSpecifiedBrowserRadioButton
            // 
            this._useSpecifiedBrowserRadioButton.AutoSize = true;
            this._useSpecifiedBrowserRadioButton.Location = new System.Drawing.Point(12, 45);
            this._useSpecifiedBrowserRadioButton.Name = "_useSpecifiedBrowserRadioButton";
            this._useSpecifiedBrowserRadioButton.Size = new System.Drawing.Size(103, 17);
            this._useSpecifiedBrowserRadioButton.TabIndex = 1;
            this._useSpecifiedBrowserRadioButton.Text = "Use &this browser";
            this._useSpecifiedBrowserRadioButton.UseVisualStyleBackColor = true;
            this._useSpecifiedBrowserRadioButton.CheckedChanged += new System.EventHandler(this._useSpecifiedBrowserRadioButton_CheckedChanged);
            // 
            // _browserExeTextBox
            // 
            this._browserExeTextBox.Location = new System.Drawing.Point(132, 45);
            this._browserExeTextBox.Name = "_browserExeTextBox";
            this._browserExeTextBox.Size = new System.Drawing.Size(321, 20);
            this._browserExeTextBox.TabIndex = 2;
            // 
            // _defaultBrowserRadioButton
            // 
            this._defaultBrowserRadioButton.AutoSize = true;
            this._defaultBrowserRadioButton.Checked = true;
            this._defaultBrowserRadioButton.Location = new System.Drawing.Point(12, 21);
            this._defaultBrowserRadioButton.Name = "_defaultBrowserRadioButton";
            this._defaultBrowserRadioButton.Size = new System.Drawing.Size(119, 17);
            this._defaultBrowserRadioButton.TabIndex = 0;
            this._defaultBrowserRadioButton.TabStop = true;
            this._defaultBrowserRadioButton.Text = "Use &default browser";
            this._defaultBrowserRadioButton.UseVisualStyleBackColor = true;
            this._defaultBrowserRadioButton.CheckedChanged += new System.EventHandler(this._defaultBrowserRadioButton_CheckedChanged);
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(this._noSoundRadioButton);
            groupBox2.Controls.Add(this._playButton);
            groupBox2.Controls.Add(this._playSoundRadioButton);
            groupBox2.Controls.Add(this._browseForSoundButton);
            groupBox2.Controls.Add(this._defaultSoundRadioButton);
            groupBox2.Controls.Add(this._soundFileTextBox);
            groupBox2.Location = new System.Drawing.Point(12, 130);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(489, 100);
            groupBox2.TabIndex = 4;
            groupBox2.TabStop = false;
            groupBox2.Text = "New Mail Sound";
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(this._allMessagesNotificationRadioButton);
            groupBox3.Controls.Add(this._newMessagesNotificationRadioButton);
            groupBox3.Controls.Add(this._noNotificationRadioButton);
            groupBox3.Location = new System.Drawing.Point(12, 32);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new System.Drawing.Size(489, 94);
            groupBox3.TabIndex = 3;
            groupBox3.TabStop = false;
            groupBox3.Text = "Mail Notifications";
            // 
            // _cancelButton
            // 
            this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(431, 471);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 12;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            this._okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._okButton.Location = new System.Drawing.Point(350, 471);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(75, 23);
            this._okButton.TabIndex = 11;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // _deleteAccountButton
            // 
            this._deleteAccountButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._deleteAccountButton.Enabled = false;
            this._deleteAccountButton.Location = new System.Drawing.Point(426, 425);
            this._deleteAccountButton.Name = "_deleteAccountButton";
            this._deleteAccountButton.Size = new System.Drawing.Size(75, 23);
            this._deleteAccountButton.TabIndex = 10;
            this._deleteAccountButton.Text = "Delete";
            this._deleteAccountButton.UseVisualStyleBackColor = true;
            this._deleteAccountButton.Click += new System.EventHandler(this._deleteAccountButton_Click);
            // 
            // _editAccountButton
            // 
            this._editAccountButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._editAccountButton.Enabled = false;
            this._editAccountButton.Location = new System.Drawing.Point(218, 427);
            this._editAccountButton.Name = "_editAccountButton";
            this._editAccountButton.Size = new System.Drawing.Size(75, 23);
            this._editAccountButton.TabIndex = 9;
            this._editAccountButton.Text = "Edit";
            this._editAccountButton.UseVisualStyleBackColor = true;
            this._editAccountButton.Click += new System.EventHandler(this._editAccountButton_Click);
            // 
            // _addAccountButton
            // 
            this._addAccountButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._addAccountButton.Location = new System.Drawing.Point(12, 426);
            this._addAccountButton.Name = "_addAccountButton";
            this._addAccountButton.Size = new System.Drawing.Size(75, 23);
            this._addAccountButton.TabIndex = 8;
            this._addAccountButton.Text = "Add...";
            this._addAccountButton.UseVisualStyleBackColor = true;
            this._addAccountButton.Click += new System.EventHandler(this._addAccountButton_Click);
            // 
            // _accountListBox
            // 
            this._accountListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._accountListBox.FormattingEnabled = true;
            this._accountListBox.Location = new System.Drawing.Point(12, 340);
            this._accountListBox.Name = "_accountListBox";
            this._accountListBox.Size = new System.Drawing.Size(489, 82);
            this._accountListBox.TabIndex = 7;
            this._accountListBox.SelectedIndexChanged += new System.EventHandler(this._accountListBox_SelectedIndexChanged);
            this._accountListBox.DoubleClick += new System.EventHandler(this._editAccountButton_Click);
            // 
            // _intervalTextBox
            // 
            this._intervalTextBox.Location = new System.Drawing.Point(115, 7);
            this._intervalTextBox.Name = "_intervalTextBox";
            this._intervalTextBox.Size = new System.Drawing.Size(63, 20);
            this._intervalTextBox.TabIndex = 1;
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _playButton
            // 
            this._playButton.AutoSize = true;
            this._playButton.Enabled = false;
            this._errorProvider.SetIconAlignment(this._playButton, System.Windows.Forms.ErrorIconAlignment.TopLeft);
            this._playButton.Image = global::GmailForWin7.Properties.Resources.PlayBtn;
            this._playButton.Location = new System.Drawing.Point(448, 59);
            this._playButton.Name = "_playButton";
            this._playButton.Size = new System.Drawing.Size(26, 26);
            this._playButton.TabIndex = 10;
            this._playButton.UseVisualStyleBackColor = true;
            this._playButton.Click += new System.EventHandler(this._playButton_Click);
            // 
            // _noSoundRadioButton
            // 
            this._noSoundRadioButton.AutoSize = true;
            this._noSoundRadioButton.Location = new System.Drawing.Point(12, 19);
            this._noSoundRadioButton.Name = "_noSoundRadioButton";
            this._noSoundRadioButton.Size = new System.Drawing.Size(120, 17);
            this._noSoundRadioButton.TabIndex = 5;
            this._noSoundRadioButton.Text = "Do not play a sound";
            this._noSoundRadioButton.UseVisualStyleBackColor = true;
            this._noSoundRadioButton.CheckedChanged += new System.EventHandler(this.soundRadioButton_CheckedChanged);
            // 
            // _playSoundRadioButton
            // 
            this._playSoundRadioButton.AutoSize = true;
            this._playSoundRadioButton.Location = new System.Drawing.Point(12, 63);
            this._playSoundRadioButton.Name = "_playSoundRadioButton";
            this._playSoundRadioButton.Size = new System.Drawing.Size(96, 17);
            this._playSoundRadioButton.TabIndex = 7;
            this._playSoundRadioButton.Text = "Play this sound";
            this._playSoundRadioButton.UseVisualStyleBackColor = true;
            this._playSoundRadioButton.CheckedChanged += new System.EventHandler(this.soundRadioButton_CheckedChanged);
            // 
            // _soundFileTextBox
            // 
            this._soundFileTextBox.Enabled = false;
            this._soundFileTextBox.Location = new System.Drawing.Point(108, 62);
            this._soundFileTextBox.Name = "_soundFileTextBox";
            this._soundFileTextBox.Size = new System.Drawing.Size(308, 20);
            this._soundFileTextBox.TabIndex = 8;
            // 
            // _browseForSoundButton
            // 
            this._browseForSoundButton.Enabled = false;
            this._browseForSoundButton.Location = new System.Drawing.Point(419, 59);
            this._browseForSoundButton.Name = "_browseForSoundButton";
            this._browseForSoundButton.Size = new System.Drawing.Size(26, 26);
            this._browseForSoundButton.TabIndex = 9;
            this._browseForSoundButton.Text = "...";
            this._browseForSoundButton.UseVisualStyleBackColor = true;
            this._browseForSoundButton.Click += new System.EventHandler(this._browseForSoundButton_Click);
            // 
            // _defaultSoundRadioButton
            // 
            this._defaultSoundRadioButton.AutoSize = true;
            this._defaultSoundRadioButton.Checked = true;
            this._defaultSoundRadioButton.Location = new System.Drawing.Point(12, 42);
            this._defaultSoundRadioButton.Name = "_defaultSoundRadioButton";
            this._defaultSoundRadioButton.Size = new System.Drawing.Size(130, 17);
            this._defaultSoundRadioButton.TabIndex = 6;
            this._defaultSoundRadioButton.TabStop = true;
            this._defaultSoundRadioButton.Text = "Play the default sound";
            this._defaultSoundRadioButton.UseVisualStyleBackColor = true;
            this._defaultSoundRadioButton.CheckedChanged += new System.EventHandler(this.soundRadioButton_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 324);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Accounts";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(184, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(307, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "( in minutes).  Entering 0 means you will manually check for mail.";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Mail check interval";
            // 
            // _noNotificationRadioButton
            // 
            this._noNotificationRadioButton.AutoSize = true;
            this._noNotificationRadioButton.Location = new System.Drawing.Point(7, 20);
            this._noNotificationRadioButton.Name = "_noNotificationRadioButton";
            this._noNotificationRadioButton.Size = new System.Drawing.Size(51, 17);
            this._noNotificationRadioButton.TabIndex = 0;
            this._noNotificationRadioButton.Text = "None";
            this._noNotificationRadioButton.UseVisualStyleBackColor = true;
            // 
            // _newMessagesNotificationRadioButton
            // 
            this._newMessagesNotificationRadioButton.AutoSize = true;
            this._newMessagesNotificationRadioButton.Checked = true;
            this._newMessagesNotificationRadioButton.Location = new System.Drawing.Point(6, 43);
            this._newMessagesNotificationRadioButton.Name = "_newMessagesNotificationRadioButton";
            this._newMessagesNotificationRadioButton.Size = new System.Drawing.Size(220, 17);
            this._newMessagesNotificationRadioButton.TabIndex = 0;
            this._newMessagesNotificationRadioButton.TabStop = true;
            this._newMessagesNotificationRadioButton.Text = "Only messages recieved since last check";
            this._newMessagesNotificationRadioButton.UseVisualStyleBackColor = true;
            // 
            // _allMessagesNotificationRadioButton
            // 
            this._allMessagesNotificationRadioButton.AutoSize = true;
            this._allMessagesNotificationRadioButton.Location = new System.Drawing.Point(7, 66);
            this._allMessagesNotificationRadioButton.Name = "_allMessagesNotificationRadioButton";
            this._allMessagesNotificationRadioButton.Size = new System.Drawing.Size(260, 17);
            this._allMessagesNotificationRadioButton.TabIndex = 1;
            this._allMessagesNotificationRadioButton.Text = "Show all messages in Inbox after each mail check";
            this._allMessagesNotificationRadioButton.UseVisualStyleBackColor = true;
            // 
            // SettingsDlg
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(510, 504);
            this.Controls.Add(groupBox3);
            this.Controls.Add(groupBox2);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._deleteAccountButton);
            this.Controls.Add(this._editAccountButton);
            this.Controls.Add(this._addAccountButton);
            this.Controls.Add(this.label3);
            this.Controls.Add(this._accountListBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._intervalTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsDlg";
            this.Text = "SettingsDlg";
            this.Shown += new System.EventHandler(this.SettingsDlg_Shown);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox _intervalTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox _accountListBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button _addAccountButton;
        private System.Windows.Forms.Button _deleteAccountButton;
        private System.Windows.Forms.Button _editAccountButton;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.Button _browserBtn;
        private System.Windows.Forms.RadioButton _useSpecifiedBrowserRadioButton;
        private System.Windows.Forms.TextBox _browserExeTextBox;
        private System.Windows.Forms.RadioButton _defaultBrowserRadioButton;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.Button _playButton;
        private System.Windows.Forms.RadioButton _noSoundRadioButton;
        private System.Windows.Forms.RadioButton _playSoundRadioButton;
        private System.Windows.Forms.TextBox _soundFileTextBox;
        private System.Windows.Forms.Button _browseForSoundButton;
        private System.Windows.Forms.RadioButton _defaultSoundRadioButton;
        private System.Windows.Forms.RadioButton _noNotificationRadioButton;
        private System.Windows.Forms.RadioButton _newMessagesNotificationRadioButton;
        private System.Windows.Forms.RadioButton _allMessagesNotificationRadioButton;
    }
}
