using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;


namespace BELNEZA.DecisionTree
{
    /// <summary>
    /// 联系线集合
    /// </summary>
    public class TupeSet : IEnumerable
    {
        /// <summary>
        /// 线集合
        /// </summary>
        List<BaseTupeLine> m_lines = new List<BaseTupeLine>();

        /// <summary>
        /// 默认初始化
        /// </summary>
        public TupeSet()
        {

        }

        /// <summary>
        /// 清空
        /// </summary>
        /// <returns></returns>
        public bool Clear()
        {
            m_lines.Clear();
            return true;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool InitByConfig(XmlNode node)
        {
            foreach (XmlNode tupeNode in node.ChildNodes)
            {
                // Comments are skipped. Any other child that is not a Tupe stops loading and
                // returns false, keeping the lines read so far; text nodes count as such children.
                if (tupeNode.NodeType == XmlNodeType.Comment)
                {
                    continue;
                }

                if (!tupeNode.Name.Equals("Tupe"))
                {
                    return false;
                }

                BaseTupeLine newLine = null;
                // Only the exact lower-case words max and min create an extremum line; other
                // conditions go to the DataTable expression line.
                if (tupeNode.Attributes["condition"].InnerText.Equals("max")
                    || tupeNode.Attributes["condition"].InnerText.Equals("min"))
                {
                    newLine = new ExtremumTupeLine();
                }
                else
                {
                    newLine = new BaseTupeLine();
                }

                newLine.InitByConfig(tupeNode);
                m_lines.Add(newLine);
            }

            return true;
        }

        /// <summary>
        /// 创建节点列表
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        public List<XmlNode> CreateNodeList(System.Xml.XmlDocument xmlDoc)
        {
            List<XmlNode> nodeList = new List<XmlNode>();
            foreach (var line in m_lines)
            {
                nodeList.Add(line.CreateNode(xmlDoc));
            }
            return nodeList;
        }

        /// <summary>
        /// 获取迭代器
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator()
        {
            return m_lines.GetEnumerator();
        }
    }
}
