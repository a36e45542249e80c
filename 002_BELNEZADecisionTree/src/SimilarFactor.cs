using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;


namespace BELNEZA.DecisionTree
{
    /// <summary>
    /// 与数据相似度因子
    /// </summary>
    public class SimilarFactor : BaseFactor
    {
        /// <summary>
        /// 采样平均值
        /// </summary>
        double m_aveSample = 0.0f;
        /// <summary>
        /// 采样方差
        /// </summary>
        double m_varSample = 0.0f;
        /// <summary>
        /// 常量比较值
        /// </summary>
        Dictionary<string, double> m_constantMap = new Dictionary<string, double>();

        /// <summary>
        /// 计算结果
        /// </summary>
        /// <param name="variableMap"></param>
        /// <param name="calResult"></param>
        /// <returns></returns>
        public override bool Calculate(Dictionary<string, double> variableMap, out double calResult)
        {
            calResult = Double.MaxValue;
            // Needs one input value for each constant; otherwise the result is MaxValue and false.
            if (variableMap.Count != m_constantMap.Count)
            {
                return false;
            }

            // Both series are compared by their spread around their own mean. For example,
            // constants 1,2,3 give mean 2 and variance 2/3.
            double aveTarget = variableMap.Values.Average();
            double differ = m_aveSample - aveTarget; //与采样点之间的差距
            double sum = 0.0f;

            foreach (var t in variableMap)
            {
                sum += Math.Pow(t.Value - aveTarget, 2);
            }
            double varTarget = sum / variableMap.Count;//比較目標的方差
            // Equal input values have no spread to compare, so the result is MaxValue and false.
            if (varTarget == 0)
            {
                return false;
            }

            //开方比
            double sqrtVar = Math.Sqrt(m_varSample / varTarget);

            Dictionary<string, double> averageVarMap = new Dictionary<string, double>();
            foreach (var p in variableMap)
            {
                // Each input value is scaled about its own mean by the ratio of the standard
                // deviations and shifted by the difference of the means.
                averageVarMap.Add(p.Key, aveTarget + (p.Value - aveTarget) * sqrtVar + differ); //均值方差化
            }

            //比较
            double ret = 0.0f;
            foreach (var p in averageVarMap)
            {
                if (!m_constantMap.ContainsKey(p.Key))
                {
                    return false;
                }
                // The result is the sum of absolute differences to the constants, so lower means
                // more similar.
                ret += Math.Abs(p.Value - m_constantMap[p.Key]);
            }

            this.CalValue = ret;
            calResult = ret;
            return true;
        }

        /// <summary>
        /// 初始化变量
        /// </summary>
        /// <param name="variableList"></param>
        /// <returns></returns>
        protected override bool InitVariable(List<string> variableList)
        {
            // This measure uses no native parser, so no variables are created and there is nothing
            // to release.
            return true; //不需要额外的处理
        }

        /// <summary>
        /// 初始化常量
        /// </summary>
        /// <param name="constantMap"></param>
        /// <returns></returns>
        protected override bool InitConstant(Dictionary<string, string> constantMap)
        {
            double val = 0.0f;
            double sum = 0.0f;
            m_constantMap.Clear();

            foreach (var t in constantMap)
            {
                // Constants are written with a dot as the decimal point; text that does not parse
                // fails the init.
                if (!Double.TryParse(t.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val))
                {
                    return false;
                }
                m_constantMap.Add(t.Key, val);
                sum += val;
            }
            // An empty constant set gives 0/0, which is NaN for the mean and the variance.
            m_aveSample = sum / constantMap.Count;

            sum = 0.0f;
            foreach (var t in m_constantMap)
            {
                sum += Math.Pow((t.Value - m_aveSample), 2);
            }
            m_varSample = sum / m_constantMap.Count;

            return true;
        }

        /// <summary>
        /// 清空变量
        /// </summary>
        /// <returns></returns>
        protected override bool ClearVariable()
        {
            return true;
        }
    }
}
