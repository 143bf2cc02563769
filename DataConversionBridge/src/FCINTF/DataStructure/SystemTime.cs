using System;

namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// 统一的时间
    /// </summary>
    public class SystemTime
    {
        /// <summary>
        /// 年
        /// </summary>
        private ushort year;

        /// <summary>
        /// 年
        /// </summary>
        public ushort Year
        {
            // All fields are unchecked ushort values, so month 13 or day 0 can be stored. A new
            // instance has every field 0, which is not a valid date.
            get { return year; }
            set { year = value; }
        }

        /// <summary>
        /// 月
        /// </summary>
        private ushort month;

        /// <summary>
        /// 月
        /// </summary>
        public ushort Month
        {
            get { return month; }
            set { month = value; }
        }

        /// <summary>
        /// 周
        /// </summary>
        private ushort dayOfWeek;

        /// <summary>
        /// 周
        /// </summary>
        public ushort DayOfWeek
        {
            // DayOfWeek is stored separately and is never derived from Year, Month and Day, so it
            // can disagree with them.
            get { return dayOfWeek; }
            set { dayOfWeek = value; }
        }

        /// <summary>
        /// 日
        /// </summary>
        private ushort day;

        /// <summary>
        /// 日
        /// </summary>
        public ushort Day
        {
            get { return day; }
            set { day = value; }
        }

        /// <summary>
        /// 时
        /// </summary>
        private ushort hour;

        /// <summary>
        /// 时
        /// </summary>
        public ushort Hour
        {
            get { return hour; }
            set { hour = value; }
        }

        /// <summary>
        /// 分
        /// </summary>
        private ushort minute;

        /// <summary>
        /// 分
        /// </summary>
        public ushort Minute
        {
            get { return minute; }
            set { minute = value; }
        }

        /// <summary>
        /// 秒
        /// </summary>
        private ushort second;

        /// <summary>
        /// 秒
        /// </summary>
        public ushort Second
        {
            // Second accepts values above 59, because no clamp applies.
            get { return second; }
            set { second = value; }
        }

        /// <summary>
        /// 毫秒
        /// </summary>
        private ushort milliseconds;

        /// <summary>
        /// 毫秒
        /// </summary>
        public ushort Milliseconds
        {
            // As a ushort, Milliseconds holds 0 to 65535, wider than the 0 to 999 a millisecond
            // needs. No clamp applies.
            get { return milliseconds; }
            set { milliseconds = value; }
        }

    }
}
