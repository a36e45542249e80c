/*
 * Holds one named set of hatch styles read from an XML node. Each child adds its parsed style to
 * SymbolList, and KeyToColor keeps the first style seen for each KeyName. FillSymbolLibrary
 * creates these groups and looks styles up in them.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;
namespace BELNEZA.DrawLibrary
{
    public class FillSymbolGroup
    {
        public string Name = "";
        public bool IsActive = false;
        public List<HatchStyle> SymbolList = new List<HatchStyle>();
        public Dictionary<string, HatchStyle> KeyToColor = new Dictionary<string, HatchStyle>();

        public bool InitByXMLNode(System.Xml.XmlNode elem)
        {
            this.Name = elem.Attributes["Name"].InnerText;
            foreach (System.Xml.XmlNode itemElement in elem.ChildNodes)
            {
                string keyName = itemElement.Attributes["KeyName"].InnerText;
                // FillSymbol text that fails to parse becomes HatchStyle 0, Horizontal. A missing
                // KeyName, Name or FillSymbol attribute throws NullReferenceException.
                HatchStyle fillSymbol;
                // Accepts HatchStyle member names or numbers, as DotSymbolGroup does.
                System.Enum.TryParse<HatchStyle>(itemElement.Attributes["FillSymbol"].InnerText, out fillSymbol);
                SymbolList.Add(fillSymbol);
                if (!KeyToColor.ContainsKey(keyName))
                    this.KeyToColor.Add(keyName, fillSymbol);
            }
            return true;
        }
    }
}
