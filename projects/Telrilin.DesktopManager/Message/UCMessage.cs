/*
 * Shows a device's SMS messages as a folder tree beside a grid that has a check-box column, and
 * loads them on a BackgroundWorker. Each load starts in LoadStart. DoWork either fetches the
 * folder counts and one UI page of messages from SMSService, or replays the cached source list
 * filtered by the selected folder. It sends every row back as a progress code, which
 * bgwRefresh_ProgressChanged binds on the UI thread. Double-clicking or viewing a message swaps
 * the grid for a UCConversation that holds that correspondent's messages. While that view shows,
 * currentBox equals the tree's node count and the edit-menu actions go to the conversation
 * instead. Row actions raise OpenSendMessageWindow, or open contact, Twitter and export forms.
 */
using System;
using System.Windows.Forms;
using CSharpWin;
using System.Collections.Generic;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Service;
using System.Drawing;
using BindingFiltering;
using Telrilin.DesktopManager.Framework.Util;
using System.ComponentModel;
using System.IO;
using Message;

namespace Telrilin.DesktopManager.Message
{
    public partial class UCMessage : UserControl
    {
        /// <summary>
        /// Folder codes numbered in the same order as the tree nodes: All, Inbox, Sent, Outbox,
        /// Draft, Failed.
        /// </summary>
        public const int MESSAGE_TYPE_ALL = 0, MESSAGE_TYPE_INBOX = 1, MESSAGE_TYPE_SENT = 2,
            MESSAGE_TYPE_OUTBOX = 3, MESSAGE_TYPE_DRAFT = 4, MESSAGE_TYPE_FAILED = 5;

        /// <summary>
        /// FAIL_LOAD is shown in the status label when a load ends with fewer rows than expected.
        /// UI_PAGE_SIZE is the number of messages held and shown per UI page; totals above it
        /// enable the page drop-down.
        /// </summary>
        private const string FAIL_LOAD = "fail to load messages";
        private const int UI_PAGE_SIZE = 540;
      
        /// <summary>
        /// Total number of messages, parsed from the first entry of folderNums; it bounds the fetch
        /// loops and sizes the page menu.
        /// </summary>
        private int totalCount;
        /// <summary>
        /// Batch index passed to SMSService.GetSMS; it advances only when a batch returns rows.
        /// </summary>
        private int iters;

        /// <summary>
        /// Zero-based index of the UI page now loaded into source; clickedUIPage is the one the
        /// user last picked, and a load fetches a new page only when the two differ.
        /// </summary>
        private int currentUIPage;
        private int clickedUIPage;

        /// <summary>
        /// Comma-separated folder counts from SMSService.GetNumbers, with the total first;
        /// BindTreeData parses it.
        /// </summary>
        private string folderNums;

        /// <summary>
        /// Messages per GetSMS batch, used to turn a UI page number into a batch index.
        /// </summary>
        private int pageSize = 9;

        /// <summary>
        /// Cache of the current UI page's messages; folder clicks after the first load filter this
        /// list instead of querying again.
        /// </summary>
        private IList<SMS> source;
        
        /// <summary>
        /// Index of the selected tree node, or tvSms.Nodes.Count while the conversation view is
        /// showing.
        /// </summary>
        private int currentBox;

        /// <summary>
        /// When true, the next load re-reads the folder counts, resets paging and fetches the first
        /// page; it is cleared when each load completes.
        /// </summary>
        private bool isRefreshFolder = true;

        /// <summary>
        /// Device whose messages are loaded; ReLoad compares its serial number with the current
        /// device to decide whether to load again.
        /// </summary>
        private Device currentDevice;

        /// <summary>
        /// Real CheckBox placed over column 0's header cell, acting as a select-all box.
        /// </summary>
        private CheckBox headerCheckBox;
        /// <summary>
        /// Set while HeaderCheckBoxClick writes every row, so that the per-row CellValueChanged
        /// handler does not also count each change.
        /// </summary>
        private bool IsHeaderCheckBoxClicked = false;
        /// <summary>
        /// Row count and checked-row count; SetCheckBoxValue compares them to tick or clear the
        /// header box.
        /// </summary>
        private int TotalCheckBoxes = 0;
        private int TotalCheckedCheckBoxes = 0;

        /// <summary>
        /// Created the first time a conversation opens and reused afterwards; it is swapped into
        /// tlpRight row 1 in place of dgvSms.
        /// </summary>
        private UCConversation conversation;
        /// <summary>
        /// Raised to open the send window with an optional contact, message list and body; every
        /// caller passes null for some of the arguments.
        /// </summary>
        public delegate void OpenSendMessage(Contact contact, List<SMS> msgs, string body);
        public event OpenSendMessage OpenSendMessageWindow;
        /// <summary>
        /// Message the last conversation was opened from; the add-to-contact and send actions use
        /// it while the conversation is showing.
        /// </summary>
        private SMS currentSms;

        /// <summary>
        /// Signature used to marshal BindTreeData onto the UI thread from DoWork.
        /// </summary>
        private delegate void SetGroupValueHander();

        public UCMessage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The header check box must exist before ReLoad fills the grid, because the completion
        /// handler resets its state. The Space key and mouse handlers both route to
        /// HeaderCheckBoxClick.
        /// </summary>
        public void UCMessage_Load(object sender, EventArgs e)
        {
            AddHeaderCheckBox();
            headerCheckBox.KeyUp += new KeyEventHandler(HeaderCheckBox_KeyUp);
            headerCheckBox.MouseClick += new MouseEventHandler(HeaderCheckBox_MouseClick);

            ReLoad(true);
        }

        /// <summary>
        /// Does nothing when no device is current. Otherwise it loads with a folder refresh, but
        /// only when forced or when the device has changed.
        /// </summary>
        public void ReLoad(bool isRefresh)
        {
            if (SingletonProvider<Framework.Common>.Instance.CurrentDevice == null)
            {
                return;
            }

            // A missing currentDevice or a different serial number means a new device, so the
            // cache and counts must be rebuilt.
            if (isRefresh || currentDevice == null || currentDevice.SerialNumber != SingletonProvider<Framework.Common>.Instance.CurrentDevice.SerialNumber)
            {
                currentDevice = SingletonProvider<Framework.Common>.Instance.CurrentDevice;
                isRefreshFolder = true;
                LoadStart(null);
            }
        }

        /// <summary>
        /// Hosting the box in dgvSms.Controls lets it be positioned in grid coordinates over the
        /// header cell.
        /// </summary>
        private void AddHeaderCheckBox()
        {
            headerCheckBox = new CheckBox();

            headerCheckBox.Size = new Size(15, 15);

            dgvSms.Controls.Add(headerCheckBox);
        }

        /// <summary>
        /// Centres the 15×15 box in the header cell plus one pixel. For example, a cell 30 wide at
        /// X=0 gives X = 0 + (30-15)/2 + 1 = 8.
        /// </summary>
        private void ResetHeaderCheckBoxLocation(int ColumnIndex, int RowIndex)
        {
            Rectangle oRectangle = dgvSms.GetCellDisplayRectangle(ColumnIndex, RowIndex, true);

            Point oPoint = new Point();

            oPoint.X = oRectangle.Location.X + (oRectangle.Width - headerCheckBox.Width) / 2 + 1;
            oPoint.Y = oRectangle.Location.Y + (oRectangle.Height - headerCheckBox.Height) / 2 + 1;

            headerCheckBox.Location = oPoint;
        }

        private void HeaderCheckBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
                HeaderCheckBoxClick((CheckBox)sender);
        }

        private void HeaderCheckBox_MouseClick(object sender, MouseEventArgs e)
        {
            HeaderCheckBoxClick((CheckBox)sender);
        }

        /// <summary>
        /// Writes "1" or "0", the column's TrueValue and FalseValue, into every row. It then sets
        /// the checked count directly to all or none rather than counting the CellValueChanged
        /// events it raises.
        /// </summary>
        private void HeaderCheckBoxClick(CheckBox HCheckBox)
        {
            IsHeaderCheckBoxClicked = true;
            foreach (DataGridViewRow Row in dgvSms.Rows)
                ((DataGridViewCheckBoxCell)Row.Cells["chkBxSelect"]).Value = HCheckBox.Checked ? "1" : "0";

            dgvSms.RefreshEdit();
            TotalCheckedCheckBoxes = HCheckBox.Checked ? TotalCheckBoxes : 0;
            IsHeaderCheckBoxClicked = false;
        }

        /// <summary>
        /// Counts only user-driven changes on real cells. It always reads column 0 of the row,
        /// whichever column changed.
        /// </summary>
        private void dgvSms_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!IsHeaderCheckBoxClicked)
                if (e.ColumnIndex >= 0 && e.RowIndex >= 0)

                    RowCheckBoxClick((DataGridViewCheckBoxCell)dgvSms[0, e.RowIndex]);
        }

        /// <summary>
        /// Commits a check-box edit at once, so CellValueChanged fires on the click rather than
        /// when the cell loses focus.
        /// </summary>
        private void dgvSms_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {

            if (dgvSms.CurrentCell is DataGridViewCheckBoxCell)
                dgvSms.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Adjusts the running checked count by one per change and keeps it within
        /// 0..TotalCheckBoxes, then syncs the header box.
        /// </summary>
        private void RowCheckBoxClick(DataGridViewCheckBoxCell RCheckBox)
        {
            if (RCheckBox != null)
            {
                // Cell values are the strings "1" and "0"; a null value counts as unchecked.
                int intChecked = int.Parse(RCheckBox.Value != null ? RCheckBox.Value.ToString() : "0");
                bool blChecked = intChecked == 0 ? false : true;

                if (blChecked && TotalCheckedCheckBoxes < TotalCheckBoxes)
                    TotalCheckedCheckBoxes++;

                else if (TotalCheckedCheckBoxes > 0)
                    TotalCheckedCheckBoxes--;

                SetCheckBoxValue();
            }
        }

        /// <summary>
        /// The header box is ticked only when every row is checked. With no rows it is always
        /// cleared.
        /// </summary>
        private void SetCheckBoxValue()
        {
            if (TotalCheckBoxes == 0)
            {
                headerCheckBox.Checked = false;
                return;
            }

            if (TotalCheckedCheckBoxes < TotalCheckBoxes)
                headerCheckBox.Checked = false;
            else if (TotalCheckedCheckBoxes == TotalCheckBoxes)
                headerCheckBox.Checked = true;
        }

        /// <summary>
        /// Writes the counts from folderNums into the node captions and stores the first count in
        /// totalCount. Empty or null input leaves the tree untouched.
        /// </summary>
        private void BindTreeData()
        {
            if (folderNums == null || "".Equals(folderNums))
            {
                return;
            }
            try
            {
                // For example, "120,80,0,5,35" gives five entries, read as All, Inbox, Outbox,
                // Draft and Failed.
                string[] tempTotalCounts = folderNums.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                Int32.TryParse(tempTotalCounts[0], out totalCount);

                // A five-entry list has no Sent count, so Sent shows 0 and the remaining entries
                // move up one node; any other length is read as six entries.
                if (tempTotalCounts.Length == 5)
                {
                    tvSms.Nodes[0].Text = "All(" + tempTotalCounts[0] + ")";
                    tvSms.Nodes[1].Text = "Inbox(" + tempTotalCounts[1] + ")";
                    tvSms.Nodes[2].Text = "Sent(0)";
                    tvSms.Nodes[3].Text = "Outbox(" + tempTotalCounts[2] + ")";
                    tvSms.Nodes[4].Text = "Draft(" + tempTotalCounts[3] + ")";
                    tvSms.Nodes[5].Text = "Failed(" + tempTotalCounts[4] + ")";
                }
                else
                {
                    tvSms.Nodes[0].Text = "All(" + tempTotalCounts[0] + ")";
                    tvSms.Nodes[1].Text = "Inbox(" + tempTotalCounts[1] + ")";
                    tvSms.Nodes[2].Text = "Sent(" + tempTotalCounts[2] + ")";
                    tvSms.Nodes[3].Text = "Outbox(" + tempTotalCounts[3] + ")";
                    tvSms.Nodes[4].Text = "Draft(" + tempTotalCounts[4] + ")";
                    tvSms.Nodes[5].Text = "Failed(" + tempTotalCounts[5] + ")";
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clears the grid and binds the whole cache. It runs for progress code 0, the first batch
        /// of a refresh.
        /// </summary>
        private void BindData()
        {
            dgvSms.Rows.Clear();
            if (source == null || source.Count == 0)
            {
                return;
            }
            foreach (SMS temp in source)
            {
                BindRowSMS(temp);
            }
        }

        /// <summary>
        /// Appends only the cached messages past the rows already bound. Because ReportProgress is
        /// posted, several batches may be in source when this runs, and all of them are caught up
        /// at once.
        /// </summary>
        private void BindNextCollection()
        {
            if (source == null || source.Count==0)
            {
                return;
            }

            int current = dgvSms.Rows.Count;
            for (int i = current; i < source.Count; i++)
            {
                SMS temp = source[i];
                BindRowSMS(temp);
            }
        }

        /// <summary>
        /// Column order is check box ("0"), name, address, date, body; the row's Tag keeps the SMS
        /// for the later actions.
        /// </summary>
        private void BindRowSMS(SMS temp)
        {
            int t = dgvSms.Rows.Add("0", temp.PersonName, temp.Address, temp.Date, temp.Body);
            dgvSms.Rows[t].Tag = temp;
        }

        /// <summary>
        /// Ignored while loading or when the same folder is clicked again. Otherwise it restores
        /// the grid in place of any conversation and reloads.
        /// </summary>
        private void tvSms_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (bgwRefresh != null && bgwRefresh.IsBusy)
            {
                return;
            }

            if (currentBox == e.Node.Index)
            {
                return;
            }
           
            if (e.Node.Index == tvSms.Nodes.Count)
            {
                currentBox = e.Node.Index;
                OpenConvertion(source);
                return;
            }

            // A conversation may be showing; the grid has to be back in row 1 before the load
            // binds rows into it.
            if (conversation != null && this.tlpRight.Contains(conversation))
            {
                this.tlpRight.Controls.Remove(conversation);
            }
            if (!this.tlpRight.Contains(this.dgvSms))
            {
                this.tlpRight.Controls.Add(this.dgvSms, 0, 1);
            }

            this.tvSms.SelectedNode = e.Node;
            currentBox = e.Node.Index;
            // A caption with a zero count skips the load and just empties the grid.
            if (e.Node.Text.Contains("(0)"))
            {
                this.dgvSms.Rows.Clear();
                return;
            }
            
            // isRefreshFolder is false after the first load, so this takes DoWork's filtering path
            // over the cached source.
            LoadStart(null);
        }

        /// <summary>
        /// A right click selects only the row under the mouse before showing the row menu, because
        /// the menu actions use SelectedRows.
        /// </summary>
        private void dgvSms_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (bgwRefresh != null && bgwRefresh.IsBusy)
            {
                return;
            }

            if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && e.RowIndex < dgvSms.Rows.Count)
            {
                dgvSms.ClearSelection();
                dgvSms.Rows[e.RowIndex].Selected = true;
                cmsDGVMenu.Show(MousePosition.X, MousePosition.Y);
            }
        }

        /// <summary>
        /// Offers the contact form only for selected messages whose Person is 0, prefilled with the
        /// sender address as a "Home" number.
        /// </summary>
        private void addToContactsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dgvSms.SelectedRows)
            {
                SMS temp = (SMS)row.Tag;
                if (temp.Person == 0)
                {
                    Contact contact = new Contact();
                    contact.PhoneNumber = new List<BasePaarung>();
                    contact.PhoneNumber.Add(new BasePaarung(0, 0, "Home", temp.Address));
                    Contacts.ViewForm view = new  Telrilin.DesktopManager.Contacts.ViewForm(contact, 1, false);

                    view.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Builds a contact from the first selected message's person id, name and address as a
        /// "Mobile" number, then raises OpenSendMessageWindow. The catch swallows any exception
        /// from the handler.
        /// </summary>
        private void replyToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            SMS sms = (SMS)dgvSms.SelectedRows[0].Tag;
            if (sms == null)
            {
                return;
            }
            try
            {
                Contact contact = new Contact();
                contact.Id = sms.Person;
                contact.Name = sms.PersonName;
                contact.PhoneNumber = new List<BasePaarung>();
                BasePaarung phone = new BasePaarung(0, 0, "Mobile", sms.Address);
                contact.PhoneNumber.Add(phone);

                OpenSendMessageWindow(contact,null,null);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Deletes only the first selected row after a Yes/No prompt. On success it rebuilds counts
        /// and returns to the All folder.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (bgwRefresh != null && bgwRefresh.IsBusy)
            {
                return;
            }

            if (dgvSms.SelectedRows.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }

            DialogResult dresult = MessageBox.Show("Are you sure that you want to delete?", "Delete", MessageBoxButtons.YesNo);
            if (dresult == DialogResult.No)
            {
                return;
            }

            // DeleteSMS takes a parenthesised id list; one message gives "(id)", the same form
            // GetCheckedSMSId builds.
            SMS temp = (SMS)dgvSms.SelectedRows[0].Tag;
            String id = "(" + temp.Id +")";
            if (SMSService.DeleteSMS(id))
            {
                isRefreshFolder = true;
                currentBox = 0;
                LoadStart(null);
            }
            else
            {
                MessageBoxUtility.Show("Fail to delete message(s).");
            }
        }

        /// <summary>
        /// Opens the conversation for the first selected row's message.
        /// </summary>
        private void viewDetailToolStripMenuItem1_Click(object sender, System.EventArgs e)
        {
            if (dgvSms.SelectedRows == null || dgvSms.SelectedRows.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }

            if (dgvSms.SelectedRows[0].Tag == null)
            {
                return;
            }
            CheckDetail((SMS)dgvSms.SelectedRows[0].Tag);
        }

        /// <summary>
        /// Forwards the selected message: the send window opens with only the body filled in.
        /// </summary>
        private void sendTheSmsToOthersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy)
            {
                return;
            }

            if (dgvSms.SelectedRows == null || dgvSms.SelectedRows.Count == 0)
            {
                Telrilin.DesktopManager.Framework.Util.MessageBoxUtility.Show("Please select an item.");
                return;
            }

            if (dgvSms.SelectedRows[0].Tag == null)
            {
                return;
            }

            SMS temp = (SMS)dgvSms.SelectedRows[0].Tag;
            OpenSendMessageWindow(null,null,temp.Body);
        }

        private void twitterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dgvSms.SelectedRows == null || dgvSms.SelectedRows.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }

            if (dgvSms.SelectedRows[0].Tag == null)
            {
                return;
            }

            Tweet((SMS)dgvSms.SelectedRows[0].Tag);
        }

        /// <summary>
        /// A null message opens the Twitter form with an empty text.
        /// </summary>
        private void Tweet(SMS sms)
        {
            String body;
            if (sms == null)
            {
                body = "";
            }
            else
            {
                body = sms.Body;
            }

            TwitterDesktop.TwitterForm twitterForm = new TwitterDesktop.TwitterForm();
            twitterForm.SetMessage(body);
            twitterForm.ShowDialog();
        }

        /// <summary>
        /// Sends a POST with an empty body, with recipient and text URL-escaped in the query string
        /// and the given user name and password as network credentials. A null recipient or message
        /// is sent as empty. GetResponse blocks until the server replies.
        /// </summary>
        public static void sendDirectMessage(String username,String password,String sendTo,String message)
        {
            
            System.Net.HttpWebRequest httpwrq = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create("https://twitter.com/direct_messages/new.xml?user=" + Uri.EscapeDataString(sendTo ?? "") + "&text=" + Uri.EscapeDataString(message ?? "")); 
            httpwrq.Method = "POST"; 
            httpwrq.Credentials = new System.Net.NetworkCredential(username, password); 
            httpwrq.ContentLength = 0; 
            httpwrq.ContentType = "application/x-www-form-urlencoded"; 
            httpwrq.GetResponse(); 

        }


        /// <summary>
        /// Collects from the cached page every message with the same positive person id, the same
        /// address, or the same non-empty person name, then shows them as a conversation.
        /// </summary>
        private void CheckDetail(SMS sms)
        {
            currentSms = sms;

            IList<SMS> data = new List<SMS>();
            for (int i = 0; i < source.Count; i++)
            {
                SMS temp = source[i];
                // && binds tighter than ||, so the person-id test applies only when Person is
                // above 0.
                if (temp.Person > 0 && temp.Person == sms.Person || temp.Address == sms.Address || (!String.IsNullOrEmpty(temp.PersonName) && temp.PersonName == sms.PersonName))
                {
                    data.Add(temp);
                }
            }
            OpenConvertion(data);
        }

        /// <summary>
        /// Forces a full reload: new counts, page one, and the All folder.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            if (bgwRefresh != null && bgwRefresh.IsBusy)
            {
                return;
            }

            isRefreshFolder = true;
            currentBox = 0;
            LoadStart(null);
        }

        /// <summary>
        /// Opens the conversation for the first checked row, not for every checked row.
        /// </summary>
        private void btnCheckDetail_Click(object sender, EventArgs e)
        {
            if (bgwRefresh != null && bgwRefresh.IsBusy)
            {
                return;
            }

            bool hasChecked = false;
            foreach (DataGridViewRow row in dgvSms.Rows)
            {
                if (row.Cells[0].Value.ToString().Equals("1"))
                {
                    hasChecked = true;
                    CheckDetail((SMS)row.Tag);
                    break;
                }
            }

            if (!hasChecked)
            {
                MessageBoxUtility.Show("Please select an item.");
            }
        }

        /// <summary>
        /// Single entry point for every load. title is the page caption to show when the user
        /// picked a different UI page; callers pass null otherwise.
        /// </summary>
        private void LoadStart(string title)
        {
            if (bgwRefresh != null && bgwRefresh.IsBusy)
            {
                return;
            }

            // Leaving the conversation view resets the folder to All, since currentBox still holds
            // the conversation marker.
            if (conversation != null && this.tlpRight.Contains(conversation))
            {
                this.tlpRight.Controls.Remove(conversation);
                currentBox = 0;
            }

            // A refresh empties the page menu and resets to page zero. The menu is rebuilt only if
            // DoWork reports code 51.
            if (isRefreshFolder)
            {
                btnPage.Enabled = false;
                cmsPage.Items.Clear();
                currentUIPage = 0;
                clickedUIPage = 0;
                btnPage.Text = "1 - " + UI_PAGE_SIZE;
            }

            if (currentUIPage != clickedUIPage)
            {
                btnPage.Text = title;
            }
            if (!this.tlpRight.Contains(this.dgvSms))
            {
                this.tlpRight.Controls.Add(this.dgvSms, 0, 1);
            }

            // Rows are cleared here on the UI thread; the progress handlers rebuild them from
            // source.
            dgvSms.Rows.Clear();
            lpLoad.Start();
            bgwRefresh.RunWorkerAsync();
        }

        /// <summary>
        /// Restores the cursor and stops the spinner; the cursor change is guarded so a failure
        /// there cannot skip Stop.
        /// </summary>
        private void LoadEnd()
        {
            try
            {
                this.Cursor = Cursors.Arrow;
            }
            catch { }
            lpLoad.Stop();
        }

        /// <summary>
        /// Runs on a worker thread. It has three paths: refresh (counts plus the first page), page
        /// change (another page), or filter (replay the cache). Results reach the UI only through
        /// ReportProgress codes 0, 1, 2, 50 and 51, and any exception is swallowed so
        /// RunWorkerCompleted still runs.
        /// </summary>
        private void bgwRefresh_DoWork(object sender, DoWorkEventArgs e)
        {
            // UI properties can only be set on the UI thread, hence Invoke.
            this.Invoke((MethodInvoker)delegate { this.UseWaitCursor = true; });
            try
            {
                if (isRefreshFolder)
                {
                    iters = 0;
                    folderNums = SMSService.GetNumbers();
                    // Invoke is synchronous, so totalCount has been parsed before the loop below
                    // reads it.
                    SetGroupValueHander SetGroup = new SetGroupValueHander(BindTreeData);
                    this.Invoke(SetGroup);

                    int totalRows = 0;
                    source = new FilteredBindingList<SMS>();
                    int k = 0;
                    // Code 51 tells the UI to build the page menu; it is sent only when the total
                    // exceeds one UI page.
                    if (totalCount > UI_PAGE_SIZE)
                    {
                        bgwRefresh.ReportProgress(51);
                    }
                    // Fetches batches until the total or one UI page is reached. With 1200
                    // messages it stops once 540 rows are cached.
                    while (totalRows < totalCount && totalRows < UI_PAGE_SIZE)
                    {
                        IList<SMS> tempSmses = SMSService.GetSMS(0, iters);
                        int currentRows = tempSmses == null ? 0 : tempSmses.Count;
                        for (int i = 0; i < currentRows; i++)
                        {
                            source.Add(tempSmses[i]);
                        }
                        totalRows += currentRows;
                        // The first batch (iters 0) is bound fresh with BindData; later ones
                        // append with BindNextCollection.
                        bgwRefresh.ReportProgress(iters == 0 ? 0 : 1);
                        // An empty batch keeps the same iters, so the same batch is asked for
                        // again, and k counts these empty results in a row.
                        if (currentRows > 0)
                        {
                            k = 0;
                            iters++;
                        }
                        else
                        {
                            k++;
                        }
                        // After 11 empty results in a row it gives up, and code 50 below shows the
                        // failure text.
                        if (k > 10)
                        {
                            break;
                        }
                    }
                    if (totalRows < totalCount && totalRows < UI_PAGE_SIZE)
                    {
                        bgwRefresh.ReportProgress(50);
                    }

                }
                else if (clickedUIPage != currentUIPage)
                {
                    // Picked page p starts at batch p*540/9 = p*60. Page 1 starts at batch 60,
                    // skipping 540 messages.
                    currentUIPage = clickedUIPage;
                    iters = currentUIPage * UI_PAGE_SIZE / pageSize;

                    int totalRows = 0;
                    source = new FilteredBindingList<SMS>();
                    int k = 0;

                    // Messages left from this page's start on: with 1200 in total, page 1 gives
                    // 1200 - 60*9 = 660, capped by the loop at 540, and page 2 gives 120.
                    int segment = totalCount - iters * 9;
                    while (totalRows < segment && totalRows < UI_PAGE_SIZE)
                    {
                        IList<SMS> tempSmses = SMSService.GetSMS(0, iters);
                        int currentRows = tempSmses == null ? 0 : tempSmses.Count;
                        for (int i = 0; i < currentRows; i++)
                        {
                            source.Add(tempSmses[i]);
                        }
                        totalRows += currentRows;
                        bgwRefresh.ReportProgress(iters == 0 ? 0 : 1);
                        if (currentRows > 0)
                        {
                            k = 0;
                            iters++;
                        }
                        else
                        {
                            k++;
                        }
                        if (k > 10)
                        {
                            break;
                        }
                    }
                    if (totalRows < segment && totalRows < UI_PAGE_SIZE)
                    {
                        bgwRefresh.ReportProgress(50);
                    }
                }
                else
                {
                    // Filter path: no service call. Each matching cached message is sent singly
                    // with code 2 for the UI thread to add.
                    if (currentBox == 0)
                    {
                        foreach (SMS temp in source)
                        {
                            bgwRefresh.ReportProgress(2, temp);
                        }
                    }
                    else
                    {
                        // Node index to message type: Inbox 1→1, Sent 2→2, Outbox 3→4 by the
                        // default case, Draft 4→3, Failed 5→5.
                        int type = 0;
                        switch (currentBox)
                        {
                            case 1:
                                type = 1;
                                break;
                            case 5:
                                type = 5;
                                break;
                            case 4:
                                type = 3;
                                break;
                            case 2:
                                type = 2;
                                break;
                            default:
                                type = 4;
                                break;
                        }
                        foreach (SMS temp in source)
                        {
                            if (temp.Type == type)
                            {
                                bgwRefresh.ReportProgress(2, temp);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            
        }

        /// <summary>
        /// Sets the row total used by the check-box counting, clears the header box and reselects
        /// All after a refresh.
        /// </summary>
        private void bgwRefresh_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                TotalCheckBoxes = dgvSms.RowCount;
                headerCheckBox.Checked = false;

                this.UseWaitCursor = false;

                if (isRefreshFolder)
                {
                    this.tvSms.SelectedNode = this.tvSms.Nodes[0];
                }
            }
            catch
            {
            }

            // From now on folder clicks filter the cache until something sets isRefreshFolder
            // again.
            isRefreshFolder = false;
            LoadEnd();
        }

        /// <summary>
        /// Runs on the UI thread and acts on the code from DoWork. Codes 0, 1 and 2 bind rows and
        /// then show the row count in the status label.
        /// </summary>
        private void bgwRefresh_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (e.ProgressPercentage == 50)
                {
                    lblLoadStatus.Text = FAIL_LOAD;
                }
                else if (e.ProgressPercentage == 51)
                {
                    btnPage.Enabled = true;
                    // Whole pages get ranged captions and a remainder gets "Other". With 1200
                    // messages: "1 - 540", "541 - 1080", then "Other" tagged 2, since 1200 > 1080.
                    int start = totalCount / UI_PAGE_SIZE;
                    for (int i = 0; i < start; i++)
                    {
                        int k = i * UI_PAGE_SIZE + 1;
                        int j = (i + 1) * UI_PAGE_SIZE;
                        String page = k + " - " + j;
                        ToolStripItem item = cmsPage.Items.Add(page);
                        item.Tag = i.ToString();
                        item.Click += new EventHandler(item_Click);
                    }
                    if(totalCount>start*UI_PAGE_SIZE)
                    {
                        ToolStripItem item = cmsPage.Items.Add("Other");
                        item.Tag = start.ToString();
                        item.Click += new EventHandler(item_Click);
                    }
                }
                else
                {
                    if (e.ProgressPercentage == 0)
                    {
                        BindData();
                    }
                    else if (e.ProgressPercentage == 1)
                    {
                        BindNextCollection();
                    }
                    else if (e.ProgressPercentage == 2)
                    {
                        BindRowSMS((SMS)e.UserState);
                    }
                    lblLoadStatus.Text = dgvSms.Rows.Count.ToString();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The item's Tag holds its zero-based page index as text. A different page reloads with
        /// the item caption for btnPage.
        /// </summary>
        private void item_Click(object sender, EventArgs e)
        {
            ToolStripItem item = (ToolStripItem)sender;
            try
            {
                int index = Convert.ToInt32(item.Tag.ToString());
                clickedUIPage = index;
                if (clickedUIPage != currentUIPage)
                {
                    LoadStart(item.Text);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A right click selects the node under the mouse so that the delete-folder item acts on
        /// that node.
        /// </summary>
        private void tvSms_MouseDown(object sender, MouseEventArgs e)
        {
            if (bgwRefresh != null && bgwRefresh.IsBusy)
            {
                return;
            }

            if (e.Button == MouseButtons.Right)
            {
                TreeNode node = this.tvSms.GetNodeAt(e.X, e.Y);
                if (node == null)
                {
                    return;
                }
                this.tvSms.SelectedNode = node;

                this.cmsTvMenu.Show(MousePosition.X, MousePosition.Y);
            }
        }

        /// <summary>
        /// Double-clicking a data row opens its conversation; header clicks (row -1) are ignored.
        /// </summary>
        private void dgvSms_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (bgwRefresh != null && bgwRefresh.IsBusy)
            {
                return;
            }

            if (e.RowIndex < 0)
            {
                return;
            }
            if (dgvSms.Rows[e.RowIndex].Tag != null)
            {
                CheckDetail((SMS)dgvSms.Rows[e.RowIndex].Tag);
            }
        }

        /// <summary>
        /// Reloads everything only when the import dialog reports that an import happened.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            if (bgwRefresh != null && bgwRefresh.IsBusy)
            {
                return;
            }

            DataListForm form = new DataListForm();
            form.ShowDialog();
            if (form.isImport)
            {
                this.isRefreshFolder = true;
                currentBox = 0;
                LoadStart(null);
            }
        }

        /// <summary>
        /// In the conversation view it exports the conversation's selection; otherwise the checked
        /// grid rows.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            IList<SMS> checkedList = null;
            if (currentBox == tvSms.Nodes.Count)
            {
                checkedList = conversation.GetSelectSms();
            }
            else
            {
                checkedList = new List<SMS>();
                foreach (DataGridViewRow row in dgvSms.Rows)
                {
                    if (row.Cells[0].Value.ToString().Equals("1"))
                    {
                        checkedList.Add((SMS)row.Tag);
                    }
                }
            }
            Export(checkedList);
        }

        /// <summary>
        /// Pulls every batch of the selected folder synchronously on the UI thread until a batch is
        /// null or empty, then exports them all.
        /// </summary>
        private void exportFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (bgwRefresh != null && bgwRefresh.IsBusy)
            {
                return;
            }

            List<SMS> all = new List<SMS>();
            int batch = 0;
            IList<SMS> part;
            while ((part = SMSService.GetSMS(tvSms.SelectedNode.Index, batch)) != null && part.Count > 0)
            {
                all.AddRange(part);
                batch++;
            }
            Export(all);
        }

        /// <summary>
        /// Asks for a folder and writes an .xls named sms_ plus a timestamp to the second, through
        /// a form shown without blocking. Errors while building the file name or form are
        /// swallowed.
        /// </summary>
        private void Export(IList<SMS> s)
        {
            if (s == null || s.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }
            FolderDialog folder = new FolderDialog();
            DialogResult result = folder.ShowDialog();
            if (result == DialogResult.OK)
            {
                try
                {
                    String filename = Path.Combine(folder.Path, "sms_" + String.Format("{0:yyyyMMddHHmmss}", DateTime.Now) + ".xls");
                    ExportToExcelForm form = new ExportToExcelForm(filename, s);
                    form.Show();
                }
                catch (System.Exception)
                {
                }
            }
        }


        /// <summary>
        /// Collects the Tag messages of rows whose check cell is "1".
        /// </summary>
        private IList<SMS> GetCheckedSMS()
        {
            IList<SMS> checkedList = new List<SMS>();
            foreach (DataGridViewRow row in dgvSms.Rows)
            {
                if (row.Cells[0].Value.ToString().Equals("1"))
                {
                    checkedList.Add((SMS)row.Tag);
                }
            }
            return checkedList;
        }

        /// <summary>
        /// Builds the id list DeleteSMS expects: ids 12 and 15 give "(12,15)", and no checked rows
        /// give "".
        /// </summary>
        private String GetCheckedSMSId()
        {
            String ids = "";
            foreach (DataGridViewRow row in dgvSms.Rows)
            {
                if (row.Cells[0].Value.ToString().Equals("1"))
                {
                    SMS temp = (SMS)row.Tag;
                    ids += temp.Id + ",";
                }
            }
            ids = ids.TrimEnd(',');
            if (!"".Equals(ids))
            {
                ids = "(" + ids + ")";
            }
            return ids;
        }

        /// <summary>
        /// Deletes the whole selected folder by node index, then fully reloads.
        /// </summary>
        private void deleteFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (bgwRefresh != null && bgwRefresh.IsBusy)
            {
                return;
            }

            if (!SMSService.DeleteBox(this.tvSms.SelectedNode.Index))
            {
                MessageBoxUtility.Show("Fail to delete message(s).");
                return;
            }
            this.isRefreshFolder = true;
            this.currentBox = 0;
            this.LoadStart(null);
        }

        /// <summary>
        /// Opens the conversation for the first checked row.
        /// </summary>
        private void btnView_Click(object sender, EventArgs e)
        {
            SMS temp = null;
            foreach (DataGridViewRow row in dgvSms.Rows)
            {
                if ("1".Equals(row.Cells[0].Value.ToString()))
                {
                    temp = (SMS)row.Tag;
                    break;
                }                
            }
            if (temp == null)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }
            CheckDetail(temp);
        }

        /// <summary>
        /// The menu opens just under the 26-pixel-high button.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (bgwRefresh != null && bgwRefresh.IsBusy)
            {
                return;
            }
            this.cmsEdit.Show(btnEdit, 2, 27);
        }

        /// <summary>
        /// Uses the conversation's message when it is showing, otherwise the first checked row, and
        /// prefills the address as a "Home" number.
        /// </summary>
        private void tsmiDropAddToContact_Click(object sender, EventArgs e)
        {
            SMS temp = null;
            if (currentBox == tvSms.Nodes.Count)
            {
                temp = currentSms;
            }
            else
            {
                foreach (DataGridViewRow row in dgvSms.Rows)
                {
                    if ("1".Equals(row.Cells[0].Value.ToString()))
                    {
                        temp = (SMS)row.Tag;
                        break;
                    }
                }
            }
            if (temp == null)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }
            Contact contact = new Contact();
            contact.PhoneNumber = new List<BasePaarung>();
            contact.PhoneNumber.Add(new BasePaarung(0, 0, "Home", temp.Address));
            Telrilin.DesktopManager.Contacts.ViewForm view = new Telrilin.DesktopManager.Contacts.ViewForm(contact, 1, false);

            view.ShowDialog();
        }

        /// <summary>
        /// The conversation view deletes its own selection. Otherwise the checked rows are deleted
        /// after a prompt, followed by a full reload.
        /// </summary>
        private void tsmiDropDelete_Click(object sender, EventArgs e)
        {
            if (bgwRefresh != null && bgwRefresh.IsBusy)
            {
                return;
            }

            if (currentBox == tvSms.Nodes.Count)
            {
                conversation.DoDeleteSelect();
                return;
            }
            String ids = GetCheckedSMSId();

            if (ids == null || "".Equals(ids))
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }

            DialogResult sresult = MessageBox.Show("Are you sure that you want to delete?", "Delete", MessageBoxButtons.YesNo);
            if (sresult == DialogResult.No)
            {
                return;
            }
            if (SMSService.DeleteSMS(ids))
            {
                isRefreshFolder = true;
                currentBox = 0;
                LoadStart(null);
            }
            else
            {
                MessageBoxUtility.Show("Fail to delete the checked message(s).");
            }
        }

        /// <summary>
        /// Toggles the check cell of the highlighted rows.
        /// </summary>
        private void tsmiSelect_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dgvSms.SelectedRows)
            {
                if ("1".Equals(row.Cells[0].Value.ToString()))
                {
                    row.Cells[0].Value = "0";
                }
                else
                {
                    row.Cells[0].Value = "1";
                }
            }
        }

        /// <summary>
        /// Each assignment raises CellValueChanged, which keeps the checked count and header box in
        /// step.
        /// </summary>
        private void tsmiDropSelAll_Click(object sender, EventArgs e)
        {
            if (currentBox == tvSms.Nodes.Count)
            {
                conversation.DoSelect();
                return;
            }
            foreach (DataGridViewRow row in dgvSms.Rows)
            {
                row.Cells[0].Value = "1";
            }
        }

        private void tsmiDropInvertSel_Click(object sender, EventArgs e)
        {
            if (currentBox == tvSms.Nodes.Count)
            {
                conversation.DoInvertSelect();
                return;
            }

            foreach (DataGridViewRow row in dgvSms.Rows)
            {
                if ("1".Equals(row.Cells[0].Value.ToString()))
                {
                    row.Cells[0].Value = "0";
                }
                else
                {
                    row.Cells[0].Value = "1";
                }
            }
        }

        /// <summary>
        /// Repositions the header box whenever column 0's header cell paints, so it follows
        /// scrolling and resizing.
        /// </summary>
        private void dgvSms_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex == -1 && e.ColumnIndex == 0)
            {
                ResetHeaderCheckBoxLocation(e.ColumnIndex, e.RowIndex);
            }
        }

        /// <summary>
        /// Clicking the check column toggles the cell value in code.
        /// </summary>
        private void dgvSms_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (bgwRefresh != null && bgwRefresh.IsBusy)
            {
                return;
            }

            if (e.RowIndex >= 0 && e.ColumnIndex==0)
            {
                if ("0".Equals(dgvSms.Rows[e.RowIndex].Cells[0].Value.ToString()))
                {
                    dgvSms.Rows[e.RowIndex].Cells[0].Value = "1";
                }
                else
                {
                    dgvSms.Rows[e.RowIndex].Cells[0].Value = "0";
                }
            }
        }

        /// <summary>
        /// Scrolls to and selects the first row whose name column starts with key, ignoring case.
        /// Nothing happens while loading or when no row matches.
        /// </summary>
        public void filter(String key)
        {
            if (bgwRefresh.IsBusy)
            {
                return;
            }
            int i = 0;
            foreach (DataGridViewRow row in dgvSms.Rows)
            {
                if (Convert.ToString(row.Cells[1].Value).StartsWith(key, StringComparison.InvariantCultureIgnoreCase))
                {
                    dgvSms.FirstDisplayedScrollingRowIndex = i;
                    dgvSms.Rows[i].Selected = true;
                    dgvSms.CurrentCell = dgvSms[1, i];
                    break;
                }
                i++;
            }
        }

        /// <summary>
        /// Both shared handlers serve every toolbar button that uses the same pressed-look helper.
        /// </summary>
        private void btnRefresh_MouseDown(object sender, MouseEventArgs e)
        {
            MouseDownAndUp.btn_MouseDown(sender, e);
        }

        private void btnRefresh_MouseUp(object sender, MouseEventArgs e)
        {
            MouseDownAndUp.btn_MouseUp(sender, e);
        }

        /// <summary>
        /// In the conversation view with an addressed message it prefills that contact; otherwise
        /// it opens an empty send window. The catch swallows handler exceptions.
        /// </summary>
        private void tsmiSend_Click(object sender, EventArgs e)
        {
            try
            {
                if (currentBox == tvSms.Nodes.Count)
                {
                    if (currentSms != null && !String.IsNullOrEmpty(currentSms.Address))
                    {
                        Contact sentContact = new Contact(currentSms.Person, currentSms.PersonName, 0);
                        sentContact.PhoneNumber = new List<BasePaarung>();
                        sentContact.PhoneNumber.Add(new BasePaarung(0, 0, "", currentSms.Address));

                        OpenSendMessageWindow(sentContact, null, null);
                    }
                    else
                    {
                        OpenSendMessageWindow(null, null, null);
                    }
                }
                else
                {
                    OpenSendMessageWindow(null, null, null);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Swaps the grid for the conversation control and marks currentBox with the node count.
        /// The control is created and subscribed only once, so its handlers are not added twice.
        /// </summary>
        private void OpenConvertion(IList<SMS> dataSource)
        {
            try
            {
                this.tlpRight.Controls.Remove(this.dgvSms);
                if (conversation == null)
                {
                    conversation = new UCConversation();
                    conversation.doRemoveSmsFromList += new UCConversation.doRemoveSmsFromListHandle(conversation_doRemoveSmsFromList);
                    conversation.openChatFormHandle += new UCConversation.doChatHandle(conversation_openChatFormHandle);
                    conversation.Dock = System.Windows.Forms.DockStyle.Fill;
                }

                conversation.SetDataSource(dataSource);
                if (!tlpRight.Contains(conversation))
                {
                    this.tlpRight.Controls.Add(conversation, 0, 1);
                }
                currentBox = this.tvSms.Nodes.Count;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Passes the chosen message's body, or null, with the contact to the send window.
        /// </summary>
        void conversation_openChatFormHandle(SMS sms, Contact contact)
        {
            String body = null;
            if (sms != null)
            {
                body = sms.Body;
            }
                
            OpenSendMessageWindow(contact, null, body);
        }

        /// <summary>
        /// Keeps the cache in step with a deletion in the conversation, and forces fresh counts on
        /// the next load.
        /// </summary>
        void conversation_doRemoveSmsFromList(SMS sms)
        {
            this.source.Remove(sms);
            isRefreshFolder = true;
        }

        /// <summary>
        /// The page menu opens only when the last refresh filled it, which happens when the total
        /// exceeds one UI page.
        /// </summary>
        private void btnPage_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy)
            {
                return;
            }
            if (cmsPage.Items.Count > 0)
            {
                this.cmsPage.Show(btnPage, 2, 27);
            }
        }
    }
}
