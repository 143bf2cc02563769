/*
 * Lists the two data sources, AMS and ConST, as plain enum members numbered 0 and 1.
 */
namespace DataConversionBridge
{
    public enum DataSource
    {
        AMS,
        ConST
    }
}
