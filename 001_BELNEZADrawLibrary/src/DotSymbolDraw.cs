/*
 * Defines a fixed set of point symbols and draws any one of them with GDI+ centred on a point. It
 * also holds the keyword and index lookups that choose a symbol. DotSymbolDraw keeps one symbol
 * type, a radius and a rotation angle, and Draw2D switches on the type to paint a polygon,
 * ellipse, pie split or resource image inside a square of side 2·radius around the point. To draw
 * the same symbol at many points, BeginMulitDraw2D renders it once into a cached bitmap,
 * MulitDraw2D stamps that bitmap at each point and EndMulitDraw2D releases it, so the three must
 * be called in that order. DotSymbolGroup loads named symbol lists and keyword maps from XML, and
 * DotSymbolLibrary keeps those groups after a built-in group 0 and answers lookups from whichever
 * group is active.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace BELNEZA.DrawLibrary
{
    /// <summary>
    /// Members have fixed integers from 1 to 49, and DotSymbolGroup.InitByXMLNode also accepts
    /// numeric text, so renumbering a member changes what numeric XML text parses to.
    /// </summary>
    [Serializable]
    public enum DotSymbol
    {
        /// <summary>
        /// 方形
        /// </summary>
        Square = 1,
        /// <summary>
        /// 菱形
        /// </summary>
        Diamond = 2,
        /// <summary>
        /// 正三角
        /// </summary>
        Triangle = 3,
        /// <summary>
        /// 倒三角
        /// </summary>
        InvertedTriangle = 4,
        /// <summary>
        /// 圆
        /// </summary>
        Circle = 5,
        /// <summary>
        /// 加号
        /// </summary>
        Plus = 6,
        /// <summary>
        /// 交叉
        /// </summary>
        Cross = 7,
        /// <summary>
        /// 五角星
        /// </summary>
        Star = 8,
        /// <summary>
        /// 五边形
        /// </summary>
        Pentagon = 9,
        /// <summary>
        /// 六边形
        /// </summary>
        Hexagon = 10,
        /// <summary>
        /// 三角形
        /// </summary>
        ThreeAngel=11,
        /// <summary>
        /// 四角形
        /// </summary>
        FourAngel=12,
        /// <summary>
        /// 六角形
        /// </summary>
        SixAngel = 13,
        /// <summary>
        /// 梅花
        /// </summary>
        Cocklebur = 14,


        /// <summary>
        /// 干井
        /// </summary>
        Desiccate = 15,

        /// <summary>
        /// 油
        /// </summary>
        Oil = 16,
        /// <summary>
        /// 水
        /// </summary>
        Water = 17,
        /// <summary>
        /// 气
        /// </summary>
        Gas = 18,
        /// <summary>
        /// 含油水
        /// </summary>
        OilInWater = 19,

        /// <summary>
        /// 含水油
        /// </summary>
        WaterInOil=20,
        /// <summary>
        /// 油水同
        /// </summary>
        OilWaterHalf = 21,

        /// <summary>
        /// 含水气
        /// </summary>
        WaterInGas = 22,

        /// <summary>
        /// 含气水
        /// </summary>
        GasInWater = 23,
        /// <summary>
        /// 气水同
        /// </summary>
        WaterGasHalf = 24,

        /// <summary>
        /// 含油气	
        /// </summary>
        OilInGas = 25,

        /// <summary>
        /// 含气油
        /// </summary>
        GasInOil = 26,

        /// <summary>
        /// 油气同
        /// </summary>
        OilGasHalf = 27,

        /// <summary>
        /// The arrow members are the only ones Draw2D rotates, by DotSymbolDraw.angle about the
        /// symbol's centre; at angle 0 they point toward positive x.
        /// </summary>
        [Description("实心箭头")]
        SimpleArrow = 28,

        [Description("燕尾箭头")]
        SwallowtailArrow = 29,

        [Description("线箭头")]
        OpenArrow = 30,

        /// <summary>
        /// NoArrow has no case in Draw2D, so it falls to the default branch and draws nothing.
        /// </summary>
        NoArrow = 31,

        /// <summary>
        /// SO_ members are drawn by scaling a bitmap resource into the symbol's square instead of
        /// building geometry.
        /// </summary>
        SO_Desiccate = 32,

        SO_Oil = 33,

        /// <summary>
        /// 水
        /// </summary>
        SO_Water = 34,
        /// <summary>
        /// 气
        /// </summary>
        SO_Gas = 35,
        /// <summary>
        /// 含油水
        /// </summary>
        SO_OilInWater = 36,

        /// <summary>
        /// 含水油
        /// </summary>
        SO_WaterInOil = 37,
        /// <summary>
        /// 油水同
        /// </summary>
        SO_OilWaterHalf = 38,

        /// <summary>
        /// 含水气
        /// </summary>
        SO_WaterInGas = 39,

        /// <summary>
        /// 含气水
        /// </summary>
        SO_GasInWater = 40,
        /// <summary>
        /// 气水同
        /// </summary>
        SO_WaterGasHalf = 41,

        /// <summary>
        /// 含油气	
        /// </summary>
        SO_OilInGas = 42,

        /// <summary>
        /// 含气油
        /// </summary>
        SO_GasInOil = 43,

        /// <summary>
        /// 油气同
        /// </summary>
        SO_OilGasHalf = 44,

        /// <summary>
        /// 差气
        /// </summary>
        SO_NoGas = 45,

        /// <summary>
        /// 差油
        /// </summary>
        SO_NoOil = 46,

        /// <summary>
        /// 水干
        /// </summary>
        SO_WaterDes = 47,
        /// <summary>
        /// 油干
        /// </summary>
        SO_OilDes = 48,

        /// <summary>
        /// 致密
        /// </summary>
        SO_TightLayer = 49,
    }
    /// <summary>
    /// The same instance can draw at any number of points, because only symbolType, radius and
    /// angle decide what is drawn. radius (default 5) is half the side of the square the symbol
    /// occupies around its centre.
    /// </summary>
    [Serializable]
    public class DotSymbolDraw
    {
        /// <summary>
        /// Rotation in degrees passed to Matrix.RotateAt. GDI+ y grows downward, so positive values
        /// turn an arrow clockwise on screen. Symbols other than the arrows ignore it.
        /// </summary>
        public float angle = 0;
        
        

        /// <summary>
        /// 标注符号的半径
        /// </summary>
        public int radius = 5;
        //符号的类型
        DotSymbol symbolType = DotSymbol.Circle;

        /// <summary>
        /// Off-screen surface and bitmap for the cached symbol. Both are null outside a
        /// BeginMulitDraw2D/EndMulitDraw2D pair. memDC draws into memBitmap, so it is disposed
        /// first.
        /// </summary>
        private Graphics memDC;
        private Bitmap memBitmap;

        /// <summary>
        /// Fixed fills for the fluid symbols, shared by every draw of this instance. Those cases
        /// use these brushes and BLACK_PEN instead of the caller's pen and brush, so the caller
        /// cannot recolour them.
        /// </summary>
        private readonly Brush OIL_BRUSH = new SolidBrush(Color.FromArgb(230, 0, 18));
        private readonly Brush WATER_BRUSH = new SolidBrush(Color.FromArgb(0, 160, 233));
        private readonly Brush GAS_BRUSH = new SolidBrush(Color.FromArgb(255, 241, 0));
        private readonly Brush DESICCATE_BRUSH = new SolidBrush(Color.White);
        private readonly Pen BLACK_PEN = new Pen(Color.Black, 1);


        /// <summary>
        /// Only sets the type; radius and angle keep their defaults of 5 and 0 until the caller
        /// changes them.
        /// </summary>
        public DotSymbolDraw(DotSymbol symbol)
        {
            symbolType = symbol;
        }
        /// <summary>
        /// Renders the current symbol once into a new bitmap (4·radius+1 pixels square) with its
        /// centre at (2·radius, 2·radius), so MulitDraw2D can stamp it without recomputing
        /// geometry. Any previous cache is released first. The pen, brush, symbolType and angle are
        /// read only during this call, so later changes to them do not reach the cached image until
        /// Begin is called again.
        /// </summary>
        public bool BeginMulitDraw2D(ref Pen drawPen ,ref Brush drawBrush)
        {
            EndMulitDraw2D();
            // Example: radius 5 gives a 21×21 bitmap centred at (10,10). The symbol spans 5 pixels
            // from the centre, which leaves about radius pixels of margin for the pen width and
            // for the star-type shapes drawn at radius+2.
            int sizeR = radius * 4;
               memBitmap = new Bitmap(sizeR + 1, sizeR + 1);

               memDC = Graphics.FromImage(memBitmap);
               // Antialiasing is baked into the cached bitmap here, so the target Graphics
               // settings do not change how the stamped edges look.
               memDC.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
               memDC.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
               memDC.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

               // If drawing reports failure, the half-built cache is released so MulitDraw2D does
               // not stamp a partial image.
               if (!Draw2D(memDC, 2 * radius, 2 * radius, ref drawPen, ref drawBrush))
               {
                   EndMulitDraw2D();
                   return false;
               }
            return true;
        }
        
        /// <summary>
        /// Stamps the cached bitmap so its centre lands on (x,y). With radius 5 and point (100,50),
        /// the top-left goes to (90,40). radius is read again here, so changing it after
        /// BeginMulitDraw2D shifts the image off-centre. Before Begin or after End the bitmap is
        /// null and DrawImage throws.
        /// </summary>
        public bool MulitDraw2D(Graphics dc, float x, float y)
        {
             dc.DrawImage(memBitmap, x - 2 * radius, y - 2 * radius);
             return true;
        }
        /// <summary>
        /// Same placement as the (x, y) overload, using the point's coordinates.
        /// </summary>
        public bool MulitDraw2D(Graphics dc, PointF dotPos)
        {
             dc.DrawImage(memBitmap, dotPos.X - 2 * radius, dotPos.Y - 2 * radius);
             return true;
        }

        /// <summary>
        /// Disposes and clears both cached objects. The null checks make a second call, or a call
        /// before any Begin, do nothing. BeginMulitDraw2D calls it first so a new cache replaces
        /// the old one.
        /// </summary>
        public bool EndMulitDraw2D()
        {
            if (memDC != null)
                memDC.Dispose();
             memDC = null;
             if (memBitmap != null)
                memBitmap.Dispose();
             memBitmap = null;
    
             return true;
        }
        public DotSymbol GetSymbol()
        {
            return symbolType;
        }
        /// <summary>
        /// Changing the type does not refresh a cache already made by BeginMulitDraw2D.
        /// </summary>
        public void SetSymbol(DotSymbol symbol)
        {
            symbolType = symbol;
        }
      
        /// <summary>
        /// Forwards to the (x, y) overload. Draw2D never reassigns the pen or brush it receives by
        /// ref.
        /// </summary>
        public bool Draw2D(Graphics dc, PointF dotPos, ref Pen drawPen,ref Brush drawBrush)
        {
            return Draw2D(dc, dotPos.X, dotPos.Y, ref drawPen, ref  drawBrush);
        }
        /// <summary>
        /// Draws the current symbol centred on (x,y) and returns true in every case. Most shapes
        /// are filled with drawBrush and then outlined with drawPen so the outline stays on top.
        /// Fluid symbols use the fixed brushes and BLACK_PEN, and SO_ symbols draw a resource
        /// bitmap.
        /// </summary>
        public bool Draw2D(Graphics dc, float x, float y, ref Pen drawPen, ref Brush drawBrush)
        {
            int nSize = radius*2;
            // rt is the 2·radius square centred on the point; for example, radius 5 at (100,50)
            // covers x 95..105 and y 45..55. Circles, squares, pies and images all fill it, and
            // HitTest checks the same box.
            RectangleF rt = new RectangleF(x - radius, y - radius, nSize, nSize);
            switch (symbolType)
            {
                case DotSymbol.Circle://圆
                    //绘制实心圆
                    dc.FillEllipse(drawBrush, rt);
                    dc.DrawEllipse(drawPen, rt);
                    break;
                // Cross is one 12-vertex polygon tracing an X whose arms are diagonal bands, and
                // fSubDist = radius/2 sets where the arms meet. With radius 5, the first vertices
                // are (x-5, y+2.5), (x-2.5, y+5) and (x, y+2.5), which is the notch on the lower
                // side.
                case DotSymbol.Cross://交叉
                    float fSubDist = radius / 2.0f;
                    PointF[] aptCross ={
                                        new PointF(x - radius, y + fSubDist),
                                        new PointF(x - fSubDist, y + radius),
                                        new PointF(x, y + fSubDist),
                                        new PointF(x + fSubDist, y + radius),
                                        new PointF(x + radius, y + fSubDist),
                                        new PointF(x + fSubDist, y),
                                        new PointF(x + radius, y - fSubDist),
                                        new PointF(x + fSubDist, y - radius),
                                        new PointF(x, y - fSubDist),
                                        new PointF(x - fSubDist, y - radius),
                                        new PointF(x - radius, y - fSubDist),
                                        new PointF(x - fSubDist, y)
                                      };

                    dc.FillPolygon(drawBrush, aptCross);
                    dc.DrawPolygon(drawPen, aptCross);
                    break;
                // The four diamond corners sit at distance radius straight up, right, down and
                // left of the centre.
                case DotSymbol.Diamond://菱形
                    PointF[] aptDiamond ={
                                        new PointF(x, (y - radius)),
                                        new PointF(x + radius, y),
                                        new PointF(x, (y + radius)),
                                        new PointF(x - radius, y)
                                      };
                    dc.FillPolygon(drawBrush, aptDiamond);
                    dc.DrawPolygon(drawPen, aptDiamond);
                    break;
                // Draws a pointy-top regular hexagon inscribed in a circle of radius. fy
                // (radius·√3/2) is the horizontal offset and fx (radius/2) the vertical one, so
                // with radius 5 the right edge runs from (x+4.33, y-2.5) to (x+4.33, y+2.5).
                case DotSymbol.Hexagon://六边形
                    float fx = (float)(radius * 0.5);
                    float fy = (float)(Math.Sqrt(3) * radius * 0.5);
                    PointF[] aptHexagon ={
                                      new PointF( x, (y - radius)),
                                      new PointF( x + fy, (y - fx)),
                                      new PointF( x+fy, (y + fx)),
                                      new PointF( x, (y + radius)),
                                      new PointF( x - fy, (y + fx)),
                                      new PointF( x -fy, (y - fx))
                                  };
                    dc.FillPolygon(drawBrush, aptHexagon);
                    dc.DrawPolygon(drawPen, aptHexagon);
                    break;
                // The top edge lies on the centre line and the apex at y+radius, so the shape
                // fills only the lower half of rt. Triangle mirrors this into the upper half.
                case DotSymbol.InvertedTriangle://倒三角
                    PointF[] aptInvertedTriangle ={
                                        new PointF(x , y + radius),
                                        new PointF(x + radius, y),
                                        new PointF(x - radius, y)
                                      };
                    dc.FillPolygon(drawBrush, aptInvertedTriangle);
                    dc.DrawPolygon(drawPen, aptInvertedTriangle);
                    break;
                // Regular pentagon inscribed in a circle of radius with one vertex straight up.
                // Neighbouring vertices are 72° apart, so the second sits at offset (r·sin72,
                // -r·cos72) and the third at (r·sin36, r·cos36). For radius 5 these are about
                // (4.76, -1.55) and (2.94, 4.05).
                case DotSymbol.Pentagon://五边形
                    double sin36 = Math.Sin(36 * Math.PI / 180);
                    double cos36 = Math.Cos(36 * Math.PI / 180);
                    double sin72 = Math.Sin(36 * Math.PI / 180 * 2);
                    double cos72 = Math.Cos(36 * Math.PI / 180 * 2);
                    float px_1 =(float) (radius * sin36);
                    float py_1 = (float)(radius * cos36);
                    float px_2 = (float)(radius * sin72);
                    float py_2 = (float)(radius * cos72);
                    PointF[] aptPentagon ={ new PointF(x,y-radius),
                                    new PointF(x+px_2,y-py_2),
                                    new PointF(x+px_1,y+py_1),
                                    new PointF(x-px_1,y+py_1),
                                    new PointF(x-px_2,y-py_2)};
                    dc.FillPolygon(drawBrush, aptPentagon);
                    dc.DrawPolygon(drawPen, aptPentagon);
                    break;
                // Plus is a 12-vertex outline of two crossing bars. The half bar width is rounded
                // up to a whole pixel, so radius 5 gives ceil(1.67) = 2, making bars 4 wide and 10
                // long.
                case DotSymbol.Plus://加号
                    int iHalfBarWidth = (int)Math.Ceiling(radius / 3.0f);
                    PointF[] aptPlus ={
                                    new PointF(x - radius, y + iHalfBarWidth),
                                    new PointF(x - iHalfBarWidth, y + iHalfBarWidth),
                                    new PointF(x - iHalfBarWidth, y + radius),
                                    new PointF(x + iHalfBarWidth, y + radius),
                                    new PointF(x + iHalfBarWidth, y + iHalfBarWidth),
                                    new PointF(x + radius, y + iHalfBarWidth),
                                    new PointF(x + radius, y - iHalfBarWidth),
                                    new PointF(x + iHalfBarWidth, y - iHalfBarWidth),
                                    new PointF(x + iHalfBarWidth, y - radius),
                                    new PointF(x - iHalfBarWidth, y - radius),
                                    new PointF(x - iHalfBarWidth, y - iHalfBarWidth),
                                    new PointF(x - radius, y - iHalfBarWidth)};
                    dc.FillPolygon(drawBrush, aptPlus);
                    dc.DrawPolygon(drawPen, aptPlus);
                    break;
                // The square fills rt exactly, so it covers the whole HitTest box.
                case DotSymbol.Square://方形

                    dc.FillRectangle(drawBrush, rt);
                    //绘制外围得线
                    dc.DrawRectangle(drawPen, rt.X, rt.Y, rt.Width, rt.Height);
                    break;
                // Star and the other angle shapes get their vertices from DrawAngleShp at
                // radius+2. Their tips therefore reach 2 pixels beyond rt and beyond the HitTest
                // box.
                case DotSymbol.Star://五角星
                    PointF[] aptStar;
                    DrawAngleShp(5, radius+2, x, y, out aptStar);
                    dc.FillPolygon(drawBrush, aptStar);
                    dc.DrawPolygon(drawPen, aptStar);
                    break;
                case DotSymbol.FourAngel:
                    PointF[] aptFourAngel;
                    DrawAngleShp(4, radius+2, x, y, out aptFourAngel);
                    dc.FillPolygon(drawBrush, aptFourAngel);
                    dc.DrawPolygon(drawPen, aptFourAngel);
                    break;
                case DotSymbol.ThreeAngel:
                    PointF[] aptThreeAngel;
                    DrawAngleShp(3, radius+2, x, y, out aptThreeAngel);
                    dc.FillPolygon(drawBrush, aptThreeAngel);
                    dc.DrawPolygon(drawPen, aptThreeAngel);
                    break;
                case DotSymbol.SixAngel:
                    PointF[] aptSixAngel;
                    DrawAngleShp(6, radius+2, x, y, out aptSixAngel);
                    dc.FillPolygon(drawBrush, aptSixAngel);
                    dc.DrawPolygon(drawPen, aptSixAngel);
                    break;
                // Cocklebur uses 12 points, giving 24 vertices 15° apart. With radius 5 the tips
                // are at 7 and the notches at 7·cos15°·0.6 ≈ 4.06.
                case DotSymbol.Cocklebur://梅花
                    PointF[] aptCocklebur;
                    DrawAngleShp(12, radius+2, x, y, out aptCocklebur);
                    dc.FillPolygon(drawBrush, aptCocklebur);
                    dc.DrawPolygon(drawPen, aptCocklebur);
                    break;

                // The apex is at y-radius, and the base lies on the centre line from x-radius to
                // x+radius.
                case DotSymbol.Triangle://三角形
                    PointF[] aptTriangle ={
                                        new PointF(x, (y - radius)),
                                        new PointF(x + radius, y),
                                        new PointF(x - radius, y)
                                  };
                    dc.FillPolygon(drawBrush, aptTriangle);
                    dc.DrawPolygon(drawPen, aptTriangle);
                    break;


                // Desiccate is a white circle with a full-width middle line and two half-width
                // lines at ±radius/2. The line width is ceil(0.2·radius), so radius 5 gives 1 and
                // radius 12 gives 3.
                case DotSymbol.Desiccate:
                    
                    float subRadius = radius *0.5f;
                    int penSize = (int)Math.Ceiling(radius*0.2);
                    //为了防止过于细，导致画不出线
                    Pen newPen = new Pen(Color.Black, penSize);
                    dc.FillEllipse(DESICCATE_BRUSH, rt);
                    dc.DrawEllipse(BLACK_PEN, rt);
                    dc.DrawLine(newPen, x - subRadius, y - subRadius, x + subRadius, y - subRadius);
                    dc.DrawLine(newPen, x - radius, y, x + radius, y);
                    dc.DrawLine(newPen, x - subRadius, y + subRadius, x + subRadius, y + subRadius);
                    // newPen is created on each call, so it is disposed here, while the shared
                    // BLACK_PEN and brushes stay for later draws.
                    newPen.Dispose();
                    break;
                // Single-fluid symbols fill the whole rt circle in one fixed colour and outline it
                // with the one-pixel black pen.
                case DotSymbol.Oil:
                    dc.FillEllipse(OIL_BRUSH, rt);
                    dc.DrawEllipse(BLACK_PEN, rt);
                    break;
                case DotSymbol.Water:
                    dc.FillEllipse(WATER_BRUSH, rt);
                    dc.DrawEllipse(BLACK_PEN, rt);
                    break;
                case DotSymbol.Gas:
                    dc.FillEllipse(GAS_BRUSH, rt);
                    dc.DrawEllipse(BLACK_PEN, rt);
                    break;
                // Pie angles are in degrees clockwise from the positive x axis, with y growing
                // downward. So 225° to 315° is the top quarter and 45° to 135° the bottom quarter.
                // Here oil takes the top quarter and water the other three, and the outline is
                // drawn last over both.
                case DotSymbol.OilInWater:
                    dc.FillPie(OIL_BRUSH, rt.X, rt.Y, rt.Width, rt.Height, 225, 90);
                    dc.FillPie(WATER_BRUSH, rt.X, rt.Y, rt.Width, rt.Height, 315, 270);
                    dc.DrawEllipse(BLACK_PEN, rt);
                    break;
                // Oil covers 135° through 405°, which is everything but the bottom quarter, and
                // water fills the bottom quarter from 45° to 135°.
                case DotSymbol.WaterInOil:
                    dc.FillPie(OIL_BRUSH, rt.X, rt.Y, rt.Width, rt.Height, 135, 270);
                    dc.FillPie(WATER_BRUSH, rt.X, rt.Y, rt.Width, rt.Height, 45, 90);
                    dc.DrawEllipse(BLACK_PEN, rt);
                    break;
                // 180° sweeping 180° is the top half and 0° sweeping 180° the bottom half, so oil
                // sits on top and water below.
                case DotSymbol.OilWaterHalf:
                    dc.FillPie(OIL_BRUSH, rt.X, rt.Y, rt.Width, rt.Height, 180, 180);
                    dc.FillPie(WATER_BRUSH, rt.X, rt.Y, rt.Width, rt.Height, 0, 180);
                    dc.DrawEllipse(BLACK_PEN, rt);
                    break;

                // Same split as WaterInOil with gas in place of oil: water fills the bottom
                // quarter.
                case DotSymbol.WaterInGas:
                    dc.FillPie(GAS_BRUSH, rt.X, rt.Y, rt.Width, rt.Height, 135, 270);
                    dc.FillPie(WATER_BRUSH, rt.X, rt.Y, rt.Width, rt.Height, 45, 90);
                    dc.DrawEllipse(BLACK_PEN, rt);
                    break;
                // Same split as OilInWater with gas in place of oil: gas fills the top quarter.
                case DotSymbol.GasInWater:
                    dc.FillPie(GAS_BRUSH, rt.X, rt.Y, rt.Width, rt.Height, 225, 90);
                    dc.FillPie(WATER_BRUSH, rt.X, rt.Y, rt.Width, rt.Height, 315, 270);
                    dc.DrawEllipse(BLACK_PEN, rt);
                    break;
                // Gas fills the top half and water the bottom half.
                case DotSymbol.WaterGasHalf:
                    dc.FillPie(GAS_BRUSH, rt.X, rt.Y, rt.Width, rt.Height, 180, 180);
                    dc.FillPie(WATER_BRUSH, rt.X, rt.Y, rt.Width, rt.Height, 0, 180);
                    dc.DrawEllipse(BLACK_PEN, rt);
                    break;

                // Oil takes the bottom quarter and gas the rest.
                case DotSymbol.OilInGas:
                    dc.FillPie(GAS_BRUSH, rt.X, rt.Y, rt.Width, rt.Height, 135, 270);
                    dc.FillPie(OIL_BRUSH, rt.X, rt.Y, rt.Width, rt.Height, 45, 90);
                    dc.DrawEllipse(BLACK_PEN, rt);
                    break;
                // Oil covers 315° through 585°, which is all but the top quarter, and gas fills
                // the top quarter from 225° to 315°.
                case DotSymbol.GasInOil:
                    dc.FillPie(OIL_BRUSH, rt.X, rt.Y, rt.Width, rt.Height, 315, 270);
                    dc.FillPie(GAS_BRUSH, rt.X, rt.Y, rt.Width, rt.Height, 225, 90);
                    dc.DrawEllipse(BLACK_PEN, rt);
                    break;
                // Oil fills the bottom half and gas the top half. The fills do not overlap, so
                // their order does not change the result.
                case DotSymbol.OilGasHalf:
                    dc.FillPie(OIL_BRUSH, rt.X, rt.Y, rt.Width, rt.Height, 0, 180);
                    dc.FillPie(GAS_BRUSH, rt.X, rt.Y, rt.Width, rt.Height, 180, 180);
                    dc.DrawEllipse(BLACK_PEN, rt);
                    break;

                // Each arrow polygon is built pointing along +x with its tip at (x+radius, y). The
                // rotation about (x, y) then turns it to angle.
                case DotSymbol.SimpleArrow:
                    // The Transform getter returns a copy, so rotating newSimpleArrowMatrix does not
                    // touch origSimpleArrowMatrix. The original is restored after drawing so later
                    // drawing on dc is not rotated.
                    var origSimpleArrowMatrix = dc.Transform;
                    var newSimpleArrowMatrix = dc.Transform;
                    newSimpleArrowMatrix.RotateAt(angle, new PointF(x, y));
                    dc.Transform = newSimpleArrowMatrix;
                    PointF[] aptSimpleArrow ={
                                        new PointF(x - radius, y - radius),
                                        new PointF(x - radius, y + radius),
                                        new PointF(x + radius, y )
                                      };
                    // The outline is drawn before the fill here, so the fill paints over the inner
                    // half of the pen stroke.
                    dc.DrawPolygon(drawPen, aptSimpleArrow);
                    dc.FillPolygon(drawBrush, aptSimpleArrow);
                   
                    dc.Transform = origSimpleArrowMatrix;
                    break;
                // The swallowtail adds a fourth vertex at the centre, making a concave arrowhead
                // notched at its back. It uses the same save, rotate and restore of dc.Transform
                // as SimpleArrow.
                case DotSymbol.SwallowtailArrow:
                    var origSwallowtailMatrix = dc.Transform;
                    var newSwallowtailMatrix = dc.Transform;
                    newSwallowtailMatrix.RotateAt(angle, new PointF(x, y));
                    dc.Transform = newSwallowtailMatrix;
                    PointF[] aptSwallowtailArrow ={
                                        new PointF(x - radius, y - radius),
                                        new PointF(x , y ),
                                        new PointF(x - radius, y + radius),
                                        new PointF(x + radius, y )
                                      };
                    dc.DrawPolygon(drawPen, aptSwallowtailArrow);
                    dc.FillPolygon(drawBrush, aptSwallowtailArrow);
                    dc.Transform = origSwallowtailMatrix;
                    break;
                // The open arrow is a two-segment polyline from one back corner through the tip to
                // the other. DrawLines leaves it unclosed and nothing is filled, so drawBrush is
                // not used.
                case DotSymbol.OpenArrow:
                    var  origOpenArrowMatrix = dc.Transform;
                    var newOpenArrowMatrix = dc.Transform;
                    newOpenArrowMatrix.RotateAt(angle, new PointF(x, y));
                    dc.Transform = newOpenArrowMatrix;
                    PointF[] aptOpenArrow ={
                                        new PointF(x - radius,y- radius),
                                        new PointF(x + radius,y),
                                        new PointF(x - radius,y+radius)
                                      };
                    dc.DrawLines(drawPen, aptOpenArrow);
                    dc.Transform = origOpenArrowMatrix;
                    break;
                // SO_ cases draw a resource bitmap stretched into rt and ignore drawPen, drawBrush
                // and angle.
                case DotSymbol.SO_Desiccate:
                    dc.DrawImage(BELNEZA.Rendering.Properties.Resources.干层, x - radius, y - radius, radius * 2, radius * 2);
                    break;
                case DotSymbol.SO_Oil:
                    dc.DrawImage(BELNEZA.Rendering.Properties.Resources.油层, x - radius, y - radius, radius * 2, radius * 2);
                    break;
                case DotSymbol.SO_Water:
                    dc.DrawImage(BELNEZA.Rendering.Properties.Resources.水层, x - radius, y - radius, radius * 2, radius *2);
                    break;
                case DotSymbol.SO_Gas:
                    dc.DrawImage(BELNEZA.Rendering.Properties.Resources.气层, x - radius, y - radius, radius * 2, radius * 2);
                    break;
                case DotSymbol.SO_OilInWater:
                    dc.DrawImage(BELNEZA.Rendering.Properties.Resources.含油水层, x - radius, y - radius, radius * 2, radius * 2);
                    break;
                case DotSymbol.SO_OilWaterHalf:
                    dc.DrawImage(BELNEZA.Rendering.Properties.Resources.油水同层, x - radius, y - radius, radius * 2, radius * 2);
                    break;
                case DotSymbol.SO_GasInWater:
                    dc.DrawImage(BELNEZA.Rendering.Properties.Resources.含气水层, x - radius, y - radius, radius * 2, radius * 2);
                    break;
                case DotSymbol.SO_WaterGasHalf:
                    dc.DrawImage(BELNEZA.Rendering.Properties.Resources.气水同层, x - radius, y - radius, radius * 2, radius * 2);
                    break;
                case DotSymbol.SO_OilGasHalf:
                    dc.DrawImage(BELNEZA.Rendering.Properties.Resources.油气同层, x - radius, y - radius, radius * 2, radius * 2);
                    break;
                case DotSymbol.SO_NoGas:
                    dc.DrawImage(BELNEZA.Rendering.Properties.Resources.差气层, x - radius, y - radius, radius * 2, radius * 2);

                    break;
                case DotSymbol.SO_NoOil:
                    dc.DrawImage(BELNEZA.Rendering.Properties.Resources.差油层, x - radius, y - radius, radius * 2, radius * 2); 
                    break;
                case DotSymbol.SO_WaterDes:
                    dc.DrawImage(BELNEZA.Rendering.Properties.Resources.水干层, x - radius, y - radius, radius * 2, radius * 2);
                    break;
                case DotSymbol.SO_OilDes:
                    dc.DrawImage(BELNEZA.Rendering.Properties.Resources.油干层, x - radius, y - radius, radius * 2, radius * 2);
                    break;
                case DotSymbol.SO_TightLayer:
                    dc.DrawImage(BELNEZA.Rendering.Properties.Resources.致密层, x - radius, y - radius, radius * 2, radius * 2);
                    break;
                // Any value without a case, including NoArrow or a number parsed from XML that
                // matches no member, leaves dc untouched and still returns true.
                default:break;
            }
           
         return true;
        }
        /// <summary>
        /// Tests only the axis-aligned 2·radius square around basePt, edges included, whatever the
        /// shape or angle. With radius 5 and basePt (100,50), (105,45) hits and (105.1,50) misses.
        /// The empty half beside a triangle and the corners outside a circle count as hits, while
        /// star tips drawn past radius do not.
        /// </summary>
        public bool HitTest(PointF hitPt, PointF basePt)
        {
           
            if (hitPt.X >= basePt.X - radius && hitPt.X <= basePt.X + radius &&
                hitPt.Y >=  basePt.Y -  radius && hitPt.Y <= basePt.Y + radius)
                return true;
    
            return false;
        }
        /// <summary>
        /// Builds a star outline with angleCnt points: 2·angleCnt vertices alternate between tips
        /// at distance radius and notches nearer the centre, starting with a tip straight above.
        /// The radius parameter hides the field of the same name, and Draw2D passes field radius +
        /// 2. scale is the percentage by which notches are pulled in. The vertices come back
        /// through drawPnt, and the method returns true.
        /// </summary>
        public bool DrawAngleShp(int angleCnt,float radius, float centerPntX, float centerPntY, out PointF[] drawPnt,float scale=40.0f)
        {
             // angleCnt is doubled in place, so from here on it counts vertices rather than
             // points. Star's 5 becomes 10, with stepAngle 36°.
             angleCnt *= 2;
             drawPnt = new PointF [angleCnt];
             double baseAngle = 90.0;
            double stepAngle = 360.0 / angleCnt;
            for (int i = 0; i < angleCnt; i += 2)
            {
                // Even indexes are tips. Angles start at 90° and both terms are subtracted, so i =
                // 0 gives (centerX, centerY - radius), straight up on screen, and higher i move
                // clockwise.
                drawPnt[i].X = (float)(centerPntX - radius * (Math.Cos((baseAngle + i * stepAngle) * Math.PI / 180)));
                drawPnt[i].Y = (float)(centerPntY - radius * (Math.Sin((baseAngle + i * stepAngle) * Math.PI / 180)));
            }
            // Notch distance is radius·cos(stepAngle)·(1 − scale/100). For Star with radius 7 and
            // the default scale 40, this is 7·cos36°·0.6 ≈ 3.40. scale 100 puts every notch on the
            // centre, and a scale above 100 makes the distance negative, which mirrors the notches
            // through the centre.
            double notchRadius = radius * Math.Cos(stepAngle * Math.PI / 180) * (1.0 - scale / 100.0);
            for (int i = 1; i < angleCnt; i += 2)
            {
                // Odd indexes are notches, halfway in angle between neighbouring tips.
                drawPnt[i].X = (float)(centerPntX - notchRadius * (Math.Cos((baseAngle + i * stepAngle) * Math.PI / 180)));
                drawPnt[i].Y = (float)(centerPntY - notchRadius * (Math.Sin((baseAngle + i * stepAngle) * Math.PI / 180)));
            }
            return true;
        }
    }
    /// <summary>
    /// One named symbol set. SymbolList is the ordered list used for index lookups, and its first
    /// entry is the fallback. KeyToColor maps keyword strings to symbols. DotSymbolLibrary's
    /// constructor or InitByXMLNode fills both.
    /// </summary>
    public class DotSymbolGroup
    {
        public string Name = "";
        public bool IsActive = false;
        public List<DotSymbol> SymbolList = new List<DotSymbol>();
        public Dictionary<string, DotSymbol> KeyToColor = new Dictionary<string, DotSymbol>();

        /// <summary>
        /// Reads the group's Name attribute and one entry per child node, appending to whatever the
        /// lists already hold. Each child needs KeyName, Depth and DotSymbol attributes. A missing
        /// attribute, or a child such as an XML comment that has no attributes, throws
        /// NullReferenceException. Returns true once every child is read.
        /// </summary>
        public bool InitByXMLNode(System.Xml.XmlNode elem)
        {
            this.Name = elem.Attributes["Name"].InnerText;
            foreach (System.Xml.XmlNode itemElement in elem.ChildNodes)
            {
                string keyName = itemElement.Attributes["KeyName"].InnerText;
                string depthString = itemElement.Attributes["Depth"].InnerText;
                double depth = 0;
                // A Depth that does not parse leaves depth at 0 instead of throwing.
                double.TryParse(depthString, out depth);
                string symbolString = itemElement.Attributes["DotSymbol"].InnerText;
                DotSymbol dotSymbol= DotSymbol.Circle;

                // Accepts case-sensitive member names or numeric text, so "8" gives Star and an
                // undefined number such as "99" is kept as is. On failure TryParse sets dotSymbol
                // to 0, which matches no member and draws nothing. The Circle initialiser is
                // always overwritten here.
                Enum.TryParse<DotSymbol>(symbolString, out dotSymbol);
                SymbolList.Add(dotSymbol);
                // Every entry is appended to SymbolList, but for a repeated KeyName only the first
                // symbol is kept in KeyToColor.
                if (!KeyToColor.ContainsKey(keyName))
                    this.KeyToColor.Add(keyName, dotSymbol);
            }
            return true;
        }
        /// <summary>
        /// Unknown keywords fall back to the first listed symbol. With an empty SymbolList that
        /// fallback throws ArgumentOutOfRangeException, and a null keyword throws
        /// ArgumentNullException from ContainsKey.
        /// </summary>
        public DotSymbol GetSymbolByKeyWord(string keyWord)
        {
            if (!KeyToColor.ContainsKey(keyWord))
                return SymbolList[0];
            return KeyToColor[keyWord];
        }
    }
    /// <summary>
    /// Keeps the symbol groups, starting with the built-in group at index 0, and tracks one active
    /// group that keyword and index lookups read. Groups loaded by Open are appended after it.
    /// </summary>
    public class DotSymbolLibrary
    {
        /// <summary>
        /// Shared instance created when the type is first used and returned by MainInstance; the
        /// public constructor can still make separate libraries.
        /// </summary>
        private static DotSymbolLibrary mainSymbolLibrary = new DotSymbolLibrary();

        public List<DotSymbolGroup> SymbolGroup
        {
            get { return m_symbolGroup; }
        }
        public static DotSymbolLibrary MainInstance
        {
            get { return DotSymbolLibrary.mainSymbolLibrary; }
        }

        private List<DotSymbolGroup> m_symbolGroup = new List<DotSymbolGroup>();
        private DotSymbolGroup m_activeGroup = null;

        /// <summary>
        /// Builds the built-in group: fourteen geometric shapes that index lookups cycle through in
        /// this order, plus keywords mapped to the fluid symbols. It starts as the active group
        /// with an empty Name and IsActive false; only an ActiveSymbolGroup call sets the flag.
        /// </summary>
        public DotSymbolLibrary()
        {
            m_activeGroup = new DotSymbolGroup();
            //设置默认的组实例
            m_activeGroup.SymbolList.AddRange(new DotSymbol[] { 
                                                        DotSymbol.Square ,
                                                        DotSymbol.Diamond ,
                                                        DotSymbol.Triangle ,
                                                        DotSymbol.InvertedTriangle ,
                                                        DotSymbol.Circle ,
                                                        DotSymbol.Plus ,
                                                        DotSymbol.Cross ,
                                                        DotSymbol.Star,
                                                        DotSymbol.Pentagon ,
                                                        DotSymbol.Hexagon ,
                                                        DotSymbol.ThreeAngel,
                                                        DotSymbol.FourAngel,
                                                        DotSymbol.SixAngel,
                                                        DotSymbol.Cocklebur
                                                         });
            // These are the only keywords the built-in group knows. Any other keyword looked up
            // while it is active returns Square, the first shape.
            m_activeGroup.KeyToColor.Add("干层", DotSymbol.Desiccate);
            m_activeGroup.KeyToColor.Add("油层", DotSymbol.Oil);
            m_activeGroup.KeyToColor.Add("水层", DotSymbol.Water);
            m_activeGroup.KeyToColor.Add("气层", DotSymbol.Gas);

            m_activeGroup.KeyToColor.Add("含油水层", DotSymbol.OilInWater);
            m_activeGroup.KeyToColor.Add("含水油层", DotSymbol.WaterInOil);
            m_activeGroup.KeyToColor.Add("油水同层", DotSymbol.OilWaterHalf);

            m_activeGroup.KeyToColor.Add("含水气层", DotSymbol.WaterInGas);
            m_activeGroup.KeyToColor.Add("含气水层", DotSymbol.GasInWater);
            m_activeGroup.KeyToColor.Add("水气同层", DotSymbol.WaterGasHalf);

            m_activeGroup.KeyToColor.Add("含油气层", DotSymbol.OilInGas);
            m_activeGroup.KeyToColor.Add("含气油层", DotSymbol.GasInOil);
            m_activeGroup.KeyToColor.Add("油气同层", DotSymbol.OilGasHalf);


            
            m_symbolGroup.Add(m_activeGroup);
        }

        /// <summary>
        /// Appends one group per child of the root element after any groups already present and
        /// leaves the active group unchanged. Opening the same file twice adds its groups twice.
        /// Returns false for an empty path or a missing file.
        /// </summary>
        public bool Open(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                return false;
            if (!System.IO.File.Exists(filePath))
                return false;
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            // With no resolver, Load does not fetch DTDs or other external resources named in the
            // file.
            xmlDoc.XmlResolver = null;
            System.Xml.XmlElement root = null;
            try
            {
                // Only IOException is caught. Malformed XML raises XmlException from Load, and
                // errors thrown inside InitByXMLNode are not caught either, so both reach the
                // caller. Groups appended before a failing one stay in the list.
                xmlDoc.Load(filePath);
                root = xmlDoc.DocumentElement;
            }
            catch (System.IO.IOException)
            {
                return false;
            }
            
            foreach (System.Xml.XmlNode elem in root.ChildNodes)
            {
                DotSymbolGroup ptrDotSymbolGroup = new DotSymbolGroup();
                ptrDotSymbolGroup.InitByXMLNode(elem);
                m_symbolGroup.Add(ptrDotSymbolGroup);
            }
            return true;
        }

        /// <summary>
        /// Selects by position in SymbolGroup. An out-of-range index returns false and leaves the
        /// current group active. The old flag is cleared before the new one is set, so selecting
        /// the active index again leaves it flagged.
        /// </summary>
        public bool ActiveSymbolGroup(int symbolGroupIndex)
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

        public bool ActiveSymbolGroup(string name)
        {

            // Group 0 is selected first, so a name that matches no group leaves group 0 active and
            // the method still returns true. The group active before is no longer marked active.
            m_activeGroup.IsActive = false;
            m_activeGroup = m_symbolGroup[0];
            m_activeGroup.IsActive = true;
            foreach (DotSymbolGroup group in m_symbolGroup)
            {
                // The comparison is ordinal and case-sensitive, and a null name matches nothing.
                // When names are duplicated, the first group in the list wins.
                if (group.Name.Equals(name))
                {
                    //切换之
                    m_activeGroup.IsActive = false;
                    m_activeGroup = group;
                    m_activeGroup.IsActive = true;
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the first group with the given name, or else group 0, so the caller cannot tell
        /// a match from the fallback. The active group is not changed.
        /// </summary>
        public DotSymbolGroup GetCroupByName(string groupName)
        {
            foreach (DotSymbolGroup itemGroup in m_symbolGroup)
            {
                if (itemGroup.Name.Equals(groupName))
                    return itemGroup;
            }
            return m_symbolGroup[0];
        }

        /// <summary>
        /// Cycles through the active group's list: with the 14 built-in shapes, index 17 gives 17 %
        /// 14 = 3, InvertedTriangle. A negative index leaves a negative remainder and the list
        /// indexer throws. An empty list throws DivideByZeroException.
        /// </summary>
        public DotSymbol GetSymbolByIndex(int index)
        {
            return m_activeGroup.SymbolList[index % m_activeGroup.SymbolList.Count];
        }

        /// <summary>
        /// Same lookup as DotSymbolGroup.GetSymbolByKeyWord, applied to whichever group is active.
        /// </summary>
        public DotSymbol GetSymbolByKeyWord(string keyWord)
        {
            if (!m_activeGroup.KeyToColor.ContainsKey(keyWord))
                return m_activeGroup.SymbolList[0];
            return m_activeGroup.KeyToColor[keyWord];
        }
        /// <summary>
        /// Returns true only if the active group maps the keyword, which tells a real match apart
        /// from GetSymbolByKeyWord's SymbolList[0] fallback.
        /// </summary>
        public bool IsContainKey(string keyWord)
        {

            if (!m_activeGroup.KeyToColor.ContainsKey(keyWord))
                return false;
            return true;
        }
    }
}
