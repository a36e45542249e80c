/*
 * A line whose condition is "max" or "min". It conforms when one named factor has the largest, or
 * the smallest, CalValue among all input factors. Init takes that factor's name from the value of
 * the first relating-constant entry and sets m_isInit only for a recognised condition. Conform
 * returns false until Init has succeeded. CreateNode reuses the base element and rewrites its
 * condition attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;


namespace BELNEZA.DecisionTree
{
    /// <summary>
    /// 极限线
    /// </summary>
    public class ExtremumTupeLine : BaseTupeLine
    {
        /// <summary>
        /// 比较的名称
        /// </summary>
        string m_matchName = "";
        /// <summary>
        /// 是否取极大
        /// </summary>
        bool m_isMax;
        /// <summary>
        /// Set by Init when the condition is recognised; Conform returns false while it is unset.
        /// </summary>
        bool m_isInit;

        /// <returns></returns>
        public override bool Init()
        {
            // At least one RelatingConstan child is needed, because the compared name is taken
            // from the first entry in enumeration order.
            if (this.m_relatingConstanMap.Count < 1)
            {
                return false;
            }

            m_isInit = true;

            // Matched without regard to case; TupeSet creates this class only for the exact
            // lowercase "max" or "min".
            if (m_condition.Equals("max", StringComparison.OrdinalIgnoreCase))
            {
                m_matchName = this.m_relatingConstanMap.First().Value;
                m_isMax = true;
                return true;
            }

            if (m_condition.Equals("min", StringComparison.OrdinalIgnoreCase))
            {
                m_matchName = this.m_relatingConstanMap.First().Value;
                m_isMax = false;
                return true;
            }

            m_isInit = false;
            return false;
        }

        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        public override XmlNode CreateNode(System.Xml.XmlDocument xmlDoc)
        {
            XmlNode node = base.CreateNode(xmlDoc);
            if (m_isMax)
            {
                node.Attributes["condition"].InnerText = "max";
            }
            else
            {
                node.Attributes["condition"].InnerText = "min";
            }
            return node;
        }

        /// <param name="inputFactors"></param>
        /// <returns></returns>
        public override bool Conform(Dictionary<string, BaseFactor> inputFactors)
        {
            if (!m_isInit)
            {
                return false;
            }

            BaseFactor resFactor = null;
            if (m_isMax)
            {
                // The strict comparison keeps the first factor in enumeration order on a tie: with
                // A=2 and B=2, A is chosen. An empty input leaves resFactor null, and Conform
                // returns false.
                double max = Double.MinValue;
                foreach (var item in inputFactors)
                {
                    if (item.Value.CalValue > max)
                    {
                        max = item.Value.CalValue;
                        resFactor = item.Value;
                    }
                }
            }
            else
            {
                if (!m_isMax)
                {
                    double min = Double.MaxValue;
                    foreach (var item in inputFactors)
                    {
                        if (item.Value.CalValue < min)
                        {
                            min = item.Value.CalValue;
                            resFactor = item.Value;
                        }
                    }
                }
            }
            // The factor name is compared without regard to case.
            return null != resFactor && resFactor.Name.Equals(m_matchName, StringComparison.OrdinalIgnoreCase);
        }

    }
}
