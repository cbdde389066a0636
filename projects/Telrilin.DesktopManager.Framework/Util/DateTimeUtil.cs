using System;
using System.Globalization;

namespace Telrilin.DesktopManager.Framework.Util
{
    public class DateTimeUtil
    {
        public static DateTime DateFromUTCString(string UTCString)
        {
            DateTime date = GetDateTimeByString(UTCString, "yyyyMMddHHmmss");
            return TimeZoneInfo.ConvertTimeFromUtc(date, TimeZoneInfo.Local);
        }

        public static string UTCStringFromDate(DateTime dateTime)
        {
            return TimeZoneInfo.ConvertTimeToUtc(dateTime).ToString("yyyyMMddHHmmss");
        }

       

        public static DateTime GetDateTimeByString(string dateString, string format)
        {
            IFormatProvider provider = CultureInfo.InvariantCulture;
            try
            {
                return DateTime.ParseExact(dateString, format, provider);
            }
            catch (Exception)
            {
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Compare date include year, month, day, hour, minute and second
        /// </summary>
        /// <param name="date1">The parameter to specify datetime</param>
        /// <param name="date2">The parameter to specify datetime</param>
        /// <returns></returns>
        public static int CompareDateWithoutMilliSecond(DateTime date1, DateTime date2)
        {
            int result = date1.Year - date2.Year;
            if (result == 0)
            {
                result = date1.Month - date2.Month;
                if (result == 0)
                {
                    result = date1.Day - date2.Day;
                    if (result == 0)
                    {
                        result = date1.Hour - date2.Hour;
                        if (result == 0)
                        {
                            result = date1.Minute - date2.Minute;
                            if (result == 0)
                            {
                                result = date1.Second - date2.Second;
                            }
                        }
                    }
                }
            }
            if (result < 0) return -1;
            else if (result == 0) return 0;
            else return 1;
        }

        public static int ComputeDateDif(DateTime date1, DateTime date2)
        {
            TimeSpan timeSub = date1.Subtract(date2).Duration();
            return (int)(timeSub.TotalHours / 24);
        }
    }
}
