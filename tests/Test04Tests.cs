/*
 * Drives the Test04 entries through their property setters and asserts the rounded results and the
 * OverProofInfo message they set when parallel results disagree too much. The entries cover sieve
 * residues, densities, water content, fineness, consistency, setting time, soundness, mortar
 * strength groups, Blaine surface, flow, wear, abrasion and a concrete mix design. Bind subscribes
 * a no-op PropertyChanged handler to any number of objects. The Test040102, Test040103 and
 * Test040501 tests assign without it and still expect results. Constructor callbacks are passed as
 * no-ops throughout. Rows are always added before their values are set, and the mix-design tests
 * share NewMixDesign for their setup.
 */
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
            // Three callbacks, all no-ops; none of them is checked.
            var entry = new Test021703Entry(() => { }, () => { }, () => { });
            entry.AddNewRow();
            entry.AddNewRow();
            entry.AddNewRow();
            // The road grade is set before any row value; the band "90～100" asserted on row 1 is
            // expected with this grade in place.
            entry.PRoadGrade = "高速公路";
            // The two sample masses are the divisors for the residue percentages of every row, one
            // per parallel sieving.
            entry.PmSmpl1 = 500;
            entry.PmSmpl2 = 400;
            List<Test021703DetailEntry> rows = entry.DetailEntry;
            // Binding after the three rows exist covers all of them in one call.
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
            // Row 0 has nothing above it: 2.0 % retained on both, 98.0 passing on both, average
            // 98.0.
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
            // No temperature is set in this test, since only the comparison of the two methods is
            // checked.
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
            // Method 1 gives 2.5 and method 2 gives 3.0, so the average is cleared and the entry,
            // not the row, carries the message.
            Assert.Null(d.PdOreAvg);
            Assert.Equal("两次密度结果超差，请重新试验！", entry.OverProofInfo);
        }

        [Fact]
        public void Test040101_MortarStrengthGroupsAverageWithinTenPercent()
        {
            // The third callback takes one argument, unlike the first two.
            var entry = new Test040101Entry(() => { }, () => { }, v => { });
            entry.AddNewRow5();
            entry.AddNewRow5();
            var g3 = entry.DetailEntry5[0];
            var g28 = entry.DetailEntry5[1];
            Bind(g3, g28);
            // Rows added by AddNewRow5 get their ages in order, 3 for the first and 28 for the
            // second.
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
            // 66 kN gives 41.25, within 10 % of the mean, so it stays in the average.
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
            // With only one value left there is no average, and the fold message is set on the
            // entry.
            Assert.Null(g.AvgFoldStrth);
            Assert.Equal("抗折试验结果中至少有两个值超过平均值的±10%，请重新试验！", entry.OverProofInfo);
        }

        [Fact]
        public void Test040101_TwoCompressiveValuesOutOfTenPercentRaiseMessage()
        {
            var entry = new Test040101Entry(() => { }, () => { }, v => { });
            entry.AddNewRow5();
            var g = entry.DetailEntry5[0];
            Bind(g);
            // F * 1000 / 1600: 64 -> 40, 80 -> 50; mean 43.33, limit 4.33: both 50s are out, four left -> retest
            g.PCmprLoad1 = 64;
            g.PCmprLoad2 = 64;
            g.PCmprLoad3 = 64;
            g.PCmprLoad4 = 64;
            g.PCmprLoad5 = 80;
            g.PCmprLoad6 = 80;
            // The rule that drops a single outlier does not apply when two are out, so the average
            // is null.
            Assert.Null(g.AvgCmprStrth);
            Assert.Equal("抗压试验结果中至少有两个值超过平均值的±10%，请重新试验！", entry.OverProofInfo);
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
            // The correction coefficient scales the rounded average, not the single results.
            f.PCoefCorrect = 1.1m;
            Assert.Equal(5.0m, f.PAvgCementFine);
            Assert.Equal(5.5m, f.PCementFineConv);
            // 350 and 360: average 355, 2 % = 7.1 < 10, so no average and the message reaches the entry
            f.PSScement1 = 350;
            f.PSScement2 = 360;
            Assert.Null(f.PSScementAvg);
            // Only that a message exists is checked, not its text.
            Assert.False(string.IsNullOrEmpty(entry.OverProofInfo));
        }

        [Fact]
        public void Test021703_WaterContentHydrophilyAndConeRows()
        {
            var entry = new Test021703Entry(() => { }, () => { }, () => { });
            // Each AddNewRowN call fills a different detail list, and one row of each is needed
            // here.
            entry.AddNewRow3();
            entry.AddNewRow4();
            entry.AddNewRow5();
            entry.AddNewRow5();
            var w = entry.DetailEntry3[0];
            var h = entry.DetailEntry4[0];
            var c = entry.DetailEntry5;
            Bind(w, h, c[0], c[1]);
            // (70 - 65) * 100 / (65 - 20) = 11.11 -> 11.1; only one trial: the average is that trial
            w.PmContainer1 = 20;
            w.PmSmplContainer1 = 70;
            w.PmDrySmplContainer1 = 65;
            // With only the first trial filled, the average equals that trial.
            Assert.Equal(11.1m, w.PwAvg);
            // 6.3 / 7.0 = 0.90 and 6.6 / 6.0 = 1.10: average 1.00
            h.PVprecInWater1 = 6.3m;
            h.PVprecInKerosene1 = 7.0m;
            h.PVprecInWater2 = 6.6m;
            h.PVprecInKerosene2 = 6.0m;
            Assert.Equal(1.00m, h.PAvgHydrCoef);
            // The verdict text follows the rounded average coefficient 1.00.
            Assert.Equal("该矿粉对水的亲和力等于对沥青的亲和力", h.PHydr);
            // depths 10.0 and 10.4 -> 10.2; water 45.6 - 43.1 = 2.5 over soil 43.1 - 20 = 23.1 -> 10.8; 2.6 / 23.4 -> 11.1
            // 10.8 and 11.1 differ by 0.3 <= 1 (5 to 40 band): (10.8 + 11.1) / 2 = 10.95 -> 11.0
            c[0].Ph1 = 10.0m;
            c[0].Ph2 = 10.4m;
            c[0].Pm1_1st = 20;
            c[0].Pm2_1st = 45.6m;
            c[0].Pm3_1st = 43.1m;
            c[0].Pm1_2nd = 20;
            c[0].Pm2_2nd = 46.0m;
            c[0].Pm3_2nd = 43.4m;
            // (10.0 + 10.4) / 2 = 10.2 is within 0.5, so no message yet.
            Assert.Equal(10.2m, c[0].PhAvg);
            Assert.Equal(11.0m, c[0].wAvg);
            // depths 0.6 apart: the mean stays and the message is set
            c[1].Ph1 = 15.0m;
            c[1].Ph2 = 15.6m;
            // The mean of the two depths is still given when they are too far apart; only the
            // message shows the problem.
            Assert.Equal(15.3m, c[1].PhAvg);
            Assert.Equal("入土深度允许平行误差为0.5mm", entry.OverProofInfo);
            // 2.8 / 23.1 = 12.1 against 10.8: 1.3 > 1, no average
            c[1].Pm1_1st = 20;
            c[1].Pm2_1st = 45.6m;
            c[1].Pm3_1st = 43.1m;
            c[1].Pm1_2nd = 20;
            c[1].Pm2_2nd = 45.9m;
            c[1].Pm3_2nd = 43.1m;
            // Unlike the depth check, the water-content check clears the average when it fails.
            Assert.Null(c[1].wAvg);
            Assert.Equal("两个含水率的平行差值超限，请重新试验！", entry.OverProofInfo);
        }

        [Fact]
        public void Test040101_ConsistencySettingTimeAndSoundnessRows()
        {
            var entry = new Test040101Entry(() => { }, () => { }, v => { });
            entry.AddNewRow2();
            entry.AddNewRow3();
            entry.AddNewRow4();
            var n = entry.DetailEntry2[0];
            var t = entry.DetailEntry3[0];
            var sd = entry.DetailEntry4[0];
            Bind(n, t, sd);
            // standard method, bar 6 mm from the plate (5 to 7): 125 / 500 * 100 = 25.0
            n.PTestMethod = "标准法";
            n.PmSmpl = 500;
            n.PmWater = 125;
            n.PDistBar_Board = 6;
            Assert.Equal(25.0m, n.PNormCstc);
            // 8 mm is outside 5 to 7: no result, message on the entry
            n.PDistBar_Board = 8;
            // Out of the allowed bar range the result is cleared, and the message reaches the
            // entry.
            Assert.Null(n.PNormCstc);
            Assert.False(string.IsNullOrEmpty(entry.OverProofInfo));
            // begin 22:30, initial set 01:15 next day = 165 min, final set 04:00 = 330 min
            t.PBeginTimeHour = 22;
            t.PBeginTimeMinute = 30;
            t.PInitSettingTimeHour = 1;
            t.PInitSettingTimeMinute = 15;
            t.PFinalSettingTimeHour = 4;
            t.PFinalSettingTimeMinute = 0;
            Assert.Equal(165, t.PInitSettingTime);
            Assert.Equal(330, t.PFinalSettingTime);
            // Le Chatelier: C - A = 3.5 and 1.0, average 2.25 -> 2.3 <= 5 and difference 2.5 <= 4: 合格
            sd.PDistA1 = 10.0m;
            sd.PDistC1 = 13.5m;
            sd.PDistA2 = 10.0m;
            sd.PDistC2 = 11.0m;
            // The rounded average 2.3 is what is compared with 5.
            Assert.Equal(2.3m, sd.PAvgDiffC_A);
            Assert.Equal("合格", sd.PCementSoun);
            // C1 15.5: 5.5 and 1.0 differ by 4.5 > 4: 不合格
            sd.PDistC1 = 15.5m;
            Assert.Equal("不合格", sd.PCementSoun);
        }

        [Fact]
        public void Test040101_StandardMethodIgnoresConeDepthAndVisualVerdicts()
        {
            var entry = new Test040101Entry(() => { }, () => { }, v => { });
            entry.AddNewRow2();
            entry.AddNewRow4();
            var n = entry.DetailEntry2[0];
            var sd = entry.DetailEntry4[0];
            Bind(n, sd);
            // standard method, bar 6 mm from the plate: 125 / 500 * 100 = 25.0; a cone depth of the other method leaves it
            n.PTestMethod = "标准法";
            n.PmSmpl = 500;
            n.PmWater = 125;
            n.PDistBar_Board = 6;
            // Setting the other method's cone depth after the standard inputs leaves the standard
            // result as it was.
            n.PConeDepth = 20;
            Assert.Equal(25.0m, n.PNormCstc);
            // Le Chatelier: 3.5 and 1.0, average 2.3, difference 2.5: 合格; a pat observation does not replace it
            sd.PTestMethod = "标准法";
            sd.PDistA1 = 10.0m;
            sd.PDistC1 = 13.5m;
            sd.PDistA2 = 10.0m;
            sd.PDistC2 = 11.0m;
            sd.PByEyeBefore1 = "已开裂、翘曲";
            sd.PByRulerAfter1 = "有弯曲";
            // The pat observation gives its own verdict in PCementSoun1, separate from the overall
            // one.
            Assert.Equal("不合格", sd.PCementSoun1);
            // The overall verdict follows the measured distances under the standard method.
            Assert.Equal("合格", sd.PCementSoun);
        }

        [Fact]
        public void Test040102_MortarGroupsAverageFoldAndCompression()
        {
            // These rows are never bound, yet the test expects results from them.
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
            // Age 28 on the second row comes from the entry; nothing in this test sets it.
            Assert.Equal(28, g2.Age);
            // fold strengths 5.0, 6.0, 7.0: two values out of 10 % -> no average, message
            g1.PFoldLoad1 = 2.1333m;
            g1.PFoldLoad2 = 2.56m;
            g1.PFoldLoad3 = 2.9867m;
            Assert.Null(g1.AvgFoldStrth);
            // Only the start of the message is checked.
            Assert.StartsWith("抗折试验结果", entry.OverProofInfo);
        }

        [Fact]
        public void Test040102_TwoCompressiveValuesOutOfTenPercentRaiseMessage()
        {
            var entry = new Test040102Entry(() => { }, () => { }, v => { });
            entry.AddNewRow();
            var g = entry.DetailEntry[0];
            // 40, 40, 40, 40, 50, 50: mean 43.33, limit 4.33, both 50s are out -> no average, message
            g.PCmprLoad1 = 64;
            g.PCmprLoad2 = 64;
            g.PCmprLoad3 = 64;
            g.PCmprLoad4 = 64;
            g.PCmprLoad5 = 80;
            g.PCmprLoad6 = 80;
            Assert.Null(g.AvgCmprStrth);
            Assert.StartsWith("抗压试验结果", entry.OverProofInfo);
        }

        [Fact]
        public void Test040103_DensityAverageRoundsToTens()
        {
            // Rows of this entry are not bound either.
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
            // Results are rounded to tens, so 3010.5 becomes 3010.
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
        public void Test040103_FirstRowAloneGivesNoAverage()
        {
            var entry = new Test040103Entry(() => { }, () => { });
            entry.AddNewRow();
            var r = entry.DetailEntry[0];
            // 60 * 1000 / (20.3 - 0.3) = 3000; the second trial is still missing
            r.PmCement = 60;
            r.PDensityBottle1 = 0.3m;
            r.PDensityBottle2 = 20.3m;
            Assert.Equal(3000m, r.Pd);
            // The average needs both trials, so one row alone leaves it null.
            Assert.Null(entry.dAvg);
        }

        [Fact]
        public void Test040104_BlaineRunsUseReferenceSample()
        {
            var entry = new Test040104Entry(() => { }, () => { });
            entry.AddNewRow();
            var r = entry.DetailEntry[0];
            Bind(r);
            // The entry holds the reference sample: temperature, density, porosity, fall time and
            // known surface.
            entry.PT = 20;
            entry.Pd = 3.1m;
            entry.PVv = 0.5m;
            entry.PLandingTime = 64;
            entry.PSS = 350;
            // Each row holds two runs, each with its own density, porosity, fall time and
            // temperature.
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
            // The average is cleared and the message goes to the entry, not to the row.
            Assert.Equal("两个试验结果超差，请重新试验！", entry.OverProofInfo);
        }

        [Fact]
        public void Test040501_FlowIsRoundedMeanOfTwoDiameters()
        {
            // A single callback, unlike the other entries.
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
            // Rows are numbered by add order, starting at 1.
            Assert.Equal(2, entry.DetailEntry[1].TestSerial);
            // Clearing one diameter clears the flow, so both diameters are needed.
            entry.DetailEntry[1].PD2 = null;
            Assert.Null(entry.DetailEntry[1].PMobility);
        }

        [Fact]
        public void Test040502_MortarFlowAverageToTwoTenths()
        {
            // This entry names its rows DetailList, not DetailEntry.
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
            // The top-bottom difference is averaged and rounded to a whole number, apart from the
            // flow.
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
            // Group 1 gets two readings and groups 2 and 3 one each, so the number of readings per
            // group varies.
            var l0 = new[] { new[] { 2.500m, 2.510m }, new[] { 2.500m }, new[] { 2.500m } };
            var l7 = new[] { new[] { 2.450m, 2.460m }, new[] { 2.440m }, new[] { 2.445m } };
            for (int g = 0; g < 3; g++)
            {
                var group = entry.DetailEntry[g];
                Bind(group);
                for (int i = 0; i < l0[g].Length; i++)
                {
                    // Each group has its own nested rows, added through the group's AddNewRow and
                    // bound one by one.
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
            // Both ends are out of range, so there is no median to fall back on, and the entry's
            // message is set.
            Assert.Equal("试验结果中有两个值超过中间值的15%，请重新试验！", entry.OverProofInfo);
        }

        [Fact]
        public void Test040601_FirstGroupAloneGivesNoAverage()
        {
            var entry = new Test040601Entry(() => { });
            entry.AddNewRow();
            var group = entry.DetailEntry[0];
            Bind(group);
            group.AddNewRow();
            var reading = group.DetailEntry[0];
            Bind(reading);
            // (2.500 - 2.450) * 100 / 250 = 0.02; one group of three: no average yet
            reading.PL0 = 2.500m;
            reading.PL7 = 2.450m;
            // The group has its own result from one reading.
            Assert.Equal(0.02m, group.PSt7);
            // The entry average waits for more groups than the single one filled here.
            Assert.Null(entry.PAvgSt7);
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
            // All three are within 15 % of the mean 4.1333, so the plain mean is taken, rounded to
            // three places.
            Assert.Equal(4.133m, r.PmAvgAbrasionUnitArea);
            // 4.0, 4.2, 6.0: mean 4.733, band 0.71: only 4.2 inside -> null and the message
            r.PmAfterAbrasion3 = 2.425m;
            // Two values fall outside the band, so the average is cleared and the entry gets a
            // message.
            Assert.Null(r.PmAvgAbrasionUnitArea);
            Assert.False(string.IsNullOrEmpty(entry.OverProofInfo));
        }

        // The form builds the mix-design entry with its rows, then calls SetDatailEvent(true) and binds every part.
        private static Test050401Entry NewMixDesign()
        {
            // Detail 1 gets three D4 rows and detail 2 three D6 rows, then each detail gets two D5
            // rows.
            var entry = new Test050401Entry(() => { }, i => { });
            var d1 = entry.DetailEntry1;
            var d2 = entry.DetailEntry2;
            for (int i = 0; i < 3; i++)
            {
                d1.AddNewRowD4();
                d2.AddNewRowD6();
            }
            d1.AddNewRowD5();
            d1.AddNewRowD5();
            d2.AddNewRowD5();
            d2.AddNewRowD5();
            // Called only after every row exists, and before Bind.
            entry.SetDatailEvent(true);
            // The sample entry and both details are bound as well as their rows, since inputs are
            // set on all of them.
            Bind(entry.SampleEntry, d1, d2);
            Bind(d1.D4List.ToArray());
            Bind(d1.D5List.ToArray());
            Bind(d2.D5List.ToArray());
            return entry;
        }

        [Fact]
        public void Test050401_VolumeMethodMixFromStrengthLine()
        {
            var entry = NewMixDesign();
            var d1 = entry.DetailEntry1;
            var s = entry.SampleEntry;
            // PS enters the preparation strength as 1.645 × PS.
            d1.PS = 5;
            // 30 + 1.645 * 5 = 38.225 -> 38.2
            entry.PConcreteDesignStrth = 30;
            // 碎石: A 0.53, B 0.20; W/C = 0.53 * 49.3 / (38.2 + 0.53 * 0.2 * 49.3) = 26.129 / 43.4258 = 0.60
            s.PCoarseAggrType = "碎石";
            s.PCementCmprStrth = 49.3m;
            s.PdCement = 3100;
            s.PdAprtCoarseAggr = 2700;
            s.PdAprtFineAggr = 2650;
            // PMethod true is the volume path; the mass-method test sets its inputs on
            // DetailEntry2 instead.
            d1.PMethod = true;
            d1.PdAprtOrAirCont = 1;
            d1.PWaterUsage = 180;
            d1.PSandRate = 35;
            Assert.Equal(38.2m, d1.PrepStrth);
            Assert.Equal(0.60m, d1.SelectWaterCementRatio);
            // The apparent densities are set on the sample entry and show up here copied onto the
            // detail.
            Assert.Equal(2700m, d1.dAprtCoarseAggr);
            Assert.Equal(2650m, d1.dAprtFineAggr);
            // cement 180 / 0.60 = 300; volume 1 - 0.18 - 300/3100 - 0.01 = 0.713226;
            // fine = 0.713226 * 2650 * 2700 / (2650 * (100/35 - 1) + 2700) = 5103130.6 / 7621.43 = 669.6 -> 670 (670/2650 + 1244/2700 = 0.7135 m³)
            // coarse = 670 * 65 / 35 = 1244.3 -> 1244
            Assert.Equal(300m, d1.CementUsage);
            Assert.Equal(670m, d1.FineAggrUsage);
            Assert.Equal(1244m, d1.CoarseAggrUsage);
            // trial rows: ratio -0.05 / +0.05 and sand rate -1 / +1 around the base mix
            Assert.Equal(0.55m, d1.D4List[0].WaterCementRatio);
            Assert.Equal(36m, d1.D4List[2].SandRate);
            // the lab sets the trial ratios 0.5, 0.625, 0.8 (C/W 2, 1.6, 1.25) and gets 45, 37, 30 MPa: strength = 20 * C/W + 5
            decimal[] wc = { 0.5m, 0.625m, 0.8m }, f28 = { 45, 37, 30 };
            for (int i = 0; i < 3; i++)
            {
                d1.D4List[i].PWaterCementRatio = wc[i];
                d1.D4List[i].CmprStrth28Actual = f28[i];
            }
            // SetChart(true) is what fills the D5 rows from the trial strengths; the D5 assertions
            // come only after it.
            entry.SetChart(true);
            var r0 = d1.D5List[0];
            var r1 = d1.D5List[1];
            // W/C = 20 / (38.2 - 5) = 0.6024 -> 0.60; water 180, cement 300, fine 670, coarse 1244; copied to the second row
            Assert.Equal(0.60m, r0.WaterCementRatio);
            Assert.Equal(300m, r0.Cement);
            Assert.Equal(1244m, r0.CoarseAggr);
            Assert.Equal(670m, r1.FineAggr);
            Assert.Equal(180m, r1.Water);
            // base trial mix density 2400 calculated, 2500 measured: differs by more than 2 %, factor 2500/2400
            // water 187.5 -> 188, cement 312.5 -> 313, fine 697.9 -> 698, coarse 1295.8 -> 1296; the copied row keeps its values
            d1.D4List[1].PdDesign = 2400;
            d1.D4List[1].PdActual = 2500;
            Assert.Equal(2500m, r0.PdActual);
            Assert.Equal(188m, r0.Water);
            Assert.Equal(313m, r0.Cement);
            Assert.Equal(698m, r0.FineAggr);
            Assert.Equal(1296m, r0.CoarseAggr);
            Assert.Equal(300m, r1.Cement);
        }

        [Fact]
        public void Test050401_VolumeMethodCoarseFollowsCementDensity()
        {
            var entry = NewMixDesign();
            var d1 = entry.DetailEntry1;
            var s = entry.SampleEntry;
            d1.PS = 5;
            entry.PConcreteDesignStrth = 30;
            s.PCoarseAggrType = "碎石";
            s.PCementCmprStrth = 49.3m;
            s.PdCement = 3100;
            s.PdAprtCoarseAggr = 2700;
            s.PdAprtFineAggr = 2650;
            d1.PMethod = true;
            d1.PdAprtOrAirCont = 1;
            d1.PWaterUsage = 180;
            d1.PSandRate = 35;
            Assert.Equal(1244m, d1.CoarseAggrUsage);
            // cement density 3000: volume 1 - 0.18 - 300/3000 - 0.01 = 0.71; fine 0.71 * 2650 * 2700 / 7621.43 = 666.6 -> 667,
            // coarse 667 * 65 / 35 = 1238.7 -> 1239
            s.PdCement = 3000;
            Assert.Equal(667m, d1.FineAggrUsage);
            Assert.Equal(1239m, d1.CoarseAggrUsage);
        }

        [Fact]
        public void Test050401_RatioChangeKeepsTheWaterAndDerivesCement()
        {
            var entry = NewMixDesign();
            var d1 = entry.DetailEntry1;
            var s = entry.SampleEntry;
            d1.PS = 5;
            entry.PConcreteDesignStrth = 30;
            s.PCoarseAggrType = "碎石";
            s.PCementCmprStrth = 49.3m;
            // ratio 0.60 from the strength line: 180 / 0.60 = 300
            d1.PWaterUsage = 180;
            Assert.Equal(300m, d1.CementUsage);
            // the user selects 0.50: the water stays 180, cement 180 / 0.50 = 360
            d1.PSelectWaterCementRatio = 0.50m;
            Assert.Equal(180m, d1.WaterUsage);
            Assert.Equal(360m, d1.CementUsage);
        }

        [Fact]
        public void Test050401_MassMethodRowGivesRatiosToCement()
        {
            var entry = NewMixDesign();
            var d2 = entry.DetailEntry2;
            var s = entry.SampleEntry;
            d2.PS = 5;
            entry.PConcreteDesignStrth = 30;
            // Set on the entry, the specimen size reaches the D6 rows, as the last assertion
            // shows.
            entry.PSpecSize = "150";
            s.PCoarseAggrType = "碎石";
            s.PCementCmprStrth = 49.3m;
            s.PdAprtFineAggr = 2650;
            // The admixture's water reduction scales the unit water usage, 15 meaning 15 %.
            s.PAdmixtureReduceWater = 15;
            // water = 205 * (1 - 15/100) = 174.25 -> 174; cement 174 / 0.60 = 290
            d2.PUnitUsage = 205;
            // fine = 35 % * (2400 - 174 - 290) = 677.6 -> 678; coarse = 2400 - 174 - 290 - 678 = 1258
            d2.PdAprtOrAirCont = 2400;
            d2.PSandRate = 35;
            // Set after the rest of the mix, the admixture still reaches the second D5 row as a
            // fraction of cement.
            s.PAdmixtureUsage3 = 1.5m;
            Assert.Equal(2650m, d2.dAprtFineAggr);
            // No coarse apparent density was set on the sample, so the copy stays null; the mass
            // path below does not need it.
            Assert.Null(d2.dAprtCoarseAggr);
            var r0 = d2.D5List[0];
            var r1 = d2.D5List[1];
            Assert.Equal(0.60m, r0.PWaterCementRatio);
            Assert.Equal(174m, r0.Water);
            Assert.Equal(290m, r0.Cement);
            Assert.Equal(678m, r0.FineAggr);
            Assert.Equal(1258m, r0.CoarseAggr);
            // second row per cement: 1.00 : 678/290 = 2.34 : 1258/290 = 4.34 : 174/290 = 0.60; admixture 1.5 % -> 0.015
            Assert.Equal(1.00m, r1.Cement);
            Assert.Equal(2.34m, r1.FineAggr);
            Assert.Equal(4.34m, r1.CoarseAggr);
            Assert.Equal(0.60m, r1.Water);
            Assert.Equal(0.015m, r1.Admixture3);
            // The D6 rows take the design strength from the entry.
            Assert.Equal(30m, d2.D6List[0].ConcreteDesignStrth);
            Assert.Equal("150", d2.D6List[2].SpecSize);
        }
    }
}
