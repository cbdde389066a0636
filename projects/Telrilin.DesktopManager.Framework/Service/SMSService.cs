using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

using Telrilin.DesktopManager.Framework.Command;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Util;

namespace Telrilin.DesktopManager.Framework.Service
{
    /// <summary>
    /// Static facade over the phone's message service. Boxes: 0 all, 1 inbox, 2 sent, 3 outbox,
    /// 4 draft, 5 failed, as the Messages page's folder nodes.
    /// </summary>
    public class SMSService
    {
        /// <summary>
        /// The counts of all messages and of each box, as "all,inbox,sent,outbox,draft,failed".
        /// </summary>
        public static String GetNumbers()
        {
            return DataUtil.ExecuteToString(CommondFactory.GenCommond(Commond.SERVICE_SMS, Commond.METHOD_GET_SMS_NUMBER, null));
        }

        /// <summary>
        /// One batch of a box's messages, newest first; iter counts the batches.
        /// </summary>
        public static IList<SMS> GetSMS(int box, int iter)
        {
            String commond = CommondFactory.GenCommond(Commond.SERVICE_SMS, Commond.METHOD_GET_SMS_LIST, box, iter);
            return DataUtil.getObjects<SMS>(commond, typeof(SMS).ToString());
        }

        /// <summary>
        /// ids in brackets, as "(4,9)".
        /// </summary>
        public static Boolean DeleteSMS(String ids)
        {
            return DataUtil.Execute(CommondFactory.GenCommond(Commond.SERVICE_SMS, Commond.METHOD_DELETE_ONE_SMS, ids));
        }

        public static Boolean DeleteBox(int box)
        {
            return DataUtil.Execute(CommondFactory.GenCommond(Commond.SERVICE_SMS, Commond.METHOD_DELETE_SMS, box));
        }

        /// <summary>
        /// The phone sends body to every address, which go as one Array of Strings.
        /// </summary>
        public static Boolean SendSMS(String[] addresses, String body)
        {
            return DataUtil.Execute(CommondFactory.GenCommond(Commond.SERVICE_SMS, Commond.METHOD_SEND_SMS, addresses, body));
        }

        /// <summary>
        /// The phone writes its messages into a backup file that is then pulled into the folder
        /// path; the worker shows the pull's progress.
        /// </summary>
        public static Boolean Backup(String path, BackgroundWorker worker)
        {
            try
            {
                String remoteFile = DataUtil.ExecuteToString(CommondFactory.GenCommond(Commond.SERVICE_SMS, Commond.METHOD_BACKUP_SMS, null));
                if (String.IsNullOrEmpty(remoteFile))
                {
                    return false;
                }
                Directory.CreateDirectory(path);
                return FileService.PullFile(remoteFile, Path.Combine(path, remoteFile.Substring(remoteFile.LastIndexOf('/') + 1)), worker);
            }
            catch { }
            return false;
        }
    }
}
