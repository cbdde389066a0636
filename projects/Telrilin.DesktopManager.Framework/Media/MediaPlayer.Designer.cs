namespace Telrilin.DesktopManager.Framework.Media
{
    partial class MediaPlayer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be discarded; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MediaPlayer));
            this.tlpBack = new System.Windows.Forms.TableLayoutPanel();
            this.axMusicWindowsMediaPlayer = new AxWMPLib.AxWindowsMediaPlayer();
            this.lvPlayList = new System.Windows.Forms.ListView();
            this.tlpBack.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axMusicWindowsMediaPlayer)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpBack
            // 
            this.tlpBack.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(229)))), ((int)(((byte)(247)))));
            this.tlpBack.ColumnCount = 2;
            this.tlpBack.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBack.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 192F));
            this.tlpBack.Controls.Add(this.axMusicWindowsMediaPlayer, 0, 0);
            this.tlpBack.Controls.Add(this.lvPlayList, 1, 0);
            this.tlpBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBack.Location = new System.Drawing.Point(0, 0);
            this.tlpBack.Name = "tlpBack";
            this.tlpBack.RowCount = 1;
            this.tlpBack.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBack.Size = new System.Drawing.Size(619, 390);
            this.tlpBack.TabIndex = 1;
            // 
            // axMusicWindowsMediaPlayer
            // 
            this.axMusicWindowsMediaPlayer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axMusicWindowsMediaPlayer.Enabled = true;
            this.axMusicWindowsMediaPlayer.Location = new System.Drawing.Point(0, 0);
            this.axMusicWindowsMediaPlayer.Margin = new System.Windows.Forms.Padding(0);
            this.axMusicWindowsMediaPlayer.Name = "axMusicWindowsMediaPlayer";
            this.axMusicWindowsMediaPlayer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axMusicWindowsMediaPlayer.OcxState")));
            this.axMusicWindowsMediaPlayer.Size = new System.Drawing.Size(427, 390);
            this.axMusicWindowsMediaPlayer.TabIndex = 0;
            // 
            // lvPlayList
            // 
            this.lvPlayList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(229)))), ((int)(((byte)(247)))));
            this.lvPlayList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvPlayList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPlayList.Location = new System.Drawing.Point(442, 15);
            this.lvPlayList.Margin = new System.Windows.Forms.Padding(15, 15, 0, 0);
            this.lvPlayList.Name = "lvPlayList";
            this.lvPlayList.Size = new System.Drawing.Size(177, 375);
            this.lvPlayList.TabIndex = 1;
            this.lvPlayList.UseCompatibleStateImageBehavior = false;
            this.lvPlayList.View = System.Windows.Forms.View.List;
            this.lvPlayList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvPlayList_MouseDoubleClick);
            // 
            // MediaPlayer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(619, 390);
            this.Controls.Add(this.tlpBack);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MediaPlayer";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MediaPlayer";
            this.Load += new System.EventHandler(this.MediaPlayer_Load);
            this.tlpBack.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axMusicWindowsMediaPlayer)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private AxWMPLib.AxWindowsMediaPlayer axMusicWindowsMediaPlayer;
        private System.Windows.Forms.TableLayoutPanel tlpBack;
        private System.Windows.Forms.ListView lvPlayList;
    }
}
