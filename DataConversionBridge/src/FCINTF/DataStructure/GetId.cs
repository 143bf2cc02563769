/*
 * Identity result holding manufacturer, model and serial number strings. Each starts as
 * string.Empty, so it reads as non-null until a setter stores null.
 */
namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// 获取校准仪ID， {0116B83A-5B8E-4F39-84CE-E537D9770F02} APC2  {C8F5D9AC-4CE1-441C-9E52-7314C7ADB7EA} DPC2
    /// </summary>
    internal class GetId : AbsClsResult
    {
        private string calManufacturer = string.Empty;

        /// <summary>
        /// 制造商
        /// </summary>
        public string CalManufacturer
        {
            get { return calManufacturer; }
            set { calManufacturer = value; }
        }

        private string calModel = string.Empty;

        /// <summary>
        /// 型号
        /// </summary>
        public string CalModel
        {
            get { return calModel; }
            set { calModel = value; }
        }

        /// <summary>
        /// Stored as given, with no format check.
        /// </summary>
        private string calSerialNum = string.Empty;

        /// <summary>
        /// 序列号
        /// </summary>
        public string CalSerialNum
        {
            get { return calSerialNum; }
            set { calSerialNum = value; }
        }
    }
}
