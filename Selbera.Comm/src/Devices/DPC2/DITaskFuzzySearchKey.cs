/*
 * Builds a single fuzzy-search string from five task fields, fixed when the key is constructed.
 */
namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 任务的模糊搜索关键字: 位号、序列号、所有者、位置、备注
    /// </summary>
    public class DITaskFuzzySearchKey
    {
        private readonly string key;

        public DITaskFuzzySearchKey(string name, string sn, string owner, string location, string note)
        {
            // The fields are joined in parameter order with single spaces, and null parts become
            // empty, so ("PT-1", "A9", null, "B2", "x") gives "PT-1 A9  B2 x".
            key = string.Join(" ", name, sn, owner, location, note);
        }

        public override string ToString()
        {
            return key;
        }
    }
}
