using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CSharpWin;

namespace CallHistory.Export
{
    public partial class ExportForm : Form
    {
        #region Fields
        private System.ComponentModel.IContainer components;
        private LoadingProgress LoadProgressBar;
        private Button btnCancel;
        private string path = null;
        private IList<Telrilin.DesktopManager.Framework.Domain.CallLog> contacts = null;
        private ExcelWrite excelWriter = null;
        private BackgroundWorker download = null;
        #endregion
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.LoadProgressBar = new CSharpWin.LoadingProgress();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LoadProgressBar
            // 
            this.LoadProgressBar.BaseColor = SystemColors.Desktop;
            this.LoadProgressBar.Dock = System.Windows.Forms.DockStyle.Left;
            this.LoadProgressBar.ForeColor = SystemColors.Highlight;
            this.LoadProgressBar.Location = new System.Drawing.Point(0, 0);
            this.LoadProgressBar.Name = "LoadProgressBar";
            this.LoadProgressBar.RotationSpeed = 40;
            this.LoadProgressBar.Size = new System.Drawing.Size(77, 50);
            this.LoadProgressBar.SpokeNumber = 30;
            this.LoadProgressBar.SpokeThickness = 2;
            this.LoadProgressBar.Style = CSharpWin.LoadingProgressStyle.CircleLayerLoader;
            this.LoadProgressBar.TabIndex = 8;
            this.LoadProgressBar.Text = "LoadProgressBar";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(104, 12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(74, 27);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // ExportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(193, 50);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.LoadProgressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Export ...";
            this.Load += new System.EventHandler(ExportForm_Load);
            this.FormClosed += new FormClosedEventHandler(ExportForm_FormClosed);
            this.ResumeLayout(false);
        }

    }
}
