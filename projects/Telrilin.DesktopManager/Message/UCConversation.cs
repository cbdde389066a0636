using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Service;
using Telrilin.DesktopManager.Framework.Util;

namespace Telrilin.DesktopManager.Message
{
    /// <summary>
    /// The Messages page's conversation view: the messages exchanged with one person, each with a
    /// check box. Reply (or a double-click) asks the page to open the chat window; deleting
    /// removes the checked messages from the phone and tells the page which ones went.
    /// </summary>
    public class UCConversation : UserControl
    {
        public delegate void doRemoveSmsFromListHandle(SMS sms);
        public delegate void doChatHandle(SMS sms, Contact contact);

        /// <summary>Raised for each message deleted from the phone.</summary>
        public event doRemoveSmsFromListHandle doRemoveSmsFromList;

        /// <summary>Raised to answer a message: its sender as a contact (a message given is sent on as the text).</summary>
        public event doChatHandle openChatFormHandle;

        private IContainer components = null;
        private Label lblTitle;
        private DataGridView dgvConversation;
        private DataGridViewCheckBoxColumn colCheck;
        private DataGridViewTextBoxColumn colFrom;
        private DataGridViewTextBoxColumn colDate;
        private DataGridViewTextBoxColumn colBody;
        private FlowLayoutPanel flpButtons;
        private Button btnReply;
        private Button btnDelete;

        public UCConversation()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Shows the messages in the order given. The title names the first message's person.
        /// </summary>
        public void SetDataSource(IList<SMS> source)
        {
            dgvConversation.Rows.Clear();
            lblTitle.Text = "";
            if (source == null)
            {
                return;
            }
            foreach (SMS sms in source)
            {
                if (lblTitle.Text.Length == 0)
                {
                    lblTitle.Text = string.IsNullOrEmpty(sms.PersonName) ? sms.Address : sms.PersonName + "  " + sms.Address;
                }
                // Type 2 is a sent message; the others came from the person or wait to be sent.
                string from = sms.Type == 1 ? (string.IsNullOrEmpty(sms.PersonName) ? sms.Address : sms.PersonName) : "Me";
                int row = dgvConversation.Rows.Add(false, from, sms.Date, sms.Body);
                dgvConversation.Rows[row].Tag = sms;
            }
        }

        /// <summary>The checked messages.</summary>
        public IList<SMS> GetSelectSms()
        {
            dgvConversation.EndEdit();
            IList<SMS> list = new List<SMS>();
            foreach (DataGridViewRow row in dgvConversation.Rows)
            {
                if (IsChecked(row))
                {
                    list.Add((SMS)row.Tag);
                }
            }
            return list;
        }

        /// <summary>
        /// After a confirmation, deletes the checked messages from the phone and from the view.
        /// </summary>
        public void DoDeleteSelect()
        {
            IList<SMS> list = GetSelectSms();
            if (list.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }
            if (MessageBox.Show("Are you sure that you want to delete?", "Delete", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            List<string> ids = new List<string>();
            foreach (SMS sms in list)
            {
                ids.Add(sms.Id.ToString());
            }
            if (!SMSService.DeleteSMS("(" + string.Join(",", ids.ToArray()) + ")"))
            {
                MessageBoxUtility.Show("Fail to delete the checked message(s).");
                return;
            }
            for (int i = dgvConversation.Rows.Count - 1; i >= 0; i--)
            {
                DataGridViewRow row = dgvConversation.Rows[i];
                if (IsChecked(row))
                {
                    dgvConversation.Rows.RemoveAt(i);
                    if (doRemoveSmsFromList != null)
                    {
                        doRemoveSmsFromList((SMS)row.Tag);
                    }
                }
            }
        }

        /// <summary>Checks every message.</summary>
        public void DoSelect()
        {
            dgvConversation.EndEdit();
            foreach (DataGridViewRow row in dgvConversation.Rows)
            {
                row.Cells[0].Value = true;
            }
        }

        /// <summary>Checks the unchecked messages and unchecks the others.</summary>
        public void DoInvertSelect()
        {
            dgvConversation.EndEdit();
            foreach (DataGridViewRow row in dgvConversation.Rows)
            {
                row.Cells[0].Value = !IsChecked(row);
            }
        }

        private static bool IsChecked(DataGridViewRow row)
        {
            return row.Cells[0].Value is bool && (bool)row.Cells[0].Value;
        }

        private void Reply(SMS sms)
        {
            if (openChatFormHandle == null)
            {
                return;
            }
            Contact contact = null;
            if (sms != null && !string.IsNullOrEmpty(sms.Address))
            {
                contact = new Contact(sms.Person, sms.PersonName, 0);
                contact.PhoneNumber = new List<BasePaarung>();
                contact.PhoneNumber.Add(new BasePaarung(0, 0, "", sms.Address));
            }
            // No message goes with a reply: the page would put its text in the writing box.
            openChatFormHandle(null, contact);
        }

        private void btnReply_Click(object sender, EventArgs e)
        {
            SMS sms = null;
            if (dgvConversation.CurrentRow != null)
            {
                sms = (SMS)dgvConversation.CurrentRow.Tag;
            }
            else if (dgvConversation.Rows.Count > 0)
            {
                sms = (SMS)dgvConversation.Rows[0].Tag;
            }
            Reply(sms);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            DoDeleteSelect();
        }

        private void dgvConversation_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex > 0)
            {
                Reply((SMS)dgvConversation.Rows[e.RowIndex].Tag);
            }
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.dgvConversation = new System.Windows.Forms.DataGridView();
            this.colCheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colFrom = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBody = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.flpButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnReply = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvConversation)).BeginInit();
            this.flpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.lblTitle.Size = new System.Drawing.Size(600, 28);
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // colCheck, colFrom, colDate, colBody
            // 
            this.colCheck.HeaderText = "";
            this.colCheck.Name = "colCheck";
            this.colCheck.Width = 30;
            this.colFrom.HeaderText = "From";
            this.colFrom.Name = "colFrom";
            this.colFrom.ReadOnly = true;
            this.colFrom.Width = 120;
            this.colDate.HeaderText = "Date";
            this.colDate.Name = "colDate";
            this.colDate.ReadOnly = true;
            this.colDate.Width = 130;
            this.colBody.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colBody.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colBody.HeaderText = "Message";
            this.colBody.Name = "colBody";
            this.colBody.ReadOnly = true;
            // 
            // dgvConversation
            // 
            this.dgvConversation.AllowUserToAddRows = false;
            this.dgvConversation.AllowUserToDeleteRows = false;
            this.dgvConversation.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvConversation.BackgroundColor = System.Drawing.Color.White;
            this.dgvConversation.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                this.colCheck, this.colFrom, this.colDate, this.colBody});
            this.dgvConversation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvConversation.Name = "dgvConversation";
            this.dgvConversation.RowHeadersVisible = false;
            this.dgvConversation.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvConversation.TabIndex = 0;
            this.dgvConversation.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvConversation_CellDoubleClick);
            // 
            // flpButtons, btnReply, btnDelete
            // 
            this.flpButtons.Controls.Add(this.btnReply);
            this.flpButtons.Controls.Add(this.btnDelete);
            this.flpButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flpButtons.Name = "flpButtons";
            this.flpButtons.Size = new System.Drawing.Size(600, 34);
            this.btnReply.Name = "btnReply";
            this.btnReply.Size = new System.Drawing.Size(80, 26);
            this.btnReply.TabIndex = 1;
            this.btnReply.Text = "Reply";
            this.btnReply.Click += new System.EventHandler(this.btnReply_Click);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(80, 26);
            this.btnDelete.TabIndex = 2;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // UCConversation
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.dgvConversation);
            this.Controls.Add(this.flpButtons);
            this.Controls.Add(this.lblTitle);
            this.Name = "UCConversation";
            this.Size = new System.Drawing.Size(600, 400);
            ((System.ComponentModel.ISupportInitialize)(this.dgvConversation)).EndInit();
            this.flpButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
