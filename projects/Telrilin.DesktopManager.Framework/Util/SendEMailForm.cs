using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Telrilin.DesktopManager.Framework.Util
{
    /// <summary>
    /// Writes an e-mail with files attached. There is no mail server to send through, so the
    /// message is saved as an unsent .eml file and handed to the system's mail client, which opens
    /// it ready to send.
    /// </summary>
    public class SendEMailForm : Form
    {
        private IContainer components = null;
        private Label lblFrom;
        private TextBox tbFrom;
        private Label lblTo;
        private TextBox tbTo;
        private Label lblSubject;
        private TextBox tbSubject;
        private TextBox tbBody;
        private ListBox lbAttachments;
        private Button btnAttach;
        private Button btnRemove;
        private Button btnSave;
        private Button btnCancel;

        /// <summary>
        /// files lists the attachments as the media pages build it: each path in double quotes
        /// followed by a space, e.g. "\"C:\a b.jpg\" \"C:\c.jpg\" ". Paths without quotes are
        /// split at spaces; files that do not exist are left out; an empty string attaches none.
        /// </summary>
        public SendEMailForm(string files)
        {
            InitializeComponent();
            if (!string.IsNullOrEmpty(files))
            {
                foreach (Match match in Regex.Matches(files, "\"([^\"]*)\"|(\\S+)"))
                {
                    string file = match.Groups[1].Success ? match.Groups[1].Value : match.Groups[2].Value;
                    if (File.Exists(file))
                    {
                        lbAttachments.Items.Add(file);
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void btnAttach_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Multiselect = true;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    foreach (string file in dialog.FileNames)
                    {
                        lbAttachments.Items.Add(file);
                    }
                }
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            while (lbAttachments.SelectedItems.Count > 0)
            {
                lbAttachments.Items.Remove(lbAttachments.SelectedItems[0]);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string file;
            try
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.Filter = "E-mail message (*.eml)|*.eml";
                    dialog.FileName = (tbSubject.Text.Trim().Length > 0 ? tbSubject.Text.Trim() : "message") + ".eml";
                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    file = dialog.FileName;
                }
                SaveMessage(file);
            }
            catch (Exception ex)
            {
                MessageBoxUtility.ShowError("The message could not be saved: " + ex.Message);
                return;
            }
            try
            {
                // The system's handler for .eml files is the mail client.
                Process.Start(file);
            }
            catch
            {
                MessageBoxUtility.Show("The message is saved as " + file + ". Open it in your mail program to send it.");
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Writes the message as MIME text with the X-Unsent header, which mail clients take as a
        /// draft to send. Bad addresses throw FormatException.
        /// </summary>
        private void SaveMessage(string file)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                using (MailMessage message = new MailMessage())
                {
                    message.From = new MailAddress(tbFrom.Text.Trim());
                    message.To.Add(tbTo.Text.Trim());
                    message.Subject = tbSubject.Text;
                    message.Body = tbBody.Text;
                    message.Headers.Add("X-Unsent", "1");
                    foreach (string attachment in lbAttachments.Items)
                    {
                        message.Attachments.Add(new Attachment(attachment));
                    }
                    // The pickup folder delivery writes the message as one .eml file and sends
                    // nothing over the network.
                    SmtpClient client = new SmtpClient();
                    client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                    client.PickupDirectoryLocation = folder;
                    client.Send(message);
                }
                string[] written = Directory.GetFiles(folder, "*.eml");
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
                File.Move(written[0], file);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblFrom = new System.Windows.Forms.Label();
            this.tbFrom = new System.Windows.Forms.TextBox();
            this.lblTo = new System.Windows.Forms.Label();
            this.tbTo = new System.Windows.Forms.TextBox();
            this.lblSubject = new System.Windows.Forms.Label();
            this.tbSubject = new System.Windows.Forms.TextBox();
            this.tbBody = new System.Windows.Forms.TextBox();
            this.lbAttachments = new System.Windows.Forms.ListBox();
            this.btnAttach = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFrom, tbFrom, lblTo, tbTo, lblSubject, tbSubject
            // 
            this.lblFrom.Location = new System.Drawing.Point(12, 15);
            this.lblFrom.Size = new System.Drawing.Size(60, 20);
            this.lblFrom.Text = "From:";
            this.tbFrom.Location = new System.Drawing.Point(80, 12);
            this.tbFrom.Size = new System.Drawing.Size(390, 20);
            this.tbFrom.TabIndex = 0;
            this.lblTo.Location = new System.Drawing.Point(12, 41);
            this.lblTo.Size = new System.Drawing.Size(60, 20);
            this.lblTo.Text = "To:";
            this.tbTo.Location = new System.Drawing.Point(80, 38);
            this.tbTo.Size = new System.Drawing.Size(390, 20);
            this.tbTo.TabIndex = 1;
            this.lblSubject.Location = new System.Drawing.Point(12, 67);
            this.lblSubject.Size = new System.Drawing.Size(60, 20);
            this.lblSubject.Text = "Subject:";
            this.tbSubject.Location = new System.Drawing.Point(80, 64);
            this.tbSubject.Size = new System.Drawing.Size(390, 20);
            this.tbSubject.TabIndex = 2;
            // 
            // tbBody
            // 
            this.tbBody.AcceptsReturn = true;
            this.tbBody.Location = new System.Drawing.Point(12, 92);
            this.tbBody.Multiline = true;
            this.tbBody.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbBody.Size = new System.Drawing.Size(458, 150);
            this.tbBody.TabIndex = 3;
            // 
            // lbAttachments
            // 
            this.lbAttachments.HorizontalScrollbar = true;
            this.lbAttachments.Location = new System.Drawing.Point(12, 250);
            this.lbAttachments.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbAttachments.Size = new System.Drawing.Size(370, 69);
            this.lbAttachments.TabIndex = 4;
            // 
            // btnAttach, btnRemove
            // 
            this.btnAttach.Location = new System.Drawing.Point(390, 250);
            this.btnAttach.Size = new System.Drawing.Size(80, 25);
            this.btnAttach.TabIndex = 5;
            this.btnAttach.Text = "Attach...";
            this.btnAttach.Click += new System.EventHandler(this.btnAttach_Click);
            this.btnRemove.Location = new System.Drawing.Point(390, 281);
            this.btnRemove.Size = new System.Drawing.Size(80, 25);
            this.btnRemove.TabIndex = 6;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnSave, btnCancel
            // 
            this.btnSave.Location = new System.Drawing.Point(260, 330);
            this.btnSave.Size = new System.Drawing.Size(120, 27);
            this.btnSave.TabIndex = 7;
            this.btnSave.Text = "Save and open...";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(390, 330);
            this.btnCancel.Size = new System.Drawing.Size(80, 27);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            // 
            // SendEMailForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(482, 369);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.lblFrom, this.tbFrom, this.lblTo, this.tbTo, this.lblSubject, this.tbSubject,
                this.tbBody, this.lbAttachments, this.btnAttach, this.btnRemove, this.btnSave, this.btnCancel});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SendEMailForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "E-mail";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
