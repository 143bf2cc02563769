namespace DataConversionBridge
{
    /// <summary>
    /// HPC 校验仪属性对话框
    /// </summary>
    internal class HPCPropertiesForm : PropertiesForm
    {
        /// <summary>
        /// Adds nothing. All four strings, resultCount included as text, go to the base dialog
        /// unchanged.
        /// </summary>
        public HPCPropertiesForm(string manufacturer, string model, string serialNumber, string resultCount)
            : base(manufacturer, model, serialNumber, resultCount)
        {
        }
    }
}
