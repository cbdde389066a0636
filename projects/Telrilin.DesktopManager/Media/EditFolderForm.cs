using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telrilin.DesktopManager.Media
{
    /// <summary>
    /// Asks for a name: a folder's (new, or renamed from the given one) or, with a title and a
    /// label, any other. OK raises TextReturnStart with the trimmed text before the dialog closes
    /// with DialogResult.OK; every other way of closing gives DialogResult.No.
    /// </summary>
    public class EditFolderForm : Form
    {
        public delegate void TextReturnHandler(string text);
        public event TextReturnHandler TextReturnStart;

        private IContainer components = null;
        private Label lblName;
        private TextBox tbName;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// A folder name dialog; name is the current name, empty for a new folder.
        /// </summary>
        public EditFolderForm(string name)
            : this(string.IsNullOrEmpty(name) ? "New Folder" : "Rename Folder", "Folder name:", name)
        {
        }

        public EditFolderForm(string title, string label, string text)
        {
            InitializeComponent();
            this.Text = title;
            lblName.Text = label;
            tbName.Text = text ?? "";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string text = tbName.Text.Trim();
            // Names become part of phone paths, so the path separators are refused.
            if (text.Length == 0 || text.IndexOfAny(new char[] { '/', '\\' }) >= 0)
            {
                MessageBox.Show("Please enter a name without '/' or '\\'.", this.Text);
                return;
            }
            if (TextReturnStart != null)
            {
                TextReturnStart(text);
            }
            DialogResult = DialogResult.OK;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
            {
                DialogResult = DialogResult.No;
            }
            base.OnFormClosing(e);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(300, 18);
            this.lblName.TabIndex = 0;
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(12, 36);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(300, 20);
            this.tbName.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(146, 68);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 27);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnCancel.Location = new System.Drawing.Point(232, 68);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 27);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // EditFolderForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(324, 107);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditFolderForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
