/*
 * Checks DotSymbolDraw and DotSymbolLibrary through pixels and return values. Each drawing test
 * paints on a 100 by 100 black bitmap and reads single pixels inside and outside where the symbol
 * should land. Other tests cover the multi-stamp sequence of Begin, draw calls and End, the hit
 * box, the star outline points, and choosing symbols from the built-in library and from a loaded
 * XML group.
 */
using System;
using System.Drawing;
using System.IO;
using BELNEZA.DrawLibrary;
using Xunit;

namespace BELNEZA.Tests
{
    /// <summary>
    /// Draws point symbols on a black bitmap and reads the pixels back.
    /// </summary>
    public class DotSymbolTests
    {
        /// <summary>
        /// These are built with FromArgb because GetPixel returns unnamed colours, and a named
        /// Color such as Color.Red does not compare equal to them.
        /// </summary>
        static readonly Color BLACK = Color.FromArgb(255, 0, 0, 0);
        static readonly Color RED = Color.FromArgb(255, 255, 0, 0);

        /// <summary>
        /// A 100x100 black bitmap and its Graphics.
        /// </summary>
        static Graphics NewCanvas(out Bitmap bitmap)
        {
            bitmap = new Bitmap(100, 100);
            Graphics dc = Graphics.FromImage(bitmap);
            // A black background makes every painted pixel easy to tell from untouched ones.
            dc.Clear(Color.Black);
            return dc;
        }

        static void Draw(DotSymbolDraw draw, Graphics dc, float x, float y, Color fill)
        {
            // Pen and brush share one colour, so outline and fill cannot be told apart in the
            // pixels.
            Pen pen = new Pen(fill);
            Brush brush = new SolidBrush(fill);
            Assert.True(draw.Draw2D(dc, x, y, ref pen, ref brush));
        }

        [Fact]
        public void DrawSymbol()
        {
            Bitmap bitmap;
            using (Graphics dc = NewCanvas(out bitmap))
            {
                DotSymbolDraw draw = new DotSymbolDraw(DotSymbol.Square);
                draw.radius = 10;
                Draw(draw, dc, 50, 50, Color.Red);
                Assert.Equal(RED, bitmap.GetPixel(50, 50));
                // With radius 10 the square reaches (42, 58), 8 pixels out on each axis, but not
                // 13 pixels out at (37, 50) or (50, 63).
                Assert.Equal(RED, bitmap.GetPixel(42, 58));
                Assert.Equal(BLACK, bitmap.GetPixel(37, 50));
                Assert.Equal(BLACK, bitmap.GetPixel(50, 63));
            }
        }

        [Fact]
        public void OilInGasIsGasWithOilInTheBottomQuarter()
        {
            Bitmap bitmap;
            using (Graphics dc = NewCanvas(out bitmap))
            {
                DotSymbolDraw draw = new DotSymbolDraw(DotSymbol.OilInGas);
                draw.radius = 10;
                Draw(draw, dc, 50, 50, Color.Blue);
                // Although blue is passed, the symbol paints its own colours: yellow above and to
                // the left of the centre, and red 7 pixels below it.
                Assert.Equal(Color.FromArgb(255, 255, 241, 0), bitmap.GetPixel(50, 43));
                Assert.Equal(Color.FromArgb(255, 255, 241, 0), bitmap.GetPixel(43, 50));
                Assert.Equal(Color.FromArgb(255, 230, 0, 18), bitmap.GetPixel(50, 57));
            }
        }

        [Fact]
        public void ArrowRotatesAboutItsCentreAndRestoresTheTransform()
        {
            Bitmap bitmap;
            using (Graphics dc = NewCanvas(out bitmap))
            {
                // The translation moves x 45 to device x 50, and the pixel checks below use device
                // coordinates.
                dc.TranslateTransform(5, 0);
                DotSymbolDraw draw = new DotSymbolDraw(DotSymbol.SimpleArrow);
                draw.radius = 10;
                draw.angle = 180;
                Draw(draw, dc, 45, 50, Color.Red);
                // At 180 the tip is at x 40 and the base at x 60, so near the base it is wide.
                Assert.Equal(RED, bitmap.GetPixel(57, 43));
                Assert.Equal(BLACK, bitmap.GetPixel(37, 50));
                // After drawing, the transform is the plain 5-pixel translation again, so the
                // rotation used for the arrow does not carry over to later drawing.
                Assert.Equal(new float[] { 1, 0, 0, 1, 5, 0 }, dc.Transform.Elements);
            }
        }

        [Fact]
        public void PictureSymbolPaintsItsBox()
        {
            Bitmap bitmap;
            using (Graphics dc = NewCanvas(out bitmap))
            {
                DotSymbolDraw draw = new DotSymbolDraw(DotSymbol.SO_Oil);
                draw.radius = 10;
                Draw(draw, dc, 50, 50, Color.Red);
                // The picture covers the centre and a point 6 pixels off on both axes, but not a
                // point 15 pixels to the left.
                Assert.NotEqual(BLACK, bitmap.GetPixel(50, 50));
                Assert.NotEqual(BLACK, bitmap.GetPixel(44, 56));
                Assert.Equal(BLACK, bitmap.GetPixel(35, 50));
            }
        }

        [Fact]
        public void StampMany()
        {
            Bitmap bitmap;
            using (Graphics dc = NewCanvas(out bitmap))
            {
                DotSymbolDraw draw = new DotSymbolDraw(DotSymbol.Square);
                Pen pen = new Pen(Color.Red);
                Brush brush = new SolidBrush(Color.Red);
                // Begin takes the pen and brush once, so each MulitDraw2D call, in either
                // overload, needs only a position.
                Assert.True(draw.BeginMulitDraw2D(ref pen, ref brush));
                Assert.True(draw.MulitDraw2D(dc, 20, 20));
                Assert.True(draw.MulitDraw2D(dc, new PointF(70, 60)));
                Assert.True(draw.EndMulitDraw2D());
                // Calling End a second time still returns true.
                Assert.True(draw.EndMulitDraw2D());
                Assert.Equal(RED, bitmap.GetPixel(20, 20));
                Assert.Equal(RED, bitmap.GetPixel(70, 60));
                // A point between the two stamps stays black, so each call stamps only at its own
                // position.
                Assert.Equal(BLACK, bitmap.GetPixel(45, 40));
            }
        }

        [Fact]
        public void HitTestIsAnInclusiveSquare()
        {
            DotSymbolDraw draw = new DotSymbolDraw(DotSymbol.Star);
            PointF basePt = new PointF(100, 100);
            // With the radius left at its default, the hit box reaches exactly 5 units from the
            // base point on each axis: 95 and 105 hit, while 105.1 and 94.9 miss.
            Assert.True(draw.HitTest(new PointF(95, 105), basePt));
            Assert.True(draw.HitTest(new PointF(105, 95), basePt));
            Assert.False(draw.HitTest(new PointF(105.1f, 100), basePt));
            Assert.False(draw.HitTest(new PointF(100, 94.9f), basePt));
        }

        [Fact]
        public void StarPointsAlternateTipsAndNotches()
        {
            PointF[] points;
            // Five tips at radius 7 about the origin give 10 points, with tips and notches
            // alternating.
            Assert.True(new DotSymbolDraw(DotSymbol.Star).DrawAngleShp(5, 7, 0, 0, out points));
            Assert.Equal(10, points.Length);
            Assert.Equal(0, points[0].X, 3);
            // The first tip points straight up, at y -7, because y grows downward.
            Assert.Equal(-7, points[0].Y, 3);
            // The first notch lies 3.40 from the centre.
            Assert.Equal(3.40, Math.Sqrt(points[1].X * points[1].X + points[1].Y * points[1].Y), 2);
        }

        [Fact]
        public void ChooseFromTheDotLibrary()
        {
            DotSymbolLibrary library = new DotSymbolLibrary();
            Assert.Equal(DotSymbol.Diamond, library.GetSymbolByIndex(15));
            Assert.Equal(DotSymbol.Oil, library.GetSymbolByKeyWord("油层"));
            // An unknown keyword falls back to Square.
            Assert.Equal(DotSymbol.Square, library.GetSymbolByKeyWord("未知"));
            // A fresh library has no group at index 1, and -1 is rejected too.
            Assert.False(library.ActiveSymbolGroup(1));
            Assert.False(library.ActiveSymbolGroup(-1));
        }

        [Fact]
        public void LoadDotGroups()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<DotLibrary><Group Name=\"Layers\">"
                + "<Item KeyName=\"油层\" Depth=\"1\" DotSymbol=\"Gas\"/>"
                + "<Item KeyName=\"水层\" Depth=\"2\" DotSymbol=\"17\"/>"
                + "<Item KeyName=\"干层\" Depth=\"3\" DotSymbol=\"NoSuchSymbol\"/>"
                + "<Item KeyName=\"油层\" Depth=\"4\" DotSymbol=\"Water\"/>"
                + "</Group></DotLibrary>");
            DotSymbolLibrary library = new DotSymbolLibrary();
            Assert.True(library.Open(path));
            File.Delete(path);
            // Opening the deleted file fails but keeps the groups loaded before, as the count
            // below shows.
            Assert.False(library.Open(path));

            // The loaded group is added after the built-in one, at index 1.
            Assert.Equal(2, library.SymbolGroup.Count);
            DotSymbolGroup group = library.SymbolGroup[1];
            Assert.Equal("Layers", group.Name);
            // A DotSymbol value is read as a name or, like 17, as a number. An unknown name
            // becomes 0, and the repeated keyword keeps its own entry.
            Assert.Equal(new[] { DotSymbol.Gas, DotSymbol.Water, (DotSymbol)0, DotSymbol.Water }, group.SymbolList.ToArray());

            Assert.True(library.ActiveSymbolGroup("Layers"));
            // The keyword 油层 is listed twice, and the first entry, Gas, wins.
            Assert.Equal(DotSymbol.Gas, library.GetSymbolByKeyWord("油层"));
            Assert.Equal(DotSymbol.Water, library.GetSymbolByKeyWord("水层"));
            Assert.Equal(DotSymbol.Water, library.GetSymbolByIndex(1));
        }
    }
}
