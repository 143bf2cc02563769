/*
 * Six mapping kinds numbered 0 to 5 in order, with Units as 0 and the default.
 */
namespace DataConversionBridge
{
    public enum MappingType
    { 
        Units,
        XferFunction,
        PressureType,
        SwitchSetActionType,
        SwitchCategory,
        SensorType
    }
}
