/*
 * Matches BlockType member for member in names and numbers, so a change to one needs the same
 * change in the other to keep casts aligned.
 */
namespace DataConversionBridge.FCINTF.DataStructure
{
    public enum FCIBlockType
    {
        /// <summary>
        /// Values start at 1, leaving 0 unnamed.
        /// </summary>
        FCI_BLKTYPE_GENERIC = 1,
        FCI_BLKTYPE_TEMP_RTD = 2,
        FCI_BLKTYPE_TEMP_TC = 3,
        FCI_BLKTYPE_FREQUENCY = 4,
        FCI_BLKTYPE_PRESSURE = 5,
        FCI_BLKTYPE_TEMP_MEASRTD = 6,
        FCI_BLKTYPE_TEMP_MEASTC = 7,
        FCI_BLKTYPE_HART = 8,
        FCI_BLKTYPE_SWITCH = 9,
        FCI_BLKTYPE_DIFFTEMP = 10
    }
}
