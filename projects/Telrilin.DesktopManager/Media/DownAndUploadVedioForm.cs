using Telrilin.DesktopManager.Framework.Media.ImportExport;
using System.Windows.Forms;

namespace Telrilin.DesktopManager.Media
{
    /// <summary>
    /// The transfer dialog of DownAndUploadForm shown without blocking the Videos page: Cancel
    /// closes it, and when it closes ResultReturnStart tells whether the transfer ran to its end
    /// with at least one file done, so the page can reload.
    /// </summary>
    public class DownAndUploadVedioForm : DownAndUploadForm
    {
        public delegate void ResultReturnHandler(bool isSucceed);
        public event ResultReturnHandler ResultReturnStart;

        private readonly int count;

        public DownAndUploadVedioForm(int type, int mediaType, string remotePath, string localPath)
            : base(type, mediaType, remotePath, localPath)
        {
            count = 1;
            CloseOnCancel();
        }

        public DownAndUploadVedioForm(int type, int mediaType, string remotePath, string[] localPaths, int count)
            : base(type, mediaType, remotePath, localPaths, count)
        {
            this.count = count;
            CloseOnCancel();
        }

        /// <summary>
        /// Setting DialogResult closes only a modal dialog, so the shown-modeless form closes
        /// itself when its Cancel button is pressed.
        /// </summary>
        private void CloseOnCancel()
        {
            Button cancel = CancelButton as Button;
            if (cancel != null)
            {
                cancel.Click += delegate { Close(); };
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (ResultReturnStart != null)
            {
                ResultReturnStart(DialogResult == DialogResult.OK && failedNum < count);
            }
        }
    }
}
