/*
 * Adds no members; its only data is the inherited Result status.
 */
namespace DataConversionBridge.FCINTF.DataStructure
{
    internal class Close : AbsClsResult
    {
    }
}
