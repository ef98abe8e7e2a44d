using System;

namespace ixbeTra
{
    /// <summary>
    /// 单词的课程分区类
    /// </summary>
    public class Range
    {
        private int rangeId;
        private string rangeName;
        /// <summary>
        /// 范围的ID，实际值:新概念英语一册存1，二册存2，三册存3，四册存4
        /// </summary>
        public int RangeId { get => rangeId; set => rangeId = value; }
        /// <summary>
        /// 范围的名字
        /// </summary>
        public string RangeName { get => rangeName; set => rangeName = value; }
        /// <summary>
        /// 无参数的构造函数
        /// </summary>
        public Range()
        {
        }
        /// <summary>
        /// 有参数的构造函数
        /// </summary>
        /// <param name="rangeId">范围的ID，实际值:新概念英语一册存1，二册存2，三册存3，四册存4</param>
        /// <param name="rangeName">范围的名字</param>
        public Range(int rangeId, string rangeName)
        {
            this.rangeId = rangeId;
            this.rangeName = rangeName;
        }
        /// <summary>
        /// 将对象转换成string类型的方法
        /// </summary>
        /// <returns>对象直接封转成字符串的类型返回，只返回范围名字，不返回范围ID</returns>
        public override string ToString()
        {
            // This text is what a ComboBox shows for the item. Returning null would show an empty
            // entry.
            return rangeName;
        }

    }
}
