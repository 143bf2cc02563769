/*
 * Session result holding an integer session id, an integer capabilities value, a CLSID string and
 * a port number, alongside the inherited Result status.
 */
namespace DataConversionBridge.FCINTF.DataStructure
{
    internal class Open : AbsClsResult
    {
        /// <summary>
        /// 计数
        /// </summary>
        private int lSessionId;

        /// <summary>
        /// 计数
        /// </summary>
        public int SessionId
        {
            get
            {
                return lSessionId;
            }

            set
            {
                lSessionId = value;
            }
        }

        /// <summary>
        /// 方法
        /// </summary>
        private int lCapabilities;

        /// <summary>
        /// Stored as a single int with no decoding in this class.
        /// </summary>
        public int Capabilities
        {
            get
            {
                return lCapabilities;
            }

            set
            {
                lCapabilities = value;
            }
        }

        /// <summary>
        /// Starts as string.Empty.
        /// </summary>
        private string cLSID = string.Empty;

        public string CLSID
        {
            get
            {
                return cLSID;
            }

            set
            {
                cLSID = value;
            }
        }

        /// <summary>
        /// Starts at int.MaxValue rather than 0, so an unassigned instance never reports port 0.
        /// </summary>
        private int portNumber = int.MaxValue;

        public int PortNumber
        {
            get
            {
                return portNumber;
            }

            set
            {
                portNumber = value;
            }
        }
    }
}
