/*
 * Supplies the date arithmetic behind recurring events: comparisons that ignore parts of a time,
 * month lengths, UTC string conversion, and move2Next* steps that advance a DateInfo by days,
 * weeks, months or years. DateInfo is a plain year/month/day/weekday record; getDateInfo builds
 * one from a DateTime, and each move method returns a new DateInfo without altering its input. The
 * month and year Nth variants call getDay4Month, which finds the Nth or last day matching a
 * weekday mask using the DayOfWeekMask and Instance codes. Some methods return fallbacks instead
 * of throwing: DateTime.Now on a bad parse, null for an unmatched time zone.
 */
using System;
using System.Globalization;
using System.Collections.ObjectModel;
using System.Linq;

namespace Rallelia.Util
{
    #region DateTime utils
    /// <summary>
    /// 日期时间工具类
    /// </summary>
    public class DateTimeUtil
    {
        #region properties

        /// <summary>
        /// 无效时间
        /// </summary>
        public static DateTime NoDate
        {
            // A new value is built on each read; its year 4501 is past the 4000 threshold that
            // IsNoDate checks.
            get { return new DateTime(4501, 1, 1); }
        }

        private static DateTime maxDate = new DateTime(4000, 1, 1);
        public static DateTime MaxDate
        {
            get { return maxDate; }
        }
        private static DateTime minDate = new DateTime(1900, 1, 1);
        public static DateTime MinDate
        {
            get { return minDate; }
        }

        public static bool IsNoDate(DateTime date)
        {
            // Any year from 4000 up counts, so both MaxDate (year 4000) and NoDate (year 4501) are
            // reported as no date.
            if (date.Year >= 4000)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 时区的集合
        /// </summary>
        private static ReadOnlyCollection<TimeZoneInfo> timeZoneInfos = TimeZoneInfo.GetSystemTimeZones();
        public static ReadOnlyCollection<TimeZoneInfo> TimeZoneInfos
        {
            get { return timeZoneInfos; }
        }

        #endregion properties

        #region functions
        /// <summary>
        /// 依靠时区的名字返回timeZoneInfo
        /// </summary>
        /// <param name="timeZoneString"></param>
        /// <returns></returns>
        public static TimeZoneInfo getTimeZoneInfoByString(string timeZoneString)
        {
            // Only the text after the last '/' is matched, so "Asia/Shanghai" is searched as
            // "Shanghai"; a string without '/' is used whole.
            string replace = timeZoneString;

            //split the timezone
            if (replace.Contains('/'))
            {
                string[] parts = replace.Split("/".ToCharArray());
                replace = parts[parts.Length - 1];
            }
            //compare
            foreach (TimeZoneInfo timeZoneinfo in timeZoneInfos)
            {
                // A case-sensitive substring test on the display name; the first zone in
                // GetSystemTimeZones order that contains the text is returned, and null when none
                // does.
                if (timeZoneinfo.DisplayName.Contains(replace))
                {
                    return timeZoneinfo;
                }
            }
            return null;
        }

        /// <summary>
        /// 依靠字符串返回DateTime
        /// </summary>
        /// <param name="dateString"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public static DateTime getDateTimeByString(string dateString, string format)
        {
            CultureInfo invariantCulture = CultureInfo.InvariantCulture;
            // Parsing uses the invariant culture and must match the format exactly; any failure,
            // including a null string, returns the current local time instead of throwing.
            try
            {
                return DateTime.ParseExact(dateString, format, invariantCulture);
            }
            catch (Exception)
            {
                return DateTime.Now;
            }

        }

        /// <summary>
        /// 比较日期的大小（忽略时间）
        /// </summary>
        /// <param name="date1"></param>
        /// <param name="date2"></param>
        /// <returns></returns>
        public static int CompareDateIgnoreTime(DateTime date1, DateTime date2)
        {
            int diff;

            // Fields are compared from year down to day, stopping at the first difference, and
            // that difference is reduced to its sign. Example: the same day at 23:00 and at 01:00
            // gives 0; 1 February against 31 January of the same year gives a month difference of
            // 1 and returns 1.
            diff = date1.Year - date2.Year;
            if (diff == 0)
            {
                diff = date1.Month - date2.Month;
                if (diff == 0)
                {
                    diff = date1.Day - date2.Day;
                }
            }

            if (diff < 0) return -1;
            else if (diff == 0) return 0;
            else return 1;
        }

        /// <summary>
        ///  比较时间大小(忽略毫秒)
        /// </summary>
        /// <param name="date1"></param>
        /// <param name="date2"></param>
        /// <returns></returns>
        public static int CompareDateTimeIgnoreMillisecond(DateTime date1, DateTime date2)
        {
            int diff;

            // Same cascade carried through hour, minute and second, so two times within the same
            // second compare equal whatever their milliseconds.
            diff = date1.Year - date2.Year;
            if (diff == 0)
            {
                diff = date1.Month - date2.Month;
                if (diff == 0)
                {
                    diff = date1.Day - date2.Day;
                    if (diff == 0)
                    {
                        diff = date1.Hour - date2.Hour;
                        if (diff == 0)
                        {
                            diff = date1.Minute - date2.Minute;
                            if (diff == 0)
                            {
                                diff = date1.Second - date2.Second;
                            }
                        }
                    }
                }
            }

            if (diff < 0) return -1;
            else if (diff == 0) return 0;
            else return 1;
        }

        /// <summary>
        /// 计算两个时间差,单位分钟
        /// </summary>
        /// <param name="date1">开始时间</param>
        /// <param name="date2">结束时间</param>
        /// <returns></returns>
        public static int ComputeMinuteSpan(DateTime date1, DateTime date2)
        {
            // Computes date1 minus date2, so the result is positive when date1 is later; the cast
            // truncates toward zero, e.g. 90.9 minutes gives 90 and -1.5 gives -1.
            return (int)date1.Subtract(date2).TotalMinutes;
        }


        /// <summary>
        /// 根据年跟月计算月份的天数
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <returns></returns>
        public static int getDaysOfMonthByYear(int year, int month)
        {
            // February follows the Gregorian leap rule shared with isLeapYear: 2000 gives 29, 1900
            // gives 28. Any month not listed, including values outside 1-12, falls to the default
            // of 30.
            switch (month)
            {
                case 1:
                case 3:
                case 5:
                case 7:
                case 8:
                case 10:
                case 12:
                    return 31;
                case 2:
                    if (year % 400 == 0 || (year % 4 == 0 && year % 100 != 0))
                    {
                        return 29;
                    }
                    else return 28;
                default:
                    return 30;
            }
        }

        
        /// <summary>
        /// DateInfo比较函数
        /// </summary>
        /// <param name="di1"></param>
        /// <param name="di2"></param>
        /// <returns></returns>
        public static int myCompareDateInfo(DateInfo di1, DateInfo di2)
        {
            // Orders by year, then month, then day and returns -1, 0 or 1; dayOfWeek is not
            // compared, so two DateInfo values for the same date are equal whatever their weekday
            // fields hold.
            if (di1.year == di2.year)
            {
                if (di1.monthOfYear == di2.monthOfYear)
                {
                    if (di1.dayOfMonth == di2.dayOfMonth)
                    {
                        return 0;
                    }
                    else if (di1.dayOfMonth > di2.dayOfMonth)
                    {
                        return 1;
                    }
                    return -1;
                }
                else if (di1.monthOfYear > di2.monthOfYear)
                {
                    return 1;
                }
                return -1;
            }
            else if (di1.year > di2.year)
            {
                return 1;
            }
            return -1;
        }

        /// <summary>
        /// 返回年月日的dateInfo
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static DateInfo getDateInfo(DateTime dateTime)
        {
            // The weekday is stored as its DayOfWeek number, Sunday = 0, matching the bit
            // positions of DayOfWeekMask.
            DateInfo di = new DateInfo();
            di.year = dateTime.Year;
            di.monthOfYear = dateTime.Month;
            di.dayOfMonth = dateTime.Day;
            di.dayOfWeek = (int)dateTime.DayOfWeek;
            return di;
        }

        /// <summary>
        /// 查询当月选择周几为几号
        /// </summary>
        /// <param name="di"></param>
        /// <param name="instance"></param>
        /// <param name="dayOfWeekMask"></param>
        /// <returns></returns>
        private static int getDay4Month(DateInfo di, int instance, int dayOfWeekMask)
        {
            // Mask 127 lets every day qualify, so occurrence N is simply day N and the last
            // occurrence is the month's final day; any other instance throws.
            if (dayOfWeekMask == 127)
            {
                switch (instance)
                {
                    case 1: return 1;
                    case 2: return 2;
                    case 3: return 3;
                    case 4: return 4;
                    case 5: return getDaysOfMonthByYear(di.year, di.monthOfYear);
                    default: throw new NotSupportedException("Exception in getDay4Month:Not supported instance:" + instance);
                }
            }
            else if (instance != Instance.INSTANCE_LAST)
            {
                // Forward scan for the other instances: start at day 1 with its weekday, step one
                // day at a time wrapping the weekday from 6 back to 0, and count days whose bit is
                // set until the count equals instance. Example: Monday mask 0x02, instance 2, in a
                // month whose 1st is a Wednesday (3): Mondays fall on the 6th and 13th, so 13 is
                // returned.
                DateTime date = new DateTime(di.year, di.monthOfYear, 1);//当月的第一天
                int dayOfWeek = (int)date.DayOfWeek;
                int mask = 1 << dayOfWeek;
                int day = 1;

                int totalDayOfMonth = getDaysOfMonthByYear(di.year, di.monthOfYear);
                int instanceCounter = 0;

                // Day 1 is tested before the loop, so the loop only covers days 2 to the month's
                // length.
                if ((mask & dayOfWeekMask) > 0)
                {
                    instanceCounter++;
                    if (instanceCounter == instance)
                    {
                        return day;
                    }
                }
                for (int i = 1; i < totalDayOfMonth; i++)
                {
                    day++;
                    dayOfWeek++;

                    if (dayOfWeek > 6)
                    {
                        dayOfWeek = 0;
                    }

                    mask = 1 << dayOfWeek;

                    if ((mask & dayOfWeekMask) > 0)
                    {
                        instanceCounter++;
                        if (instanceCounter == instance)
                        {
                            return day;
                        }
                    }
                }
            }
            else 
            {
                // The last occurrence is found by scanning backward from the month's final day,
                // wrapping the weekday from 0 to 6, and returning the first match. Example: last
                // Friday of a 31-day month ending on a Sunday: 31 is Sunday, 30 Saturday, 29
                // Friday, so 29.
                int totalDayOfMonth = getDaysOfMonthByYear(di.year, di.monthOfYear);
                //当月的最后一天
                DateTime date = new DateTime(di.year, di.monthOfYear, totalDayOfMonth);
                int dayOfWeek = (int)date.DayOfWeek;
                int mask = 1 << dayOfWeek;
                int day = totalDayOfMonth;
                if ((mask & dayOfWeekMask) > 0)
                {
                    return day;
                }
                for (int i = totalDayOfMonth - 1; i > 0; i--)
                {
                    day--;
                    dayOfWeek--;

                    if (dayOfWeek < 0)
                    {
                        dayOfWeek = 6;
                    }

                    mask = 1 << dayOfWeek;

                    if ((mask & dayOfWeekMask) > 0)
                    {
                        return day;
                    }
                }
            }
            // Reached for masks other than 127 when no day matches, as with mask 0, or when the
            // instance never equals the running count, such as 0 or 6.
            return -1;
        }

        /// <summary>
        /// 忽略时间计算第N天之后的date
        /// </summary>
        /// <param name="di"></param>
        /// <param name="interval"></param>
        /// <returns></returns>
        public static DateInfo move2NextDay(DateInfo di, int interval)
        {
            DateInfo di2 = new DateInfo();
            int go2year, go2month, go2day;

            go2year = di.year;
            go2month = di.monthOfYear;
            go2day = di.dayOfMonth;
            // The interval is added to the day number and the overflow is carried month by month,
            // each step subtracting the current month's length. Example: day 30 of a 31-day
            // January plus 5 gives 35, minus 31 gives 4 February. The returned DateInfo carries
            // only year, month and day.
            go2day += interval;

            //当月的总天数
            int totalday = getDaysOfMonthByYear(go2year, go2month);
            while (go2day > totalday)
            {
                go2day -= totalday;
                go2month++;
                // Passing December wraps to January of the next year.
                if (go2month > 12)
                {
                    go2month -= 12;
                    go2year++;
                }
                totalday = getDaysOfMonthByYear(go2year, go2month);
            }

            di2.year = go2year;
            di2.monthOfYear = go2month;
            di2.dayOfMonth = go2day;

            return di2;
        }

        /// <summary>
        /// 计算所有的周几的时间
        /// </summary>
        /// <param name="di"></param>
        /// <param name="interval"></param>
        /// <param name="dayOfWeekMask"></param>
        /// <returns></returns>
        public static DateInfo move2NextWeekDay(DateInfo di, int interval, int dayOfWeekMask)
        {
            int go2day = di.dayOfMonth;
            //计算目标的周的天数
            int days = 7 * interval;
            int dow = di.dayOfWeek;
            int mask = 1 << dow;

            // True when the mask holds no day other than the current weekday (or is 0); then the
            // date moves straight forward by 7 × interval days and the weekday stays the same.
            if ((mask | dayOfWeekMask) == mask)
            {
                go2day += days;
            }
            else
            {
                // Otherwise the scan steps day by day to the next weekday allowed by the mask,
                // bounded by 7 × interval steps. Example: interval 2 (14 days), start on Friday
                // the 10th, mask Monday|Friday (0x22): the 11th is Saturday, the 12th wraps to
                // Sunday and jumps 7 days to the 19th, then the 20th is a Monday and the scan
                // stops there.
                for (int i = 0; i < days; i++)
                {
                    go2day++;
                    dow++;
                    if (dow > 6)
                    {
                        dow = 0;
                        // Crossing into Sunday starts a new week, so interval-1 further weeks are
                        // skipped; i is advanced by the same amount to keep the step limit in line
                        // with the days added.
                        go2day += days - 7;
                        i += days - 7;
                    }
                    mask = 1 << dow;
                    if ((mask & dayOfWeekMask) > 0)
                    {
                        break;
                    }
                }
            }

            DateInfo di2 = new DateInfo();
            int go2year, go2month, go2day2;

            go2year = di.year;
            go2month = di.monthOfYear;
            go2day2 = go2day;

            // Same month and year carry as move2NextDay, but here the result also keeps the
            // weekday reached by the scan.
            int totalday = getDaysOfMonthByYear(go2year, go2month);
            while (go2day2 > totalday)
            {
                go2day2 -= totalday;
                go2month++;
                if (go2month > 12)
                {
                    go2month -= 12;
                    go2year++;
                }
                totalday = getDaysOfMonthByYear(go2year, go2month);
            }


            di2.year = go2year;
            di2.monthOfYear = go2month;
            di2.dayOfMonth = go2day2;
            di2.dayOfWeek = dow;
            return di2;
        }


        /// <summary>
        /// 计算下个月同一天的日期
        /// </summary>
        /// <param name="di"></param>
        /// <param name="interval"></param>
        /// <returns></returns>
        public static DateInfo move2NextMonth(DateInfo di, int interval)
        {
            DateInfo di2 = new DateInfo();
            int go2year, go2month;

            go2year = di.year;
            go2month = di.monthOfYear;
            // Only the month changes and the day is copied unchanged, so day 31 moved into a
            // 30-day month stays 31 until DateInfo.checkDate clamps it.
            go2month += interval;
            while (go2month > 12)
            {
                go2month -= 12;
                go2year++;
            }
            di2.year = go2year;
            di2.monthOfYear = go2month;
            di2.dayOfMonth = di.dayOfMonth;

            return di2;
        }

        /// <summary>
        /// 对应的某月周几为几号
        /// </summary>
        /// <param name="di"></param>
        /// <param name="interval"></param>
        /// <param name="instance"></param>
        /// <param name="dayOfWeekMask"></param>
        /// <returns></returns>
        public static DateInfo move2NextMonthNth(DateInfo di, int interval, int instance, int dayOfWeekMask)
        {
            DateInfo di2 = new DateInfo();
            int go2year, go2month;

            go2year = di.year;
            go2month = di.monthOfYear;
            go2month += interval;//计算去往的月份
            while (go2month > 12)
            {
                go2month -= 12;
                go2year++;
            }
            di2.year = go2year;
            di2.monthOfYear = go2month;
            // The month is carried as in move2NextMonth, then getDay4Month resolves the day within
            // the target month, so the day can be -1 when no day there matches.
            di2.dayOfMonth = getDay4Month(di2, instance, dayOfWeekMask);

            return di2;
        }


        /// <summary>
        /// 同一个月相对日期换年
        /// </summary>
        /// <param name="di"></param>
        /// <param name="interval"></param>
        /// <returns></returns>
        public static DateInfo move2NextYear(DateInfo di, int interval)
        {
            DateInfo di2 = new DateInfo();
            // Month and day are copied, so 29 February moved by one year stays 29 February until
            // checkDate clamps it to 28.
            int tempYear = di.year + interval;

            di2.year = tempYear;
            di2.monthOfYear = di.monthOfYear;
            di2.dayOfMonth = di.dayOfMonth;

            return di2;
        }

        /// <summary>
        /// 该年的干周几为几号
        /// </summary>
        /// <param name="di"></param>
        /// <param name="interval"></param>
        /// <param name="month"></param>
        /// <param name="instance"></param>
        /// <param name="dayOfWeekMask"></param>
        /// <returns></returns>
        public static DateInfo move2NextYearNth(DateInfo di, int interval, int month, int instance, int dayOfWeekMask)
        {
            DateInfo di2 = new DateInfo();
            int tempYear = di.year + interval;

            di2.year = tempYear;
            // The month comes from the parameter, not from di, and the day is resolved by
            // getDay4Month in that month of the target year.
            di2.monthOfYear = month;
            di2.dayOfMonth = getDay4Month(di2, instance, dayOfWeekMask);

            return di2;
        }

        private static string removeSpace(string s)
        {
            String retStr = "";
            // Copies every character except the ASCII space; tabs and other whitespace are kept.
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != ' ')
                {
                    retStr = retStr + s[i];
                }
            }
            return retStr;
        }

        /// <summary>
        /// 得到一个可以用来查询的date
        /// </summary>
        /// <param name="UTCString"></param>
        /// <returns></returns>
        public static DateTime dateFromUTCString(string UTCString)
        {
            // A parse failure falls back to DateTime.Now, which is already local and is returned
            // as is.
            DateTime dt = getDateTimeByString(UTCString, "yyyyMMdd'T'HHmmss'Z'");
            //取出的时间是utc时间，需要加上时区时间

            return dt.Kind == DateTimeKind.Local ? dt : TimeZoneInfo.ConvertTimeFromUtc(dt, TimeZoneInfo.Local);
        }

        /// <summary>
        /// 输出完整的时间(UTC)
        /// 比如: 20150126T033744Z
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static string UTCStringFromDate(DateTime dateTime)
        {
            // ConvertTimeToUtc treats a Local or Unspecified value as local time and leaves a Utc
            // value as it is; the format then writes a literal T between date and time and a
            // literal Z at the end.
            DateTime dt = TimeZoneInfo.ConvertTimeToUtc(dateTime);
            return dt.ToString("yyyyMMdd'T'HHmmss'Z'");
        }

        /// <summary>
        /// 是否是闰年
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public static bool isLeapYear(int year)
        {
            // Divisible by 4, except century years not divisible by 400: 1900 is not a leap year,
            // 2000 is.
            return (year % 400 == 0 || (year % 4 == 0 && year % 100 != 0));
        }
        #endregion functions


    }
    #endregion DateTime utils

    /// <summary>
    /// 日期信息
    /// </summary>
    public class DateInfo
    {
        /// <summary>
        /// Plain public fields; dayOfWeek uses Sunday = 0 and is filled by getDateInfo and
        /// move2NextWeekDay but not by the other move methods.
        /// </summary>
        public int year;
        public int monthOfYear;
        public int dayOfMonth;
        public int dayOfWeek;

        /// <summary>
        /// 检查月份的合法性
        /// 按照月修正日期
        /// </summary>
        public void checkDate()
        {
            // Clamps only a day that is too large for its month, e.g. 31 in April becomes 30 and
            // 30 in February becomes 28 or 29; days below 1 and months outside 1-12 are left
            // unchanged.
            switch (monthOfYear)
            {
                case 1:
                case 3:
                case 5:
                case 7:
                case 8:
                case 10:
                case 12:
                    dayOfMonth = dayOfMonth > 31 ? 31 : dayOfMonth;
                    break;
                case 4:
                case 6:
                case 9:
                case 11:
                    dayOfMonth = dayOfMonth > 30 ? 30 : dayOfMonth;
                    break;
                case 2:
                    if (dayOfMonth > 28)
                    {
                        if (DateTimeUtil.isLeapYear(year))
                        {
                            dayOfMonth = 29;
                        }
                        else dayOfMonth = 28;
                    }
                    break;
                default: break;
            }
        }

        /// <summary>
        /// 克隆一个自己
        /// </summary>
        /// <returns></returns>
        public DateInfo clone()
        {
            // A field-by-field copy; all fields are ints, so the clone shares no state with the
            // original.
            DateInfo clone = new DateInfo();
            clone.year = year;
            clone.monthOfYear = monthOfYear;
            clone.dayOfMonth = dayOfMonth;
            clone.dayOfWeek = dayOfWeek;

            return clone;
        }
    }


}
