/*
 * Switch block holding a contact voltage and three ushort codes for trip direction, form and
 * contact type. The codes are raw numbers rather than enums, so any ushort value is accepted and
 * each starts at zero.
 */
using System;

namespace DataConversionBridge.FCINTF.DataStructure
{
    public class FCI_BLKDEF_SWITCH
    {
        /// <summary>
        /// 湿触点电压
        /// </summary>
        private Single rWetContactVoltage;

        /// <summary>
        /// 湿触点电压
        /// </summary>
        public Single WetContactVoltage
        {
            get { return rWetContactVoltage; }
            set { rWetContactVoltage = value; }
        }

        /// <summary>
        /// Raw ushort; the summary names the edges, but nothing here maps them to numbers.
        /// </summary>
        private ushort wTripDirection;

        /// <summary>
        /// 低增加方向, FALLING_EDGE高增加方向 RISING_EDGE
        /// </summary>
        public ushort TripDirection
        {
            get { return wTripDirection; }
            set { wTripDirection = value; }
        }

        private ushort wForm;
        /// <summary>
        /// 格式  NORMAL常开 NEGATIVE
        /// </summary>
        public ushort Form
        {
            get { return wForm; }
            set { wForm = value; }
        }

        /// <summary>
        /// Zero on a new instance, like the other codes.
        /// </summary>
        private ushort wContactType;

        /// <summary>
        /// 干湿接触  DRY干触点
        /// </summary>
        public ushort ContactType
        {
            get { return wContactType; }
            set { wContactType = value; }
        }


    }
}
