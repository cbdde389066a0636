/*
 * Shows one device as a row: its name with OS version, an icon picked by connection type, a red
 * offline label, a Connect button and a spinner. The constructor keeps the device in Tag. A
 * Connect click passes this control and that device to BaseDevice_Click subscribers, who can call
 * SetLoadVisiable to lock the button and show the spinner while they connect. Hovering tints the
 * row and leaving sets it to light grey.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Properties;

namespace Telrilin.DesktopManager.Framework.DeviceManager
{
    public class UCBaseDevice : UserControl
    {
        public delegate void BaseDeviceGetHander(UCBaseDevice uc, BaseDevice s);

        private IContainer components;
        private TableLayoutPanel tlpBack;
        private Label lblDeviceName;
        private PictureBox pbTag;
        private Button btnConnect;
        private CSharpWin.LoadingProgress lpLoad;
        private TableLayoutPanel tlpBG;
       
       
        private PictureBox pbSep;
       
        private Label lblStatus;

     
        public event UCBaseDevice.BaseDeviceGetHander BaseDevice_Click;

        /// <summary>
        /// Type 0 gets the USB icon and shows the offline label only when Status is 1. Types 1 and
        /// 2 get the Wi-Fi and Bluetooth icons, and any other Type keeps the designer's Wi-Fi
        /// image. With DeviceName "Nexus" and OsVersion "4.0" the label reads "Nexus(4.0)". The
        /// empty catch swallows any exception, such as from a null s, which leaves the designer
        /// text and a null Tag.
        /// </summary>
        public UCBaseDevice(int index, BaseDevice s)
        {
            this.InitializeComponent();
            
            this.lblStatus.Visible = false;
            
            try
            {
                if (string.IsNullOrEmpty(s.OsVersion))
                    this.lblDeviceName.Text = s.DeviceName;
                else
                    this.lblDeviceName.Text = s.DeviceName + "(" + s.OsVersion + ")";
                
                this.Tag = s;
                
                if (s.Type == 0)
                {
                    this.pbTag.BackgroundImage = Telrilin.DesktopManager.Framework.Properties.Resources.usb;
                    
                    if (s.Status == 1)
                        this.lblStatus.Visible = true;
                }
                else if (s.Type == 1)
                    this.pbTag.BackgroundImage = Telrilin.DesktopManager.Framework.Properties.Resources.wifi_small;
                else if (s.Type == 2)
                    this.pbTag.BackgroundImage = Telrilin.DesktopManager.Framework.Properties.Resources.bluetooth_small_icon;
                
                this.lpLoad.Visible = false;
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Passing true disables Connect and shows the spinner, and false does the reverse; Start
        /// runs in both cases.
        /// </summary>
        public void SetLoadVisiable(bool isVisiable)
        {
            this.btnConnect.Enabled = !isVisiable;
            this.lpLoad.Visible = isVisiable;
            this.lpLoad.Start();
        }
        
        private void btnConnect_Click(object sender, EventArgs e)
        {
            // Copying the event into a local keeps a handler removed between the null check and
            // the call from raising a NullReferenceException.
            UCBaseDevice.BaseDeviceGetHander baseDeviceGetHander = this.BaseDevice_Click;
         
            if (baseDeviceGetHander == null)
                return;
         
            baseDeviceGetHander(this, (BaseDevice) this.Tag);
        }
       
        private void UCBaseDevice_MouseHover(object sender, EventArgs e)
        {
            this.BackColor = Color.BlueViolet;
        }
      

        private void UCBaseDevice_MouseLeave(object sender, EventArgs e)
        {
            // Leaving sets WhiteSmoke rather than the designer's Transparent, so after the first
            // hover the row stays opaque.
            this.BackColor = Color.WhiteSmoke;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
         
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.tlpBack = new System.Windows.Forms.TableLayoutPanel();
            this.lblDeviceName = new System.Windows.Forms.Label();
            this.pbTag = new System.Windows.Forms.PictureBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.lpLoad = new CSharpWin.LoadingProgress();
            this.tlpBG = new System.Windows.Forms.TableLayoutPanel();
            this.pbSep = new System.Windows.Forms.PictureBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.tlpBack.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTag)).BeginInit();
            this.tlpBG.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSep)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpBack
            // 
            this.tlpBack.ColumnCount = 5;
            this.tlpBack.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tlpBack.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBack.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 41F));
            this.tlpBack.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpBack.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpBack.Controls.Add(this.lblDeviceName, 1, 0);
            this.tlpBack.Controls.Add(this.pbTag, 0, 0);
            this.tlpBack.Controls.Add(this.btnConnect, 3, 0);
            this.tlpBack.Controls.Add(this.lpLoad, 4, 0);
            this.tlpBack.Controls.Add(this.lblStatus, 2, 0);
            this.tlpBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBack.Location = new System.Drawing.Point(0, 0);
            this.tlpBack.Margin = new System.Windows.Forms.Padding(0);
            this.tlpBack.Name = "tlpBack";
            this.tlpBack.RowCount = 1;
            this.tlpBack.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBack.Size = new System.Drawing.Size(425, 50);
            this.tlpBack.TabIndex = 0;
            // 
            // lblDeviceName
            // 
            this.lblDeviceName.AutoSize = true;
            this.lblDeviceName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDeviceName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblDeviceName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(107)))), ((int)(((byte)(107)))));
            this.lblDeviceName.Location = new System.Drawing.Point(37, 0);
            this.lblDeviceName.Name = "lblDeviceName";
            this.lblDeviceName.Size = new System.Drawing.Size(244, 50);
            this.lblDeviceName.TabIndex = 0;
            this.lblDeviceName.Text = "Nexus one";
            this.lblDeviceName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbTag
            // 
            this.pbTag.BackgroundImage = global::Telrilin.DesktopManager.Framework.Properties.Resources.wifi_small;
            this.pbTag.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbTag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbTag.Location = new System.Drawing.Point(0, 0);
            this.pbTag.Margin = new System.Windows.Forms.Padding(0);
            this.pbTag.Name = "pbTag";
            this.pbTag.Size = new System.Drawing.Size(34, 50);
            this.pbTag.TabIndex = 1;
            this.pbTag.TabStop = false;
            // 
            // btnConnect
            // 
            this.btnConnect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnConnect.Location = new System.Drawing.Point(328, 10);
            this.btnConnect.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(64, 30);
            this.btnConnect.TabIndex = 2;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // lpLoad
            // 
            this.lpLoad.BackColor = System.Drawing.Color.Transparent;
            this.lpLoad.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.lpLoad.BaseColor = System.Drawing.Color.DarkGreen;
            this.lpLoad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lpLoad.ForeColor = System.Drawing.Color.White;
            this.lpLoad.Location = new System.Drawing.Point(398, 3);
            this.lpLoad.Name = "lpLoad";
            this.lpLoad.RingThickness = 1;
            this.lpLoad.RotationSpeed = 10;
            this.lpLoad.Size = new System.Drawing.Size(24, 44);
            this.lpLoad.SpokeNumber = 40;
            this.lpLoad.SpokeThickness = 2;
            this.lpLoad.TabIndex = 47;
            this.lpLoad.Visible = false;
            // 
            // tlpBG
            // 
            this.tlpBG.ColumnCount = 1;
            this.tlpBG.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBG.Controls.Add(this.tlpBack, 0, 0);
            this.tlpBG.Controls.Add(this.pbSep, 0, 1);
            this.tlpBG.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBG.Location = new System.Drawing.Point(0, 0);
            this.tlpBG.Name = "tlpBG";
            this.tlpBG.RowCount = 2;
            this.tlpBG.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBG.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tlpBG.Size = new System.Drawing.Size(425, 58);
            this.tlpBG.TabIndex = 1;
            // 
            // pbSep
            // 
            this.pbSep.BackgroundImage = global::Telrilin.DesktopManager.Framework.Properties.Resources.line;
            this.pbSep.Dock = System.Windows.Forms.DockStyle.Top;
            this.pbSep.Location = new System.Drawing.Point(0, 53);
            this.pbSep.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.pbSep.Name = "pbSep";
            this.pbSep.Size = new System.Drawing.Size(425, 2);
            this.pbSep.TabIndex = 1;
            this.pbSep.TabStop = false;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStatus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblStatus.ForeColor = System.Drawing.Color.Red;
            this.lblStatus.Location = new System.Drawing.Point(287, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(35, 50);
            this.lblStatus.TabIndex = 48;
            this.lblStatus.Text = "offline";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UCBaseDevice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tlpBG);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "UCBaseDevice";
            this.Size = new System.Drawing.Size(425, 58);
            this.MouseLeave += new System.EventHandler(this.UCBaseDevice_MouseLeave);
            this.MouseHover += new System.EventHandler(this.UCBaseDevice_MouseHover);
            this.tlpBack.ResumeLayout(false);
            this.tlpBack.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTag)).EndInit();
            this.tlpBG.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbSep)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
