/*
 * Runs inside Outlook as an add-in that answers contact requests from another process through a
 * named shared-memory block. Initialize obtains the host Application, and FinishInitialization
 * wires the Startup and Shutdown handlers and raises startup. ThisAddIn_Startup then opens an
 * RDOSession on that Application and starts a background worker. The worker attaches to the block,
 * polls it for a request, dispatches on the operation prefix to the session, and writes a prefixed
 * reply back into the same block. Shutdown cancels the worker and closes the block, and progress
 * and errors are appended to a log file as numeric codes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using Innovation.WelveVo;
using Microsoft.Office.Interop.Outlook;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Exception = System.Exception;

namespace CyveNix
{
    [StartupObject(0)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public sealed class ThisAddIn : Microsoft.Office.Tools.AddIn, IStartup
    {
        /// <summary>
        /// Copy of Application taken at startup; the RDOSession is built from it.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.Application applicationObject;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private IRuntimeServiceProvider RuntimeCallback;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private IHostItemProvider HostItemHost;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private ICachedDataProvider DataHost;

        internal Microsoft.Office.Interop.Outlook.Application Application;

        /// <summary>
        /// Created in ThisAddIn_Startup and then used only from the worker thread to answer
        /// queries, creates, saves and deletes.
        /// </summary>
        private RDOSession rdoSession = null;
        /// <summary>
        /// Opened by name in download_DoWork. RDOClient opens a block with the same name and size
        /// from Constant, so both sides must change together.
        /// </summary>
        private Innovation.Memory.ShareMemory memory = new Innovation.Memory.ShareMemory();
        /// <summary>
        /// Log file under the user's roaming application-data folder; each FileOP.Append in this
        /// class writes a numeric code, sometimes followed by request text or an exception message.
        /// </summary>
        private string filePath =
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Brinovan\\ZendaVo.log";
        /// <summary>
        /// Set in SetupBGW, so it stays null until startup has run.
        /// </summary>
        private System.ComponentModel.BackgroundWorker download = null;
        private object missing = System.Type.Missing;

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            // Application is assigned in Initialize, which runs before the Startup event is
            // raised, so it is already set here.
            applicationObject = Application;
            rdoSession = new RDOSession(applicationObject);
            // The worker is started last, after rdoSession exists, because every request it
            // handles goes through the session.
            SetupBGW();
        }

        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            try
            {
                // The try covers a shutdown before startup ran, when download is still null.
                // CancelAsync only sets CancellationPending; the worker sees it at its next loop
                // check and is not waited for here.
                if (download.IsBusy)
                {
                    download.CancelAsync();
                }
            }
            catch
            {

            }
            // Errors from clearing or closing the block are swallowed so the rest of shutdown
            // still runs.
            try
            {
                memory.Clear();
                memory.Close();
                memory = null;
            }
            catch
            {

            }
        }

        private void SetupBGW()
        {
            download = new System.ComponentModel.BackgroundWorker();
            download.DoWork += new DoWorkEventHandler(download_DoWork);
            // Cancellation must be enabled, or the CancelAsync call in ThisAddIn_Shutdown would
            // throw InvalidOperationException.
            download.WorkerSupportsCancellation = true;
            download.RunWorkerAsync();
        }

        private void download_DoWork(object s, DoWorkEventArgs e)
        {
            FileOP.Append(filePath, "102000");
            // Retries every 100 ms until Init returns 0, which is treated as success. Cancellation
            // is not checked during this wait.
            while (memory.Init(Constant.MEM_CONTACT_NAME, Constant.m_memSize) != 0)
            {
                System.Threading.Thread.Sleep(100);
            }
            while (!download.CancellationPending)
            {
                int length = memory.GetLength();
                int count = memory.GetCount();
                // A count of 1 marks a pending request. Any other count means there is nothing to
                // answer, and the loop sleeps 10 ms. RDOClient, after writing a request, waits for
                // a count of 2.
                if (count == 1)
                {
                    byte[] bytes = new byte[length];
                    memory.Read(ref bytes);
                    string str = System.Text.Encoding.UTF8.GetString(bytes);
                    try
                    {
                        // Keeps the text from the last HEAD onward, so older bytes before the
                        // newest request are dropped. If HEAD is absent, LastIndexOf gives -1,
                        // Substring throws, the message is logged, and str keeps the whole buffer,
                        // which then fails the StartsWith check below.
                        str = str.Substring(str.LastIndexOf(Constant.HEAD));
                    }
                    catch (Exception ex)
                    {
                        if (ex != null && !string.IsNullOrEmpty(ex.Message))
                        {
                            FileOP.Append(filePath, "102009" + ex.Message);
                        }
                        
                    }
                    // Only a buffer starting with HEAD is answered; otherwise nothing is written
                    // back.
                    if (str.StartsWith(Constant.HEAD))
                    {
                        FileOP.Append(filePath, "102010 REV");
                        // Stays empty for an unknown operation, or when a session call throws
                        // before it is set, so the reply is then HEAD alone.
                        string answer = "";
                        try
                        {
                            // Strips HEAD so the checks below see the operation prefix. Example:
                            // the request honey#:QC1:3 becomes QC1:3, the QC1: branch leaves 3,
                            // and the reply is honey#:QC1: followed by the text of contact 3.
                            str = str.Substring(Constant.HEAD.Length);
                            if (str.StartsWith(Constant.OP_QUERY_NUM))
                            {
                                FileOP.Append(filePath, "102002Q1:");
                                str = str.Substring(Constant.OP_QUERY_NUM.Length);
                                // The reply carries the count from rdoSession.Query after the Q1:
                                // prefix, which RDOClient parses as an int.
                                answer = Constant.OP_QUERY_NUM + rdoSession.Query().ToString();
                            }
                            else if (str.StartsWith(Constant.OP_QUERY_CONTACT))
                            {
                                FileOP.Append(filePath, "102004QC1:");
                                str = str.Substring(Constant.OP_QUERY_CONTACT.Length);
                                // Preset to the bare prefix. That is what gets sent back if the
                                // index does not parse or the lookup throws, and the client treats
                                // a bare prefix as a failed read and asks again.
                                answer = Constant.OP_QUERY_CONTACT;
                                try
                                {
                                    int arg = -1;
                                    if (int.TryParse(str, out arg))
                                    {
                                        // Any exception from the lookup or from serializing the
                                        // item is logged as 102001, and the bare prefix is kept as
                                        // the answer.
                                        answer = Constant.OP_QUERY_CONTACT +
                                                 RDOContactItem.ToTheString(rdoSession.contactItems[arg]);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    FileOP.Append(filePath, "102001" + ex.Message);
                                }
                            }
                            else if (str.StartsWith(Constant.OP_CREATE))
                            {
                                str = str.Substring(Constant.OP_CREATE.Length);
                                // The rest of the request is turned back into a contact by
                                // RDOContactItem.ToRDOSession, the counterpart of the ToTheString
                                // call the client uses to build it.
                                RDOContactItem item = RDOContactItem.ToRDOSession(str);
                                answer = Constant.OP_CREATE + rdoSession.Create(item).ToString();
                            }
                            else if (str.StartsWith(Constant.OP_SAVE))
                            {
                                FileOP.Append(filePath, "102006S3:");
                                str = str.Substring(Constant.OP_SAVE.Length);
                                RDOContactItem item = RDOContactItem.ToRDOSession(str);
                                answer = Constant.OP_SAVE + rdoSession.Save(item).ToString();
                            }
                            else if (str.StartsWith(Constant.OP_DELETE))
                            {
                                FileOP.Append(filePath, "102008D4:");
                                str = str.Substring(Constant.OP_DELETE.Length);
                                // The text after D4: is passed unchanged; RDOClient.Delete sends
                                // an entry ID there.
                                answer = Constant.OP_DELETE + rdoSession.Delete(str).ToString();
                            }
                        }
                        catch (Exception ex)
                        {
                            // On an exception, str holds what was left after the last successful
                            // Substring, so the logged text shows how far parsing got.
                            FileOP.Append(filePath, "102003" + str);
                            if (ex != null && !string.IsNullOrEmpty(ex.Message))
                            {
                                FileOP.Append(filePath, "102005" + ex.Message);
                            }
                        }
                        // HEAD is prepended so the client can locate the reply with LastIndexOf.
                        answer = Constant.HEAD + answer;
                        int res = memory.Write(answer);
                        // A Write result of 2 is logged together with the remaining request text;
                        // the reply is not written again.
                        if (res == 2)
                        {
                            FileOP.Append(filePath, "102007" + str);
                        }
                    }
                }
                else
                {
                    Thread.Sleep(10);
                }
            }
        }

        #region Internal Startup
        /// <summary>
        /// Hooks the Startup and Shutdown handlers. It is called from FinishInitialization just
        /// before OnStartup, so the handlers are in place when startup is raised.
        /// </summary>
        private void InternalStartup()
        {
            this.Startup += new EventHandler(ThisAddIn_Startup);
            this.Shutdown += new EventHandler(ThisAddIn_Shutdown);
        }
        #endregion

        /// <summary>
        /// Hands the runtime's host item provider to the base class and keeps the runtime callback,
        /// from which Initialize fetches further services.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        public ThisAddIn(IRuntimeServiceProvider RuntimeCallback)
            : base((IHostItemProvider)RuntimeCallback.GetService(typeof(IHostItemProvider)),
                   RuntimeCallback, "AddIn", null, "ThisAddIn")
        {
            this.RuntimeCallback = RuntimeCallback;
        }

        /// <summary>
        /// Fetches the host Outlook Application and the cached-data service, registers this
        /// instance in Globals, then runs the init steps and BeginInit. EndInit follows later, from
        /// InitializeDataBindings.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        public void Initialize()
        {
            HostItemHost = (IHostItemProvider)RuntimeCallback.GetService(typeof(IHostItemProvider));
            DataHost = (ICachedDataProvider)RuntimeCallback.GetService(typeof(ICachedDataProvider));
            object hostObject = null;
            HostItemHost.GetHostObject("Microsoft.Office.Interop.Outlook.Application", "Application", out hostObject);
            Application = (Microsoft.Office.Interop.Outlook.Application)hostObject;
            Globals.ThisAddIn = this;
            System.Windows.Forms.Application.EnableVisualStyles();
            InitializeCachedData();
            InitializeControls();
            InitializeComponents();
            InitializeData();
            BeginInitialization();
        }

        /// <summary>
        /// Must run after Initialize, since the Startup handler reads Application.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        public void FinishInitialization()
        {
            InternalStartup();
            OnStartup();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        public void InitializeDataBindings()
        {
            BindToData();
            EndInitialization();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        public override void OnShutdown()
        {
            base.OnShutdown();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        private void InitializeCachedData()
        {
            // With no cached-data service, or a cache not yet initialized, nothing is filled.
            if (DataHost == null)
            {
                return;
            }
            if (DataHost.IsCacheInitialized)
            {
                DataHost.FillCachedData(this);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        private void InitializeData()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        private void BindToData()
        {
        }

        /// <summary>
        /// StartCaching, StopCaching, IsCached and NeedsFill forward one member name to DataHost
        /// and, unlike InitializeCachedData, do not check it for null.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DebuggerNonUserCode]
        private void StartCaching(string MemberName)
        {
            DataHost.StartCaching(this, MemberName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DebuggerNonUserCode]
        private void StopCaching(string MemberName)
        {
            DataHost.StopCaching(this, MemberName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DebuggerNonUserCode]
        private bool IsCached(string MemberName)
        {
            return DataHost.IsCached(this, MemberName);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        private void BeginInitialization()
        {
            BeginInit();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        private void EndInitialization()
        {
            EndInit();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        private void InitializeControls()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        private void InitializeComponents()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DebuggerNonUserCode]
        private bool NeedsFill(string MemberName)
        {
            return DataHost.NeedsFill(this, MemberName);
        }
    }
}
