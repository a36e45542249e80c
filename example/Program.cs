/*
 * Runs one data row through the decision pipeline from the command line. It loads a factor set and
 * a decision model from one XML file, builds a one-row table from the COLUMN=VALUE arguments, then
 * calculates and prints every factor. Next it asks the model for conclusions and draws one point
 * symbol per conclusion into a PNG. The factor set must be calculated before Do is called, since
 * Do reads the results held in factorSet.Factors.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml;
using BELNEZA.DecisionTree;
using BELNEZA.DrawLibrary;

namespace BELNEZA.Example
{
    /// <summary>
    /// Calculates the factors of one data row, decides its layer and draws the symbols of the
    /// conclusions.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: BELNEZA.Example.exe <config.xml> <out.png> COLUMN=VALUE ...");
                return 1;
            }

            //读取配置：因子集与决策模型
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(args[0]);
            FactorSet factorSet = new FactorSet();
            factorSet.InitByConfig(xmlDoc.DocumentElement["FactorSet"]);
            DecisionModel model = new DecisionModel();
            model.InitByConfig(xmlDoc.DocumentElement["DecisionModel"]);

            //一行数据：列名=值
            DataTable table = new DataTable();
            List<object> values = new List<object>();
            for (int i = 2; i < args.Length; i++)
            {
                // Splitting into at most two parts keeps any further '=' inside the value.
                string[] pair = args[i].Split(new char[] { '=' }, 2);
                // Columns added by name alone are string columns, so every value reaches the
                // factors as text.
                table.Columns.Add(pair[0]);
                values.Add(pair[1]);
            }
            // Values are added in the same order as the columns, so each value lands under its own
            // name.
            DataRow row = table.Rows.Add(values.ToArray());

            factorSet.Calculate(row);
            foreach (BaseFactor factor in factorSet.Factors.Values)
            {
                Console.WriteLine("{0} ({1}) = {2}", factor.Name, factor.Alias, factor.Result);
            }

            //决策，并绘制每个结论的符号
            List<DecisonConclusion> conclusions = model.Do(factorSet.Factors);
            DotSymbolDraw draw = new DotSymbolDraw(DotSymbol.Circle);
            draw.radius = 10;
            Pen drawPen = new Pen(Color.Black);
            Brush drawBrush = new SolidBrush(Color.Gray);
            // Each symbol gets a 30-pixel cell plus 10 pixels of margin. With two conclusions the
            // image is 70 by 30 and the centres fall at x 20 and 50, y 15, so a radius of 10 fits
            // inside each cell.
            using (Bitmap bitmap = new Bitmap(30 * conclusions.Count + 10, 30))
            {
                using (Graphics dc = Graphics.FromImage(bitmap))
                {
                    dc.Clear(Color.White);
                    for (int i = 0; i < conclusions.Count; i++)
                    {
                        DotSymbol symbol = DotSymbolLibrary.MainInstance.GetSymbolByKeyWord(conclusions[i].Conclusion);
                        Console.WriteLine("{0} -> {1}", conclusions[i].Conclusion, symbol);
                        draw.SetSymbol(symbol);
                        draw.Draw2D(dc, 20 + 30 * i, 15, ref drawPen, ref drawBrush);
                    }
                }
                bitmap.Save(args[1], ImageFormat.Png);
            }
            return 0;
        }
    }
}
