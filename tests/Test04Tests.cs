using System.Collections.Generic;
using System.ComponentModel;
using Entry.TestBase.Test04;
using Utlity;
using Xunit;

namespace Entry.Tests
{
    public class Test04Tests
    {
        // A bound form subscribes PropertyChanged, which is what makes OnPropertyChanged run OnValueChangedCals.
        private static void Bind(params INotifyPropertyChanged[] entries)
        {
            foreach (var e in entries)
            {
                e.PropertyChanged += (s, a) => { };
            }
        }

        [Fact]
        public void Test021703_SieveRowsAccumulateResidueAndDensityUsesWaterTable()
        {
            var entry = new Test021703Entry(() => { }, () => { }, () => { });
            entry.AddNewRow();
            entry.AddNewRow();
            entry.AddNewRow();
            entry.PRoadGrade = "高速公路";
            entry.PmSmpl1 = 500;
            entry.PmSmpl2 = 400;
            List<Test021703DetailEntry> rows = entry.DetailEntry;
            Bind(rows.ToArray());
            // 0.6 mm: 10/500*100 = 2.0 %, 8/400*100 = 2.0 %; 0.15 mm: 40/500 = 8.0 %, 36/400 = 9.0 %
            rows[0].PmSubSieveResi1 = 10;
            rows[0].PmSubSieveResi2 = 8;
            rows[1].PmSubSieveResi1 = 40;
            rows[1].PmSubSieveResi2 = 36;
            // accumulated on 0.15: 2.0 + 8.0 = 10.0 and 2.0 + 9.0 = 11.0; passing 90.0 and 89.0; average 89.5
            Assert.Equal(10.0m, rows[1].PPctAccSieveResi1);
            Assert.Equal(89.0m, rows[1].PPctPass2);
            Assert.Equal(89.5m, rows[1].PAvgPctPass);
            Assert.Equal(98.0m, rows[0].PAvgPctPass);
            Assert.Equal("90～100", rows[1].StdPctPass);

            entry.AddNewRow2();
            var d = entry.DetailEntry2[0];
            Bind(d);
            // water density at 25 °C is 0.99705; (250 - 200) / (30 - 10) = 2.5; 2.5 / 0.99705 = 2.5074 -> 2.507
            d.PT = 25;
            d.PmBefore1 = 250;
            d.PmAfter1 = 200;
            d.PPycnBefore1 = 10;
            d.PPycnAfter1 = 30;
            Assert.Equal(0.99705m, d.PdWater);
            Assert.Equal(2.5m, d.PdOreAvg);
            Assert.Equal(2.507m, d.PdOreRelative);
            // a temperature the table does not hold clears the water density and the relative density
            d.PT = 50;
            Assert.Null(d.PdWater);
            Assert.Null(d.PdOreRelative);
        }

        [Fact]
        public void Test021703_DensityMethodsOverTwoHundredthsGiveNoAverage()
        {
            var entry = new Test021703Entry(() => { }, () => { }, () => { });
            entry.AddNewRow2();
            var d = entry.DetailEntry2[0];
            Bind(d);
            d.PmBefore1 = 250;
            d.PmAfter1 = 200;
            d.PPycnBefore1 = 10;
            d.PPycnAfter1 = 30;
            // method 2: (260 - 200) / (30 - 10) = 3.0; |2.5 - 3.0| > 0.02
            d.PmBefore2 = 260;
            d.PmAfter2 = 200;
            d.PPycnBefore2 = 10;
            d.PPycnAfter2 = 30;
            Assert.Null(d.PdOreAvg);
            Assert.Equal("两次密度结果超差，请重新试验！", entry.OverProofInfo);
        }

        [Fact]
        public void Test040101_MortarStrengthGroupsAverageWithinTenPercent()
        {
            var entry = new Test040101Entry(() => { }, () => { }, v => { });
            entry.AddNewRow5();
            entry.AddNewRow5();
            var g3 = entry.DetailEntry5[0];
            var g28 = entry.DetailEntry5[1];
            Bind(g3, g28);
            Assert.Equal(3, g3.Age);
            Assert.Equal(28, g28.Age);
            // fold = 150 * F * 1000 / 64000: 2.56 -> 6.0, 2.64 -> 6.1875 -> 6.2, 3.2 -> 7.5
            g3.PFoldLoad1 = 2.56m;
            g3.PFoldLoad2 = 2.64m;
            g3.PFoldLoad3 = 3.2m;
            // mean 6.5667, limit 0.6567: 7.5 is dropped, (6.0 + 6.2) / 2 = 6.1
            Assert.Equal(7.5m, g3.PFoldStrth3);
            Assert.Equal(6.1m, g3.AvgFoldStrth);
            // compression = F * 1000 / 1600: 64 -> 40, 80 -> 50; mean 41.67, 50 dropped -> 40.0
            foreach (var g in new[] { g3, g28 })
            {
                g.PCmprLoad1 = 64;
                g.PCmprLoad2 = 64;
                g.PCmprLoad3 = 64;
                g.PCmprLoad4 = 64;
                g.PCmprLoad5 = 64;
            }
            g3.PCmprLoad6 = 80;
            g28.PCmprLoad6 = 66;
            Assert.Equal(40.0m, g3.AvgCmprStrth);
            // 66 -> 41.25 -> 41.3; (5 * 40 + 41.3) / 6 = 40.2167 -> 40.2
            Assert.Equal(40.2m, g28.AvgCmprStrth);
        }

        [Fact]
        public void Test040101_FoldValuesSpreadBeyondTenPercentRaiseMessage()
        {
            var entry = new Test040101Entry(() => { }, () => { }, v => { });
            entry.AddNewRow5();
            var g = entry.DetailEntry5[0];
            Bind(g);
            // strengths 5.0, 6.0, 7.0 (loads * 2.34375): mean 6.0, 5.0 and 7.0 are out, one value left
            g.PFoldLoad1 = 2.1333m;
            g.PFoldLoad2 = 2.56m;
            g.PFoldLoad3 = 2.9867m;
            Assert.Null(g.AvgFoldStrth);
            Assert.Equal("抗折试验结果中至少有两个值超过平均值的±10%，请重新试验！", entry.OverProofInfo);
        }

        [Fact]
        public void Test040101_FinenessAndSpecificSurfaceRows()
        {
            var entry = new Test040101Entry(() => { }, () => { }, v => { });
            entry.AddNewRow();
            var f = entry.DetailEntry[0];
            Bind(f);
            // 1.2/25*100 = 4.8, 1.3/25*100 = 5.2, average 5.0, times coefficient 1.1 = 5.5
            f.PmSmpl1 = 25;
            f.PmSieveResi1 = 1.2m;
            f.PmSmpl2 = 25;
            f.PmSieveResi2 = 1.3m;
            f.PCoefCorrect = 1.1m;
            Assert.Equal(5.0m, f.PAvgCementFine);
            Assert.Equal(5.5m, f.PCementFineConv);
            // 350 and 360: average 355, 2 % = 7.1 < 10, so no average and the message reaches the entry
            f.PSScement1 = 350;
            f.PSScement2 = 360;
            Assert.Null(f.PSScementAvg);
            Assert.False(string.IsNullOrEmpty(entry.OverProofInfo));
        }

        [Fact]
        public void Test040102_MortarGroupsAverageFoldAndCompression()
        {
            var entry = new Test040102Entry(() => { }, () => { }, v => { });
            entry.AddNewRow();
            entry.AddNewRow();
            var g1 = entry.DetailEntry[0];
            var g2 = entry.DetailEntry[1];
            // fold = 150 * F * 1000 / 64000: 2.56 -> 6.0, 2.64 -> 6.2, 3.2 -> 7.5; 7.5 out of 10 % of 6.5667 -> 6.1
            g1.PFoldLoad1 = 2.56m;
            g1.PFoldLoad2 = 2.64m;
            g1.PFoldLoad3 = 3.2m;
            Assert.Equal(6.1m, g1.AvgFoldStrth);
            // compression 64 kN -> 40.0 on all six -> 40.0; group 2 dated 28 days back
            g2.PCmprLoad1 = 64;
            g2.PCmprLoad2 = 64;
            g2.PCmprLoad3 = 64;
            g2.PCmprLoad4 = 64;
            g2.PCmprLoad5 = 64;
            g2.PCmprLoad6 = 72;
            // 72 -> 45.0; mean 40.833, limit 4.083: 45 is 4.167 away and dropped -> 40.0
            Assert.Equal(40.0m, g2.AvgCmprStrth);
            Assert.Equal(28, g2.Age);
            // fold strengths 5.0, 6.0, 7.0: two values out of 10 % -> no average, message
            g1.PFoldLoad1 = 2.1333m;
            g1.PFoldLoad2 = 2.56m;
            g1.PFoldLoad3 = 2.9867m;
            Assert.Null(g1.AvgFoldStrth);
            Assert.StartsWith("抗折试验结果", entry.OverProofInfo);
        }

        [Fact]
        public void Test040103_DensityAverageRoundsToTens()
        {
            var entry = new Test040103Entry(() => { }, () => { });
            entry.AddNewRow();
            entry.AddNewRow();
            var r = entry.DetailEntry;
            // 60 * 1000 / (20.3 - 0.3) = 3000; 60 * 1000 / (20.23 - 0.3) = 3010.5 -> 3010
            r[0].PmCement = 60;
            r[0].PDensityBottle1 = 0.3m;
            r[0].PDensityBottle2 = 20.3m;
            r[1].PmCement = 60;
            r[1].PDensityBottle1 = 0.3m;
            r[1].PDensityBottle2 = 20.23m;
            Assert.Equal(3010m, r[1].Pd);
            // (3000 + 3010) / 2 = 3005 -> 300.5 -> 301 -> 3010
            Assert.Equal(3010m, entry.dAvg);
            // 60 * 1000 / (20.3 - 0.5) = 3030.3 -> 3030; difference 30 > 20
            r[1].PDensityBottle1 = 0.5m;
            r[1].PDensityBottle2 = 20.3m;
            Assert.Null(entry.dAvg);
            Assert.Equal("两次试验结果超差，请重新试验！", entry.OverProofInfo);
        }

        [Fact]
        public void Test040104_BlaineRunsUseReferenceSample()
        {
            var entry = new Test040104Entry(() => { }, () => { });
            entry.AddNewRow();
            var r = entry.DetailEntry[0];
            Bind(r);
            entry.PT = 20;
            entry.Pd = 3.1m;
            entry.PVv = 0.5m;
            entry.PLandingTime = 64;
            entry.PSS = 350;
            r.Pd1 = 3.1m;
            r.PVv1 = 0.5m;
            r.PLandingTime1 = 100;
            r.PT1 = 22;
            r.Pd2 = 3.1m;
            r.PVv2 = 0.5m;
            r.PLandingTime2 = 98.01m;
            r.PT2 = 20;
            // same d and Vv, |T - T1| <= 3: S = 350 * sqrt(100) / sqrt(64) = 437.5 -> 438; 350 * 9.9 / 8 = 433.125 -> 433
            Assert.Equal(438m, r.PSS1);
            Assert.Equal(433m, r.PSS2);
            // (438 + 433) / 2 = 435.5 -> 436; 5 <= 2 % of 436
            Assert.Equal(436m, r.PSSavg);
            // porosity 0.4 (F3): 437.5 * sqrt(0.4^3) * (1 - 0.5) / (sqrt(0.5^3) * (1 - 0.4)) = 437.5 * 0.25298 * 0.5 / (0.35355 * 0.6) = 260.9 -> 261
            r.PVv1 = 0.4m;
            Assert.Equal(261m, r.PSS1);
            // 261 and 433 differ by more than 2 %
            Assert.Null(r.PSSavg);
            Assert.Equal("两个试验结果超差，请重新试验！", entry.OverProofInfo);
        }

        [Fact]
        public void Test040501_FlowIsRoundedMeanOfTwoDiameters()
        {
            var entry = new Test040501Entry(() => { });
            entry.AddNewRow();
            entry.AddNewRow();
            // (41 + 44) / 2 = 42.5 -> 43; (40 + 42) / 2 = 41
            entry.DetailEntry[0].PD1 = 41;
            entry.DetailEntry[0].PD2 = 44;
            entry.DetailEntry[1].PD1 = 40;
            entry.DetailEntry[1].PD2 = 42;
            Assert.Equal(43m, entry.DetailEntry[0].PMobility);
            Assert.Equal(41m, entry.DetailEntry[1].PMobility);
            Assert.Equal(2, entry.DetailEntry[1].TestSerial);
            entry.DetailEntry[1].PD2 = null;
            Assert.Null(entry.DetailEntry[1].PMobility);
        }

        [Fact]
        public void Test040502_MortarFlowAverageToTwoTenths()
        {
            var entry = new Test040502Entry();
            entry.AddNewRow();
            var r = entry.DetailList[0];
            Bind(r);
            // (10.3 + 10.6) / 2 = 10.45; * 5 = 52.25 -> 52; / 5 = 10.4
            r.PMobi1 = 10.3m;
            r.PMobi2 = 10.6m;
            Assert.Equal(10.4m, r.PAvgMobi);
            // 10 and 14: mean 12, both 2 away (> 1.8)
            r.PMobi1 = 10;
            r.PMobi2 = 14;
            Assert.Null(r.PAvgMobi);
            Assert.Equal("试验结果超差，请重新试验！", entry.OverProofInfo);
        }

        [Fact]
        public void Test040503_FlowAndTopBottomDifference()
        {
            var entry = new Test040503Entry();
            entry.AddNewRow();
            var r = entry.DetailList[0];
            Bind(r);
            // (20.3 + 20.6) / 2 = 20.45; * 5 = 102.25 -> 102; / 5 = 20.4; (12 + 13) / 2 = 12.5 -> 13
            r.PMobi1 = 20.3m;
            r.PMobi2 = 20.6m;
            r.PDiffTopBottom1 = 12;
            r.PDiffTopBottom2 = 13;
            Assert.Equal(20.4m, r.PAvgMobi);
            Assert.Equal(13m, r.PAvgDiffTopBottom);
            // 18 and 23: mean 20.5 -> 20.6 (102.5 -> 103), both more than 2 away
            r.PMobi1 = 18;
            r.PMobi2 = 23;
            Assert.Null(r.PAvgMobi);
            Assert.False(string.IsNullOrEmpty(entry.OverProofInfo));
        }

        [Fact]
        public void Test040601_WearByAgeAveragesGroups()
        {
            var entry = new Test040601Entry(() => { });
            entry.AddNewRow();
            entry.AddNewRow();
            entry.AddNewRow();
            var l0 = new[] { new[] { 2.500m, 2.510m }, new[] { 2.500m }, new[] { 2.500m } };
            var l7 = new[] { new[] { 2.450m, 2.460m }, new[] { 2.440m }, new[] { 2.445m } };
            for (int g = 0; g < 3; g++)
            {
                var group = entry.DetailEntry[g];
                Bind(group);
                for (int i = 0; i < l0[g].Length; i++)
                {
                    group.AddNewRow();
                    var reading = group.DetailEntry[i];
                    Bind(reading);
                    reading.PL0 = l0[g][i];
                    reading.PL7 = l7[g][i];
                }
            }
            // group 1: L0 2.505, L7 2.455, (2.505 - 2.455) * 100 / 250 = 0.02; group 2: 0.06 * 0.4 = 0.024; group 3: 0.022
            Assert.Equal(2.505m, entry.DetailEntry[0].PAvgL0);
            Assert.Equal(0.02m, entry.DetailEntry[0].PSt7);
            Assert.Equal(0.024m, entry.DetailEntry[1].PSt7);
            // median 0.022, all within 15 %: (0.02 + 0.022 + 0.024) / 3 = 0.022
            Assert.Equal(0.022m, entry.PAvgSt7);
        }

        [Fact]
        public void Test040601_OutlierGivesMedianTwoGiveMessage()
        {
            var entry = new Test040601Entry(() => { });
            // 30, 31, 40: limit 4.65 about 31, 40 dropped -> median 31
            Assert.Equal(31m, entry.GetAvg(new List<decimal?> { 30, 31, 40 }));
            // 20, 31, 40: both ends out -> null and the message
            Assert.Null(entry.GetAvg(new List<decimal?> { 20, 31, 40 }));
            Assert.Equal("试验结果中有两个值超过中间值的15%，请重新试验！", entry.OverProofInfo);
        }

        [Fact]
        public void Test040701_AbrasionPerUnitAreaAverage()
        {
            var entry = new Test040701Entry(() => { });
            entry.AddNewRow();
            var r = entry.DetailEntry[0];
            Bind(r);
            // (m - m') / 0.0125: 0.050 -> 4.000, 0.0525 -> 4.200, 0.075 -> 6.000
            r.PmSpec1 = 2.500m;
            r.PmAfterAbrasion1 = 2.450m;
            r.PmSpec2 = 2.500m;
            r.PmAfterAbrasion2 = 2.4475m;
            r.PmSpec3 = 2.500m;
            r.PmAfterAbrasion3 = 2.4450m;
            Assert.Equal(4.2m, r.PmAbrasionUnitArea2);
            // third 4.2: 4.0, 4.2, 4.2 all within 15 % of 4.1333 -> 4.133
            r.PmAfterAbrasion3 = 2.4475m;
            Assert.Equal(4.133m, r.PmAvgAbrasionUnitArea);
            // 4.0, 4.2, 6.0: mean 4.733, band 0.71: only 4.2 inside -> null and the message
            r.PmAfterAbrasion3 = 2.425m;
            Assert.Null(r.PmAvgAbrasionUnitArea);
            Assert.False(string.IsNullOrEmpty(entry.OverProofInfo));
        }
    }
}
