using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Telrilin.AudioPlayer
{
    partial class MusicPlayer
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblProgress = new System.Windows.Forms.Label();
            this.lblSep = new System.Windows.Forms.Label();
            this.lblTotal = new System.Windows.Forms.Label();
            this.tlpBG = new System.Windows.Forms.TableLayoutPanel();
            this.tlpTotal = new System.Windows.Forms.TableLayoutPanel();
            this.tbMusicTacker = new MyTrack();
            this.tbVolumnTacker = new MyTrack();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnVoice = new System.Windows.Forms.Button();
            this.tlpTime = new System.Windows.Forms.TableLayoutPanel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.songtimer = new System.Windows.Forms.Timer(this.components);
            this.tlpBG.SuspendLayout();
            this.tlpTotal.SuspendLayout();
            this.tlpTime.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblProgress
            // 
            this.lblProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblProgress.ForeColor = System.Drawing.Color.DimGray;
            this.lblProgress.Location = new System.Drawing.Point(3, 0);
            this.lblProgress.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(35, 40);
            this.lblProgress.TabIndex = 2;
            this.lblProgress.Text = "00:00";
            this.lblProgress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSep
            // 
            this.lblSep.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSep.ForeColor = System.Drawing.Color.DimGray;
            this.lblSep.Location = new System.Drawing.Point(38, 0);
            this.lblSep.Margin = new System.Windows.Forms.Padding(0);
            this.lblSep.Name = "lblSep";
            this.lblSep.Size = new System.Drawing.Size(10, 40);
            this.lblSep.TabIndex = 3;
            this.lblSep.Text = "/";
            this.lblSep.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSep.UseWaitCursor = true;
            // 
            // lblTotal
            // 
            this.lblTotal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTotal.ForeColor = System.Drawing.Color.DimGray;
            this.lblTotal.Location = new System.Drawing.Point(48, 0);
            this.lblTotal.Margin = new System.Windows.Forms.Padding(0);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(39, 40);
            this.lblTotal.TabIndex = 4;
            this.lblTotal.Text = "00:00";
            this.lblTotal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tlpBG
            // 
            this.tlpBG.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpBG.BackColor = System.Drawing.Color.Transparent;
            this.tlpBG.ColumnCount = 2;
            this.tlpBG.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 555F));
            this.tlpBG.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBG.Controls.Add(this.tlpTotal, 0, 0);
            this.tlpBG.Controls.Add(this.lblTitle, 1, 0);
            this.tlpBG.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBG.Location = new System.Drawing.Point(0, 0);
            this.tlpBG.Margin = new System.Windows.Forms.Padding(0);
            this.tlpBG.Name = "tlpBG";
            this.tlpBG.RowCount = 1;
            this.tlpBG.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.tlpBG.Size = new System.Drawing.Size(702, 45);
            this.tlpBG.TabIndex = 0;
            // 
            // tlpTotal
            // 
            this.tlpTotal.AllowDrop = true;
            this.tlpTotal.BackColor = System.Drawing.Color.Transparent;
            this.tlpTotal.ColumnCount = 6;
            this.tlpTotal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tlpTotal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tlpTotal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tlpTotal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 63F));
            this.tlpTotal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 87F));
            this.tlpTotal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpTotal.Controls.Add(this.tbMusicTacker, 5, 0);
            this.tlpTotal.Controls.Add(this.tbVolumnTacker, 3, 0);
            this.tlpTotal.Controls.Add(this.btnStop, 1, 0);
            this.tlpTotal.Controls.Add(this.btnStart, 0, 0);
            this.tlpTotal.Controls.Add(this.btnVoice, 2, 0);
            this.tlpTotal.Controls.Add(this.tlpTime, 4, 0);
            this.tlpTotal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpTotal.Location = new System.Drawing.Point(3, 4);
            this.tlpTotal.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tlpTotal.Name = "tlpTotal";
            this.tlpTotal.RowCount = 1;
            this.tlpTotal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpTotal.Size = new System.Drawing.Size(549, 40);
            this.tlpTotal.TabIndex = 7;
            // 
            // tbMusicTacker
            // 
            this.tbMusicTacker.BackColor = System.Drawing.Color.Gainsboro;
            this.tbMusicTacker.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.tbMusicTacker.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbMusicTacker.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.tbMusicTacker.Location = new System.Drawing.Point(252, 15);
            this.tbMusicTacker.Margin = new System.Windows.Forms.Padding(6, 15, 6, 15);
            this.tbMusicTacker.Maximum = 100D;
            this.tbMusicTacker.Minimum = 0D;
            this.tbMusicTacker.MinimumSize = new System.Drawing.Size(14, 9);
            this.tbMusicTacker.Name = "tbMusicTacker";
            this.tbMusicTacker.Padding = new System.Windows.Forms.Padding(1);
            this.tbMusicTacker.Size = new System.Drawing.Size(291, 10);
            this.tbMusicTacker.TabIndex = 6;
            this.tbMusicTacker.Value = 50D;
            this.tbMusicTacker.ValueChanged += new System.EventHandler(this.tbMusicTacker_ValueChanged);
            // 
            // tbVolumnTacker
            // 
            this.tbVolumnTacker.BackColor = System.Drawing.Color.Gainsboro;
            this.tbVolumnTacker.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.tbVolumnTacker.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbVolumnTacker.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.tbVolumnTacker.Location = new System.Drawing.Point(96, 15);
            this.tbVolumnTacker.Margin = new System.Windows.Forms.Padding(0, 15, 6, 15);
            this.tbVolumnTacker.Maximum = 100D;
            this.tbVolumnTacker.Minimum = 0D;
            this.tbVolumnTacker.MinimumSize = new System.Drawing.Size(14, 9);
            this.tbVolumnTacker.Name = "tbVolumnTacker";
            this.tbVolumnTacker.Padding = new System.Windows.Forms.Padding(1);
            this.tbVolumnTacker.Size = new System.Drawing.Size(57, 10);
            this.tbVolumnTacker.TabIndex = 5;
            this.tbVolumnTacker.Value = 50D;
            this.tbVolumnTacker.ValueChanged += new System.EventHandler(this.tbVolumnTacker_ValueChanged);
            // 
            // btnStop
            // 
            this.btnStop.BackgroundImage = global::Telrilin.DesktopManager.Core.Properties.Resources.audio_close;
            this.btnStop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnStop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnStop.FlatAppearance.BorderSize = 0;
            this.btnStop.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnStop.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStop.Location = new System.Drawing.Point(32, 0);
            this.btnStop.Margin = new System.Windows.Forms.Padding(0);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(32, 40);
            this.btnStop.TabIndex = 0;
            this.btnStop.UseVisualStyleBackColor = false;
            this.btnStop.MouseLeave += new System.EventHandler(this.btnStop_MouseLeave);
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            this.btnStop.MouseHover += new System.EventHandler(this.btnStop_MouseHover);
            // 
            // btnStart
            // 
            this.btnStart.BackgroundImage = global::Telrilin.DesktopManager.Core.Properties.Resources.stop;
            this.btnStart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnStart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnStart.FlatAppearance.BorderSize = 0;
            this.btnStart.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnStart.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnStart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStart.Location = new System.Drawing.Point(0, 0);
            this.btnStart.Margin = new System.Windows.Forms.Padding(0);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(32, 40);
            this.btnStart.TabIndex = 1;
            this.btnStart.UseVisualStyleBackColor = false;
            this.btnStart.MouseLeave += new System.EventHandler(this.btnStart_MouseLeave);
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            this.btnStart.MouseHover += new System.EventHandler(this.btnStart_MouseHover);
            // 
            // btnVoice
            // 
            this.btnVoice.BackgroundImage = global::Telrilin.DesktopManager.Core.Properties.Resources.sound;
            this.btnVoice.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnVoice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnVoice.FlatAppearance.BorderSize = 0;
            this.btnVoice.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnVoice.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnVoice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVoice.Location = new System.Drawing.Point(64, 0);
            this.btnVoice.Margin = new System.Windows.Forms.Padding(0);
            this.btnVoice.Name = "btnVoice";
            this.btnVoice.Size = new System.Drawing.Size(32, 40);
            this.btnVoice.TabIndex = 6;
            this.btnVoice.UseVisualStyleBackColor = false;
            this.btnVoice.MouseLeave += new System.EventHandler(this.btnVoice_MouseLeave);
            this.btnVoice.Click += new System.EventHandler(this.btnVoice_Click);
            this.btnVoice.MouseHover += new System.EventHandler(this.btnVoice_MouseHover);
            // 
            // tlpTime
            // 
            this.tlpTime.ColumnCount = 3;
            this.tlpTime.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpTime.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpTime.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpTime.Controls.Add(this.lblTotal, 2, 0);
            this.tlpTime.Controls.Add(this.lblProgress, 0, 0);
            this.tlpTime.Controls.Add(this.lblSep, 1, 0);
            this.tlpTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpTime.Location = new System.Drawing.Point(159, 0);
            this.tlpTime.Margin = new System.Windows.Forms.Padding(0);
            this.tlpTime.Name = "tlpTime";
            this.tlpTime.RowCount = 1;
            this.tlpTime.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpTime.Size = new System.Drawing.Size(87, 40);
            this.tlpTime.TabIndex = 7;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTitle.ForeColor = System.Drawing.Color.DimGray;
            this.lblTitle.Location = new System.Drawing.Point(555, 0);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(147, 48);
            this.lblTitle.TabIndex = 8;
            this.lblTitle.Text = "playing...";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // songtimer
            // 
            this.songtimer.Tick += new System.EventHandler(this.songtimer_Tick);
            // 
            // MusicPlayer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = global::Telrilin.DesktopManager.Core.Properties.Resources._7_bg;
            this.Controls.Add(this.tlpBG);
            this.ForeColor = System.Drawing.Color.Transparent;
            this.Name = "MusicPlayer";
            this.Size = new System.Drawing.Size(702, 45);
            this.tlpBG.ResumeLayout(false);
            this.tlpBG.PerformLayout();
            this.tlpTotal.ResumeLayout(false);
            this.tlpTime.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpBG;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.Label lblSep;
        private System.Windows.Forms.Label lblTotal;
        private System.Windows.Forms.Timer songtimer;
        MyTrack tbVolumnTacker;
        private System.Windows.Forms.Button btnVoice;
        private System.Windows.Forms.TableLayoutPanel tlpTotal;
        private System.Windows.Forms.TableLayoutPanel tlpTime;
        private System.Windows.Forms.Label lblTitle;
        MyTrack tbMusicTacker;
        
    }
}
