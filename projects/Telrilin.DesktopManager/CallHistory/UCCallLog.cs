using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CallHistory.Export;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Service;
using Telrilin.DesktopManager.Framework.Util;

namespace Telrilin.DesktopManager.CallHistory
{
    /// <summary>
    /// The Call history page: the phone's call log by type (the tree: all, incoming, outgoing,
    /// missed). Ticked calls are deleted, exported to an Excel file or sent a message; a type's
    /// calls, or all, are deleted from the tree's menu.
    /// </summary>
    public partial class UCCallLog : UserControl
    {
        public delegate void OpenSendMessage(List<Contact> contacts);

        public event OpenSendMessage OpenSendMessageWindow;

        private const string FAIL_LOAD = "fail to load call log";

        private static readonly string[] TYPE_NAMES = { "All", "Incoming", "Outgoing", "Missed" };

        private Device currentDevice;

        /// <summary>
        /// The whole call log, filled on the worker thread; null when the phone did not answer.
        /// </summary>
        private IList<CallLog> source;

        /// <summary>
        /// The tree node shown, which is also the CallLog.Type shown (0 all).
        /// </summary>
        private int currentType;

        public UCCallLog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// With no device nothing loads. Otherwise it reloads when forced or when the device serial
        /// number differs from the last one loaded.
        /// </summary>
        public void ReLoad(bool isRefresh)
        {
            if (SingletonProvider<Framework.Common>.Instance.CurrentDevice == null)
            {
                return;
            }
            if (isRefresh || currentDevice == null || currentDevice.SerialNumber != SingletonProvider<Framework.Common>.Instance.CurrentDevice.SerialNumber)
            {
                currentDevice = SingletonProvider<Framework.Common>.Instance.CurrentDevice;
                LoadStart();
            }
        }

        private void LoadStart()
        {
            if (bgwRefresh.IsBusy)
            {
                return;
            }
            dgvCallLog.Rows.Clear();
            lpLoad.Start();
            lblLoadStatus.Text = "loading...";
            bgwRefresh.RunWorkerAsync();
        }

        private void bgwRefresh_DoWork(object sender, DoWorkEventArgs e)
        {
            source = CallLogService.GetAllCallLog();
        }

        private void bgwRefresh_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BindTreeData();
            BindData();
            tvCallLog.SelectedNode = tvCallLog.Nodes[currentType];
            lblLoadStatus.Text = source == null ? FAIL_LOAD : dgvCallLog.Rows.Count.ToString();
            lpLoad.Stop();
        }

        private void BindTreeData()
        {
            int[] counts = new int[TYPE_NAMES.Length];
            if (source != null)
            {
                foreach (CallLog log in source)
                {
                    counts[0]++;
                    if (log.Type > 0 && log.Type < counts.Length)
                    {
                        counts[log.Type]++;
                    }
                }
            }
            for (int i = 0; i < counts.Length; i++)
            {
                tvCallLog.Nodes[i].Text = TYPE_NAMES[i] + "(" + counts[i] + ")";
            }
        }

        /// <summary>
        /// Rows of the current type, in the phone's order. Cell order follows the designer
        /// columns: check, Name, Number, Type, Date, Duration; Tag keeps the call.
        /// </summary>
        private void BindData()
        {
            dgvCallLog.Rows.Clear();
            if (source == null)
            {
                return;
            }
            foreach (CallLog log in source)
            {
                if (currentType == 0 || log.Type == currentType)
                {
                    string type = log.Type > 0 && log.Type < TYPE_NAMES.Length ? TYPE_NAMES[log.Type] : log.Type.ToString();
                    int n = dgvCallLog.Rows.Add("0", log.Name, log.Number, type, log.Date, TimeSpan.FromSeconds(log.Duration).ToString());
                    dgvCallLog.Rows[n].Tag = log;
                }
            }
        }

        /// <summary>
        /// Ticked rows in grid order, or an empty list when none are ticked.
        /// </summary>
        private List<CallLog> GetCheckedCallLogs()
        {
            List<CallLog> checkedList = new List<CallLog>();
            foreach (DataGridViewRow row in dgvCallLog.Rows)
            {
                if ("1".Equals(row.Cells[0].Value.ToString()))
                {
                    checkedList.Add((CallLog)row.Tag);
                }
            }
            return checkedList;
        }

        private void tvCallLog_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (bgwRefresh.IsBusy)
            {
                return;
            }
            tvCallLog.SelectedNode = e.Node;
            if (e.Button == MouseButtons.Right)
            {
                cmsTvMenu.Show(MousePosition.X, MousePosition.Y);
                return;
            }
            currentType = e.Node.Index;
            BindData();
            lblLoadStatus.Text = dgvCallLog.Rows.Count.ToString();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            LoadStart();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy)
            {
                return;
            }
            List<CallLog> checkedList = GetCheckedCallLogs();
            if (checkedList.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }
            if (MessageBox.Show("Are you sure that you want to delete?", "Delete", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }
            // One request for all ticked calls: ids 4 and 9 become "_id in (4,9)".
            List<string> ids = new List<string>();
            foreach (CallLog log in checkedList)
            {
                ids.Add(log.Id.ToString());
            }
            if (!CallLogService.DeleteCallLog("_id in (" + String.Join(",", ids.ToArray()) + ")"))
            {
                MessageBoxUtility.Show("Fail to delete the checked call log(s).");
            }
            LoadStart();
        }

        /// <summary>
        /// The tree's Delete: the All node deletes the whole call log, another node its type's
        /// calls (the node index is the type).
        /// </summary>
        private void deleteTypeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy || tvCallLog.SelectedNode == null)
            {
                return;
            }
            if (MessageBox.Show("Are you sure that you want to delete?", "Delete", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }
            int type = tvCallLog.SelectedNode.Index;
            bool deleted = type == CallLogService.ALL_TYPE ? CallLogService.DeleteAllCallLog() : CallLogService.DeleteCallLogs(type);
            if (!deleted)
            {
                MessageBoxUtility.Show("Fail to delete the call log(s).");
            }
            LoadStart();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            List<CallLog> checkedList = GetCheckedCallLogs();
            if (checkedList.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }
            FolderDialog folder = new FolderDialog();
            if (folder.ShowDialog() == DialogResult.OK)
            {
                // ExportForm names the file callLog_<yyyyMMddHHmmss>.xls in the folder.
                ExportForm form = new ExportForm(folder.Path, checkedList);
                form.Show();
            }
        }

        /// <summary>
        /// Each ticked caller becomes a contact with the call's number as its phone.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            List<CallLog> checkedList = GetCheckedCallLogs();
            if (checkedList.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }
            List<Contact> contacts = new List<Contact>();
            foreach (CallLog log in checkedList)
            {
                Contact contact = new Contact();
                contact.Name = log.Name;
                contact.PhoneNumber.Add(new BasePaarung(0, 0, "Mobile", log.Number));
                contacts.Add(contact);
            }
            OpenSendMessageWindow(contacts);
        }

        /// <summary>
        /// The row template makes rows read-only, so a click on the check column sets the value
        /// itself.
        /// </summary>
        private void dgvCallLog_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex == 0)
            {
                dgvCallLog.Rows[e.RowIndex].Cells[0].Value = "1".Equals(dgvCallLog.Rows[e.RowIndex].Cells[0].Value.ToString()) ? "0" : "1";
            }
        }

        /// <summary>
        /// Jumps to the first call whose name or number starts with key, ignoring case. No match
        /// leaves the grid as it was.
        /// </summary>
        public void filter(string key)
        {
            if (bgwRefresh.IsBusy)
            {
                return;
            }
            foreach (DataGridViewRow row in dgvCallLog.Rows)
            {
                if (Convert.ToString(row.Cells[1].Value).StartsWith(key, StringComparison.InvariantCultureIgnoreCase)
                    || Convert.ToString(row.Cells[2].Value).StartsWith(key, StringComparison.InvariantCultureIgnoreCase))
                {
                    dgvCallLog.FirstDisplayedScrollingRowIndex = row.Index;
                    dgvCallLog.ClearSelection();
                    row.Selected = true;
                    dgvCallLog.CurrentCell = row.Cells[1];
                    break;
                }
            }
        }

        private void btn_MouseDown(object sender, MouseEventArgs e)
        {
            MouseDownAndUp.btn_MouseDown(sender, e);
        }

        private void btn_MouseUp(object sender, MouseEventArgs e)
        {
            MouseDownAndUp.btn_MouseUp(sender, e);
        }
    }
}
