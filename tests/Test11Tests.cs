/*
 * Checks the Test11 entries through their properties, callbacks and row lists, asserting the
 * rounded values each one derives. Test110101 takes a callback that receives the diameters offered
 * for a model, and it splits six rows between two diameters. Test110201 turns depth readings or
 * typed strings into hardness values that carry a suffix built from the head type and the scale.
 * Test110301 computes relative force changes on the rows alone. Test110401 pushes header values
 * into its rows and reports changes through a refresh callback.
 */
using System.Collections.Generic;
using System.Linq;
using Entry.TestBase.Test11;
using Xunit;

namespace Entry.Tests
{
    public class Test11Tests
    {
        private static T Bind<T>(T e) where T : BaseEntry
        {
            e.PropertyChanged += (s, a) => { };
            return e;
        }

        [Fact]
        public void Test110101_ConnectorStrengthFromModelDiameterArea()
        {
            List<decimal> offered = null;
            // The first delegate receives the diameter list offered for the chosen model, and the
            // test keeps it in offered; the second is a no-argument action left empty.
            var entry = Bind(new Test110101Entry(d => offered = d, () => { }));
            // Six bound detail rows are assigned directly; the asserts show that rows 0 to 2
            // follow D1 and rows 3 to 5 follow D2.
            entry.DetailList = Enumerable.Range(0, 6).Select(i => Bind(new Test110101DetailEntry())).ToList();
            var rows = entry.DetailList;
            entry.SpcfModel = "预应力钢绞线 1×7";
            // Assert.Equal compares the array and the captured list element by element, so order
            // matters.
            Assert.Equal(new[] { 9.5m, 11.1m, 12.7m, 15.2m, 15.7m, 17.8m }, offered);
            // The chosen diameters take their nominal areas: 15.2 -> 140 for rows 1-3, 12.7 -> 98.7 for rows 4-6.
            entry.D1 = 15.2m;
            entry.D2 = 12.7m;
            Assert.Equal(140m, rows[2].Area);
            Assert.Equal(98.7m, rows[3].Area);
            // 235.2 * 1000 / 140 = 1680, 260.7 * 1000 / 140 = 1862.1 -> 1862;
            // 165.8 * 1000 / 98.7 = 1679.8 -> 1680, 183.7 * 1000 / 98.7 = 1861.2 -> 1861.
            rows[0].FpLoad = 235.2m;
            rows[0].MaxForceLoad = 260.7m;
            rows[3].FpLoad = 165.8m;
            rows[3].MaxForceLoad = 183.7m;
            Assert.Equal(1680m, rows[0].FpStrth);
            Assert.Equal(1862m, rows[0].MaxForceStrth);
            Assert.Equal(1680m, rows[3].FpStrth);
            Assert.Equal(1861m, rows[3].MaxForceStrth);
            // A new model clears diameters, areas and so the strengths; 15.2 is not a 1×2 diameter.
            entry.SpcfModel = "预应力钢绞线 1×2";
            // The loads stay set, yet the strength drops to null because the area under it was
            // cleared.
            Assert.Null(rows[0].FpStrth);
            entry.D1 = 15.2m;
            // D1 accepts the value, but Area1 stays null because 15.2 is not in the new model's
            // list.
            Assert.Null(entry.Area1);
        }

        [Fact]
        public void Test110201_HardnessFromDepthsOnBallScale()
        {
            var entry = Bind(new Test110201Entry());
            entry.AddNewRow();
            entry.AddNewRow();
            entry.PHeadType = "钢球";
            entry.PScale = "B";
            // The suffix comes from both the head type and the scale set above; this pair yields
            // HRBS.
            Assert.Equal("HRBS", entry.GetSuffix());
            var rows = entry.DetailList;
            // Scale B: 130 - h / 0.002: 0.100 -> 80.0, 0.098 -> 81.0, 0.096 -> 82.0, mean 81.0.
            rows[0].Ph1 = 0.100m;
            rows[0].Ph2 = 0.098m;
            rows[0].Ph3 = 0.096m;
            Assert.Equal(81.0m, rows[0].PAvgCalcHard);
            // PHard1 is the text form of one reading, fixed to one decimal with the suffix
            // appended, while PAvgCalcHard is the plain number.
            Assert.Equal("80.0HRBS", rows[0].PHard1);
            Assert.Equal("81.0HRBS", rows[0].PAvgHard);
            // Two readings: 105.0 and 104.5, mean 104.75 -> 104.8.
            rows[1].Ph1 = 0.050m;
            rows[1].Ph2 = 0.051m;
            Assert.Equal(104.8m, rows[1].PAvgCalcHard);
            Assert.Equal("104.8HRBS", rows[1].PAvgHard);
        }

        [Fact]
        public void Test110201_TypedReadingsAreParsedAndRelabelled()
        {
            var entry = Bind(new Test110201Entry());
            entry.AddNewRow();
            entry.PScale = "C";
            // PGetHardMode switches the rows to typed hardness strings, which are parsed into
            // PCalcHard values.
            entry.PGetHardMode = true;
            var row = entry.DetailList[0];
            row.PHard1 = "75.5HRC";
            row.PHard2 = "76.2";
            // (75.5 + 76.2) / 2 = 75.85 -> 75.9
            Assert.Equal(76.2m, row.PCalcHard2);
            Assert.Equal("75.9HRC", row.PAvgHard);
            // A new scale relabels the typed readings.
            entry.PScale = "A";
            Assert.Equal("75.5HRA", row.PHard1);
            Assert.Equal("75.9HRA", row.PAvgHard);
            // Only the sign, with no number, gives no reading; the average keeps the other two.
            row.PHard3 = "HR";
            Assert.Null(row.PCalcHard3);
            Assert.Equal("75.9HRA", row.PAvgHard);
            entry.PScale = "C";
            // Relabelling also rewrites the sign-only text, which turns from HR into HRC.
            Assert.Equal("HRC", row.PHard3);
            Assert.Equal("75.9HRC", row.PAvgHard);
        }

        [Fact]
        public void Test110301_RelativeChangeOfForce()
        {
            var rows = new List<Test110301DetailEntry> { Bind(new Test110301DetailEntry()), Bind(new Test110301DetailEntry()) };
            // Only the rows are bound, and the entry is built by an object initializer, so the
            // rates below are computed by each row itself.
            var entry = new Test110301Entry { DetailList = rows };
            // (200 - 190) * 100 / 200 = 5.00, (200 - 185) = 7.50, (200 - 183) = 8.50.
            rows[0].InitLoad = 200m;
            rows[0].Load10 = 190m;
            rows[0].Load72 = 185m;
            rows[0].Load100 = 183m;
            // Each rate is (InitLoad - load) * 100 / InitLoad, kept to two decimals.
            Assert.Equal(5.00m, rows[0].RelaRate10);
            Assert.Equal(7.50m, rows[0].RelaRate72);
            Assert.Equal(8.50m, rows[0].RelaRate100);
            // Loads first, the initial force last recomputes all three: 1.5 / 150 = 1.00, 3 / 150 = 2.00.
            rows[1].Load10 = 148.5m;
            rows[1].Load72 = 147m;
            rows[1].InitLoad = 150m;
            Assert.Equal(1.00m, entry.DetailList[1].RelaRate10);
            Assert.Equal(2.00m, entry.DetailList[1].RelaRate72);
            // Load100 was never set, so its rate stays null.
            Assert.Null(entry.DetailList[1].RelaRate100);
        }

        [Fact]
        public void Test110401_StrainAndAnchorageEfficiency()
        {
            int refreshed = 0;
            var entry = Bind(new Test110401Entry(() => refreshed++));
            // The sample type is the detail class's own STYPE constant; later in the test an empty
            // type clears the coefficient.
            entry.PSampleType = Test110401DetailEntry.STYPE;
            // Header values are set before any row exists, and the asserts show the new rows still
            // pick them up.
            entry.PSteelQuantity = 7;
            entry.PFavg = 1000m;
            entry.AddNewRow();
            entry.AddNewRow();
            var rows = entry.DetailEntry;
            // Strain (12 - 2 - 4) * 100 / 600 = 1.0 and (14.5 - 2 - 3) * 100 / 600 = 1.58 -> 1.6.
            decimal[,] d = { { 12m, 4m, 950m }, { 14.5m, 3m, 940m } };
            for (int i = 0; i < 2; i++)
            {
                rows[i].PGauge = 600m;
                rows[i].PInitDpmt = 2m;
                rows[i].PJackDpmt = d[i, 0];
                rows[i].PSteelBarDpmt = d[i, 1];
                rows[i].PFdraw = d[i, 2];
            }
            Assert.Equal(1.0m, rows[0].PStrain);
            Assert.Equal(1.6m, rows[1].PStrain);
            // 7 strands give 0.99: 950 / (0.99 * 1000) = 0.96 -> 1.0, 940 / 990 = 0.949 -> 0.9.
            Assert.Equal(0.99m, rows[0].Pdηp);
            Assert.Equal(1.0m, rows[0].PCoefEffi);
            Assert.Equal(0.9m, rows[1].PCoefEffi);
            // A positive count proves only that the refresh callback ran at least once.
            Assert.True(refreshed > 0);
            // Header edits reach the rows: 20 strands give 0.97; an empty sample type clears the coefficient.
            entry.PSteelQuantity = 20;
            Assert.Equal(0.97m, rows[1].Pdηp);
            entry.PSampleType = "";
            Assert.Null(rows[0].PCoefEffi);
        }
    }
}
