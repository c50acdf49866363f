namespace GmailForWin7
{
    partial class ShowMailControl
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._messageListView = new System.Windows.Forms.ListView();
            this._subjectColumn = new System.Windows.Forms.ColumnHeader();
            this._fromColumn = new System.Windows.Forms.ColumnHeader();
            this._dateColumn = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // _messageListView
            // 
            this._messageListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._subjectColumn,
            this._fromColumn,
            this._dateColumn});
            this._messageListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._messageListView.FullRowSelect = true;
            this._messageListView.HideSelection = false;
            this._messageListView.MultiSelect = false;
            this._messageListView.Name = "_messageListView";
            this._messageListView.TabIndex = 0;
            this._messageListView.UseCompatibleStateImageBehavior = false;
            this._messageListView.View = System.Windows.Forms.View.Details;
            this._messageListView.DoubleClick += new System.EventHandler(this._messageListView_DoubleClick);
            this._messageListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this._messageListView_KeyDown);
            // 
            // _subjectColumn
            // 
            this._subjectColumn.Text = "Subject";
            this._subjectColumn.Width = 260;
            // 
            // _fromColumn
            // 
            this._fromColumn.Text = "From";
            this._fromColumn.Width = 180;
            // 
            // _dateColumn
            // 
            this._dateColumn.Text = "Date";
            this._dateColumn.Width = 130;
            // 
            // ShowMailControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._messageListView);
            this.Name = "ShowMailControl";
            this.Size = new System.Drawing.Size(560, 380);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView _messageListView;
        private System.Windows.Forms.ColumnHeader _subjectColumn;
        private System.Windows.Forms.ColumnHeader _fromColumn;
        private System.Windows.Forms.ColumnHeader _dateColumn;
    }
}
