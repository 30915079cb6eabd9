/*
 * These xUnit tests drive the data-entry models for a set of asphalt mixture tests. Each fact
 * builds an entry with no-op callbacks, adds detail rows, and sets the P-prefixed properties the
 * way a grid would. It then asserts the derived values that those setters compute and pass between
 * the entry and its rows. Many facts end with RemoveNullRow or RemoveNullRow2 and check which rows
 * remain. The decimal expectations fix both the formulas and the rounding: midpoints round away
 * from zero, as 2.4005 -> 2.401 and 4.985 -> 4.99 show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entry.TestBase;
using Entry.TestBase.Test09;
using Test.Model;
using Xunit;

namespace Entry.Tests
{
    /// <summary>
    /// The class has no fields, and every fact builds its own entry, so the facts share no state
    /// and can run in any order.
    /// </summary>
    public class Test09Tests
    {
        // A bound grid: subscribing PropertyChanged makes OnPropertyChanged run OnValueChangedCals.
        private static T Bind<T>(T e) where T : BaseEntry
        {
            // The handler is empty because only the presence of a subscriber matters, not what it
            // does.
            e.PropertyChanged += (s, a) => { };
            // Returning the same instance lets a call wrap a constructor, as in Bind(new
            // Test090202Entry(...)).
            return e;
        }

        /// <summary>
        /// Builds a mix-design entry and fills the lookup tables that the criteria properties
        /// search. The rows differ in Vv1, Flow1 and Stab, so each assertion shows which row
        /// matched.
        /// </summary>
        private static Test090103Entry NewMixDesign()
        {
            var e = new Test090103Entry(() => { }, () => { });
            // The two expressway rows differ only in traffic, with Vv1 3 against 4 and Flow1 20
            // against 15. The third row belongs to another grade and has its own values
            // throughout.
            e.RgpmList = new List<RoadGradeAndParamMapModel>
            {
                new RoadGradeAndParamMapModel { RoadGrade = "高速公路、一级公路", Climate = "夏炎热区", Traffic = "中轻交通", Vv1 = 3, Vv2 = 5, Flow1 = 20, Flow2 = 40, Stab = 8 },
                new RoadGradeAndParamMapModel { RoadGrade = "高速公路、一级公路", Climate = "夏炎热区", Traffic = "重载交通", Vv1 = 4, Vv2 = 6, Flow1 = 15, Flow2 = 40, Stab = 8 },
                new RoadGradeAndParamMapModel { RoadGrade = "其他等级公路", Climate = "夏热区", Traffic = "中轻交通", Vv1 = 3, Vv2 = 6, Flow1 = 20, Flow2 = 45, Stab = 5 },
            };
            // Both rows match the AC-13 model set in the tests, and DesignVv 4 or 5 decides
            // whether VMA is 14 or 15. VFA 65–75 belongs to the first row.
            e.VmpmList = new List<VMAAndParamMapModel>
            {
                new VMAAndParamMapModel { MixtureName = "密级配沥青混凝土", GradationType = "AC-13", DesignVv = 4, VMA = 14, VFA1 = 65, VFA2 = 75 },
                new VMAAndParamMapModel { MixtureName = "密级配沥青混凝土", GradationType = "AC-13", DesignVv = 5, VMA = 15, VFA1 = 70, VFA2 = 85 },
            };
            return e;
        }

        [Fact]
        public void Test090103_OptimumContentAndCriteriaLookup()
        {
            var e = NewMixDesign();
            // Two rows are added but only the first gets a value, so RemoveNullRow has a blank row
            // to drop.
            e.AddNewRow();
            e.AddNewRow();
            // Grade, climate, traffic and the model are set one by one, and the criteria are read
            // only after all of them are in place.
            e.PRoadGrade = "高速公路、一级公路";
            e.PClimate = "夏炎热区";
            e.PTraffic = "重载交通";
            // SetTModel supplies the mixture name and gradation type that the VMA and VFA lookup
            // matches against.
            e.SetTModel(new Test090601MixtureNameAndGradationType { MixtureName = "密级配沥青混凝土", GradationType = "AC-13" });
            e.PDesignVv = 4;
            e.POAC1 = 4.30m;
            e.POAC2 = 4.70m;
            e.PCoac = 0.12m;
            // (4.30+4.70)/2 = 4.50, + 0.12 = 4.62; the row for grade/climate/traffic gives Vv 4–6, flow 15–40;
            // Stab is the first row of the grade (8); VMA from DesignVv 4 (14), VFA from the first AC-13 row.
            Assert.Equal(4.62m, e.POptiOilStoneOrAsph);
            // The array order pairs each expected value with its property. Vv 4–6 and flow 15–40
            // come from the heavy-traffic row, not from the medium-light row (3–5, 20–40).
            Assert.Equal(new decimal?[] { 4, 6, 15, 40, 8, 14, 65, 75 },
                new[] { e.PVv1, e.PVv2, e.PFlow1, e.PFlow2, e.PStab, e.PVMA, e.PVFA1, e.PVFA2 });
            // Before the next station the blank specimen row goes and the typed one stays.
            e.DetailEntry[0].POilStoneOrAsph = 4.5m;
            e.RemoveNullRow();
            // Assert.Single fails when no row or more than one row remains, so this one check
            // covers both the removal and the survival.
            Assert.Equal(4.5m, Assert.Single(e.DetailEntry).OilStoneOrAsph);
        }

        [Fact]
        public void Test090103_CriteriaRulesForOtherGradesAndMisses()
        {
            var e = NewMixDesign();
            // Climate and traffic are never set in this fact; only the grade, the model and later
            // DesignVv and OAC1 are.
            e.SetTModel(new Test090601MixtureNameAndGradationType { MixtureName = "密级配沥青混凝土", GradationType = "AC-13" });
            // The expressway grade needs climate and traffic: without them nothing matches and the limits clear.
            e.PRoadGrade = "高速公路、一级公路";
            Assert.Null(e.PVv1);
            // Vv1 is null while Stab is 8, which shows the stability lookup needs only the grade
            // and the other limits need all three keys.
            Assert.Equal(8m, e.PStab);
            // Any other grade takes its first row whatever climate and traffic say.
            e.PRoadGrade = "其他等级公路";
            // The values 3, 6, 20, 45 and 5 come from the third table row, even though climate and
            // traffic are still unset.
            Assert.Equal(new decimal?[] { 3, 6, 20, 45, 5 }, new[] { e.PVv1, e.PVv2, e.PFlow1, e.PFlow2, e.PStab });
            // DesignVv must match exactly; a missing OAC2 clears the optimum.
            e.PDesignVv = 4.5m;
            // 4.5 lies between the table's DesignVv values 4 and 5 but equals neither, so no VMA
            // is found.
            Assert.Null(e.PVMA);
            e.POAC1 = 4.3m;
            // OAC1 is set while OAC2 never is, so the average cannot be formed and the optimum
            // stays null.
            Assert.Null(e.POptiOilStoneOrAsph);
        }

        private static Test090201Entry NewMarshall()
        {
            // DetailEntry holds the mineral rows added by AddNewRow, and DetailEntry2 holds the
            // specimen rows added by AddNewRow2. Each list starts with two rows.
            var e = new Test090201Entry(() => { }, () => { });
            e.AddNewRow();
            e.AddNewRow();
            e.AddNewRow2();
            e.AddNewRow2();
            return e;
        }

        [Fact]
        public void Test090201_MarshallVolumetricsAndAverages()
        {
            var e = NewMarshall();
            // Mineral rows 60 % and 40 %, both bulk 2.70: Rsb = 100/(60/2.70+40/2.70) = 2.700.
            e.DetailEntry[0].PMineralRatio = 60; e.DetailEntry[0].PdRelativeBulk = 2.70m; e.DetailEntry[0].PdRelativeAprt = 2.75m;
            e.DetailEntry[1].PMineralRatio = 40; e.DetailEntry[1].PdRelativeBulk = 2.70m; e.DetailEntry[1].PdRelativeAprt = 2.75m;
            // IsD2True holds here, where the ratios sum to 100. The next fact shows it false when
            // they sum to 90.
            Assert.True(e.IsD2True);
            Assert.Equal(2.700m, e.PRsb);
            // The maximum density 2.500 is the denominator of each specimen's Vv, and Rsb 2.700
            // with Ps 95 feeds VMA. All three are set before any specimen mass.
            e.PdMaxRelativeTheo = 2.500m;
            e.PdRelativeAsph = 1.030m;
            e.POilStoneOrAsph = 5.0m; // asphalt content: Ps = 100 - 5 = 95
            Assert.Equal(95m, e.PPs);
            // Specimen 1: 1200/(1200-700) = 2.400; Vv = (1-2.4/2.5)*100 = 4.0; VMA = (1-2.4*95/2.7/100)*100 = 15.56 -> 15.6;
            // VFA = (15.6-4.0)*100/15.6 = 74.36 -> 74.4. Specimen 2: 1210/504 = 2.4008 -> 2.401; Vv 3.96 -> 4.0;
            // VMA 15.52 -> 15.5; VFA 11.5*100/15.5 = 74.19 -> 74.2.
            var r1 = e.DetailEntry2[0]; var r2 = e.DetailEntry2[1];
            r1.PmSpecInAir = 1200; r1.PmSpecInWater = 700; r1.PStab = 8.50m; r1.PFlow = 30;
            r2.PmSpecInAir = 1210; r2.PmSpecInWater = 706; r2.PStab = 9.00m; r2.PFlow = 32;
            // The expected values show rounding at each step. Bulk density is rounded before Vv,
            // and Vv and VMA are rounded before VFA, so VFA uses 15.6 - 4.0 rather than 15.56 -
            // 3.96.
            Assert.Equal(new decimal?[] { 2.400m, 4.0m, 15.6m, 74.4m }, new[] { r1.PdActual, r1.PVv, r1.PVMA, r1.PVFA });
            Assert.Equal(new decimal?[] { 2.401m, 4.0m, 15.5m, 74.2m }, new[] { r2.PdActual, r2.PVv, r2.PVMA, r2.PVFA });
            // Modulus 8.5/30 = 0.283 -> 0.28. Averages: (2.400+2.401)/2 = 2.4005 -> 2.401; VMA 15.55 -> 15.6;
            // VFA 74.3; stability 8.75; flow 31.0 (two readings: no outlier screening).
            Assert.Equal(0.28m, r1.PMarshallModulus);
            // The averages are taken over the rounded row values and then rounded again. Density
            // (2.400 + 2.401) / 2 = 2.4005 -> 2.401, and VFA (74.4 + 74.2) / 2 = 74.3.
            Assert.Equal(new decimal?[] { 2.401m, 4.0m, 15.6m, 74.3m, 8.75m, 31.0m },
                new[] { e.PdAvgActual, e.PAvgVv, e.PAvgVMA, e.PAvgVFA, e.PAvgStab, e.PAvgFlow });
            // A blank mineral row is dropped before the next station; the typed ones stay.
            e.AddNewRow();
            e.RemoveNullRow();
            Assert.Equal(new decimal?[] { 60, 40 }, e.DetailEntry.Select(x => x.MineralRatio));
        }

        [Fact]
        public void Test090201_RatiosMustSumTo100AndOutliersAreFlagged()
        {
            var e = NewMarshall();
            e.DetailEntry[0].PMineralRatio = 60; e.DetailEntry[0].PdRelativeBulk = 2.70m; e.DetailEntry[0].PdRelativeAprt = 2.75m;
            // The ratios now add to 60 + 30 = 90.
            e.DetailEntry[1].PMineralRatio = 30; e.DetailEntry[1].PdRelativeBulk = 2.70m; e.DetailEntry[1].PdRelativeAprt = 2.75m;
            Assert.False(e.IsD2True);
            // With the ratios short of 100, Rsb is null instead of being computed from the partial
            // rows.
            Assert.Null(e.PRsb);
            // Two more specimens bring the count to four, which is the count the k value in the
            // next comment is taken for.
            e.AddNewRow2(); e.AddNewRow2();
            // Stabilities 8, 8, 8, 12: mean 9, S = 2, k(4) = 1.46 -> limit 2.92; |12-9| = 3 > 2.92 flags specimen 4,
            // and the average of the rest is 8.00.
            var stabs = new[] { 8m, 8m, 8m, 12m };
            // Stabilities are set one row at a time, and the flag and the average are checked only
            // once all four are present.
            for (int i = 0; i < 4; i++) e.DetailEntry2[i].PStab = stabs[i];
            // IsNotStandard is read on the row itself, so the flag belongs to that specimen and
            // not to the whole entry.
            Assert.True(e.DetailEntry2[3].IsNotStandard);
            Assert.Equal(8.00m, e.PAvgStab);
            // Flows 30, 31, 32, 30: mean 30.75, S = 0.957, limit 1.40; none is out, and specimen 4 stays flagged.
            var flows = new[] { 30m, 31m, 32m, 30m };
            for (int i = 0; i < 4; i++) e.DetailEntry2[i].PFlow = flows[i];
            // Screening the flows finds nothing, yet the flag set by the stability screen stays on
            // specimen 4.
            Assert.True(e.DetailEntry2[3].IsNotStandard);
            // All four flows count, so the mean 30.75 rounds away from zero to 30.8.
            Assert.Equal(30.8m, e.PAvgFlow);
        }

        [Fact]
        public void Test090201_WaxMethodTakesWaxDensityFromEntry()
        {
            var e = NewMarshall();
            // Method 2 selects the wax formula for this entry. The wax density is then entered
            // once on the entry, and the row reads it from there.
            e.PdMethod = 2;
            e.PdRelativeWax = 0.9m;
            var r = e.DetailEntry2[0];
            // 1200/((1210-700) - (1210-1200)/0.9) = 1200/498.89 = 2.405.
            r.PmSpecInAir = 1200; r.PmSpecWaxInAir = 1210; r.PmSpecInWater = 700;
            Assert.Equal(2.405m, r.PdActual);
            // Any other method clears the wax density on the entry and its rows.
            e.PdMethod = 1;
            Assert.Null(e.PdRelativeWax);
            Assert.Null(r.PdRelativeWax);
            // Method 1 takes air / (wax in air - water): 1200/(1210-700) = 2.353.
            Assert.Equal(2.353m, r.PdActual);
        }

        [Fact]
        public void Test090202_ImmersionStabilityRatio()
        {
            // The entry is bound because, as Bind's comment says, its calculations run only when
            // something is subscribed. The rows are bound further down for the same reason.
            var e = Bind(new Test090202Entry(() => { }, () => { }));
            // Rows 3 and 4 stay blank, so the group 1 average divides by two and not by four:
            // blanks are left out rather than counted as zero.
            for (int i = 0; i < 5; i++) e.AddNewRow2();
            foreach (var r in e.DetailEntry2) Bind(r);
            // Serials 1–4 are group 1, 5 on group 2: avg1 (8.00+8.40)/2 = 8.20, avg2 7.20,
            // ratio 7.20*100/8.20 = 87.80.
            e.DetailEntry2[0].PStab = 8.00m;
            e.DetailEntry2[1].PStab = 8.40m;
            e.DetailEntry2[4].PStab = 7.20m;
            Assert.Equal(8.20m, e.PAvgStab1);
            Assert.Equal(7.20m, e.PAvgStab2);
            // The ratio is group 2 over group 1 times 100, kept to two decimals.
            Assert.Equal(87.80m, e.PAvgStabRatio);
            // Method 1 (air / (wax in air - water)): 1200/(1210-700) = 2.353 -> Vv against 2.450 = 4.0.
            var r1 = e.DetailEntry2[0];
            // Here the density method and the maximum density are set on the row itself, not on
            // the entry as in Test090201. The method value is the enum member cast to int.
            r1.PdMethod = (int)Entry.TestBase.Enums.ActualMethodEnum.WeighInAir_WaxInWater_Method;
            r1.PdMaxRelativeTheo = 2.450m;
            r1.PmSpecInAir = 1200; r1.PmSpecWaxInAir = 1210; r1.PmSpecInWater = 700;
            Assert.Equal(2.353m, r1.PdActualRelative);
            // Vv uses the rounded 2.353: (1 - 2.353 / 2.450) * 100 = 3.96 -> 4.0.
            Assert.Equal(4.0m, r1.PVv);
            // Method 0 (air / (air - water)): 1200/(1200-700) = 2.400.
            r1.PdMethod = (int)Entry.TestBase.Enums.ActualMethodEnum.WeighInAirPlusWaxMethod;
            Assert.Equal(2.400m, r1.PdActualRelative);
        }

        [Fact]
        public void Test090202_ModifiedAsphaltRseFromAbsorption()
        {
            var e = Bind(new Test090202Entry(() => { }, () => { }));
            // In this entry AddNewRow1 fills DetailEntry1 with the mineral rows, separate from the
            // specimen rows in DetailEntry2.
            e.AddNewRow1();
            e.AddNewRow1();
            foreach (var r in e.DetailEntry1) Bind(r);
            e.DetailEntry1[0].PMineralRatio = 60; e.DetailEntry1[0].PdRelativeBulk = 2.70m; e.DetailEntry1[0].PdRelativeAprt = 2.75m;
            e.DetailEntry1[1].PMineralRatio = 40; e.DetailEntry1[1].PdRelativeBulk = 2.70m; e.DetailEntry1[1].PdRelativeAprt = 2.75m;
            // PRse is read only after SetAsphType is given AsphTypeValue. It uses bulk 2.700 and
            // apparent 2.750, the values that follow from the 60/40 rows.
            e.SetAsphType(Test090202Entry.AsphTypeValue);
            // Wx = (1/2.700-1/2.750)*100 = 0.6734; C = 0.033*0.6734² - 0.2936*0.6734 + 0.9339 = 0.7512;
            // Rse = 0.7512*2.750 + 0.2488*2.700 = 2.7376 -> 2.738.
            Assert.Equal(2.738m, e.PRse);
            // The maximum density follows from Rse, the asphalt density and the content, with 95 =
            // 100 - 5 as the aggregate share.
            e.PdRelativeAsph = 1.030m;
            e.POilStoneOrAsph = 5.0m;
            // Content 5: 100/(95/2.738 + 5/1.030) = 100/39.551 = 2.528.
            Assert.Equal(2.528m, e.PdMaxRelativeTheo);
            // The measured mode clears the computed density on the specimen rows too.
            e.AddNewRow2();
            Assert.Equal(2.528m, e.DetailEntry2[0].PdMaxRelativeTheo);
            // Turning on the measured mode clears the computed density on the rows that already
            // exist, as the next assertion checks.
            e.PdTheoMode = true;
            Assert.Null(e.DetailEntry2[0].PdMaxRelativeTheo);
        }

        [Fact]
        public void Test090301_VacuumMaxTheoreticalDensity()
        {
            // This entry has a single detail list, and each row carries both trials.
            var e = new Test090301Entry(() => { }, () => { });
            e.AddNewRow();
            var r = e.DetailEntry[0];
            // Trial 1: 1000/(1000-(1100-500)) = 2.500, x 0.9971 = 2.49275 -> 2.493.
            // Trial 2: 1000/(1000-(1101-500)) = 2.5063 -> 2.506, x 0.9971 = 2.4987 -> 2.499.
            r.PmSmplInAir1 = 1000; r.PmContainer1 = 500; r.PmContainerInWater1 = 1100;
            r.PmSmplInAir2 = 1000; r.PmContainer2 = 500; r.PmContainerInWater2 = 1101;
            Assert.Equal(new decimal?[] { 2.500m, 2.493m, 2.506m, 2.499m }, new[] { r.PdMaxTheoRelative1, r.PdMaxTheo1, r.PdMaxTheoRelative2, r.PdMaxTheo2 });
            // Averages: (2.500+2.506)/2 = 2.503; |2.493-2.499| = 0.006 <= 0.011, so (2.493+2.499)/2 = 2.496.
            Assert.Equal(2.503m, r.PdAvgMaxTheoRelative);
            Assert.Equal(2.496m, r.PdAvgMaxTheo);
            // Trial 2 at 1110: 1000/390 = 2.564 -> density 2.557; the difference 0.064 > 0.011 clears the
            // average and the message reaches the entry.
            r.PmContainerInWater2 = 1110;
            Assert.Null(r.PdAvgMaxTheo);
            // The message is compared as exact text, so any change to its wording in the row
            // calculation breaks this check.
            Assert.Equal("两次试验结果之差＞0.011g/cm³，请重新试验！", e.OverProofInfo);
            // The weighed row is kept when blank rows are removed.
            e.RemoveNullRow();
            // Assert.Same checks that the very row instance survives, not just an equal one.
            Assert.Same(r, Assert.Single(e.DetailEntry));
        }

        [Fact]
        public void Test090302_SolventMaxTheoreticalDensity()
        {
            // This entry's constructor takes one callback. Both the entry and its row are bound so
            // their calculations run.
            var e = Bind(new Test090302Entry(() => { }));
            e.AddNewRow();
            var r = Bind(e.DetailEntry[0]);
            // (mix - bottle) * dsolv / ((bottle+solv - bottle) - (bottle+mix+solv - bottle+mix)):
            // trial 1: 500*1.4642/(1464.2-1171.36) = 2.500; trial 2: 732.1/(1464.2-1172) = 2.5055 -> 2.505;
            // average 2.5025 -> 2.503.
            r.PmBottle1 = 100; r.PmBottleMixture1 = 600; r.PmBottleSolv1 = 1564.2m; r.PmBottleMixtureSolv1 = 1771.36m;
            r.PmBottle2 = 100; r.PmBottleMixture2 = 600; r.PmBottleSolv2 = 1564.2m; r.PmBottleMixtureSolv2 = 1772m;
            Assert.Equal(2.500m, r.PdMaxTheoRelative1);
            Assert.Equal(2.505m, r.PdMaxTheoRelative2);
            Assert.Equal(2.503m, r.PdAvgMaxTheoRelative);
            // A new solvent density on the entry reaches the row: 500*1.5/292.84 = 2.561.
            e.PdRelativeSolv = 1.5m;
            Assert.Equal(2.561m, r.PdMaxTheoRelative1);
        }

        [Fact]
        public void Test090401_WheelTrackingDynamicStability()
        {
            var e = new Test090401Entry(() => { }, () => { });
            for (int i = 0; i < 3; i++) e.AddNewRow();
            // The specimen maximum density is set before any row value and later reaches row 0 for
            // its Vv.
            e.PdSpecMaxTheoRelative = 2.500m;
            // DS = (60-45)*42*1*1/(d2-d1): 630/0.5 = 1260, 630/0.6 = 1050, 630/0.4 = 1575; mean 1295;
            // S = sqrt((35²+245²+280²)/2) = 264.2, CV = 20.4 % > 20 gives the warning.
            var d2 = new[] { 2.5m, 2.6m, 2.4m };
            for (int i = 0; i < 3; i++)
            {
                var r = e.DetailEntry[i];
                // Only PDfmt2 differs between rows, so the three DS values differ only through d2
                // - d1 = 0.5, 0.6 and 0.4.
                r.PTime1 = 45; r.PTime2 = 60; r.PCmachine = 1; r.PCspec = 1; r.PDfmt1 = 2.0m; r.PDfmt2 = d2[i];
            }
            Assert.Equal(1050m, e.DetailEntry[1].PDynaStab);
            // (1260 + 1050 + 1575) / 3 = 1295 exactly.
            Assert.Equal(1295m, e.PAvgDynaStab);
            // Below the threshold tested in the next fact, the text form is the plain number
            // without decimals.
            Assert.Equal("1295", e.PAvgDynaStabStr);
            Assert.Equal("变异系数＞20%，请追加试验！", e.OverProofInfo);
            // Vv = (1 - 2.4/2.5)*100 = 4.0 with the density pushed from the entry.
            e.DetailEntry[0].PdBulkRelative = 2.4m;
            Assert.Equal(4.0m, e.DetailEntry[0].PVv);
            // A fourth, blank row is dropped before the next station.
            e.AddNewRow();
            e.RemoveNullRow();
            // Removing the blank row leaves the three computed DS values and their order
            // unchanged.
            Assert.Equal(new decimal?[] { 1260, 1050, 1575 }, e.DetailEntry.Select(x => x.DynaStab));
        }

        [Fact]
        public void Test090401_AverageNeedsThreeRowsAndShowsOver6000()
        {
            var e = new Test090401Entry(() => { }, () => { });
            for (int i = 0; i < 3; i++) e.AddNewRow();
            // The average is checked after each row is filled, so the fact can see when it first
            // appears.
            for (int i = 0; i < 3; i++)
            {
                var r = e.DetailEntry[i];
                r.PTime1 = 45; r.PTime2 = 60; r.PCmachine = 1; r.PCspec = 1; r.PDfmt1 = 2.0m; r.PDfmt2 = 2.1m;
                // 630/0.1 = 6300 each; the average is shown as "> 6000" once three rows hold a value.
                Assert.Equal(i < 2 ? null : (decimal?)6300m, e.PAvgDynaStab);
            }
            // Above 6000 the text shows the bound and not the value 6300.
            Assert.Equal("> 6000", e.PAvgDynaStabStr);
            // Three equal values give a coefficient of variation of zero, so no warning is raised
            // and the message is empty.
            Assert.Equal(string.Empty, e.OverProofInfo);
        }

        [Fact]
        public void Test090501_BurnSwitchReachesRowsAndColumns()
        {
            // columns records the bool passed to the entry's first callback, and msgs counts calls
            // to RefreshMsg.
            bool? columns = null;
            int msgs = 0;
            var e = Bind(new Test090501Entry(b => columns = b, () => { }));
            // RefreshMsg is assigned after construction, replacing the empty lambda passed to the
            // constructor.
            e.RefreshMsg = () => msgs++;
            e.AddNewRow();
            e.AddNewRow();
            // A message on one row shows up in the entry's OverProofInfo.
            e.DetailEntry[0].MSG_1 = "超限";
            Assert.Equal("超限", e.OverProofInfo);
            // One switch on the entry calls the column callback with true and sets IsBurn on every
            // row.
            e.PIsBurn = true;
            Assert.True(columns);
            Assert.All(e.DetailEntry, r => Assert.True(r.IsBurn));
            // Each row drops the messages of the other method and asks for a refresh.
            Assert.Equal(string.Empty, e.OverProofInfo);
            // Two refreshes for two rows: one per row.
            Assert.Equal(2, msgs);
            // The serials follow the order in which the rows were added.
            Assert.Equal(new[] { 1, 2 }, e.DetailEntry.Select(r => r.TestSerial));
        }

        [Fact]
        public void Test090502_AsphaltContentAndOilStoneRatio()
        {
            var e = new Test090502Entry(() => { }, () => { });
            e.AddNewRow();
            e.AddNewRow();
            // The formula is chosen before any mass is typed, so each row computes as soon as its
            // masses arrive.
            e.PCalcFormula = Test090502Entry.FormulaName1;
            var r1 = e.DetailEntry[0]; var r2 = e.DetailEntry[1];
            // Row 1: 60*100/1200 - 0.3 - 0.2 = 4.50, ratio 4.5/95.5*100 = 4.712 -> 4.71.
            r1.PCcorrect = 0.3m; r1.PC_Tcpst = 0.2m; r1.PmSpecBefore = 1200; r1.PmSpecAfter = 1140;
            // Row 2: 50*100/1000 = 5.00, ratio 5/95*100 = 5.263 -> 5.26.
            r2.PmSpecBefore = 1000; r2.PmSpecAfter = 950;
            // Row 1 subtracts both of its corrections, while row 2 has none to subtract.
            Assert.Equal(4.50m, r1.PAsphCont);
            Assert.Equal(4.71m, r1.POilStoneRatio);
            Assert.Equal(5.26m, r2.POilStoneRatio);
            // Averages: (4.50+5.00)/2 = 4.75; (4.71+5.26)/2 = 4.985 -> 4.99.
            Assert.Equal(4.75m, e.AvgAsphCont);
            Assert.Equal(4.99m, e.AvgOilStoneRatio);
            // Row 2 typed and then cleared counts as blank again and goes; row 1 stays.
            r2.PmSpecBefore = null;
            r2.PmSpecAfter = null;
            e.RemoveNullRow();
            Assert.Same(r1, Assert.Single(e.DetailEntry));
        }

        [Fact]
        public void Test090502_FormulaChoiceReachesRows()
        {
            var e = new Test090502Entry(() => { }, () => { });
            e.AddNewRow();
            var r = e.DetailEntry[0];
            // The masses are typed before any formula is chosen.
            r.PCcorrect = 0.98m; r.PmSpecBefore = 1200; r.PmSpecAfter = 1140;
            Assert.Null(r.PAsphCont); // no formula chosen
            // JTRS-8SP: 60/1200*100*0.98 = 4.90.
            e.PCalcFormula = Test090502Entry.FormulaName2;
            Assert.Equal(4.90m, r.PAsphCont);
            // HYRS-6 adds the correction: 5 + 0.98 = 5.98; ratio from the masses:
            // 60*(0.98/100+1) = 60.588, 60.588/(1200-60.588)*100 + 0.98 = 6.297 -> 6.30.
            e.PCalcFormula = Test090502Entry.FormulaName3;
            Assert.Equal(5.98m, r.PAsphCont);
            // This ratio comes from the masses and the correction, not from the 5.98 shown as
            // PAsphCont.
            Assert.Equal(6.30m, r.POilStoneRatio);
        }

        [Fact]
        public void Test090601_SieveRowsAccumulateAfterExtraction()
        {
            // The third callback receives a bool; the next fact records it to see the read-only
            // switch.
            var e = new Test090601Entry(() => { }, () => { }, b => { });
            e.AddNewRow();
            e.AddNewRow();
            // Each trial's percentages divide by its own dry mass: trial 1 by PmDrySmpl1 and trial
            // 2 by PmDrySmpl2.
            e.PmDrySmpl1 = 1000;
            e.PmDrySmpl2 = 1000;
            // Row 1: 100/1000 = 10.0 %, 110/1000 = 11.0 %, mean 10.5, cumulative 10.5, passing 89.5.
            // Row 2: 20.0 and 21.0, mean 20.5, cumulative 31.0, passing 69.0.
            e.DetailEntry[0].PmSieveResi1 = 100; e.DetailEntry[0].PmSieveResi2 = 110;
            e.DetailEntry[1].PmSieveResi1 = 200; e.DetailEntry[1].PmSieveResi2 = 210;
            // Passing is 100 minus the cumulative value, 100 - 10.5 = 89.5.
            Assert.Equal(new decimal?[] { 10.5m, 10.5m, 89.5m }, new[] { e.DetailEntry[0].PAvgPctSieveResi, e.DetailEntry[0].PAccPctSieveResi, e.DetailEntry[0].PPctPass });
            // Each cumulative value adds the earlier rows, 10.5 + 20.5 = 31.0, so row order
            // changes the results.
            Assert.Equal(new decimal?[] { 20.5m, 31.0m, 69.0m }, new[] { e.DetailEntry[1].PAvgPctSieveResi, e.DetailEntry[1].PAccPctSieveResi, e.DetailEntry[1].PPctPass });
            // A sieve row with no residue is dropped before the next station.
            e.AddNewRow();
            e.RemoveNullRow();
            Assert.Equal(new decimal?[] { 10.5m, 20.5m }, e.DetailEntry.Select(x => x.AvgPctSieveResi));
        }

        [Fact]
        public void Test090601_WashedMethodUsesMassBeforeWashing()
        {
            bool? readOnly = null;
            var e = new Test090601Entry(() => { }, () => { }, b => readOnly = b);
            e.AddNewRow();
            // Switching to the washed method calls the third callback with true.
            e.PTestMethod = true;
            Assert.True(readOnly);
            // Pass rate (1200-1150)*100/1200 = 4.167 -> 4.17 and (1000-960)*100/1000 = 4.00; mean 4.085 -> 4.09.
            e.PmBefore1 = 1200; e.PmAfter1 = 1150;
            e.PmBefore2 = 1000; e.PmAfter2 = 960;
            Assert.Equal(4.17m, e.PPassRate1);
            // The mean is taken over the rounded rates, (4.17 + 4.00) / 2 = 4.085, which rounds
            // away from zero to 4.09.
            Assert.Equal(4.09m, e.PAvgPassRate);
            // Rows take the mass before washing: 120/1200 = 10.0 and 100/1000 = 10.0.
            e.DetailEntry[0].PmSieveResi1 = 120; e.DetailEntry[0].PmSieveResi2 = 100;
            Assert.Equal(10.0m, e.DetailEntry[0].PAvgPctSieveResi);
        }

        [Fact]
        public void Test090801_FreezeThawSplittingStrengthRatio()
        {
            var e = new Test090801Entry(() => { }, () => { });
            // All five rows are specimens in DetailEntry2; the mineral rows in DetailEntry are
            // added only further down.
            for (int i = 0; i < 5; i++) e.AddNewRow2();
            // Strength = 0.006287*P/h: 10000/63.5 -> 0.99, 10500/63.5 -> 1.04 (group 1, serials 1-4),
            // 8000/63.5 -> 0.79 (group 2, serial 5). Group 1 mean 1.015 -> 1.02; ratio 0.79/1.02*100 = 77.45.
            var loads = new decimal?[] { 10000, 10500, null, null, 8000 };
            for (int i = 0; i < 5; i++)
            {
                // Rows 3 and 4 get no thickness and no load, so they stay blank and later count as
                // null rows.
                if (loads[i] == null) continue;
                // The two thickness readings average to 63.5, which is the divisor of the
                // strength.
                e.DetailEntry2[i].Ph1 = 63.0m; e.DetailEntry2[i].Ph2 = 64.0m;
                e.DetailEntry2[i].PTestLoad = loads[i];
            }
            Assert.Equal(63.5m, e.DetailEntry2[0].PhAvg);
            Assert.Equal(0.99m, e.DetailEntry2[0].PSpliTensStrth);
            // The group mean is taken over the rounded strengths, (0.99 + 1.04) / 2 = 1.015 ->
            // 1.02.
            Assert.Equal(1.02m, e.PAvgSpliTensStrth1);
            Assert.Equal(0.79m, e.PAvgSpliTensStrth2);
            // The ratio uses the rounded group means, 0.79 / 1.02 * 100 = 77.45.
            Assert.Equal(77.45m, e.PSpliTensStrthRatio);
            // Before the next station the two blank specimens and the blank mineral row go.
            e.RemoveNullRow2();
            Assert.Equal(new decimal?[] { 10000, 10500, 8000 }, e.DetailEntry2.Select(x => x.TestLoad));
            e.AddNewRow();
            e.AddNewRow();
            // Only the first mineral row is typed, so the second is the one removed.
            e.DetailEntry[0].PMineralRatio = 100;
            e.RemoveNullRow();
            Assert.Equal(100m, Assert.Single(e.DetailEntry).MineralRatio);
        }

        [Fact]
        public void Test090901_BinderDrainageLoss()
        {
            var e = new Test090901Entry(() => { }, () => { });
            e.AddNewRow();
            e.AddNewRow();
            // (203-200)*100/(1200-200) = 0.30 and (202.5-200)*100/1000 = 0.25; mean 0.275 -> 0.28.
            e.DetailEntry[0].PmBeaker = 200; e.DetailEntry[0].PmBeakerMixture = 1200; e.DetailEntry[0].PmBeakerAdhe = 203;
            e.DetailEntry[1].PmBeaker = 200; e.DetailEntry[1].PmBeakerMixture = 1200; e.DetailEntry[1].PmBeakerAdhe = 202.5m;
            Assert.Equal(0.30m, e.DetailEntry[0].PPctLoss);
            // The mean of 0.30 and 0.25 is 0.275, which rounds away from zero to 0.28.
            Assert.Equal(0.28m, e.AvgPctLoss);
            // A third, blank row is dropped before the next station.
            e.AddNewRow();
            e.RemoveNullRow();
            Assert.Equal(new decimal?[] { 0.30m, 0.25m }, e.DetailEntry.Select(x => x.PctLoss));
        }

        [Fact]
        public void Test091001_MassLossAverage()
        {
            var e = new Test091001Entry(() => { }, () => { });
            e.AddNewRow();
            e.AddNewRow();
            // (50-49)*100/50 = 2.0 and (40-39.5)*100/40 = 1.25 -> 1.3; mean 1.65 -> 1.7.
            e.DetailEntry[0].PmSpec = 50; e.DetailEntry[0].PmResi = 49;
            e.DetailEntry[1].PmSpec = 40; e.DetailEntry[1].PmResi = 39.5m;
            // Row 2 is rounded before averaging. Averaging the unrounded 1.25 would give 1.625 ->
            // 1.6, but the expected 1.7 comes from (2.0 + 1.3) / 2 = 1.65.
            Assert.Equal(1.3m, e.DetailEntry[1].PPctLoss);
            Assert.Equal(1.7m, e.AvgPctLoss);
            // A third row typed and then cleared is blank again and goes with RemoveNullRow.
            e.AddNewRow();
            e.DetailEntry[2].PmSpec = 30;
            // The value is cleared back to null, so the row holds nothing typed when RemoveNullRow
            // runs.
            e.DetailEntry[2].PmSpec = null;
            e.RemoveNullRow();
            Assert.Equal(new decimal?[] { 2.0m, 1.3m }, e.DetailEntry.Select(x => x.PctLoss));
        }

        [Fact]
        public void Test091101_PermeabilityCoefficient()
        {
            var e = new Test091101Entry(() => { }, () => { });
            e.AddNewRow();
            e.AddNewRow();
            // Only the second row is filled; the first stays blank for the removal at the end.
            var r = e.DetailEntry[1];
            // (V2-V1)*60/(t2-t1): (500-100)*60/120 = 200, (600-100)*60/120 = 250, (400-100)*60/75 = 240;
            // mean 230.
            r.PVwater1st1 = 100; r.PVwater2nd1 = 500; r.PTime1st1 = 0; r.PTime2nd1 = 120;
            r.PVwater1st2 = 100; r.PVwater2nd2 = 600; r.PTime1st2 = 0; r.PTime2nd2 = 120;
            r.PVwater1st3 = 100; r.PVwater2nd3 = 400; r.PTime1st3 = 0; r.PTime2nd3 = 75;
            // The mean of the three trials is (200 + 250 + 240) / 3 = 230.
            Assert.Equal(new decimal?[] { 200, 250, 240, 230 }, new[] { r.PCperm1, r.PCperm2, r.PCperm3, r.PCavgPerm });
            // Equal times clear the trial instead of dividing by zero; the mean then covers two trials.
            r.PTime2nd3 = 0;
            Assert.Null(r.PCperm3);
            // The cleared trial drops out of the mean, (200 + 250) / 2 = 225.
            Assert.Equal(225m, r.PCavgPerm);
            // The blank first row is dropped before the next station.
            e.RemoveNullRow();
            Assert.Same(r, Assert.Single(e.DetailEntry));
        }

        [Fact]
        public void Test090102_GradationBlendThroughBase()
        {
            // This entry is built with a parameterless constructor, and its refresh callback is
            // assigned as a property.
            var e = new Test090102Entry { RefreshData = () => { } };
            // The material shares 0.4 and 0.6 add up to 1, so the blend is a weighted sum of the
            // AccSieveResi3 values.
            e.Detail2 = new List<TestGradDetailEntry_2>
            {
                new TestGradDetailEntry_2 { PctMtrl = 0.4m, AccSieveResi3 = 30 },
                new TestGradDetailEntry_2 { PctMtrl = 0.6m, AccSieveResi3 = 80 },
            };
            // Grad starts at 0, and the assertion on Grad below shows that setting the standard
            // limits recomputes it.
            e.Detail1 = new List<TestGradDetailEntry_1>
            {
                new TestGradDetailEntry_1 { SieveHoleSerial = 1, Grad = 0 },
                new TestGradDetailEntry_1 { SieveHoleSerial = 2, Grad = 0 },
            };
            // Serial 2 reads AccSieveResi3: midpoint (60+40)/2 = 50.0; blend 30*0.4 + 80*0.6 = 12.0 + 48.0 = 60.0.
            e.Detail1[1].MaxStdAccSieveResi = 60;
            e.Detail1[1].MinStdAccSieveResi = 40;
            Assert.Equal(50.0m, e.Detail1[1].MediumValue);
            Assert.Equal(60.0m, e.Detail1[1].Grad);
        }

        [Fact]
        public void AggrGradEntry_RemoveNullRowDropsOnlyBlankRows()
        {
            int refreshed = 0;
            // refreshed counts every call the entry makes to its callback.
            var e = new AggrGradEntry(() => refreshed++);
            e.AddNewRow();
            e.AddNewRow();
            e.AddNewRow();
            // Row 0 is typed through its key, row 2 through MaxPass7, and the middle row stays
            // blank.
            e.DetailEntry[0].key.Col2 = "AC-13";
            e.DetailEntry[2].MaxPass7 = 100;
            // Only the middle row goes, and the two typed rows keep their order.
            e.RemoveNullRow();
            Assert.Equal(2, e.DetailEntry.Count);
            Assert.Equal("AC-13", e.DetailEntry[0].key.Col2);
            Assert.Equal(100m, e.DetailEntry[1].MaxPass7);
            // The callback runs four times across the three adds and the one removal.
            Assert.Equal(4, refreshed);
        }
    }
}
