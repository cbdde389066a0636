/*
 * Exports a list of contacts to a vCard file on a background worker while a small window shows the
 * current contact name, an "i/count" label and a progress bar. The constructor stores the target
 * path and list and sizes the bar. Load starts the worker. DoWork reloads each contact's full
 * record, maps its phones, emails, notes, organization and postal addresses onto a vCard, and
 * appends it to the file. ProgressChanged and RunWorkerCompleted update the controls on the UI
 * thread. Success, an error and the Cancel button all end by closing the form, and closing the
 * form requests cancellation, which the loop checks once per contact.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Microsoft.Win32;
using System.IO;
using Thought.vCards;
using Telrilin.DesktopManager.Framework.Domain;

namespace Contacts
{
    public partial class ExportForm : Form
    {
        
        protected delegate void ChangeStatusHandle();
        protected delegate void CloseFormHandle();

        private string path;
        private IList<Contact> contacts;
        /// <summary>
        /// Stays 1 when the list is null, so the bar and the "0/1" label keep a range. An empty
        /// list sets it to 0, and DoWork then returns without writing anything.
        /// </summary>
        private int count = 1;
        private BackgroundWorker download;

        public ExportForm(string path, IList<Contact> contacts)
        {
            // InitLocation must run after InitializeComponent because it reads Width and Height,
            // which the designer code sets through ClientSize.
            InitializeComponent();
            InitLocation();
            this.path = path;
            this.contacts = contacts;
            if (this.contacts != null)
            {
                count = contacts.Count;
                pbImportStatus.Minimum = 0;
                pbImportStatus.Maximum = count;
            }
        }

        /// <summary>
        /// Puts the window in the bottom-right corner of the primary screen's working area, because
        /// the designer sets StartPosition to Manual. For example, a 1920-wide area and a 302-wide
        /// window give x = 1618. A negative result is clamped to 0 when the window is larger than
        /// the area. Only the area's width and height are used, so the corner is measured from
        /// (0,0).
        /// </summary>
        private void InitLocation()
        {
            int x, y;

            Rectangle workingRectangle = Screen.PrimaryScreen.WorkingArea;

            x = workingRectangle.Width - this.Width;
            y = Screen.PrimaryScreen.WorkingArea.Height - this.Height;
            if (x < 0) { x = 0; }
            if (y < 0) { y = 0; }
            this.Location = new System.Drawing.Point(x, y);
        }

        private void ExportForm_Load(object sender, EventArgs e)
        {
            // The worker is created in Load, not in the constructor, so the export starts only
            // once the window is being shown. Cancellation and progress support must be enabled
            // before RunWorkerAsync, or CancelAsync and ReportProgress throw.
            download = new BackgroundWorker();
            download.DoWork += new DoWorkEventHandler(Export_DoWork);
            download.WorkerSupportsCancellation = true;
            download.WorkerReportsProgress = true;
            download.ProgressChanged +=new ProgressChangedEventHandler(download_ProgressChanged);
            download.RunWorkerCompleted +=new RunWorkerCompletedEventHandler(download_RunWorkerCompleted);
            download.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the UI thread after DoWork ends in any way. The last progress report carries
        /// index count-1, so on success the label and bar are forced to the full count. For
        /// example, with 3 contacts the reports are 0, 1 and 2, and this sets "3/3". A worker error
        /// is shown as a message. A cancelled run keeps the last values. Every path closes the
        /// form.
        /// </summary>
        private void download_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (e.Error != null)
                {
                    MessageBox.Show(e.Error.Message);
                }
                else if (!e.Cancelled)
                {
                    lblStatus.Text = count + "/" +count;
                    pbImportStatus.Value = count;
                }
            }
            catch { }
            
            Close();
        }

        /// <summary>
        /// CancelAsync only raises CancellationPending, so the contact being written is finished
        /// before the loop stops.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                if (download.IsBusy)
                {
                    download.CancelAsync();
                }
            }
            catch { }
            Close();
        }

        /// <summary>
        /// ProgressPercentage carries the contact index, not a percentage, so it fits the bar's
        /// 0..count range. UserState carries the contact name. Exceptions from setting the controls
        /// are swallowed.
        /// </summary>
        private void download_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                lblName.Text = e.UserState == null? "" :e.UserState.ToString();
                lblStatus.Text = e.ProgressPercentage +"/"+count;
                pbImportStatus.Value = e.ProgressPercentage;
            }
            catch { }
        }

        private void Export_DoWork(object sender, DoWorkEventArgs e)
        {
            // A null or empty list returns before the file is opened, so no file is created.
            if (contacts == null || contacts.Count == 0) { return; }
            TextWriter tw = null;
            try
            {
                // The second argument true opens the file in append mode, so an existing file
                // keeps its content and the new cards are added after it.
                tw = new StreamWriter(path, true);
                for (int i = 0; i < contacts.Count; i ++)
                {
                    // Checked once before each contact. Setting e.Cancel makes RunWorkerCompleted
                    // see Cancelled, and the break still reaches tw.Close.
                    if (download.CancellationPending)
                    {
                        e.Cancel = true;
                        break;
                    }
                    // The full record is fetched from the service by Id. Name and Group are then
                    // taken from the list entry, so the list's values win over the fetched ones.
                    Contact c = Telrilin.DesktopManager.Framework.Service.ContactService.GetContact(contacts[i].Id, 0);
                    c.Name = contacts[i].Name;
                    c.Group = contacts[i].Group;
                    // Reported before the card is built, so the label names the contact that is
                    // being written.
                    download.ReportProgress(i, c.Name);
                    vCard vc = new vCard();
                    vc.Role = (1 == c.Starred ? "Stared" : "");
                    vc.FormattedName = c.Name;
                    if (c.PhoneNumber != null && c.PhoneNumber.Count > 0)
                    {
                        foreach (BasePaarung pair in c.PhoneNumber)
                        {
                            vCardPhoneTypes type = vCardPhoneTypes.None;
                            // Each phone is matched by its title text or its numeric Type, and the
                            // first test that succeeds wins. For example, Title "Mobile" with Type
                            // 1 becomes Home, because the Home test runs first. Entries that match
                            // no test keep type None.
                            if ("Home".Equals(pair.Title) || pair.Type == 1)
                            {
                                type = vCardPhoneTypes.Home;
                            }
                            else if ("Mobile".Equals(pair.Title) || pair.Type == 2)
                            {
                                type = vCardPhoneTypes.Cellular;
                            }
                            else if ("Home Fax".Equals(pair.Title) || pair.Type == 5)
                            {
                                type = vCardPhoneTypes.Fax;
                            }
                            else if ("Work".Equals(pair.Title) || pair.Type == 3)
                            {
                                type = vCardPhoneTypes.Work;
                            }
                            else if ("Work Fax".Equals(pair.Title) || pair.Type == 4)
                            {
                                // Both flags are combined so that a work fax is marked as both
                                // work and fax.
                                type = vCardPhoneTypes.Work | vCardPhoneTypes.Fax;
                            }
                            vc.Phones.Add(new vCardPhone(pair.Content, type));
 
                        }
                    }
                    if (c.Email != null && c.Email.Count > 0)
                    {
                        foreach (BasePaarung pair in c.Email)
                        {
                            // Every email is written as an internet address, whatever its title.
                            vc.EmailAddresses.Add(new vCardEmailAddress(pair.Content, vCardEmailAddressType.Internet));
                        }
                    }
                    if (c.More != null && c.More.Count > 0)
                    {
                        foreach (BasePaarung pair in c.More)
                        {
                            vc.Notes.Add(pair.Content);
                        }
                    }
                    if (c.Organization != null && c.Organization.Count > 0)
                    {
                        // Only the Title of the first organization entry is used.
                        vc.Organization = c.Organization[0].Title;
                    }
                    if (c.PostalAddress != null && c.PostalAddress.Count > 0)
                    {
                        foreach (BasePaarung pair in c.PostalAddress)
                        {
                            // The address type comes only from the title. Any title other than
                            // "Home" or "Work" gives Default.
                            vCardDeliveryAddressTypes type = vCardDeliveryAddressTypes.Default;
                            if ("Home".Equals(pair.Title))
                            {
                                type = vCardDeliveryAddressTypes.Home;
                                
                            }
                            else if ("Work".Equals(pair.Title))
                            {
                                type = vCardDeliveryAddressTypes.Work;
                            }

                            vCardDeliveryAddress addr = new vCardDeliveryAddress();
                            addr.AddressType = type;
                            string value = pair.Content;
                            // A null or empty Content skips the address entirely, so no empty
                            // address is added to the card.
                            if (value != null && !"".Equals(value))
                            {
                                // Content is split on commas in the order street, city, region,
                                // postal code, country, and missing parts become empty strings.
                                // For example, "1 Main St,Springfield,IL,62701,USA" gives Street
                                // "1 Main St" and PostalCode "62701". Parts after the fifth are
                                // dropped, and spaces after commas are kept.
                                string[] values = value.Split(",".ToCharArray());
                                addr.Street = values.Length > 0 ? values[0] : "";
                                addr.City = values.Length > 1 ? values[1] : "";
                                addr.Region = values.Length > 2 ? values[2] : "";
                                addr.Country = values.Length > 4 ? values[4] : "";
                                addr.PostalCode = values.Length > 3 ? values[3] : "";
                                vc.DeliveryAddresses.Add(addr);
                            }
                        }
                    }
                    
                    // Write it
                    vCardStandardWriter vCardWriter = new vCardStandardWriter();
                    // Each contact's card is appended to the same writer, one after another.
                    vCardWriter.Write(vc, tw);
                }
                tw.Close();
            }
            catch
            {
                // Closes the file and rethrows, so RunWorkerCompleted receives the exception in
                // e.Error and shows its message.
                if (tw != null) { tw.Close(); }
                throw;
            }
        }

        /// <summary>
        /// Only requests cancellation. The worker keeps running until its next per-contact check.
        /// </summary>
        private void ExportForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                if (download.IsBusy)
                {
                    download.CancelAsync();
                }
            }
            catch { }
        }
    }
}
