/*
 * Static call log operations. Each builds a command string with CommondFactory from the call log
 * service id, a method id and an argument array, then hands it to DataUtil. Listing deserializes
 * the reply into CallLog objects and returns null on any exception. The delete methods return
 * DataUtil.Execute's result and let exceptions propagate.
 */
using System;
using System.Collections.Generic;
using Telrilin.DesktopManager.Framework.Util;
using Telrilin.DesktopManager.Framework.Command;


namespace Telrilin.DesktopManager.Framework.Service
{
    public class CallLogService
    {
        /// <summary>
        /// Call type codes; DeleteCallLogs takes a type code as its argument.
        /// </summary>
        public static readonly int MISSED_TYPE = 3;
        public static readonly int INCOMING_TYPE = 1;
        public static readonly int OUTGOING_TYPE = 2;
        public static readonly int ALL_TYPE = 0;

        public static IList<Domain.CallLog> GetAllCallLog()
        {
            try
            {
                String stringCommond = CommondFactory.GenCommond(Commond.SERVICE_CALLLOG, Commond.METHOD_GET_ALL_CALLLOG_LIST, null);
                // The target type is passed by its full name string for DataUtil to deserialize.
                return Util.DataUtil.getObjects<Domain.CallLog>(stringCommond, typeof(Domain.CallLog).ToString());
            }
            catch (Exception)
            {
                // Callers must expect null on any failure, not an exception.
                return null;
            }
        }

        public static Boolean DeleteCallLog(int id)
        {

            String stringCommond = CommondFactory.GenCommond(Commond.SERVICE_CALLLOG, Commond.METHOD_DELETE_ONE_CALLLOG, new object[] { id });
            return RevMessage(stringCommond);
        }

        /// <summary>
        /// Uses the same method id as the int overload; only the argument type differs, a where
        /// string instead of an id.
        /// </summary>
        public static Boolean DeleteCallLog(String where)
        {

            String stringCommond = CommondFactory.GenCommond(Commond.SERVICE_CALLLOG, Commond.METHOD_DELETE_ONE_CALLLOG, new object[] { where });
            return RevMessage(stringCommond);
        }

        public static Boolean DeleteAllCallLog()
        {

            String stringCommond = CommondFactory.GenCommond(Commond.SERVICE_CALLLOG, Commond.METHOD_DELETE_ALL_CALLLOG, null);
            return RevMessage(stringCommond);
        }

        public static Boolean DeleteCallLogs(int type)
        {

            String stringCommond = CommondFactory.GenCommond(Commond.SERVICE_CALLLOG, Commond.METHOD_DELETE_CALLLOGS, new object[] { type });
            return RevMessage(stringCommond);
        }

        /// <summary>
        /// True or false comes straight from DataUtil.Execute; nothing here interprets the reply.
        /// </summary>
        private static Boolean RevMessage(String commondStr)
        {
            return DataUtil.Execute(commondStr);
        }
    }
}
