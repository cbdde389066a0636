namespace Telrilin.DesktopManager.Contacts
{
    partial class ViewForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClearImage = new System.Windows.Forms.Button();
            this.pbPhoto = new System.Windows.Forms.PictureBox();
            this.btnChangeImage = new System.Windows.Forms.Button();
            this.lblPhone = new System.Windows.Forms.Label();
            this.btnAddPhone = new System.Windows.Forms.Button();
            this.tlpBackground = new System.Windows.Forms.TableLayoutPanel();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.btnRestore = new System.Windows.Forms.Button();
            this.lpLoad = new CSharpWin.LoadingProgress();
            this.ptbLastName = new Telrilin.DesktopManager.Framework.Util.PromptTextBox();
            this.ptbFirstName = new Telrilin.DesktopManager.Framework.Util.PromptTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tlpEdit = new System.Windows.Forms.TableLayoutPanel();
            this.tbPhone = new System.Windows.Forms.TextBox();
            this.btnMinusPhone = new System.Windows.Forms.Button();
            this.btnAddEmail = new System.Windows.Forms.Button();
            this.lblEMail = new System.Windows.Forms.Label();
            this.btnMinusMail = new System.Windows.Forms.Button();
            this.tbEmail = new System.Windows.Forms.TextBox();
            this.lblIM = new System.Windows.Forms.Label();
            this.btnAddIM = new System.Windows.Forms.Button();
            this.tbIm = new System.Windows.Forms.TextBox();
            this.btnMinusIM = new System.Windows.Forms.Button();
            this.lblOrg = new System.Windows.Forms.Label();
            this.btnAddOrg = new System.Windows.Forms.Button();
            this.btnMinusOrg = new System.Windows.Forms.Button();
            this.lblPost = new System.Windows.Forms.Label();
            this.tbnAddPost = new System.Windows.Forms.Button();
            this.btnMinusPost = new System.Windows.Forms.Button();
            this.lblNote = new System.Windows.Forms.Label();
            this.btnAddNote = new System.Windows.Forms.Button();
            this.tbNote = new System.Windows.Forms.TextBox();
            this.btnMinusNote = new System.Windows.Forms.Button();
            this.ptbPost = new Telrilin.DesktopManager.Framework.Util.PromptTextBox();
            this.tbOrg = new Telrilin.DesktopManager.Framework.Util.PromptTextBox();
            this.cbbPhone = new System.Windows.Forms.ComboBox();
            this.cbbEmail = new System.Windows.Forms.ComboBox();
            this.cbbIm = new System.Windows.Forms.ComboBox();
            this.cbbOrg = new System.Windows.Forms.ComboBox();
            this.cbbPost = new System.Windows.Forms.ComboBox();
            this.tlpBottom = new System.Windows.Forms.TableLayoutPanel();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.bgwPhoto = new System.ComponentModel.BackgroundWorker();
            this.bgwLoadContact = new System.ComponentModel.BackgroundWorker();
            this.bgwSave = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.pbPhoto)).BeginInit();
            this.tlpBackground.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.tlpEdit.SuspendLayout();
            this.tlpBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClearImage
            // 
            this.btnClearImage.Location = new System.Drawing.Point(48, 117);
            this.btnClearImage.Name = "btnClearImage";
            this.btnClearImage.Size = new System.Drawing.Size(40, 21);
            this.btnClearImage.TabIndex = 6;
            this.btnClearImage.Text = "Clear";
            this.btnClearImage.UseVisualStyleBackColor = true;
            this.btnClearImage.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // pbPhoto
            // 
            this.pbPhoto.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbPhoto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbPhoto.Location = new System.Drawing.Point(12, 3);
            this.pbPhoto.Margin = new System.Windows.Forms.Padding(0);
            this.pbPhoto.Name = "pbPhoto";
            this.pbPhoto.Size = new System.Drawing.Size(114, 114);
            this.pbPhoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbPhoto.TabIndex = 2;
            this.pbPhoto.TabStop = false;
            // 
            // btnChangeImage
            // 
            this.btnChangeImage.Location = new System.Drawing.Point(9, 117);
            this.btnChangeImage.Name = "btnChangeImage";
            this.btnChangeImage.Size = new System.Drawing.Size(40, 21);
            this.btnChangeImage.TabIndex = 3;
            this.btnChangeImage.Text = "Set";
            this.btnChangeImage.UseVisualStyleBackColor = true;
            this.btnChangeImage.Click += new System.EventHandler(this.btnChangeImage_Click);
            // 
            // lblPhone
            // 
            this.lblPhone.AutoSize = true;
            this.lblPhone.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblPhone.Location = new System.Drawing.Point(0, 7);
            this.lblPhone.Margin = new System.Windows.Forms.Padding(0, 7, 0, 3);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Size = new System.Drawing.Size(94, 15);
            this.lblPhone.TabIndex = 4;
            this.lblPhone.Text = "Phone Number:";
            this.lblPhone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnAddPhone
            // 
            this.btnAddPhone.Location = new System.Drawing.Point(103, 3);
            this.btnAddPhone.Name = "btnAddPhone";
            this.btnAddPhone.Size = new System.Drawing.Size(26, 23);
            this.btnAddPhone.TabIndex = 6;
            this.btnAddPhone.Text = "+";
            this.btnAddPhone.UseVisualStyleBackColor = true;
            this.btnAddPhone.Click += new System.EventHandler(this.btnPhoneAdd_Click);
            // 
            // tlpBackground
            // 
            this.tlpBackground.AutoScroll = true;
            this.tlpBackground.AutoScrollMinSize = new System.Drawing.Size(0, 580);
            this.tlpBackground.BackColor = System.Drawing.Color.Gainsboro;
            this.tlpBackground.ColumnCount = 1;
            this.tlpBackground.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBackground.Controls.Add(this.pnlTop, 0, 0);
            this.tlpBackground.Controls.Add(this.tlpEdit, 0, 1);
            this.tlpBackground.Controls.Add(this.tlpBottom, 0, 2);
            this.tlpBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBackground.Location = new System.Drawing.Point(0, 0);
            this.tlpBackground.Name = "tlpBackground";
            this.tlpBackground.RowCount = 3;
            this.tlpBackground.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 143F));
            this.tlpBackground.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBackground.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tlpBackground.Size = new System.Drawing.Size(548, 599);
            this.tlpBackground.TabIndex = 29;
            // 
            // pnlTop
            // 
            this.pnlTop.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlTop.BackColor = System.Drawing.Color.Transparent;
            this.pnlTop.Controls.Add(this.btnRestore);
            this.pnlTop.Controls.Add(this.lpLoad);
            this.pnlTop.Controls.Add(this.ptbLastName);
            this.pnlTop.Controls.Add(this.ptbFirstName);
            this.pnlTop.Controls.Add(this.label1);
            this.pnlTop.Controls.Add(this.btnClearImage);
            this.pnlTop.Controls.Add(this.btnChangeImage);
            this.pnlTop.Controls.Add(this.pbPhoto);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Margin = new System.Windows.Forms.Padding(0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(548, 143);
            this.pnlTop.TabIndex = 30;
            // 
            // btnRestore
            // 
            this.btnRestore.Location = new System.Drawing.Point(87, 117);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(42, 21);
            this.btnRestore.TabIndex = 39;
            this.btnRestore.Text = "Undo";
            this.btnRestore.UseVisualStyleBackColor = true;
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // lpLoad
            // 
            this.lpLoad.BackColor = System.Drawing.Color.Transparent;
            this.lpLoad.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.lpLoad.BaseColor = System.Drawing.Color.DarkOliveGreen;
            this.lpLoad.ForeColor = System.Drawing.Color.YellowGreen;
            this.lpLoad.Location = new System.Drawing.Point(320, 15);
            this.lpLoad.Name = "lpLoad";
            this.lpLoad.RingThickness = 1;
            this.lpLoad.RotationSpeed = 10;
            this.lpLoad.Size = new System.Drawing.Size(30, 28);
            this.lpLoad.SpokeNumber = 40;
            this.lpLoad.SpokeThickness = 3;
            this.lpLoad.TabIndex = 38;
            this.lpLoad.Visible = false;
            // 
            // ptbLastName
            // 
            this.ptbLastName.Location = new System.Drawing.Point(181, 84);
            this.ptbLastName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.ptbLastName.MinimumSize = new System.Drawing.Size(4, 26);
            this.ptbLastName.Name = "ptbLastName";
            this.ptbLastName.PromptString = "Family Name";
            this.ptbLastName.Size = new System.Drawing.Size(173, 20);
            this.ptbLastName.TabIndex = 37;
            // 
            // ptbFirstName
            // 
            this.ptbFirstName.Location = new System.Drawing.Point(181, 46);
            this.ptbFirstName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.ptbFirstName.MinimumSize = new System.Drawing.Size(4, 26);
            this.ptbFirstName.Name = "ptbFirstName";
            this.ptbFirstName.PromptString = "Given Name";
            this.ptbFirstName.Size = new System.Drawing.Size(173, 20);
            this.ptbFirstName.TabIndex = 36;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(163, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 15);
            this.label1.TabIndex = 7;
            this.label1.Text = "Name:";
            // 
            // tlpEdit
            // 
            this.tlpEdit.AutoScroll = true;
            this.tlpEdit.BackColor = System.Drawing.Color.Transparent;
            this.tlpEdit.ColumnCount = 3;
            this.tlpEdit.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpEdit.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpEdit.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 41F));
            this.tlpEdit.Controls.Add(this.lblPhone, 0, 0);
            this.tlpEdit.Controls.Add(this.tbPhone, 1, 1);
            this.tlpEdit.Controls.Add(this.btnMinusPhone, 2, 1);
            this.tlpEdit.Controls.Add(this.btnAddEmail, 1, 2);
            this.tlpEdit.Controls.Add(this.lblEMail, 0, 2);
            this.tlpEdit.Controls.Add(this.btnMinusMail, 2, 3);
            this.tlpEdit.Controls.Add(this.tbEmail, 1, 3);
            this.tlpEdit.Controls.Add(this.lblIM, 0, 4);
            this.tlpEdit.Controls.Add(this.btnAddIM, 1, 4);
            this.tlpEdit.Controls.Add(this.tbIm, 1, 5);
            this.tlpEdit.Controls.Add(this.btnMinusIM, 2, 5);
            this.tlpEdit.Controls.Add(this.lblOrg, 0, 6);
            this.tlpEdit.Controls.Add(this.btnAddOrg, 1, 6);
            this.tlpEdit.Controls.Add(this.btnMinusOrg, 2, 7);
            this.tlpEdit.Controls.Add(this.lblPost, 0, 8);
            this.tlpEdit.Controls.Add(this.tbnAddPost, 1, 8);
            this.tlpEdit.Controls.Add(this.btnMinusPost, 2, 9);
            this.tlpEdit.Controls.Add(this.lblNote, 0, 10);
            this.tlpEdit.Controls.Add(this.btnAddNote, 1, 10);
            this.tlpEdit.Controls.Add(this.tbNote, 1, 11);
            this.tlpEdit.Controls.Add(this.btnMinusNote, 2, 11);
            this.tlpEdit.Controls.Add(this.ptbPost, 1, 9);
            this.tlpEdit.Controls.Add(this.btnAddPhone, 1, 0);
            this.tlpEdit.Controls.Add(this.tbOrg, 1, 7);
            this.tlpEdit.Controls.Add(this.cbbPhone, 0, 1);
            this.tlpEdit.Controls.Add(this.cbbEmail, 0, 3);
            this.tlpEdit.Controls.Add(this.cbbIm, 0, 5);
            this.tlpEdit.Controls.Add(this.cbbOrg, 0, 7);
            this.tlpEdit.Controls.Add(this.cbbPost, 0, 9);
            this.tlpEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpEdit.Location = new System.Drawing.Point(10, 143);
            this.tlpEdit.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.tlpEdit.MinimumSize = new System.Drawing.Size(490, 0);
            this.tlpEdit.Name = "tlpEdit";
            this.tlpEdit.RowCount = 13;
            this.tlpEdit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpEdit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpEdit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpEdit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpEdit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpEdit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpEdit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpEdit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpEdit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpEdit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpEdit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpEdit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpEdit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpEdit.Size = new System.Drawing.Size(538, 410);
            this.tlpEdit.TabIndex = 32;
            // 
            // tbPhone
            // 
            this.tbPhone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbPhone.Location = new System.Drawing.Point(103, 33);
            this.tbPhone.MinimumSize = new System.Drawing.Size(4, 23);
            this.tbPhone.Name = "tbPhone";
            this.tbPhone.Size = new System.Drawing.Size(391, 20);
            this.tbPhone.TabIndex = 8;
            // 
            // btnMinusPhone
            // 
            this.btnMinusPhone.Location = new System.Drawing.Point(500, 33);
            this.btnMinusPhone.Name = "btnMinusPhone";
            this.btnMinusPhone.Size = new System.Drawing.Size(25, 23);
            this.btnMinusPhone.TabIndex = 9;
            this.btnMinusPhone.Tag = "1_0";
            this.btnMinusPhone.Text = "-";
            this.btnMinusPhone.UseVisualStyleBackColor = true;
            this.btnMinusPhone.Click += new System.EventHandler(this.button_Click);
            // 
            // btnAddEmail
            // 
            this.btnAddEmail.Location = new System.Drawing.Point(103, 63);
            this.btnAddEmail.Name = "btnAddEmail";
            this.btnAddEmail.Size = new System.Drawing.Size(26, 23);
            this.btnAddEmail.TabIndex = 11;
            this.btnAddEmail.Text = "+";
            this.btnAddEmail.UseVisualStyleBackColor = true;
            this.btnAddEmail.Click += new System.EventHandler(this.btnAddEmail_Click);
            // 
            // lblEMail
            // 
            this.lblEMail.AutoSize = true;
            this.lblEMail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblEMail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblEMail.Location = new System.Drawing.Point(0, 67);
            this.lblEMail.Margin = new System.Windows.Forms.Padding(0, 7, 0, 3);
            this.lblEMail.Name = "lblEMail";
            this.lblEMail.Size = new System.Drawing.Size(100, 20);
            this.lblEMail.TabIndex = 13;
            this.lblEMail.Text = "Email:";
            this.lblEMail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnMinusMail
            // 
            this.btnMinusMail.Location = new System.Drawing.Point(500, 93);
            this.btnMinusMail.Name = "btnMinusMail";
            this.btnMinusMail.Size = new System.Drawing.Size(25, 23);
            this.btnMinusMail.TabIndex = 16;
            this.btnMinusMail.Tag = "2_0";
            this.btnMinusMail.Text = "-";
            this.btnMinusMail.UseVisualStyleBackColor = true;
            this.btnMinusMail.Click += new System.EventHandler(this.button_Click);
            // 
            // tbEmail
            // 
            this.tbEmail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbEmail.Location = new System.Drawing.Point(103, 93);
            this.tbEmail.MinimumSize = new System.Drawing.Size(4, 23);
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new System.Drawing.Size(391, 20);
            this.tbEmail.TabIndex = 15;
            // 
            // lblIM
            // 
            this.lblIM.AutoSize = true;
            this.lblIM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblIM.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblIM.Location = new System.Drawing.Point(0, 127);
            this.lblIM.Margin = new System.Windows.Forms.Padding(0, 7, 0, 3);
            this.lblIM.Name = "lblIM";
            this.lblIM.Size = new System.Drawing.Size(100, 20);
            this.lblIM.TabIndex = 17;
            this.lblIM.Text = "IM:";
            this.lblIM.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnAddIM
            // 
            this.btnAddIM.Location = new System.Drawing.Point(103, 123);
            this.btnAddIM.Name = "btnAddIM";
            this.btnAddIM.Size = new System.Drawing.Size(26, 23);
            this.btnAddIM.TabIndex = 18;
            this.btnAddIM.Text = "+";
            this.btnAddIM.UseVisualStyleBackColor = true;
            this.btnAddIM.Click += new System.EventHandler(this.btnAddIM_Click);
            // 
            // tbIm
            // 
            this.tbIm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbIm.Location = new System.Drawing.Point(103, 153);
            this.tbIm.MinimumSize = new System.Drawing.Size(4, 23);
            this.tbIm.Name = "tbIm";
            this.tbIm.Size = new System.Drawing.Size(391, 20);
            this.tbIm.TabIndex = 20;
            // 
            // btnMinusIM
            // 
            this.btnMinusIM.Location = new System.Drawing.Point(500, 153);
            this.btnMinusIM.Name = "btnMinusIM";
            this.btnMinusIM.Size = new System.Drawing.Size(25, 23);
            this.btnMinusIM.TabIndex = 21;
            this.btnMinusIM.Tag = "3_0";
            this.btnMinusIM.Text = "-";
            this.btnMinusIM.UseVisualStyleBackColor = true;
            this.btnMinusIM.Click += new System.EventHandler(this.button_Click);
            // 
            // lblOrg
            // 
            this.lblOrg.AutoSize = true;
            this.lblOrg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblOrg.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblOrg.Location = new System.Drawing.Point(0, 187);
            this.lblOrg.Margin = new System.Windows.Forms.Padding(0, 7, 0, 3);
            this.lblOrg.Name = "lblOrg";
            this.lblOrg.Size = new System.Drawing.Size(100, 20);
            this.lblOrg.TabIndex = 22;
            this.lblOrg.Text = "Organization:";
            this.lblOrg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnAddOrg
            // 
            this.btnAddOrg.Location = new System.Drawing.Point(103, 183);
            this.btnAddOrg.Name = "btnAddOrg";
            this.btnAddOrg.Size = new System.Drawing.Size(26, 24);
            this.btnAddOrg.TabIndex = 23;
            this.btnAddOrg.Text = "+";
            this.btnAddOrg.UseVisualStyleBackColor = true;
            this.btnAddOrg.Click += new System.EventHandler(this.btnAddOrg_Click);
            // 
            // btnMinusOrg
            // 
            this.btnMinusOrg.Location = new System.Drawing.Point(500, 213);
            this.btnMinusOrg.Name = "btnMinusOrg";
            this.btnMinusOrg.Size = new System.Drawing.Size(25, 23);
            this.btnMinusOrg.TabIndex = 26;
            this.btnMinusOrg.Tag = "4_0";
            this.btnMinusOrg.Text = "-";
            this.btnMinusOrg.UseVisualStyleBackColor = true;
            this.btnMinusOrg.Click += new System.EventHandler(this.button_Click);
            // 
            // lblPost
            // 
            this.lblPost.AutoSize = true;
            this.lblPost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPost.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblPost.Location = new System.Drawing.Point(0, 247);
            this.lblPost.Margin = new System.Windows.Forms.Padding(0, 7, 0, 3);
            this.lblPost.Name = "lblPost";
            this.lblPost.Size = new System.Drawing.Size(100, 20);
            this.lblPost.TabIndex = 27;
            this.lblPost.Text = "Postal address:";
            this.lblPost.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbnAddPost
            // 
            this.tbnAddPost.Location = new System.Drawing.Point(103, 243);
            this.tbnAddPost.Name = "tbnAddPost";
            this.tbnAddPost.Size = new System.Drawing.Size(26, 24);
            this.tbnAddPost.TabIndex = 28;
            this.tbnAddPost.Text = "+";
            this.tbnAddPost.UseVisualStyleBackColor = true;
            this.tbnAddPost.Click += new System.EventHandler(this.tbnAddPost_Click);
            // 
            // btnMinusPost
            // 
            this.btnMinusPost.Location = new System.Drawing.Point(500, 273);
            this.btnMinusPost.Name = "btnMinusPost";
            this.btnMinusPost.Size = new System.Drawing.Size(25, 23);
            this.btnMinusPost.TabIndex = 31;
            this.btnMinusPost.Tag = "5_0";
            this.btnMinusPost.Text = "-";
            this.btnMinusPost.UseVisualStyleBackColor = true;
            this.btnMinusPost.Click += new System.EventHandler(this.button_Click);
            // 
            // lblNote
            // 
            this.lblNote.AutoSize = true;
            this.lblNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblNote.Location = new System.Drawing.Point(0, 307);
            this.lblNote.Margin = new System.Windows.Forms.Padding(0, 7, 0, 3);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(100, 20);
            this.lblNote.TabIndex = 32;
            this.lblNote.Text = "Note:";
            this.lblNote.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnAddNote
            // 
            this.btnAddNote.Location = new System.Drawing.Point(103, 303);
            this.btnAddNote.Name = "btnAddNote";
            this.btnAddNote.Size = new System.Drawing.Size(26, 24);
            this.btnAddNote.TabIndex = 33;
            this.btnAddNote.Text = "+";
            this.btnAddNote.UseVisualStyleBackColor = true;
            this.btnAddNote.Click += new System.EventHandler(this.btnAddNote_Click);
            // 
            // tbNote
            // 
            this.tbNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbNote.Location = new System.Drawing.Point(103, 334);
            this.tbNote.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.tbNote.MinimumSize = new System.Drawing.Size(4, 23);
            this.tbNote.Name = "tbNote";
            this.tbNote.Size = new System.Drawing.Size(391, 20);
            this.tbNote.TabIndex = 35;
            // 
            // btnMinusNote
            // 
            this.btnMinusNote.Location = new System.Drawing.Point(500, 333);
            this.btnMinusNote.Name = "btnMinusNote";
            this.btnMinusNote.Size = new System.Drawing.Size(25, 23);
            this.btnMinusNote.TabIndex = 36;
            this.btnMinusNote.Tag = "6_0";
            this.btnMinusNote.Text = "-";
            this.btnMinusNote.UseVisualStyleBackColor = true;
            this.btnMinusNote.Click += new System.EventHandler(this.button_Click);
            // 
            // ptbPost
            // 
            this.ptbPost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ptbPost.Location = new System.Drawing.Point(103, 274);
            this.ptbPost.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.ptbPost.MinimumSize = new System.Drawing.Size(4, 23);
            this.ptbPost.Name = "ptbPost";
            this.ptbPost.PromptString = "street, city, state, ZIP code";
            this.ptbPost.Size = new System.Drawing.Size(391, 20);
            this.ptbPost.TabIndex = 37;
            // 
            // tbOrg
            // 
            this.tbOrg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbOrg.Location = new System.Drawing.Point(103, 214);
            this.tbOrg.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.tbOrg.MinimumSize = new System.Drawing.Size(4, 23);
            this.tbOrg.Name = "tbOrg";
            this.tbOrg.PromptString = "company-position";
            this.tbOrg.Size = new System.Drawing.Size(391, 20);
            this.tbOrg.TabIndex = 25;
            // 
            // cbbPhone
            // 
            this.cbbPhone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbbPhone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbPhone.FormattingEnabled = true;
            this.cbbPhone.Items.AddRange(new object[] {
            "Home",
            "Mobile",
            "Work",
            "Work Fax",
            "Home Fax",
            "Pager",
            "Other"});
            this.cbbPhone.Location = new System.Drawing.Point(3, 33);
            this.cbbPhone.Name = "cbbPhone";
            this.cbbPhone.Size = new System.Drawing.Size(94, 21);
            this.cbbPhone.TabIndex = 38;
            // 
            // cbbEmail
            // 
            this.cbbEmail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbbEmail.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbEmail.FormattingEnabled = true;
            this.cbbEmail.Items.AddRange(new object[] {
            "Home",
            "Work",
            "Other",
            "Mobile"});
            this.cbbEmail.Location = new System.Drawing.Point(3, 93);
            this.cbbEmail.Name = "cbbEmail";
            this.cbbEmail.Size = new System.Drawing.Size(94, 21);
            this.cbbEmail.TabIndex = 39;
            // 
            // cbbIm
            // 
            this.cbbIm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbbIm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbIm.FormattingEnabled = true;
            this.cbbIm.Items.AddRange(new object[] {
            "AIM",
            "Windows Live",
            "Yahoo",
            "Skype",
            "QQ",
            "Google Talk",
            "ICQ",
            "Jabber",
            "Other"});
            this.cbbIm.Location = new System.Drawing.Point(3, 153);
            this.cbbIm.Name = "cbbIm";
            this.cbbIm.Size = new System.Drawing.Size(94, 21);
            this.cbbIm.TabIndex = 40;
            // 
            // cbbOrg
            // 
            this.cbbOrg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbbOrg.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbOrg.FormattingEnabled = true;
            this.cbbOrg.Items.AddRange(new object[] {
            "Work",
            "Other"});
            this.cbbOrg.Location = new System.Drawing.Point(3, 213);
            this.cbbOrg.Name = "cbbOrg";
            this.cbbOrg.Size = new System.Drawing.Size(94, 21);
            this.cbbOrg.TabIndex = 41;
            // 
            // cbbPost
            // 
            this.cbbPost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbbPost.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbPost.FormattingEnabled = true;
            this.cbbPost.Items.AddRange(new object[] {
            "Home",
            "Work",
            "Other"});
            this.cbbPost.Location = new System.Drawing.Point(3, 273);
            this.cbbPost.Name = "cbbPost";
            this.cbbPost.Size = new System.Drawing.Size(94, 21);
            this.cbbPost.TabIndex = 42;
            // 
            // tlpBottom
            // 
            this.tlpBottom.BackColor = System.Drawing.Color.Transparent;
            this.tlpBottom.ColumnCount = 2;
            this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 189F));
            this.tlpBottom.Controls.Add(this.btnSave, 0, 0);
            this.tlpBottom.Controls.Add(this.btnCancel, 1, 0);
            this.tlpBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBottom.Location = new System.Drawing.Point(0, 553);
            this.tlpBottom.Margin = new System.Windows.Forms.Padding(0);
            this.tlpBottom.Name = "tlpBottom";
            this.tlpBottom.RowCount = 1;
            this.tlpBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBottom.Size = new System.Drawing.Size(548, 46);
            this.tlpBottom.TabIndex = 33;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(50, 7);
            this.btnSave.Margin = new System.Windows.Forms.Padding(50, 7, 6, 7);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 31);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnCancel.Location = new System.Drawing.Point(409, 7);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(50, 7, 6, 7);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 31);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // bgwPhoto
            // 
            this.bgwPhoto.WorkerReportsProgress = true;
            this.bgwPhoto.WorkerSupportsCancellation = true;
            this.bgwPhoto.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwPhoto_DoWork);
            this.bgwPhoto.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwPhoto_RunWorkerCompleted);
            this.bgwPhoto.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwPhoto_ProgressChanged);
            // 
            // bgwLoadContact
            // 
            this.bgwLoadContact.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwLoadContact_DoWork);
            this.bgwLoadContact.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwLoadContact_RunWorkerCompleted);
            // 
            // bgwSave
            // 
            this.bgwSave.WorkerReportsProgress = true;
            this.bgwSave.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwSave_DoWork);
            this.bgwSave.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwSave_RunWorkerCompleted);
            this.bgwSave.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwSave_ProgressChanged);
            // 
            // ViewForm
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Silver;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(548, 599);
            this.Controls.Add(this.tlpBackground);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(31)))), ((int)(((byte)(31)))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(407, 633);
            this.Name = "ViewForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ViewForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ViewForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pbPhoto)).EndInit();
            this.tlpBackground.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.tlpEdit.ResumeLayout(false);
            this.tlpEdit.PerformLayout();
            this.tlpBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pbPhoto;
        private System.Windows.Forms.Button btnChangeImage;
        private System.Windows.Forms.Label lblPhone;
        private System.Windows.Forms.Button btnAddPhone;
        private System.Windows.Forms.TableLayoutPanel tlpBackground;
        private System.Windows.Forms.TableLayoutPanel tlpEdit;
        private System.Windows.Forms.TextBox tbPhone;
        private System.Windows.Forms.Button btnMinusPhone;
        private System.Windows.Forms.Button btnAddEmail;
        private System.Windows.Forms.Label lblEMail;
        private System.Windows.Forms.Button btnMinusMail;
        private System.Windows.Forms.TextBox tbEmail;
        private System.Windows.Forms.Label lblIM;
        private System.Windows.Forms.Button btnAddIM;
        private System.Windows.Forms.TextBox tbIm;
        private System.Windows.Forms.Button btnMinusIM;
        private System.Windows.Forms.Label lblOrg;
        private System.Windows.Forms.Button btnAddOrg;
        private Telrilin.DesktopManager.Framework.Util.PromptTextBox tbOrg;
        private System.Windows.Forms.Button btnMinusOrg;
        private System.Windows.Forms.Label lblPost;
        private System.Windows.Forms.Button tbnAddPost;
        private System.Windows.Forms.Button btnMinusPost;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.Button btnMinusNote;
        private System.Windows.Forms.Button btnAddNote;
        private System.Windows.Forms.TextBox tbNote;
        private System.Windows.Forms.TableLayoutPanel tlpBottom;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private Telrilin.DesktopManager.Framework.Util.PromptTextBox ptbPost;
        internal System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.ComboBox cbbPhone;
        private System.Windows.Forms.ComboBox cbbEmail;
        private System.Windows.Forms.ComboBox cbbIm;
        private System.Windows.Forms.ComboBox cbbOrg;
        private System.Windows.Forms.ComboBox cbbPost;
        private System.ComponentModel.BackgroundWorker bgwPhoto;
        private Telrilin.DesktopManager.Framework.Util.PromptTextBox ptbFirstName;
        private System.Windows.Forms.Label label1;
        private Telrilin.DesktopManager.Framework.Util.PromptTextBox ptbLastName;
        private System.Windows.Forms.Button btnClearImage;
        private System.ComponentModel.BackgroundWorker bgwLoadContact;
        private CSharpWin.LoadingProgress lpLoad;
        private System.Windows.Forms.Button btnRestore;
        private System.ComponentModel.BackgroundWorker bgwSave;
    }
}
