/*
 * Adds one integer count, zero by default, to the inherited Result status.
 */
namespace DataConversionBridge.FCINTF.DataStructure
{
    internal class GetTestResultsCount : AbsClsResult
    {
        private int count;

        public int Count
        {
            get { return count; }
            set { count = value; }
        }
    }
}
