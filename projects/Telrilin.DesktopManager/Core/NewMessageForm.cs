using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework.Domain;

namespace Telrilin.DesktopManager.Core
{
    /// <summary>
    /// A small window at the bottom right of the screen listing the messages that arrive while no
    /// chat window shows their sender: sender, text and time, the newest first, with the selected
    /// message's whole text below. Reply (or a double click) raises OpenSendMessageWindow with the
    /// sender as a contact and that sender's messages, oldest first, and takes them off the list;
    /// the window closes when the list is empty.
    /// </summary>
    public class NewMessageForm : Form
    {
        public delegate void OpenSendMessage(Contact contact, List<SMS> msgs, string body);
        public event OpenSendMessage OpenSendMessageWindow;

        private IContainer components = null;
        private ListView lvMessages;
        private ColumnHeader chFrom;
        private ColumnHeader chBody;
        private ColumnHeader chTime;
        private TextBox tbBody;
        private Button btnReply;
        private Button btnClose;

        public NewMessageForm()
        {
            InitializeComponent();
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            this.Location = new Point(area.Right - this.Width - 10, area.Bottom - this.Height - 10);
        }

        /// <summary>
        /// Puts sms at the top of the list and selects it.
        /// </summary>
        public void AddSms(SMS sms)
        {
            if (sms == null)
            {
                return;
            }
            ListViewItem item = new ListViewItem(new string[] { SenderOf(sms), sms.Body, sms.Date });
            item.Tag = sms;
            lvMessages.Items.Insert(0, item);
            lvMessages.SelectedItems.Clear();
            item.Selected = true;
            item.Focused = true;
            UpdateTitle();
        }

        private static string SenderOf(SMS sms)
        {
            return string.IsNullOrEmpty(sms.PersonName) ? sms.Address : sms.PersonName;
        }

        private void UpdateTitle()
        {
            int count = lvMessages.Items.Count;
            this.Text = count == 1 ? "1 new message" : count + " new messages";
        }

        private void lvMessages_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvMessages.SelectedItems.Count > 0)
            {
                tbBody.Text = ((SMS)lvMessages.SelectedItems[0].Tag).Body;
                btnReply.Enabled = true;
            }
            else
            {
                tbBody.Text = "";
                btnReply.Enabled = false;
            }
        }

        private void btnReply_Click(object sender, EventArgs e)
        {
            if (lvMessages.SelectedItems.Count == 0)
            {
                return;
            }
            SMS selected = (SMS)lvMessages.SelectedItems[0].Tag;

            // The list runs newest first; the chat gets the sender's messages oldest first.
            List<SMS> msgs = new List<SMS>();
            for (int i = lvMessages.Items.Count - 1; i >= 0; i--)
            {
                SMS sms = (SMS)lvMessages.Items[i].Tag;
                if (sms.Address == selected.Address)
                {
                    msgs.Add(sms);
                    lvMessages.Items.RemoveAt(i);
                }
            }

            Contact contact = new Contact(selected.Person, selected.PersonName, 0);
            contact.PhoneNumber = new List<BasePaarung>();
            contact.PhoneNumber.Add(new BasePaarung(0, 0, "Mobile", selected.Address));

            OpenSendMessage handler = OpenSendMessageWindow;
            if (handler != null)
            {
                handler(contact, msgs, null);
            }

            if (lvMessages.Items.Count == 0)
            {
                this.Close();
            }
            else
            {
                lvMessages.Items[0].Selected = true;
                UpdateTitle();
            }
        }

        private void lvMessages_DoubleClick(object sender, EventArgs e)
        {
            btnReply_Click(sender, e);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lvMessages = new System.Windows.Forms.ListView();
            this.chFrom = new System.Windows.Forms.ColumnHeader();
            this.chBody = new System.Windows.Forms.ColumnHeader();
            this.chTime = new System.Windows.Forms.ColumnHeader();
            this.tbBody = new System.Windows.Forms.TextBox();
            this.btnReply = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvMessages
            // 
            this.lvMessages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chFrom,
            this.chBody,
            this.chTime});
            this.lvMessages.FullRowSelect = true;
            this.lvMessages.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvMessages.HideSelection = false;
            this.lvMessages.Location = new System.Drawing.Point(10, 10);
            this.lvMessages.MultiSelect = false;
            this.lvMessages.Name = "lvMessages";
            this.lvMessages.Size = new System.Drawing.Size(400, 130);
            this.lvMessages.TabIndex = 0;
            this.lvMessages.UseCompatibleStateImageBehavior = false;
            this.lvMessages.View = System.Windows.Forms.View.Details;
            this.lvMessages.SelectedIndexChanged += new System.EventHandler(this.lvMessages_SelectedIndexChanged);
            this.lvMessages.DoubleClick += new System.EventHandler(this.lvMessages_DoubleClick);
            // 
            // chFrom
            // 
            this.chFrom.Text = "From";
            this.chFrom.Width = 110;
            // 
            // chBody
            // 
            this.chBody.Text = "Message";
            this.chBody.Width = 170;
            // 
            // chTime
            // 
            this.chTime.Text = "Time";
            this.chTime.Width = 115;
            // 
            // tbBody
            // 
            this.tbBody.BackColor = System.Drawing.SystemColors.Window;
            this.tbBody.Location = new System.Drawing.Point(10, 146);
            this.tbBody.Multiline = true;
            this.tbBody.Name = "tbBody";
            this.tbBody.ReadOnly = true;
            this.tbBody.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbBody.Size = new System.Drawing.Size(400, 60);
            this.tbBody.TabIndex = 1;
            // 
            // btnReply
            // 
            this.btnReply.Enabled = false;
            this.btnReply.Location = new System.Drawing.Point(234, 214);
            this.btnReply.Name = "btnReply";
            this.btnReply.Size = new System.Drawing.Size(85, 27);
            this.btnReply.TabIndex = 2;
            this.btnReply.Text = "Reply";
            this.btnReply.UseVisualStyleBackColor = true;
            this.btnReply.Click += new System.EventHandler(this.btnReply_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(325, 214);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(85, 27);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // NewMessageForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(420, 250);
            this.Controls.Add(this.lvMessages);
            this.Controls.Add(this.tbBody);
            this.Controls.Add(this.btnReply);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewMessageForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "New messages";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
