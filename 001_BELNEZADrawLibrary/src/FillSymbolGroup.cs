using System.Collections.Generic;
using System.Drawing.Drawing2D;
namespace BELNEZA.DrawLibrary
{
    /// <summary>
    /// Holds hatch styles in SymbolList order and keyword lookups in KeyToColor, with the first
    /// style as the fallback.
    /// </summary>
    public class FillSymbolGroup
    {
        public string Name = "";
        public bool IsActive = false;
        public List<HatchStyle> SymbolList = new List<HatchStyle>();
        public Dictionary<string, HatchStyle> KeyToColor = new Dictionary<string, HatchStyle>();

        public bool InitByXMLNode(System.Xml.XmlNode elem)
        {
            return true;
        }
    }
}
