namespace Selbera.Comm.Data.Common
{
    /// <summary>
    /// 设备软件版本
    /// </summary>
    public class iVersion
    {
        public iVersion(int majorVersion, int minorVersion, int buildNumber, int revision)
        {
            MajorVersion = majorVersion;
            MinorVersion = minorVersion;
            BuildNumber = buildNumber;
            Revision = revision;
        }

        public int MajorVersion { get; set; }

        public int MinorVersion { get; set; }

        public int BuildNumber { get; set; }

        public int Revision { get; set; }

        public string Prefix { get; set; }

        public string Suffix { get; set; }

        /// <summary>
        /// 按主版本、次版本、生成号、修订号依次比较
        /// </summary>
        public static bool operator >=(iVersion left, iVersion right)
        {
            return Compare(left, right) >= 0;
        }

        public static bool operator <=(iVersion left, iVersion right)
        {
            return Compare(left, right) <= 0;
        }

        private static int Compare(iVersion left, iVersion right)
        {
            if (left == null || right == null)
            {
                return (left == null ? 0 : 1) - (right == null ? 0 : 1);
            }
            int[] a = { left.MajorVersion, left.MinorVersion, left.BuildNumber, left.Revision };
            int[] b = { right.MajorVersion, right.MinorVersion, right.BuildNumber, right.Revision };
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                {
                    return a[i].CompareTo(b[i]);
                }
            }
            return 0;
        }

        public override string ToString()
        {
            return string.Format("{0}{1}.{2}.{3}.{4}{5}", Prefix, MajorVersion, MinorVersion, BuildNumber, Revision, Suffix);
        }
    }
}
