using Selbera.Comm.Devices.HPCTask;

namespace DataConversionBridge
{
    /// <summary>
    /// Holds the as-found and as-left result headers together for one result.
    /// </summary>
    public class HPCResultInfo
    {
        private DITestResultInfoHeader asFound;
        private DITestResultInfoHeader asLeft;

        public DITestResultInfoHeader AsFound
        {
            get { return asFound; }
            set { asFound = value; }
        }

        public DITestResultInfoHeader AsLeft
        {
            get { return asLeft; }
            set { asLeft = value; }
        }
    }
}
