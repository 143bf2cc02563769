/*
 * Frequency block holding a waveform enum, an amplitude, a float range, a settling value and a
 * unit code. Every property simply stores what it is given, and all values are zero on a new
 * instance.
 */
using System;

namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// 频率数据类型
    /// </summary>
    public class FCI_BLKDEF_FREQUENCY
    {
        /// <summary>
        /// Enum field, holding FrequencyWaveForms value 0 until set.
        /// </summary>
        private FrequencyWaveForms wWaveForm;

        /// <summary>
        ///   枚举波形  MALE_PULSE SINE PULSE
        /// </summary>
        public FrequencyWaveForms WaveForm
        {
            get { return wWaveForm; }
            set { wWaveForm = value; }
        }

        /// <summary>
        /// 32-bit float with no range check, so a negative amplitude is stored as given.
        /// </summary>
        private Single rAmplitude;

        /// <summary>
        /// 振幅
        /// </summary>
        public Single Amplitude
        {
            get { return rAmplitude; }
            set { rAmplitude = value; }
        }

        private Single rURV;

        /// <summary>
        ///   量程上限
        /// </summary>
        public Single URV
        {
            get { return rURV; }
            set { rURV = value; }
        }

        /// <summary>
        /// Nothing keeps LRV below URV.
        /// </summary>
        private Single rLRV;
        /// <summary>
        ///   量程下限
        /// </summary>
        public Single LRV
        {
            get { return rLRV; }
            set { rLRV = value; }
        }

        private Single rSettling;

        /// <summary>
        ///   上下变化的时间范围
        /// </summary>
        public Single Settling
        {
            get { return rSettling; }
            set { rSettling = value; }
        }

        /// <summary>
        /// Units starts at UnitCodes value 0.
        /// </summary>
        private UnitCodes wUnits;
        /// <summary>
        /// 单位枚举
        /// </summary>
        public UnitCodes Units
        {
            get { return wUnits; }
            set { wUnits = value; }
        }
    }
}
