/*
 * Holds the factors of one evaluation, keyed by name, together with the according_as_data_item
 * attribute. InitByConfig creates a SimilarFactor for each Factor whose formatter is Similar and a
 * BaseFactor for the others, and keeps only those whose own init succeeds. Calculate evaluates
 * every factor against one DataRow so that each one stores its CalValue; DecisionModel.Do later
 * reads that state through the lines. CreateNode writes the set back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;


namespace BELNEZA.DecisionTree
{
    /// <summary>
    /// 评价因子集
    /// </summary>
    public class FactorSet
    {
        /// <summary>
        /// 计算依据
        /// </summary>
        public string AccordingAsDataItem
        {
            get { return m_accordingAsDataItem; }
        }

        /// <summary>
        /// 评价因子
        /// </summary>
        public Dictionary<string, BaseFactor> Factors
        {
            get { return m_factorSet; }
        }

        /// <summary>
        /// 计算依据
        /// </summary>
        string m_accordingAsDataItem = "";
        /// <summary>
        /// 评价因子
        /// </summary>
        Dictionary<string, BaseFactor> m_factorSet = new Dictionary<string, BaseFactor>();
        /// <summary>
        /// 默认初始化
        /// </summary>
        public FactorSet()
        {

        }

        /// <summary>
        /// 根据xmlNode初始化
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool InitByConfig(XmlNode node)
        {
            if (!node.Name.Equals("FactorSet"))
            {
                return false;
            }

            // The attribute is required. The factor map is not cleared, so a second call adds to
            // it, and a repeated factor name throws from Add.
            m_accordingAsDataItem = node.Attributes["according_as_data_item"].Value;
            foreach (XmlNode n in node)
            {
                if (n.Name.Equals("Factor"))
                {
                    BaseFactor factor = null;

                    // The formatter is compared without regard to case, so "similar" also selects
                    // SimilarFactor.
                    if (n.Attributes["formatter"].Value.Equals("Similar", StringComparison.OrdinalIgnoreCase))
                    {
                        factor = new SimilarFactor();
                    }
                    else
                    {
                        factor = new BaseFactor();
                    }

                    // A factor that fails its init is left out without an error, for example a
                    // SimilarFactor with a constant that is not a number.
                    if (factor.InitByConfig(n))
                    {
                        m_factorSet.Add(factor.Name, factor);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 创建Xml文件
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <returns>节点</returns>
        public XmlNode CreateNode(System.Xml.XmlDocument xmlDoc)
        {
            System.Xml.XmlElement factorSetElement = xmlDoc.CreateElement("FactorSet");

            XmlAttribute accordingAsDataItemAttr = xmlDoc.CreateAttribute("according_as_data_item");
            accordingAsDataItemAttr.InnerText = m_accordingAsDataItem;
            factorSetElement.Attributes.Append(accordingAsDataItemAttr);

            foreach (KeyValuePair<string, BaseFactor> p in m_factorSet)
            {
                if (null != p.Value)
                {
                    factorSetElement.AppendChild(p.Value.CreateNode(xmlDoc));
                }
            }
            return factorSetElement;
        }

        /// <summary>
        /// 计算
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public bool Calculate(DataRow row)
        {
            // Each factor's own success is not checked, and true is returned in every case. A
            // SimilarFactor that fails keeps its previous CalValue.
            double calRet = 0.0f;

            foreach (var item in this.m_factorSet)
            {
                item.Value.Calculate(row, out calRet);
            }

            return true;
        }

        /// <summary>
        /// 获取每个因子的名称与别名
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetNameAndAlias()
        {
            Dictionary<string, string> myMap = new Dictionary<string, string>();
            if (this.Factors == null)
            {
                return myMap;
            }

            foreach (KeyValuePair<string, BaseFactor> p in Factors)
            {
                // Maps each factor name, the dictionary key, to that factor's alias.
                myMap.Add(p.Key, p.Value.Alias);
            }

            return myMap;
        }
    }
}
