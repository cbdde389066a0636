/*
 * Runs a background TCP listener that serves one client at a time and, for a SYNC request, syncs
 * that client with Outlook. StartService builds the listening socket and a BackgroundWorker, and
 * the worker loop binds, accepts, runs a fixed handshake, then reads an operation command. For
 * SYNC it reads the client's clock, builds settings from SettingsAccessor, makes fresh remote and
 * local accessors over the same connection, and hands them to the base class through the two
 * overridden properties before calling DoSync. StopService cancels the worker and closes the
 * listener so that a blocked Accept returns and the loop ends.
 */
namespace braraRex.WifiSync
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using braraRex.BaseSync;
    using braraRex.Util;
    using Rallelia.Util;

    public class WifiSyncService : BaseSyncService
    {
        /// <summary>
        /// Kept so that each SYNC session can give the local accessor the running Outlook instance.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.Application outlookApp;
        private Microsoft.Office.Interop.Outlook.NameSpace nameSpace;
        /// <summary>
        /// The SQLite file handed to the remote accessor. It is reassigned to a new temp file if
        /// the old one cannot be deleted, and that new path is kept for later connections.
        /// </summary>
        private string dbFilePath;
        /// <summary>
        /// Replaced on every SYNC session and read by the base class through RemoteDataAccessor
        /// while DoSync runs.
        /// </summary>
        private IDataAccessor remoteDataAccessor;
        private IDataAccessor localDataAccessor;
        /// <summary>
        /// The listening socket. The worker binds it and StopService closes it, so it is shared
        /// across two threads.
        /// </summary>
        private Socket syncSocket;

        protected override IDataAccessor RemoteDataAccessor
        {
            get
            {
                return this.remoteDataAccessor;
            }
        }

        protected override IDataAccessor LocalDataAccessor
        {
            get
            {
                return this.localDataAccessor;
            }
        }

        private BackgroundWorker bgwWifiSync;

        /// <summary>
        /// Marker the client sends once it is ready, and which Rev waits for before sync begins.
        /// </summary>
        private string waitDataOK = "PrepareOK";

        public WifiSyncService(Microsoft.Office.Interop.Outlook.Application outlookApp)
        {
            this.outlookApp = outlookApp;
            // Opens the MAPI namespace once and reuses it for every session's accessors.
            nameSpace = outlookApp.GetNamespace("MAPI");
            dbFilePath = Path.Combine(Path.GetTempPath(),
                "MB4Outlook.sqlite");

            LogUtil.SetLogFilePath(Constants.LOG_FILE_PATH);
        }

        public override bool StartService()
        {
            LogUtil.StartLog();
            // A new listener is created on each start, so a stopped service needs StartService
            // again before it will accept connections.
            syncSocket = new Socket(AddressFamily.InterNetwork,
                SocketType.Stream, ProtocolType.Tcp);
            bgwWifiSync = new BackgroundWorker();
            bgwWifiSync.DoWork += new DoWorkEventHandler(bgwWifiSync_DoWork);
            bgwWifiSync.WorkerSupportsCancellation = true;
            // Returns at once; the accept loop runs on the worker's thread, so the true result
            // only means the worker was started.
            bgwWifiSync.RunWorkerAsync();
            return true;
        }

        private void bgwWifiSync_DoWork(object sender, DoWorkEventArgs e)
        {
            LogUtil.AppendLog("Starting sync");
            try
            {
                // Linger for up to 10 seconds on close, so that pending data can still be sent
                // when the socket shuts down.
                LingerOption lingerOpt = new LingerOption(true, 10);
                syncSocket.SetSocketOption(SocketOptionLevel.Socket,
                    SocketOptionName.Linger, lingerOpt);

                IPEndPoint endPoint = new IPEndPoint(IPAddress.Any, Constants.NETWORK_SYNC_PORT);
                IPEndPoint backupEndPoint = new IPEndPoint(IPAddress.Any, Constants.NETWORK_SYNC_PORT2);

                bool bindOk = false;
                int retryCount = 0;
                // Binding alternates between the two ports, waiting 2 seconds after each failure.
                // Attempt 0 tries the main port and attempt 1 the backup, then the main port
                // again, until one bind succeeds or the service is cancelled. The counter only
                // advances on failure, because success breaks out first.
                while (!this.bgwWifiSync.CancellationPending)
                {
                    try
                    {
                        if (retryCount % 2 == 0)
                            syncSocket.Bind(endPoint);
                        else
                            syncSocket.Bind(backupEndPoint);
                        bindOk = true;
                        break;
                    }
                    catch (Exception exp)
                    {
                        LogUtil.AppendLog(exp.Message + "\r\n" + exp.StackTrace);
                        Thread.Sleep(2000);
                    }
                    retryCount++;
                }
                // Reached only when cancellation stopped the bind loop; the outer finally still
                // flushes the log.
                if (!bindOk)
                {
                    return;
                }
                // Backlog of 4 pending connections; clients are served one after another on this
                // thread.
                syncSocket.Listen(4);

                while (!this.bgwWifiSync.CancellationPending)
                {
                    LogUtil.AppendLog("waitting for client connect");
                    Socket socket;
                    try
                    {
                        // Blocks until a client connects. StopService closes the listener, which
                        // makes this throw, so any exception here is taken as a stop request.
                        socket = syncSocket.Accept();
                        LogUtil.AppendLog("connected");
                    }
                    catch (Exception)
                    {
                        LogUtil.AppendLog("service being cancelled");
                        break;
                    }

                    LogUtil.FlushLog();

                    // Sends give up after 5 seconds and receives after 60, so a silent client
                    // cannot hold the loop forever; a timeout throws and lands in the catch below.
                    socket.SetSocketOption(SocketOptionLevel.Socket,
                        SocketOptionName.SendTimeout, 5000);
                    socket.SetSocketOption(SocketOptionLevel.Socket,
                        SocketOptionName.ReceiveTimeout, 60000);
                    try
                    {
                        byte[] buffer = new byte[Constants.RECV_BUFF_SIZE];

                        // Settings are reloaded for each connection, so changes made between
                        // sessions take effect on the next client.
                        SettingsAccessor.LoadSettings();

                        // The three checks run in a fixed order: protocol version, then password,
                        // then activation. A client that fails any of them is dropped without a
                        // reply here. A continue inside this try still runs the finally block,
                        // which closes the socket and rolls back.
                        if (!Verification.CheckProtocolVer(socket))
                        {
                            LogUtil.AppendLog("Check Protocol Version Failed.");
                            socket.Close();
                            continue;
                        }

                        if (!Verification.CheckPassword(socket))
                        {
                            LogUtil.AppendLog("The password is incorrect.");
                            socket.Close();
                            continue;
                        }

                        if (!Verification.CheckActivation(socket))
                        {
                            socket.Close();
                            continue;
                        }

                        // The operation name is taken from a single Receive and must match one of
                        // the five names exactly; anything else, including extra bytes, maps to
                        // -1.
                        int recvCount = socket.Receive(buffer);
                        String operationStr = Encoding.UTF8.GetString(buffer, 0, recvCount);
                        int opCode = -1;

                        switch (operationStr == null ? "ERROR" : operationStr)
                        {
                            case "BACKUP":
                                opCode = 1; break;
                            case "RESTORE":
                                opCode = 2; break;
                            case "IMPORT":
                                opCode = 3; break;
                            case "SYNC":
                                opCode = 4; break;
                            case "SYNCWITHGOOGLE":
                                opCode = 5; break;
                            default:
                                break;
                        }

                        if (opCode == -1)
                        {
                            LogUtil.AppendLog("Operation command received is illegal.");
                            socket.Close();
                            continue;
                        }

                        // Acknowledges any valid command before acting on it. Only SYNC does
                        // further work below; the other codes fall through, and the connection is
                        // closed by the finally block.
                        recvCount = socket.Send(SyncMessageConstants.SYNC_MESSAGE_OK);
                        if (recvCount <= 0)
                        {
                            socket.Close();
                            continue;
                        }

                        switch (opCode)
                        {
                            case 1:
                                break;

                            case 2:
                                break;

                            case 3:
                                break;

                            case 4:
                                {   
                                    // The client sends its clock as six dash-separated integers:
                                    // year, month, day, hour, minute, second. If any field is
                                    // missing or malformed, deviceDate stays at the current
                                    // machine time.
                                    recvCount = socket.Receive(buffer);
                                    String dateTimeStr = Encoding.UTF8.GetString(buffer, 0, recvCount);
                                    DateTime deviceDate = DateTime.Now;
                                    DateTime machineDate = DateTime.Now;
                                    try
                                    {
                                        string[] sValues = dateTimeStr.Split("-".ToCharArray());
                                        int year = int.Parse(sValues[0]);
                                        int month = int.Parse(sValues[1]);
                                        int day = int.Parse(sValues[2]);
                                        int hour = int.Parse(sValues[3]);
                                        int minute = int.Parse(sValues[4]);
                                        int second = int.Parse(sValues[5]);

                                        deviceDate = new DateTime(year, month, day, hour, minute, second);
                                    }
                                    catch (Exception exp)
                                    {
                                        LogUtil.AppendLog("Receive DateTime: " + exp.Message + "\r\n" + exp.StackTrace);
                                    }
                                    double timeSpan = (deviceDate - machineDate).TotalSeconds;
                                    recvCount = socket.Send(SyncMessageConstants.SYNC_MESSAGE_OK);
                                    if (recvCount <= 0)
                                    {
                                        socket.Close();
                                        continue;
                                    }

                                    // Starts each session with an empty database file. If the
                                    // delete throws because the file is in use, a fresh temp file
                                    // name is used instead.
                                    if (File.Exists(dbFilePath))
                                    {
                                        try
                                        {
                                            File.Delete(dbFilePath);
                                        }
                                        catch (Exception)
                                        {
                                            dbFilePath = Path.GetTempFileName();
                                        }
                                    }

                                    // Captured before the sync so the code below can tell whether
                                    // a Gmail address was already configured.
                                    SyncSettingsInfo ssInfo = GetSyncSettingsInfo();
                                    String previousGmailAddress = ssInfo.GmailAddress;

                                    // Both accessors share the one client socket, so they talk
                                    // over the same connection in turn.
                                    this.remoteDataAccessor =
                                        new RemoteDataAccessor(dbFilePath, socket, ssInfo, nameSpace);
                                    this.localDataAccessor =
                                        new LocalDataAccessor(socket, outlookApp, nameSpace, ssInfo);

                                    // The register is reset before adding the new remote accessor,
                                    // so an accessor from an earlier connection is not left
                                    // registered.
                                    MessageCenter.ClearRegister();
                                    MessageCenter.AddRegister(this.remoteDataAccessor);

                                    // Waits for the client's ready marker and answers OK before
                                    // the base class starts exchanging data.
                                    Rev(socket);
                                    if (base.DoSync(ssInfo))
                                    {
                                        LogUtil.AppendLog("Syncing is successful!");
                                    }
                                    else
                                    {
                                        LogUtil.AppendLog("Syncing is failed!");
                                    }

                                    try
                                    {
                                        String accountName = ((LocalDataAccessor)this.localDataAccessor).AccountName;
                                        // The account name from the local accessor is stored only
                                        // when no Gmail address was configured before, so an
                                        // existing setting is never overwritten. Any failure here
                                        // is ignored so that it cannot affect the finished sync.
                                        if (string.IsNullOrEmpty(previousGmailAddress) && !string.IsNullOrEmpty(accountName))
                                        {
                                            SettingsAccessor.GmailUsername = accountName;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                break;

                            case 5:
                                break;
                        }

                    }
                    catch (Exception exp)
                    {
                        LogUtil.AppendLog(exp.Message + "\r\n" + exp.StackTrace);
                    }
                    finally
                    {
                        // Runs after every connection, whether it succeeded, was rejected or
                        // threw, leaving no database transaction open. Errors while closing are
                        // ignored so that the flush below still happens.
                        try
                        {
                            socket.Close();
                            SQLiteUtil.RollbackTransactionAndCloseConnection();
                        }
                        catch
                        {
                        }
                        LogUtil.FlushLog();
                    }

                }
            }
            catch (Exception exp)
            {
                LogUtil.AppendLog(exp.Message + "\r\n" + exp.StackTrace);
            }
            finally
            {
                LogUtil.FlushLog();
            }
        }

        /// <summary>
        /// Reads up to 4 KB per Receive, decodes each chunk and checks it for the marker. It stops
        /// when the marker appears in a chunk or when Receive returns 0 because the peer closed. OK
        /// is sent in both cases, and a receive timeout throws to the caller instead.
        /// </summary>
        private void Rev(Socket socket)
        {
            byte[] buffer = new byte[4 * 1024];
            int recvCount = socket.Receive(buffer);
           
            while (recvCount > 0)
            {
                String messageStr = Encoding.UTF8.GetString(buffer, 0, recvCount);
                if (messageStr.Contains(waitDataOK))
                {
                    break;
                }
                recvCount = socket.Receive(buffer);
            }

            socket.Send(SyncMessageConstants.SYNC_MESSAGE_OK);
        }

        /// <summary>
        /// Turns the stored per-type direction settings into a SyncSettingsInfo. It also ensures
        /// this PC has an id and runs a one-time contact GUID cleanup.
        /// </summary>
        public static SyncSettingsInfo GetSyncSettingsInfo()
        {
            SyncSettingsInfo ssInfo = new SyncSettingsInfo();
            // Creates an id like "PC_" followed by a timestamp down to milliseconds, and repeats
            // until the stored value reads back non-empty.
            while (string.IsNullOrEmpty(SettingsAccessor.PCId))
            {
                SettingsAccessor.PCId = "PC_" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
            }
            ssInfo.PCId = SettingsAccessor.PCId;

            // NONE turns a type off. TO_PHONE and TO_OUTLOOK make it one-way, and the
            // FromOutlookToOther flag is set only for TO_PHONE. Any other value means two-way.
            ssInfo.SyncTask = (SettingsAccessor.SyncTask == Sync_Direction.NONE) ?
                false : true;
            // Sets a look-back window; for example, with SyncTaskDays = 30, tasks are taken from
            // today minus 30 days.
            ssInfo.SyncTaskFromDate = DateTime.Today.AddDays(-SettingsAccessor.SyncTaskDays);
            ssInfo.SyncCompletedTask = SettingsAccessor.SyncCompletedTask;
            ssInfo.SyncTaskOneWay =
                    (SettingsAccessor.SyncTask == Sync_Direction.TO_PHONE || SettingsAccessor.SyncTask == Sync_Direction.TO_OUTLOOK) ?
                    true : false;
            if (ssInfo.SyncTaskOneWay)
            {
                ssInfo.SyncTaskFromOutlookToOther = (SettingsAccessor.SyncTask == Sync_Direction.TO_PHONE);
            }

            ssInfo.SyncCalendar = (SettingsAccessor.SyncCalendar == Sync_Direction.NONE) ?
                false : true;
            ssInfo.SyncCalendarFromDate = DateTime.Today.AddDays(-SettingsAccessor.SyncCalendarDays);
            ssInfo.SyncCalendarOneWay =
                    (SettingsAccessor.SyncCalendar == Sync_Direction.TO_PHONE || SettingsAccessor.SyncCalendar == Sync_Direction.TO_OUTLOOK) ?
                    true : false;
            if (ssInfo.SyncCalendarOneWay)
            {
                ssInfo.SyncCalendarFromOutlookToOther = (SettingsAccessor.SyncCalendar == Sync_Direction.TO_PHONE);
            }

            ssInfo.SyncNote = (SettingsAccessor.SyncNote == Sync_Direction.NONE) ?
                false : true;
            ssInfo.SyncNoteOneWay =
                    (SettingsAccessor.SyncNote == Sync_Direction.TO_PHONE || SettingsAccessor.SyncNote == Sync_Direction.TO_OUTLOOK) ?
                    true : false;
            if (ssInfo.SyncNoteOneWay)
            {
                ssInfo.SyncNoteFromOutlookToOther = (SettingsAccessor.SyncNote == Sync_Direction.TO_PHONE);
            }

            ssInfo.SyncContact = (SettingsAccessor.SyncContact == Sync_Direction.NONE) ?
                false : true;
            ssInfo.SyncContactOneWay =
                    (SettingsAccessor.SyncContact == Sync_Direction.TO_PHONE || SettingsAccessor.SyncContact == Sync_Direction.TO_OUTLOOK) ?
                    true : false;
            if (ssInfo.SyncContactOneWay)
            {
                ssInfo.SyncContactFromOutlookToOther = (SettingsAccessor.SyncContact == Sync_Direction.TO_PHONE);
            }
            else
            {
                ssInfo.SyncContactFromOutlookToOtherIfConflict = (SettingsAccessor.SyncContactConfilctPreferred == Conflict_Preferred.OULOOK);
            }

            ssInfo.SyncReminder = SettingsAccessor.SyncReminder;

            ssInfo.GmailAddress = SettingsAccessor.GmailUsername;
            ssInfo.GMailPwd = SettingsAccessor.GmailPassword;

            // The flag makes both delete calls run only once. After they succeed the flag stays
            // true, and later calls skip them.
            if (!SettingsAccessor.DeletedErrorContactGuid)
            {
                GuidDao.DeleteAllContactFromDB();
                GuidDao.DeleteAllDeletedContactFromDB();
                SettingsAccessor.DeletedErrorContactGuid = true;
            }
            return ssInfo;
        }

        public override bool StopService()
        {
            // Only sets CancellationPending; a session already in progress runs to its end, and
            // the loop checks the flag before the next Accept.
            bgwWifiSync.CancelAsync();
            try
            {
                // Closing the listener unblocks a pending Accept, which then throws and ends the
                // worker loop. Errors here are ignored, for example when the socket is already
                // closed.
                syncSocket.Close();
            }
            catch { }
            LogUtil.AppendLog("Stop syncing");
            LogUtil.FlushLog();
            return true;
        }
    }
}
