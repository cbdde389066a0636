/*
 * Holds the integer codes used for recurrence rules: the kind of repeat, a bitmask of weekdays,
 * and which occurrence of a weekday in a month is meant. DateTimeUtil tests mask bits as 1 <<
 * (int)DayOfWeek and treats instance 5 as the last occurrence.
 */
using System;
using System.Runtime.InteropServices;


namespace Rallelia.Util
{
    /// <summary>
    /// 重复类型
    /// </summary>
    [Serializable, ComVisible(true)]
    public class RepeatType
    {
        public const int RepeatTypeNone = 0;
        public const int RepeatTypeDaily = 1;
        public const int RepeatTypeWeekly = 2;
        public const int RepeatTypeMonthly = 3;
        public const int RepeatTypeYearly = 4;
        public const int RepeatTypeMonthNth = 5;
        public const int RepeatTypeYearNth = 6;
    }

    /// <summary>
    /// 重发掩码
    /// </summary>
    [Serializable, ComVisible(true)]
    public class DayOfWeekMask
    {
        /// <summary>
        /// Bit n stands for weekday n with Sunday as 0, so a DateTime's day maps to its bit as 1
        /// &lt;&lt; (int)date.DayOfWeek.
        /// </summary>
        public const int DayOfWeekMaskSunday = 0x01;
        public const int DayOfWeekMaskMonday = 0x02;
        public const int DayOfWeekMaskTuesday = 0x04;
        public const int DayOfWeekMaskWednesday = 0x08;
        public const int DayOfWeekMaskThursday = 0x10;
        public const int DayOfWeekMaskFriday = 0x20;
        public const int DayOfWeekMaskSaturday = 0x40;
        /// <summary>
        /// Combined masks: Monday to Friday is 0x02|0x04|0x08|0x10|0x20 = 0x3E, Sunday plus
        /// Saturday is 0x01|0x40 = 0x41, and all seven bits give 0x7F (127), which getDay4Month
        /// treats as any day.
        /// </summary>
        public const int DayOfWeekMaskWeekday = 0x3E;
        public const int DayOfWeekMaskWeekendDay = 0x41;
        public const int DayOfWeekMaskDay = 0x7f;
    }

    /// <summary>
    /// 个例
    /// </summary>
    [Serializable, ComVisible(true)]
    public class Instance
    {
        /// <summary>
        /// INSTANCE_LAST (5) is resolved by a backward search from the month's end, not as a fifth
        /// forward occurrence.
        /// </summary>
        public const int INSTANCE_FIRST = 1;
        public const int INSTANCE_SECOND = 2;
        public const int INSTANCE_THIRD = 3;
        public const int INSTANCE_FOURTH = 4;
        public const int INSTANCE_LAST = 5;
    }
}
