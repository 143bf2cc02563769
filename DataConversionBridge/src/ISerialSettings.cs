namespace DataConversionBridge
{
    /// <summary>
    /// 串口连接设置, 驱动属性对话框通过它读取和保存
    /// </summary>
    internal interface ISerialSettings
    {
        /// <summary>
        /// Read-only here. Saving goes through SetRegDataInfo, with the GUID passed explicitly.
        /// </summary>
        string COMGUID { get; }

        int BaudRate { get; set; }

        int NumberOfRetries { get; set; }

        int RetryTimeout { get; set; }

        bool SetRegDataInfo(string guid, int baudRate, int numberOfRetries, int retryTimeout);
    }
}
