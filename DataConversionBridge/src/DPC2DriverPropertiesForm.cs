namespace DataConversionBridge
{
    /// <summary>
    /// DPC2 的驱动属性对话框: 串口设置存于 DPC2Helper
    /// </summary>
    internal class DPC2DriverPropertiesForm : DriverPropertiesForm
    {
        /// <summary>
        /// Hands over the shared singleton rather than a new DPC2Helper, so every caller of Entity
        /// sees the same instance.
        /// </summary>
        public DPC2DriverPropertiesForm() : base(DPC2Helper.Entity)
        {
        }
    }
}
