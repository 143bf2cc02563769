/*
 * Assigns probe type codes by number range: resistance and RTD entries from 1 to 81, voltage and
 * thermocouple entries from 128 to 147, other thermometer kinds from 220 to 223, and the shared
 * 250 to 253 block. A code's range alone tells its group; for example, any value from 128 to 147
 * is a voltage or thermocouple entry.
 */
namespace DataConversionBridge.FCINTF.DataStructure
{
    public enum TemperatureProbeDefinitions
    {
        // RTD probe types
        PROBE_OHMS = 1,
        PROBE_KOHMS = 2,
        PROBE_RTD_CALIBRATED = 3,

        /// <summary>
        /// RTD codes are grouped by tens digit (11 to 15, 21 to 22, 31 to 35, 40 to 42, 51, 61 to
        /// 64, 71 to 74, 80 to 81), and members that share a tens digit share the suffix after the
        /// last underscore.
        /// </summary>
        PROBE_RTD_PT50_385 = 11,
        PROBE_RTD_PT100_385 = 12,
        PROBE_RTD_PT200_385 = 13,
        PROBE_RTD_PT500_385 = 14,
        PROBE_RTD_PT1000_385 = 15,
        PROBE_RTD_PT50_3916 = 21,
        PROBE_RTD_PT100_3916 = 22,
        PROBE_RTD_PT50_392 = 31,
        PROBE_RTD_PT100_392 = 32,
        PROBE_RTD_PT200_392 = 33,
        PROBE_RTD_PT500_392 = 34,
        PROBE_RTD_PT1000_392 = 35,
        PROBE_RTD_PT10_3923 = 40,
        PROBE_RTD_PT100_3923 = 41,
        PROBE_RTD_PT200_3923 = 42,
        PROBE_RTD_PT100_3926 = 51,
        PROBE_RTD_NI50_672 = 61,
        PROBE_RTD_NI100_672 = 62,
        PROBE_RTD_NI120_672 = 63,
        PROBE_RTD_NI1000_672 = 64,
        PROBE_RTD_NI50_618 = 71,
        PROBE_RTD_NI100_618 = 72,
        PROBE_RTD_NI120_618 = 73,
        PROBE_RTD_NI1000_618 = 74,
        PROBE_RTD_CU10_427 = 80,
        PROBE_RTD_CU100_427 = 81,


        // THERMOCOUPLE probe types
        PROBE_MICROVOLT = 128,
        /// <summary>
        /// 128 to 130 are the three voltage-unit codes that open this group, before the
        /// thermocouple letters.
        /// </summary>
        PROBE_MILLIVOLT = 129,
        PROBE_VOLT = 130,

        /// <summary>
        /// Thermocouple codes run from 131 to 147 without gaps.
        /// </summary>
        PROBE_TC_B = 131,
        PROBE_TC_C_W5 = 132,
        PROBE_TC_D_W3 = 133,
        PROBE_TC_E = 134,
        PROBE_TC_G_W = 135,
        PROBE_TC_J = 136,
        PROBE_TC_K = 137,
        PROBE_TC_N = 138,
        PROBE_TC_R = 139,
        PROBE_TC_S = 140,
        PROBE_TC_T = 141,
        PROBE_TC_L = 142,
        PROBE_TC_U = 143,
        PROBE_TC_PT20RH = 144,
        PROBE_TC_IR40 = 145,
        PROBE_TC_PLATINEL = 146,
        PROBE_TC_NI_NIMO = 147,

        // BIMETALLIC Tape Thermometer types
        PROBE_BIMETALLIC = 220,
        /// <summary>
        /// 220 to 223 form their own group, separate from the RTD and thermocouple ranges.
        /// </summary>
        PROBE_VP_BULB = 221,
        PROBE_LIQUID_EXP = 222,
        PROBE_MERCURY_BULB = 223,

        /// <summary>
        /// 250 to 253 repeat the NOT_USED, NONE, UNKNOWN and SPECIAL values used by the other code
        /// enums here.
        /// </summary>
        PROBE_NOT_USED = 250,
        PROBE_NONE = 251,
        PROBE_UNKNOWN = 252,
        PROBE_SPECIAL = 253
    }
}
