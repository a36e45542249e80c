/*
 * Describes one node of the decision tree: its name, whether it is an ordinary node or an end node
 * carrying a DecisonConclusion, and how its outgoing lines are followed. InitByConfig reads the
 * Node element's attributes and passes the same element to TupeSet, which loads the Tupe children;
 * CreateNode writes all of it back. NextNodes tests the lines in their loaded order against the
 * input factors and returns the target nodes found in the given map. In Single mode it stops at
 * the first match; in the other mode it takes every match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.ComponentModel;


namespace BELNEZA.DecisionTree
{
    /// <summary>
    /// 决策节点
    /// </summary>
    public class DecisonNode
    {
        /// <summary>
        /// 名称
        /// </summary>
        [DisplayName("名称")]
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// 决策节点类型
        /// </summary>
        [DisplayName("节点类型")]
        public DecisonNodeType NodeType
        {
            get { return m_nodeType; }
            set { m_nodeType = value; }
        }

        /// <summary>
        /// 结论
        /// </summary>
        [DisplayName("结论")]
        public DecisonConclusion Conclusion
        {
            get { return m_conclusion; }
            set { m_conclusion = value; }
        }

        /// <summary>
        /// 连接线拓扑结构
        /// </summary>
        [DisplayName("连接拓扑")]
        public TupeSet Tupe
        {
            get { return m_tupe; }
        }

        /// <summary>
        /// 自定义数据
        /// </summary>
        public Object Tag;
        /// <summary>
        /// 名称
        /// </summary>
        string m_name = "";
        /// <summary>
        /// These defaults (ordinary node, single-line mode) apply until InitByConfig or the
        /// NodeType setter changes them.
        /// </summary>
        DecisonNodeType m_nodeType = DecisonNodeType.CommonNode;
        TupeMode m_tupeMode = TupeMode.Single;
        /// <summary>
        /// 连接线拓扑结构
        /// </summary>
        TupeSet m_tupe = new TupeSet();
        /// <summary>
        /// 结论
        /// </summary>
        DecisonConclusion m_conclusion = new DecisonConclusion();
        /// <summary>
        /// 默认初始化
        /// </summary>
        public DecisonNode()
        {

        }

        /// <summary>
        /// 创建Config节点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool InitByConfig(XmlNode node)
        {
            // Returns false for any element not named Node.
            if (!node.Name.Equals("Node"))
            {
                return false;
            }

            // The name, type and line_mode attributes are required. save_data_item and save_column
            // are read only for end nodes.
            m_name = node.Attributes["name"].Value;
            // The type is compared without regard to case, so "endnode" gives EndNode. Every other
            // value, including "BeginNode", gives CommonNode.
            if (node.Attributes["type"].Value.Equals("EndNode", StringComparison.OrdinalIgnoreCase))
            {
                m_nodeType = DecisonNodeType.EndNode;
                m_conclusion.SaveDataItem = node.Attributes["save_data_item"].Value;
                m_conclusion.SaveDataColumn = node.Attributes["save_column"].Value;
                // InnerText joins the text of all descendants, so text inside the Tupe children
                // becomes part of the conclusion.
                m_conclusion.Conclusion = node.InnerText;
            }
            else
            {
                m_nodeType = DecisonNodeType.CommonNode;
            }

            // The comparison here is case-sensitive: only the exact text "Single" selects single
            // mode, and any other value selects Mulitple.
            if (node.Attributes["line_mode"].Value.Equals("Single"))
            {
                m_tupeMode = TupeMode.Single;
            }
            else
            {
                m_tupeMode = TupeMode.Mulitple;
            }

            // The node's init result is whatever TupeSet reports for its lines.
            return m_tupe.InitByConfig(node);
        }

        /// <summary>
        /// 创建Config节点
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <returns>节点</returns>
        public XmlNode CreateNode(XmlDocument xmlDoc)
        {
            XmlElement element = xmlDoc.CreateElement("Node");

            XmlAttribute nameAttr = xmlDoc.CreateAttribute("name");
            nameAttr.InnerText = m_name;
            element.Attributes.Append(nameAttr);

            XmlAttribute typeAttr = xmlDoc.CreateAttribute("type");
            if (m_nodeType == DecisonNodeType.EndNode)
            {
                typeAttr.InnerText = "EndNode";
                XmlAttribute saveItemAttr = xmlDoc.CreateAttribute("save_data_item");
                saveItemAttr.InnerText = m_conclusion.SaveDataItem;
                element.Attributes.Append(saveItemAttr);

                XmlAttribute saveColumnAttr = xmlDoc.CreateAttribute("save_column");
                saveColumnAttr.InnerText = m_conclusion.SaveDataColumn;
                element.Attributes.Append(saveColumnAttr);
                element.InnerText = m_conclusion.Conclusion;
            }
            else
            {
                // Ordinary nodes are written as "Node", which reads back as CommonNode because it
                // is not "EndNode".
                typeAttr.InnerText = "Node";
            }
            element.Attributes.Append(typeAttr);

            XmlAttribute lineModeAttr = xmlDoc.CreateAttribute("line_mode");
            if (m_tupeMode == TupeMode.Single)
            {
                lineModeAttr.InnerText = "Single";
            }
            else
            {
                lineModeAttr.InnerText = "Mulitple";
            }
            element.Attributes.Append(lineModeAttr);


            foreach (var n in m_tupe.CreateNodeList(xmlDoc))
            {
                element.AppendChild(n);
            }

            return element;
        }

        /// <summary>
        /// 下一个节点
        /// </summary>
        /// <param name="nodeMap">表列</param>
        /// <param name="inputFactors">因子-名称/因子</param>
        /// <returns></returns>
        public List<DecisonNode> NextNodes(Dictionary<string, DecisonNode> nodeMap,
                                                Dictionary<string, BaseFactor> inputFactors)
        {
            List<DecisonNode> nodeList = new List<DecisonNode>();

            // End nodes have no successors, whatever lines they hold.
            if (m_nodeType == DecisonNodeType.EndNode)
            {
                return nodeList;
            }

            foreach (BaseTupeLine line in m_tupe)
            {
                // Conform runs for every line tested, even when its target is missing. A line
                // whose target is not in the map is not a match, so single mode goes on to the
                // later lines.
                if (line.Conform(inputFactors) && nodeMap.ContainsKey(line.NextNodeName))
                {
                    nodeList.Add(nodeMap[line.NextNodeName]);
                    if (m_tupeMode == TupeMode.Single)
                    {
                        break;
                    }
                }
            }

            return nodeList;
        }
    }
}
