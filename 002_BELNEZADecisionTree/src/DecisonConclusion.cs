namespace BELNEZA.DecisionTree
{
    /// <summary>
    /// 决策结论
    /// </summary>
    public class DecisonConclusion
    {
        /// <summary>
        /// 依赖关系
        /// </summary>
        public double TopDep { get; set; }
        /// <summary>
        /// 依赖关系
        /// </summary>
        public double BotDep { get; set; }
        /// <summary>
        /// 依赖关系
        /// </summary>
        public double Dep { get; set; }
        /// <summary>
        /// 是否为依赖性的
        /// </summary>
        public bool isDep { get; set; }
        /// <summary>
        /// 是否为范围型的
        /// </summary>
        public bool isRange { get; set; }
        /// <summary>
        /// 存储数据的Item
        /// </summary>
        public string SaveDataItem { get; set; }
        /// <summary>
        /// 存储数据的Item对应的Column
        /// </summary>
        public string SaveDataColumn { get; set; }
        /// <summary>
        /// 结论
        /// </summary>
        public string Conclusion { get; set; }
    }
}
