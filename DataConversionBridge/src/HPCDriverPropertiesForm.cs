namespace DataConversionBridge
{
    /// <summary>
    /// HPC 驱动属性对话框
    /// </summary>
    internal class HPCDriverPropertiesForm : DriverPropertiesForm
    {
        /// <summary>
        /// Passes the shared HPCHelper instance as the settings the base dialog reads and saves.
        /// </summary>
        public HPCDriverPropertiesForm() : base(HPCHelper.Entity)
        {
        }
    }
}
