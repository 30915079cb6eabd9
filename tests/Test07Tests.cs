/*
 * Drives the entry classes of test group 07 through their properties and checks the values they
 * derive after each assignment: densities, water contents, strength statistics, doses read off a
 * calibration line, titration results, fly ash fineness, burn loss and specific surface, and a
 * gradation blend. Every test builds its own entry with no-op callbacks, so no state is shared
 * between tests. Within a test the order of assignments matters, because each assertion reads
 * values the entry recomputed from the inputs set so far. Three helpers supply the common inputs:
 * Bind gives a row a PropertyChanged subscriber, Boxes gives two box masses, and Pair fills a
 * row's two water-content determinations by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entry.TestBase;
using Entry.TestBase.Test01;
using Entry.TestBase.Test07;
using Utlity;
using Xunit;

namespace Entry.Tests
{
    /// <summary>
    /// Assertions on decimal values compare exact decimals, so every expected value is written with
    /// the scale the entry rounds to, such as 1.850 or 0.40.
    /// </summary>
    public class Test07Tests
    {
        // A bound form: subscribing PropertyChanged makes OnPropertyChanged run OnValueChangedCals.
        private static T Bind<T>(T e) where T : BaseEntry
        {
            // The handler itself does nothing; having a subscriber is what matters. Tests that
            // take rows straight from DetailEntry or DetailEntry2 call Bind before setting inputs,
            // so the row's computed properties update.
            e.PropertyChanged += (s, a) => { };
            // Returns the same instance, which lets the helper be used inline, as in Select(Bind).
            return e;
        }

        /// <summary>
        /// Returns a new list on each call, so no two entries share box rows.
        /// </summary>
        private static List<BoxMassMappingEntry> Boxes()
        {
            // Box codes A and B are the codes Pair writes into PBox1st and PBox2nd, so an entry
            // holding this list can look up 20 g and 21 g for them.
            return new List<BoxMassMappingEntry>
            {
                new BoxMassMappingEntry { BoxCode = "A", mBox = 20m },
                new BoxMassMappingEntry { BoxCode = "B", mBox = 21m },
            };
        }

        // Two water-content determinations: box A (20 g) then box B (21 g), wet+box and dry+box masses.
        private static void Pair(object r, decimal m2a, decimal m3a, decimal m2b, decimal m3b)
        {
            // names and values are parallel arrays: index i of one belongs to index i of the
            // other.
            var names = new[] { "PBox1st", "Pm2_1st", "Pm3_1st", "PBox2nd", "Pm2_2nd", "Pm3_2nd" };
            // The values are typed as object because two are box codes and four are masses; the
            // same helper serves row types from several entries.
            var values = new object[] { "A", m2a, m3a, "B", m2b, m3b };
            for (int i = 0; i < names.Length; i++)
            {
                // Each row type must expose all six public properties. If a name is missing,
                // GetProperty returns null and this call throws.
                r.GetType().GetProperty(names[i]).SetValue(r, values[i], null);
            }
        }

        [Fact]
        public void Test070101_CompactionPointsFromMethodAndBoxes()
        {
            // The two callbacks are no-ops; only the computed values are checked.
            var e = new Test070101Entry(() => { }, () => { });
            var r = e.Current;
            // The entry starts with six compaction points already present; no AddNewRow call is
            // needed.
            Assert.Equal(6, r.Count);
            // The box list is set before any masses, so the box codes Pair writes can be resolved
            // to 20 g and 21 g.
            e.BoxList = Boxes();
            e.PMethod = "乙";
            // The method choice alone sets the blow count and the mould volume that divides the
            // wet mass below.
            Assert.Equal(59, e.Times);
            Assert.Equal(2177m, r[0].PVtube);
            r[0].PmTube = 4000m;
            // Wet soil mass is PmTubeAndWet minus PmTube: 8500 - 4000 = 4500.
            r[0].PmTubeAndWet = 8500m;
            // Box A: 60 - 55 = 5 g of water over 55 - 20 = 35 g of dry soil; box B: 61 - 56 = 5
            // over 56 - 21 = 35.
            Pair(r[0], 60m, 55m, 61m, 56m);
            r[1].PmTube = 4000m;
            r[1].PmTubeAndWet = 8700m;
            // Box A: 62 - 56 = 6 over 36; box B: 63 - 57 = 6 over 36.
            Pair(r[1], 62m, 56m, 63m, 57m);
            // point 1: 4500.0/2177 = 2.0671 -> 2.067; w = 5/35*100 = 14.29 -> 14.3 twice; 2.067/1.143 = 1.8084 -> 1.808
            Assert.Equal(2.067m, r[0].PdWet);
            // The dry density divides by 1 + w/100 using the rounded average, 14.3 giving 1.143,
            // and not the unrounded 14.29.
            Assert.Equal(14.3m, r[0].PwAvg);
            Assert.Equal(1.808m, r[0].PdDry);
            // point 2: 4700.0/2177 = 2.1589 -> 2.159; w = 6/36*100 = 16.67 -> 16.7; 2.159/1.167 = 1.8500 -> 1.850
            Assert.Equal(2.159m, r[1].PdWet);
            Assert.Equal(16.7m, r[1].PwAvg);
            Assert.Equal(1.850m, r[1].PdDry);
        }

        [Fact]
        public void Test070101_WaterPairMoreThanOneApartClearsAverageAndTellsGroup()
        {
            var e = new Test070101Entry(() => { }, () => { });
            // No BoxList is set here, so box masses are entered directly in Pm1_1st and Pm1_2nd
            // rather than found from a code.
            var r = e.Current[0];
            r.PBox1st = "X";
            r.Pm1_1st = 20m;
            r.Pm2_1st = 50m;
            r.Pm3_1st = 45m;
            r.Pm1_2nd = 20m;
            // First: (50 - 45)/(45 - 20)*100 = 20.0; second: (50.25 - 45)/25*100 = 21.0.
            r.Pm2_2nd = 50.25m;
            r.Pm3_2nd = 45m;
            // 20.0 and 21.0 are exactly 1 apart: averaged to 20.5
            Assert.Equal(20.5m, r.PwAvg);
            // 20.0 and 21.1 (5.275/25) are more than 1 apart: no average, the group gets the message
            r.Pm2_2nd = 50.275m;
            Assert.Null(r.PwAvg);
            // The message goes to the entry's OverProofInfo, not to the row whose average was
            // cleared.
            Assert.Equal("两个含水量的平行差值超限，请重新试验！", e.OverProofInfo);
        }

        [Fact]
        public void Test070102_VibratedCompactionPoints()
        {
            var e = new Test070102Entry(() => { }, () => { });
            // This entry also starts with six points, but the mould volume and box list are set
            // directly instead of coming from a method choice.
            var r = e.Current;
            Assert.Equal(6, r.Count);
            e.PBoxList = Boxes();
            e.PVtube = 997m;
            // Only the first point gets a vibration state; both points are still computed.
            r[0].PVibrationState = "振动";
            r[0].PmTube = 3000m;
            r[0].PmTubeAndWet = 5100m;
            // Box A: 70 - 65 = 5 over 65 - 20 = 45; box B: 71 - 66 = 5 over 66 - 21 = 45.
            Pair(r[0], 70m, 65m, 71m, 66m);
            r[1].PmTube = 3000m;
            r[1].PmTubeAndWet = 5200m;
            Pair(r[1], 72m, 66m, 73m, 67m);
            // point 1: 2100.0/997 = 2.1063 -> 2.106; w = 5/45*100 = 11.11 -> 11.1; 2.106/1.111 = 1.8956 -> 1.896
            Assert.Equal(2.106m, r[0].PdWet);
            // The dry density again uses the rounded 11.1, so it divides by 1.111.
            Assert.Equal(11.1m, r[0].PwAvg);
            Assert.Equal(1.896m, r[0].PdDry);
            // point 2: 2200.0/997 = 2.2066 -> 2.207; w = 6/46*100 = 13.04 -> 13.0; 2.207/1.13 = 1.9531 -> 1.953
            Assert.Equal(13.0m, r[1].PwAvg);
            // 13.04 rounds to 13.0, and the divisor becomes 1.13, as the comment above shows.
            Assert.Equal(1.953m, r[1].PdDry);
        }

        [Fact]
        public void Test070201_StrengthRowsAssessedAgainstDesign()
        {
            // This entry takes one callback; the strength rows are added explicitly.
            var e = new Test070201Entry(() => { });
            // The specimen type fixes the diameter used for the area (100 mm here) and the places
            // kept for Pm4.
            e.PSpecType = "中试件";
            e.AddNewRow();
            e.AddNewRow();
            e.AddNewRow();
            e.PDesignStrth = 3.0m;
            // The road grade picks the Za factor: 1.645 for this grade, 1.282 for the one used in
            // the next test.
            e.PRoadGrade = "高速公路、一级公路";
            var r = e.DetailEntry;
            // each load reassesses the group; area of a 100 mm specimen: 3.14159265358979*100*100/4 = 7853.98
            r[0].Pp = 30000m; // 3.8197 -> 3.8
            r[1].Pp = 33000m; // 4.2017 -> 4.2
            r[2].Pp = 36000m; // 4.5837 -> 4.6
            // Pm4 is Pm1 minus Pm2: 1050.375 - 1000.12 = 50.255.
            r[0].Pm1 = 1050.375m;
            r[0].Pm2 = 1000.12m;
            // medium specimens keep two places: 50.255 -> 50.26
            Assert.Equal(50.26m, r[0].Pm4);
            // mean 12.6/3 = 4.2; S = sqrt((0.16+0+0.16)/2) = 0.40; Cv = 0.4/4.2*100 = 9.52
            Assert.Equal(new decimal?[] { 4.6m, 3.8m, 4.2m, 0.40m, 9.52m }, new[] { e.PMaxValue, e.PMinValue, e.PAvgValue, e.PS, e.PCv });
            // Rc0.95 = 4.2 - 1.645*0.4 = 3.542 -> 3.5; Rd/(1-ZaCv) = 3.0/(1-1.645*0.0952) = 3.557 -> 3.6
            Assert.Equal(3.5m, e.Rc095);
            Assert.Equal(3.6m, e.PCalcRd);
            // An empty string, not null, means the group passed: the calculated Rd 3.6 does not
            // exceed the mean 4.2.
            Assert.Equal(string.Empty, e.OverProofInfo);
        }

        [Fact]
        public void Test070201_WideSpreadAndLowMeanGiveBothMessages()
        {
            var e = new Test070201Entry(() => { });
            // Rows are added before the specimen type is chosen; the loads below still use the 50
            // mm area.
            e.AddNewRow();
            e.AddNewRow();
            e.PSpecType = "小试件";
            e.PDesignStrth = 2.0m;
            e.PRoadGrade = "其他公路";
            // 50 mm: area 1963.50; 2000 -> 1.0186 -> 1.0, 4000 -> 2.0372 -> 2.0
            e.DetailEntry[0].Pp = 2000m;
            e.DetailEntry[1].Pp = 4000m;
            // mean 1.5, S 0.71, Cv 47.33 > 6; Rd/(1-1.282*0.4733) = 2.0/0.3932 = 5.09 -> 5.1 > 1.5
            Assert.Equal(47.33m, e.PCv);
            Assert.Equal(5.1m, e.PCalcRd);
            // Both messages are reported, joined by CRLF, MSG1 before MSG3.
            Assert.Equal(Test070201Entry.MSG1 + "\r\n" + Test070201Entry.MSG3, e.OverProofInfo);
        }

        [Fact]
        public void Test070301_DoseReadOffCalibrationCurve()
        {
            // Records the id the entry passes to its second callback when a curve is selected.
            int? asked = null;
            // Declared before the lambda so the callback can reach the entry; it only runs after
            // the constructor returns and e is set.
            Test070301Entry e = null;
            // choosing a stored curve: the form loads its points (EDTA = 1.5*dose + 1 for curve 8)
            var stored = Enumerable.Range(0, 5).Select(i => new Test070301DetailEntry2 { BinderDose = 2 * i, AvgV3 = 3 * i + 1 }).ToList();
            // When the selected id is 8, the callback replaces DetailEntry2 with the stored
            // points; for id 7 it loads nothing.
            e = new Test070301Entry(() => { }, id =>
            {
                asked = id;
                if (id == 8)
                {
                    e.DetailEntry2 = stored;
                }
            });
            e.DetailEntry = new List<Test070301DetailEntry> { new Test070301DetailEntry { TestData1ID = 7, CurveName = "C7" } };
            // Setting the id both calls the callback and copies the curve name from the
            // DetailEntry row whose TestData1ID matches.
            e.SelectCurve.PTestData1ID = 7;
            Assert.Equal(7, asked);
            Assert.Equal("C7", e.SelectCurve.CurveName);
            e.AddNewRowE3();
            e.AddNewRowE3();
            var s = e.DetailEntry3;
            // The first titration uses 29.1 - 20.0 = 9.1 mL and the second 8.9 - 0 = 8.9 mL.
            s[0].PV1_1st = 20.0m;
            s[0].PV2_1st = 29.1m;
            s[0].PV1_2nd = 0m;
            s[0].PV2_2nd = 8.9m;
            // Only one titration for the second sample: 14.0 - 1.0 = 13.0.
            s[1].PV1_1st = 1.0m;
            s[1].PV2_1st = 14.0m;
            // EDTA used 9.1 and 8.9: mean 9.0; 13.0 alone
            Assert.Equal(9.0m, s[0].PAvgV3);
            // calibration: dose 0, 2, 4, 6, 8 % takes 2, 6, 10, 14, 18 mL (a straight line, EDTA = 2*dose + 2)
            for (int i = 0; i < 5; i++)
            {
                // Curve 7 loaded no points, so the calibration rows are built here one at a time
                // and the doses are re-read as they grow.
                e.AddNewRowE2();
                e.DetailEntry2[i].PBinderDose = 2 * i;
                e.DetailEntry2[i].PV1_1st = 0m;
                // EDTA used is PV2_1st - PV1_1st = 4i + 2: 2, 6, 10, 14, 18 mL.
                e.DetailEntry2[i].PV2_1st = 4 * i + 2;
                if (i == 3)
                {
                    // four points are not a curve yet
                    Assert.Null(s[0].PBinderDose);
                }
            }
            // dose = (9.0-2)/2 = 3.5 and (13.0-2)/2 = 5.5
            Assert.Equal(3.5m, s[0].PBinderDose);
            Assert.Equal(5.5m, s[1].PBinderDose);
            // The statistics are filled only when AutoAssess is called, not when doses change.
            e.AutoAssess();
            // mean 4.5; S = sqrt((1+1)/1) = 1.414 -> 1.41; Cv = 1.41/4.5*100 = 31.33
            Assert.Equal(new decimal?[] { 2, 5.5m, 3.5m, 4.5m, 1.41m, 31.33m }, new decimal?[] { e.PTestNum, e.PMaxValue, e.PMinValue, e.PAvgValue, e.PS, e.PCv });
            // Adding curve 8 to the list and selecting it loads the stored points, and both doses
            // are re-read off the new line.
            e.DetailEntry.Add(new Test070301DetailEntry { TestData1ID = 8, CurveName = "C8" });
            e.SelectCurve.PTestData1ID = 8;
            // (9.0-1)/1.5 = 5.33 -> 5.3 and (13.0-1)/1.5 = 8.0
            Assert.Equal("C8", e.SelectCurve.CurveName);
            Assert.Equal(new decimal?[] { 5.3m, 8.0m }, s.Select(x => x.PBinderDose));
            // before the next station: a named curve row stays, a blank one goes
            e.DetailEntry = new List<Test070301DetailEntry>();
            e.AddNewRowE1();
            e.AddNewRowE1();
            e.DetailEntry[0].PCurveName = "C9";
            // RemoveNullRow drops the row with no curve name and keeps C9.
            e.RemoveNullRow();
            Assert.Equal("C9", Assert.Single(e.DetailEntry).CurveName);
            // a curve row added once the test has its number carries that number, as E2 and E3 rows do
            e.TestSerialID = "T1";
            e.AddNewRowE1();
            Assert.Equal("T1", e.DetailEntry[1].TestSerialID);
        }

        [Fact]
        public void Test070302_DoseStatistics()
        {
            // Three dose rows; the third gets only one reading.
            var e = new Test070302Entry(() => { });
            e.AddNewRow();
            e.AddNewRow();
            e.AddNewRow();
            var r = e.DetailEntry;
            r[0].PBinderDose1 = 4.0m;
            r[0].PBinderDose2 = 4.2m;
            r[1].PBinderDose1 = 4.5m;
            r[1].PBinderDose2 = 4.6m;
            r[2].PBinderDose1 = 5.0m;
            // 4.1; 4.55 -> 4.6 (half away from zero); one reading 5.0
            Assert.Equal(new decimal?[] { 4.1m, 4.6m, 5.0m }, r.Select(x => x.PAvgBinderDose));
            // The statistics fill only on AutoAccess; before it they are not computed.
            e.AutoAccess();
            // mean 13.7/3 = 4.5667 -> 4.6; S about the raw mean sqrt(0.40667/2) = 0.4509 -> 0.45; Cv 0.4509/4.5667*100 = 9.87
            Assert.Equal(new decimal?[] { 3, 5.0m, 4.1m, 4.6m, 0.45m, 9.87m }, new decimal?[] { e.TestNum, e.MaxValue, e.MinValue, e.AvgValue, e.S, e.Cv });
        }

        [Fact]
        public void Test070401_AvailableCaOFromStandardisedAcid()
        {
            // One acid-standardisation row in DetailEntry and one calculation row in DetailEntry2;
            // both are bound before any input.
            var e = new Test070401Entry(() => { });
            e.AddNewRow();
            e.AddNewRow2();
            var m = Bind(e.DetailEntry[0]);
            var c = Bind(e.DetailEntry2[0]);
            // The lime inputs come first; with no molarity yet the percentage stays null.
            c.PmLimeFst = 0.5000m;
            c.PV3Fst = 5.00m;
            c.PV4Fst = 25.10m;
            c.PmLimeSnd = 0.5100m;
            c.PV3Snd = 3.00m;
            c.PV4Snd = 23.50m;
            Assert.Null(c.PPctCaOFst);
            // Titre volume is PV2 minus PV1: 22.30 - 2.30 = 20.0 and 21.80 - 1.00 = 20.8.
            m.PmNa2CO3Fst = 0.1060m;
            m.PV1Fst = 2.30m;
            m.PV2Fst = 22.30m;
            m.PmNa2CO3Snd = 0.1100m;
            m.PV1Snd = 1.00m;
            m.PV2Snd = 21.80m;
            // 0.1060/(20.0*0.053) = 0.1000; 0.1100/(20.8*0.053) = 0.09978 -> 0.0998; mean 0.0999
            Assert.Equal(0.0998m, m.PMolaritySnd);
            // The calculation row reads the mean molarity of the other collection: (0.1000 +
            // 0.0998)/2 = 0.0999.
            Assert.Equal(0.0999m, c.PAvgMolarity);
            // 20.1*0.0999*0.028/0.5*100 = 11.2447 -> 11.24; 20.5*0.0999*0.028/0.51*100 = 11.2436 -> 11.24
            Assert.Equal(11.24m, c.PPctCaOFst);
            Assert.Equal(11.24m, c.PPctCaOSnd);
            Assert.Equal(11.24m, c.PAvgPctCaO);
        }

        [Fact]
        public void Test070402_MgOFromTwoTitrations()
        {
            var e = new Test070402Entry(() => { });
            e.AddNewRow();
            e.AddNewRow();
            // Binds every row and copies them into a list so they can be indexed.
            var r = e.DetailEntry.Select(Bind).ToList();
            r[0].PV1 = 25.0m;
            r[0].PV2 = 10.0m;
            r[0].PmLimeFst = 1.0m;
            // In each determination PV6 - PV5 is the first volume (20.0, then 25.0 - 4.9 = 20.1)
            // and PV8 - PV7 the second (18.0).
            r[0].PV5Fst = 5.0m;
            r[0].PV6Fst = 25.0m;
            r[0].PV7Fst = 2.0m;
            r[0].PV8Fst = 20.0m;
            r[0].PmLimeSnd = 1.0m;
            r[0].PV5Snd = 4.9m;
            r[0].PV6Snd = 25.0m;
            r[0].PV7Snd = 2.0m;
            r[0].PV8Snd = 20.0m;
            // Tcao = 25/10 = 2.500; Tmgo = 0.72*2.5 = 1.800
            Assert.Equal(1.800m, r[0].PTmgo);
            // 1.8*(20.0-18.0)*10/(1.0*1000)*100 = 3.60; 1.8*(20.1-18.0) = 3.78; mean 3.69
            Assert.Equal(new decimal?[] { 3.60m, 3.78m, 3.69m }, new[] { r[0].PPctMgOFst, r[0].PPctMgOSnd, r[0].PAvgPctMgO });
            // The second row gets only PV1 and PV2: 20.0/8.0 = 2.500 gives the same Tmgo, but with
            // no lime data its average stays null.
            r[1].PV1 = 20.0m;
            r[1].PV2 = 8.0m;
            Assert.Equal(1.800m, r[1].PTmgo);
            Assert.Null(r[1].PAvgPctMgO);
        }

        [Fact]
        public void Test070403_CaOMgOFromStandardisedAcid()
        {
            var e = new Test070403Entry(() => { });
            e.AddNewRow();
            e.AddNewRow2();
            var m = Bind(e.DetailEntry[0]);
            var c = Bind(e.DetailEntry2[0]);
            m.PmNa2CO3Fst = 0.5600m;
            m.PV1Fst = 2.35m;
            m.PV2Fst = 12.80m;
            m.PmNa2CO3Snd = 1.0610m;
            m.PV1Snd = 0.30m;
            // Second titre: 20.30 - 0.30 = 20.0.
            m.PV2Snd = 20.30m;
            // 12.80-2.35 = 10.45 -> 10.5 (half away from zero); 1 mL of 1 mol/L HCl: 0.053 g Na2CO3,
            // 0.5600/(10.5*0.053) = 1.006289 -> 1.0063
            Assert.Equal(10.5m, m.PVFst);
            Assert.Equal(1.0063m, m.PMolarityFst);
            // 1.0610/(20.0*0.053) = 1.000943 -> 1.0009; mean 2.0072/2 = 1.0036
            Assert.Equal(1.0036m, c.PAvgMolarity);
            c.PmLimeFst = 0.35m;
            // Acid used is PV4 - PV3: 12.4 - 3.1 = 9.3 and 12.4 - 3.0 = 9.4.
            c.PV3Fst = 3.1m;
            c.PV4Fst = 12.4m;
            c.PmLimeSnd = 0.35m;
            c.PV3Snd = 3.0m;
            c.PV4Snd = 12.4m;
            // 9.3*1.0036*0.028/0.35*100 = 74.668 -> 74.67; 9.4*1.0036*0.028/0.35*100 = 75.471 -> 75.47; mean 75.07
            Assert.Equal(new decimal?[] { 74.67m, 75.47m, 75.07m }, new[] { c.PPctCaMgFst, c.PPctCaMgSnd, c.PAvgPctCaMg });
        }

        [Fact]
        public void Test070403_CalculationRowBeforeMolarityRow()
        {
            var e = new Test070403Entry(() => { });
            // The calculation row is created before the molarity row, the opposite order to the
            // previous test.
            e.AddNewRow2();
            e.AddNewRow();
            var m = Bind(e.DetailEntry[0]);
            var c = Bind(e.DetailEntry2[0]);
            // Null while no molarity exists.
            Assert.Null(c.PAvgMolarity);
            m.PmNa2CO3Fst = 0.5600m;
            m.PV1Fst = 2.35m;
            m.PV2Fst = 12.80m;
            // 0.5600/(10.5*0.053) = 1.0063, the only molarity so far, reaches the calculation row
            Assert.Equal(1.0063m, c.PAvgMolarity);
        }

        [Fact]
        public void Test070501_FlyAshFinenessBurnLossAndSurface()
        {
            // RefreshMsg is set here to a no-op; the next test leaves it unset and still gets its
            // messages.
            var e = new Test070501Entry(() => { }) { RefreshMsg = () => { } };
            for (int i = 0; i < 3; i++)
            {
                e.AddNewRowE1();
            }
            e.AddNewRowE2();
            e.AddNewRowE2();
            var f = e.DetailEntry;
            f[0].Pm1 = 10m;
            f[0].Pm0075 = 1.0m;
            f[1].Pm1 = 10m;
            f[1].Pm0075 = 1.2m;
            // With only two of the three fineness rows filled, the mean is still null.
            Assert.Null(e.AvgPct0075);
            f[2].Pm1 = 10m;
            f[2].Pm0075 = 1.1m;
            // residue over the mass before sieving: 1.0/10*100 = 10.00, 12.00, 11.00: spread 2 <= 5, mean 11.00
            Assert.Equal(12.00m, f[1].PPct0075);
            Assert.Equal(11.00m, e.AvgPct0075);
            // Burn loss is (Pm - Pmn)/Pm*100: 0.0320/1.0000*100 = 3.20 and 0.0330*100 = 3.30.
            e.DetailEntry2[0].Pm = 1.0000m;
            e.DetailEntry2[0].Pmn = 0.9680m;
            e.DetailEntry2[1].Pm = 1.0000m;
            e.DetailEntry2[1].Pmn = 0.9670m;
            // 3.20 and 3.30 differ by 0.10 <= 0.15: mean 3.25
            Assert.Equal(3.25m, e.PAvgPctBurnLoss);
            // The standard sample's temperature, density, porosity, falling time, air viscosity
            // and specific surface, which each Blaine row is scaled against.
            e.PT = 20m;
            e.Pd = 2.2m;
            e.PVv = 0.5m;
            e.PLandingTime = 100m;
            e.PAirVisc = 1.81m;
            e.PSS = 3000m;
            e.AddNewRowE3();
            var b = e.DetailEntry3[0];
            b.PT1 = 21m;
            b.Pd1 = 2.2m;
            b.PVv1 = 0.5m;
            b.PLandingTime1 = 121m;
            b.PT2 = 22m;
            b.Pd2 = 2.2m;
            b.PVv2 = 0.5m;
            b.PLandingTime2 = 123.21m;
            // same density and porosity, within 3 degrees: S = 3000*sqrt(121)/sqrt(100) = 3300 and 3000*11.1/10 = 3330;
            // mean 3315, difference 30 <= 2% of 3315 = 66.3
            Assert.Equal(new decimal?[] { 3300, 3330, 3315 }, new[] { b.PSS1, b.PSS2, b.PSSavg });
            Assert.Equal(string.Empty, e.OverProofInfo);
            // a fineness row typed and then cleared counts as blank again; the filled rows stay
            f[2].Pm1 = null;
            f[2].Pm0075 = null;
            e.RemoveNullRow();
            Assert.Equal(new decimal?[] { 10.00m, 12.00m }, e.DetailEntry.Select(x => x.PPct0075));
        }

        [Fact]
        public void Test070501_SpreadsOverTheLimitsClearMeansAndTellTheEntry()
        {
            var e = new Test070501Entry(() => { });
            for (int i = 0; i < 3; i++)
            {
                e.AddNewRowE1();
                e.DetailEntry[i].Pm2 = 10m;
                // Residues 1.0, 1.255 and 1.51 over 10 g give 10.00, 12.55 and 15.10 percent.
                e.DetailEntry[i].Pm03 = 1.0m + i * 0.255m;
            }
            // 10.00, 12.55, 15.10: spread 5.10 > 5
            Assert.Null(e.AvgPct03);
            Assert.Equal("细度试验结果偏差＞5%，请重新试验！", e.OverProofInfo);
            e.AddNewRowE2();
            e.AddNewRowE2();
            e.DetailEntry2[0].Pm = 1m;
            e.DetailEntry2[0].Pmn = 0.968m;
            // With one burn-loss row filled, the mean is that single value.
            Assert.Equal(3.20m, e.PAvgPctBurnLoss);
            e.DetailEntry2[1].Pm = 1m;
            // (1 - 0.966)/1*100 = 3.40.
            e.DetailEntry2[1].Pmn = 0.966m;
            // 3.20 and 3.40: 0.20 > 0.15
            Assert.Null(e.PAvgPctBurnLoss);
            Assert.Equal("两次烧失量试验结果偏差＞0.15%，请重新试验！", e.OverProofInfo);
            e.PT = 20m;
            e.Pd = 2.2m;
            e.PVv = 0.5m;
            e.PLandingTime = 100m;
            e.PSS = 3000m;
            e.AddNewRowE3();
            var b = e.DetailEntry3[0];
            b.PT1 = 20m;
            b.Pd1 = 2.2m;
            b.PVv1 = 0.5m;
            b.PLandingTime1 = 121m;
            b.PT2 = 20m;
            b.Pd2 = 2.2m;
            b.PVv2 = 0.5m;
            // sqrt(144) = 12, so 3000*12/10 = 3600; the first row gives 3000*11/10 = 3300.
            b.PLandingTime2 = 144m;
            // 3300 and 3600: difference 300 > 2% of 3450
            Assert.Null(b.PSSavg);
            Assert.Equal("两个试验结果超差，请重新试验", e.OverProofInfo);
        }

        [Fact]
        public void Test070501_BlaineCorrectionChosenByWhatDiffers()
        {
            var e = new Test070501Entry(() => { });
            e.PT = 20m;
            e.Pd = 2.0m;
            e.PVv = 0.5m;
            e.PLandingTime = 100m;
            e.PAirVisc = 1.44m;
            e.PSS = 3000m;
            e.AddNewRowE3();
            var b = e.DetailEntry3[0];
            // density differs, within 3 degrees (F5): 3000*11/10 * 2.0/2.2 = 3000
            b.PT1 = 22m;
            b.Pd1 = 2.2m;
            b.PVv1 = 0.5m;
            b.PLandingTime1 = 121m;
            // The correction is picked from what differs between the row and the standard values
            // on the entry.
            Assert.Equal(3000m, b.PSS1);
            // more than 3 degrees apart, same density and porosity (F2): 3000*11/10 * sqrt(1.44)/sqrt(1.21) = 3600
            b.PAirVisc2 = 1.21m;
            b.Pd2 = 2.0m;
            b.PVv2 = 0.5m;
            b.PLandingTime2 = 121m;
            b.PT2 = 24m;
            Assert.Equal(3600m, b.PSS2);
        }

        [Fact]
        public void Test070601_MouldingWaterContentRows()
        {
            // Starts with no rows; the two added rows are filled by hand with box masses instead
            // of codes.
            var e = new Test070601Entry(() => { }, () => { });
            e.AddNewRow();
            e.AddNewRow();
            var r = e.DetailEntry;
            r[0].Pm1_1st = 20m;
            r[0].Pm2_1st = 50m;
            r[0].Pm3_1st = 45m;
            // The second box weighs 21 g: (51.2 - 46)/(46 - 21)*100 = 20.80.
            r[0].Pm1_2nd = 21m;
            r[0].Pm2_2nd = 51.2m;
            r[0].Pm3_2nd = 46m;
            // 5.00/25.00*100 = 20.00 and 5.20/25.00*100 = 20.80: 0.80 <= 1 above 7, mean 20.40
            Assert.Equal(20.80m, r[0].Pw2nd);
            Assert.Equal(20.40m, r[0].PwAvg);
            Assert.Equal(string.Empty, e.OverProofInfo);
            r[1].Pm1_1st = 20m;
            r[1].Pm2_1st = 46.25m;
            r[1].Pm3_1st = 45m;
            r[1].Pm1_2nd = 20m;
            r[1].Pm2_2nd = 46.4m;
            // Both determinations use 20 g boxes with 45 g dry+box, so dry soil is 25 g each time.
            r[1].Pm3_2nd = 45m;
            // 1.25/25 = 5.00 and 1.40/25 = 5.60: mean 5.30 is at most 7, so 0.60 > 0.5 is over the limit
            Assert.Null(r[1].PwAvg);
            Assert.Equal("两个含水量的平行差值超限，请重新试验！", e.OverProofInfo);
        }

        [Fact]
        public void Test070701_MixDesignChainCompactionStrengthSummary()
        {
            var e = new Test070701Entry(() => { }, () => { });
            // The serial number is set before rows are added, and each new compaction row carries
            // it.
            e.TestSerialID = "T1";
            // TP1 is the compaction part; its results feed TP4 (strength) and TP7 (summary).
            var d1 = e.TP1;
            d1.BoxList = Boxes();
            d1.PMethod = "甲";
            d1.PCementLimeGrade = "P.O 42.5";
            // The binder usage is copied to the strength and summary parts, as asserted further
            // down.
            d1.PUsage = 4m;
            // wet masses chosen so that dDry comes out 2.000, 2.100, 2.000 at w = 4.0, 6.0, 8.0
            var wet = new[] { 6073.8m, 6219.3m, 6153.5m };
            for (int i = 0; i < 3; i++)
            {
                d1.AddNewRow();
                var r = d1.DetailEntry[i];
                r.PmTube = 4000m;
                r.PmTubeAndWet = wet[i];
                // Dry soil is 70 - 20 = 50 and 71 - 21 = 50; water is 2 + i, giving 4.0, 6.0 and
                // 8.0 percent.
                Pair(r, 72m + i, 70m, 73m + i, 71m);
            }
            var p = d1.DetailEntry[1];
            // 2219.3/997 = 2.22598 -> 2.226; w = 3/50*100 = 6.0 twice; 2.226/1.06 = 2.100
            Assert.Equal(2.226m, p.PdWet);
            Assert.Equal(6.0m, p.PwAvg);
            Assert.Equal(2.100m, p.PdDry);
            Assert.Equal("T1", p.TestSerialID);
            // the curve through (4, 2.0) (6, 2.1) (8, 2.0) is symmetric about its middle point: peak (6, 2.1)
            d1.SetChart();
            Assert.Equal(new decimal?[] { 6m, 2.1m, 6m, 2.1m, 6m, 2.1m }, new[] { d1.wOpti, d1.dMaxDry, e.TP4.PwOpti, e.TP4.PdMaxDry, e.TP7.PwOpti1, e.TP7.PdMaxDry1 });
            Assert.Equal("P.O 42.5", e.TP4.PCementLimeGrade);
            Assert.Equal(new decimal?[] { 4m, 4m, 4m }, new[] { e.TP4.PUsage, e.TP7.PUsage1st, e.TP7.PUsage1nd });
            var d3 = e.TP4;
            d3.PSpecType = "小试件";
            d3.PRoadGrade = "其他公路";
            d3.PDesignStrth = 3.0m;
            // Loads in newtons on 50 mm specimens, chosen to give strengths 3.3, 3.4 and 3.2.
            var loads = new[] { 6400m, 6600m, 6200m };
            for (int i = 0; i < 3; i++)
            {
                d3.AddNewRow();
                d3.DetailEntry[i].Pp = loads[i];
            }
            // 50 mm: area 1963.50; 3.2595 -> 3.3, 3.3613 -> 3.4, 3.1576 -> 3.2
            // mean 3.3; S = sqrt((0+0.01+0.01)/2) = 0.10; Cv = 0.1/3.3*100 = 3.03; Rc0.95 = 3.3-0.1645 = 3.1
            Assert.Equal(new decimal?[] { 3.3m, 0.10m, 3.03m, 3.1m }, new[] { d3.PAvgValue, d3.PS, d3.PCv, d3.Rc095 });
            // Rd/(1-ZaCv) = 3.0/(1-1.282*0.0303) = 3.121 -> 3.1 <= 3.3: no message
            Assert.Equal(3.1m, d3.PCalcRd);
            Assert.Equal(string.Empty, d3.OverProofInfo);
            // The summary part receives the strength mean and Cv from TP4.
            Assert.Equal(new decimal?[] { 3.3m, 3.03m }, new[] { e.TP7.PRcAvg1, e.TP7.PCv1 });
            // a method name outside 甲/乙/丙 keeps the 甲 settings
            d1.PMethod = "丁";
            // The method falls back to the volume and blow count of the first method.
            Assert.Equal(new decimal?[] { 997m, 27m }, new decimal?[] { d1.PVtube, d1.PTimes });
        }

        [Fact]
        public void Test070702_GradationBlendThroughBase()
        {
            // No constructor arguments; only the RefreshData callback is set.
            var e = new Test070702Entry { RefreshData = () => { } };
            // The material shares sum to 1, so the blend is a weighted average of the residues.
            e.Detail2 = new List<TestGradDetailEntry_2>
            {
                new TestGradDetailEntry_2 { PctMtrl = 0.3m, AccSieveResi2 = 10 },
                new TestGradDetailEntry_2 { PctMtrl = 0.7m, AccSieveResi2 = 45 },
            };
            e.Detail1 = new List<TestGradDetailEntry_1>
            {
                new TestGradDetailEntry_1 { SieveHoleSerial = 1 },
                new TestGradDetailEntry_1 { SieveHoleSerial = 2 },
            };
            // serial 1 reads AccSieveResi2: midpoint (35+25)/2 = 30.0; blend 10*0.3 + 45*0.7 = 3.0 + 31.5 = 34.5
            e.Detail1[0].MaxStdAccSieveResi = 35;
            e.Detail1[0].MinStdAccSieveResi = 25;
            // MediumValue is the midpoint of the two limits set just above.
            Assert.Equal(30.0m, e.Detail1[0].MediumValue);
            Assert.Equal(34.5m, e.Detail1[0].Grad);
        }
    }
}
