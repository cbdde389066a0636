using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Service;
using Telrilin.DesktopManager.Framework.Util;

namespace Telrilin.DesktopManager.Media
{
    /// <summary>
    /// Moves phone media of one tab into another of the page's phone folders. OK moves them and
    /// closes with DialogResult.OK (after telling how many failed, if any); Cancel moves nothing.
    /// </summary>
    public class MoveForm : Form
    {
        private IContainer components = null;
        private Label lblFolder;
        private ComboBox cbFolder;
        private Button btnOK;
        private Button btnCancel;

        private readonly int tab;
        private readonly IList<BaseMedia> medias;
        private readonly List<FolderUtil> targets = new List<FolderUtil>();

        public MoveForm(int tab, List<FolderUtil> folders, BaseMedia media)
            : this(tab, folders, new List<BaseMedia>(new BaseMedia[] { media }))
        {
        }

        /// <summary>
        /// folders is the page's folder list; the "All" entry (empty FolderId) is not a place to
        /// move to.
        /// </summary>
        public MoveForm(int tab, List<FolderUtil> folders, IList<BaseMedia> medias)
        {
            InitializeComponent();
            this.tab = tab;
            this.medias = medias ?? new List<BaseMedia>();
            if (folders != null)
            {
                foreach (FolderUtil folder in folders)
                {
                    if (!string.IsNullOrEmpty(folder.FolderId))
                    {
                        targets.Add(folder);
                        cbFolder.Items.Add(folder.DisplayName + "  (" + folder.FolderId + ")");
                    }
                }
            }
            if (cbFolder.Items.Count > 0)
            {
                cbFolder.SelectedIndex = 0;
            }
            btnOK.Enabled = cbFolder.Items.Count > 0 && this.medias.Count > 0;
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
            FolderUtil folder = targets[cbFolder.SelectedIndex];
            MediaService mediaService = new MediaService();
            int failed = 0;
            Cursor = Cursors.WaitCursor;
            foreach (BaseMedia media in medias)
            {
                if (media == null || string.IsNullOrEmpty(media.Path))
                {
                    continue;
                }
                // Items already in the folder stay where they are.
                string parent = media.Path.Substring(0, media.Path.LastIndexOf('/') + 1);
                if (parent.Equals(folder.FolderId))
                {
                    continue;
                }
                if (!mediaService.MoveFile(tab, media.Path, folder.FolderId))
                {
                    failed++;
                }
            }
            Cursor = Cursors.Default;
            if (failed > 0)
            {
                MessageBoxUtility.Show(failed + " item(s) could not be moved.");
            }
            DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblFolder = new System.Windows.Forms.Label();
            this.cbFolder = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFolder
            // 
            this.lblFolder.Location = new System.Drawing.Point(12, 15);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Size = new System.Drawing.Size(300, 18);
            this.lblFolder.TabIndex = 0;
            this.lblFolder.Text = "Move to folder:";
            // 
            // cbFolder
            // 
            this.cbFolder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFolder.Location = new System.Drawing.Point(12, 36);
            this.cbFolder.Name = "cbFolder";
            this.cbFolder.Size = new System.Drawing.Size(300, 21);
            this.cbFolder.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(146, 70);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 27);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "Move";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(232, 70);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 27);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // MoveForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(324, 109);
            this.Controls.Add(this.lblFolder);
            this.Controls.Add(this.cbFolder);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MoveForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Move";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
