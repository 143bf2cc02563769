namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 单位类别
    /// </summary>
    public enum DIUnitType
    {
        None = 0,
        /// <summary>
        /// Members are numbered implicitly from 1, so inserting a member shifts every later value.
        /// </summary>
        Temperature,
        Pressure,
        Current,
        Voltage,
        Resistance,
        Percent,
        Volume,
        Flux,
        Custom,
    }

    /// <summary>
    /// 仪表类别
    /// </summary>
    public enum InstrumentCategory : ushort
    {
        /// <summary>
        /// Members are numbered by position from 0, so TurbineFlowmeter is 11; inserting a member
        /// in between changes every later value.
        /// </summary>
        PressureDigitalGauge = 0,
        PressureSwitch,
        IPConverter,
        Transmitter,
        SignalIsolator,
        LoopTransmitter,
        LimitSwitch,
        TemperatureIndicator,
        TemperatureTransmitter,
        TemperatureSwitch,
        InstantaneousFlowmeter,
        TurbineFlowmeter,
    }

    /// <summary>
    /// 压力仪表系列
    /// </summary>
    public enum DIPressureType : ushort
    {
        Series_111 = 0,
        Series_910 = 1,
        Series_911 = 2,
    }

    /// <summary>
    /// 任务的创建方式; 查询条件 4 按其数值筛选
    /// </summary>
    public enum CreationFlag : ushort
    {
        LocalFile = 1,
        Manual = 2,
    }

    /// <summary>
    /// 结果类型: 校前、校后
    /// </summary>
    public enum ResultType : ushort
    {
        /// <summary>
        /// AsFound is 0, so an unset result type reads as as-found.
        /// </summary>
        AsFound = 0,
        AsLeft = 1,
    }

    /// <summary>
    /// 开关的触点状态
    /// </summary>
    public enum DISwitchStatus : ushort
    {
        Deactivated = 0,
        Activated = 1,
    }

    /// <summary>
    /// 开关的设定动作方向
    /// </summary>
    public enum SwitchSetActionType : ushort
    {
        Minus = 0,
        Hi = 1,
        Low = 2,
    }

    /// <summary>
    /// 开关触点类型: 干接点、湿接点
    /// </summary>
    public enum SwitchCategory : ushort
    {
        Dry = 0,
        Wet = 1,
    }

    /// <summary>
    /// 传递函数类型
    /// </summary>
    public enum XferFunType : ushort
    {
        Linear = 0,
        SquareRoot = 1,
        /// <summary>
        /// Linear, SquareRoot and Switch have the same values as in the HPCTask XferFunTypes.
        /// </summary>
        Switch = 16,
    }

    /// <summary>
    /// 热电阻接线数
    /// </summary>
    public enum Wires : ushort
    {
        Two = 2,
        Three = 3,
        Four = 4,
    }

    /// <summary>
    /// 误差计算方式
    /// </summary>
    public enum ErrorCalType
    {
        AsFoundAsLeft = 0,
        AsFoundOnly = 1,
    }

    /// <summary>
    /// 误差分段方式
    /// </summary>
    public enum ErrorDivideType
    {
        AllowsToDivide = 0,
    }

    /// <summary>
    /// 误差类型
    /// </summary>
    public enum ErrorType
    {
        Span = 0,
    }

    /// <summary>
    /// 读数格式
    /// </summary>
    public enum ReadoutFormatType
    {
        PassFail = 0,
    }

    /// <summary>
    /// 行程: 上行、下行
    /// </summary>
    public enum DIStroke
    {
        Upscale = 0,
        Downscale = 1,
    }

    /// <summary>
    /// 变送器类型
    /// </summary>
    public enum TransmitterType
    {
        /// <summary>
        /// These values differ from the HPCTask TransmitterTypes, where HART is 10.
        /// </summary>
        Traditional = 0,
        HART = 1,
    }

    /// <summary>
    /// HART 变送器的过程变量
    /// </summary>
    public enum HARTProcessType
    {
        None = 0,
        Primary = 1,
        Custom = 2,
    }
}
