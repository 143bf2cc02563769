namespace DataConversionBridge
{
    /// <summary>
    /// DPC2 的校验仪属性对话框
    /// </summary>
    internal class DPC2PropertiesForm : PropertiesForm
    {
        public DPC2PropertiesForm(string manufacturer, string model, string serialNumber, string resultCount)
            : base(manufacturer, model, serialNumber, resultCount)
        {
        }
    }
}
