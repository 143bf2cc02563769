/*
 * Holds a pair of DITRsultInfoHeader values, one as found and one as left, set either through the
 * two-argument constructor or afterwards through the properties.
 */
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;

namespace DataConversionBridge
{
    public class APC2ResultInfo
    {
        private DITRsultInfoHeader asFound;
        private DITRsultInfoHeader asLeft;

        public DITRsultInfoHeader AsFound
        {
            get { return asFound; }
            set { asFound = value; }
        }

        public DITRsultInfoHeader AsLeft
        {
            get { return asLeft; }
            set { asLeft = value; }
        }

        public APC2ResultInfo(DITRsultInfoHeader _asFound, DITRsultInfoHeader _asLeft)
        {
            this.asFound = _asFound;
            this.asLeft = _asLeft;
        }

        public APC2ResultInfo()
        {
        }
    }
}
