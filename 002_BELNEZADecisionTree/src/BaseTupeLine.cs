/*
 * Models one outgoing line of a decision node. Its textual condition comes from a Tupe element.
 * Constant placeholders are substituted once in Init, and factor placeholders on every Conform
 * call from the factors' current Result text. The finished string is evaluated by
 * DataTable.Compute on an empty table that serves only as an expression evaluator, and the result
 * is converted to bool. Subclasses override Init, CreateNode and Conform to use other kinds of
 * condition.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;


namespace BELNEZA.DecisionTree
{
    /// <summary>
    /// 连线
    /// </summary>
    public class BaseTupeLine
    {
        /// <summary>
        /// 连到下一个节点名称
        /// </summary>
        public string NextNodeName
        {
            get { return m_nextNodeName; }
            set { m_nextNodeName = value; }
        }

        /// <summary>
        /// 条件
        /// </summary>
        public string Condition
        {
            get { return m_condition; }
            set { m_condition = value; }
        }

        /// <summary>
        /// 要匹配的因子的关系
        /// 因子名称-表达式中的替换名称
        /// </summary>
        public Dictionary<string, string> RelatingFactorMap
        {
            // In Conform, each key is the name replaced in the condition and the value is the
            // factor name looked up in the input.
            get { return m_relatingFactorMap; }
        }

        /// <summary>
        /// 要匹配的常量的关系
        /// 名称-表达式中的替换名称
        /// </summary>
        public Dictionary<string, string> RelatingConstanMap
        {
            get { return m_relatingConstanMap; }
        }

        /// <summary>
        /// 条件
        /// </summary>
        protected string m_condition = "";
        /// <summary>
        /// 连到下一个节点名称
        /// </summary>
        protected string m_nextNodeName = "";
        /// <summary>
        /// 要匹配的因子的关系
        /// 因子名称-表达式中的替换名称
        /// </summary>
        protected Dictionary<string, string> m_relatingFactorMap = new Dictionary<string, string>();
        /// <summary>
        /// 要匹配的常量的关系
        /// 名称-表达式中的替换名称
        /// </summary>
        protected Dictionary<string, string> m_relatingConstanMap = new Dictionary<string, string>();
        /// <summary>
        /// 计算用的表达式
        /// </summary>
        string m_expressions = "";
        /// <summary>
        /// 计算用的表
        /// </summary>
        DataTable m_table = new DataTable();

        /// <summary>
        ///默认初始化
        /// </summary>
        public BaseTupeLine()
        {

        }

        /// <summary>
        /// 通过节点初始化
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public virtual bool InitByConfig(XmlNode node)
        {
            // The condition and to_node attributes are required; a missing one throws when its
            // Value is read.
            if (!node.Name.Equals("Tupe"))
            {
                return false;
            }

            m_condition = node.Attributes["condition"].Value;
            m_nextNodeName = node.Attributes["to_node"].Value;

            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.Name.Equals("RelatingFactor"))
                {
                    // Neither map is cleared first, so each call adds entries, and a key that is
                    // already present throws ArgumentException.
                    m_relatingFactorMap.Add(n.Attributes["factor_name"].Value, n.InnerText);
                }
                else if (n.Name.Equals("RelatingConstan"))
                {
                    m_relatingConstanMap.Add(n.Attributes["name"].Value, n.InnerText);
                }
            }

            // The return value comes from Init, which a subclass uses to report whether its
            // condition is usable.
            return Init();
        }

        /// <summary>
        /// 创建节点
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        public virtual XmlNode CreateNode(System.Xml.XmlDocument xmlDoc)
        {
            // The condition is written as stored, before any substitution, so reading it back
            // rebuilds the same expressions.
            XmlElement element = xmlDoc.CreateElement("Tupe");

            XmlAttribute conditionAttr = xmlDoc.CreateAttribute("condition");
            conditionAttr.InnerText = m_condition;

            XmlAttribute toNodeAttr = xmlDoc.CreateAttribute("to_node");
            toNodeAttr.InnerText = m_nextNodeName;

            element.Attributes.Append(conditionAttr);
            element.Attributes.Append(toNodeAttr);

            foreach (var p in m_relatingFactorMap)
            {
                XmlElement factorElement = xmlDoc.CreateElement("RelatingFactor");
                XmlAttribute factorNameAttr = xmlDoc.CreateAttribute("factor_name");
                factorNameAttr.InnerText = p.Key;
                factorElement.Attributes.Append(factorNameAttr);
                factorElement.InnerText = p.Value;

                element.AppendChild(factorElement);
            }

            foreach (var p in m_relatingConstanMap)
            {
                XmlElement constanElement = xmlDoc.CreateElement("RelatingConstan");
                XmlAttribute constanNameAttr = xmlDoc.CreateAttribute("name");
                constanNameAttr.InnerText = p.Key;
                constanElement.InnerText = p.Value;
                constanElement.Attributes.Append(constanNameAttr);

                element.AppendChild(constanElement);
            }

            return element;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        public virtual bool Init()
        {
            // With condition "f > limit" and constant entry limit to "0.5", the stored expression
            // becomes "f > 0.5".
            m_expressions = m_condition;
            foreach (var p in m_relatingConstanMap)
            {
                m_expressions = BaseFactor.ReplaceName(m_expressions, p.Key, p.Value);
            }
            return true;
        }

        /// <summary>
        /// 判断是否符合阈值
        /// </summary>
        /// <param name="inputFactors"></param>
        /// <returns></returns>
        public virtual bool Conform(Dictionary<string, BaseFactor> inputFactors)
        {
            //遍历有效name
            string expressions = m_expressions;
            // Works on a copy, so m_expressions stays reusable for the next call. Keys whose
            // factor is not in the input stay as they are. Example: "f > 0.5" with f mapped to a
            // factor whose Result is "0.8" gives "0.8 > 0.5".
            foreach (var p in m_relatingFactorMap)
            {
                if (inputFactors.ContainsKey(p.Value))
                {
                    // Only whole names are replaced, so a placeholder that is part of another name
                    // leaves that name as it is.
                    expressions = BaseFactor.ReplaceName(expressions, p.Key, inputFactors[p.Value].Result);
                }
            }

            // Compute returns an object, which Convert.ToBoolean turns into a bool; a numeric
            // result counts as true when it is non-zero. Malformed expressions throw from Compute.
            return Convert.ToBoolean(m_table.Compute(expressions, ""));
        }
    }
}
