/*
 * Shows the media list for one of three tree-node categories in a grid, loading it on a
 * BackgroundWorker so the UI stays responsive. LoadStart starts the worker, whose DoWork calls
 * RefreshDate to fetch the list for currentTabId; RunWorkerCompleted fills the grid through
 * InitAudioOrVideoList and then calls LoadEnd, which enables the action buttons. A row's tick is
 * the string "1" or "0" in column 0, and a header CheckBox laid over that column's header is kept
 * in step by the counters TotalCheckBoxes and TotalCheckedCheckBoxes. Play, export and delete act
 * on the ticked rows through MediaService, and most handlers return at once while the worker is
 * busy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using BindingFiltering;
using Telrilin.DesktopManager.Framework.Domain;

namespace Telrilin.DesktopManager.Media
{
    public partial class UCRing : UserControl
    {
        /// <summary>
        /// Set by RefreshDate on the worker thread and read on the UI thread by
        /// InitAudioOrVideoList after the worker completes. It is not null after a load, because a
        /// null service result is replaced by an empty list.
        /// </summary>
        IList<BaseMedia> mediaObjList = null;
        /// <summary>
        /// Tree node index last handled by InitMediaListUnderOneFolder; btnAddRing_Click copies it
        /// into catId.
        /// </summary>
        int currentFolder = 0;
        /// <summary>
        /// Index of the selected tree node. It is added to TabType.Ring to get currentTabId, and
        /// LoadEnd reselects the node at this index.
        /// </summary>
        int attachTabId = 0;
        /// <summary>
        /// Starts false, so the first click on the column 0 header ticks every row.
        /// </summary>
        bool isChecked = false;
        /// <summary>
        /// Device used for the last load; ReLoad compares its serial number with the current device
        /// to decide whether to reload.
        /// </summary>
        Device currentDevice = null;

        //header checkbox
        private CheckBox headerCheckBox = null;
        /// <summary>
        /// True only while HeaderCheckBoxClick writes the cells, so CellValueChanged does not
        /// adjust the counter once per row during that bulk write.
        /// </summary>
        private bool IsHeaderCheckBoxClicked = false;
        /// <summary>
        /// Set to the grid's row count when a load completes.
        /// </summary>
        private int TotalCheckBoxes;
        /// <summary>
        /// Number of ticked rows as counted by RowCheckBoxClick and HeaderCheckBoxClick; the header
        /// box shows checked only when this equals a nonzero TotalCheckBoxes.
        /// </summary>
        private int TotalCheckedCheckBoxes;
        /// <header>
        /// 初始化
        /// </header>
        private void AddHeaderCheckBox()
        {
            // Created in UCRing_Load rather than the constructor. It is added to the grid's own
            // Controls so it floats over the header, and dgvRingDataGridView_CellPainting moves it
            // into place.
            this.headerCheckBox = new CheckBox();
            this.headerCheckBox.Size = new Size(15, 15);
            dgvRingDataGridView.Controls.Add(headerCheckBox);
        }

        /// <header>
        /// 调整headerCheckBox的位置
        /// </header>
        private void ResetHeaderCheckBoxLocation(int ColumnIndex, int RowIndex)
        {
            //Get the column header cell bounds
            Rectangle oRectangle =
            this.dgvRingDataGridView.GetCellDisplayRectangle(ColumnIndex, RowIndex, true);

            // Centres the box in the header cell. For a cell at X 0, 30 wide and 26 high, with the
            // 15x15 box, X = 0 + (30-15)/2 + 1 = 8 and Y = 0 + (26-15)/2 + 1 = 6.
            Point oPoint = new Point();

            oPoint.X = oRectangle.Location.X +
                (oRectangle.Width - this.headerCheckBox.Width) / 2 + 1;

            oPoint.Y = oRectangle.Location.Y +
                (oRectangle.Height - this.headerCheckBox.Height) / 2 + 1;

            //Change the location of the CheckBox to make it stay on the header
            this.headerCheckBox.Location = oPoint;
        }

        private void HeaderCheckBox_KeyUp(Object sender, KeyEventArgs e)
        {
            // Space toggles the box from the keyboard. On key up the Checked property already
            // holds the new state, so it takes the same path as a mouse click.
            if (e.KeyCode == Keys.Space)
            {
                HeaderCheckBoxClick((CheckBox)sender);
            }
        }

        private void HeaderCheckBox_MouseClick(Object sender, MouseEventArgs e)
        {
            HeaderCheckBoxClick((CheckBox)sender);
        }

        private void HeaderCheckBoxClick(CheckBox HCheckBox)
        {
            // Set before the cells change so the CellValueChanged raised by each write skips
            // RowCheckBoxClick; it is cleared once the counter has been set directly.
            IsHeaderCheckBoxClicked = true;
            foreach (DataGridViewRow Row in dgvRingDataGridView.Rows)
            {
                ((DataGridViewCheckBoxCell)Row.Cells["chkBxSelect"]).Value = HCheckBox.Checked ? "1" : "0";
            }
            // Makes the current cell show its new value if it was being edited.
            dgvRingDataGridView.RefreshEdit();
            // With the header checked, every row is ticked and the count equals the total;
            // otherwise it is zero.
            TotalCheckedCheckBoxes = HCheckBox.Checked ? TotalCheckBoxes : 0;
            IsHeaderCheckBoxClicked = false;
        }


        /// <summary>
        /// The row's column 0 cell is passed on whatever column changed, so any change in a row
        /// recounts that row's tick.
        /// </summary>
        private void dgvRingDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            //If the click event wasn't fired by clicking the header checkbox
            //then validate the header CheckBox status
            if (!IsHeaderCheckBoxClicked && e.ColumnIndex >= 0 && e.RowIndex >= 0)
                RowCheckBoxClick((DataGridViewCheckBoxCell)dgvRingDataGridView[0, e.RowIndex]);
        }

        private void dgvRingDataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            //Needed so the checkbox value can be obtained before the structure goes into the CellValueChanged Event
            if (dgvRingDataGridView.CurrentCell is DataGridViewCheckBoxCell)
                dgvRingDataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// A null or "0" value parses to 0. A nonzero value raises the count while it is below the
        /// total; otherwise the count falls while above zero. Example: with 3 rows and 2 ticked,
        /// ticking the third gives 3 of 3, and SetCheckBoxValue checks the header.
        /// </summary>
        private void RowCheckBoxClick(DataGridViewCheckBoxCell RCheckBox)
        {
            if (RCheckBox != null)
            {
                //Modify Counter;            
                int cellIndex = int.Parse(RCheckBox.Value == null ? "0" : RCheckBox.Value.ToString());
                if (cellIndex != 0 && TotalCheckedCheckBoxes < TotalCheckBoxes)
                    TotalCheckedCheckBoxes++;
                else if (TotalCheckedCheckBoxes > 0)
                    TotalCheckedCheckBoxes--;

                //Change state of the header CheckBox.
                SetCheckBoxValue();
            }
        }

        /// <summary>
        /// No rows or fewer ticks than rows leaves the header unchecked; a full count checks it.
        /// </summary>
        private void SetCheckBoxValue()
        {
            if (TotalCheckBoxes == 0)
            { headerCheckBox.Checked = false; return; }
            if (TotalCheckedCheckBoxes < TotalCheckBoxes)
            { headerCheckBox.Checked = false; return; }
            if (TotalCheckedCheckBoxes == TotalCheckBoxes)
            { headerCheckBox.Checked = true; }
        }

        /// <summary>
        /// Returns the cached LocalFileName when one is set. Otherwise it builds a path under
        /// tempFolder from the directory part of media.Path, with '/' turned into '_'. Example:
        /// "/sdcard/ringtone/a.mp3" gives the folder "_sdcard_ringtone_", and the file is named by
        /// DisplayName. The result is stored back on the media so later calls reuse it.
        /// </summary>
        private string GetLocalByBaseMedia(ref BaseMedia media)
        {
            if (media.LocalFileName != null && !"".Equals(media.LocalFileName))
            {
                return media.LocalFileName;
            }
            string path = media.Path;
            // A Path with no '/' gives LastIndexOf -1, so the Substring is empty and the file sits
            // directly under tempFolder. The directory is created even if the file is never
            // fetched.
            string localDir = tempFolder + Path.DirectorySeparatorChar + path.Substring(0, path.LastIndexOf('/') + 1).Replace('/', '_');
            if (!Directory.Exists(localDir))
            {
                Directory.CreateDirectory(localDir);
            }
            media.LocalFileName = localDir + Path.DirectorySeparatorChar + media.DisplayName;
            return media.LocalFileName;
        }

        /// <summary>
        /// 邮件发送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEMail_Click(object sender, EventArgs e)
        {
            // Builds a space-separated list of quoted local paths for the ticked rows. Any file
            // not yet on disk is fetched first through a modal DownAndUploadForm, and the list is
            // then passed to SendEMailForm. Two ticked rows give "\"a\" \"b\" ".
            string paths = "";
            foreach (DataGridViewRow row in dgvRingDataGridView.Rows)
            {
                // Column 0 holds the strings "1" or "0" written by InitAudioOrVideoList, so the
                // ToString call assumes every row has been filled.
                if ("1".Equals(row.Cells[0].Value.ToString()))
                {
                    BaseMedia mediaObj = (BaseMedia)row.Tag;
                    string target = GetLocalByBaseMedia(ref mediaObj);
                    if (!File.Exists(target))
                    {
                        Framework.Media.ImportExport.DownAndUploadForm form = new Framework.Media.ImportExport.DownAndUploadForm(0, currentTabId, mediaObj.Path, target);
                        form.ShowDialog();
                    }
                    paths += "\"" + target + "\" ";
                }
            }
            Framework.Util.SendEMailForm eMailForm = new Framework.Util.SendEMailForm(paths);
            eMailForm.ShowDialog();
        }

        /// <summary>
        /// Refresh按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRefreshRing_Click(object sender, EventArgs e)
        {
            LoadStart();
        }

        /// <summary>
        /// The IsBusy guard matters: BackgroundWorker.RunWorkerAsync throws
        /// InvalidOperationException if called while the worker is still running.
        /// </summary>
        private void LoadStart()
        {
            if (bgwRefresh.IsBusy)
                return;
            lpLoadRing.Start();
            lblLoadStatus.Text = "loading...";
            this.UseWaitCursor = true;
            bgwRefresh.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the UI thread after the worker finishes. An exception from reselecting the node
        /// is ignored, and the four actions that start disabled are enabled.
        /// </summary>
        private void LoadEnd()
        {
            try
            {
                tvRingTreeView.SelectedNode = tvRingTreeView.Nodes[attachTabId];
            }
            catch { }
            isChanged = false;
            lpLoadRing.Stop();
            btnPlayRing.Enabled = btnAddRing.Enabled = btnExportRing.Enabled = tsmiDropDelete.Enabled = true;
            ;
            try
            {
                // UseWaitCursor is already cleared by the completed handler; this puts the
                // control's own cursor back to the arrow.
                this.Cursor = Cursors.Arrow;
            }
            catch { }
        }

        /// <summary>
        /// Runs on a pool thread, so RefreshDate only fetches data and touches no controls.
        /// </summary>
        private void bgwRefresh_DoWork(object sender, DoWorkEventArgs e)
        {
            RefreshDate();
        }

        /// <summary>
        /// Fills the grid, shows the row count in the status label, resets the header box and
        /// finishes with LoadEnd. Failures while filling the grid are swallowed, so LoadEnd still
        /// runs and the buttons are enabled.
        /// </summary>
        private void bgwRefresh_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                InitCurrentFolderAndObj();
            }
            catch (Exception)
            {

            }
            this.UseWaitCursor = false;
            try
            {
                lblLoadStatus.Text = dgvRingDataGridView.Rows.Count.ToString();
                //// Header CheckBox will be set accordingly to number of Data Grid Rows.
                TotalCheckBoxes = dgvRingDataGridView.RowCount;
                // If UCRing_Load has not yet created headerCheckBox, the null access throws and is
                // caught here.
                headerCheckBox.Checked = false;
            }
            catch
            {
            }
            LoadEnd();
        }

        /// <summary>
        /// Uses its own MediaService instance instead of the field. A null result becomes an empty
        /// FilteredBindingList, so the grid fill loops zero times.
        /// </summary>
        private void RefreshDate()
        {
            Framework.Service.MediaService mediaService = new Framework.Service.MediaService();
            mediaObjList = mediaService.GetAllObjects(currentTabId);
            if (mediaObjList == null)
            {
                mediaObjList = new FilteredBindingList<BaseMedia>();
            }


        }

        private void InitCurrentFolderAndObj()
        {
            try
            {
                InitAudioOrVideoList(dgvRingDataGridView);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns when the node or its Tag is null, when nothing has been loaded yet, or when the
        /// node is already current. Otherwise it records the index and rebuilds the grid from the
        /// whole loaded list.
        /// </summary>
        private void InitMediaListUnderOneFolder(int type, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node == null || e.Node.Tag == null)
            {
                return;
            }
            if (mediaObjList == null || currentFolder == e.Node.Index)
            {
                return;
            }
            currentFolder = e.Node.Index;

            InitAudioOrVideoList(dgvRingDataGridView);
        }

        /// <summary>
        /// Node text is the folder name followed by its count in brackets, such as "Ringtones(12)".
        /// The Tag keeps the folder so the Tag check in InitMediaListUnderOneFolder passes.
        /// </summary>
        public static TreeNode AddToTreeView(TreeNodeCollection parent, Framework.Domain.FolderUtil folder)
        {
            TreeNode child = new TreeNode();
            child.BackColor = Color.Transparent;
            child.Text = folder.DisplayName + "(" + folder.Count + ")";
            child.Tag = folder;
            parent.Add(child);
            return child;
        }

        /// <summary>
        /// Clears the grid and makes sure the temp folder exists, then adds one row per media
        /// object: tick "0", title, formatted size and update time. Tag holds the media object for
        /// later actions. GetLocalByBaseMedia is called so every row's LocalFileName is set.
        /// </summary>
        private void InitAudioOrVideoList(DataGridView view)
        {
            view.Rows.Clear();
            string localDir = tempFolder;
            if (!Directory.Exists(localDir))
            {
                Directory.CreateDirectory(localDir);
            }
            for (int i = 0; i < mediaObjList.Count; i++)
            {
                BaseMedia mediaObj = mediaObjList[i];
                string target = GetLocalByBaseMedia(ref mediaObj);
                string targetPath = mediaObj.Path.Substring(0, mediaObj.Path.LastIndexOf("/") + 1);
                int n = view.Rows.Add();
                view.Rows[n].Cells[0].Value = "0";
                view.Rows[n].Cells[1].Value = mediaObj.Title;

                long size = mediaObj.Size;
                // Sizes below 100 KB, counting 1000 bytes to a KB, show in KB; larger sizes are
                // divided by 1024 and shown in MB. Example: 51,200 bytes gives "51.2KB", and
                // 3,000,000 bytes gives 3000/1024, shown as "2.9MB".
                double fsize = size / 1000.0;
                if (fsize < 100.0)
                {
                    // ToString uses the current culture, so the decimal separator follows the
                    // user's locale.
                    view.Rows[n].Cells[2].Value = Math.Round(fsize, 1).ToString() + "KB";
                }
                else
                {
                    fsize = Math.Round((fsize / 1024.0), 1);
                    view.Rows[n].Cells[2].Value = fsize.ToString() + "MB";
                }
                view.Rows[n].Cells[3].Value = mediaObj.UpdateTime;
                view.Rows[n].Tag = mediaObj;
            }
        }

        /// <summary>
        /// On a successful add the list is marked changed and reloaded, so the new item appears in
        /// the grid.
        /// </summary>
        private void btnAddRing_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy)
                return;
            int catId = currentFolder;
            if (catId == 0) { catId = 1; };
            // No folder: MediaService.Add uploads into the tab's own folder (/sdcard/ringtone/,
            // /sdcard/notification/ or /sdcard/alarm/).
            FolderUtil folderUtil = null;
            bool result = Framework.Service.MediaService.Add(currentTabId, folderUtil);
            if (result)
            {
                isChanged = true;
                LoadStart();
            }
        }

        /// <summary>
        /// Acts on the ticked rows, not the highlighted ones, and runs even while a load is in
        /// progress.
        /// </summary>
        private void btnPlayRing_Click(object sender, EventArgs e)
        {
            Framework.Service.MediaService.Play(GetCheckedItems(), tempFolder, currentTabId);
        }

        private void btnExportRing_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy)
                return;
            Framework.Service.MediaService.Export(GetCheckedItems(), tempFolder);
        }

        /// <summary>
        /// Reloads after a successful edit only when type is 1 or 2; other types leave the grid as
        /// it was.
        /// </summary>
        private void DoEditBaseMedia(int type)
        {
            bool editResult = DoAudioAndVideo(dgvRingDataGridView, type);
            if (editResult)
            {
                if (type == 1 || type == 2)
                {
                    isChanged = true;
                    LoadStart();
                }
            }
        }

        /// <summary>
        /// Works on highlighted rows (SelectedRows), not ticked ones, and asks for confirmation
        /// only for Delete. It stops at the first item that fails, so items handled before it stay
        /// changed.
        /// </summary>
        private bool DoAudioAndVideo(DataGridView s, int type)
        {
            DataGridViewSelectedRowCollection rows = s.SelectedRows;
            if (rows == null || rows.Count == 0)
            {
                Framework.Util.MessageBoxUtility.Show("Please select an item.");
                return false;
            }
            if (type == (int)Framework.Data.EditType.Delete)
            {
                DialogResult result = MessageBox.Show("Are you sure that you want to delete?", "Delete", MessageBoxButtons.YesNo);
                if (result == DialogResult.No)
                {
                    return false;
                }
            }
            foreach (DataGridViewRow row in rows)
            {
                if (row.Tag != null && !DoMediaObj((BaseMedia)row.Tag, type))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// An unhandled type returns true without doing anything.
        /// </summary>
        private bool DoMediaObj(BaseMedia mediaObj, int type)
        {
            bool result = true;
            switch (type)
            {
                case (int)Framework.Data.EditType.Delete:
                    result = mediaService.DeleteObject(currentTabId, mediaObj);
                    break;
                case (int)Framework.Data.EditType.SetWallpaper:
                    result = Framework.Service.PictureService.SetWallPaper(mediaObj);
                    break;
                case (int)Framework.Data.EditType.SetRing:
                    result = Framework.Service.AudioService.SetRingtone(mediaObj);
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Uses the first highlighted row; SelectedRows[0] throws ArgumentOutOfRangeException when
        /// no row is highlighted.
        /// </summary>
        private string GetCurrentLocalFile()
        {
            BaseMedia mediaObj = (BaseMedia)dgvRingDataGridView.SelectedRows[0].Tag;
            return GetLocalByBaseMedia(ref mediaObj);
        }

        private void playToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MenuAction((int)Framework.Data.EditType.Play);
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MenuAction((int)Framework.Data.EditType.Delete);
        }

        private void exporToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            MenuAction((int)Framework.Data.EditType.Export);
        }

        private void MenuAction(int type)
        {
            if (bgwRefresh.IsBusy)
                return;
            // With no highlighted row this does nothing. Play does nothing, and an unknown type
            // returns without acting.
            if (dgvRingDataGridView.SelectedRows.Count == 0)
                return;
            object tagObj = dgvRingDataGridView.SelectedRows[0].Tag;
            if (tagObj != null)
            {
                // This local list hides the field of the same name. It wraps the single row so the
                // list-based MediaService calls can be reused.
                IList<BaseMedia> mediaObjList = new List<BaseMedia>();
                mediaObjList.Add((BaseMedia)tagObj);
                switch (type)
                {
                    case (int)Framework.Data.EditType.Play:
                        break;
                    case (int)Framework.Data.EditType.Delete:
                        Framework.Service.MediaService.Delete(mediaObjList, currentTabId);
                        break;
                    case (int)Framework.Data.EditType.Export:
                        Framework.Service.MediaService.Export(mediaObjList, tempFolder);
                        break;
                    default:
                        return;
                }
            }
        }

        private void tvRingTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            if (bgwRefresh.IsBusy)
                return;

        }

        /// <summary>
        /// Ignores clicks during a load and on the node already shown. Node index n maps to tab id
        /// TabType.Ring + n, so the tree's node order must match consecutive tab types starting at
        /// Ring.
        /// </summary>
        private void tvRingTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (bgwRefresh.IsBusy)
                return;
            if (e.Node.Index == attachTabId)
                return;
            attachTabId = e.Node.Index;
            int tabId = (int)Framework.Data.TabType.Ring + attachTabId;
            if (tabId == currentTabId)
            {
                return;
            }
            currentTabId = tabId;
            // Goes through the Refresh handler, so the reload uses the same LoadStart path and
            // busy guard.
            btnRefreshRing_Click(sender, e);
        }

        /// <summary>
        /// A right click makes the row under the mouse the only highlighted row, so actions that
        /// read SelectedRows act on it.
        /// </summary>
        private void dgvRingDataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right && e.RowIndex >= 0)
            {
                dgvRingDataGridView.ClearSelection();
                dgvRingDataGridView.Rows[e.RowIndex].Selected = true;
            }
        }

        private void dgvRingDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (bgwRefresh.IsBusy)
                return;
        }

        /// <summary>
        /// Clicking the column 0 header flips every row's tick. isChecked holds the state of the
        /// last flip and is separate from the header checkbox counter. The box column is read-only,
        /// so a click on a row's box flips its "1"/"0" here, which raises CellValueChanged.
        /// </summary>
        private void dgvRingDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 && e.ColumnIndex == 0)
            {
                String check = isChecked ? "0" : "1";
                foreach (DataGridViewRow row in dgvRingDataGridView.Rows)
                {
                    row.Cells[0].Value = check;
                }
                isChecked = !isChecked;
            }
            else if (e.ColumnIndex == 0)
                dgvRingDataGridView.Rows[e.RowIndex].Cells[0].Value = "1".Equals(dgvRingDataGridView.Rows[e.RowIndex].Cells[0].Value.ToString()) ? "0" : "1";
        }

        /// <summary>
        /// Collects the Tag of every row whose column 0 is "1", in grid order; the list is empty
        /// when nothing is ticked.
        /// </summary>
        private IList<BaseMedia> GetCheckedItems()
        {
            IList<BaseMedia> mediaObjList = new List<BaseMedia>();
            foreach (DataGridViewRow row in dgvRingDataGridView.Rows)
            {
                if ("1".Equals(row.Cells[0].Value.ToString()))
                {
                    mediaObjList.Add((BaseMedia)row.Tag);
                }
            }
            return mediaObjList;
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // Drops the edit menu just below the button, whose height is 26.
            cmsEdit.Show(btnEdit, 2, 27);
        }

        /// <summary>
        /// Deletes the ticked rows and reloads only if the service reports success.
        /// </summary>
        private void tsmiDropDelete_Click(object sender, EventArgs e)
        {
            if (bgwRefresh.IsBusy)
                return;
            if (Framework.Service.MediaService.Delete(GetCheckedItems(), currentTabId))
                LoadStart();
        }

        /// <summary>
        /// Toggles the tick of each highlighted row. Each write raises CellValueChanged, which
        /// updates the counter and header box through RowCheckBoxClick.
        /// </summary>
        private void tsmiSelect_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dgvRingDataGridView.SelectedRows)
            {
                if ("1".Equals(row.Cells[0].Value.ToString()))
                    row.Cells[0].Value = "0";
                else
                    row.Cells[0].Value = "1";
            }
        }

        /// <summary>
        /// Ticks every row; each write passes through CellValueChanged and RowCheckBoxClick, so the
        /// header box ends up checked.
        /// </summary>
        private void tsmiDropSelAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dgvRingDataGridView.Rows)
            {
                row.Cells[0].Value = "1";
            }
        }

        private void tsmiDropInvertSel_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dgvRingDataGridView.Rows)
            {
                if ("1".Equals(row.Cells[0].Value.ToString()))
                    row.Cells[0].Value = "0";
                else
                    row.Cells[0].Value = "1";
            }
        }

        /// <summary>
        /// 过滤名称，目前支持前缀搜索，过滤不区分大小写
        /// </summary>
        /// <param name="key"></param>
        public void filter(string key)
        {
            // Scrolls to, highlights and focuses the first row whose title starts with key,
            // ignoring case; no match changes nothing. An empty key matches the first row.
            if (bgwRefresh.IsBusy)
                return;
            int i = 0;
            foreach (DataGridViewRow row in dgvRingDataGridView.Rows)
            {
                if (row.Cells[1].Value.ToString().StartsWith(key, StringComparison.InvariantCultureIgnoreCase))
                {
                    dgvRingDataGridView.FirstDisplayedScrollingRowIndex = i;
                    dgvRingDataGridView.Rows[i].Selected = true;
                    dgvRingDataGridView.CurrentCell = dgvRingDataGridView[1, i];
                    break;
                }
                i++;
            }
        }

        private void dgvRingDataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // RowIndex -1 is the header row. Moving the box on each header paint keeps it over
            // column 0 when the grid scrolls or resizes.
            if (e.RowIndex == -1 && e.ColumnIndex == 0)
            {
                this.ResetHeaderCheckBoxLocation(e.ColumnIndex, e.RowIndex);
            }
        }

        public void ReLoad(bool isRefresh)
        {
            // Does nothing until a device is present. It then loads when forced, on the first
            // call, or when the device's serial number has changed.
            if (SingletonProvider<Framework.Common>.Instance.CurrentDevice == null)
            {
                return;
            }
            if (isRefresh || currentDevice == null ||
                currentDevice.SerialNumber != SingletonProvider<Framework.Common>.Instance.CurrentDevice.SerialNumber)
            {
                currentDevice = SingletonProvider<Framework.Common>.Instance.CurrentDevice;
                LoadStart();
            }

        }

        public UCRing()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The header box must exist before the first load, because the completed handler resets
        /// its Checked state; ReLoad(true) forces that first load.
        /// </summary>
        private void UCRing_Load(object sender, EventArgs e)
        {
            AddHeaderCheckBox();
            headerCheckBox.KeyUp += new KeyEventHandler(HeaderCheckBox_KeyUp);
            headerCheckBox.MouseClick += new MouseEventHandler(HeaderCheckBox_MouseClick);

            ReLoad(true);
        }

        /// <summary>
        /// All toolbar buttons share these handlers for their pressed and released look.
        /// </summary>
        private void btnRefresh_MouseDown(object sender, MouseEventArgs e)
        {
            Framework.Util.MouseDownAndUp.btn_MouseDown(sender, e);
        }

        private void btnRefresh_MouseUp(object sender, MouseEventArgs e)
        {
            Framework.Util.MouseDownAndUp.btn_MouseUp(sender, e);
        }



    }

}
