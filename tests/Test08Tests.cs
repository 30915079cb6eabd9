/*
 * Checks a run of Test08 entries by setting inputs through property setters and reading the
 * derived values straight back, so every assertion relies on recalculation as each input arrives.
 * Rows come either from an entry's own AddNewRow methods or from Rows, which builds bound rows for
 * entries whose lists are assigned in an object initializer. Small helpers fill a row or entry
 * with fixed masses, volumes and times, so that a test varies only the readings under study. The
 * expected numbers, traced beside each assertion, cover rounding, tolerance checks, cleared
 * results and the OverProofInfo messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entry.TestBase.Test08;
using Xunit;

namespace Entry.Tests
{
    public class Test08Tests
    {
        // A bound grid subscribes PropertyChanged on every entry and row it shows.
        private static T Bind<T>(T e) where T : BaseEntry
        {
            e.PropertyChanged += (s, a) => { };
            return e;
        }

        private static List<T> Rows<T>(int n) where T : BaseEntry, new()
        {
            // Each row is built with the parameterless constructor and bound before it is
            // collected, so the list can be assigned to an entry property as it is.
            return Enumerable.Range(0, n).Select(i => Bind(new T())).ToList();
        }

        private static void Pycn(Test080101DetailEntry r, string type, decimal t, decimal smpl1, decimal? ws1, decimal smpl2, decimal? ws2)
        {
            r.PAsphType = type;
            r.PT = t;
            // An empty pycnometer of 20 and a water-filled one of 70 give 50 of water in both
            // runs. Each sample mass is the reading minus 20, as in 41 - 20 = 21.
            r.PmPycn1 = r.PmPycn2 = 20m;
            r.PmPycnWater1 = r.PmPycnWater2 = 70m;
            r.PmPycnSmpl1 = smpl1;
            // Liquid rows pass null here, and their relative density is then sample over water, as
            // in 50.5 / 50.
            r.PmPycnWaterSmpl1 = ws1;
            r.PmPycnSmpl2 = smpl2;
            r.PmPycnWaterSmpl2 = ws2;
        }

        [Fact]
        public void Test080101_PycnometerRowsGiveDensities()
        {
            // The single callback is a no-op. The rows are handed over through DList rather than
            // added, and are not bound.
            var entry = new Test080101Entry(() => { });
            var solid = new Test080101DetailEntry();
            var liquid = new Test080101DetailEntry();
            entry.DList = new List<Test080101DetailEntry> { solid, liquid };
            // Solid, 25 °C, K 0.9971: rel = 21 / (50 - (71 - 41)) = 1.050, d = 1.046955 -> 1.047;
            // 21 / (50 - 30.1) = 1.055276 -> 1.055, d = 1.052206 -> 1.052; averages 1.0495 -> 1.050, 1.0525 -> 1.053.
            Pycn(solid, "道路石油沥青", 25m, 41m, 71m, 41m, 71.1m);
            Assert.Equal(new decimal?[] { 1.047m, 1.052m, 1.050m, 1.053m }, new[] { solid.Pd1, solid.Pd2, solid.PdAvg, solid.PdRelativeAvg });
            // Liquid, 15 °C, K 0.9991: rel = 50.5 / 50 = 1.010, d = 1.009091 -> 1.009; 50.6 / 50 = 1.012, d = 1.010989 -> 1.011.
            Pycn(liquid, "乳化沥青", 15m, 70.5m, null, 70.6m, null);
            Assert.Equal(new decimal?[] { 1.009m, 1.011m, 1.010m, 1.011m }, new[] { liquid.Pd1, liquid.Pd2, liquid.PdAvg, liquid.PdRelativeAvg });
            // Both rows pass the 0.01 check, and when nothing overruns the message is an empty
            // string, not null.
            Assert.Equal("", entry.OverProofInfo);
        }

        [Fact]
        public void Test080101_DensityRepeatabilityAndTemperature()
        {
            var entry = new Test080101Entry(() => { });
            var row = new Test080101DetailEntry();
            entry.DList = new List<Test080101DetailEntry> { row };
            // 21 / 19.8 = 1.060606: d 1.058 differs from 1.047 by 0.011 > 0.01, so PdAvg goes;
            // the relative average (1.050 + 1.061) / 2 = 1.0555 -> 1.056 stays.
            Pycn(row, "道路石油沥青", 25m, 41m, 71m, 41m, 71.2m);
            Assert.Null(row.PdAvg);
            Assert.Equal(1.056m, row.PdRelativeAvg);
            Assert.Equal("两次试验结果差值＞0.01，请重新试验！", entry.OverProofInfo);
            // Without a K for 20 °C the densities are cleared, the relative densities stay.
            row.PT = 20m;
            Assert.Null(row.Pd1);
            Assert.Equal(1.050m, row.PdRelative1);
            // With no densities there is nothing to compare, so the earlier message is reset.
            Assert.Equal("", entry.OverProofInfo);
        }

        private static void Pene(Test080201DetailEntry r, decimal t, decimal p1, decimal p2, decimal p3)
        {
            r.PT = t;
            r.PPene1 = p1;
            r.PPene2 = p2;
            r.PPene3 = p3;
        }

        /// <summary>
        /// Same inputs for the Test081601 row class, which uses the same property names but is a
        /// separate type.
        /// </summary>
        private static void Pene(Test081601DetailEntry r, decimal t, decimal p1, decimal p2, decimal p3)
        {
            r.PT = t;
            r.PPene1 = p1;
            r.PPene2 = p2;
            r.PPene3 = p3;
        }

        [Fact]
        public void Test080201_PenetrationRowsGiveIndexAndEquivalentTemperatures()
        {
            var colors = new List<decimal>();
            // The third callback receives a decimal and is recorded so its last value can be
            // checked. That value is expected to equal the rounded correlation coefficient.
            var entry = new Test080201Entry(() => { }, () => { }, v => colors.Add(v));
            for (int i = 0; i < 3; i++)
            {
                entry.AddNewRow();
            }
            entry.DetailEntry.ForEach(r => Bind(r));
            // Means 31 (spread 2), 82 (4), 142 (4), all within their bands.
            Pene(entry.DetailEntry[0], 15m, 30m, 31m, 32m);
            Pene(entry.DetailEntry[1], 25m, 80m, 82m, 84m);
            Pene(entry.DetailEntry[2], 30m, 140m, 142m, 144m);
            // The row mean of 140, 142 and 144 is 142, and its spread of 4 stays inside the band
            // for that range.
            Assert.Equal(142m, entry.DetailEntry[2].PPene);
            // lg P = a + bT over (15, 31), (25, 82), (30, 142): b = 0.0438023, a = 0.8304350, r = 0.99953 -> 1.000;
            // PI = (20 - 500b) / (1 + 50b) = -0.596 -> -0.60; T800 = (2.9031 - a) / b = 47.32;
            // T1.2 = (0.0792 - a) / b = -17.15; 2.8239 / b = 64.47.
            Assert.Equal(new decimal?[] { 1.000m, -0.60m, 47.32m, -17.15m, 64.47m },
                new[] { entry.PCpene, entry.PIndexPene, entry.PT800, entry.PT12, entry.PTplastic });
            Assert.Equal(1.000m, colors.Last());
            // a row of zero readings has no logarithm: the fit is cleared instead of failing
            Pene(entry.DetailEntry[2], 30m, 0m, 0m, 0m);
            Assert.Equal(new decimal?[] { null, null, null, null, null },
                new[] { entry.PCpene, entry.PIndexPene, entry.PT800, entry.PT12, entry.PTplastic });
        }

        [Fact]
        public void Test080201_RowsCheckRepeatability()
        {
            var entry = new Test080201Entry(() => { }, () => { }, v => { });
            // DetailEntry, DetailEntry2 and DetailEntry3 each report overruns through their own
            // message: OverProofInfo, OverProofInfo2 and OverProofInfo3.
            entry.AddNewRow();
            entry.AddNewRow2();
            entry.AddNewRow2();
            entry.AddNewRow3();
            var pene = Bind(entry.DetailEntry[0]);
            var duct = entry.DetailEntry2.Select(Bind).ToList();
            var sfpt = Bind(entry.DetailEntry3[0]);
            // 82, 85, 87: mean 84.67 -> 85, spread 5 > 4 for 50-149.
            Pene(pene, 25m, 82m, 85m, 87m);
            // 87 - 82 = 5 exceeds 4, so the row mean is cleared instead of rounded.
            Assert.Null(pene.PPene);
            Assert.Equal("针入度试验结果超差，请重新试验！", entry.OverProofInfo);
            // 80, 90, 100: mean 90, spread 20 > 18 = 20 % of 90.
            duct[0].PDuct1 = 80m;
            duct[0].PDuct2 = 90m;
            duct[0].PDuct3 = 100m;
            Assert.Null(duct[0].PDuct);
            Assert.Equal("延度试验结果超差，请重新试验！", entry.OverProofInfo2);
            // From a mean of 100 up no spread is checked: 105, 110, 120 -> 111.67 -> 112, shown as ">100".
            duct[1].PDuct1 = 105m;
            duct[1].PDuct2 = 110m;
            duct[1].PDuct3 = 120m;
            // PDuctString is the display form of the result; at a mean of 100 or more it shows
            // ">100" rather than the number.
            Assert.Equal(">100", duct[1].PDuctString);
            // 48.3 and 48.6: 48.45 * 2 = 96.9 -> 97, halved 48.5.
            sfpt.PSfpt1 = 48.3m;
            sfpt.PSfpt2 = 48.6m;
            Assert.Equal(48.5m, sfpt.PSfpt);
            // The 0.3 difference between the two softening readings raises no message here.
            Assert.Equal("", entry.OverProofInfo3);
        }

        [Fact]
        public void Test081601_PenetrationRowsGiveIndexAndEquivalentTemperatures()
        {
            var colors = new List<decimal>();
            var entry = new Test081601Entry(() => { }, () => { }, v => colors.Add(v));
            for (int i = 0; i < 3; i++)
            {
                entry.AddNewRow();
            }
            entry.DetailEntry.ForEach(r => Bind(r));
            // Means 40 (spread 2), 100 (4), 165 (10 <= 12).
            Pene(entry.DetailEntry[0], 15m, 39m, 40m, 41m);
            Pene(entry.DetailEntry[1], 25m, 98m, 100m, 102m);
            Pene(entry.DetailEntry[2], 30m, 160m, 165m, 170m);
            // b = 0.0408519, a = 0.9866360, r = 0.99975 -> 1.000; PI = -0.140 -> -0.14;
            // T800 = 46.912 -> 46.91; T1.2 = -22.213 -> -22.21; 2.8239 / b = 69.125 -> 69.13.
            Assert.Equal(new decimal?[] { 1.000m, -0.14m, 46.91m, -22.21m, 69.13m },
                new[] { entry.PCpene, entry.PIndexPene, entry.PT800, entry.PT12, entry.PTplastic });
            Assert.Equal(1.000m, colors.Last());
            // A fourth row whose first reading is 0 has no logarithm: it stays out of the fit.
            entry.AddNewRow();
            // The new row is bound before any input. Only PT and PPene1 are set, so its other
            // readings stay empty.
            var zero = Bind(entry.DetailEntry[3]);
            zero.PT = 5m;
            zero.PPene1 = 0m;
            // The results match the three-row fit exactly, so the row is excluded rather than
            // counted as zero.
            Assert.Equal(new decimal?[] { 1.000m, -0.14m, 46.91m, -22.21m, 69.13m },
                new[] { entry.PCpene, entry.PIndexPene, entry.PT800, entry.PT12, entry.PTplastic });
        }

        // Containers 100 g, 50 g of binder in each before heating.
        private static void Ageing(Test080401Entry e, decimal after1, decimal after2)
        {
            // Both before-heating masses are 150 over containers of 100, so any after-heating mass
            // below 150 gives a negative loss, each 0.01 lost counting -0.02.
            e.mContainer1 = e.mContainer2 = 100m;
            e.mSmplContainerBefore1 = e.mSmplContainerBefore2 = 150m;
            e.mSmplContainerAfter1 = after1;
            e.mSmplContainerAfter2 = after2;
        }

        private static void Ageing(Test080402Entry e, decimal after1, decimal after2)
        {
            // Same fixture for Test080402Entry, which uses the same mass property names.
            e.mContainer1 = e.mContainer2 = 100m;
            e.mSmplContainerBefore1 = e.mSmplContainerBefore2 = 150m;
            e.mSmplContainerAfter1 = after1;
            e.mSmplContainerAfter2 = after2;
        }

        [Fact]
        public void Test080401_ThinFilmAgeingResults()
        {
            // This entry has no detail rows. All inputs are entry properties, and the entry itself
            // is bound.
            var e = Bind(new Test080401Entry());
            // Losses (149.9 - 150) * 100 / 50 = -0.200 and -0.12 * 2 = -0.240: mean -0.220, spread 0.04 not over 0.04.
            Ageing(e, 149.9m, 149.88m);
            e.PeneBefore = 60m;
            e.PeneAfter = 40m;
            e.SfptBefore = 48.0m;
            e.SfptAfter = 52.5m;
            e.ViscBefore = 0.5m;
            // ViscRatio is after over before, and the ageing index takes each viscosity times 1000
            // inside the double logarithm (0.5 -> 500, 1.0 -> 1000).
            e.ViscAfter = 1.0m;
            // 40 * 100 / 60 = 66.67 -> 66.7; 52.5 - 48.0 = 4.5; 1.0 / 0.5 = 2.0;
            // lg(lg 1000) - lg(lg 500) = 0.47712 - 0.43120 = 0.0459 -> 0.046.
            Assert.Equal(new decimal?[] { -0.200m, -0.240m, -0.220m, 66.7m, 4.5m, 2.0m, 0.046m },
                new[] { e.mLoss1, e.mLoss2, e.mAvgLoss, e.PeneRatio, e.DiffSfpt, e.ViscRatio, e.IndexAgeing });
            Assert.Equal("", e.OverProofInfo);
        }

        [Fact]
        public void Test080401_LossToleranceFollowsSizeOfLoss()
        {
            var e = Bind(new Test080401Entry());
            // A loss is negative: -1.000 and -1.060 differ by 0.06, within 8 % of |-1.03| = 0.0824
            // (the 0.04 limit holds only up to |0.4|).
            Ageing(e, 149.5m, 149.47m);
            Assert.Equal(-1.030m, e.mAvgLoss);
            // -1.000 and -1.200: 0.2 > 0.088.
            e.mSmplContainerAfter2 = 149.4m;
            Assert.Null(e.mAvgLoss);
            Assert.Equal("两次质量损失结果超差，请重新试验", e.OverProofInfo);
            // -0.100 and -0.160: 0.06 > 0.04.
            Ageing(e, 149.95m, 149.92m);
            Assert.Null(e.mAvgLoss);
        }

        [Fact]
        public void Test080402_AgeingResults()
        {
            var e = Bind(new Test080402Entry());
            // -1.000 and -1.060, mean -1.030, spread 0.06 <= 0.0824.
            Ageing(e, 149.5m, 149.47m);
            e.PeneBefore = 60m;
            e.PeneAfter = 40m;
            e.SfptBefore = 48.1m;
            e.SfptAfter = 52.3m;
            e.ViscBefore = 400m;
            // The ratio is 1200 / 400, and the index again puts each viscosity times 1000 into the
            // double logarithm.
            e.ViscAfter = 1200m;
            // 66.7; 52.3 - 48.1 = 4.2; 1200 / 400 = 3.0; lg(lg 1200000) - lg(lg 400000) = 0.0355 -> 0.035.
            Assert.Equal(new decimal?[] { -1.030m, 66.7m, 4.2m, 3.0m, 0.035m },
                new[] { e.mAvgLoss, e.PeneRatio, e.DiffSfpt, e.ViscRatio, e.IndexAgeing });
        }

        private static void Wax(Test080501DetailEntry r, decimal mWax)
        {
            // These fixed masses make the wax content 40 * PmWax * 100 / (50 * 10), which is PmWax
            // * 8.
            r.PmAsph = 50m;
            r.PmDistillate = 40m;
            r.PmDistillateWax = 10m;
            r.PmWax = mWax;
        }

        [Fact]
        public void Test080501_WaxContentAverage()
        {
            var entry = new Test080501Entry();
            // This entry takes no callbacks.
            entry.AddNewRow();
            entry.AddNewRow();
            entry.DetailEntry.ForEach(r => Bind(r));
            // 40 * 0.523 * 100 / (50 * 10) = 4.184 -> 4.2; 40 * 0.566 * 100 / 500 = 4.528 -> 4.5.
            Wax(entry.DetailEntry[0], 0.523m);
            Wax(entry.DetailEntry[1], 0.566m);
            Assert.Equal(4.2m, entry.DetailEntry[0].PPctWaxCont);
            // Mean 4.35 above 3, difference 0.3 < 0.5: 4.35 -> 4.4.
            Assert.Equal(4.4m, entry.PAvgPctWaxCont);
        }

        [Fact]
        public void Test080501_PairToleranceAndThirdRun()
        {
            var entry = new Test080501Entry();
            entry.AddNewRow();
            entry.AddNewRow();
            entry.DetailEntry.ForEach(r => Bind(r));
            // 2.0 and 2.4: mean 2.2 in (1, 3], difference 0.4 >= 0.3.
            Wax(entry.DetailEntry[0], 0.25m);
            // 0.25 * 8 = 2.0 and 0.3 * 8 = 2.4.
            Wax(entry.DetailEntry[1], 0.3m);
            Assert.Null(entry.PAvgPctWaxCont);
            Assert.Equal("两次试验结果超差，请追加一组试验！", entry.OverProofInfo);
            // A third run 2.2: (2.0 + 2.4 + 2.2) / 3 = 2.2 with no check.
            entry.AddNewRow();
            // 0.275 * 8 = 2.2. With three runs the plain mean is taken and the message clears.
            Wax(Bind(entry.DetailEntry[2]), 0.275m);
            Assert.Equal(2.2m, entry.PAvgPctWaxCont);
            Assert.Equal("", entry.OverProofInfo);
        }

        [Fact]
        public void Test080601_AdhesionGradeAndPeeledArea()
        {
            // Only filled rows enter each average, so the three empty grade rows do not count as
            // zero and the mean stays 4.5.
            var rows = Rows<Test080601DetailEntry>(25);
            var entry = new Test080601Entry { ExpList = rows };
            // Grades of rows 0-4: (4 + 5) / 2 = 4.5 -> 5; peeled areas of rows 5-24: (10 + 25) / 2 = 17.5.
            rows[0].AdheGrade = 4;
            rows[1].AdheGrade = 5;
            rows[5].PctPeelArea = 10m;
            rows[6].PctPeelArea = 25m;
            // 4.5 gives 5, so halves round up here rather than to even.
            Assert.Equal(5m, entry.AvgAdheGrade1);
            Assert.Equal(17.5m, entry.AvgPctPeelArea1);
        }

        private static void Dyna(Test080701DetailEntry r, decimal visc, decimal time)
        {
            // The row's dynamic viscosity is PVisc times PTimeInterval.
            r.PVisc = visc;
            r.PTimeInterval = time;
        }

        [Fact]
        public void Test080701_DynamicViscosityAverage()
        {
            var entry = new Test080701Entry();
            entry.AddNewRow();
            entry.AddNewRow();
            entry.DetailEntry.ForEach(r => Bind(r));
            // 2.35 * 12.4 = 29.14 -> 29.1; 2.4 * 12.5 = 30.0; mean 29.55 -> 29.6 (difference 0.9 <= 7 % = 2.07).
            Dyna(entry.DetailEntry[0], 2.35m, 12.4m);
            Dyna(entry.DetailEntry[1], 2.4m, 12.5m);
            Assert.Equal(29.1m, entry.DetailEntry[0].PDynaVisc);
            Assert.Equal(29.6m, entry.PAvgDynaVisc);
            // A third result 25.0: mean 28.03, 29.1 - 25.0 = 4.1 > 1.96.
            entry.AddNewRow();
            Dyna(Bind(entry.DetailEntry[2]), 2m, 12.5m);
            Assert.Null(entry.PAvgDynaVisc);
            Assert.Equal("试验结果超差，请重新试验！", entry.OverProofInfo);
        }

        [Fact]
        public void Test080801_ElasticRecoveryAndSegregation()
        {
            var reco = Rows<Test080801DetailEntry_1>(3);
            var seg = Rows<Test080801DetailEntry_2>(2);
            // The 10 in the recovery figures is not set here, so it is each row's own starting
            // value. The empty third row is left out of the average.
            var entry = new Test080801Entry { ElasRecoList = reco, PEEVAList = seg };
            // (10 - 3.5) * 100 / 10 = 65.0, (10 - 4.0) * 10 = 60.0, third row empty: 62.5.
            reco[0].Lresi = 3.5m;
            reco[1].Lresi = 4.0m;
            Assert.Equal(62.5m, entry.AvgElasRecoRate);
            // |58.3 - 60.1| = 1.8, |60.0 - 57.7| = 2.3, mean 2.05 -> 2.1.
            seg[0].SfptBottom1 = 58.3m;
            seg[0].SfptTop1 = 60.1m;
            seg[0].SfptBottom2 = 60.0m;
            seg[0].SfptTop2 = 57.7m;
            seg[0].CasePEEVA = "在杯边缘有轻微的聚合物结皮";
            // Each pair difference is taken as an absolute value, so a top reading above or below
            // the bottom one counts the same.
            Assert.Equal(2.1m, seg[0].AvgDiffSfpt);
            // The free-text case is mapped to a shorter report text.
            Assert.Equal("边缘轻微结皮", seg[0].RsltReport);
        }

        private static void Kine(Test081001DetailEntry r, decimal viscC, decimal timeC, decimal viscJ, decimal timeJ)
        {
            // Each row holds two runs, C and J, each one a viscosity constant times a flow time.
            // The row value is their mean.
            r.PViscC = viscC;
            r.PTimeC = timeC;
            r.PViscJ = viscJ;
            r.PTimeJ = timeJ;
        }

        [Fact]
        public void Test081001_KinematicViscosityAverage()
        {
            var entry = Bind(new Test081001Entry());
            entry.AddNewRow();
            entry.AddNewRow();
            entry.DetailEntry.ForEach(r => Bind(r));
            // The asphalt type must be set for any average to appear, as the null case in the next
            // method shows.
            entry.SetAsphType("道路石油沥青");
            // 2.5 * 120.3 = 300.75 -> 300.8, 2.5 * 120.9 = 302.25 -> 302.3, mean 301.55 -> 301.6;
            // 302.5 and 303.0 -> 302.75 -> 302.8; (301.6 + 302.8) / 2 = 302.2, difference 1.2 <= 3 %.
            Kine(entry.DetailEntry[0], 2.5m, 120.3m, 2.5m, 120.9m);
            // 2.5 * 121 = 302.5 and 2.5 * 121.2 = 303.0.
            Kine(entry.DetailEntry[1], 2.5m, 121m, 2.5m, 121.2m);
            Assert.Equal(301.6m, entry.DetailEntry[0].PKineVisc);
            Assert.Equal(302.2m, entry.PAvgKineVisc);
        }

        [Fact]
        public void Test081001_ToleranceFollowsAsphaltType()
        {
            var entry = Bind(new Test081001Entry());
            entry.AddNewRow();
            entry.AddNewRow();
            entry.DetailEntry.ForEach(r => Bind(r));
            entry.SetAsphType("乳化沥青");
            // 4000 and 4100: mean 4050 in 3000-6000, 2 % = 81 < 100.
            Kine(entry.DetailEntry[0], 40m, 100m, 40m, 100m);
            Kine(entry.DetailEntry[1], 41m, 100m, 41m, 100m);
            Assert.Null(entry.PAvgKineVisc);
            Assert.Equal("试验结果超差，请重新试验！", entry.OverProofInfo);
            // Road asphalt: 3 % = 121.5 >= 100.
            entry.SetAsphType("道路石油沥青");
            Assert.Equal(4050m, entry.PAvgKineVisc);
            // No type: no average, no message.
            entry.SetAsphType(null);
            Assert.Null(entry.PAvgKineVisc);
            Assert.Equal("", entry.OverProofInfo);
        }

        [Fact]
        public void Test081002_EnglerViscosity()
        {
            var entry = new Test081002Entry(() => { }, () => { });
            entry.AddNewRow();
            entry.AddNewRow();
            var r = entry.DetailEntry.Select(Bind).ToList();
            // 260 / 51 = 5.098, 262 / 51 = 5.137; mean 5.1175 -> 5.118 (0.039 <= 4 % = 0.205).
            r[0].PTimeSpec1 = 260m;
            r[0].PViscMeter1 = 51m;
            r[0].PTimeSpec2 = 262m;
            r[0].PViscMeter2 = 51m;
            // A single run stands alone: 300 / 50 = 6.000.
            r[1].PTimeSpec1 = 300m;
            r[1].PViscMeter1 = 50m;
            Assert.Equal(5.118m, r[0].PAvgEnglerVisc);
            Assert.Equal(6.000m, r[1].PAvgEnglerVisc);
            // 5.0 and 5.3: 0.3 > 4 % of 5.15.
            r[1].PTimeSpec2 = 265m;
            r[1].PViscMeter2 = 50m;
            r[1].PTimeSpec1 = 250m;
            Assert.Null(r[1].PAvgEnglerVisc);
            Assert.Equal("两次试验结果超差，请重新试验！", entry.OverProofInfo);
        }

        [Fact]
        public void Test081101_BreakingPointAverage()
        {
            var entry = new Test081101Entry();
            entry.AddNewRow();
            entry.AddNewRow();
            entry.DetailEntry.ForEach(r => Bind(r));
            // -10 and -13 differ by 3: mean -11.5 -> -12.
            entry.DetailEntry[0].PBritPoint = -10m;
            entry.DetailEntry[1].PBritPoint = -13m;
            Assert.Equal(-12m, entry.PAvgBritPoint);
        }

        [Fact]
        public void Test081101_SpreadAndCountRules()
        {
            var entry = new Test081101Entry();
            for (int i = 0; i < 4; i++)
            {
                entry.AddNewRow();
            }
            var r = entry.DetailEntry.Select(Bind).ToList();
            r[0].PBritPoint = -10m;
            r[1].PBritPoint = -13m;
            // A third reading -14 is 4 from -10.
            r[2].PBritPoint = -14m;
            Assert.Null(entry.PAvgBritPoint);
            Assert.Equal("试验结果超差，请重新试验！", entry.OverProofInfo);
            // Four readings: no average and no message.
            r[3].PBritPoint = -12m;
            Assert.Null(entry.PAvgBritPoint);
            Assert.Equal("", entry.OverProofInfo);
        }

        [Fact]
        public void Test081401_EmulsionResults()
        {
            var d1 = Rows<Test081401DetailEntry_1>(2);
            var d2 = Rows<Test081401DetailEntry_2>(2);
            var d4 = Rows<Test081401DetailEntry_4>(3);
            var d5 = Rows<Test081401DetailEntry_5>(2);
            var d6 = Rows<Test081401DetailEntry_6>(2);
            var d7 = Rows<Test081401DetailEntry_7>(2);
            var d8 = Bind(new Test081401DetailEntry_8());
            // The lists and the single observation row are passed through the object initializer;
            // Data3 is not given.
            var e = Bind(new Test081401Entry { Data1 = d1, Data2 = d2, Data4 = d4, Data5 = d5, Data6 = d6, Data7 = d7, Data8 = d8 });
            // Evaporation residue (130 - 100) * 100 / 50 = 60.0 and 60.4: 60.2 -> 60.
            for (int i = 0; i < 2; i++)
            {
                d1[i].mContainerRod = 100m;
                d1[i].mContainerRodEmul = 150m;
                // The residue rises by 0.2 per row, so 130.2 gives 30.2 * 100 / 50 = 60.4.
                d1[i].mContainerRodResi = 130m + 0.2m * i;
            }
            Assert.Equal(60m, e.EvapResi);
            // Sieve residue 1.5 * 100 / 500 = 0.30 and 0.32: 0.31 -> 0.3 (one place unless IsRound).
            for (int i = 0; i < 2; i++)
            {
                d2[i].mEmulAsph = 500m;
                d2[i].mSievePlate = 100m;
                d2[i].mSievePlateResi = 101.5m + 0.1m * i;
            }
            Assert.Equal(0.3m, e.SieveResi);
            // IsRound switches SieveResi from one to two places without any new input.
            e.IsRound = true;
            Assert.Equal(0.31m, e.SieveResi);
            // Cationic emulsion: two of three rows coated over 2/3.
            e.EmulAsphType = "阳离子乳化沥青";
            d4[0].Area = d4[1].Area = "裹覆面积大于2/3";
            d4[2].Area = "裹覆面积不足2/3";
            // Two of the three rows share the first coating text, and that text becomes Adhe.
            Assert.Equal("裹覆面积大于2/3", e.Adhe);
            // Storage stability |62.0 - 60.0| = 2.0 and 2.5: 2.25 -> 2.
            for (int i = 0; i < 2; i++)
            {
                // 62.5 against 60 gives 2.5 for the second row.
                d5[i].UpResiCont = 62m + 0.5m * i;
                d5[i].DownResiCont = 60m;
            }
            Assert.Equal(2m, e.StabTestStab);
            // Low temperature: 2.30 * 100 / 400 = 0.575 -> 0.58 and 0.55, differing by 0.03: 0.565 -> 0.6, lumps.
            for (int i = 0; i < 2; i++)
            {
                d6[i].mEmulAsph = 400m;
                d6[i].mSievePlate = 50m;
                // The second row's 52.2 leaves 2.2 * 100 / 400 = 0.55.
                d6[i].mSievePlateResi = 52.3m - 0.1m * i;
            }
            Assert.Equal(0.6m, e.LowTSieveResi);
            Assert.Equal("有颗粒或结块", e.LowTStab);
            // Cement mixing (120.5 - 100 - 20) * 100 / (0.5 + 9.5) = 5.0 and 5.2: 5.1.
            for (int i = 0; i < 2; i++)
            {
                d7[i].mSieve = 100m;
                d7[i].mPlate = 20m;
                d7[i].mResi = 0.5m;
                d7[i].mCement = 9.5m;
                // mResi is not subtracted from the residue. The residue is the sieve-plate mass
                // minus sieve and plate, divided by mResi plus mCement, so 120.52 gives 0.52 * 100
                // / 10 = 5.2.
                d7[i].mSievePlateResi = 120.5m + 0.02m * i;
            }
            Assert.Equal(5.1m, e.CementTestSieveResi);
            // Both observations at index 1: medium-setting.
            d8.RsltA = "混合料混合均匀";
            d8.RsltB = "混合料呈松散状态，沥青分布不均，并可见凝聚的团块";
            Assert.Equal("中裂", e.BreakEmulSpeed);
            Assert.Equal("MS", e.BreakEmulSpeedSymbol);
            // observations typed in other words match no entry: no breaking speed
            d8.RsltA = "均匀";
            d8.RsltB = "糊状";
            Assert.Equal("", e.BreakEmulSpeed);
            // None of the emulsion results raised a message.
            Assert.Equal("", e.OverProofInfo);
        }

        private static void Solu(Test081501DetailEntry r, decimal crucPaperInsolu)
        {
            // The sample mass is 52 - 50 = 2 and the flask insoluble 50.005 - 50 = 0.005, while
            // the crucible insoluble is the argument minus 20. Solubility is (1 - insoluble / 2) *
            // 100.
            r.mCrucPaper = 20m;
            r.mFlaskRod = 50m;
            r.mFlaskRodSmpl = 52m;
            r.mFlaskRodInsolu = 50.005m;
            r.mCrucPaperInsolu = crucPaperInsolu;
        }

        [Fact]
        public void Test081501_SolubilityAverage()
        {
            var rows = Rows<Test081501DetailEntry>(2);
            var entry = new Test081501Entry { DataList = rows };
            // Insoluble 0.015 + 0.005 = 0.0200 of 2 g: (1 - 0.01) * 100 = 99.00; 0.0190: 99.05.
            Solu(rows[0], 20.015m);
            Solu(rows[1], 20.014m);
            // mInsolu keeps four places: 0.015 + 0.005 = 0.0200.
            Assert.Equal(0.0200m, rows[0].mInsolu);
            // Difference 0.05 <= 0.1; mean 99.025 above 99 keeps two places: 99.03.
            Assert.Equal(99.03m, entry.AvgSolu);
        }

        [Fact]
        public void Test081501_ToleranceAndPlaces()
        {
            var rows = Rows<Test081501DetailEntry>(2);
            var entry = new Test081501Entry { DataList = rows };
            // 0.028 and 0.026 insoluble: 98.60 and 98.70, mean 98.65 -> one place 98.7.
            Solu(rows[0], 20.023m);
            // 20.021 gives 0.021 + 0.005 = 0.026 insoluble, a solubility of 98.70.
            Solu(rows[1], 20.021m);
            Assert.Equal(98.7m, entry.AvgSolu);
            // 98.60 and 99.00 differ by 0.40 > 0.1.
            Solu(rows[1], 20.015m);
            Assert.Null(entry.AvgSolu);
            Assert.Equal("两次试验结果差值＞0.1%，请重新试验!", entry.OverProofInfo);
        }

        [Fact]
        public void Test081701_FlashAndFirePointCorrected()
        {
            var entry = Bind(new Test081701Entry());
            entry.AddNewRow();
            entry.AddNewRow();
            // Here AddNewRow fills DetailList, and the rows are bound afterwards.
            var r = entry.DetailList.Select(Bind).ToList();
            // 90 kPa lies in 84.5-95.3: correction 2.8.
            entry.PpUnit = "kPa";
            entry.Pp = 90m;
            r[0].PTFlashPoint = 230m;
            r[1].PTFlashPoint = 236m;
            r[0].PTFirePoint = 250m;
            // The correction is added to the rounded mean. 253 + 2.8 = 255.8 gives 256, whereas
            // 252.5 + 2.8 = 255.3 would give 255.
            r[1].PTFirePoint = 255m;
            // Flash 233, 233 + 2.8 = 235.8 -> 236; fire 252.5 -> 253, 255.8 -> 256.
            Assert.Equal(new decimal?[] { 2.8m, 233m, 236m, 253m, 256m },
                new[] { entry.PCorrect, entry.PTavgFlashPoint, entry.PTFlashPointConv, entry.PTavgFirePoint, entry.PTFirePointConv });
        }

        [Fact]
        public void Test081701_PressureBandsAndTolerance()
        {
            var entry = Bind(new Test081701Entry());
            entry.AddNewRow();
            entry.AddNewRow();
            var r = entry.DetailList.Select(Bind).ToList();
            r[0].PTFlashPoint = 230m;
            r[1].PTFlashPoint = 236m;
            // 600 mmHg lies in 550-634: 5.5, 233 + 5.5 = 238.5 -> 239.
            entry.PpUnit = "mmHg";
            entry.Pp = 600m;
            // The correction of 5.5 is likewise added to the rounded flash mean of 233.
            Assert.Equal(239m, entry.PTFlashPointConv);
            // 500 mmHg is below every band: no correction.
            entry.Pp = 500m;
            // Outside every band PCorrect is null, and the uncorrected mean is reported as the
            // converted value.
            Assert.Null(entry.PCorrect);
            Assert.Equal(233m, entry.PTFlashPointConv);
            // 230 and 239 differ by 9 > 8.
            r[1].PTFlashPoint = 239m;
            // A failing pair clears the converted flash point and sets the message.
            Assert.Null(entry.PTFlashPointConv);
            Assert.Equal("两次闪点试验结果差值＞8，请重新试验！", entry.OverProofInfo);
        }

        [Fact]
        public void Test081801_ApparentViscosity()
        {
            var rows = Rows<Test081801DetailEntry>(3);
            // Each row holds three readings at each of two speeds. Each speed's value is the
            // rounded mean of its readings, and the row result is the mean of both: (100.23 +
            // 102.27) / 2 = 101.25.
            var entry = new Test081801Entry { AprtViscList = rows };
            // (100.1 + 100.2 + 100.4) / 3 = 100.233 -> 100.23; (102.0 + 102.3 + 102.5) / 3 = 102.267 -> 102.27;
            // mean 101.25, difference 2.04 <= 3.5 % = 3.54.
            rows[0].Visc1st1 = 100.1m;
            rows[0].Visc2nd1 = 100.2m;
            rows[0].Visc3rd1 = 100.4m;
            rows[0].Visc1st2 = 102.0m;
            rows[0].Visc2nd2 = 102.3m;
            rows[0].Visc3rd2 = 102.5m;
            // One speed only: no check, 200.
            rows[1].Visc1st1 = 200m;
            Assert.Equal(101.25m, rows[0].AprtVisc);
            Assert.Equal(200m, rows[1].AprtVisc);
            // 100 and 104: 4 > 3.57.
            rows[2].Visc1st1 = 100m;
            // The mean is 102, and 3.5 % of 102 is 3.57.
            rows[2].Visc1st2 = 104m;
            Assert.Null(rows[2].AprtVisc);
            Assert.Equal("两次试验结果差值＞平均值的3.5%，请重新试验！", entry.OverProofInfo);
        }

        [Fact]
        public void Test081901_ViscosityAverage()
        {
            var rows = Rows<Test081901DetailEntry>(2);
            var entry = new Test081901Entry { ViscList = rows };
            // 100 and 104: mean 102, 4 <= 4 % = 4.08.
            rows[0].Visc = 100m;
            rows[1].Visc = 104m;
            Assert.Equal(102m, entry.AvgVisc);
            // 100 and 105: 102.5 -> 103, 5 > 4.12.
            rows[1].Visc = 105m;
            Assert.Null(entry.AvgVisc);
            Assert.Equal("两次试验结果差值＞平均值的4%，请重新试验！", entry.OverProofInfo);
        }
    }
}
