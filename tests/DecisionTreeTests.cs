/*
 * Checks the decision-tree library against one shared XML configuration. The configuration holds a
 * FactorSet with a product factor and a 'similar' factor, and a DecisionModel whose Start node
 * branches on porosity and whose Pick node holds extremum lines. The helpers parse the XML, assert
 * that each InitByConfig succeeds, build a data row and collect conclusion strings. Each test then
 * loads, calculates and decides, in that order. SaveAndLoadBack also checks that writing the
 * objects back to XML and loading them again gives identical XML.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml;
using BELNEZA.DecisionTree;
using Xunit;

namespace BELNEZA.Tests
{
    /// <summary>
    /// Loads a factor set and a decision model from XML, calculates them on a data row and decides.
    /// </summary>
    public class DecisionTreeTests
    {
        /// <summary>
        /// Porosity is PHI times 100 once k is substituted, and Shape compares columns A, B and C
        /// with the constants 1, 2 and 3. In Decide, Start (Single) follows only its first true
        /// line, while Pick (Mulitple) lets every matching line add an end node.
        /// </summary>
        const string CONFIG = @"<Config>
<FactorSet according_as_data_item='Well'>
  <Factor name='Porosity' alias='孔隙度' formatter='a*k'>
    <VariableSet><Variable name='a'>PHI</Variable></VariableSet>
    <ConstantSet><Constan name='k'>100</Constan></ConstantSet>
  </Factor>
  <Factor name='Shape' alias='形态' formatter='similar'>
    <VariableSet><Variable name='x'>A</Variable><Variable name='y'>B</Variable><Variable name='z'>C</Variable></VariableSet>
    <ConstantSet><Constan name='x'>1</Constan><Constan name='y'>2</Constan><Constan name='z'>3</Constan></ConstantSet>
  </Factor>
</FactorSet>
<DecisionModel start_node='Start'>
  <Node name='Start' type='Node' line_mode='Single'>
    <Tupe condition='P &gt; LIMIT' to_node='Pick'>
      <RelatingFactor factor_name='P'>Porosity</RelatingFactor>
      <RelatingConstan name='LIMIT'>10</RelatingConstan>
    </Tupe>
    <Tupe condition='P &gt;= 0' to_node='Dry'>
      <RelatingFactor factor_name='P'>Porosity</RelatingFactor>
    </Tupe>
  </Node>
  <!-- 流体 -->
  <Node name='Pick' type='Node' line_mode='Mulitple'>
    <Tupe condition='max' to_node='Oil'><RelatingConstan name='n'>Porosity</RelatingConstan></Tupe>
    <!-- 最小 -->
    <Tupe condition='min' to_node='Water'><RelatingConstan name='n'>Porosity</RelatingConstan></Tupe>
    <Tupe condition='min' to_node='Dry'><RelatingConstan name='n'>Shape</RelatingConstan></Tupe>
    <Tupe condition='1 = 1' to_node='Nowhere' />
  </Node>
  <!-- 结论 -->
  <Node name='Oil' type='EndNode' save_data_item='Result' save_column='Layer' line_mode='Single'>油层</Node>
  <Node name='Water' type='EndNode' save_data_item='Result' save_column='Layer' line_mode='Single'>水层</Node>
  <Node name='Dry' type='EndNode' save_data_item='Result' save_column='Layer' line_mode='Single'>干层</Node>
</DecisionModel>
</Config>";

        static XmlElement Load(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        static FactorSet LoadFactors(XmlElement root)
        {
            FactorSet factorSet = new FactorSet();
            Assert.True(factorSet.InitByConfig(root["FactorSet"]));
            return factorSet;
        }

        static DecisionModel LoadModel(XmlElement root)
        {
            DecisionModel model = new DecisionModel();
            Assert.True(model.InitByConfig(root["DecisionModel"]));
            return model;
        }

        /// <summary>
        /// A row of the given columns and values.
        /// </summary>
        static DataRow Row(params object[] columnsAndValues)
        {
            DataTable table = new DataTable();
            for (int i = 0; i < columnsAndValues.Length; i += 2)
            {
                // Even positions are column names and odd positions their values. The columns are
                // string columns, so a value such as 0.15 is stored as text.
                table.Columns.Add((string)columnsAndValues[i]);
            }
            // The row is not added to table.Rows; the factors only read its columns.
            DataRow row = table.NewRow();
            for (int i = 0; i < columnsAndValues.Length; i += 2)
            {
                row[(string)columnsAndValues[i]] = columnsAndValues[i + 1];
            }
            return row;
        }

        static string[] Conclusions(DecisionModel model, FactorSet factorSet)
        {
            return model.Do(factorSet.Factors).Select(c => c.Conclusion).ToArray();
        }

        [Fact]
        public void LoadFactorSet()
        {
            XmlElement root = Load(CONFIG);
            FactorSet factorSet = LoadFactors(root);
            // The formatter 'a*k' yields a plain BaseFactor, and 'similar' yields a SimilarFactor.
            Assert.IsType<BaseFactor>(factorSet.Factors["Porosity"]);
            Assert.IsType<SimilarFactor>(factorSet.Factors["Shape"]);
            // Constants are put into the formula text at load time, so CalFormatter holds a*100
            // while the variable a stays symbolic until calculation.
            Assert.Equal("a*100", factorSet.Factors["Porosity"].CalFormatter);
            Assert.Equal("孔隙度", factorSet.GetNameAndAlias()["Porosity"]);
            Assert.Equal("Well", factorSet.AccordingAsDataItem);
            // Passing the Config root instead of its FactorSet child makes loading fail.
            Assert.False(new FactorSet().InitByConfig(root));
        }

        [Fact]
        public void CalculateOnADataRow()
        {
            FactorSet factorSet = LoadFactors(Load(CONFIG));
            Assert.True(factorSet.Calculate(Row("PHI", 0.15, "A", 1, "B", 2, "C", 3)));
            // 0.15 times 100 is 15, compared to six decimals.
            Assert.Equal(15, factorSet.Factors["Porosity"].CalValue, 6);
            // A, B and C equal to the constants 1, 2 and 3 give a Shape of 0.
            Assert.Equal(0, factorSet.Factors["Shape"].CalValue, 6);

            // The constant t is also part of the variable ht and of sqrt, which stay whole.
            FactorSet thickness = LoadFactors(Load(@"<Config><FactorSet according_as_data_item='Well'>
  <Factor name='Thickness' alias='厚度' formatter='sqrt(ht)*t'>
    <VariableSet><Variable name='ht'>H</Variable></VariableSet>
    <ConstantSet><Constan name='t'>2</Constan></ConstantSet>
  </Factor></FactorSet></Config>"));
            Assert.Equal("sqrt(ht)*2", thickness.Factors["Thickness"].CalFormatter);
            Assert.True(thickness.Calculate(Row("H", 16)));
            // sqrt(16) times 2 gives 8.
            Assert.Equal(8, thickness.Factors["Thickness"].CalValue, 6);
        }

        [Fact]
        public void SimilarFactorComparesSpreadAroundTheMean()
        {
            BaseFactor shape = LoadFactors(Load(CONFIG)).Factors["Shape"];
            double result;
            Assert.True(shape.Calculate(Row("A", 3, "B", 2, "C", 1), out result));
            // The reversed order 3, 2, 1 against the constants 1, 2, 3 scores 4.
            Assert.Equal(4, result, 6);
            // Twice the spread and a higher mean: the same shape.
            Assert.True(shape.Calculate(Row("A", 2, "B", 4, "C", 6), out result));
            Assert.Equal(0, result, 6);
            // Without column C the calculation fails and the result is set to Double.MaxValue.
            Assert.False(shape.Calculate(Row("A", 3, "B", 2), out result));
            Assert.Equal(Double.MaxValue, result);
        }

        [Fact]
        public void LoadDecisionModel()
        {
            DecisionModel model = LoadModel(Load(CONFIG));
            // Keys come back in document order. The XML comments between nodes add no entries, and
            // Nowhere, named only as a target, is not a node.
            Assert.Equal(new[] { "Start", "Pick", "Oil", "Water", "Dry" }, model.NodeList.Keys.ToArray());
            DecisonNode oil = model.NodeList["Oil"];
            Assert.Equal(DecisonNodeType.EndNode, oil.NodeType);
            Assert.Equal("油层", oil.Conclusion.Conclusion);
            Assert.Equal("Result", oil.Conclusion.SaveDataItem);
            Assert.Equal("Layer", oil.Conclusion.SaveDataColumn);
            Assert.Equal(DecisonNodeType.CommonNode, model.NodeList["Start"].NodeType);
            // All four lines of Pick are kept, including the one to Nowhere, and the comment
            // inside Pick is not counted.
            Assert.Equal(4, model.NodeList["Pick"].Tupe.Cast<BaseTupeLine>().Count());
            Assert.IsType<ExtremumTupeLine>(model.NodeList["Pick"].Tupe.Cast<BaseTupeLine>().First());
        }

        [Fact]
        public void SaveAndLoadBack()
        {
            XmlElement root = Load(CONFIG);
            XmlDocument doc = new XmlDocument();
            XmlElement saved = doc.CreateElement("Config");
            // The saved copy is built in a separate document from the CreateNode output of the
            // loaded objects.
            saved.AppendChild(LoadFactors(root).CreateNode(doc));
            saved.AppendChild(LoadModel(root).CreateNode(doc));

            FactorSet factorSet = LoadFactors(saved);
            DecisionModel model = LoadModel(saved);
            // Writing the reloaded objects again must reproduce the saved XML exactly.
            Assert.Equal(saved["FactorSet"].OuterXml, factorSet.CreateNode(doc).OuterXml);
            Assert.Equal(saved["DecisionModel"].OuterXml, model.CreateNode(doc).OuterXml);
            // Child 1 is Pick only because the saved XML carries no comments. The line_mode value
            // Mulitple is written back as it was read.
            Assert.Equal("Mulitple", saved["DecisionModel"].ChildNodes[1].Attributes["line_mode"].Value);
            Assert.Equal("max", saved["DecisionModel"].ChildNodes[1].FirstChild.Attributes["condition"].Value);

            factorSet.Calculate(Row("PHI", 0.15, "A", 3, "B", 2, "C", 1));
            // The reloaded model reaches the same conclusions as the original configuration does
            // in Decide.
            Assert.Equal(new[] { "油层", "干层" }, Conclusions(model, factorSet));
        }

        [Fact]
        public void Decide()
        {
            XmlElement root = Load(CONFIG);
            FactorSet factorSet = LoadFactors(root);
            DecisionModel model = LoadModel(root);

            // Porosity 15 > 10: the first line of Start wins. In Pick, Porosity is the largest and
            // Shape (4) the smallest, and the line to Nowhere is skipped.
            factorSet.Calculate(Row("PHI", 0.15, "A", 3, "B", 2, "C", 1));
            Assert.Equal(new[] { "油层", "干层" }, Conclusions(model, factorSet));

            // Porosity 5: only the second line of Start holds.
            factorSet.Calculate(Row("PHI", 0.05, "A", 3, "B", 2, "C", 1));
            // Porosity 5 fails P > LIMIT, so Start goes straight to Dry and Pick is never reached.
            Assert.Equal(new[] { "干层" }, Conclusions(model, factorSet));

            // The model still loads with this start_node, so loading does not check that the start
            // node exists, and Do then yields no conclusions.
            root["DecisionModel"].Attributes["start_node"].Value = "Unknown";
            Assert.Empty(LoadModel(root).Do(factorSet.Factors));
        }
    }
}
