namespace GmailForWin7
{
    partial class BalloonWindow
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
            this._iconPictureBox = new System.Windows.Forms.PictureBox();
            this._titleLabel = new System.Windows.Forms.Label();
            this._messageLabel = new System.Windows.Forms.Label();
            this._closeButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._iconPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _iconPictureBox
            // 
            this._iconPictureBox.Location = new System.Drawing.Point(8, 8);
            this._iconPictureBox.Name = "_iconPictureBox";
            this._iconPictureBox.Size = new System.Drawing.Size(32, 32);
            this._iconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._iconPictureBox.TabIndex = 0;
            this._iconPictureBox.TabStop = false;
            // 
            // _titleLabel
            // 
            this._titleLabel.AutoEllipsis = true;
            this._titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this._titleLabel.Location = new System.Drawing.Point(48, 8);
            this._titleLabel.Name = "_titleLabel";
            this._titleLabel.Size = new System.Drawing.Size(240, 16);
            this._titleLabel.TabIndex = 1;
            // 
            // _messageLabel
            // 
            this._messageLabel.AutoEllipsis = true;
            this._messageLabel.Location = new System.Drawing.Point(48, 28);
            this._messageLabel.Name = "_messageLabel";
            this._messageLabel.Size = new System.Drawing.Size(264, 64);
            this._messageLabel.TabIndex = 2;
            // 
            // _closeButton
            // 
            this._closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._closeButton.Location = new System.Drawing.Point(294, 4);
            this._closeButton.Name = "_closeButton";
            this._closeButton.Size = new System.Drawing.Size(22, 22);
            this._closeButton.TabIndex = 3;
            this._closeButton.TabStop = false;
            this._closeButton.Text = "X";
            this._closeButton.UseVisualStyleBackColor = true;
            this._closeButton.Click += new System.EventHandler(this._closeButton_Click);
            // 
            // BalloonWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Info;
            this.ClientSize = new System.Drawing.Size(320, 100);
            this.ControlBox = false;
            this.Controls.Add(this._closeButton);
            this.Controls.Add(this._messageLabel);
            this.Controls.Add(this._titleLabel);
            this.Controls.Add(this._iconPictureBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "BalloonWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this._iconPictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox _iconPictureBox;
        private System.Windows.Forms.Label _titleLabel;
        private System.Windows.Forms.Label _messageLabel;
        private System.Windows.Forms.Button _closeButton;
    }
}
