/*
 * Exercises the Test14 entry classes under xUnit: each test builds its own entry, creates detail
 * rows through a stake list, AddNewRow or an assigned DetailList, sets inputs, and asserts what
 * the rows and the entry derive from them. Statistics come either from an explicit assess call,
 * whose name differs between classes (AutoAssess, AutoAccess, AutoAcess), or, in the compaction
 * tests, from setting the guarantee-rate text. The inline comments trace each expected number from
 * its inputs, so a changed rounding rule or table value means redoing those traces. No state is
 * shared between tests.
 */
using System;
using System.Collections.Generic;
using Entry.TestBase.Test14;
using Utlity;
using Xunit;

namespace Entry.Tests
{
    public class Test14Tests
    {
        /// <summary>
        /// Attaches a PropertyChanged handler that ignores every event and returns the same
        /// instance, so an entry or a row can be wrapped inline where it is created; the BaseEntry
        /// constraint lets it take both entries and detail rows, as the wide-strip test does with
        /// ForEach over its rows.
        /// </summary>
        private static T Bind<T>(T entry) where T : BaseEntry
        {
            entry.PropertyChanged += (s, e) => { };
            return entry;
        }

        [Fact]
        public void Test140101_ThicknessRepresentativeValue()
        {
            // The constructor takes a callback; an empty lambda is passed because nothing here
            // asserts on it.
            var e = new Test140101Entry(() => { });
            // Assigning three stakes is what creates the three DetailEntry rows indexed below, one
            // row per stake.
            e.StageList = new List<string> { "K1+000", "K1+020", "K1+040" };
            e.PDesignDepth = 150m;
            e.DetailEntry[0].PActualDepth = 152m;
            e.DetailEntry[1].PActualDepth = 148m;
            e.DetailEntry[2].PActualDepth = 156m;
            // The deviation is actual minus design depth (148 - 150 = -2) and is available on the
            // row before any assessment runs.
            Assert.Equal(-2m, e.DetailEntry[1].PDeviation);
            // The rate is set before AutoAssess so the first representative value uses the 95 % t
            // factor.
            e.PGuarRatio = "95%";
            e.AutoAssess();
            // mean 152.0; S about it = sqrt((0 + 16 + 16) / 2) = 4.00; Cv = 4 / 152 * 100 = 2.63.
            Assert.Equal(152.0m, e.PAvgValue);
            Assert.Equal(4.00m, e.PS);
            Assert.Equal(2.63m, e.PCv);
            // t table, one-sided 95 %, 2 degrees of freedom: 2.920; 152 - 2.920 / sqrt(3) * 4 = 145.26 -> 145.3.
            Assert.Equal(145.3m, e.PReprValue);
            // 99 %, 2 degrees of freedom: 6.965; 152 - 6.965 / sqrt(3) * 4 = 135.92 -> 135.9.
            e.PGuarRatio = "99%";
            // Only the rate text changed, yet the representative value is expected to follow
            // without another AutoAssess call.
            Assert.Equal(135.9m, e.PReprValue);
            // Without a design depth the rows have no deviation; the rate change still counts the three depths.
            e.PDesignDepth = null;
            e.PGuarRatio = "95%";
            Assert.Equal(145.3m, e.PReprValue);
        }

        /// <summary>
        /// Builds a ring-cutter row whose volume, ring mass, moisture masses and maximum dry
        /// density are fixed, so only the soil-plus-ring mass varies and the wet density is
        /// (mSoilRing - 100) / 100.
        /// </summary>
        private static Test140201DetailEntry Ring(decimal mSoilRing)
        {
            // box 20, wet 70, dry 60: w = 10 / 40 * 100 = 25.0.
            return new Test140201DetailEntry { RingVol = 100m, mRing = 100m, mSoilRing = mSoilRing, m1_1st = 20m, m2_1st = 70m, m3_1st = 60m, dMaxDry = 1.70m };
        }

        [Fact]
        public void Test140201_RingCutterCompaction()
        {
            var e = Bind(new Test140201Entry());
            // dWet (300-100)/100 = 2.00, dDry 2.00/1.25 = 1.60, K 1.60*100/1.70 = 94.1; 2.10 -> 1.68 -> 98.8; 2.05 -> 1.64 -> 96.5.
            e.DetailList = new List<Test140201DetailEntry> { Ring(300m), Ring(310m), Ring(305m) };
            // The dry density is on the row as soon as the list is assigned, before any rate is
            // set.
            Assert.Equal(1.60m, e.DetailList[0].dDry);
            // Setting the rate text is what produces AvgValue, S, Cv and ReprValue here; no assess
            // method is called.
            e.GuarRatio = "90%";
            // mean 289.4 / 3 = 96.47 -> 96.5; S about the raw mean = 2.350; Cv = 2.350 / 96.47 * 100 = 2.44.
            Assert.Equal(96.5m, e.AvgValue);
            Assert.Equal(2.35m, e.S);
            Assert.Equal(2.44m, e.Cv);
            // t table, 90 %, 2 degrees of freedom: 1.886; 96.5 - 1.886 / sqrt(3) * 2.35 = 93.94.
            Assert.Equal(93.94m, e.ReprValue);
        }

        [Fact]
        public void Test140202_SandConeCompaction()
        {
            var e = Bind(new Test140202Entry());
            // Without cone: 4000 * 1.5 / (5000 - 1000 - 1000) = 2.00; with cone: 4200 * 1.5 / (5000 - 1000 - 1000) = 2.10.
            var a = new Test140202DetailEntry { mMtrl = 4000m, dStdSand = 1.5m, mTotal = 5000m, mTotalBoard = 1000m, mTotalRsdl = 1000m };
            // Row a keeps the default method and supplies mTotalBoard; row b sets TestMethod true
            // and supplies mConeSand, which its formula subtracts in place of the board mass.
            var b = new Test140202DetailEntry { TestMethod = true, mMtrl = 4200m, dStdSand = 1.5m, mTotal = 5000m, mConeSand = 1000m, mTotalRsdl = 1000m };
            // Both rows get identical moisture and maximum-dry inputs, so their compactions differ
            // only through the wet density.
            foreach (var r in new[] { a, b })
            {
                // w = (70 - 60) / (60 - 20) * 100 = 25.0.
                r.m1_1st = 20m; r.m2_1st = 70m; r.m3_1st = 60m; r.dMaxDry = 1.70m;
            }
            e.DetailList = new List<Test140202DetailEntry> { a, b };
            // 2.00 / 1.25 = 1.60 -> 94.1; 2.10 / 1.25 = 1.68 -> 98.8.
            Assert.Equal(2.10m, b.dWet);
            Assert.Equal(98.8m, b.Comp);
            // With two points the t factor has one degree of freedom, which makes the 95 % factor
            // large and pulls the representative value far below the mean.
            e.GuarRatio = "95%";
            // mean 96.45 -> 96.5; S = 4.7 / sqrt(2) = 3.32; Cv = 3.3234 / 96.45 * 100 = 3.45.
            Assert.Equal(96.5m, e.AvgValue);
            Assert.Equal(3.32m, e.S);
            Assert.Equal(3.45m, e.Cv);
            // t table, 95 %, 1 degree of freedom: 6.314; 96.5 - 6.314 / sqrt(2) * 3.32 = 81.68.
            Assert.Equal(81.68m, e.ReprValue);
        }

        [Fact]
        public void Test140203_CoreCompaction()
        {
            var e = Bind(new Test140203Entry());
            // The two rows exist before the water temperature and standard density are set, so
            // those entry-level inputs must reach rows already in the list.
            e.DetailList = new List<Test140203DetailEntry> { new Test140203DetailEntry(), new Test140203DetailEntry() };
            e.PtWater = 20m;
            e.PdStd = 2.45m;
            // 0.99820 is the water density expected for 20 °C, and it is checked on the second
            // row, not only the first.
            Assert.Equal(0.99820m, e.DetailList[1].PdWater);
            e.DetailList[0].PmAir = 1200m;
            e.DetailList[0].PmWater = 700m;
            e.DetailList[1].PmAir = 1210m;
            e.DetailList[1].PmWater = 700m;
            // 1200 / 500 * 0.9982 = 2.396 -> 2.396 / 2.45 * 100 = 97.8; 1210 / 510 * 0.9982 = 2.368 -> 96.7.
            Assert.Equal(2.396m, e.DetailList[0].PdGross);
            // The second row uses the same standard density: 2.368 / 2.45 * 100 = 96.7.
            Assert.Equal(96.7m, e.DetailList[1].PComp);
            e.PGuarRatio = "90%";
            // mean 97.25 -> 97.3; S = 1.1 / sqrt(2) = 0.78; Cv = 0.7778 / 97.25 * 100 = 0.80.
            Assert.Equal(97.3m, e.AvgValue);
            Assert.Equal(0.78m, e.S);
            Assert.Equal(0.80m, e.Cv);
            // t table, 90 %, 1 degree of freedom: 3.078; 97.3 - 3.078 / sqrt(2) * 0.78 = 95.60.
            Assert.Equal(95.60m, e.ReprValue);
        }

        [Fact]
        public void Test140204_ThreePointCompaction()
        {
            // Two AddNewRow calls give two rows; SetMaxDry comes after them, so it must update
            // rows that already exist.
            var e = Bind(new Test140204Entry(() => { }));
            e.AddNewRow();
            e.AddNewRow();
            e.SetMaxDry(2.10m);
            var a = e.DetailEntry[0];
            var b = e.DetailEntry[1];
            // 2.20 / 1.10 = 2.00 -> 95.2; 2.31 / 1.10 = 2.10 -> 100.0; 2.09 / 1.10 = 1.90 -> 90.5.
            a.PdWetLeft = 2.20m; a.PwLeft = 10m;
            a.PdWetMid = 2.31m; a.PwMid = 10m;
            // Row b fills only its right point, so three points in all enter the statistics and
            // the empty points are expected to be skipped.
            b.PdWetRight = 2.09m; b.PwRight = 10m;
            Assert.Equal(95.2m, a.PCompLeft);
            Assert.Equal(90.5m, b.PCompRight);
            // As in the other compaction tests, setting the rate text triggers the statistics.
            e.PGuarRatio = "95%";
            // mean 285.7 / 3 -> 95.2; S about 95.2 = sqrt((0 + 23.04 + 22.09) / 2) = 4.75; Cv = 4.75 / 95.2 * 100 = 4.99.
            Assert.Equal(95.2m, e.PAvgValue);
            Assert.Equal(4.75m, e.PS);
            Assert.Equal(4.99m, e.PCv);
            // t table, 95 %, 2 degrees of freedom: 2.920; 95.2 - 2.920 / sqrt(3) * 4.75 = 87.19 -> 87.2.
            Assert.Equal(87.2m, e.PReprValue);
            // With every row removed the representative value is cleared with the other results.
            e.DetailEntry.Clear();
            // After Clear, setting the rate reruns the statistics on no points, and every result
            // is expected to go null, not zero.
            e.PGuarRatio = "90%";
            Assert.Null(e.PReprValue);
        }

        [Fact]
        public void Test140201_To_140204_GuarRatioTextsMapToTheCoreNames()
        {
            var texts = new[] { "90%", "95%", "99%", "95" };
            // Texts must match exactly: "95" without the percent sign maps to None, not
            // NinetyFive.
            var types = new[] { GuarRatioType.Ninety, GuarRatioType.NinetyFive, GuarRatioType.NinetyNine, GuarRatioType.None };
            // Each text is checked on all four compaction entries, built here through object
            // initializers, so the four must share one mapping.
            for (int i = 0; i < texts.Length; i++)
            {
                Assert.Equal(types[i], new Test140201Entry { GuarRatio = texts[i] }.SetGuarRatioType());
                Assert.Equal(types[i], new Test140202Entry { GuarRatio = texts[i] }.SetGuarRatioType());
                Assert.Equal(types[i], new Test140203Entry { GuarRatio = texts[i] }.SetGuarRatioType());
                Assert.Equal(types[i], new Test140204Entry { GuarRatio = texts[i] }.SetGuarRatioType());
            }
        }

        [Fact]
        public void Test140203_WaxMethodsUseTheThirdMass()
        {
            // A water density of 1 makes the gross density the bare mass ratio; PTestMethod 1
            // selects the formula dividing the air mass by PmAprt minus PmWater.
            var r = new Test140203DetailEntry { PdWater = 1m, PTestMethod = 1 };
            r.PmAir = 1200m; r.PmWater = 700m; r.PmAprt = 1250m;
            // 蜡封法: 1200 / (1250 - 700) * 1 = 2.182.
            Assert.Equal(2.182m, r.PdGross);
            // 石蜡法 (air 1200, water 1250, third 700, wax 0.9): 1200 / (1250 - 700 - 50 / 0.9) = 2.427.
            r.PmWater = 1250m; r.PmAprt = 700m; r.PdWaxRelative = 0.9m; r.PTestMethod = 2;
            // PTestMethod is assigned last on the line above, and the expected value shows the
            // density recomputed for method 2, which also subtracts (1250 - 1200) / 0.9 for the
            // wax.
            Assert.Equal(2.427m, r.PdGross);
        }

        [Fact]
        public void Test140301_PassRateAgainstPermittedDeviation()
        {
            // PermitDevi is the pass limit for every row; the rows come from AddNewRow.
            var e = new Test140301Entry { PermitDevi = 5m };
            e.AddNewRow();
            e.AddNewRow();
            var a = e.DetailList[0];
            a.ActualValue1 = 3m; a.ActualValue2 = 6m; a.ActualValue3 = 4m; a.ActualValue4 = 8m;
            // Row 1 has only two readings; its pass rate is expected to count just those two.
            e.DetailList[1].ActualValue1 = 1m;
            e.DetailList[1].ActualValue2 = 5m;
            // 21 / 4 = 5.25 -> 5.3; 6 and 8 exceed 5: (4 - 2) / 4 * 100 = 50; 5 equals the limit and passes.
            Assert.Equal(5.3m, a.AvgValue);
            // Fail counts readings strictly above PermitDevi: 6 and 8, while 3 and 4 pass.
            Assert.Equal(2, a.Fail);
            Assert.Equal(50m, a.PctPass);
            Assert.Equal(100m, e.DetailList[1].PctPass);
        }

        [Fact]
        public void Test140302_SmoothnessStatistics()
        {
            var e = new Test140302Entry(() => { });
            e.StageList = new List<string> { "K1+000", "K1+100", "K1+200" };
            // SetValue is the upper limit; a reading above it counts as not qualified.
            e.SetValue = 2.0m;
            e.DetailList[0].SmoothnessS = 1.5m;
            e.DetailList[1].SmoothnessS = 2.0m;
            e.DetailList[2].SmoothnessS = 2.4m;
            // The statistics and counts appear only after AutoAccess.
            e.AutoAccess();
            // mean 5.9 / 3 = 1.97; S = 0.451 -> 0.45; Cv = 0.451 / 1.967 * 100 = 22.93; 2.4 > 2.0 fails: 2 / 3 = 66.7 %.
            Assert.Equal(1.97m, e.AvgValue);
            Assert.Equal(0.45m, e.S);
            Assert.Equal(22.93m, e.Cv);
            Assert.Equal(2, e.QualifiedNum);
            Assert.Equal(1, e.NotQualifiedNum);
            Assert.Equal(66.7m, e.PctQualified);
        }

        [Fact]
        public void Test140401_PlateLoadModulus()
        {
            var e = new Test140401Entry(() => { });
            e.AddNewRow();
            e.AddNewRow();
            e.PLeverRatio = 2m; e.PT1 = 1m; e.PT2 = 100m; e.PQ = 0.1m; e.PDbear = 30m; e.PPR = 0.35m;
            // total effect: left 1.20 -> 0.83, right 1.18 -> 0.81: (0.37 + 0.37) / 2 = 0.37.
            e.PpUnJackLeft = 1.20m; e.PpAway10mLeft = 0.83m; e.PpUnJackRight = 1.18m; e.PpAway10mRight = 0.81m;
            Assert.Equal(0.37m, e.PTotalEffect);
            var a = e.DetailList[0];
            var b = e.DetailList[1];
            // PpBear is the load term of each row's Ei and of the pooled E0 (0.05 + 0.10).
            a.PpBear = 0.05m; b.PpBear = 0.10m;
            // Every zero reading is 0.10, the base subtracted from each loaded reading.
            a.PpBearLeft0 = a.PpBearRight0 = b.PpBearLeft0 = b.PpBearRight0 = 0.10m;
            // Left and right readings are averaged: (0.60 + 0.64) / 2 = 0.62 loaded, (0.20 + 0.22)
            // / 2 = 0.21 unloaded.
            a.PpBearLeft1 = 0.60m; a.PpBearRight1 = 0.64m; a.PpBearLeft2 = 0.20m; a.PpBearRight2 = 0.22m;
            b.PpBearLeft1 = 1.10m; b.PpBearRight1 = 1.14m; b.PpBearLeft2 = 0.40m; b.PpBearRight2 = 0.42m;
            // a: loaded 0.62, unloaded 0.21: total (0.62 - 0.10) / 2 = 0.26, rebound (0.62 - 0.21) / 2 = 0.21 (0.205);
            // correction (1 + 100 / 100) * pi * 0.3 * 0.3 * 0.05 * 0.37 / (4 * 1 * 0.1) = 0.026 -> 0.03; l = 0.24;
            // Ei = pi * 30 / 4 * 0.05 / 0.24 * (1 - 0.35^2) = 4.31.
            Assert.Equal(0.26m, a.TotalDfmt);
            Assert.Equal(0.03m, a.PSubEffect);
            Assert.Equal(0.24m, a.PCalcRebdDfmt);
            Assert.Equal(4.31m, a.PEi);
            // b: rebound (1.12 - 0.41) / 2 = 0.36 (0.355), correction 0.052 -> 0.05, l = 0.41, Ei = 5.04;
            // E0 = pi * 30 / 4 * (0.05 + 0.10) / (0.24 + 0.41) * 0.8775 = 4.77.
            Assert.Equal(5.04m, b.PEi);
            // E0 pools both rows, summing loads over summed rebounds, instead of averaging the two
            // Ei.
            Assert.Equal(4.77m, e.PE0);
            // A T1 of 0 leaves GetSubEffect no divisor: the correction is cleared instead of throwing.
            e.PT1 = 0m;
            // An entry input changed after the rows exist is expected to reach them at once.
            Assert.Null(a.PSubEffect);
        }

        [Fact]
        public void Test140403_WideStripTensileStatistics()
        {
            // The entry takes two callbacks; DETAIL1_COUNT first-table rows are added, then two
            // group rows, and only rows a and b are filled below.
            var e = new Test140403Entry(() => { }, () => { });
            for (int i = 0; i < Test140403Entry.DETAIL1_COUNT; i++) e.AddNewRow();
            e.AddNewRow2();
            e.AddNewRow2();
            e.DetailEntry.ForEach(r => Bind(r));
            var a = e.DetailEntry[0];
            var b = e.DetailEntry[1];
            // C = 1000 / 50 = 20 per metre: 1.234 * 20 = 24.68 -> 24.7; 1.5 * 20 = 30.0.
            a.PWidth = 50m; a.PMaxLoad = 1.234m;
            b.PWidth = 50m; b.PMaxLoad = 1.5m;
            // 20 / (100 + 2) * 100 = 19.6; 30 / (100 + 0) * 100 = 30.0.
            a.PLength = 100m; a.PPreLoadElon = 2m; a.PMaxLoadElon = 20m;
            b.PLength = 100m; b.PPreLoadElon = 0m; b.PMaxLoadElon = 30m;
            Assert.Equal(24.7m, a.PTensStrth);
            // The group results appear only after AutoAccess.
            e.AutoAccess();
            var g = e.DetailEntry2[0];
            // mean 27.35 -> 27.4 (3 figures); elongation mean 24.8, S = 5.2 * sqrt(2) = 7.4, Cv = 7.354 / 24.8 * 100 = 29.7.
            Assert.Equal(27.4m, g.AvgTensStrth);
            Assert.Equal(24.8m, g.AvgElonRate);
            Assert.Equal(7.4m, g.SElonRate);
            Assert.Equal(29.7m, g.CvElonRate);
            // The second group has no filled rows, so its average stays null rather than zero.
            Assert.Null(e.DetailEntry2[1].AvgTensStrth);
            // Another clamp type clears the widths, so C and the strength go null.
            Bind(e).PClamType = Test140403DetailEntry.STYLE2;
            Assert.Null(a.PWidth);
            Assert.Null(a.PTensStrth);
        }

        [Fact]
        public void Test140501_BeamDeflectionWithTemperatureFactor()
        {
            int refreshed = 0, assessed = 0;
            // The counters record how often each constructor callback runs: the first lambda bumps
            // refreshed, the second assessed.
            var e = Bind(new Test140501Entry(() => refreshed++, () => assessed++));
            e.StageList = new List<string> { "K1+000", "K1+050" };
            var a = e.DetailList[0];
            var b = e.DetailList[1];
            // The DflcType text selects the beam length; row a fills left readings, row b right
            // ones.
            a.DflcType = "3.6m贝克曼梁"; a.TCoef = 1.1m; a.LeftDflc1 = 12m; a.LeftDflc2 = 0.5m;
            b.DflcType = "5.4m贝克曼梁"; b.TCoef = 0.95m; b.RightDflc1 = 12.5m;
            // 3.6 m: before 12 * 2 = 24.00, after (24 + 0.5 * 6) * 1.1 = 29.70; 5.4 m: 12.5 * 2 = 25.00, 25.00 * 0.95 = 23.75.
            Assert.Equal(24.00m, a.LeftDflcBefore);
            Assert.Equal(29.70m, a.LeftDflcAfter);
            Assert.Equal(23.75m, b.RightDflcAfter);
            // The stake comes from the second StageList entry.
            Assert.Equal("K1+050", b.Stake);
            e.SpecificCoef = 2m;
            // The counts cover every callback fired since construction, so a new property that
            // fires either callback changes these assertions.
            Assert.Equal(1, assessed);
            Assert.Equal(2, refreshed);
        }

        [Fact]
        public void Test140601_SandPatchTextureDepth()
        {
            var e = new Test140601Entry();
            var a = new Test140601DetailEntry();
            var b = new Test140601DetailEntry();
            e.DetailList = new List<Test140601DetailEntry> { a, b };
            // 202 -> 200 (nearest 5 mm): 31831 / 200^2 = 0.80; 183 -> 185: 31831 / 185^2 = 0.93; mean 0.865 -> 0.87.
            a.D1_1st = 200m; a.D2_1st = 204m; a.D1_2nd = 180m; a.D2_2nd = 186m;
            // 410: 31831 / 410^2 = 0.19, shown as "＜0.2mm".
            b.D1_1st = 410m; b.D2_1st = 410m;
            // The second measurement averages 180 and 186 to 183, rounded to the nearest 5 mm:
            // 185.
            Assert.Equal(185m, a.Davg2nd);
            Assert.Equal(0.87m, a.AvgStruDepth);
            // Below 0.2 the memo shows text, yet the numeric 0.19 still enters the statistics:
            // (0.87 + 0.19) / 2 = 0.53.
            Assert.Equal("＜0.2mm", b.AvgStruDepthMemo);
            e.AutoAcess();
            // mean 0.53; S = 0.68 / sqrt(2) = 0.48; Cv = 0.4808 / 0.53 * 100 = 90.72.
            Assert.Equal(0.53m, e.AvgValue);
            Assert.Equal(0.48m, e.S);
            Assert.Equal(90.72m, e.Cv);
        }

        [Fact]
        public void Test140602_TextureDepthWithCalibration()
        {
            var e = Bind(new Test140602Entry(() => { }));
            e.AddNewRow();
            e.AddNewRow();
            // PL50 sets the calibration depth and is the reference length in each station's
            // formula.
            e.PL50 = 250m;
            // 1000 / 250 = 4.
            Assert.Equal(4m, e.PCaliDepth);
            var a = e.DetailEntry[0];
            var b = e.DetailEntry[1];
            // 200.5 -> 201: (250 - 201) * 1000 / (250 * 201) = 0.98 -> 1.0; 220: 30000 / 55000 = 0.5; mean 0.75 -> 0.8.
            a.PL1_1st = 200m; a.PL2_1st = 201m; a.PD1_2nd = 220m; a.PD2_2nd = 220m;
            // 240: 10000 / 60000 = 0.2.
            b.PL1_1st = 240m; b.PL2_1st = 240m;
            Assert.Equal(0.8m, a.PAvgStruDepth);
            // A depth of exactly 0.2 is not under the limit, so the memo shows the value as text.
            Assert.Equal("0.2", b.PAvgStruDepthMemo);
            e.AutoAssess();
            // mean 0.5; S about 0.5 = 0.3 * sqrt(2) = 0.42; Cv = 0.42 / 0.5 * 100 = 84.
            Assert.Equal(0.5m, e.PAvgValue);
            Assert.Equal(0.42m, e.PS);
            Assert.Equal(84m, e.PCv);
            // Clearing L50 clears every station depth, so the row average and its memo go too.
            e.PL50 = null;
            Assert.Null(a.PAvgStruDepth);
            Assert.Null(a.PAvgStruDepthMemo);
        }

        [Fact]
        public void Test140701_PendulumValueAt20Degrees()
        {
            var e = new Test140701Entry();
            var a = new Test140701DetailEntry();
            var b = new Test140701DetailEntry();
            e.DetailList = new List<Test140701DetailEntry> { a, b };
            a.BPN1_1st = 55m; a.BPN2_1st = 56m; a.BPN3_1st = 57m; a.BPN4_1st = 58m; a.BPN5_1st = 57m;
            // All five second-sweep readings are 60, so that sweep averages 60.
            a.BPN1_2nd = a.BPN2_2nd = a.BPN3_2nd = a.BPN4_2nd = a.BPN5_2nd = 60m;
            b.BPN1_1st = b.BPN2_1st = b.BPN3_1st = b.BPN4_1st = b.BPN5_1st = 50m;
            // T 0964-1: 10 °C -3; 23 °C between 20 °C 0 and 25 °C +2: 0 + 2 * 3 / 5 = 1.2 -> 1.
            // a: sweeps 56.6 -> 57 and 60: 54 and 57, mean 55.5 -> 56; b: 50 + 1 = 51.
            a.Troad = 10m;
            b.Troad = 23m;
            // AvgBPN is taken before temperature correction: (57 + 60) / 2 = 58.5 -> 59.
            Assert.Equal(59m, a.AvgBPN);
            // The first sweep 57 with the 10 °C correction of -3 gives 54.
            Assert.Equal(54m, a.BPN20_1st);
            Assert.Equal(56m, a.AvgBPN20);
            Assert.Equal(51m, b.AvgBPN20);
            e.AutoAcess();
            // mean 53.5 -> 54; S = 5 / sqrt(2) = 3.54; Cv = 3.5355 / 53.5 * 100 = 6.61.
            Assert.Equal(54m, e.AvgValue);
            Assert.Equal(3.54m, e.S);
            Assert.Equal(6.61m, e.Cv);
        }

        [Fact]
        public void Test140701_OffTableTemperatureAndWideSweepGiveNoValue()
        {
            var r = new Test140701DetailEntry();
            r.BPN1_1st = r.BPN2_1st = r.BPN3_1st = r.BPN4_1st = r.BPN5_1st = 50m;
            // T 0964-1 ends at 40 °C.
            r.Troad = 42m;
            // The sweep average is still given at 42 °C; only the corrected value goes null.
            Assert.Equal(50m, r.AvgBPN1st);
            Assert.Null(r.BPN20_1st);
            // A span of 59 - 55 = 4 exceeds 3: the sweep is voided and flagged.
            r.BPN1_2nd = 55m; r.BPN2_2nd = 56m; r.BPN3_2nd = 57m; r.BPN4_2nd = 58m; r.BPN5_2nd = 59m;
            Assert.True(r.IsOverProof2);
            Assert.Null(r.AvgBPN2nd);
        }

        [Fact]
        public void Test140801_WaterPermeability()
        {
            var e = new Test140801Entry(() => { });
            e.AddNewRow();
            e.AddNewRow();
            var a = e.DetailList[0];
            var b = e.DetailList[1];
            // (40 - 10) / (30 - 0) * 60 = 60; (70 - 10) / 30 * 60 = 120; mean 90.
            a.PVFst1 = 10m; a.PtFst1 = 0m; a.PVSnd1 = 40m; a.PtSnd1 = 30m;
            a.PVFst2 = 10m; a.PtFst2 = 0m; a.PVSnd2 = 70m; a.PtSnd2 = 30m;
            // (500 - 100) / 120 * 60 = 200.
            b.PVFst1 = 100m; b.PtFst1 = 0m; b.PVSnd1 = 500m; b.PtSnd1 = 120m;
            Assert.Equal(60m, a.PCw1);
            Assert.Equal(90m, a.PAvgCw);
            // Row b has only the first measurement, and its average equals that single value.
            Assert.Equal(200m, b.PAvgCw);
        }

        [Fact]
        public void Test141001_WidthElevationSlopeCentreline()
        {
            int refreshed = 0;
            // The constructor's callback increments the counter, so each page refresh can be
            // counted.
            var e = new Test141001Entry(() => refreshed++);
            var stakes = new List<string> { "K1+000", "K1+020" };
            e.DetailEntry_1.StageList = stakes;
            e.DetailEntry_2.StageList = stakes;
            e.DetailEntry_3.StageList = stakes;
            e.DetailEntry_4.StageList = stakes;
            // Reset after the stake setup so only the row edits below are counted.
            refreshed = 0;
            var w = e.DetailEntry_1.DetailList;
            // (7.53 - 7.50) * 1000 = 30; (7.48 - 7.50) * 1000 = -20; each row change refreshes the page.
            w[0].DesignWidth = 7.50m; w[0].ActualWidth = 7.53m;
            w[1].DesignWidth = 7.50m; w[1].ActualWidth = 7.48m;
            Assert.Equal(30m, w[0].DiffWidth);
            Assert.Equal(-20m, w[1].DiffWidth);
            // Only a lower bound is asserted, so extra refreshes are allowed.
            Assert.True(refreshed >= 2);
            var h = e.DetailEntry_2.DetailList;
            h[0].DesignHeight = 100m; h[0].ActualHeight = 100.012m;
            // The second height row has no design value; only the first row's difference is
            // asserted.
            h[1].ActualHeight = 99.990m;
            Assert.Equal(12m, h[0].DiffHeight);
            var s = e.DetailEntry_3.DetailList;
            // (100.20 - 100.05) / 7.5 * 1000 = 20.0; (100.30 - 100.12) / 7.5 * 1000 = 24.0; 24.0 - 20 = 4.
            s[0].CentralElevation = 100.20m; s[0].EdgeElevation = 100.05m; s[0].Width = 7.5m;
            // Only the second slope row has a design slope, so only its DiffSlope is asserted.
            s[1].CentralElevation = 100.30m; s[1].EdgeElevation = 100.12m; s[1].Width = 7.5m; s[1].DesignSlope = 20m;
            Assert.Equal(4m, s[1].DiffSlope);
            e.DetailEntry_4.DetailList[0].MidlineDeviation = 10m;
            e.DetailEntry_4.DetailList[1].MidlineDeviation = 20m;
            // Each of the four sub-tables has its own assess call and its own result properties.
            e.AutoAccessWidth();
            e.AutoAccessHeight();
            e.AutoAccessSlope();
            e.AutoAccessMidDeviation();
            // width: mean 7.505, S = 0.05 / sqrt(2) = 0.04, Cv = 0.0354 / 7.505 * 100 = 0.47.
            Assert.Equal(7.505m, e.AvgValueWidth);
            Assert.Equal(0.04m, e.SWidth);
            Assert.Equal(0.47m, e.CvWidth);
            // elevation: mean 100.001, S = 0.022 / sqrt(2) = 0.02.
            Assert.Equal(100.001m, e.AvgValueHeight);
            Assert.Equal(0.02m, e.SHeight);
            // slope: mean 22.0, S = 4 / sqrt(2) = 2.83, Cv = 2.828 / 22 * 100 = 12.86.
            Assert.Equal(22.0m, e.AvgValueSlope);
            Assert.Equal(12.86m, e.CvSlope);
            // centreline: mean 15, S = 7.07, Cv = 47.14.
            Assert.Equal(15m, e.AvgValueMidDeviation);
            Assert.Equal(7.07m, e.SMidDeviation);
            Assert.Equal(47.14m, e.CvMidDeviation);
        }

        [Fact]
        public void Test141201_SpreadRateOfTwoTrays()
        {
            var e = new Test141201Entry();
            var a = new Test141201DetailEntry();
            var b = new Test141201DetailEntry();
            e.DetailList = new List<Test141201DetailEntry> { a, b };
            // (12.5 - 2.5) / 4 = 2.5; (12.9 - 2.5) / 4 = 2.6; mean 2.55 -> 2.6; 0.1 is within 2.55 * 0.1.
            a.mTotal1 = 12.5m; a.mRece1 = 2.5m; a.ReceArea1 = 4m;
            a.mTotal2 = 12.9m; a.mRece2 = 2.5m; a.ReceArea2 = 4m;
            Assert.Equal(2.6m, a.AvgUsage);
            // OverProofInfo is an empty string, not null, while every row is within tolerance.
            Assert.Equal(string.Empty, e.OverProofInfo);
            // 2.3 and 2.7 differ by 0.4 > 0.25: the average is dropped and the message reaches the entry.
            b.mTotal1 = 11.7m; b.mRece1 = 2.5m; b.ReceArea1 = 4m;
            b.mTotal2 = 13.3m; b.mRece2 = 2.5m; b.ReceArea2 = 4m;
            // The message set by row b is expected on the entry, so the entry must see changes
            // made on its rows.
            Assert.Null(b.AvgUsage);
            Assert.Equal("两次试验结果超差，请重新试验", e.OverProofInfo);
        }
    }
}
