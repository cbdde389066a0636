using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using BindingFiltering;
using Contacts;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Service;
using Telrilin.DesktopManager.Framework.Util;

namespace Telrilin.DesktopManager.Contacts
{
    /// <summary>
    /// The Contacts page: the phone's contacts, opened in ViewForm to view, add or edit, and
    /// deleted, exported to a vCard file or sent a message when ticked.
    /// </summary>
    public partial class UCContact : UserControl
    {
        public delegate void OpenSendMessage(List<Contact> contacts);

        public event OpenSendMessage OpenSendMessageWindow;

        private float version;

        private Device currentDevice;

        /// <summary>
        /// Filled on the worker thread and bound to the grid once the worker completes.
        /// </summary>
        private IList<Contact> source;

        public UCContact()
        {
            InitializeComponent();
        }

        public void SetVersion(float version)
        {
            this.version = version;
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
            dgvContact.Rows.Clear();
            lpLoad.Start();
            lblLoadStatus.Text = "loading...";
            bgwRefresh.RunWorkerAsync();
        }

        private void bgwRefresh_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                source = ContactService.GetAllBaseContact();
            }
            catch
            {
                source = null;
            }
            if (source == null)
            {
                source = new FilteredBindingList<Contact>();
            }
        }

        private void bgwRefresh_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            foreach (Contact contact in source)
            {
                // Every row starts as "0", the check column's FalseValue; Tag keeps the contact.
                int n = dgvContact.Rows.Add("0", contact.Name, Join(contact.PhoneNumber), Join(contact.Email), contact.Group);
                dgvContact.Rows[n].Tag = contact;
            }
            lblLoadStatus.Text = dgvContact.Rows.Count.ToString();
            lpLoad.Stop();
        }

        private static string Join(IList<BasePaarung> pairs)
        {
            List<string> values = new List<string>();
            if (pairs != null)
            {
                foreach (BasePaarung pair in pairs)
                {
                    values.Add(pair.Content);
                }
            }
            return String.Join(", ", values.ToArray());
        }

        /// <summary>
        /// Ticked rows in grid order, or an empty list when none are ticked.
        /// </summary>
        private List<Contact> GetCheckedContacts()
        {
            List<Contact> checkedList = new List<Contact>();
            foreach (DataGridViewRow row in dgvContact.Rows)
            {
                if ("1".Equals(row.Cells[0].Value.ToString()))
                {
                    checkedList.Add((Contact)row.Tag);
                }
            }
            return checkedList;
        }

        /// <summary>
        /// Opens the contact in ViewForm (a null contact is a new one) and reloads after a save.
        /// isNeedDetail has the form fetch the full record, since the list holds only its base.
        /// </summary>
        private void OpenViewForm(Contact contact, int isEdit)
        {
            ViewForm view = new ViewForm(contact, isEdit, contact != null);
            view.ShowDialog();
            if (view.isSaved)
            {
                LoadStart();
            }
        }

        private void OpenFirstChecked(int isEdit)
        {
            if (bgwRefresh.IsBusy)
            {
                return;
            }
            List<Contact> checkedList = GetCheckedContacts();
            if (checkedList.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }
            OpenViewForm(checkedList[0], isEdit);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            LoadStart();
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy)
            {
                return;
            }
            OpenViewForm(null, 1);
        }

        private void btnView_Click(object sender, EventArgs e)
        {
            OpenFirstChecked(0);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            OpenFirstChecked(1);
        }

        private void dgvContact_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (bgwRefresh.IsBusy || e.RowIndex < 0)
            {
                return;
            }
            OpenViewForm((Contact)dgvContact.Rows[e.RowIndex].Tag, 1);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy)
            {
                return;
            }
            List<Contact> checkedList = GetCheckedContacts();
            if (checkedList.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }
            if (MessageBox.Show("Are you sure that you want to delete?", "Delete", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }
            // The first failure stops the deletes; the contacts deleted before it stay deleted.
            foreach (Contact contact in checkedList)
            {
                if (!ContactService.Delete(contact.Id))
                {
                    MessageBoxUtility.Show("Fail to delete the checked contact(s).");
                    break;
                }
            }
            LoadStart();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            List<Contact> checkedList = GetCheckedContacts();
            if (checkedList.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }
            FolderDialog folder = new FolderDialog();
            if (folder.ShowDialog() == DialogResult.OK)
            {
                string filename = Path.Combine(folder.Path, "contacts_" + String.Format("{0:yyyyMMddHHmmss}", DateTime.Now) + ".vcf");
                ExportForm form = new ExportForm(filename, checkedList);
                form.Show();
            }
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            List<Contact> checkedList = GetCheckedContacts();
            if (checkedList.Count == 0)
            {
                MessageBoxUtility.Show("Please select an item.");
                return;
            }
            OpenSendMessageWindow(checkedList);
        }

        /// <summary>
        /// The row template makes rows read-only, so a click on the check column sets the value
        /// itself.
        /// </summary>
        private void dgvContact_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex == 0)
            {
                dgvContact.Rows[e.RowIndex].Cells[0].Value = "1".Equals(dgvContact.Rows[e.RowIndex].Cells[0].Value.ToString()) ? "0" : "1";
            }
        }

        /// <summary>
        /// Jumps to the first contact whose name starts with key, ignoring case. No match leaves
        /// the grid as it was.
        /// </summary>
        public void filter(string key)
        {
            if (bgwRefresh.IsBusy)
            {
                return;
            }
            foreach (DataGridViewRow row in dgvContact.Rows)
            {
                if (Convert.ToString(row.Cells[1].Value).StartsWith(key, StringComparison.InvariantCultureIgnoreCase))
                {
                    dgvContact.FirstDisplayedScrollingRowIndex = row.Index;
                    dgvContact.ClearSelection();
                    row.Selected = true;
                    dgvContact.CurrentCell = row.Cells[1];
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
