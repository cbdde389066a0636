using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Telrilin.DesktopManager.Media.Video
{
    /// <summary>
    /// Converts a video file on the PC into a form phones play: MP4 (H.264 video, AAC sound) or
    /// 3GP (H.263 at 352x288, AAC sound). The work is done by the ffmpeg program found on the
    /// PATH, whose progress lines drive the progress bar.
    /// </summary>
    public class ConvertorForm : Form
    {
        private static readonly Regex DurationPattern = new Regex(@"Duration: (\d+):(\d+):(\d+(?:\.\d+)?)");
        private static readonly Regex TimePattern = new Regex(@"time=(\d+):(\d+):(\d+(?:\.\d+)?)");

        private IContainer components = null;
        private Label lblSource;
        private TextBox tbSource;
        private Button btnSource;
        private Label lblFormat;
        private ComboBox cbFormat;
        private Label lblTarget;
        private TextBox tbTarget;
        private ProgressBar pbConvert;
        private Label lblStatus;
        private Button btnConvert;
        private Button btnClose;
        private BackgroundWorker bgwConvert;

        private Process ffmpeg;

        public ConvertorForm()
        {
            InitializeComponent();
            cbFormat.SelectedIndex = 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private string Extension
        {
            get { return cbFormat.SelectedIndex == 1 ? ".3gp" : ".mp4"; }
        }

        private void btnSource_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Video|*.avi;*.mpg;*.mpeg;*.mp4;*.m4v;*.mov;*.wmv;*.mkv;*.flv;*.3gp|All files|*.*";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    tbSource.Text = dialog.FileName;
                    SetTarget();
                }
            }
        }

        private void cbFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetTarget();
        }

        /// <summary>
        /// The converted file goes beside the source, named after it; "_phone" is added when the
        /// name would be the source's own.
        /// </summary>
        private void SetTarget()
        {
            if (tbSource.Text.Length == 0)
            {
                return;
            }
            string target = Path.ChangeExtension(tbSource.Text, Extension);
            if (string.Equals(target, tbSource.Text, StringComparison.OrdinalIgnoreCase))
            {
                target = Path.Combine(Path.GetDirectoryName(target), Path.GetFileNameWithoutExtension(target) + "_phone" + Extension);
            }
            tbTarget.Text = target;
        }

        private void btnConvert_Click(object sender, EventArgs e)
        {
            if (bgwConvert.IsBusy)
            {
                StopConverting();
                return;
            }
            if (!File.Exists(tbSource.Text) || tbTarget.Text.Trim().Length == 0)
            {
                MessageBox.Show("Please choose a video file.", Text);
                return;
            }
            string codecs = cbFormat.SelectedIndex == 1
                ? "-c:v h263 -s 352x288 -c:a aac -ac 1 -ar 22050 -b:a 32k"
                : "-c:v libx264 -pix_fmt yuv420p -c:a aac -b:a 128k -movflags +faststart";
            string arguments = "-y -nostdin -i \"" + tbSource.Text + "\" " + codecs + " \"" + tbTarget.Text.Trim() + "\"";
            pbConvert.Value = 0;
            lblStatus.Text = "Converting...";
            btnConvert.Text = "Stop";
            bgwConvert.RunWorkerAsync(arguments);
        }

        private void StopConverting()
        {
            try
            {
                if (ffmpeg != null && !ffmpeg.HasExited)
                {
                    ffmpeg.Kill();
                }
            }
            catch { }
        }

        private void bgwConvert_DoWork(object sender, DoWorkEventArgs e)
        {
            ProcessStartInfo info = new ProcessStartInfo("ffmpeg", (string)e.Argument);
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            info.RedirectStandardError = true;
            double total = 0;
            using (ffmpeg = Process.Start(info))
            {
                // ffmpeg writes its progress to standard error, each update ending in a carriage
                // return.
                string line;
                while ((line = ReadPart(ffmpeg.StandardError)) != null)
                {
                    Match match = DurationPattern.Match(line);
                    if (total == 0 && match.Success)
                    {
                        total = Seconds(match);
                    }
                    match = TimePattern.Match(line);
                    if (total > 0 && match.Success)
                    {
                        bgwConvert.ReportProgress((int)Math.Min(100, Seconds(match) * 100 / total));
                    }
                }
                ffmpeg.WaitForExit();
                e.Result = ffmpeg.ExitCode;
            }
            ffmpeg = null;
        }

        private static string ReadPart(StreamReader reader)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            int c;
            while ((c = reader.Read()) >= 0)
            {
                if (c == '\r' || c == '\n')
                {
                    return sb.ToString();
                }
                sb.Append((char)c);
            }
            return sb.Length > 0 ? sb.ToString() : null;
        }

        private static double Seconds(Match match)
        {
            return int.Parse(match.Groups[1].Value) * 3600 + int.Parse(match.Groups[2].Value) * 60
                + double.Parse(match.Groups[3].Value, CultureInfo.InvariantCulture);
        }

        private void bgwConvert_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            pbConvert.Value = e.ProgressPercentage;
        }

        private void bgwConvert_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }
            btnConvert.Text = "Convert";
            if (e.Error != null)
            {
                lblStatus.Text = "The ffmpeg program could not be started: " + e.Error.Message;
            }
            else if ((int)e.Result == 0)
            {
                pbConvert.Value = 100;
                lblStatus.Text = "Done: " + tbTarget.Text;
            }
            else
            {
                lblStatus.Text = "The video was not converted.";
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            StopConverting();
            base.OnFormClosing(e);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblSource = new System.Windows.Forms.Label();
            this.tbSource = new System.Windows.Forms.TextBox();
            this.btnSource = new System.Windows.Forms.Button();
            this.lblFormat = new System.Windows.Forms.Label();
            this.cbFormat = new System.Windows.Forms.ComboBox();
            this.lblTarget = new System.Windows.Forms.Label();
            this.tbTarget = new System.Windows.Forms.TextBox();
            this.pbConvert = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnConvert = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.bgwConvert = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // lblSource, tbSource, btnSource
            // 
            this.lblSource.Location = new System.Drawing.Point(12, 15);
            this.lblSource.Size = new System.Drawing.Size(70, 20);
            this.lblSource.Text = "Video:";
            this.tbSource.Location = new System.Drawing.Point(90, 12);
            this.tbSource.ReadOnly = true;
            this.tbSource.Size = new System.Drawing.Size(300, 20);
            this.btnSource.Location = new System.Drawing.Point(396, 10);
            this.btnSource.Size = new System.Drawing.Size(80, 25);
            this.btnSource.TabIndex = 0;
            this.btnSource.Text = "Browse...";
            this.btnSource.Click += new System.EventHandler(this.btnSource_Click);
            // 
            // lblFormat, cbFormat
            // 
            this.lblFormat.Location = new System.Drawing.Point(12, 45);
            this.lblFormat.Size = new System.Drawing.Size(70, 20);
            this.lblFormat.Text = "Format:";
            this.cbFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFormat.Items.AddRange(new object[] { "MP4 (H.264, AAC)", "3GP (H.263, AAC)" });
            this.cbFormat.Location = new System.Drawing.Point(90, 42);
            this.cbFormat.Size = new System.Drawing.Size(300, 21);
            this.cbFormat.TabIndex = 1;
            this.cbFormat.SelectedIndexChanged += new System.EventHandler(this.cbFormat_SelectedIndexChanged);
            // 
            // lblTarget, tbTarget
            // 
            this.lblTarget.Location = new System.Drawing.Point(12, 75);
            this.lblTarget.Size = new System.Drawing.Size(70, 20);
            this.lblTarget.Text = "Save as:";
            this.tbTarget.Location = new System.Drawing.Point(90, 72);
            this.tbTarget.Size = new System.Drawing.Size(386, 20);
            this.tbTarget.TabIndex = 2;
            // 
            // pbConvert, lblStatus
            // 
            this.pbConvert.Location = new System.Drawing.Point(12, 104);
            this.pbConvert.Size = new System.Drawing.Size(464, 18);
            this.lblStatus.Location = new System.Drawing.Point(12, 128);
            this.lblStatus.Size = new System.Drawing.Size(464, 20);
            // 
            // btnConvert, btnClose
            // 
            this.btnConvert.Location = new System.Drawing.Point(310, 154);
            this.btnConvert.Size = new System.Drawing.Size(80, 27);
            this.btnConvert.TabIndex = 3;
            this.btnConvert.Text = "Convert";
            this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(396, 154);
            this.btnClose.Size = new System.Drawing.Size(80, 27);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            // 
            // bgwConvert
            // 
            this.bgwConvert.WorkerReportsProgress = true;
            this.bgwConvert.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwConvert_DoWork);
            this.bgwConvert.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwConvert_ProgressChanged);
            this.bgwConvert.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwConvert_RunWorkerCompleted);
            // 
            // ConvertorForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(488, 193);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.lblSource, this.tbSource, this.btnSource, this.lblFormat, this.cbFormat,
                this.lblTarget, this.tbTarget, this.pbConvert, this.lblStatus, this.btnConvert, this.btnClose});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConvertorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Convert Video";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
