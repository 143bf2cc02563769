namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// LocationInCalibrator starts empty rather than null, so reading it before assignment yields
    /// empty text.
    /// </summary>
    internal class EnterFolder : AbsClsResult
    {
        /// <summary>
        /// tag存放位置
        /// </summary>
        private string locationInCalibrator = string.Empty;

        /// <summary>
        /// tag存放位置
        /// </summary>
        public string LocationInCalibrator
        {
            get
            {
                return locationInCalibrator;
            }

            set
            {
                locationInCalibrator = value;
            }
        }
    }
}
