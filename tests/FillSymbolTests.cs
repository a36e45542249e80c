/*
 * Checks FillSymbolLibrary, which maps keywords and indexes to HatchStyle values. A fresh library
 * holds one default group, and Open adds the groups of an XML file after it.
 */
using System;
using System.Drawing.Drawing2D;
using System.IO;
using BELNEZA.DrawLibrary;
using Xunit;

namespace BELNEZA.Tests
{
    /// <summary>
    /// Chooses hatch styles from the fill symbol library, by index and by layer keyword.
    /// </summary>
    public class FillSymbolTests
    {
        [Fact]
        public void LoadFillGroups()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<FillLibrary><Group Name=\"Rock\">"
                + "<Item KeyName=\"砂岩\" FillSymbol=\"DottedGrid\"/>"
                + "<Item KeyName=\"泥岩\" FillSymbol=\"5\"/>"
                + "<Item KeyName=\"砂岩\" FillSymbol=\"Cross\"/>"
                + "</Group></FillLibrary>");
            FillSymbolLibrary library = new FillSymbolLibrary();
            Assert.True(library.Open(path));
            File.Delete(path);
            // A failed Open keeps the group loaded before.
            Assert.False(library.Open(path));

            Assert.Equal(2, library.SymbolGroup.Count);
            Assert.Equal("Rock", library.SymbolGroup[1].Name);
            Assert.True(library.ActiveColorGroup(1));
            // With 砂岩 listed twice, the first entry, DottedGrid, wins.
            Assert.Equal(HatchStyle.DottedGrid, library.GetSymbolByKeyWord("砂岩"));
            Assert.Equal((HatchStyle)5, library.GetSymbolByKeyWord("泥岩"));
            // The unknown keyword 灰岩 yields DottedGrid, the same as item 0 of the active group.
            Assert.Equal(HatchStyle.DottedGrid, library.GetSymbolByKeyWord("灰岩"));
            Assert.Equal(HatchStyle.Cross, library.GetSymbolByIndex(2));
        }

        [Fact]
        public void ChooseFromTheDefaultFillGroup()
        {
            FillSymbolLibrary library = new FillSymbolLibrary();
            Array styles = Enum.GetValues(typeof(HatchStyle));
            Assert.Equal(styles.GetValue(0), library.GetSymbolByIndex(0));
            // Indexes wrap around the style list, so Length + 1 gives the second value.
            Assert.Equal(styles.GetValue(1), library.GetSymbolByIndex(styles.Length + 1));
            Assert.False(library.IsContainKey("砂岩"));
            Assert.Equal(styles.GetValue(0), library.GetSymbolByKeyWord("砂岩"));
            // Without a loaded file only the default group exists, so index 1 cannot be activated.
            Assert.False(library.ActiveColorGroup(1));
        }
    }
}
