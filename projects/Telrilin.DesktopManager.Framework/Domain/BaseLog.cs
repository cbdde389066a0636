using System;

namespace Telrilin.DesktopManager.Framework.Domain
{
    /// <summary>
    /// One logged error for the user to see: a numeric code, the message matched, and the step
    /// where it happened.
    /// </summary>
    public class BaseLog
    {
        private string code;
        private string msg;
        private string where;

        public BaseLog(string code, string msg, string where)
        {
            this.code = code;
            this.msg = msg;
            this.where = where;
        }

        /// <summary>
        /// 错误码
        /// </summary>
        public string Code
        {
            get { return code; }
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string Msg
        {
            get { return msg; }
        }

        /// <summary>
        /// 出错位置
        /// </summary>
        public string Where
        {
            get { return where; }
        }
    }
}
