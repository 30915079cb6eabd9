/*
 * Checks the calculated properties of the Test03 entries: cube and cylinder strength, softening,
 * freeze-thaw, water content, particle density, bulk density and absorption. Each test builds an
 * entry, adds or takes its detail rows and binds them with a no-op PropertyChanged handler. It
 * then writes raw measurements through the P-prefixed setters and asserts the rounded results the
 * entries derive. Order matters where a row result depends on an entry-level setting such as the
 * specimen shape, the test method or the measured volume. Such results are asserted only after
 * that setting is assigned. The worked numbers beside each assertion show the rounding at every
 * step.
 */
using System.Collections.Generic;
using Entry.TestBase.Test03;
using Xunit;

namespace Entry.Tests
{
    public class Test03Tests
    {
        // A bound form subscribes PropertyChanged, which is what lets the P setters recalculate.
        private static T Bind<T>(T e) where T : BaseEntry
        {
            // The handler does nothing; only the presence of a subscriber matters.
            e.PropertyChanged += (s, a) => { };
            return e;
        }

        // Square cube: one top and one bottom edge of the same side, then the load.
        private static void Cube(Test030101DetailEntry2 c, decimal side, decimal load)
        {
            // Bound before the three assignments so each of them is made on an entry that already
            // has a subscriber.
            Bind(c);
            c.PLtop1 = side;
            // Only the first top and bottom edge are filled, so with equal sides the area is side
            // squared, 50 gives 2500.0.
            c.PLbottom1 = side;
            c.PLimitLoad = load;
        }

        [Fact]
        public void Test030101_CubeGroupAverageAndSofteningCoefficient()
        {
            // Unlike the other entries here, this one comes with its detail rows already built: no
            // AddNewRow call is made before indexing them.
            var entry = new Test030101Entry();
            var cubes = entry.Detail1.CubeDetailList;
            // Only the first two of the six cube rows get values, which is how the average below
            // shows that blank rows are skipped.
            Assert.Equal(6, cubes.Count);
            // Cube 1: edges 50 -> area 2500.0, 125000 / 2500.0 = 50.0.
            Cube(cubes[0], 50m, 125000m);
            // Cube 2: top edges 50 and 50.2 -> 50.1^2 = 2510.01, bottom 50 -> 2500,
            // area (2510.01 + 2500) / 2 = 2505.005 -> 2505.0; 130260 / 2505.0 = 52.0.
            Bind(cubes[1]);
            cubes[1].PLtop1 = 50m;
            // A second top edge makes the top side the mean of the two edges before squaring,
            // while the bottom keeps its single edge.
            cubes[1].PLtop2 = 50.2m;
            cubes[1].PLbottom1 = 50m;
            cubes[1].PLimitLoad = 130260m;
            Assert.Equal(2505.0m, cubes[1].PArea);
            // The strength divides by the rounded area 2505.0, not by 2505.005.
            Assert.Equal(52.0m, cubes[1].PCmprStrth);
            // Blank cubes are skipped: (50.0 + 52.0) / 2 = 51.0.
            Assert.Equal(51.0m, entry.Detail1.AvgCmprStrth);

            // Softening: group 3 (row 0) 10, 11, 14 spread 4 > 0.2 * 11.67, so the fourth (11) is
            // read, mean 11.5, 14 dropped -> (11 + 11 + 10) / 3 = 10.67 -> 10.7.
            var soft = entry.Detail5.DetailList;
            // The cast makes both arguments int? so Assert.Equal compares them as one type.
            Assert.Equal((int?)GroupEnum.L1S, soft[0].GroupID);
            // Four cubes in this group, one more than the three that are checked for spread first,
            // so a fourth value is at hand when the spread is too wide.
            Assert.Equal(4, soft[0].CubeDetailList.Count);
            // Over an area of 2500 these loads give strengths 10, 11, 14 and 11.
            decimal[] loads0 = { 25000m, 27500m, 35000m, 27500m };
            for (int i = 0; i < 4; i++)
            {
                Cube(soft[0].CubeDetailList[i], 50m, loads0[i]);
            }
            Assert.Equal(10.7m, soft[0].AvgCmprStrth);
            // The coefficient needs the average of both groups; with only row 0 filled it stays
            // null.
            Assert.Null(entry.Detail5.CoefSoft);
            // Group 4 (row 1) 10, 11, 12: spread 2 <= 2.2, mean 11.0; 10.7 / 11.0 = 0.9727 -> 0.97.
            decimal[] loads1 = { 25000m, 27500m, 30000m };
            // Row 1 gets only three cubes, and their spread is within the limit, so no fourth
            // value is used.
            for (int i = 0; i < 3; i++)
            {
                Cube(soft[1].CubeDetailList[i], 50m, loads1[i]);
            }
            Assert.Equal(11.0m, soft[1].AvgCmprStrth);
            // Once row 1 has its average, the coefficient is row 0's average divided by row 1's.
            Assert.Equal(0.97m, entry.Detail5.CoefSoft);
        }

        [Fact]
        public void Test030101_CylinderStrengthConvertedByDiameterOverHeight()
        {
            var entry = new Test030101Entry();
            // Cylinder rows, like the cubes, come with the entry.
            var rows = entry.Detail2.CylinderDetailList;
            // d 50: area pi * 2500 / 4 = 1963.495 -> 1963.5; 98175 / 1963.5 = 50.0.
            // h 100: 8 * 50.0 / (7 + 2 * 50 / 100) = 50.0; h 50: 8 * 50.0 / 9 = 44.44 -> 44.4.
            decimal[] heights = { 100m, 50m };
            // Both rows share diameter and load, so the only thing that separates their converted
            // strengths is the height.
            for (int i = 0; i < 2; i++)
            {
                Bind(rows[i]);
                rows[i].PDtop1 = 50m;
                rows[i].PDbottom1 = 50m;
                rows[i].Ph1 = heights[i];
                rows[i].PLimitLoad = 98175m;
                Assert.Equal(1963.5m, rows[i].PArea);
                Assert.Equal(50.0m, rows[i].PCmprStrth);
            }
            // At height 100 the divisor is 7 + 1 = 8, which cancels the factor 8 and leaves the
            // strength unchanged.
            Assert.Equal(50.0m, rows[0].PCmprStrthConv);
            Assert.Equal(44.4m, rows[1].PCmprStrthConv);
            // (50.0 + 44.4) / 2 = 47.2
            Assert.Equal(47.2m, entry.Detail2.AvgCmprStrth);
        }

        [Fact]
        public void Test030201_FreezeThawRatesStrengthAndCoefficient()
        {
            // Counts calls of the first constructor callback; the test only needs it to have run
            // at least once.
            int refreshed = 0;
            var entry = new Test030201Entry(() => refreshed++, () => { });
            // One mass row and two strength rows, the counts the end of the test checks as the
            // cap.
            entry.AddNewRow();
            entry.AddNewRow2();
            entry.AddNewRow2();
            // A single mass row holds both specimens, numbered 1 and 2 in its property names.
            var mass = Bind(entry.DetailEntry[0]);
            // Loss (2000 - 1950) * 100 / 2000 = 2.5 and (1000 - 990) * 100 / 1000 = 1.0, mean 1.75 -> 1.8.
            // Absorption (1989 - 1950) * 100 / 1950 = 2.0 and (1000 - 990) * 100 / 990 = 1.01 -> 1.0, mean 1.5.
            mass.PmBefore1 = 2000m;
            mass.PmWaterSatu1 = 1989m;
            mass.PmAfter1 = 1950m;
            mass.PmBefore2 = 1000m;
            mass.PmWaterSatu2 = 1000m;
            mass.PmAfter2 = 990m;
            // Both the per-specimen rate and the mean are asserted, so a changed rounding shows
            // which step moved.
            Assert.Equal(2.5m, mass.PLossRate1);
            Assert.Equal(1.8m, mass.PAvgLossRate);
            // Absorption divides by the dried mass 990, not the mass before freezing.
            Assert.Equal(1.0m, mass.PWaterAbsoRate2);
            Assert.Equal(1.5m, mass.PAvgWaterAbsoRate);

            // Sizes and loads first: without a shape there is no area, so no strength yet.
            decimal[,] loads = { { 100m, 110m }, { 125m, 125m } };
            for (int g = 0; g < 2; g++)
            {
                var row = Bind(entry.DetailEntry2[g]);
                row.PLspec1 = 50m;
                row.PLspec2 = 50m;
                row.PLimitLoad1 = loads[g, 0];
                row.PLimitLoad2 = loads[g, 1];
                // No shape has been set on the entry yet, so the row has no area and its strength
                // stays null.
                Assert.Null(row.PCmprStrth1);
            }
            // The shape pushed to the rows recomputes the areas: 50^2 = 2500.00;
            // 100 * 1000 / 2500 = 40.0, 110 -> 44.0, mean 42.0; 125 -> 50.0, mean 50.0.
            entry.PSpecShape = Test030201DetailEntry2.SPEC_SHAPE_CUBE;
            Assert.Equal(2500m, entry.DetailEntry2[0].PSpecArea1);
            Assert.Equal(42.0m, entry.DetailEntry2[0].PAvgCmprStrth);
            Assert.Equal(50.0m, entry.DetailEntry2[1].PAvgCmprStrth);
            // 42.0 / 50.0 = 0.84
            Assert.Equal(0.84m, entry.PCoefFreezeThawing);
            // The recalculations above made the entry call its refresh callback.
            Assert.True(refreshed > 0);
            // Rows are capped: one mass row, two strength rows.
            entry.AddNewRow();
            entry.AddNewRow2();
            Assert.Single(entry.DetailEntry);
            Assert.Equal(2, entry.DetailEntry2.Count);
        }

        [Fact]
        public void Test030201_CoefficientWaitsForSecondStrengthRow()
        {
            var entry = new Test030201Entry(() => { }, () => { });
            entry.AddNewRow2();
            var row = Bind(entry.DetailEntry2[0]);
            row.PLspec1 = 50m;
            row.PLspec2 = 50m;
            row.PLimitLoad1 = 100m;
            row.PLimitLoad2 = 110m;
            // 100 * 1000 / 2500 = 40.0, 44.0, mean 42.0; no second row, no coefficient
            entry.PSpecShape = Test030201DetailEntry2.SPEC_SHAPE_CUBE;
            Assert.Equal(42.0m, row.PAvgCmprStrth);
            // A single strength row has its own average, but the coefficient needs the second row
            // as its divisor.
            Assert.Null(entry.PCoefFreezeThawing);
        }

        [Fact]
        public void Test030301_WaterContentOfParallelBoxes()
        {
            // The serial ID is set on the entry before the row is added, and the row carries the
            // same value.
            var entry = new Test030301Entry { TestSerialID = "S1" };
            entry.AddNewRow();
            var row = Bind(entry.DetailEntry[0]);
            Assert.Equal("S1", row.TestSerialID);
            // (70 - 60) * 100 / (60 - 20) = 25.0; (71 - 61) * 100 / (61 - 20) = 24.39 -> 24.4.
            row.PmBox1 = 20m;
            row.PmBoxBeforeDrySmpl1 = 70m;
            row.PmBoxAfterDrySmpl1 = 60m;
            row.PmBox2 = 20m;
            row.PmBoxBeforeDrySmpl2 = 71m;
            row.PmBoxAfterDrySmpl2 = 61m;
            // Each box divides the water lost by the dry sample mass, dried mass minus box mass.
            Assert.Equal(25.0m, row.PwRock1);
            Assert.Equal(24.4m, row.PwRock2);
            // (25.0 + 24.4) / 2 = 24.7
            Assert.Equal(24.7m, row.PwRockAvg);
            // A dried mass equal to the box mass would divide by zero: box 2 is cleared, average 25.0.
            row.PmBoxAfterDrySmpl2 = 20m;
            // The zero-divisor case yields null rather than an exception.
            Assert.Null(row.PwRock2);
            Assert.Equal(25.0m, row.PwRockAvg);
        }

        [Fact]
        public void Test030401_ParticleDensityAverageAndSpreadWarning()
        {
            var entry = new Test030401Entry(() => { }, () => { });
            entry.AddNewRow();
            var row = Bind(entry.DetailEntry[0]);
            // 10 * 1.00 / (10 + 100 - 106.25) = 2.667 -> 2.67; 10 / (110 - 106.24) = 2.660 -> 2.66.
            row.PmRockDust1 = 10m;
            row.PdSolu1 = 1.00m;
            row.PmBottleSolu1 = 100m;
            row.PmBottleSoluRockDust1 = 106.25m;
            row.PmRockDust2 = 10m;
            row.PdSolu2 = 1.00m;
            row.PmBottleSolu2 = 100m;
            row.PmBottleSoluRockDust2 = 106.24m;
            Assert.Equal(2.67m, row.PdRock1);
            Assert.Equal(2.66m, row.PdRock2);
            // (2.67 + 2.66) / 2 = 2.665 -> 2.67
            Assert.Equal(2.67m, row.PdRockAvg);
            // When both results agree within 0.02 the message is an empty string, not null.
            Assert.Equal("", entry.OverProofInfo);
            // 10 / (110 - 106.2) = 2.63: 2.67 - 2.63 = 0.04 > 0.02, no average, the entry shows the warning.
            row.PmBottleSoluRockDust2 = 106.2m;
            // The two rounded densities now differ by more than 0.02, so the average is cleared.
            Assert.Null(row.PdRockAvg);
            Assert.Equal("两次试验结果之差＞0.02，请重新试验！", entry.OverProofInfo);
        }

        [Fact]
        public void Test030501_BulkDensitiesAveragedAndPorosity()
        {
            // The entry itself is bound because the volume, the averages and the porosity live on
            // it.
            var entry = Bind(new Test030501Entry(() => { }, () => { }));
            entry.AddNewRow();
            entry.AddNewRow();
            var rows = entry.DetailEntry;
            rows.ForEach(r => Bind(r));
            // One measured volume on the entry serves every row.
            entry.PVRock = 100m;
            // Measured volume 100: 250/100 = 2.50, 260 -> 2.60, 245 -> 2.45; 252 -> 2.52, 262 -> 2.62, 247 -> 2.47.
            decimal[,] m = { { 250m, 260m, 245m }, { 252m, 262m, 247m } };
            for (int i = 0; i < 2; i++)
            {
                rows[i].PmBeforeDry = m[i, 0];
                rows[i].PmSatu = m[i, 1];
                rows[i].PmAfterDry = m[i, 2];
            }
            Assert.Equal(2.47m, rows[1].PdDry);
            // Averages of the two rows: (2.50 + 2.52) / 2 = 2.51, (2.60 + 2.62) / 2 = 2.61, (2.45
            // + 2.47) / 2 = 2.46.
            Assert.Equal(2.51m, entry.PdNatureAvg);
            Assert.Equal(2.61m, entry.PdSatuAvg);
            Assert.Equal(2.46m, entry.PdDryAvg);
            // (1 - 2.46 / 2.65) * 100 = 7.17 -> 7.2
            entry.PdRock = 2.65m;
            // The porosity uses the dry average 2.46 from the rows and the rock density set on the
            // entry.
            Assert.Equal(7.2m, entry.PPorosity);
        }

        [Fact]
        public void Test030501_WaxMethodSubtractsWaxVolume()
        {
            var entry = Bind(new Test030501Entry(() => { }, () => { }));
            entry.AddNewRow();
            var row = Bind(entry.DetailEntry[0]);
            row.PmBeforeDry = 255m;
            row.PmSatu = 270m;
            row.PmSatuInWater = 160m;
            row.PmAfterDry = 250m;
            // Water and wax densities are set before the method, so switching to method 2 finds
            // them present.
            entry.PdCleanWater = 1m;
            entry.PdWax = 0.9m;
            // The method pushed to the rows recomputes them: volume (270 - 160) / 1 - (270 - 250) / 0.9 = 87.78;
            // 255 / 87.78 = 2.905 -> 2.91, 250 / 87.78 = 2.848 -> 2.85.
            entry.PTestMethod = 2;
            Assert.Equal(2.91m, row.PdNature);
            Assert.Equal(2.85m, row.PdDry);
            Assert.Equal(2.85m, entry.PdDryAvg);
            // Correcting the sealed mass in air: (265 - 160) / 1 - (265 - 250) / 0.9 = 88.33;
            // 255 / 88.33 = 2.887 -> 2.89, 250 / 88.33 = 2.830 -> 2.83.
            row.PmSatu = 265m;
            Assert.Equal(2.89m, row.PdNature);
            Assert.Equal(2.83m, row.PdDry);
        }

        [Fact]
        public void Test030501_WaxMethodClearsSaturatedDensity()
        {
            var entry = Bind(new Test030501Entry(() => { }, () => { }));
            entry.AddNewRow();
            var row = Bind(entry.DetailEntry[0]);
            // Under the default method the measured volume is what divides the saturated mass.
            entry.PVRock = 100m;
            row.PmSatu = 260m;
            // measured volume: 260/100 = 2.60
            Assert.Equal(2.60m, row.PdSatu);
            // the wax method gives no saturated density
            entry.PTestMethod = 2;
            // Switching to method 2 clears the row value and also the entry average built from it.
            Assert.Null(row.PdSatu);
            Assert.Null(entry.PdSatuAvg);
        }

        [Fact]
        public void Test030601_AbsorptionAveragesAndSaturationCoefficient()
        {
            // Bound because the two averages and the coefficient are entry properties fed by the
            // rows.
            var entry = Bind(new Test030601Entry());
            entry.AddNewRow();
            entry.AddNewRow();
            // (212 - 200) * 100 / 200 = 6.00, (216 - 200) * 100 / 200 = 8.00;
            // (105 - 100) * 100 / 100 = 5.00, (107 - 100) * 100 / 100 = 7.00.
            decimal[,] m = { { 200m, 212m, 216m }, { 100m, 105m, 107m } };
            for (int i = 0; i < 2; i++)
            {
                var row = Bind(entry.DetailEntry[i]);
                row.PmDry = m[i, 0];
                row.PmWaterAbso = m[i, 1];
                row.PmSatu = m[i, 2];
            }
            Assert.Equal(6.00m, entry.DetailEntry[0].PWaterAbsoRate);
            // (6.00 + 5.00) / 2 = 5.50 and (8.00 + 7.00) / 2 = 7.50 for the saturated rate.
            Assert.Equal(5.50m, entry.PAvgWaterAbsoRate);
            Assert.Equal(7.50m, entry.PAvgSatuWaterAbsoRate);
            // 5.50 / 7.50 = 0.733 -> 0.73
            Assert.Equal(0.73m, entry.PCoefSatu);
        }
    }
}
