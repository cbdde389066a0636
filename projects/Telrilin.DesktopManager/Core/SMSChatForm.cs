using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Service;
using Telrilin.DesktopManager.Framework.Util;

namespace Telrilin.DesktopManager.Core
{
    /// <summary>
    /// A chat window with one or several recipients: the conversation so far (the messages given,
    /// those that arrive, and those sent from here) and a box to write the next message, which the
    /// phone sends to every recipient. The To box holds the recipients as "Name[number]" or
    /// "number", separated by commas; numbers can be typed in.
    /// </summary>
    public class SMSChatForm : Form
    {
        private static readonly char[] RECIPIENT_SEPARATORS = new char[] { ',', ';' };

        private IContainer components = null;
        private Label lblTo;
        private TextBox tbTo;
        private RichTextBox rtbConversation;
        private TextBox tbBody;
        private Button btnSend;
        private BackgroundWorker bgwSend;
        private Font boldFont;

        /// <summary>
        /// A message to the first phone number of each contact; body fills the writing box.
        /// </summary>
        public SMSChatForm(List<Contact> contacts, string body)
        {
            InitializeComponent();
            StringBuilder to = new StringBuilder();
            if (contacts != null)
            {
                foreach (Contact contact in contacts)
                {
                    AppendRecipient(to, contact);
                }
            }
            tbTo.Text = to.ToString();
            tbBody.Text = body ?? "";
            UpdateTitle();
        }

        /// <summary>
        /// A chat with contact (none: the recipients are typed in) showing msgs; body fills the
        /// writing box.
        /// </summary>
        public SMSChatForm(Contact contact, List<SMS> msgs, string body)
        {
            InitializeComponent();
            StringBuilder to = new StringBuilder();
            AppendRecipient(to, contact);
            tbTo.Text = to.ToString();
            tbBody.Text = body ?? "";
            UpdateTitle();
            AddMsg(msgs);
        }

        /// <summary>
        /// The recipients, each followed by a comma: "Name[number]," or "number,".
        /// </summary>
        public string SMSContacts
        {
            get
            {
                StringBuilder contacts = new StringBuilder();
                foreach (string recipient in tbTo.Text.Split(RECIPIENT_SEPARATORS, StringSplitOptions.RemoveEmptyEntries))
                {
                    string entry = recipient.Trim();
                    if (entry.Length > 0)
                    {
                        contacts.Append(entry).Append(',');
                    }
                }
                return contacts.ToString();
            }
        }

        /// <summary>
        /// Adds messages to the conversation, in the order given.
        /// </summary>
        public void AddMsg(List<SMS> msgs)
        {
            if (msgs == null)
            {
                return;
            }
            foreach (SMS sms in msgs)
            {
                // Type 1 is the inbox; a message pushed by the phone as it arrives has no type (0).
                bool isReceived = sms.Type == 0 || sms.Type == 1;
                string who = isReceived ? (string.IsNullOrEmpty(sms.PersonName) ? sms.Address : sms.PersonName) : "Me";
                AppendToConversation(who, sms.Date, sms.Body, !isReceived);
            }
        }

        private static void AppendRecipient(StringBuilder to, Contact contact)
        {
            if (contact == null || contact.PhoneNumber == null || contact.PhoneNumber.Count == 0
                || string.IsNullOrEmpty(contact.PhoneNumber[0].Content))
            {
                return;
            }
            string number = contact.PhoneNumber[0].Content;
            if (string.IsNullOrEmpty(contact.Name))
            {
                to.Append(number).Append(',');
            }
            else
            {
                to.Append(contact.Name).Append('[').Append(number).Append("],");
            }
        }

        /// <summary>
        /// The numbers of the To box: what is inside the brackets of "Name[number]", else the
        /// entry itself.
        /// </summary>
        private List<string> GetAddresses()
        {
            List<string> addresses = new List<string>();
            foreach (string recipient in tbTo.Text.Split(RECIPIENT_SEPARATORS, StringSplitOptions.RemoveEmptyEntries))
            {
                string address = recipient.Trim();
                int open = address.IndexOf('[');
                int close = address.LastIndexOf(']');
                if (open >= 0 && close > open)
                {
                    address = address.Substring(open + 1, close - open - 1).Trim();
                }
                if (address.Length > 0 && !addresses.Contains(address))
                {
                    addresses.Add(address);
                }
            }
            return addresses;
        }

        private void UpdateTitle()
        {
            string to = SMSContacts.TrimEnd(',');
            this.Text = string.IsNullOrEmpty(to) ? "New message" : "Message - " + to;
        }

        private void AppendToConversation(string who, string date, string body, bool isMine)
        {
            rtbConversation.SelectionStart = rtbConversation.TextLength;
            rtbConversation.SelectionLength = 0;
            if (boldFont == null)
            {
                boldFont = new Font(rtbConversation.Font, FontStyle.Bold);
            }
            rtbConversation.SelectionFont = boldFont;
            rtbConversation.SelectionColor = isMine ? Color.SeaGreen : Color.SteelBlue;
            rtbConversation.AppendText(who + "   " + date + "\n");
            rtbConversation.SelectionFont = rtbConversation.Font;
            rtbConversation.SelectionColor = rtbConversation.ForeColor;
            rtbConversation.AppendText((body ?? "") + "\n\n");
            rtbConversation.SelectionStart = rtbConversation.TextLength;
            rtbConversation.ScrollToCaret();
        }

        private void tbTo_Leave(object sender, EventArgs e)
        {
            UpdateTitle();
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            if (bgwSend.IsBusy)
            {
                return;
            }
            List<string> addresses = GetAddresses();
            if (addresses.Count == 0)
            {
                MessageBoxUtility.ShowWarn(Constant.SEND_SMS_NO_PHONE);
                tbTo.Focus();
                return;
            }
            string body = tbBody.Text;
            if (body.Trim().Length == 0)
            {
                tbBody.Focus();
                return;
            }
            UpdateTitle();
            btnSend.Enabled = false;
            tbBody.ReadOnly = true;
            bgwSend.RunWorkerAsync(new object[] { addresses.ToArray(), body });
        }

        private void bgwSend_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] args = (object[])e.Argument;
            e.Result = SMSService.SendSMS((string[])args[0], (string)args[1]);
        }

        private void bgwSend_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }
            btnSend.Enabled = true;
            tbBody.ReadOnly = false;
            if (e.Error == null && (bool)e.Result)
            {
                AppendToConversation("Me", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), tbBody.Text, true);
                tbBody.Text = "";
                tbBody.Focus();
            }
            else
            {
                MessageBoxUtility.ShowWarn(Constant.SEND_SMS_FAILED);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && boldFont != null)
            {
                boldFont.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblTo = new System.Windows.Forms.Label();
            this.tbTo = new System.Windows.Forms.TextBox();
            this.rtbConversation = new System.Windows.Forms.RichTextBox();
            this.tbBody = new System.Windows.Forms.TextBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.bgwSend = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // lblTo
            // 
            this.lblTo.Location = new System.Drawing.Point(10, 13);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(30, 18);
            this.lblTo.TabIndex = 0;
            this.lblTo.Text = "To:";
            // 
            // tbTo
            // 
            this.tbTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTo.Location = new System.Drawing.Point(45, 10);
            this.tbTo.Name = "tbTo";
            this.tbTo.Size = new System.Drawing.Size(365, 20);
            this.tbTo.TabIndex = 1;
            this.tbTo.Leave += new System.EventHandler(this.tbTo_Leave);
            // 
            // rtbConversation
            // 
            this.rtbConversation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbConversation.BackColor = System.Drawing.SystemColors.Window;
            this.rtbConversation.Location = new System.Drawing.Point(10, 40);
            this.rtbConversation.Name = "rtbConversation";
            this.rtbConversation.ReadOnly = true;
            this.rtbConversation.Size = new System.Drawing.Size(400, 250);
            this.rtbConversation.TabIndex = 2;
            this.rtbConversation.TabStop = false;
            this.rtbConversation.Text = "";
            // 
            // tbBody
            // 
            this.tbBody.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBody.Location = new System.Drawing.Point(10, 300);
            this.tbBody.Multiline = true;
            this.tbBody.Name = "tbBody";
            this.tbBody.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbBody.Size = new System.Drawing.Size(310, 60);
            this.tbBody.TabIndex = 3;
            // 
            // btnSend
            // 
            this.btnSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSend.Location = new System.Drawing.Point(325, 300);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(85, 60);
            this.btnSend.TabIndex = 4;
            this.btnSend.Text = "Send";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // bgwSend
            // 
            this.bgwSend.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwSend_DoWork);
            this.bgwSend.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwSend_RunWorkerCompleted);
            // 
            // SMSChatForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(420, 370);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.tbTo);
            this.Controls.Add(this.rtbConversation);
            this.Controls.Add(this.tbBody);
            this.Controls.Add(this.btnSend);
            this.MinimumSize = new System.Drawing.Size(300, 250);
            this.Name = "SMSChatForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "New message";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
