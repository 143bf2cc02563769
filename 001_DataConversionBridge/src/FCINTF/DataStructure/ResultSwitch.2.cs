namespace DataConversionBridge.FCINTF.DataStructure
{
    public class ResultSwitch
    {
        private ushort wUnits;
        private float rTripPoint;
        private float rResetPoint;
        private ushort bResetTested;
        private SystemTime testDate;

        public ushort Units { get{return wUnits;} set{wUnits = value;}}
        public float TripPoint { get{return rTripPoint;} set{rTripPoint = value;}}
        public float ResetPoint { get{return rResetPoint;} set{rResetPoint = value;}}
        public ushort ResetTested { get{return bResetTested;} set{bResetTested = value;}}
        public SystemTime TestDate { get { if (testDate == null) { testDate = new SystemTime(); } return testDate; } set { testDate = value; } }

    }

}
