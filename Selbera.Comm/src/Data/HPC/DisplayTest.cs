namespace Selbera.Comm.Data.HPC
{
    /// <summary>
    /// 用于修表时显示测试项目
    /// </summary>
    public enum DisplayTest
    {
        /// <summary>
        /// 坏点测试
        /// </summary>
        DeadPixelTest = 0,

        /// <summary>
        /// 触摸测试
        /// </summary>
        TouchTest,
    }
}
