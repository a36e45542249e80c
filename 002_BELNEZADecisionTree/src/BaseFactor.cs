/*
 * Turns one Factor XML element into a formula that can be evaluated. InitByConfig fills the
 * variable and constant maps and then calls InitFormatter. InitFormatter puts the constants into
 * the formula text and compiles the result in a native muparser instance, binding each variable to
 * a natively allocated double. InitVariable is the step that creates the parser handle and the
 * variable pointers, so initialisation has to run before any Calculate. Calculate takes variable
 * values from a DataRow (through the variable-to-column map) or from a dictionary, writes them
 * into the bound doubles, evaluates, and keeps the value in CalValue. ClearVariable releases the
 * native objects; CreateNode writes the element back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml;
using System.ComponentModel;
using BELNEZA.Muparser;


namespace BELNEZA.DecisionTree
{
    /// <summary>
    /// 基础因子
    /// </summary>
    public class BaseFactor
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
        /// 别名
        /// </summary>
        [DisplayName("别名")]
        public string Alias
        {
            get { return m_alias; }
            set { m_alias = value; }
        }

        /// <summary>
        /// 计算结果
        /// </summary>
        [DisplayName("计算值")]
        public double CalValue { get; set; }

        /// <summary>
        /// 计算结果
        /// </summary>
        [DisplayName("计算结果")]
        public string Result
        {
            // The text uses the current culture's ToString of CalValue. BaseTupeLine substitutes
            // this text for placeholders in its condition strings.
            get { return this.CalValue.ToString(); }
        }

        /// <summary>
        /// 常量
        /// </summary>
        [DisplayName("所有常量Key-名称,value-值")]
        public Dictionary<string, string> ConstantMap
        {
            get { return m_constantMap; }
            set { m_constantMap = value; }
        }

        /// <summary>
        /// 计算公式
        /// </summary>
        [DisplayName("计算公式")]
        public string CalFormatter
        {
            get { return m_calFormatter; }
            set { m_calFormatter = value; }
        }
        /// <summary>
        /// 名称
        /// </summary>
        private string m_name = "";
        /// <summary>
        /// 别名
        /// </summary>
        private string m_alias = "";
        /// <summary>
        /// 公式
        /// </summary>
        private string m_formatter = "";
        /// <summary>
        /// 计算用的公式
        /// </summary>
        private string m_calFormatter = "";
        /// <summary>
        /// 常量
        /// </summary>
        private Dictionary<string, string> m_constantMap = new Dictionary<string, string>();
        /// <summary>
        /// 变量名称-存储数据的列名/表name
        /// </summary>
        Dictionary<string, string> m_variableMap = new Dictionary<string, string>();
        /// <summary>
        /// Handle of the native parser. It stays IntPtr.Zero while no parser exists, and
        /// ClearVariable checks for that before releasing it.
        /// </summary>
        IntPtr m_parserPtr = IntPtr.Zero;
        /// <summary>
        /// 变量指针
        /// </summary>
        Dictionary<string, IntPtr> m_variablePtr = new Dictionary<string, IntPtr>();
        /// <summary>
        /// 默认初始化
        /// </summary>
        public BaseFactor()
        {

        }

        /// <summary>
        /// 释放
        /// </summary>
        ~BaseFactor()
        {
            // Frees the parser and the variable memory when the object is collected.
            ClearVariable();
        }

        /// <summary>
        /// 从节点初始化
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public virtual bool InitByConfig(XmlNode node)
        {
            // Only an element named Factor is accepted; anything else returns false and leaves the
            // current state untouched.
            if (!node.Name.Equals("Factor"))
            {
                return false;
            }

            // XmlAttributeCollection's indexer returns null for a missing attribute, so name,
            // alias and formatter must all be present or reading Value throws.
            m_name = node.Attributes["name"].Value;
            m_alias = node.Attributes["alias"].Value;
            m_formatter = node.Attributes["formatter"].Value;
            // Both maps are cleared so that a repeated call replaces the previous configuration
            // instead of merging into it.
            m_variableMap.Clear();
            m_constantMap.Clear();

            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name.Equals("VariableSet"))
                {
                    foreach (XmlNode variableNode in childNode.ChildNodes)
                    {
                        if (variableNode.Name.Equals("Variable"))
                        {
                            // Maps a variable name to the element text, which Calculate treats as
                            // a column name of the DataRow. A repeated name throws
                            // ArgumentException from Dictionary.Add.
                            m_variableMap.Add(variableNode.Attributes["name"].Value, variableNode.InnerText);
                        }
                    }
                    continue;
                }

                if (childNode.Name.Equals("ConstantSet"))
                {
                    foreach (XmlNode constantNode in childNode.ChildNodes)
                    {
                        // Only children named Constan are read, which is the element name
                        // CreateNode writes.
                        if (constantNode.Name.Equals("Constan"))
                        {
                            m_constantMap.Add(constantNode.Attributes["name"].Value, constantNode.InnerText);
                        }
                    }
                    continue;
                }
            }

            // The overall result is InitFormatter's, so a factor counts as loaded only when its
            // constants and variables both initialise.
            return this.InitFormatter();
        }

        /// <summary>
        /// 初始化格式
        /// </summary>
        /// <returns></returns>
        public virtual bool InitFormatter()
        {
            // Constants must be substituted first, because InitVariable passes m_calFormatter to
            // the parser; in the reverse order the parser would receive the unsubstituted formula.
            if (!InitConstant())
            {
                return false;
            }

            if (!InitVariable())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 创建Config节点
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <returns>节点</returns>
        public virtual XmlNode CreateNode(XmlDocument xmlDoc)
        {
            // Writes m_formatter rather than m_calFormatter, so the constant substitution is done
            // again when the element is read back.
            XmlElement element = xmlDoc.CreateElement("Factor");

            XmlAttribute nameAttr = xmlDoc.CreateAttribute("name");
            nameAttr.InnerText = m_name;

            XmlAttribute aliasAttr = xmlDoc.CreateAttribute("alias");
            aliasAttr.InnerText = m_alias;

            XmlAttribute formatterAttr = xmlDoc.CreateAttribute("formatter");
            formatterAttr.InnerText = m_formatter;

            element.Attributes.Append(nameAttr);
            element.Attributes.Append(aliasAttr);
            element.Attributes.Append(formatterAttr);

            XmlElement variableSetElement = xmlDoc.CreateElement("VariableSet");
            foreach (var p in m_variableMap)
            {
                XmlElement variableElement = xmlDoc.CreateElement("Variable");

                XmlAttribute variableNameAttr = xmlDoc.CreateAttribute("name");
                variableNameAttr.InnerText = p.Key;
                variableElement.InnerText = p.Value;
                variableElement.Attributes.Append(variableNameAttr);

                variableSetElement.AppendChild(variableElement);
            }

            XmlElement constanSetElement = xmlDoc.CreateElement("ConstantSet");
            foreach (var p in m_constantMap)
            {
                XmlElement constanElement = xmlDoc.CreateElement("Constan");
                XmlAttribute constanNameAttr = xmlDoc.CreateAttribute("name");
                constanNameAttr.InnerText = p.Key;
                constanElement.InnerText = p.Value;
                constanElement.Attributes.Append(constanNameAttr);

                constanSetElement.AppendChild(constanElement);
            }

            element.AppendChild(variableSetElement);
            element.AppendChild(constanSetElement);

            return element;
        }

        /// <summary>
        /// 计算结果
        /// </summary>
        /// <param name="row"></param>
        /// <param name="variableMap">变量名-变量值</param>
        /// <param name="calResult"></param>
        /// <returns></returns>
        public virtual bool Calculate(DataRow row, Dictionary<string, string> variableMap, out double calResult)
        {
            // A cell that Double.TryParse cannot read (current culture) yields 0; for example
            // "3.5" gives 3.5 and "abc" gives 0. Variables whose column is missing from the table
            // are skipped, so their native double keeps its previous value.
            double value = 0.0f;
            Dictionary<string, double> inputVariableMap = new Dictionary<string, double>();

            foreach (var p in variableMap)
            {
                if (row.Table.Columns.Contains(p.Value))
                {
                    Double.TryParse(row[p.Value].ToString(), out value);
                    inputVariableMap.Add(p.Key, value);
                }
            }

            return Calculate(inputVariableMap, out calResult);
        }

        /// <summary>
        /// 计算结果
        /// </summary>
        /// <param name="variableMap"></param>
        /// <param name="calResult"></param>
        /// <returns></returns>
        public virtual bool Calculate(Dictionary<string, double> variableMap, out double calResult)
        {
            // Names that were not bound on this parser are ignored. Marshal.StructureToPtr writes
            // the double into the native memory that the parser reads when it evaluates.
            foreach (var p in variableMap)
            {
                if (this.m_variablePtr.ContainsKey(p.Key))
                {
                    Marshal.StructureToPtr(p.Value, m_variablePtr[p.Key], true);
                }
            }

            // A formula the parser cannot evaluate, such as an unknown name, returns false.
            calResult = CalValue = MuparserWraper.mupEval(m_parserPtr);
            // CalValue and calResult get the evaluated number even when the error flag is set;
            // only the return value reports the failure.
            return 0 == MuparserWraper.mupError(m_parserPtr);
        }

        /// <summary>
        /// 计算结果
        /// </summary>
        /// <param name="row"></param>
        /// <param name="calResult"></param>
        /// <returns></returns>
        public virtual bool Calculate(DataRow row, out double calResult)
        {
            // Uses the configured map of variable name to column name.
            return Calculate(row, m_variableMap, out calResult);
        }

        /// <summary>
        /// 初始化常量
        /// </summary>
        /// <param name="constantMap"></param>
        /// <returns></returns>
        protected virtual bool InitConstant(Dictionary<string, string> constantMap)
        {
            // Starting again from m_formatter on every call keeps repeated initialisation from
            // substituting into an already substituted formula.
            this.m_calFormatter = this.m_formatter; //初始化公式
            foreach (var p in constantMap)
            {
                // Only whole names are replaced, so with a=2 the formula "ab+a" becomes "ab+2".
                m_calFormatter = ReplaceName(m_calFormatter, p.Key, p.Value);
            }
            return true;
        }

        /// <summary>
        /// 替换表达式中的整个名称
        /// </summary>
        /// <param name="text">表达式</param>
        /// <param name="name">名称</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        internal static string ReplaceName(string text, string name, string value)
        {
            // The lookarounds require no word character on either side, and \w includes '_'. With
            // name x and value 5, "x*max_x+x2" becomes "5*max_x+x2". Regex.Escape makes characters
            // such as '.' in a name match literally.
            return Regex.Replace(text, @"(?<!\w)" + Regex.Escape(name) + @"(?!\w)", value);
        }

        /// <summary>
        /// 初始化常量
        /// </summary>
        /// <returns></returns>
        protected virtual bool InitConstant()
        {
            return InitConstant(this.m_constantMap);
        }

        /// <summary>
        /// 初始化变量
        /// </summary>
        /// <param name="variableList"></param>
        /// <returns></returns>
        protected virtual bool InitVariable(List<string> variableList)
        {
            //清空指针
            ClearVariable();

            //初始化定义mup分配公式
            m_parserPtr = MuparserWraper.mupCreate(0);
            // Any earlier parser and variables have just been released; a new parser of type 0
            // gets the constant-substituted expression before the variables are defined on it.
            MuparserWraper.mupSetExpr(m_parserPtr, this.m_calFormatter);

            foreach (string name in variableList)
            {
                // Each variable gets its own native double, registered on the parser under its
                // name. The pointer is kept so that Calculate can write into it and ClearVariable
                // can release it.
                IntPtr p = MuparserWraper.mupCreateVar();
                MuparserWraper.mupDefineVar(m_parserPtr, name, p);
                m_variablePtr.Add(name, p);
            }

            return true;
        }

        /// <summary>
        /// 初始化变量
        /// </summary>
        /// <returns></returns>
        protected virtual bool InitVariable()
        {
            // Only the variable names (the keys) are bound; the column names in the values are
            // used just when reading a DataRow.
            return InitVariable(this.m_variableMap.Keys.ToList());
        }

        /// <summary>
        /// 清空变量
        /// </summary>
        /// <returns></returns>
        protected virtual bool ClearVariable()
        {
            // Releases the variables before the parser and resets the handle to Zero, so a second
            // call has nothing left to release.
            foreach (var p in m_variablePtr)
            {
                MuparserWraper.mupReleaseVar(p.Value);
            }
            m_variablePtr.Clear();

            if (IntPtr.Zero != m_parserPtr)
            {
                MuparserWraper.mupRelease(m_parserPtr);
                m_parserPtr = IntPtr.Zero;
            }
            return true;
        }
    }
}
