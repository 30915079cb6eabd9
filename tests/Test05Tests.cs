/*
 * Each test builds a fresh entry from the Entry.TestBase.Test05 classes and sets its inputs one
 * property at a time. After selected assignments it asserts the derived values the entry has
 * already recalculated, so an assertion placed between two assignments checks an intermediate
 * state. Detail rows live in the parent's lists and read shared values such as specimen size,
 * design strength or group switches from it, so a single change on the parent can alter or clear
 * results on its rows. The helper B subscribes a handler before inputs are set, and Set applies
 * name/value pairs through reflection in the given order. Decimal equality ignores trailing zeros,
 * so an assertion such as 0.012m fixes the value but not its scale.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Entry.TestBase;
using Entry.TestBase.Test05;
using Utlity;
using Xunit;

namespace Entry.Tests
{
    /// <summary>
    /// Has no fields, so no state is shared between tests; each fact builds its own entry and rows.
    /// </summary>
    public class Test05Tests
    {
        /// <summary>Binds the entry as a form does, so OnPropertyChanged reaches OnValueChangedCals.</summary>
        private static T B<T>(T e) where T : BaseEntry
        {
            // The handler body is empty, so only the subscription matters. Returning the same
            // instance lets B wrap constructors inside object and collection initializers, as the
            // Test050402 setup does; calling it twice on one object just adds a second empty
            // handler.
            e.PropertyChanged += (s, a) => { };
            return e;
        }

        /// <summary>Sets the named decimal? properties in order, as a user types them.</summary>
        private static void Set(object o, params object[] kv)
        {
            // kv holds name/value pairs, so i steps by two. An odd count makes kv[i + 1] throw
            // IndexOutOfRangeException, and a misspelt name makes GetProperty return null, so the
            // chained SetValue call throws NullReferenceException.
            for (int i = 0; i < kv.Length; i += 2)
            {
                // Convert.ToDecimal takes both the int and decimal literals the tests pass, so 675
                // and 0.020m arrive alike; a null value skips conversion and clears the property.
                // Each pair is set separately, so intermediate states follow one another in order.
                o.GetType().GetProperty((string)kv[i]).SetValue(o, kv[i + 1] == null ? null : (decimal?)Convert.ToDecimal(kv[i + 1]));
            }
        }

        [Fact]
        public void Test050101_CubeStrengthsGiveMeanOrMedianAndDesignShare()
        {
            var rows = new List<Test050101DetailEntry> { new Test050101DetailEntry(), new Test050101DetailEntry() };
            // Two rows let one case resolve to the mean and the other to the median; both rows
            // read the parent's design strength, which is why changing e.DesignStrth alone clears
            // rows[0]'s share at the end.
            var e = new Test050101Entry(() => { }) { DataList = rows };
            // The 150×150×150 size gives the 22500 mm² area the loads divide by, e.g. 675 kN →
            // 675000 N / 22500 = 30.0; it is set before any load is entered.
            e.SpecSize = "150×150×150";
            e.DesignStrth = "C30";
            // 675000/22500 = 30.0, 700000/22500 = 31.1, 720000/22500 = 32.0; gaps 1.1 and 0.9 within
            // 0.15*31.1 = 4.665: mean 93.1/3 = 31.03 -> 31.0; 31.0*100/30 = 103.33
            Set(rows[0], "LimitLoad1", 675, "LimitLoad2", 700, "LimitLoad3", 720);
            // Each specimen is rounded to one place before the group rule runs: 700000 / 22500 =
            // 31.111 → 31.1.
            Assert.Equal(31.1m, rows[0].CmprStrth2);
            Assert.Equal(31.0m, rows[0].AvgCmprStrth);
            Assert.Equal("平均值", rows[0].AvgCmprStrthProp);
            // The share divides the rounded group value, not the raw mean: 31.0 × 100 / 30 =
            // 103.33, while 31.033 would give 103.44.
            Assert.Equal(103.33m, rows[0].PctOfDesignStrth);
            // 22.2, 31.1, 32.0: the low gap 8.9 exceeds 4.665, so the median 31.1 stands
            Set(rows[1], "LimitLoad1", 500, "LimitLoad2", 700, "LimitLoad3", 720);
            Assert.Equal(31.1m, rows[1].AvgCmprStrth);
            Assert.Equal("中值", rows[1].AvgCmprStrthProp);
            // a grade letter alone gives no design strength: the share is cleared
            e.DesignStrth = "C";
            Assert.Null(rows[0].PctOfDesignStrth);
        }

        [Fact]
        public void Test050103_BaseCourseStrengthsOfThreeAndSixSpecimens()
        {
            var rows = new List<Test050103DetailEntry> { new Test050103DetailEntry(), new Test050103DetailEntry() };
            var e = new Test050103Entry(() => { }) { DataList = rows };
            // C2.5 yields the 2.5 used as the divisor of the share: 3.0 × 100 / 2.5 = 120.0.
            e.DesignStrth = "C2.5";
            // 10, 11, 12 * 0.270081564632519 = 2.70, 2.97, 3.24 -> 2.7, 3.0, 3.2; gaps within 0.45:
            // 8.9/3 = 2.97 -> 3.0; 3.0*100/2.5 = 120.0
            Set(rows[0], "LimitLoad1", 10, "LimitLoad2", 11, "LimitLoad3", 12);
            Assert.Equal(3.0m, rows[0].AvgCmprStrth);
            Assert.Equal(120.0m, rows[0].PctOfDesignStrth);
            // six specimens: 10 * 0.200060418246310 = 2.0006 -> 2.0 each, plain mean 2.0, 80.0 %
            e.SpecNumInGroup = true;
            Set(rows[1], "LimitLoad1", 10, "LimitLoad2", 10, "LimitLoad3", 10, "LimitLoad4", 10, "LimitLoad5", 10, "LimitLoad6", 10);
            Assert.Equal(2.0m, rows[1].AvgCmprStrth);
            // With six specimens no mean-or-median choice is made, so the label stays null while
            // the plain mean fills the group value.
            Assert.Null(rows[1].AvgCmprStrthProp);
            Assert.Equal(80.0m, rows[1].PctOfDesignStrth);
            // three specimens again, one load cleared: no group value and no share
            e.SpecNumInGroup = false;
            Set(rows[0], "LimitLoad3", null);
            Assert.Null(rows[0].AvgCmprStrth);
            Assert.Null(rows[0].PctOfDesignStrth);
            // a grade letter alone gives no design strength
            e.DesignStrth = "C";
            // rows[1]'s share, computed under the six-specimen setting, also clears, so the
            // parent's design strength reaches a row that was not the last one edited.
            Assert.Null(rows[1].PctOfDesignStrth);
        }

        [Fact]
        public void Test050201_LedgerStrengthsFromSpanFactor()
        {
            var rows = new List<Test050201DetailEntry> { new Test050201DetailEntry(), new Test050201DetailEntry() };
            var e = new Test050201Entry(() => { }) { DataList = rows };
            e.SpecSize = "100×100×400";
            // 300 mm span: factor 1000*0.85*300/1000000 = 0.255: 2.55, 2.805 -> 2.81, 3.06; gaps 0.26
            // and 0.25 within 0.4215: 8.42/3 = 2.807 -> 2.8
            Set(rows[0], "LimitLoad1", 10, "LimitLoad2", 11, "LimitLoad3", 12);
            // The per-specimen value keeps two places: 10 × 0.255 = 2.55.
            Assert.Equal(2.55m, rows[0].CmprStrth1);
            Assert.Equal(2.8m, rows[0].AvgCmprStrth);
            // 2.55, 3.06, 4.08: both gaps (0.51, 1.02) exceed 0.459, no result
            Set(rows[1], "LimitLoad1", 10, "LimitLoad2", 12, "LimitLoad3", 16);
            // The band is 0.15 × the middle value 3.06 = 0.459; with both outer values outside it
            // there is neither a mean nor a median.
            Assert.Null(rows[1].AvgCmprStrth);
            // one load cleared: the group value is cleared too
            Set(rows[0], "LimitLoad3", null);
            Assert.Null(rows[0].AvgCmprStrth);
        }

        [Fact]
        public void Test050301_StaticModulusInMPaTo100()
        {
            var e = new Test050301Entry(() => { });
            e.AddNewRow();
            e.AddNewRow();
            // The size is set after both rows exist, and r's area follows: 150 × 150 = 22500.
            e.SetSpecSize(Test050301DetailEntry.SIZE150);
            var r = e.DetailEntry[0];
            Assert.Equal(22500m, r.PArea1);
            // loads in N: (Fa-F0)/22500*150/(0.081-0.021): 238750 -> 26527.8 -> 26500,
            // 248750 -> 27638.9 -> 27600, 228750 -> 25416.7 -> 25400; mean 79500/3 = 26500
            for (int i = 1; i <= 3; i++)
            {
                // F0 is 11250 N in every specimen, and the gauge pairs average 0.021 and 0.081, so
                // the deformation difference is 0.060 throughout and only Fa varies. Example i =
                // 1: 238750 / 22500 × 150 / 0.060 = 26527.8 → 26500.
                Set(r, "PF0_" + i, 11250, "PFa" + i, 250000 + (i == 2 ? 10000 : i == 3 ? -10000 : 0),
                    "PDfmtLeft0_" + i, 0.020m, "PDfmtRight0_" + i, 0.022m, "PDfmtLeft_a" + i, 0.080m, "PDfmtRight_a" + i, 0.082m);
            }
            Assert.Equal(26500m, r.PEc1);
            Assert.Equal(27600m, r.PEc2);
            Assert.Equal(25400m, r.PEc3);
            Assert.Equal(26500m, r.PAvgEc);
            // equal mean deformations would divide by zero: the specimen result stays empty
            Set(e.DetailEntry[1], "PF0_1", 11250, "PFa1", 250000, "PDfmtLeft0_1", 0.02m, "PDfmtRight0_1", 0.02m, "PDfmtLeft_a1", 0.02m, "PDfmtRight_a1", 0.02m);
            Assert.Null(e.DetailEntry[1].PEc1);
            // a length of 0 gives a zero area: the specimen result is cleared
            Set(r, "PL1", 0);
            Assert.Null(r.PEc1);
        }

        [Fact]
        public void Test050402_MortarDesignFeedsTrialCementAndStrengthRows()
        {
            // A factory rather than one instance, so each trial row is a separate bound object;
            // reusing one object would make the three rows the same row.
            Func<Test050402DetailList_1> l1 = () => B(new Test050402DetailList_1());
            var d1 = B(new Test050402DetailEntry_1());
            var d2 = B(new Test050402DetailEntry_2 { DetailList1 = new List<Test050402DetailList_1> { l1(), l1(), l1() }, DetailList2 = new List<Test050402DetailList_2> { new Test050402DetailList_2() } });
            var d3 = B(new Test050402DetailEntry_3 { DetailList3 = new List<Test050402DetailList_3> { B(new Test050402DetailList_3()), B(new Test050402DetailList_3()) } });
            var d4 = B(new Test050402DetailEntry_4 { DetailList1 = new List<Test050402DetailList_1> { l1(), l1(), l1() }, DetailList2 = new List<Test050402DetailList_2> { new Test050402DetailList_2() } });
            var e = B(new Test050402Entry
            {
                DetailEntry1 = d1, DetailEntry2 = d2, DetailEntry3 = d3, DetailEntry4 = d4,
                DetailEntry5 = B(new Test050402DetailEntry_5 { DetailList3 = new List<Test050402DetailList_5>() }),
                DetailEntry6 = new Test050402DetailEntry_6(), DetailEntry7 = new Test050402DetailEntry_7()
            });
            // The detail event is switched on only after every detail entry is assigned and before
            // any input value is set.
            e.SetDatailEvent(true);
            d2.Smortar = 1.2m;
            d2.CoefExtra = 1;
            d2.CoefChar1 = 2;
            d2.CoefChar2 = 2;
            d1.CementStrthGrade = "42.5";
            // The design strength goes in last, after the coefficients and cement grade it
            // combines with; the results are read on d2 and on d2.DetailList2[0], not on e.
            e.MortarDesignStrth = 10;
            // 10*1.2 = 12.0; 1000*(12.0-2)/(2*42.5*1) = 117.6 -> 118; trial rows 106.2 -> 106, 118, 129.8 -> 130
            Assert.Equal(12.0m, d2.PrepStrth);
            Assert.Equal(12.0m, d2.DetailList2[0].PrepStrth);
            Assert.Equal(118m, d2.CalcUnitCementUsage);
            // The trial rows are 0.9, 1.0 and 1.1 times the rounded usage 118: 106.2 → 106, 118,
            // 129.8 → 130. Scaling the raw 117.6 would give 129.4 → 129 for the last row.
            Assert.Equal(new decimal?[] { 106, 118, 130 }, d2.DetailList1.ConvertAll(r => r.Cement));
            // 7 d strength 10 to 28 d: ln28/ln7*10 = 17.12 -> 17.1
            d2.DetailList1[0].CmprStrth = 10;
            d2.DetailList1[0].Age = 7;
            // ln 28 = 3.3322 and ln 7 = 1.9459, a ratio of 1.7124, so 10 becomes 17.124 → 17.1.
            Assert.Equal(17.1m, d2.DetailList1[0].CmprStrth28Calc);
            // trial method: measured 28 d strengths 10, 11, 12 against 1/cement give the fitted line
            e.TestMethod = "0";
            for (int i = 0; i < 3; i++)
            {
                d2.DetailList1[i].CmprStrth28Actual = 10 + i;
            }
            // These two use the double overload of Assert.Equal, rounding both sides to three
            // decimal places; the three measured strengths are paired with the rounded cements
            // 106, 118 and 130.
            Assert.Equal(-1144.388, d2.DetailList2[0].LE.K, 3);
            Assert.Equal(20.766, d2.DetailList2[0].LE.B, 3);
            // 50, 52, 54 kN *1000*1.35/4998.49 = 13.5, 14.0, 14.6; mean 42.1/3 -> 14.0; 140.0 % of 10
            var g = d3.DetailList3[1];
            Set(g, "LimitLoad1", 50, "LimitLoad2", 52, "LimitLoad3", 54);
            Assert.Equal(14.0m, g.AvgCmprStrth);
            Assert.Equal(140.0m, g.PctOfDesignStrth);
        }

        [Fact]
        public void Test050402_ZeroCoefficientAGivesNoCementUsage()
        {
            // d5 stands alone without a parent entry, so it takes the design strength and cement
            // grade directly rather than through e, and it recalculates without SetDatailEvent.
            var d5 = B(new Test050402DetailEntry_5 { DetailList3 = new List<Test050402DetailList_5>() });
            d5.Smortar = 2;
            d5.CoefExtra = 1;
            d5.CoefChar1 = 2;
            d5.CoefChar2 = 2;
            d5.CementStrthGrade = "42.5";
            d5.MortarDesignStrth = 10;
            // 10 + 0.645 * 2 = 11.29 -> 11.3; 1000 * (11.3 - 2) / (2 * 42.5 * 1) = 109.4 -> 109
            Assert.Equal(109m, d5.CalcUnitCementUsage);
            // a = 0 would divide by zero: no usage
            d5.CoefChar1 = 0;
            // The other coefficients keep their values, so the null comes from CoefChar1 alone.
            Assert.Null(d5.CalcUnitCementUsage);
        }

        [Fact]
        public void Test050403_LabMixFromStrengthWaterAndDensity()
        {
            var e = B(new Test050403Entry());
            e.PSandRate = 35;
            e.PSlump = 70;
            e.PCoarseAggrType = "碎石";
            e.PCementCmprStrth = 42.5m;
            e.PS = 5;
            e.PCoefGuarRatio = 1.645m;
            e.PCv = 0.1m;
            // The design strength comes last; the divisor is 1 − 1.04 × 0.1 = 0.896, and 30 /
            // 0.896 = 33.482, kept to three places in the sum 41.707.
            e.PConcreteDesignStrth = 30;
            // 1.645*5 + 30/(1-1.04*0.1) = 8.225 + 33.482 = 41.707; 1.5684/(41.707+1.0097-15.27875) = 0.057 -> 0.06
            Assert.Equal(41.707m, e.PAvgStrth28);
            // The calculated ratio is only a proposal: the usages below follow
            // PUseWaterCementRatio once it is set, not 0.06.
            Assert.Equal(0.06m, e.PCalcWaterCementRatio);
            // the user keeps 0.5: 104.97+0.309*70+11.27/0.5+0.61*35 = 170.49 -> 170; cement 170/0.5 = 340
            e.PUseWaterCementRatio = 0.5m;
            // Only 11.27 / 0.5 = 22.54 depends on the chosen ratio; slump and sand rate add 0.309
            // × 70 = 21.63 and 0.61 × 35 = 21.35.
            Assert.Equal(170m, e.PCalcWaterUsage);
            Assert.Equal(340m, e.PCementUsage);
            Assert.Equal(0.50m, e.PWaterRadio);
            // mass method, assumed 2400: sand 0.35*(2400-170-340) = 661.5 -> 662, gravel 1228, 1228/340 = 3.61
            e.PdAprtOrAirCont = 2400;
            Assert.Equal(662m, e.PFineAggrUsage);
            Assert.Equal(1228m, e.PCoarseAggrUsage);
            Assert.Equal(3.61m, e.PCoarseAggrRadio);
            // a 20 % water-reducing admixture acts once: calculated and design water stay 170,
            // actual 170*0.8 = 136, cement 136/0.5 = 272
            e.PAdmixtureReduceWater = 20;
            Assert.Equal(170m, e.PCalcWaterUsage);
            Assert.Equal(170m, e.PDesignWaterUsage);
            Assert.Equal(136m, e.PActualWaterUsage);
            // The cement drops from 340 to 272 because it now follows the actual water, 136 / 0.5,
            // not the design water.
            Assert.Equal(272m, e.PCementUsage);
            // the ratios follow the new cement: 0.35*(2400-136-272) = 697.2 -> 697, gravel 1295, 1295/272 = 4.76, 697/272 = 2.56
            Assert.Equal(4.76m, e.PCoarseAggrRadio);
            Assert.Equal(2.56m, e.PFineAggrRadio);
            // volume method: (1 - 0.136 - 272/3100 - 0.01) * 2650 * 2700 / (2650 * (100/35 - 1) + 2700) = 719.4 -> 719; 719 * 65/35 = 1335.3 -> 1335
            e.PMethod = true;
            // In the volume method the same PdAprtOrAirCont holds 1, which enters the formula as
            // 0.01, and the 136 of water enters as 0.136. Worked: 1 − 0.136 − 0.0877 − 0.01 =
            // 0.7663; 2650 × 1.857 + 2700 = 7621.4; 0.7663 × 7155000 / 7621.4 = 719.4.
            Set(e, "PdCement", 3100, "PdAprtFineAggr", 2650, "PdAprtCoarseAggr", 2700, "PdAprtOrAirCont", 1);
            Assert.Equal(719m, e.PFineAggrUsage);
            Assert.Equal(1335m, e.PCoarseAggrUsage);
            // a zero cement density clears both aggregates
            e.PdCement = 0;
            Assert.Null(e.PFineAggrUsage);
            Assert.Null(e.PCoarseAggrUsage);
            // a zero sand rate clears both aggregates
            e.PSandRate = 0;
            Assert.Null(e.PFineAggrUsage);
            Assert.Null(e.PCoarseAggrUsage);
            // flexural group, 100 mm prism on a 300 mm span: 1000*0.85*300/1000000 = 0.255 per kN: 2.55, 2.805 -> 2.81, 3.06; mean 8.42/3 = 2.81
            var f = B(new Test050403DetailEntry1 { SpecSizeFold = "100×100×400" });
            e.DetailEntry1 = new List<Test050403DetailEntry1> { f };
            Set(f, "LimitLoad1", 10, "LimitLoad2", 11, "LimitLoad3", 12);
            // The same strengths as in Test050201 give 2.81 here because this mean keeps two
            // places where that one keeps one: 8.42 / 3 = 2.807.
            Assert.Equal(2.81m, f.AvgFoldStrth);
        }

        [Fact]
        public void Test050404_GradationBlendRecomputesOnEveryChange()
        {
            var e = B(new Test050404Entry());
            // Detail2 is assigned before Detail1, so each row can blend as soon as it joins the
            // entry.
            e.Detail2 = new List<TestGradDetailEntry_2>
            {
                new Test050404DetailEntry2 { PctMtrl = 0.4m, AccSieveResi3 = 30, AccSieveResi4 = 80 },
                new Test050404DetailEntry2 { PctMtrl = 0.6m, AccSieveResi3 = 50, AccSieveResi4 = 100 }
            };
            // A row with SieveHoleSerial n reads column AccSieveResi(n + 1): serial 2 reads
            // AccSieveResi3 and serial 3 reads AccSieveResi4, as the 92.0 below shows.
            var rows = new List<TestGradDetailEntry_1> { new Test050404DetailEntry1 { SieveHoleSerial = 2 }, new Test050404DetailEntry1 { SieveHoleSerial = 3 } };
            e.Detail1 = rows;
            rows[0].MaxStdAccSieveResi = 60;
            rows[0].MinStdAccSieveResi = 40;
            // medium (60+40)/2 = 50.0; serial 2 reads AccSieveResi3: 30*0.4 + 50*0.6 = 12.0 + 30.0 = 42.0
            Assert.Equal(50.0m, rows[0].MediumValue);
            Assert.Equal(42.0m, rows[0].Grad);
            // A new limit moves only MediumValue, (70 + 40) / 2 = 55.0; Grad depends on Detail2
            // alone and stays 42.0.
            rows[0].MaxStdAccSieveResi = 70;
            Assert.Equal(55.0m, rows[0].MediumValue);
            Assert.Equal(42.0m, rows[0].Grad);
            // a preset range copied in by gradation type: 100/90 -> 95.0; 80*0.4 + 100*0.6 = 92.0
            e.GradType = new Dictionary<string, List<TestGradDetailEntry_1>>
            {
                { "AC-13", new List<TestGradDetailEntry_1> { new TestGradDetailEntry_1 { SieveHoleSerial = 2, MaxStdAccSieveResi = 60, MinStdAccSieveResi = 40 }, new TestGradDetailEntry_1 { SieveHoleSerial = 3, MaxStdAccSieveResi = 100, MinStdAccSieveResi = 90 } } }
            };
            // Setting the type after GradType is filled looks the key up and gives each row the
            // preset range of its serial; rows[1] had no limits before and now gets 100/90.
            e.GradationType = "AC-13";
            Assert.Equal(42.0m, rows[0].Grad);
            Assert.Equal(95.0m, rows[1].MediumValue);
            Assert.Equal(92.0m, rows[1].Grad);
            // typing table 2 recomputes the blend: share 0.5 gives 30*0.5 + 50*0.6 = 45.0 and
            // 80*0.5 + 100*0.6 = 100.0; then 60 for material 2 on sieve 3: 15.0 + 36.0 = 51.0
            e.Detail2[0].PctMtrl = 0.5m;
            Assert.Equal(45.0m, rows[0].Grad);
            Assert.Equal(100.0m, rows[1].Grad);
            e.Detail2[1].AccSieveResi3 = 60;
            Assert.Equal(51.0m, rows[0].Grad);
        }

        [Fact]
        public void Test050405_CementSoilUsageAndStrengths()
        {
            var e = new Test050405Entry(b => { });
            var u = B(new Test050405DetailEntry2());
            // u is bound before joining DetailList2; its cement is its own water over its own
            // chosen ratio.
            e.DetailList2.Add(u);
            u.PUnitWaterUsage = 180;
            u.PSelectWaterCementRatio = 0.5m;
            Assert.Equal(360m, u.PUnitCementUsage); // 180/0.5
            e.AddNewRow3();
            e.AddNewRow3();
            var r = B(e.DetailList3[0]);
            // fold 150*F*1000/64000: 2.56 -> 6.0, 2.6 -> 6.09 -> 6.1, 2.7 -> 6.33 -> 6.3; all within 10 % of 6.133: 6.1
            Set(r, "PFoldLoad1", 2.56m, "PFoldLoad2", 2.6m, "PFoldLoad3", 2.7m);
            Assert.Equal(6.1m, r.PAvgFoldStrth);
            // crush F*1000/1600: five 25.0 and one 30.0; mean 25.83, 30.0 lies outside 2.58: mean of five 25.0
            Set(r, "PCmprLoad1", 40, "PCmprLoad2", 40, "PCmprLoad3", 40, "PCmprLoad4", 40, "PCmprLoad5", 40, "PCmprLoad6", 48);
            Assert.Equal(25.0m, r.PAvgCmprStrth);
            // 6.0, 6.1, 8.0 around 6.7: only 6.1 within 0.67, so no average and a retest message
            var r2 = B(e.DetailList3[1]);
            Set(r2, "PFoldLoad1", 2.56m, "PFoldLoad2", 2.6m, "PFoldLoad3", 3.4m);
            Assert.Null(r2.PAvgFoldStrth);
            // The retest message lands on the parent's OverProofInfo, not on the row;
            // Assert.Contains checks a substring, so other text may surround it.
            Assert.Contains("抗折", e.OverProofInfo);
            // direct entry clears the loads of every row
            B(e).PIsDirectFold = true;
            Assert.Null(r.PFoldLoad1);
        }

        [Fact]
        public void Test050501_SlumpAverageToNearest5()
        {
            var e = new Test050501Entry();
            e.AddNewRow();
            var r = B(e.DetailEntry[0]);
            r.PSlump1 = 150;
            // 150 and 157 average 153.5; 153.5 / 5 = 30.7 rounds to 31, and 31 × 5 = 155.
            r.PSlump2 = 157;
            Assert.Equal(155m, r.PAvgSlump); // 153.5 -> nearest 5
        }

        [Fact]
        public void Test050502_VebeTimeWholeSecondsGivesGrade()
        {
            var e = new Test050502Entry();
            e.AddNewRow();
            var r = B(e.DetailList[0]);
            r.PVebeTime1 = 12;
            r.PVebeTime2 = 13;
            // 12.5 -> 13 s, 11 to 20: 干稠
            Assert.Equal(13m, r.PAvgVebeTime);
            Assert.Equal("干稠", r.PCstcGrade);
            // Both readings are replaced, so nothing of the first pair remains; 30.5 rounds up to
            // 31 as 12.5 did.
            r.PVebeTime1 = 30;
            r.PVebeTime2 = 31;
            // 30.5 -> 31 s, at least 31: 特干硬 (a 30.5 left unrounded would fall between the ranges)
            Assert.Equal(31m, r.PAvgVebeTime);
            Assert.Equal("特干硬", r.PCstcGrade);
        }

        [Fact]
        public void Test050503_ModifiedVcAndSurfaceScore()
        {
            var e = new Test050503Entry();
            e.AddNewRow();
            var r = B(e.DetailList[0]);
            r.PModifiedVC1 = 31;
            r.PModifiedVC2 = 34;
            // 32.5 → 33, the same away-from-zero rounding of midpoints as the Vebe time.
            Assert.Equal(33m, r.PAvgModifiedVC); // 32.5 -> 33
            r.PSurfCase1 = Test050503DetailEntry.CONTENT_SURFCASE[1];
            r.PSurfCase2 = Test050503DetailEntry.CONTENT_SURFCASE[3];
            Assert.Equal(4m, r.PAvgSurfScore); // (5+3)/2
            // 10 and 16: mean 13, both 3 away, more than 2.6: no average, retest message
            r.PModifiedVC1 = 10;
            r.PModifiedVC2 = 16;
            Assert.Null(r.PAvgModifiedVC);
            Assert.Contains("超差", e.OverProofInfo);
        }

        [Fact]
        public void Test050601_AirContentReadOffCalibrationCurve()
        {
            var e = new Test050601Entry(() => { }, () => { }, id => { }, b => { }, b => { });
            // The measurement row exists before any calibration row, yet its CurvePoints count
            // reaches 4, so the curve follows rows added later.
            e.AddNewRowE3();
            var m = B(e.DetailEntry3[0]);
            for (int i = 1; i <= 4; i++)
            {
                e.AddNewRowE2();
                var p = B(e.DetailEntry2[i - 1]);
                // The four rows set Pp to 0.1, 0.2, 0.3, 0.4 and PAirCont to 1, 2, 3, 4.
                p.Pp = 0.1m * i;
                p.PAirCont = i;
            }
            Assert.Equal(4, m.CurvePoints.Count);
            // straight calibration points: air = 10*p; Po 0.25 -> A1 2.5, Pg 0.15 -> C 1.5, A = 2.5-1.5 = 1.0
            Set(m, "PPo1", 0.25m, "PPo2", 0.25m, "PPg1", 0.15m, "PPg2", 0.15m);
            Assert.Equal(2.5m, m.PA1);
            Assert.Equal(1.5m, m.PC);
            Assert.Equal(1.0m, m.PA);
            // 1.000 and 1.003 differ by 0.3 % of their mean (over 0.2 %) and no third reading: no average
            Set(m, "PPo1", 1.000m, "PPo2", 1.003m);
            Assert.Null(m.PAvgPo);
        }

        [Fact]
        public void Test050701_SettingTimeAveragedOverThreeGroups()
        {
            var e = B(new Test050701Entry(() => { }, () => { }));
            // ShowFirstGroup makes group 1 current; GroupSerial later switches e.Current to groups
            // 2 and 3, and the parent average covers the groups that have values.
            e.ShowFirstGroup();
            B(e.Current).PInitSettingTime = 242; // Near5 -> 240
            // The string is hours and minutes of the rounded value: 240 min = 4:00.
            Assert.Equal("4:00", e.Current.PInitSettingTimeStr);
            Assert.Equal(240m, e.PAvgInitSettingTime);
            e.GroupSerial = 2;
            e.Current.PInitSettingTime = 250;
            Assert.Equal(245m, e.PAvgInitSettingTime); // (240+250)/2
            e.GroupSerial = 3;
            e.Current.PInitSettingTime = 300;
            // median 250, band 25: 300 lies outside, so the median stands
            Assert.Equal(250m, e.PAvgInitSettingTime);
            // 250 min = 4:10.
            Assert.Equal("4:10", e.PAvgInitSettingTimeStr);
            // penetration resistance of a reading row: (340+360)/2 = 350 N on 100 mm2 = 3.5 MPa
            var row = B(e.Current.DetailEntry[0]);
            row.PArea = 100;
            row.Pp1 = 340;
            row.Pp2 = 360;
            Assert.Equal(3.5m, row.PPntrResitance);
        }

        [Fact]
        public void Test050801_PermeabilityGradeFromFirstStepWithThreeSeepages()
        {
            var e = new Test050801Entry(() => { });
            e.AddNewRow();
            e.AddNewRow();
            var a = e.DetailEntry[0];
            var b = e.DetailEntry[1];
            // a, with one seepage at 0.1 MPa, does not set the grade; b's three marks at 0.8 MPa
            // do.
            a.PpWater = 0.1m;
            a.PPerm1 = Test050801Entry.HAS;
            b.PpWater = 0.8m;
            b.PPerm1 = b.PPerm3 = b.PPerm5 = Test050801Entry.HAS;
            // three seep at 0.8 MPa: S = 0.8*10-1 = 7
            Assert.Equal("S7", e.PPermResistanceGradeStr);
            // The same grade is held as the number 7 and as the string with an S prefix.
            Assert.Equal(7m, e.PermResistanceGrade);
            // 1.2 MPa with fewer than three seepages: S12
            b.PPerm5 = null;
            b.PpWater = 1.2m;
            Assert.Equal("S12", e.PPermResistanceGradeStr);
        }

        [Fact]
        public void Test050901_BleedingAndBleedingRateAverages()
        {
            var e = new Test050901Entry();
            for (int i = 0; i < 3; i++)
            {
                e.AddNewRow2();
                e.AddNewRow3();
            }
            var w = new[] { 36m, 38.4m, 40.8m };
            for (int i = 0; i < 3; i++)
            {
                var r = B(e.DetailList2[i]);
                // Each value is absorbed water over PSpecS: 36 / 120 = 0.30, 38.4 / 120 = 0.32,
                // 40.8 / 120 = 0.34, all inside 0.15 × 0.32 = 0.048 of the mean.
                r.PSpecS = 120;
                r.PTotalWaterAbso = w[i];
            }
            // 0.30, 0.32, 0.34 within 0.15*0.32: mean 0.32
            Assert.Equal(0.32m, e.PAvgBlee);
            var t = new[] { 10m, 12m, 15m };
            for (int i = 0; i < 3; i++)
            {
                var r = B(e.DetailList3[i]);
                // The water share is PmWater / PmMixture = 0.2 and the sample mass PmTubeSmpl −
                // PmTube = 3000, so 600 of water and 10 × 100 / 600 = 1.67.
                Set(r, "PmMixture", 1000, "PmWater", 200, "PmTube", 1000, "PmTubeSmpl", 4000, "PTotalWaterAbso", t[i]);
            }
            // t*100/(0.2*3000): 1.67 -> 2, 2, 2.5 -> 3; 3 lies 1 from the median 2 (over 0.3): median 2
            Assert.Equal(3m, e.DetailList3[2].PBleeRate);
            Assert.Equal(2m, e.PAvgBleeRate);
            // density (m2-m1)*1000/V to 10: 17.5/7.5 -> 2333 -> 2330, 17.7/7.5 -> 2360; mean 2345 -> 2350
            e.AddNewRow1();
            // 17.5 × 1000 / 7.5 = 2333.3 → 2330 and 17.7 × 1000 / 7.5 = 2360; 4690 / 2 = 2345
            // rounds up to 2350.
            Set(B(e.DetailEntry1[0]), "PmTube1", 7.5m, "PmConcretelTube1", 25m, "PVtube1", 7.5m, "PmTube2", 7.5m, "PmConcretelTube2", 25.2m, "PVtube2", 7.5m);
            Assert.Equal(2350m, e.DetailEntry1[0].PdAprtAvg);
        }

        [Fact]
        public void Test051001_SplittingTensileStrength()
        {
            var e = new Test051001Entry(() => { });
            e.AddNewRow();
            e.AddNewRow();
            // The size is set on the parent before any load, so every specimen uses the 150 and
            // 300 dimensions.
            e.PSpecSize = Test051001DetailEntry.CONTENT_SPECSIZE3;
            var r = e.DataList[0];
            // 2*F*1000/(pi*150*300): 300 -> 4.24, 310 -> 4.39, 320 -> 4.53; mean 13.16/3 = 4.39
            Set(r, "PLimitLoad1", 300, "PLimitLoad2", 310, "PLimitLoad3", 320);
            // 2 × 300000 / (π × 150 × 300) = 600000 / 141371.7 = 4.244 → 4.24.
            Assert.Equal(4.24m, r.PSpliTensStrth1);
            Assert.Equal(4.39m, r.PAvgSpliTensStrth);
            // This label property is checked for a splitting group, carrying one label for a valid
            // mean and another for an invalid group.
            Assert.Equal("平均值", r.PAvgCmprStrthProp);
            // 4.24, 6.37, 8.49: both gaps exceed 0.15*6.37, the group is invalid
            Set(e.DataList[1], "PLimitLoad1", 300, "PLimitLoad2", 450, "PLimitLoad3", 600);
            // The band is 0.15 × 6.37 = 0.956; the gaps 2.13 and 2.12 both exceed it.
            Assert.Null(e.DataList[1].PAvgSpliTensStrth);
            Assert.Equal("无效", e.DataList[1].PAvgCmprStrthProp);
        }

        [Fact]
        public void Test051101_FlexuralModulusInMPaTo100()
        {
            var e = new Test051101Entry(() => { });
            e.AddNewRow();
            e.AddNewRow();
            e.SetSpecSize(Test051101DetailEntry.SIZE150_600);
            var r = e.DetailEntry[0];
            // PJ1 = b × h³ / 12 with b = h = 150: 150 × 3375000 / 12 = 42187500.
            Assert.Equal(42187500m, r.PJ1);
            // 14000 N*23*450^3/(1296*42187500*f): f 0.020 -> 26833 -> 26800, 0.019 -> 28246 -> 28200,
            // 0.021 -> 25556 -> 25600; all within 15 % of 26800: mean 80600/3 = 26867 -> 26900
            var f = new[] { 0.020m, 0.019m, 0.021m };
            for (int i = 1; i <= 3; i++)
            {
                // F05 − F0 = 14000 N in every specimen, and the two gauge readings differ by
                // exactly f[i − 1], so only f varies.
                Set(r, "PF0_" + i, 1000, "PF05_" + i, 15000, "PDialGauge0_" + i, 0.100m, "PDialGauge05_" + i, 0.100m + f[i - 1]);
            }
            Assert.Equal(26800m, r.PEf1);
            Assert.Equal(28200m, r.PEf2);
            // The mean uses the rounded moduli: 26800 + 28200 + 25600 = 80600, and 80600 / 3 =
            // 26866.7 → 26900.
            Assert.Equal(26900m, r.PAvgEf);
            // Row 1 never receives input, so its modulus stays null; row 0's results do not spill
            // into it.
            Assert.Null(e.DetailEntry[1].PEf1);
        }

        [Fact]
        public void Test051201_FreezeThawModulusMassLossAndIndex()
        {
            var e = new Test051201Entry(() => { });
            e.AddNewRow();
            e.AddNewRow();
            var r = e.DetailEntry[1];
            // fn^2*100/f0^2: 30/40 -> 56.25 -> 56.3, 31/40 -> 60.1, 30.5/40 -> 58.1; mean 174.5/3 -> 58.2
            Set(r, "Pf0_1", 40, "Pfn1", 30, "Pf0_2", 40, "Pfn2", 31, "Pf0_3", 40, "Pfn3", 30.5m, "PTimes", 300);
            // 30² × 100 / 40² = 90000 / 1600 = 56.25, rounded half away from zero to 56.3.
            Assert.Equal(56.3m, r.PRelaDynaE1);
            // The mean uses the rounded values: 56.3 + 60.1 + 58.1 = 174.5, and 174.5 / 3 = 58.17
            // → 58.2.
            Assert.Equal(58.2m, r.PAvgRelaDynaE);
            Assert.Equal(58.2m, r.PIndexRelaDura); // 300*58.2/300
            // (m0-mn)*100/m0: 10.0, 2.0, 1.0; mean 4.3
            Set(r, "Pm0_1", 500, "Pmn1", 450, "Pm0_2", 500, "Pmn2", 490, "Pm0_3", 500, "Pmn3", 495);
            // 50 / 500, 10 / 500 and 5 / 500 give 10.0, 2.0 and 1.0; 13.0 / 3 = 4.33 → 4.3.
            Assert.Equal(4.3m, r.PmDiffAvgPct);
        }

        [Fact]
        public void Test051301_AbrasionAverageWithin15Percent()
        {
            var e = new Test051301Entry(() => { });
            e.AddNewRow();
            e.AddNewRow();
            var r = B(e.DetailEntry[0]);
            // (m0-m1)/0.0125: 0.050 -> 4.000, 0.0525 -> 4.200, 0.055 -> 4.400; mean 4.2
            Set(r, "PmInit1", 10, "PmAfter1", 9.950m, "PmInit2", 10, "PmAfter2", 9.9475m, "PmInit3", 10, "PmAfter3", 9.945m);
            // The per-specimen value keeps three places: 0.0525 / 0.0125 = 4.200.
            Assert.Equal(4.200m, r.PAbrasion2);
            Assert.Equal(4.2m, r.PAvgAbrasion);
            // 4.0, 4.2, 6.0 around 4.73: only 4.2 within 0.71, no average and a retest message
            var r2 = B(e.DetailEntry[1]);
            // 0.075 / 0.0125 = 6.0; the mean 14.2 / 3 = 4.733 and 15 % of it is 0.71, which leaves
            // 4.0 (0.73 off) and 6.0 (1.27 off) outside.
            Set(r2, "PmInit1", 10, "PmAfter1", 9.950m, "PmInit2", 10, "PmAfter2", 9.9475m, "PmInit3", 10, "PmAfter3", 9.925m);
            Assert.Null(r2.PAvgAbrasion);
            Assert.Contains("15%", e.OverProofInfo);
        }

        [Fact]
        public void Test051401_ConsistencyAndLayeringInWholeMillimetres()
        {
            var e = new Test051401Entry(() => { }, () => { });
            e.AddNewRow();
            e.AddNewRow2();
            e.AddNewRow2();
            var c = B(e.DetailEntry[0]);
            c.PConsistency1 = 70;
            c.PConsistency2 = 75;
            Assert.Equal(73m, c.PAvgConsistency); // 72.5 -> 73
            var l = B(e.DetailEntry2[0]);
            l.PCoursingDegree1 = 12;
            l.PCoursingDegree2 = 15;
            Assert.Equal(14m, l.PAvgCoursingDegree); // 13.5 -> 14 mm
            // readings 21 apart from 10 by more than 10: no average, retest message
            var l2 = B(e.DetailEntry2[1]);
            l2.PCoursingDegree1 = 21;
            l2.PCoursingDegree2 = 10;
            Assert.Null(l2.PAvgCoursingDegree);
            Assert.Contains("分层度", e.OverProofInfo);
        }

        [Fact]
        public void Test051501_ShrinkageSdToFourPlacesAveragedOverGroups()
        {
            var e = new Test051501Entry(() => { });
            e.ShowFirstGroup();
            // The action reads e.Current each time it runs, so after GroupSerial changes it fills
            // the newly current group; each row is bound before PL is set, and PL1 goes to the
            // same instance.
            Action<decimal> group = l1 =>
            {
                var g = B(e.Current);
                var rows = e.Current.DetailEntry;
                g.PL0_1 = 250;
                for (int i = 0; i < 3; i++)
                {
                    // PL takes 10.50, 10.52, 10.54 (mean 10.52) and PL1 takes l1, l1 + 0.01, l1 +
                    // 0.02, so its mean is l1 + 0.01.
                    B(rows[i]).PL = 10.50m + 0.02m * i;
                    rows[i].PL1 = l1 + 0.01m * i;
                }
            };
            // AvgL 10.52, AvgL1 10.49: Sd = (10.52-10.49)*100/250 = 0.0120
            group(10.48m);
            Assert.Equal(10.49m, e.Current.PAvgL1);
            Assert.Equal(0.0120m, e.Current.PSd1);
            // 0.012m equals 0.0120m under decimal equality, so these asserts check the value, not
            // the four-place scale.
            Assert.Equal(0.012m, e.PAvgSd1);
            // second group AvgL1 10.48: Sd 0.0160; mean of the groups (0.012+0.016)/2 = 0.0140
            e.GroupSerial = 2;
            group(10.47m);
            Assert.Equal(0.0160m, e.Current.PSd1);
            Assert.Equal(0.0140m, e.PAvgSd1);
            // a group holds three rows: a further add is refused, so no fourth reading can void the averages
            e.Current.AddNewRow();
            Assert.Equal(3, e.Current.DetailEntry.Count);
        }

        [Fact]
        public void Test051701_CompressiveStrengthWithSizeFactor()
        {
            // The table holds only the key 1.00m; decimal keys compare and hash by value, so a
            // computed 1.0 or 1.000 finds the same entry.
            var e = new Test051701Entry(() => { }, () => { }) { CmprStrthCorrectCoef = new Hashtable { { 1.00m, 1.0m } } };
            // 100×100×300 gives the 10000 mm² section, and the worked values apply 0.95 for this
            // size.
            e.SpecSize = "100×100×300";
            e.AddNewRow();
            e.AddNewRow();
            var r = e.DataList[0];
            // F*1000*0.95/10000: 300 -> 28.5, 320 -> 30.4, 330 -> 31.35 -> 31.4; mean 90.3/3 = 30.1
            Set(r, "PLimitLoad1", 300, "PLimitLoad2", 320, "PLimitLoad3", 330);
            Assert.Equal(28.5m, r.PCmprStrth1);
            // 330 kN gives 31.35, rounding half away from zero to 31.4; the mean adds the rounded
            // strengths, 28.5 + 30.4 + 31.4 = 90.3.
            Assert.Equal(30.1m, r.AvgCmprStrth);
            // a core of unlisted height/diameter ratio gives no strength and a message
            e.SetSpecSize("φ100×L(非标准)");
            Set(e.DataList[1], "PL1_1", 150, "PL2_1", 150, "PLimitLoad1", 300);
            Assert.Null(e.DataList[1].PCmprStrth1);
            // Unlike the substring checks elsewhere, the whole message must match exactly.
            Assert.Equal("长径比无效，无法计算试验结果", e.OverProofInfo);
            // both diameters entered as 0 give no strength instead of dividing by zero
            Set(e.DataList[1], "PLen1", 0, "PWidth1", 0);
            Assert.Null(e.DataList[1].PCmprStrth1);
        }

        [Fact]
        public void Test051801_BlockFlexuralAndCompressiveAverages()
        {
            var e = new Test051801Entry(() => { }, () => { }, b => { });
            e.AddNewRow();
            e.AddNewRow();
            var r = e.DetailEntry[0];
            // 150*F*1000/64000: 6.0, 6.1, 6.3 within 10 % of 6.133: 6.1
            Set(r, "PFoldLoad1", 2.56m, "PFoldLoad2", 2.6m, "PFoldLoad3", 2.7m);
            Assert.Equal(6.1m, r.AvgFoldStrth);
            // F*1000/1600: five 25.0 and 30.0; 30.0 is off the 25.83 mean by more than 2.58: 25.0
            Set(r, "PCmprLoad1", 40, "PCmprLoad2", 40, "PCmprLoad3", 40, "PCmprLoad4", 40, "PCmprLoad5", 40, "PCmprLoad6", 48);
            Assert.Equal(25.0m, r.AvgCmprStrth);
            // 6.0, 8.0, 9.4 around 7.8: only 8.0 within 0.78, no average and a retest message
            Set(e.DetailEntry[1], "PFoldLoad1", 2.56m, "PFoldLoad2", 3.4m, "PFoldLoad3", 4.0m);
            Assert.Null(e.DetailEntry[1].AvgFoldStrth);
            Assert.Contains("抗折", e.OverProofInfo);
            // 25.0 four times and 30.0 twice around 26.67: both 30.0 lie more than 2.67 off, so no average
            Set(e.DetailEntry[1], "PCmprLoad1", 40, "PCmprLoad2", 40, "PCmprLoad3", 40, "PCmprLoad4", 40, "PCmprLoad5", 48, "PCmprLoad6", 48);
            Assert.Null(e.DetailEntry[1].AvgCmprStrth);
            Assert.Contains("抗压", e.OverProofInfo);
        }
    }
}
