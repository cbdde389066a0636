/*
 * Client side of the shared-memory contact protocol. Each call writes a
 * HEAD-and-operation-prefixed request into the named block, waits in ReadNext for the count to
 * reach 2, then takes the reply from the last occurrence of the expected prefix. A reply identical
 * to the request means nothing answered, and a bare prefix means the server had no result. Init
 * opens the block lazily before most calls and leaves memory null if it cannot. The status ref
 * parameter reports where a query stopped, using the Constant STATUS and RESULT values.
 */
using System.Collections.Generic;
using System.Text;
using Innovation.Memory;
using Microsoft.Win32.SafeHandles;
using System.Threading;

namespace Innovation.WelveVo.Client
{
    public class RDOClient
    {
        /// <summary>
        /// Null until Init succeeds; a failed Init leaves it null so the next call tries again.
        /// </summary>
        private ShareMemory memory = null;
        public RDOClient()
        {
            Init();
        }

        private void Init()
        {
            // A block is only built when none is held, so once opened it is reused by every call.
            if (memory == null)
            {
                memory = new ShareMemory();
                if (!(memory.Init(Constant.MEM_CONTACT_NAME, Constant.m_memSize) == 0))
                {
                    memory = null;
                }
            }
        }

        #region Query Resource
        public int GetContactCount(string folderName, ref int status)
        {
            int count = 0;
            // Status stays STATUS_START on success and changes only when the block is missing or
            // no reply came.
            status = Constant.STATUS_START;
            Init();
            if (memory == null)
            {
                status = Constant.STATUS_AFTER_REQUEST;
                return count;
            }
            // Example: folder Contacts gives the request honey#:Q1:Contacts, and a reply
            // honey#:Q1:42 yields 42.
            string s = Constant.HEAD + Constant.OP_QUERY_NUM;
            string sresult = s + folderName;
            int rescode = memory.ClearAndWrite(sresult);
            string mem = ReadNext();
            // Drops any text before the last Q1: prefix. Without the prefix the reply becomes
            // empty, which fails both checks below and returns 0.
            mem = mem.LastIndexOf(s) < 0 ? "" : mem.Substring(mem.LastIndexOf(s));
            // The block still holding the request means ReadNext stopped waiting before a reply
            // arrived.
            if (mem.Equals(sresult))
            {
                status = Constant.STATUS_AFTER_REPONSE;
                return count;
            }
            sresult = mem;
            if (sresult.StartsWith(s))
            {
                sresult = sresult.Substring(s.Length);
                try
                {
                    // A non-numeric reply leaves count at 0, the same as an empty folder.
                    int.TryParse(sresult, out count);
                }
                catch
                {

                }
            }
            return count;
        }

        /// <summary>
        /// Fetches one contact by index with up to 10 counted attempts and returns null after the
        /// tenth. Status ends at STATUS_START if an item was parsed; otherwise it keeps the last
        /// failure status.
        /// </summary>
        public RDOContactItem GetContactItem(string folderName, ref int status, int index)
        {
            RDOContactItem item = null;
            int count = 0;
            string s = Constant.HEAD + Constant.OP_QUERY_CONTACT;
            while (count < 10)
            {
                string sresult = s + index.ToString();
                try
                {
                    // RESULT_NO_ANSWER from the write counts as one failure, and the block is
                    // cleared before the next attempt.
                    int resCode = memory.ClearAndWrite(sresult);
                    if (resCode == Constant.RESULT_NO_ANSWER)
                    {
                        count++;
                        status = Constant.RESULT_OUTFLOW_ERROR;
                        memory.Clear();
                        continue;
                    }
                    string mem = ReadNext();
                    // If the QC1: prefix is absent, LastIndexOf returns -1 and Substring throws;
                    // the catch below counts that as one failure.
                    mem = mem.Substring(mem.LastIndexOf(s));
                    if (mem.Equals(sresult))
                    {
                        count++;
                        status = Constant.STATUS_AFTER_REPONSE;
                        continue;
                    }
                    sresult = mem;
                    // A reply with nothing after the prefix, such as a failed lookup on the
                    // server, or an item that cannot be parsed, also counts once. The loop ends only on
                    // a parsed item or after 10 counted failures.
                    if (sresult.StartsWith(s) && sresult.Length > s.Length)
                    {
                        item = RDOContactItem.ToRDOSession(sresult.Substring(s.Length));
                        if (item != null)
                            break;
                    }
                    count++;
                }
                catch
                {
                    count++;
                }
            }
            if (count < 10)
            {
                status = Constant.STATUS_START;
            }
            return item;
        }

        /// <summary>
        /// Gets the count with a Q1: request, then fetches contacts 0 to count minus 1 with QC1:
        /// requests. failTime is shared by the whole listing, so 10 failures in total, not per
        /// item, end it and return a partial list. Returns null when the block cannot be opened, no
        /// count reply arrives, the count does not parse, or an exception escapes.
        /// </summary>
        public List<RDOContactItem> Query(string folderName, ref int status)
        {
            status = Constant.STATUS_START;
            Init();
            if (memory == null)
            {
                status = Constant.STATUS_AFTER_REQUEST;
                return null;
            }
            string s = Constant.HEAD + Constant.OP_QUERY_NUM;
            string sresult = s + folderName;
            int rescode = memory.ClearAndWrite(sresult);
            string mem = ReadNext();
            mem = mem.LastIndexOf(s) < 0 ? "" : mem.Substring(mem.LastIndexOf(s));
            if (mem.Equals(sresult))
            {
                status = Constant.STATUS_AFTER_REPONSE;
                return null;
            }
            sresult = mem;
            if (sresult.StartsWith(s))
            {
                sresult = sresult.Substring(s.Length);
                try
                {
                    int count = 0;
                    if (int.TryParse(sresult, out count))
                    {
                        int index = 0, failTime = 0;
                        List<RDOContactItem> items = new List<RDOContactItem>();
                        s = Constant.HEAD + Constant.OP_QUERY_CONTACT;
                        while (index < count && failTime < 10)
                        {
                            sresult = s + index.ToString();
                            rescode = memory.ClearAndWrite(sresult);
                            if (rescode == Constant.RESULT_NO_ANSWER)
                            {
                                failTime++;
                                status = Constant.RESULT_OUTFLOW_ERROR;
                                memory.Clear();
                                continue;
                            }
                            mem = ReadNext();
                            // Without the QC1: prefix this throws, which leaves through the outer
                            // catch and returns null, so items already read are not returned.
                            mem = mem.Substring(mem.LastIndexOf(s));
                            if (mem.Equals(sresult))
                            {
                                failTime++;
                                status = Constant.STATUS_AFTER_REPONSE;
                                continue;
                            }
                            sresult = mem;
                            if (sresult.StartsWith(s) && sresult.Length > s.Length)
                            {
                                RDOContactItem item = RDOContactItem.ToRDOSession(sresult.Substring(s.Length));
                                if (item != null)
                                {
                                    items.Add(item);
                                    index++;
                                    // index advances only on a parsed item, so a failed index is
                                    // requested again. Example: count 3 reads indexes 0, 1 and 2.
                                    continue;
                                }
                            }
                            failTime++;
                        }
                        if (failTime < 10)
                            status = Constant.STATUS_START;
                        return items;
                    }
                }
                catch
                {

                }
            }
            return null;
        }

        /// <summary>
        /// Returns the text the server sent after C2:. It returns an empty string when there was no
        /// reply, only a bare prefix, or the word false.
        /// </summary>
        public string Create(RDOContactItem item)
        {
            string result = "";
            string start = Constant.HEAD + Constant.OP_CREATE;
            string res = WriteAndRead(RDOContactItem.ToTheString(item), start);
            if (string.IsNullOrEmpty(res) || res.Equals(start))
            {
                return result;
            }
            string sresult = res;
            if (sresult.StartsWith(start) && sresult.Length > start.Length)
            {
                result = sresult.Substring(start.Length);
            }
            if ("false".Equals(result))
            {
                result = "";
            }
            return result;
        }

        /// <summary>
        /// Save and Delete both expect true or false after their prefix.
        /// </summary>
        public bool Save(RDOContactItem item)
        {
            return DoRDOContactItem(item, Constant.HEAD + Constant.OP_SAVE);
        }

        public bool Delete(string entryId)
        {
            return DoRDOContactItem(entryId, Constant.HEAD + Constant.OP_DELETE);
        }

        public void Close()
        {
            if (memory != null)
                memory.Close();
        }
        #endregion

        #region private method

        private bool DoRDOContactItem(RDOContactItem item, string start)
        {
            return DoRDOContactItem(RDOContactItem.ToTheString(item), start);
        }

        /// <summary>
        /// Returns false for an empty reply, a bare prefix, or text that bool.TryParse rejects;
        /// only a parsed true gives true.
        /// </summary>
        private bool DoRDOContactItem(string description, string start)
        {
            bool result = false;
            string res = WriteAndRead(description, start);
            if (res.Equals(start))
            {
                return result;
            }
            string sresult = res;
            try
            {
                if (sresult.StartsWith(start) && sresult.Length > start.Length)
                {
                    bool.TryParse(sresult.Substring(start.Length), out result);
                }
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Sends start plus descrip and returns the reply from the last occurrence of start. It
        /// returns an empty string when the block cannot be opened or the prefix is missing.
        /// </summary>
        private string WriteAndRead(string descrip, string start)
        {
            Init();
            if (memory == null)
            {
                return "";
            }
            string s = start + descrip;
            int rescode = memory.ClearAndWrite(s);
            string mem = ReadNext();
            int idx = mem.LastIndexOf(start);
            if (idx < 0)
            {
                return "";
            }
            return mem.Substring(idx);
        }

        /// <summary>
        /// Polls GetCount every 10 ms, up to about 2000 times (roughly 20 seconds), waiting for 2.
        /// It then reads the block whatever the count, so after a timeout callers get whatever the
        /// block holds and recognise an unanswered request by comparing.
        /// </summary>
        private string ReadNext()
        {
            int rc = memory.GetCount();
            int j = 0;
            while (rc != 2 && (j++) < 2000)
            {
                rc = memory.GetCount();
                Thread.Sleep(10);
            }
            int len = memory.GetLength();
            byte[] bbuf = new byte[len];
            memory.Read(ref bbuf);
            return UTF8Encoding.UTF8.GetString(bbuf);
        }
        #endregion
    }
}
