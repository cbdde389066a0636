/*
 * Shows one contact in a dialog for creating, viewing or editing it, and saves the edits back
 * through the contact services. The constructor starts bgwLoadContact, whose completion handler
 * fills the name boxes and the tlpEdit grid, then starts bgwPhoto when the contact has a photo.
 * tlpEdit holds six groups in a fixed order: phone, email, IM, organization, postal address and
 * note. Each group is a header row with a + button followed by one row per entry. The per-group
 * count fields are the only record of where each group starts, so every add, clear and save
 * handler works out row numbers from them. Save copies the grid back into the shared contact
 * object in the same order, then bgwSave uploads any newly picked photo and adds or updates the
 * contact. On success it sets isSaved and closes the form; with isEdit 0 the form is read-only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Service;
using Telrilin.DesktopManager.Framework.Util;
using CSharpWin;
using Telrilin.DesktopManager.Framework.Command;

namespace Telrilin.DesktopManager.Contacts
{
    /// <summary>
    /// Create and edit the contact form.
    /// </summary>
    public partial class ViewForm : Form
    {
        #region static fields

        /// <summary>
        /// Type names for the combos created at run time, with the same items in the same order as
        /// the matching designer combo. For phone, email, postal and organization rows the stored
        /// Type is the item index plus one, and 0 means a custom title appended after these items.
        /// </summary>
        private static object[] PHONE_TYPES = { "Home", "Mobile", "Work", "Work Fax", "Home Fax", "Pager", "Other" };

        private static object[] EMAIL_TYPES = { "Home", "Work", "Other", "Mobile" };

        /// <summary>
        /// IM rows store the zero-based item index as Type instead, with -1 for a custom title.
        /// </summary>
        private static object[] IM_TYPES = { "AIM", "Windows Live", "Yahoo", "Skype", "QQ", "Google Talk", "ICQ", "Jabber", "Other" };

        private static object[] POST_TYPES = { "Home", "Work", "Other" };

        private static object[] ORG_TYPES = { "Work", "Other" };

        #endregion

        #region If you change this, update the designer code

        /// <summary>
        /// Phone type.
        /// </summary>
        private const int TYPE_PHONE = 1;

        /// <summary>
        /// Email type.
        /// </summary>
        private const int TYPE_EMAIL = 2;

        /// <summary>
        /// IM type.
        /// </summary>
        private const int TYPE_IM = 3;

        /// <summary>
        /// Postal address type.
        /// </summary>
        private const int TYPE_POST = 4;

        /// <summary>
        /// Organization type.
        /// </summary>
        private const int TYPE_ORG = 5;

        /// <summary>
        /// Notes type.
        /// </summary>
        private const int TYPE_NOTE = 6;

        #endregion

        #region Fields

        //total count of contact field.
        //if you want to add or delete column, you MUST update the TYPE_XXX const, the designer code and these code.
        private int phoneCount = 1;

        /// <summary>
        /// Entries in the email group. Like the other counts it starts at 1 for the row the
        /// designer provides, and it only ever grows, because clearing an entry keeps its row.
        /// </summary>
        private int emailCount = 1;

        private int imCount = 1;

        private int orgCount = 1;

        private int postCount = 1;

        /// <summary>
        /// Entries in the note group.
        /// </summary>
        private int moreCount = 1;

        /// <summary>
        /// Passed as colType for note rows, which get no type combo.
        /// </summary>
        private int type_2_col = 1;

        /// <summary>
        /// Left at 0 and passed as colType for every other group; SetRow and InsertRow add a type
        /// combo only when colType equals this value.
        /// </summary>
        private int type_3_col;

        //photo of contact.
        private Bitmap photo;

        // contact to edit
        private Contact contact;

        // is change the photo?
        private bool isChangedPhoto;

        //get the photo file Path
        private string photoFilePath;

        //是否要获取联系人详细.
        //如果没有明细,则需要获取详细.
        private bool isNeedDetail;

        //电话本是否已经保存.
        public bool isSaved = false;

        /// <summary>
        /// 0 makes the form read-only; any other value allows editing.
        /// </summary>
        private int isEdit = 1;
        /// <summary>
        /// Written by bgwSave_DoWork on the worker thread and read by bgwSave_RunWorkerCompleted
        /// after the worker has finished.
        /// </summary>
        private bool saveResult = true;  

        #endregion

        #region Constructor to create a form

        /// <summary>
        /// contact is null for a new contact. isNeedDetail asks the load worker to fetch the full
        /// record, and isEdit 0 opens the form read-only.
        /// </summary>
        public ViewForm(Contact contact, int isEdit, bool isNeedDetail)
        {
            InitializeComponent();
            this.contact = contact;
            if (contact == null)
            {
                Text = "New contact";
            }
            else
            {
                // The caption falls back to a generic title when the name is empty.
                if (string.IsNullOrEmpty(contact.Name))
                {
                    Text = "Contact";
                }
                else
                {
                    Text = contact.Name;
                }
            }

            this.isNeedDetail = isNeedDetail;
            // Loading runs in the background. Its completion handler runs later on this UI thread,
            // after the constructor has returned, so it sees the isEdit assigned below.
            InitView();

            this.isEdit = isEdit;
            if (isEdit == 0)
            {
                // Locks the designer controls now; rows that the load handler adds later are
                // locked again there.
                SetAllControlStatus();
            }
        }

        /// <summary>
        /// Makes the name boxes read-only and disables the photo buttons and Save, leaving Cancel
        /// usable.
        /// </summary>
        private void SetAllControlStatus()
        {
            ptbFirstName.ReadOnly = true;
            ptbLastName.ReadOnly = true;
            btnChangeImage.Enabled = false;
            btnClearImage.Enabled = false;
            btnSave.Enabled = false;
            btnRestore.Enabled = false;

            SetTablePanelControlStatus();
        }

        /// <summary>
        /// Locks each direct child of tlpEdit: text boxes become read-only, and buttons and type
        /// combos are disabled. It only reaches controls that exist when it is called, so it runs
        /// again after loading adds rows.
        /// </summary>
        private void SetTablePanelControlStatus()
        {
            try
            {
                foreach (Control c in tlpEdit.Controls)
                {
                    if (c is TextBox)
                    {
                        ((TextBox)c).ReadOnly = true;
                    }
                    else if (c is Button)
                    {
                        ((Button)c).Enabled = false;
                    }
                    else if (c is ComboBox)
                    {
                        ((ComboBox)c).Enabled = false;
                    }
                }
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// Initiate the view.
        /// </summary>
        private void InitView()
        {
            // The spinner and wait cursor stay on until bgwLoadContact_RunWorkerCompleted turns
            // them off.
            lpLoad.Visible = true;
            lpLoad.Start();
            UseWaitCursor = true;
            // Called only once, from the constructor; RunWorkerAsync would throw if the worker
            // were already busy.
            bgwLoadContact.RunWorkerAsync();
        }

        #region event of control

        /*-----------------------------------------Contact Method(itme)------------------------------------------------------*/

        /// <summary>
        /// Set the text in given row to blank.
        /// </summary>
        /// <param name="rowId"></param>
        private void MinusRow(int rowId)
        {
            // Clears only the text in column 1 of rowId. The row and its controls stay, so the
            // group counts and the index in every minus button's tag remain valid.
            if (isEdit == 0)//如果是查看状态.
            {
                return;
            }
            Control c = tlpEdit.GetControlFromPosition(1, rowId);
            if (c != null)
            {
                ((TextBox)c).Text = "";
            }
        }

        /// <summary>
        /// Insert a new row in tablepanel in specified position and specified contact details.
        /// </summary>
        /// <param name="rowId">The position of new row.</param>
        /// <param name="rowType">The type of row;phone ,Email ore others?</param>
        /// <param name="colType">The control's column position.col is(2 or 3).</param>
        /// <param name="s">other condition:browser.com[h].Type,browser.com[h].Title,value</param>

        private void SetRow(int rowId, int rowType, int colType, string tag, BasePaarung s)
        {
            // Adds a fixed 30-pixel row style and one more row, then shifts every control from the
            // last used row down to rowId one row lower. It works bottom-up so no control is moved
            // onto a cell that has not been vacated yet. Example: with 13 rows (0 to 11 used, 12
            // spare), inserting at 2 makes 14 rows and moves rows 11 through 2 to rows 12 through
            // 3, leaving row 2 empty.
            int rowIndex = tlpEdit.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            tlpEdit.RowCount++;
            Control.ControlCollection cs = tlpEdit.Controls;
            for (int j = tlpEdit.RowCount - 3; j >= rowId; j--)//将原有的数据行往后移.
            {
                for (int i = 0; i < 3; i++)
                {
                    Control c = tlpEdit.GetControlFromPosition(i, j);
                    if (c != null)
                    {
                        tlpEdit.SetRow(c, j + 1);
                    }
                }
            }
            //create a new row
            TextBox newTextBox = new TextBox();
            newTextBox.Location = new Point(103, 33);
            newTextBox.Name = "textBox2" + rowIndex.ToString();
            newTextBox.Size = new Size(269, 20);
            // Unlike InsertRow, the new entry starts with the stored content.
            newTextBox.Text = s.Content;
            newTextBox.Dock = DockStyle.Fill;

            Button newButton = new Button();
            newButton.Location = new Point(456, 33);
            newButton.Name = "button21" + rowIndex.ToString();
            newButton.Size = new Size(25, 23);
            newButton.TabIndex = 9;
            newButton.Text = "-";
            newButton.UseVisualStyleBackColor = true;
            // The tag holds the group prefix and the entry's zero-based index, which button_Click
            // turns back into a row number.
            newButton.Tag = tag;
            newButton.Click += new EventHandler(button_Click);

            // Note rows pass type_2_col and so get only the text box and the minus button.
            if (colType == type_3_col) //如果有三行,第一行,则添加下来列表.
            {
                ComboBox cb = new ComboBox();

                switch (rowType)
                {
                    case TYPE_PHONE:
                        cb.Items.AddRange(PHONE_TYPES);
                        break;
                    case TYPE_EMAIL:
                        cb.Items.AddRange(EMAIL_TYPES);
                        break;
                    case TYPE_IM:
                        cb.Items.AddRange(IM_TYPES);
                        break;
                    case TYPE_POST:
                        cb.Items.AddRange(POST_TYPES);
                        break;
                    case TYPE_ORG:
                        cb.Items.AddRange(ORG_TYPES);
                        break;
                }

                cb.Location = new Point(3, 33);
                cb.Name = "cbbType" + rowIndex.ToString();
                cb.Size = new Size(94, 21);
                cb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                if (rowType == TYPE_IM)
                {
                    try
                    {
                        // IM types are zero-based, and -1 marks a type that is not among the
                        // built-in items, so its Title is appended as an extra item and selected.
                        // Any exception from selecting, such as a Type past the end of the list,
                        // is swallowed and the fallback below applies.
                        if (s.Type == -1)//如果是在下拉列表中不存在的类型.那么将标题做为类型.
                        {
                            int indx = cb.Items.Add(s.Title);
                            cb.SelectedIndex = indx;
                        }
                        else
                        {
                            cb.SelectedIndex = s.Type;
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // For the other groups, Type 0 means a custom type, shown by appending the
                    // Title, and Type 1 selects item 0. A Type beyond the list throws here, and
                    // the exception propagates to bgwLoadContact_RunWorkerCompleted, whose catch
                    // disables Save.
                    if (s.Type == 0)//如果为0,则说该项数据是其他.
                    {
                        int indx=cb.Items.Add(s.Title);
                        cb.SelectedIndex = indx;
                    }
                    else
                    {
                        cb.SelectedIndex = s.Type - 1;
                    }
                }
                // Falls back to the first item when nothing was selected, for example after a
                // swallowed IM error.
                if (cb.SelectedIndex == -1)
                {
                    cb.SelectedIndex = 0;
                }

                cb.Dock = DockStyle.Fill;
                tlpEdit.Controls.Add(cb, 0, rowId);
            }

            tlpEdit.Controls.Add(newTextBox, 1, rowId);
            tlpEdit.Controls.Add(newButton, 2, rowId);

        }

        /// <summary>
        /// Insert a new row in tablepanel in specifiled position .
        /// </summary>
        /// <param name="rowId">The position of new row.</param>
        /// <param name="rowType">The type of row;phone ,Email ore others?</param>
        /// <param name="colType">The control's column position.col is(2 or 3).</param>
        private void InsertRow(int rowId, int rowType, int colType, string tag)
        {
            // Makes room at rowId the same way SetRow does, then adds an empty entry; its type
            // combo, if any, starts on the first item.
            int rowIndex = tlpEdit.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            tlpEdit.RowCount++;
            Control.ControlCollection cs = tlpEdit.Controls;
            for (int j = tlpEdit.RowCount - 3; j >= rowId; j--)//将原有的数据行往后移.
            {
                for (int i = 0; i < 3; i++)
                {
                    Control c = tlpEdit.GetControlFromPosition(i, j);
                    if (c != null)
                    {
                        tlpEdit.SetRow(c, j + 1);
                    }
                }
            }
            //create a new row
            TextBox newTextBox = new TextBox();
            newTextBox.Location = new Point(103, 33);
            newTextBox.Name = "textBox2" + rowIndex.ToString();
            newTextBox.Size = new Size(269, 20);
            newTextBox.Dock = DockStyle.Fill;

            Button newButton = new Button();
            newButton.Location = new Point(456, 33);
            newButton.Name = "button21" + rowIndex.ToString();
            newButton.Size = new Size(25, 23);
            newButton.TabIndex = 9;
            newButton.Text = "-";
            newButton.UseVisualStyleBackColor = true;
            newButton.Tag = tag;
            newButton.Click += new EventHandler(button_Click);

            if (colType == type_3_col) //如果有三行,第一行,则添加下来列表.
            {
                ComboBox cb = new ComboBox();

                switch (rowType)
                {
                    case TYPE_PHONE:
                        cb.Items.AddRange(PHONE_TYPES);
                        break;
                    case TYPE_EMAIL:
                        cb.Items.AddRange(EMAIL_TYPES);
                        break;
                    case TYPE_IM:
                        cb.Items.AddRange(IM_TYPES);
                        break;
                    case TYPE_POST:
                        cb.Items.AddRange(POST_TYPES);
                        break;
                    case TYPE_ORG:
                        cb.Items.AddRange(ORG_TYPES);
                        break;
                }

                cb.Location = new Point(3, 33);
                cb.Name = "cbbType" + rowIndex.ToString();
                cb.Size = new Size(94, 21);
                cb.DropDownStyle = ComboBoxStyle.DropDownList;
                cb.SelectedIndex = 0;
                cb.Dock = DockStyle.Fill;
                tlpEdit.Controls.Add(cb, 0, rowId);
            }

            tlpEdit.Controls.Add(newTextBox, 1, rowId);
            tlpEdit.Controls.Add(newButton, 2, rowId);

        }

        /// <summary>
        /// Shared click handler for every minus button: it decodes the button's tag into a grid row
        /// and clears that entry's text.
        /// </summary>
        private void button_Click(object sender, EventArgs e)
        {
            if (isEdit == 0)//如果是查看状态,不允许修改.
            {
                return;
            }
            Button b = (Button)sender;
            if (b.Tag == null)
            {
                return;
            }
            string tag = b.Tag.ToString();
            // The tag format is group_index. The group prefix follows row order (1 phone, 2 email,
            // 3 IM, 4 organization, 5 postal, 6 note), not the TYPE_ constants.
            string[] tagS = tag.Split("_".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            int index = Convert.ToInt32(tagS[1]);
            // id starts as the row within the group. Then the entries of all earlier groups are
            // added, plus one header row for each group up to and including this one. Example:
            // phoneCount 2, emailCount 1 and tag 3_0 give 1 + 2 + 1 + 2 = 6, the first IM entry
            // after the header rows at 0, 3 and 5.
            int id = index + 1;
            if (!tagS[0].Equals("1"))
            {
                if (tagS[0].Equals("2"))
                {
                    id = phoneCount + 1 + id;
                }
                else if (tagS[0].Equals("3"))
                {
                    id = phoneCount + emailCount + 2 + id;
                }
                else if (tagS[0].Equals("4"))
                {
                    id = phoneCount + emailCount + imCount + 3 + id;
                }
                else if (tagS[0].Equals("5"))
                {
                    id = phoneCount + emailCount + imCount + orgCount + 4 + id;
                }
                else
                {
                    // Any other prefix is treated as a note.
                    id = phoneCount + emailCount + imCount + orgCount + postCount + 5 + id;
                }
            }
            MinusRow(id);
        }
        private void btnPhoneAdd_Click(object sender, EventArgs e)
        {
            // Each add handler inserts right after its group's last entry, at the row made up of
            // all entries so far plus their header rows. Here that is the current email header,
            // which InsertRow pushes down. The tag index is the count before incrementing, which
            // is the new entry's zero-based position.
            int rowId = phoneCount + 1;
            InsertRow(rowId, TYPE_PHONE, type_3_col, "1_" + phoneCount.ToString());
            phoneCount++;
        }
        private void btnAddEmail_Click(object sender, EventArgs e)
        {
            // Before this row come the phone header, the phones, the email header and the emails.
            int rowId = phoneCount + emailCount + 2;
            InsertRow(rowId, TYPE_EMAIL, type_3_col, "2_" + emailCount.ToString());
            emailCount++;
        }
        private void btnAddIM_Click(object sender, EventArgs e)
        {
            int rowId = phoneCount + emailCount + imCount + 3;
            InsertRow(rowId, TYPE_IM, type_3_col, "3_" + imCount.ToString());
            imCount++;
        }
        private void btnAddOrg_Click(object sender, EventArgs e)
        {
            int rowId = phoneCount + emailCount + imCount + orgCount + 4;
            InsertRow(rowId, TYPE_ORG, type_3_col, "4_" + orgCount.ToString());
            orgCount++;
        }
        private void tbnAddPost_Click(object sender, EventArgs e)
        {
            int rowId = phoneCount + emailCount + imCount + orgCount + postCount + 5;
            InsertRow(rowId, TYPE_POST, type_3_col, "5_" + postCount.ToString());
            postCount++;
        }
        private void btnAddNote_Click(object sender, EventArgs e)
        {
            // Notes are the last group, so a new note goes just before the empty spare row kept at
            // the bottom of the grid.
            int rowId = tlpEdit.RowCount - 1;
            InsertRow(rowId, TYPE_NOTE, type_2_col, "6_" + moreCount.ToString());
            moreCount++;
        }
        #endregion

        /// <summary>
        /// 获取编辑前联系人各自字段的个数.
        /// </summary>
        /// <returns></returns>
        private int[] ComputeOriginalCount()
        {
            // Returns the stored entry count per group, in the same order as the browser array in
            // btnSave_Click. It also replaces each null list with an empty one, so the save loop
            // can append to it.
            int[] counts = new int[6]; //0_phone,1_email,2_im,3_org,4_Postal address,5_note;

            if (contact.PhoneNumber == null)
            {
                contact.PhoneNumber = new List<BasePaarung>();
                counts[0] = 0;
            }
            else
            {
                counts[0] = contact.PhoneNumber.Count;
            }

            if (contact.Email == null)
            {
                contact.Email = new List<BasePaarung>();
                counts[1] = 0;
            }
            else
            {
                counts[1] = contact.Email.Count;
            }

            if (contact.Im == null)
            {
                contact.Im = new List<BasePaarung>();
                counts[2] = 0;
            }
            else
            {
                counts[2] = contact.Im.Count;
            }

            if (contact.Organization == null)
            {
                contact.Organization = new List<Organization>();
                counts[3] = 0;
            }
            else
            {
                counts[3] = contact.Organization.Count;
            }

            if (contact.PostalAddress == null)
            {
                contact.PostalAddress = new List<BasePaarung>();
                counts[4] = 0;
            }
            else
            {
                counts[4] = contact.PostalAddress.Count;
            }

            if (contact.More == null)
            {
                contact.More = new List<BasePaarung>();
                counts[5] = 0;
            }
            else
            {
                counts[5] = contact.More.Count;
            }

            return counts;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Ignores clicks while the contact is still loading or a save is already running.
            if (bgwLoadContact.IsBusy || bgwSave.IsBusy)
            {
                return;
            }
            lpLoad.Visible = true;
            lpLoad.Start();
            // The contact object is edited in place before the save runs, so a failed save leaves
            // these changes in memory.
            contact.GivenName = ptbFirstName.Text;
            contact.FamilyName = ptbLastName.Text;
            // The name joins the non-empty parts. Given name Ann and family name Lee give "Ann
            // Lee", only Lee gives "Lee", and when both are empty the name is the empty family
            // name.
            String names = "";
            if (string.IsNullOrEmpty(contact.GivenName))
            {
                names = contact.FamilyName;
            }
            else if (string.IsNullOrEmpty(contact.FamilyName))
            {
                names = contact.GivenName;
            }
            else
            {
                names = contact.GivenName + " " + contact.FamilyName;
            }
            contact.Name = names;

            // Current entry count per group, in grid row order.
            int[] browser = {phoneCount, emailCount, imCount, orgCount, postCount,moreCount};
            // BrowserIndex 表示当前浏览器的记录中，前面已经记

            int BrowserIndex = 0;
            int[] oc_counts = ComputeOriginalCount();
            //外循环：在浏览器中循环读取相应的数据.主要是相应Tablepanel中的控件.
            for (int i = 0; i < browser.Length; i++) //Phone,mail,im,org,post
            {
                if (i > 0)
                {
                    // BrowserIndex is the sum of the entries in all earlier groups.
                    BrowserIndex += browser[i - 1];
                }
                // First entry row of group i: the earlier entries, plus i earlier header rows,
                // plus this group's own header. Example: counts of 2 phones and 1 email give row 1
                // for the first phone and row 4 for the first email.
                int controlIndex = BrowserIndex + i + 1;//0行保留给+按钮等.
                //内循环中读取相应接触人的相应的字段
                // for是相关电子名片中的相应的字段，
                if (i + 1 == browser.Length)//Note,在Note中多一个TextBox而已.
                {
                    for (int j = 0; j < browser[i]; j++)
                    {
                        string newValue = ((TextBox)tlpEdit.GetControlFromPosition(1, controlIndex + j)).Text;
                        // Blank note rows are skipped: an existing note keeps its stored text, and
                        // no new note is added.
                        if (!(newValue == null || "".Equals(newValue.Trim())))
                        {
                            if (j < oc_counts[i])
                            {
                                // Rows below the original count map onto the stored notes by
                                // position; later rows are new notes.
                                contact.More[j].Content = newValue.Trim();
                            }
                            else//创建
                            {
                                contact.More.Add(new BasePaarung(0, 0, "", newValue.Trim()));
                            }
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < browser[i]; j++)
                    {
                        string newValue = ((TextBox)tlpEdit.GetControlFromPosition(1, controlIndex + j)).Text;
                        ComboBox newPhoneCb = ((ComboBox)tlpEdit.GetControlFromPosition(0, controlIndex + j));
                        // SelectedIndex is the zero-based item. type2 is the one-based Type stored
                        // for every group except IM.
                        int type = newPhoneCb.SelectedIndex;
                        int type2 = type + 1;
                        String title = newPhoneCb.SelectedItem == null ? "Other" : newPhoneCb.SelectedItem.ToString();
                        if (newValue == null)
                        {
                            newValue = "";
                        }
                        newValue = newValue.Trim();
                        //在上面的内循环中搜集到修改后的字段数据，准备更新联系人的原字段.
                        switch (i)
                        {
                            case 0:
                                // A selected index past the built-in list means the custom title
                                // that was appended on load, so it is stored as Type 0 with its
                                // text as Title. Example: phone item 7 gives type2 8, which is
                                // above the 7 built-in names, so Type becomes 0.
                                if (type2 > PHONE_TYPES.Length)
                                {
                                    type2 = 0;
                                }
                                // Existing entries are overwritten even when left blank, so a
                                // cleared entry is saved with empty content. New rows are appended
                                // only if they are not blank.
                                if (j < oc_counts[i])
                                {
                                    contact.PhoneNumber[j].Type = type2;
                                    contact.PhoneNumber[j].Title = title;
                                    contact.PhoneNumber[j].Content = newValue;
                                }
                                else //创建
                                {
                                    if (!newValue.Equals(""))
                                    {
                                        contact.PhoneNumber.Add(new BasePaarung(0, type2, title, newValue));
                                    }
                                }
                                break;
                            case 1:
                                if (type2 > EMAIL_TYPES.Length)
                                {
                                    type2 = 0;
                                }
                                if (j < oc_counts[i])
                                {
                                    contact.Email[j].Type = type2;
                                    contact.Email[j].Title = title;
                                    contact.Email[j].Content = newValue;
                                }
                                else //创建
                                {
                                    if (!newValue.Equals(""))
                                    {
                                        contact.Email.Add(new BasePaarung(0, type2, title, newValue));
                                    }
                                }
                                break;
                            case 2:
                                // IM keeps the zero-based index instead, and uses -1 for a custom
                                // title.
                                if (type2 > IM_TYPES.Length)
                                {
                                    type = -1;
                                }
                                if (j < oc_counts[i])
                                {
                                    contact.Im[j].Type = type;
                                    contact.Im[j].Title = title;
                                    contact.Im[j].Content = newValue;
                                }
                                else //创建
                                {
                                    if (!newValue.Equals(""))
                                    {
                                        contact.Im.Add(new BasePaarung(0, type, title, newValue));
                                    }
                                }
                                break;
                            case 3:
                                if (type2 > ORG_TYPES.Length)
                                {
                                    type2 = 0;
                                }
                                // The organization text is split on hyphens into title and
                                // content, the inverse of how the load handler joins them. Content
                                // is kept only when exactly two parts result. Example:
                                // "Acme-Sales" gives title Acme and content Sales, while "Acme"
                                // alone gives empty content.
                                String[] org = newValue.Trim().Split("-".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                int orgIndex = j;
                                // orgIndex points at the stored entry for original rows and at a
                                // newly appended entry for non-blank new rows. A blank new row
                                // leaves it at j, which is never below the list count, so the
                                // check below skips that row.
                                if (j >= oc_counts[i])
                                {
                                    if (!newValue.Equals(""))
                                    {
                                        orgIndex = contact.Organization.Count;
                                        contact.Organization.Add(new Organization()); //创建对象.
                                    }
                                }

                                if (contact.Organization.Count > orgIndex)
                                {
                                    // Organization stores the one-based type in Label and the
                                    // combo text in Type.
                                    contact.Organization[orgIndex].Label = type2;
                                    contact.Organization[orgIndex].Type = title;
                                    contact.Organization[orgIndex].Content = org.Length == 2 ? org[1] : "";
                                    // An empty value splits into no parts, so org[0] is read only
                                    // when the value is not empty.
                                    contact.Organization[orgIndex].Title = "".Equals(newValue) ? "" : org[0];
                                }

                                break;
                            case 4:
                                if (type2 > POST_TYPES.Length)
                                {
                                    type2 = 0;
                                }
                                if (j < oc_counts[i])
                                {
                                    contact.PostalAddress[j].Type = type2;
                                    contact.PostalAddress[j].Title = title;
                                    contact.PostalAddress[j].Content = newValue;
                                }
                                else //创建
                                {
                                    if (!newValue.Equals(""))
                                    {
                                        contact.PostalAddress.Add(new BasePaarung(0, type2, title, newValue));
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            //在下面保存该联系人到数据库中.
            bgwSave.RunWorkerAsync();
        }

        /// <summary>
        /// 取消操作.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Asks any running worker to cancel before closing. The empty catch absorbs exceptions
            // from CancelAsync, which throws for workers not set up to support cancellation; only
            // bgwPhoto is set up that way.
            try
            {
                if (bgwLoadContact.IsBusy)
                {
                    bgwLoadContact.CancelAsync();
                }

                if (bgwPhoto.IsBusy)
                {
                    bgwPhoto.CancelAsync();
                }

                if (bgwSave.IsBusy)
                {
                    bgwSave.CancelAsync();
                }
            }
            catch
            {
            }
            // Close raises ViewForm_FormClosing, which repeats these requests and sets
            // DialogResult.
            this.Close();
        }

        #region photo manage

        private void bgwPhoto_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The form may already be closed and disposed when the photo fetch ends.
            if (IsDisposed)
            {
              return;
            }
            UseWaitCursor = false; 
        }

        private void bgwPhoto_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Runs on the worker thread and caches the original photo in the photo field,
                // which Undo redraws and Clear checks. Any failure is swallowed and leaves photo
                // unchanged.
                photo = ContactService.GetContactPhoto(contact.PhotoId);
                // ProgressChanged is raised on the UI thread, so the picture box is updated there
                // rather than from this worker thread.
                bgwPhoto.ReportProgress(1);
            }
            catch
            {
            }
        }

        private void bgwPhoto_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (bgwPhoto.CancellationPending)
            {
                return;
            }
            SetOriginalPhoto();
        }

        private void SetOriginalPhoto()
        {
            if (bgwPhoto.CancellationPending)
            {
                return;
            }
            try
            {
                if (photo != null)
                {
                    // Scales the cached photo to the picture box's 114 by 114 size; a null photo
                    // or a failed scale empties the box.
                    pbPhoto.Image = photo.GetThumbnailImage(114, 114, null, IntPtr.Zero);
                }
                else
                {
                    pbPhoto.Image = null;
                }
            }
            catch
            {
                pbPhoto.Image = null;
            }
        }

        /// <summary>
        /// 变更图片.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnChangeImage_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.InitialDirectory = "c:";
            // Several files may be selected, but only FileName, the first one, is used.
            fileDialog.Multiselect = true;
            fileDialog.Filter = "Image Files(*.gif,*.jpg,*.png,*.bmp)|*.gif;*.jpg;*.png;*.bmp|GIF|*.gif|JPEG|*.jpg|PNG|*.png|BMP|*.bmp";
            fileDialog.RestoreDirectory = true;
            fileDialog.FilterIndex = 1;
            DialogResult result = fileDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                try
                {
                    // isChangedPhoto together with a path makes the save upload this file.
                    isChangedPhoto = true;
                    photoFilePath = fileDialog.FileName;
                    // Only the preview is built here; bgwSave_DoWork uploads the chosen file
                    // itself.
                    pbPhoto.Image = ImageUtil.MakePic(photoFilePath, 114, 114, "#FFFFFF");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 清除图片.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClear_Click(object sender, EventArgs e)
        {
            // Ignored while the photo or the contact is still loading.
            if (bgwPhoto.IsBusy || bgwLoadContact.IsBusy)
            {
                return;
            }
            pbPhoto.Image = null;
            // With no original photo there is nothing to remove, so clearing only discards any
            // newly picked file.
            if (photo == null)
            {
                photoFilePath = null;
                isChangedPhoto = false;
                return;
            }
            photoFilePath = null;
            // A change with no path makes bgwSave_DoWork skip the upload and pass isChangedPhoto
            // on to ContactService.Update.
            isChangedPhoto = true;
        }

        /// <summary>
        /// 重新加载原始图片.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRestore_Click(object sender, EventArgs e)
        {
            if (bgwPhoto.IsBusy || bgwLoadContact.IsBusy)
            {
                return;
            }
            // Redraws the cached original photo and drops any pick or clear made since.
            SetOriginalPhoto();
            photoFilePath = null;
            isChangedPhoto = false;
        }

        #endregion

        #region Load contact

        private void bgwLoadContact_DoWork(object sender, DoWorkEventArgs e)
        {
            // A null contact means a new one. The empty Contact created here is what the save
            // handlers fill and, while its Id is 0, add rather than update.
            if (contact == null)//添加.
            {
                contact = new Contact();
                return;
            }
            //查看联系人.
            if (contact.Id > 0)
            {
                // The summary fields are set aside because the detail fetch replaces the contact
                // object; they are then copied onto whatever comes back. A contact with an Id of 0
                // or less is used as given.
                int id = contact.Id;
                string name = contact.Name;
                String group = contact.Group;
                int photoId = contact.PhotoId;
                if (isNeedDetail)
                {
                    // A failed lookup yields an empty contact that still receives the saved Id,
                    // name, group and photo id.
                    contact = ContactService.GetContact(id, 0);
                    if (contact == null)
                    {
                        contact = new Contact();
                    }
                } 
                contact.Id = id;
                contact.PhotoId = photoId;
                contact.Name = name;
                contact.Group = group;
            }
        }

        private void bgwLoadContact_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            lpLoad.Stop();
            lpLoad.Visible = false;
            try
            {
                // The photo fetch starts before the cancellation check, as soon as the contact has
                // a photo id.
                if (contact.PhotoId > 0)
                {
                    bgwPhoto.RunWorkerAsync();
                }
                if (bgwLoadContact.CancellationPending)
                {
                    return;
                }
                // Each group below puts its first entry into the designer's row controls, inserts
                // the rest with SetRow, then sets its count. Later groups compute their start rows
                // from these counts, so the groups must be filled in row order.
                ptbFirstName.Text = contact.GivenName;
                ptbLastName.Text = contact.FamilyName;
                IList<BasePaarung> phones = contact.PhoneNumber;
                if (phones != null)
                {
                    if (phones.Count > 0)
                    {
                        tbPhone.Text = phones[0].Content;
                        if (phones[0].Type > 0)
                        {
                            // A stored Type of 0 or less means a custom title, which is appended
                            // as an extra item. Items.Add throws on a null Title, and in that case
                            // the built-in Other item at index 6 is chosen.
                            cbbPhone.SelectedIndex = phones[0].Type - 1;
                        }
                        else
                        {
                            try
                            {
                                int indx = cbbPhone.Items.Add(phones[0].Title);
                                cbbPhone.SelectedIndex = indx;
                            }
                            catch
                            {
                                cbbPhone.SelectedIndex = 6;
                            }
                        }
                        for (int i = 1; i < phones.Count; i++)
                        {
                            // Entry i goes to row i + 1, below the header at row 0 and the first
                            // entry at row 1.
                            int rowId = i + 1;
                            SetRow(rowId, TYPE_PHONE, type_3_col, "1_" + i.ToString(), phones[i]);
                        }
                        phoneCount = phones.Count;
                    }
                }

                IList<BasePaarung> emails = contact.Email;
                if (emails != null)
                {
                    if (emails.Count > 0)
                    {
                        tbEmail.Text = emails[0].Content;
                        if (emails[0].Type > 0)
                        {
                            cbbEmail.SelectedIndex = emails[0].Type - 1;
                        }
                        else
                        {
                            try
                            {
                                int indx = cbbEmail.Items.Add(emails[0].Title);
                                cbbEmail.SelectedIndex = indx;
                            }
                            catch
                            {
                                cbbEmail.SelectedIndex = 2;
                            }
                        }
                        // sartRow is the email header row, and entry i goes to sartRow + 1 + i.
                        // Example: 3 phones put the header at row 4, the first email at 5 and the
                        // second at 6.
                        int sartRow = phoneCount + 1;
                        for (int i = 1; i < emails.Count; i++)
                        {
                            int rowId = sartRow + i + 1;
                            SetRow(rowId, TYPE_EMAIL, type_3_col, "2_" + i.ToString(), emails[i]);
                        }
                        emailCount = emails.Count;
                    }
                }

                IList<BasePaarung> ims = contact.Im;
                if (ims != null)
                {
                    if (ims.Count > 0)
                    {
                        tbIm.Text = ims[0].Content;
                        // IM types are zero-based, so 0 is a valid built-in item and only negative
                        // values are custom. The title is appended only if nothing is selected
                        // yet.
                        if (ims[0].Type >= 0)
                        {
                            cbbIm.SelectedIndex = ims[0].Type;
                        }
                        else
                        {
                            try
                            {
                                if (cbbIm.SelectedIndex == -1)
                                {
                                    int indx = cbbIm.Items.Add(ims[0].Title);
                                    cbbIm.SelectedIndex = indx;
                                }
                            }
                            catch
                            {
                                // Index 8 is the built-in Other item.
                                cbbIm.SelectedIndex = 8;
                            }
                        }
                        int sartRow = phoneCount + emailCount + 2;
                        for (int i = 1; i < ims.Count; i++)
                        {
                            int rowId = sartRow + i + 1;
                            SetRow(rowId, TYPE_IM, type_3_col, "3_" + i.ToString(), ims[i]);
                        }
                        imCount = ims.Count;
                    }
                }

                IList<Organization> orgs = contact.Organization;
                if (orgs != null)
                {
                    if (orgs.Count > 0)
                    {
                        // Title and content are joined with a hyphen, matching the split in
                        // btnSave_Click.
                        String org = orgs[0].Title;
                        if (!String.IsNullOrEmpty(orgs[0].Content))
                        {
                            org += ("-" + orgs[0].Content);
                        }
                        tbOrg.Text = org;
                        if (orgs[0].Label > 0)
                        {
                            cbbOrg.SelectedIndex = orgs[0].Label - 1;
                        }
                        else
                        {
                            try
                            {
                                // A custom organization kind is kept in the Type string.
                                int indx = cbbOrg.Items.Add(orgs[0].Type);
                                cbbOrg.SelectedIndex = indx;
                            }
                            catch
                            {
                                cbbOrg.SelectedIndex = 1;
                            }
                        }
                        int sartRow = phoneCount + emailCount + imCount + 3;
                        for (int i = 1; i < orgs.Count; i++)
                        {
                            int rowId = sartRow + i + 1;
                            String _org = orgs[i].Title;
                            if (!String.IsNullOrEmpty(orgs[i].Content))
                            {
                                _org += ("-" + orgs[i].Content);
                            }
                            // Repacks the organization as a BasePaarung, in the id, type, title,
                            // content order the save code also uses, so SetRow can treat it like
                            // the other groups. Label becomes the numeric type and Type becomes
                            // the title.
                            BasePaarung bp = new BasePaarung(orgs[i].Id, orgs[i].Label, orgs[i].Type, _org);
                            SetRow(rowId, TYPE_ORG, type_3_col, "4_" + i.ToString(), bp);
                        }
                        orgCount = orgs.Count;
                    }
                }

                IList<BasePaarung> posts = contact.PostalAddress;
                if (posts != null)
                {
                    if (posts.Count > 0)
                    {
                        ptbPost.Text = posts[0].Content;
                        if (posts[0].Type > 0)
                        {
                            cbbPost.SelectedIndex = posts[0].Type - 1;
                        }
                        else
                        {
                            try
                            {
                                int indx = cbbPost.Items.Add(posts[0].Title);
                                cbbPost.SelectedIndex = indx;
                            }
                            catch
                            {
                                cbbPost.SelectedIndex = 2;
                            }
                        }
                        int sartRow = phoneCount + emailCount + imCount + orgCount + 4;
                        for (int i = 1; i < posts.Count; i++)
                        {
                            int rowId = sartRow + i + 1;
                            SetRow(rowId, TYPE_POST, type_3_col, "5_" + i.ToString(), posts[i]);
                        }
                        postCount = posts.Count;
                    }
                }

                IList<BasePaarung> mores = contact.More;
                if (mores != null)
                {
                    if (mores.Count > 0)
                    {
                        // Notes have no type combo, so only the text is shown.
                        tbNote.Text = mores[0].Content;
                        int sartRow = phoneCount + emailCount + imCount + orgCount + postCount + 5;
                        for (int i = 1; i < mores.Count; i++)
                        {
                            int rowId = sartRow + i + 1;
                            SetRow(rowId, TYPE_NOTE, type_2_col, "6_" + i.ToString(), mores[i]);
                        }
                        moreCount = mores.Count;
                    }
                }

            }
            catch
            {
                // Any exception while filling ends population here and disables Save, so a partly
                // filled grid is not written back. This includes a stored type past the end of a
                // combo's list.
                btnSave.Enabled = false;
            }
            if (isEdit == 0)
            {
                // Locks the rows SetRow added, which the constructor's earlier pass did not see.
                SetTablePanelControlStatus();
            }

            UseWaitCursor = false; 
            
        }

        #endregion

        #region Save

        private void bgwSave_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread and reports through saveResult. Exceptions not caught
            // here, for example from PushFile or ContactService, surface as e.Error in the
            // completed handler.
            saveResult = true;         
            // A newly picked file is first copied to the device, then the contact is sent together
            // with the device path in one command. A cleared or unchanged photo goes through
            // ContactService instead, with isChangedPhoto passed on to Update.
            if (isChangedPhoto && !String.IsNullOrEmpty(photoFilePath))
            {
                //首先上传图片到手机中.
                string fileName = "temp" + DateTime.Now.ToString("yyyyMMddhhmmss") + photoFilePath.Substring(photoFilePath.LastIndexOf('.'));
                // The uploaded copy is named from the current time plus the picked file's
                // extension and placed under /sdcard/.
                String devicePath = "/sdcard/" + fileName;
                saveResult = FileService.PushFile(photoFilePath, devicePath,bgwSave);//上传
                if (saveResult)
                {
                    // Id 0 marks a new contact, so it is added rather than updated.
                    string method = contact.Id == 0 ? Commond.METHOD_ADD_CONTACT : Commond.METHOD_UPDATE_CONTACT;
                    string comond = CommondFactory.GenCommond(Commond.SERVICE_CONTACT, method,
                                                          contact, devicePath);
                    try
                    {
                        saveResult = DataUtil.Execute(comond);
                    }
                    catch (Exception)
                    {
                        saveResult = false;
                    }
                }

            }
            else
            {
                if (contact.Id == 0)
                {
                    saveResult = ContactService.Add(contact);
                }
                else
                {
                    saveResult = ContactService.Update(contact, isChangedPhoto);
                }
            }
           
        }

        private void bgwSave_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
             // On failure the message is shown and the spinner stops. The form stays open with the
             // edited values, so Save can be tried again.
             if (e.Error != null || !saveResult)
             {
                 MessageBoxUtility.Show("Fail to add or update a contact.");
                 lpLoad.Stop();
                 lpLoad.Visible = false;
             }
             else
             {
                 // isSaved is the success signal for callers, because ViewForm_FormClosing sets
                 // DialogResult to No on every close.
                 isSaved = true;
                 this.Close();
             }
        }

        /// <summary>
        /// Progress reports from bgwSave are ignored.
        /// </summary>
        private void bgwSave_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        #endregion

        private void ViewForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Runs on every close, whether it comes from Cancel, the close box or a successful
                // save. The row styles are cleared and running workers are asked to cancel, with
                // exceptions from CancelAsync absorbed.
                tlpEdit.RowStyles.Clear();
                if (bgwLoadContact.IsBusy)
                {
                    bgwLoadContact.CancelAsync();
                }

                if (bgwPhoto.IsBusy)
                {
                    bgwPhoto.CancelAsync();
                }

                if (bgwSave.IsBusy)
                {
                    bgwSave.CancelAsync();
                }
            }
            catch
            {
            }
            // Always No, so DialogResult does not tell a save from a cancel; callers check isSaved
            // instead.
            DialogResult = DialogResult.No;
        }

    }
}
