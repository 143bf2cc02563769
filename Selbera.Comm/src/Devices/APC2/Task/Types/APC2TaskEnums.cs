namespace Selbera.Comm.Devices.APC2.Task.Types
{
    /// <summary>
    /// 结果类型: 校前、校后
    /// </summary>
    public enum ResultType
    {
        AsFound = 0,
        AsLeft = 1
    }

    /// <summary>
    /// 仪表类别
    /// </summary>
    public enum InstrumentCategory
    {
        /// <summary>
        /// 数字压力表
        /// </summary>
        PRSG,
        /// <summary>
        /// 压力开关
        /// </summary>
        PSWC,
        /// <summary>
        /// 电气阀门定位器(I/P)
        /// </summary>
        VP,
        /// <summary>
        /// 压力变送器
        /// </summary>
        PTM,
        /// <summary>
        /// 阀门开度表
        /// </summary>
        VOM,
        /// <summary>
        /// 电流转换器(I/I)
        /// </summary>
        CT,
        /// <summary>
        /// 压力传感器
        /// </summary>
        PTD
    }

    /// <summary>
    /// 开关触点状态
    /// </summary>
    public enum DISwitchStatus
    {
        Tripped,
        Reset
    }

    /// <summary>
    /// 开关动作方向
    /// </summary>
    public enum SwitchSetActionType
    {
        Increase = 0,
        Decrease = 1
    }

    /// <summary>
    /// 开关触点类型: 干触点、湿触点
    /// </summary>
    public enum SwitchCategory
    {
        Dry = 0,
        Wet = 1
    }

    public enum DIPressureType
    {
        GAUGE,
        ABSOLUTE,
        DIFFERENTIAL
    }

    /// <summary>
    /// 单位类别
    /// </summary>
    public enum DIUnitType
    {
        ALL_GENERAL,
        PRESSURE,
        TEMPERATURE,
        /// <summary>
        /// 电流
        /// </summary>
        EL,
        /// <summary>
        /// 电压
        /// </summary>
        ELLm,
        /// <summary>
        /// 电阻
        /// </summary>
        ELV,
        PERCENT
    }

    /// <summary>
    /// 任务创建方式, 查询条件 4 按此值过滤
    /// </summary>
    public enum CreationFlag
    {
        /// <summary>
        /// 由上位机(AMS)下载创建
        /// </summary>
        CREATE_NEW = 2
    }

    /// <summary>
    /// 行程: 上行、下行
    /// </summary>
    public enum DIStroke
    {
        UP,
        DOWN
    }

    public enum ReadoutFormatType
    {
        PRESSURE
    }

    /// <summary>
    /// 供电方式
    /// </summary>
    public enum SupplyType
    {
        NONE,
        INTERNAL,
        EXTERNAL
    }

    /// <summary>
    /// 变送器接线方式
    /// </summary>
    public enum TransmitterWireType
    {
        TW2
    }

    public enum TransmitterType
    {
        Ordinary,
        HART
    }

    /// <summary>
    /// HART 变送器的校验过程
    /// </summary>
    public enum HARTProcessType
    {
        HART_UNDER_CONSTRUCTION,
        TP_OUT,
        TP_PRI
    }
}
