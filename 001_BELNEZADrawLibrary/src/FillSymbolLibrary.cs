/*
 * Keeps a list of hatch-style groups, starting with a built-in group holding every HatchStyle
 * value. It adds groups from an XML file through FillSymbolGroup.InitByXMLNode and answers index
 * and keyword lookups from the active group. Unlike DotSymbolLibrary it has no shared instance,
 * and its built-in group has no keywords.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Drawing2D;
namespace BELNEZA.DrawLibrary
{
    public class FillSymbolLibrary
    {
        public List<FillSymbolGroup> SymbolGroup
        {
            get { return m_symbolGroup; }
        }

        private List<FillSymbolGroup> m_symbolGroup = new List<FillSymbolGroup>();
        private FillSymbolGroup m_activeGroup = null;

        /// <summary>
        /// Enum.GetValues yields one entry per named member, so HatchStyle values that have several
        /// names appear more than once and are cycled as separate entries.
        /// </summary>
        public FillSymbolLibrary()
        {
            m_activeGroup = new FillSymbolGroup();
            foreach (var item in Enum.GetValues(typeof(System.Drawing.Drawing2D.HatchStyle)))
            {
                m_activeGroup.SymbolList.Add((System.Drawing.Drawing2D.HatchStyle)item);
            }

            m_symbolGroup.Add(m_activeGroup);
        }

        /// <summary>
        /// Follows the same loading rules as DotSymbolLibrary.Open: groups are appended after the
        /// built-in one, the active group is unchanged, and only IOException is turned into false.
        /// </summary>
        public bool Open(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                return false;
            if (!System.IO.File.Exists(filePath))
                return false;
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            xmlDoc.XmlResolver = null;
            System.Xml.XmlElement root = null;
            try
            {
                xmlDoc.Load(filePath);
                root = xmlDoc.DocumentElement;
            }
            catch (System.IO.IOException)
            {
                return false;
            }

            foreach (System.Xml.XmlNode elem in root.ChildNodes)
            {
                FillSymbolGroup ptrFillSymbolGroup = new FillSymbolGroup();
                ptrFillSymbolGroup.InitByXMLNode(elem);
                m_symbolGroup.Add(ptrFillSymbolGroup);
            }
            return true;
        }

        public bool ActiveColorGroup(int symbolGroupIndex)
        {
            //index号是否有效
            if (symbolGroupIndex < 0 || symbolGroupIndex >= m_symbolGroup.Count)
                return false;
            //切换之
            m_activeGroup.IsActive = false;
            m_activeGroup = m_symbolGroup[symbolGroupIndex];
            m_activeGroup.IsActive = true;

            return true;
        }

        /// <summary>
        /// The index wraps with %; a negative index or an empty list throws as in the dot-symbol
        /// version.
        /// </summary>
        public HatchStyle GetSymbolByIndex(int index)
        {
            return m_activeGroup.SymbolList[index % m_activeGroup.SymbolList.Count];
        }

        /// <summary>
        /// The built-in group has no keywords, so while it is active every keyword returns its
        /// first entry, HatchStyle value 0.
        /// </summary>
        public HatchStyle GetSymbolByKeyWord(string keyWord)
        {
            if (!m_activeGroup.KeyToColor.ContainsKey(keyWord))
                return m_activeGroup.SymbolList[0];
            return m_activeGroup.KeyToColor[keyWord];
        }
        public bool IsContainKey(string keyWord)
        {

            if (!m_activeGroup.KeyToColor.ContainsKey(keyWord))
                return false;
            return true;
        }
    }
}
