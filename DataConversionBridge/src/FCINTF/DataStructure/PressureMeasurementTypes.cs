/*
 * Pressure measurement kinds 0 to 6, followed by the same 250 to 253 block as the other code
 * enums.
 */
namespace DataConversionBridge.FCINTF.DataStructure
{
    public enum PressureMeasurementTypes
    {
        /// <summary>
        /// DIFFERENTIAL is 0, so default(PressureMeasurementTypes) reads as differential, not as
        /// NONE.
        /// </summary>
        PRESSURE_TYPE_DIFFERENTIAL = 0,
        PRESSURE_TYPE_GAUGE = 1,
        PRESSURE_TYPE_ABSOLUTE = 2,
        PRESSURE_TYPE_HIGH_LINE = 3,
        PRESSURE_TYPE_LIQUID_LEVEL = 4,
        PRESSURE_TYPE_DRAFT_RANGE = 5,
        PRESSURE_TYPE_HTG = 6,

        PRESSURE_TYPE_NOT_USED = 250,
        PRESSURE_TYPE_NONE = 251,
        PRESSURE_TYPE_UNKNOWN = 252,
        PRESSURE_TYPE_SPECIAL = 253
    }
}
