using System;


namespace BELNEZA.DecisionTree
{
    /// <summary>
    /// 决策点类型
    /// </summary>
    public enum DecisonNodeType
    {
        CommonNode = 1,//普通
        /// <summary>
        /// Neither the loader nor the writer produces BeginNode; the start is chosen by the model's
        /// start_node.
        /// </summary>
        BeginNode = 2,//起始点
        EndNode = 3,//决策点
    }

    /// <summary>
    /// 连接线模式
    /// </summary>
    public enum TupeMode
    {
        Single = 1, //单线模式
        Mulitple = 2,//复数线模式
    }
}
