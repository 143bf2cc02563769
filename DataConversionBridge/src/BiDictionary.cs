using System.Collections.Generic;

namespace DataConversionBridge
{
    /// <summary>
    /// 双向字典: 一一对应, 两个方向都可查询
    /// </summary>
    public class BiDictionary<TFirst, TSecond>
    {
        private Dictionary<TFirst, TSecond> firstToSecond = new Dictionary<TFirst, TSecond>();
        private Dictionary<TSecond, TFirst> secondToFirst = new Dictionary<TSecond, TFirst>();

        /// <summary>
        /// 添加一对值, 任一方向已存在时抛出 ArgumentException
        /// </summary>
        public void Add(TFirst first, TSecond second)
        {
            // Both maps are checked before either is changed, so a rejected pair never leaves the
            // two directions out of step.
            if (firstToSecond.ContainsKey(first) || secondToFirst.ContainsKey(second))
            {
                throw new System.ArgumentException(string.Format("Duplicate pair: {0}, {1}", first, second));
            }
            firstToSecond.Add(first, second);
            secondToFirst.Add(second, first);
        }

        /// <summary>
        /// 查不到时抛出 KeyNotFoundException
        /// </summary>
        public TSecond GetByFirst(TFirst first)
        {
            return firstToSecond[first];
        }

        /// <summary>
        /// Throws KeyNotFoundException when the value is absent, like GetByFirst.
        /// </summary>
        public TFirst GetBySecond(TSecond second)
        {
            return secondToFirst[second];
        }
    }
}
