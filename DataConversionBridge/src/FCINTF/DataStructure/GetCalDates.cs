/*
 * Holds two SystemTime values, for the last and next calibration dates, beside the inherited
 * Result status. Each is created on first read and then reused, so the getters never return null.
 * A fresh SystemTime has every field at zero.
 */
namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// 获取校准仪校准日期
    /// </summary>
    internal class GetCalDates : AbsClsResult
    {
        /// <summary>
        /// 上次校准日期
        /// </summary>
        private SystemTime lastCalDate;

        public SystemTime LastCalDate
        {
            get
            {
                // Because creation is lazy, writes such as LastCalDate.Year persist on the stored
                // object.
                if (lastCalDate == null)
                {
                    lastCalDate = new SystemTime();
                }
                return lastCalDate;
            }

            set
            {
                lastCalDate = value;
            }
        }

        /// <summary>
        /// 下次校准日期
        /// </summary>
        private SystemTime nextCalDate;

        /// <summary>
        /// 下次校准日期
        /// </summary>
        public SystemTime NextCalDate
        {
            get
            {
                if (nextCalDate == null)
                {
                    nextCalDate = new SystemTime();
                }
                return nextCalDate;
            }

            // Assigning null makes the next read build a new all-zero SystemTime.
            set
            {
                nextCalDate = value;
            }
        }
    }
}
