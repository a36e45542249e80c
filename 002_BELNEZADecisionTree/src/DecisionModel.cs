/*
 * Holds a decision tree as a map from node name to DecisonNode, plus the name of the start node;
 * both are read from a DecisionModel element and written back by CreateNode. Do walks the tree
 * breadth first from the start node and asks each node for the successors whose lines conform to
 * the given factors. It collects the Conclusion of every end node reached, in the order they are
 * reached. Factors must already carry their computed values, because the lines only read CalValue
 * or Result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.ComponentModel;


namespace BELNEZA.DecisionTree
{
    /// <summary>
    /// 决策模型
    /// </summary>
    public class DecisionModel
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
        /// 决策树
        /// </summary>
        [DisplayName("节点")]
        public Dictionary<string, DecisonNode> NodeList
        {
            get { return m_nodeList; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        string m_name = "";
        /// <summary>
        /// 开始结点
        /// </summary>
        string m_startNodeName = "";
        /// <summary>
        /// 决策树
        /// </summary>
        Dictionary<string, DecisonNode> m_nodeList = new Dictionary<string, DecisonNode>();
        /// <summary>
        /// 默认设置
        /// </summary>
        public DecisionModel()
        {

        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool InitByConfig(XmlNode node)
        {
            // Only an element named DecisionModel is accepted, and its start_node attribute is
            // required.
            if (!node.Name.Equals("DecisionModel"))
            {
                return false;
            }

            // Clearing first makes a repeated call replace the tree rather than add to it.
            m_nodeList.Clear();
            m_startNodeName = node.Attributes["start_node"].Value;
            foreach (XmlNode n in node.ChildNodes)
            {
                // Comments and other children that are not Node are skipped.
                if (!n.Name.Equals("Node"))
                {
                    continue;
                }

                DecisonNode decisionNode = new DecisonNode();
                // The node's own init result is not checked, so a node whose lines loaded only
                // partly is still added. A repeated node name throws from Add.
                decisionNode.InitByConfig(n);
                m_nodeList.Add(decisionNode.Name, decisionNode);
            }
            return true;
        }

        /// <summary>
        /// 转换xml节点
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        public System.Xml.XmlNode CreateNode(System.Xml.XmlDocument xmlDoc)
        {
            // Nodes are written in dictionary enumeration order, and null entries are skipped.
            System.Xml.XmlElement decisionModelElement = xmlDoc.CreateElement("DecisionModel");

            XmlAttribute startNodeAttr = xmlDoc.CreateAttribute("start_node");
            startNodeAttr.InnerText = m_startNodeName;
            decisionModelElement.Attributes.Append(startNodeAttr);

            foreach (KeyValuePair<string, DecisonNode> p in m_nodeList)
            {
                if (null != p.Value)
                {
                    decisionModelElement.AppendChild(p.Value.CreateNode(xmlDoc));
                }
            }
            return decisionModelElement;
        }

        /// <summary>
        /// 决策
        /// </summary>
        /// <param name="inputFactors">因子集合</param>
        /// <returns></returns>
        public List<DecisonConclusion> Do(params BaseFactor[] inputFactors)
        {
            // When several factors share a name, the first one is kept.
            Dictionary<string, BaseFactor> factorMap = new Dictionary<string, BaseFactor>();
            foreach (var t in inputFactors)
            {
                if (!factorMap.ContainsKey(t.Name))
                {
                    factorMap.Add(t.Name, t);
                }
            }
            return Do(factorMap);
        }

        /// <summary>
        /// 决策
        /// </summary>
        /// <param name="inputFactors"></param>
        /// <returns></returns>
        public List<DecisonConclusion> Do(Dictionary<string, BaseFactor> inputFactors)
        {
            List<DecisonConclusion> conclusionList = new List<DecisonConclusion>();
            // An unknown start node gives an empty list rather than an exception.
            if (!m_nodeList.ContainsKey(m_startNodeName))
            {
                return conclusionList;
            }

            //使用队列广度优先
            DecisonNode headNode = m_nodeList[m_startNodeName];
            DecisonNode node = null;
            List<DecisonNode> nodeList = null;
            Queue<DecisonNode> nodeQueue = new Queue<DecisonNode>();
            nodeQueue.Enqueue(headNode);

            // Nodes are not marked as visited, so a node is processed once for each conforming
            // path that reaches it. If start node A has Mulitple lines to B and C, and both lead
            // to end node E, E's conclusion is added twice.
            do
            {
                node = nodeQueue.Dequeue();
                // If the start node is itself an end node, its conclusion is the only result,
                // because NextNodes returns nothing for end nodes.
                if (node.NodeType == DecisonNodeType.EndNode)
                {
                    conclusionList.Add(node.Conclusion);
                }

                nodeList = node.NextNodes(m_nodeList, inputFactors);
                if (null != nodeList)
                {
                    foreach (DecisonNode n in nodeList)
                    {
                        nodeQueue.Enqueue(n);
                    }
                }
            }
            while (nodeQueue.Count > 0);

            return conclusionList;
        }
    }
}
