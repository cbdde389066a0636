using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telrilin.DesktopManager.Framework;
using Telrilin.DesktopManager.Framework.Activation;
using Telrilin.DesktopManager.Framework.Command;
using Telrilin.DesktopManager.Framework.Network;
using Telrilin.DesktopManager.Framework.Setting;

namespace Telrilin.DesktopManager.Sync
{
    /// <summary>
    /// The braraRex tab: the account's activation for the Outlook sync, whether a sync runs, and
    /// its cancel.
    /// </summary>
    public class UCShareSync : UserControl
    {
        private const string MODULE_NAME = "MB4Outlook";

        /// <summary>
        /// True while an Outlook sync runs, whichever side started it.
        /// </summary>
        public static bool isSync = false;

        private Label lblActivation;
        private Label lblState;
        private Button btnCancel;
        private Timer tmState;
        private BackgroundWorker bgwActivation;

        public UCShareSync()
        {
            lblActivation = new Label { Location = new Point(40, 40), Size = new Size(800, 40) };
            lblState = new Label { Location = new Point(40, 90), Size = new Size(600, 20) };
            btnCancel = new Button { Location = new Point(40, 120), Size = new Size(120, 28), Text = "Cancel sync", Enabled = false };
            btnCancel.Click += new EventHandler(btnCancel_Click);
            Controls.AddRange(new Control[] { lblActivation, lblState, btnCancel });

            bgwActivation = new BackgroundWorker();
            bgwActivation.DoWork += new DoWorkEventHandler(bgwActivation_DoWork);
            bgwActivation.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwActivation_RunWorkerCompleted);

            tmState = new Timer { Interval = 500 };
            tmState.Tick += new EventHandler(tmState_Tick);
            tmState.Start();
            ShowState();
        }

        /// <summary>
        /// Activates the account for the Outlook sync again (the credit activation first, else
        /// online with the stored account) and shows the result.
        /// </summary>
        public void DoActivation()
        {
            if (bgwActivation.IsBusy)
            {
                return;
            }
            lblActivation.Text = "Checking the activation of the Outlook sync...";
            bgwActivation.RunWorkerAsync();
        }

        private void bgwActivation_DoWork(object sender, DoWorkEventArgs e)
        {
            string message = "";
            bool activated = UserActivation.DoCreditActivate()
                || UserActivation.DoActivate(false, Settings.CustomerEmail, Settings.CustomerPwd, false, "", "", "", "", Constant.PROJECT_VERSION, ref message);
            e.Result = activated && UserActivation.DecodeModuleInfo(Settings.ActivatedModules, MODULE_NAME) ? null : message ?? "";
        }

        private void bgwActivation_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null && e.Result == null)
            {
                lblActivation.Text = "The Outlook sync is activated. Start a sync from Mobisynapse on the phone.";
            }
            else
            {
                lblActivation.Text = "The Outlook sync is not activated. " + (e.Error != null ? e.Error.Message : e.Result.ToString());
            }
        }

        /// <summary>
        /// Tells the phone to stop the running sync.
        /// </summary>
        public void CancelSync()
        {
            if (!isSync)
            {
                return;
            }
            try
            {
                SingletonProvider<NetworkFactory>.Instance.GetNetworkConn().Execute(Commond.METHOD_CANCEL_ISARESYNC_SYNC);
            }
            catch (Exception ex)
            {
                FileOPert.Append(Constant.LOG_FILE_NAME, "cancel sync:" + ex.Message);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            CancelSync();
        }

        private void tmState_Tick(object sender, EventArgs e)
        {
            ShowState();
        }

        private void ShowState()
        {
            lblState.Text = isSync ? "Syncing with Outlook..." : "No sync is running.";
            btnCancel.Enabled = isSync;
        }
    }
}
