/*
 * Plain holder for the five task fields used in fuzzy search; each is set on its own and none are
 * combined here.
 */
namespace Selbera.Comm.Devices.APC2.Task.Serialization.Search
{
    /// <summary>
    /// 任务模糊查询的关键字
    /// </summary>
    public class DITaskFuzzySearchKey
    {
        public string Location { get; set; }

        public string Name { get; set; }

        public string Note { get; set; }

        public string Owner { get; set; }

        public string SN { get; set; }
    }
}
