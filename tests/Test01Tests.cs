/*
 * Checks the worked results of the Test01 lab entries: inputs are filled through their properties
 * and the calculated values are read back against numbers traced in the comments. Bind adds an
 * empty PropertyChanged handler so the setters recalculate; entries whose constructors take
 * callbacks get empty lambdas. Rows are reached through Current, DetailEntry, DetailList or
 * EntryList depending on the entry. Some tests build or fill rows without Bind and still get
 * results for those types. Several traces show a rounded intermediate feeding the next step, for
 * example 1.91 rather than 1.906 in the compaction test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entry.TestBase.Test01;
using Utlity;
using Xunit;

namespace Entry.Tests
{
    public class Test01Tests
    {
        /// <summary>
        /// A bound form: subscribing PropertyChanged makes the P setters run OnValueChangedCals.
        /// </summary>
        private static T Bind<T>(T entry) where T : BaseEntry
        {
            // The handler does nothing; only the existence of a subscriber matters.
            entry.PropertyChanged += (s, e) => { };
            return entry;
        }

        [Fact]
        public void Test010101_SieveRowsAccumulateResidue()
        {
            var e = Bind(new Test010101Entry());
            // Gives the entry a StateChanged subscriber, as a form would; the clone checked at the
            // end has none.
            e.StateChanged += () => { };
            var rows = new List<Test010101DetailEntry>
            {
                Bind(new Test010101DetailEntry { HoleID = 1 }),
                Bind(new Test010101DetailEntry { HoleID = 2 }),
            };
            // Both rows sit in one DataList, so residue accumulates across them: row 2's 30
            // includes row 1's 10.
            e.DataList = rows;
            e.mTotal = 500m;
            e.mLt2 = 250m;
            e.mLt2Smpl = 100m;
            // Row 1 alone: residue 10, passing 500-10 = 490, 490/500*100 = 98.00, the value
            // asserted for rows[0].
            rows[0].mRsdlPart = 10m;
            rows[1].mRsdlPart = 20m;
            // 250/500*100 = 50.00, between 10 and 90: both sieves
            Assert.Equal(50m, e.PctLt2);
            Assert.Equal(CalcState.Both, e.State);
            // row 2 residue 10+20 = 30, passing 500-30 = 470.0, 470/500*100 = 94.00
            Assert.Equal(30m, rows[1].mRsdl);
            Assert.Equal(470m, rows[1].mLt);
            Assert.Equal(94m, rows[1].PctLt);
            Assert.Equal(98m, rows[0].PctLt);
            // fine sieves (HoleID 6 up) take the passing mass from the sub-sample: residues 30 and
            // 30+50 = 80 of 100 g give 70.0 and 20.0, PctLt 70.00 and 20.00, PctTotal 70/100*50 = 35.00 and 10.00
            var fine = new[] { Bind(new Test010101DetailEntry { HoleID = 6 }), Bind(new Test010101DetailEntry { HoleID = 7 }) };
            rows.AddRange(fine);
            // The same list is assigned again after AddRange so the setter sees the new rows. The
            // fine rows accumulate from their own first row, not from the coarse total of 30.
            e.DataList = rows;
            fine[0].mRsdlPart = 30m;
            fine[1].mRsdlPart = 50m;
            Assert.Equal(new decimal?[] { 70m, 20m }, fine.Select(r => r.mLt));
            Assert.Equal(new decimal?[] { 70m, 20m }, fine.Select(r => r.PctLt));
            Assert.Equal(new decimal?[] { 35m, 10m }, fine.Select(r => r.PctTotal));
            // the form hands in Cu and Cc read off the grading curve; kept to 2 places
            e.CalcModulus(12.3456, 1.2345);
            // CalcModulus takes doubles and keeps 2 places; 1.2345 has 4 in its third decimal, so
            // it becomes 1.23 under any usual rounding.
            Assert.Equal(12.35m, e.Cu);
            Assert.Equal(1.23m, e.Cc);
            // a loaded (cloned) entry has no StateChanged subscriber; a head mass still recalculates: 250/400*100 = 62.50
            var copy = Bind((Test010101Entry)e.Clone());
            // The clone is bound again because the copy carries no handler over; mLt2 250 comes
            // across with it, so only mTotal changes.
            copy.mTotal = 400m;
            Assert.Equal(62.5m, copy.PctLt2);
        }

        [Fact]
        public void Test010101_CalcModulusNeedsTheMasses()
        {
            var e = new Test010101Entry();
            // A fresh entry has no masses, so Cu and Cc stay null even though values are handed
            // in.
            e.CalcModulus(12.3, 1.2);
            Assert.Null(e.Cu);
            Assert.Null(e.Cc);
        }

        [Fact]
        public void Test010102_HydrometerRowsFromTables()
        {
            var e = Bind(new Test010102Entry());
            // DetailList is a dictionary keyed by SinkingTime whose rows exist from construction;
            // each row has to be bound on its own.
            foreach (var row in e.DetailList.Values)
            {
                Bind(row);
            }
            // The type is given as its full label text; an unrecognised label, as in the next
            // test, clears the correction.
            e.PDensimeterType = "甲种密度计";
            e.PSGsoil = 2.70m;
            e.PmDensimeterSmpl = 30m;
            // Only the 1 and 5 minute rows are filled, with readings 25 and 20 and the same
            // corrections and temperature.
            foreach (var p in new[] { new { St = SinkingTime.ST1, D = 25m }, new { St = SinkingTime.ST5, D = 20m } })
            {
                var row = e.DetailList[p.St];
                row.PDropDist = 10m;
                row.PDensimeter = p.D;
                row.PMeniCorrect = 1.0m;
                row.PDpstCorrect = 0.5m;
                row.PT = 20.0m;
            }
            var r1 = e.DetailList[SinkingTime.ST1];
            var r5 = e.DetailList[SinkingTime.ST5];
            // table CG for Gs 2.70, type 甲: 0.989; temperature correction at 20.0: 0.0
            Assert.Equal(0.989m, e.PSGsoilCorrect);
            Assert.Equal(0m, r1.PTcorrect);
            // R = 25 + 0 + 1.0 - 0.5 = 25.5; RH = 25.5*0.989 = 25.2195 -> 25.22
            Assert.Equal(25.5m, r1.PR);
            Assert.Equal(25.22m, r1.PRH);
            // PctLt = 100/30*0.989*25.5 = 84.065 -> 84.1; row 5: 100/30*0.989*20.5 = 67.58 -> 67.6
            Assert.Equal(84.1m, r1.PPctLt);
            Assert.Equal(67.6m, r5.PPctLt);
            // k = sqrt(18*1.010/(981*(2.70-0.99820))) = 0.104354; d = k*sqrt(10/(t*60)):
            // 1 min 0.042602 -> 0.0426, 5 min 0.019052 -> 0.0191
            Assert.Equal(0.0426m, r1.PDgrain);
            Assert.Equal(0.0191m, r5.PDgrain);
            // type 乙 reads specific gravity: R = 1.0205 + 0 + 0.0010 - 0.0001 = 1.0214 and 1.0177 (4 places);
            // PctLt = 100/50*1.588*(R-1)*1000*0.99802 = 67.83 -> 67.8 and 56.10 -> 56.1
            e.PDensimeterType = "乙种密度计";
            e.PmDensimeterSmpl = 50m;
            foreach (var p in new[] { new { Row = r1, D = 1.0205m }, new { Row = r5, D = 1.0168m } })
            {
                p.Row.PMeniCorrect = 0.0010m;
                p.Row.PDpstCorrect = 0.0001m;
                p.Row.PDensimeter = p.D;
            }
            Assert.Equal(1.588m, e.PSGsoilCorrect);
            Assert.Equal(new decimal?[] { 1.0214m, 1.0177m }, new[] { r1.PR, r5.PR });
            Assert.Equal(new decimal?[] { 67.8m, 56.1m }, new[] { r1.PPctLt, r5.PPctLt });
        }

        [Fact]
        public void Test010102_TableMissFallsBackOrClears()
        {
            var e = Bind(new Test010102Entry());
            // Only row ST1 is bound. The entry is bound too, so each Gs change recomputes
            // PSGsoilCorrect.
            var row = Bind(e.DetailList[SinkingTime.ST1]);
            e.PDensimeterType = "乙种密度计";
            // Gs 2.65 is not in the table: formula Gs/(Gs-0.99802) = 2.65/1.65198 = 1.60413 -> 1.604
            e.PSGsoil = 2.65m;
            Assert.Equal(1.604m, e.PSGsoilCorrect);
            // table value for Gs 2.70, type 乙: 1.588
            e.PSGsoil = 2.70m;
            Assert.Equal(1.588m, e.PSGsoilCorrect);
            row.PDropDist = 10m;
            row.PT = 25.5m;
            Assert.Equal(0.0011m, row.PTcorrect);
            // 25.5 °C has a temperature correction but no viscosity/water density entry
            Assert.Null(row.PDgrain);
            // 20.3 °C falls between table rows, and the temperature correction comes back null.
            row.PT = 20.3m;
            Assert.Null(row.PTcorrect);
            // A label that is neither 甲种密度计 nor 乙种密度计 clears the specific gravity correction to
            // null.
            e.PDensimeterType = "丙";
            Assert.Null(e.PSGsoilCorrect);
        }

        [Fact]
        public void Test010201_ConeRowsGiveWaterContent()
        {
            // The constructor takes three callbacks; empty lambdas are enough here.
            var e = new Test010201Entry(() => { }, () => { }, () => { });
            // Current holds the row objects of the group on show; each is bound.
            var r = e.Current.Select(Bind).ToList();
            r[0].Ph1 = 10.2m;
            r[0].Ph2 = 10.5m;
            r[0].Pm1_1st = 20m;
            r[0].Pm2_1st = 50m;
            r[0].Pm3_1st = 45m;
            r[0].Pm1_2nd = 20m;
            r[0].Pm2_2nd = 50.2m;
            r[0].Pm3_2nd = 45m;
            r[1].Pm1_1st = 20m;
            r[1].Pm2_1st = 50m;
            r[1].Pm3_1st = 45m;
            r[1].Pm1_2nd = 20m;
            // Row 2 second pan: 52-45 = 7 of water over 45-20 = 25 of dry soil, 28.0.
            r[1].Pm2_2nd = 52m;
            r[1].Pm3_2nd = 45m;
            // (10.2+10.5)/2 = 10.35; w = 5/25*100 = 20.0 and 5.2/25*100 = 20.8, mean 20.4
            Assert.Equal(10.35m, r[0].PhAvg);
            Assert.Equal(20.8m, r[0].Pw2nd);
            Assert.Equal(20.4m, r[0].PwAvg);
            // 20.0 and 28.0 differ by 8 > 1 (5-40 % band): no mean, message on the entry
            Assert.Null(r[1].PwAvg);
            Assert.False(string.IsNullOrEmpty(e.OverProofInfo));
        }

        [Fact]
        public void GroupPaging_SwitchingGroupKeepsEditedGroup()
        {
            var e = new Test010201Entry(() => { }, () => { }, () => { });
            // Switching GroupSerial refills these same row objects with the other group's values;
            // r[0] is not replaced.
            var r = e.Current.Select(Bind).ToList();
            r[0].Pm1_1st = 20m;
            r[0].Pm2_1st = 50m;
            r[0].Pm3_1st = 45m;
            Assert.Equal(20m, r[0].PwAvg);
            // Group 2 starts empty; the group 1 values are kept before the rows show group 2.
            e.GroupSerial = 2;
            Assert.Null(r[0].Pm2_1st);
            Assert.Null(r[0].PwAvg);
            Assert.Equal(2, r[0].GroupSerial);
            // An edit made while group 2 is on show is stored for group 2: after switching back
            // the rows show 50 again, and DataSource[2] holds the 99.
            r[0].Pm2_1st = 99m;
            e.GroupSerial = 1;
            Assert.Equal(50m, r[0].Pm2_1st);
            // PwAvg returns to (50-45)/(45-20)*100 = 20 once group 1 is back.
            Assert.Equal(20m, r[0].PwAvg);
            Assert.Equal(1, r[0].GroupSerial);
            Assert.Equal(99m, e.DataSource[2][0].Pm2_1st);
            // Only groups 1 and 2 exist, so 3 throws. Assert.Throws needs exactly Exception, and
            // GroupSerial stays 1.
            Assert.Throws<Exception>(() => e.GroupSerial = 3);
            Assert.Equal(1, e.GroupSerial);
        }

        [Fact]
        public void Test010202_TwoPansAverage()
        {
            // The rows are built directly and never bound, yet setting their masses still fills
            // Pw1st, Pw2nd and PwAvg.
            var e = new Test010202Entry { DetailList = new List<Test010202DetailEntry> { new Test010202DetailEntry(), new Test010202DetailEntry() } };
            var a = e.DetailList[0];
            a.Pm1_1st = 20m;
            a.Pm2_1st = 50m;
            a.Pm3_1st = 45m;
            a.Pm1_2nd = 20m;
            a.Pm2_2nd = 50.3m;
            a.Pm3_2nd = 45m;
            var b = e.DetailList[1];
            b.Pm1_1st = 10m;
            b.Pm2_1st = 40m;
            b.Pm3_1st = 35m;
            // (50-45)/(45-20)*100 = 20.0; 5.3/25*100 = 21.2; mean 20.6
            Assert.Equal(20m, a.Pw1st);
            Assert.Equal(21.2m, a.Pw2nd);
            Assert.Equal(20.6m, a.PwAvg);
            // one pan only: 5/25*100 = 20.0 stands as the mean
            Assert.Equal(20m, b.PwAvg);
        }

        [Fact]
        public void Test010203_ShrinkageVolumeAndLineRatio()
        {
            var e = new Test010203Entry(() => { });
            // AddNewRow creates the rows, and DetailEntry lists them in order.
            e.AddNewRow();
            e.AddNewRow();
            var r = e.DetailEntry;
            // Ring height 20 is the cylinder height in PVring and also the divisor of the line
            // shrink ratio.
            e.PhRing = 20m;
            e.PDring = 61.8m;
            e.PVdry = 54m;
            e.PmSmplAfter = 100m;
            r[0].PShrink = 0.20m;
            r[1].PShrink = 2.20m;
            r[0].PmSmpl = 112.3m;
            r[1].PmSmpl = 110m;
            // V = 61.8²/4·π·20/1000 = 59.992 -> 59.99; (59.99-54)*100/59.99 = 9.985 -> 10.0
            Assert.Equal(59.99m, e.PVring);
            Assert.Equal(10.0m, e.PPctVshrink);
            // (2.20-0.20)/20 = 0.10; 2.20/100 = 0.022 -> 0.02
            Assert.Equal(0m, r[0].PLineShrinkRatio);
            Assert.Equal(0.10m, r[1].PLineShrinkRatio);
            Assert.Equal(0.02m, r[1].PSingleShrink);
            // water 112.3-100 = 12.3, w = 12.3; 10.0 and 10.0
            Assert.Equal(12.3m, r[0].Pw);
            Assert.Equal(10m, r[1].Pw);
        }

        [Fact]
        public void Test010203_CloneRecalculatesWithoutRefreshCallback()
        {
            // a copy made by Clone has no RefreshData; V = 61.8²/4·π·20/1000 = 59.99
            var e = (Test010203Entry)new Test010203Entry(() => { }).Clone();
            e.PhRing = 20m;
            e.PDring = 61.8m;
            Assert.Equal(59.99m, e.PVring);
            // AddNewRow works on the clone as well, and its row is the only one.
            e.AddNewRow();
            Assert.Single(e.DetailEntry);
        }

        [Fact]
        public void Test010301_CompactionPointsFromBoxesAndMethod()
        {
            var e = new Test010301Entry(() => { }, () => { });
            var r = e.Current.Select(Bind).ToList();
            // Box codes map to empty-box masses; the rows then name a box instead of entering m1.
            e.PBoxList = new List<BoxMassMappingEntry>
            {
                new BoxMassMappingEntry { BoxCode = "A", mBox = 20m },
                new BoxMassMappingEntry { BoxCode = "B", mBox = 21m },
            };
            // Choosing the method sets each row's tube volume and the entry's blow count: 997 and
            // 27 here.
            e.PMethod = "重型Ⅱ-1";
            Assert.Equal(997m, r[0].PVtube);
            Assert.Equal(27, e.Times);
            var input = new[] { new[] { 5900m, 60m, 55m, 61m, 56m }, new[] { 6000m, 62m, 56m, 63m, 57m } };
            for (int i = 0; i < 2; i++)
            {
                r[i].PmTube = 4000m;
                r[i].PmTubeSoil = input[i][0];
                r[i].PBox1st = "A";
                r[i].Pm2_1st = input[i][1];
                r[i].Pm3_1st = input[i][2];
                r[i].PBox2nd = "B";
                r[i].Pm2_2nd = input[i][3];
                r[i].Pm3_2nd = input[i][4];
            }
            // point 1: 1900/997 = 1.906 -> 1.91; w = 5/35*100 = 14.3 twice; 1.91/1.143 = 1.671 -> 1.67
            Assert.Equal(20m, r[0].Pm1_1st);
            Assert.Equal(1.91m, r[0].PdWet);
            Assert.Equal(14.3m, r[0].PwAvg);
            Assert.Equal(1.67m, r[0].PdDry);
            // point 2: 2000/997 = 2.006 -> 2.01; w = 6/36*100 = 16.7; 2.01/1.167 = 1.722 -> 1.72
            Assert.Equal(16.7m, r[1].PwAvg);
            Assert.Equal(1.72m, r[1].PdDry);
            // w2 = 8/36*100 = 22.2 against 16.7: out of tolerance, no mean, the warning reaches the entry
            r[1].Pm2_2nd = 65m;
            // 65-57 = 8 of water over 57-21 = 36 of dry soil, with m1 21 taken from box B.
            Assert.Null(r[1].PwAvg);
            Assert.Equal("两个含水率的平行差值超限，请重新试验！", e.OverProofInfo);
        }

        [Fact]
        public void Test010401_SwellRowsAndPenetrationRows()
        {
            var e = Bind(new Test010401Entry(() => { }, b => { }));
            // The second callback takes one argument; both callbacks are ignored here.
            e.AddNewRow();
            e.AddNewRow();
            // DetailList holds the swell rows, and each is bound.
            var r = e.DetailList.Select(Bind).ToList();
            var input = new[] { new[] { 121.2m, 8400m, 8600m }, new[] { 122.4m, 8500m, 8650m } };
            for (int i = 0; i < 2; i++)
            {
                r[i].PhBefore = 120m;
                r[i].PhAfter = input[i][0];
                r[i].PmTube = 4000m;
                r[i].PV = 2177m;
                r[i].PmTubeSmpl = input[i][1];
                r[i].Pw = 10m;
                r[i].PmWetTubeSmpl = input[i][2];
            }
            // swell 1.2/120*100 = 1.00 and 2.00, mean 1.50
            Assert.Equal(1.5m, e.PAvgExpaRatio);
            // 4400/2177 = 2.02 -> 2.02/1.1 = 1.84; 4500/2177 = 2.07 -> 1.88; mean 1.86
            Assert.Equal(1.84m, r[0].PdDry);
            Assert.Equal(1.86m, e.PdAvgDry);
            // water 200 and 150, mean 175
            Assert.Equal(175m, e.PmAvgWater);
            // PCoef and PPntr are set on the entry and feed the Pp of the penetration rows.
            e.PCoef = 1.2m;
            e.PPntr = 20m;
            e.AddNewRow2();
            // A single AddNewRow2 call yields at least two detail rows under Current.
            var p = e.Current.DetailEntry;
            p[0].PFload = 50m;
            p[1].PFload = 100m;
            p[0].PPntr1 = 250m;
            p[0].PPntr2 = 270m;
            // p = Fload*coef/Pntr: 50*1.2/20 = 3, 100*1.2/20 = 6; (250+270)/2/100 = 2.60
            Assert.Equal(3m, p[0].Pp);
            Assert.Equal(6m, p[1].Pp);
            Assert.Equal(2.6m, p[0].PAvgPntr);
        }

        [Fact]
        public void Test010402_DesignDensityCbrAndSwell()
        {
            var e = Bind(new Test010402Entry(() => { }, b => { }, d => d * 10m));
            // The third callback maps each design dry density to a CBR; d * 10 turns 1.92 into
            // 19.2.
            e.PdMaxDry = 2.00m;
            e.PCBRdesign1 = 96m;
            e.PCBRdesign2 = 93m;
            // 2.00*96/100 = 1.92 and 1.86; the form's curve callback gives 10x
            Assert.Equal(1.92m, e.PdDryCalc1);
            Assert.Equal(1.86m, e.PdDryCalc2);
            Assert.Equal(19.2m, e.PCBR1);
            Assert.Equal(18.6m, e.PCBR2);
            // e.Current holds the swell part, and its rows come from its own AddNewRow.
            e.Current.AddNewRow();
            e.Current.AddNewRow();
            e.Current.DetailEntry[0].PhBefore = 120m;
            e.Current.DetailEntry[0].PhAfter = 121.2m;
            e.Current.DetailEntry[1].PhBefore = 120m;
            e.Current.DetailEntry[1].PhAfter = 122.4m;
            // 1.00 and 2.00, mean 1.50
            Assert.Equal(1.5m, e.Current.PAvgExpaRatio);
            e.PCoef = 1.2m;
            e.PPntr = 20m;
            e.AddNewRow2();
            e.AddNewRow2();
            // Penetration rows sit two levels down, under Current2.Current, while the coefficient
            // and PPntr are set on the top entry.
            var p = e.Current2.Current.DetailEntry;
            p[0].PFload = 50m;
            p[1].PFload = 100m;
            // 50*1.2/20 = 3, 100*1.2/20 = 6
            Assert.Equal(3m, p[0].Pp);
            Assert.Equal(6m, p[1].Pp);
        }

        [Fact]
        public void Test010402_FirstPenetrationGroupSelected()
        {
            var e = new Test010402Entry(() => { }, b => { }, d => d);
            // no penetration group is shown yet; choosing group 2 loads its 50 blows
            e.GroupSerial2 = 2;
            // Choosing the group sets the serial and loads that group's blow count.
            Assert.Equal(2, e.GroupSerial2);
            Assert.Equal(50, e.Current2.PHitTimes);
        }

        [Fact]
        public void Test010501_PycnometerTrialsAverage()
        {
            var e = new Test010501Entry(() => { });
            // Each row has two determinations; row 1 differs from row 2 only in the last mass of
            // the second one.
            e.AddNewRow();
            e.AddNewRow();
            var r = e.DetailEntry.Select(Bind).ToList();
            foreach (var row in r)
            {
                row.PmBottle1 = 30m;
                row.PmBottleDrySoil1 = 45m;
                // Liquid specific gravity 1 leaves the displaced mass alone: 15*1/5.6.
                row.PSGliquid1 = 1m;
                row.PmBottleLiquid1 = 130m;
                row.PmBottleLiquidSoil1 = 139.4m;
                row.PmBottle2 = 30m;
                row.PmBottleDrySoil2 = 45m;
                row.PSGliquid2 = 1m;
                row.PmBottleLiquid2 = 130m;
            }
            // Second determination: 130+15-139.36 = 5.64 displaced, 15/5.64 = 2.660.
            r[0].PmBottleLiquidSoil2 = 139.36m;
            // 15*1/(130+15-139.4) = 2.679; 15/5.64 = 2.660; mean 2.6695 -> 2.67
            Assert.Equal(2.679m, r[0].PSG1);
            Assert.Equal(2.66m, r[0].PSG2);
            Assert.Equal(2.67m, r[0].PAvgSG);
            // 15/(15-9.0) = 2.500 against 2.679: differs by more than 0.02, no mean
            r[1].PmBottleLiquidSoil2 = 139m;
            Assert.Null(r[1].PAvgSG);
            Assert.False(string.IsNullOrEmpty(e.OverProofInfo));
        }

        [Fact]
        public void Test010502_BuoyancyCombinedWithFineSoil()
        {
            var e = new Test010502Entry(() => { });
            e.AddNewRow();
            e.AddNewRow();
            var r = e.DetailEntry;
            // PmLt5Soil 200 of PmSmpl 1000 gives the 80/20 split used in PSGsoil.
            e.PmSmpl = 1000m;
            e.PmLt5Soil = 200m;
            e.PSGlt5Soil = 2.60m;
            var last = new[] { new[] { 314.8m, 315m }, new[] { 316m, 0m } };
            // Both rows get a first trial; only row 1 gets a second trial, below.
            for (int i = 0; i < 2; i++)
            {
                r[i].PmDrySoil1 = 500m;
                r[i].PSGw1 = 1m;
                r[i].PmWetBasketSmpl1 = 1500m;
                r[i].PmWetBasket1 = 1000m;
                r[i].PmWetSmpl1 = last[i][0];
            }
            r[0].PmDrySoil2 = 500m;
            r[0].PSGw2 = 1m;
            r[0].PmWetBasketSmpl2 = 1500m;
            r[0].PmWetBasket2 = 1000m;
            r[0].PmWetSmpl2 = 315m;
            // 500/(1500-1000-314.8) = 2.700, 500/185 = 2.703, mean 2.70
            // combined: 100/(80/2.70+20/2.60) = 2.679 -> 2.68
            Assert.Equal(2.7m, r[0].PSG1);
            Assert.Equal(2.703m, r[0].PSG2);
            Assert.Equal(2.7m, r[0].PAvgSG);
            Assert.Equal(2.68m, r[0].PSGsoil);
            // one trial: 500/184 = 2.717 -> 2.72; 100/(80/2.72+20/2.60) = 2.695 -> 2.70
            Assert.Equal(2.72m, r[1].PAvgSG);
            Assert.Equal(2.7m, r[1].PSGsoil);
        }

        [Fact]
        public void Test010503_CoarseSoilCombinedWithFineSoil()
        {
            var e = new Test010503Entry(() => { });
            e.AddNewRow();
            e.AddNewRow();
            var r = e.DetailEntry;
            e.PmSmpl = 1000m;
            e.PmLt5Soil = 200m;
            e.PSGlt5Soil = 2.60m;
            // Both rows get the same first trial; only row 1 gets a second.
            foreach (var row in r)
            {
                row.PmDrySoil1 = 15m;
                row.PSGw1 = 1m;
                row.PmWetBasket1 = 130m;
                row.PmWetBasketSmpl1 = 139.4m;
            }
            r[0].PmDrySoil2 = 15m;
            r[0].PSGw2 = 1m;
            r[0].PmWetBasket2 = 130m;
            r[0].PmWetBasketSmpl2 = 139.36m;
            // 15/(15-9.4) = 2.679; 15/(15-9.36) = 2.660; mean 2.67; water mass 9.4
            Assert.Equal(9.4m, r[0].PmWetSmpl1);
            Assert.Equal(2.679m, r[0].PSG1);
            Assert.Equal(2.67m, r[0].PAvgSG);
            // 100/(80/2.67+20/2.60) = 2.656 -> 2.66; one trial: 2.679 -> 2.68, 100/(80/2.68+20/2.6) = 2.664 -> 2.66
            Assert.Equal(2.66m, r[0].PSGsoil);
            Assert.Equal(2.68m, r[1].PAvgSG);
            Assert.Equal(2.66m, r[1].PSGsoil);
        }

        [Fact]
        public void Test010701_ReboundModulusPerLoadAndGroupMean()
        {
            var e = new Test010701Entry(() => { });
            // The entry starts with six rows in Current; nothing needs adding.
            Assert.Equal(6, e.Current.Count);
            var r = e.Current.Select(Bind).ToList();
            // Columns are PP, the left and right loading readings, and the left and right
            // unloading readings.
            var input = new[] { new[] { 10m, 10m, 12m, 60m, 62m }, new[] { 20m, 10m, 10m, 80m, 80m } };
            for (int i = 0; i < 2; i++)
            {
                r[i].PP = input[i][0];
                r[i].PPRebdLoadLeft = input[i][1];
                r[i].PRebdLoadRight = input[i][2];
                r[i].PRebdUnLoadLeft = input[i][3];
                r[i].PRebdUnLoadRight = input[i][4];
            }
            // rebound 61-11 = 50: π*10*50*10*0.8775/(4*50) = 68.92 -> 69
            // rebound 80-10 = 70: π*20*500*0.8775/280 = 98.46 -> 98
            Assert.Equal(50m, r[0].PRebd);
            Assert.Equal(69m, r[0].PRebdModulus);
            Assert.Equal(98m, r[1].PRebdModulus);
            // group mean (69+98)/2 = 83.5 -> 84, the only group so far
            Assert.Equal(84m, e.PAvgRebdModulus1);
            Assert.Equal(84m, e.PAvgRebdModulus);
            // a corrected rebound of 40 replaces 50: π*10*500*0.8775/160 = 86.15 -> 86
            r[0].PRebdCorrect = 40m;
            Assert.Equal(86m, r[0].PRebdModulus);
            // a filled row is not empty, an untouched one is
            Assert.False(r[0].CheckIsNull());
            Assert.True(r[5].CheckIsNull());
        }

        [Fact]
        public void Test011101_LossOnIgnition()
        {
            var e = new Test011101Entry(() => { });
            // Row 2 gets only the first crucible, so its mean is its single value, 5.
            e.AddNewRow();
            e.AddNewRow();
            foreach (var row in e.DetailEntry)
            {
                row.PmSoil1 = 10m;
                row.PmCruc1 = 20m;
                row.PmResiCruc1 = 29.5m;
                row.PmSoil2 = 10m;
                row.PmCruc2 = 21m;
            }
            e.DetailEntry[0].PmResiCruc2 = 30.45m;
            // (10-(29.5-20))*100/10 = 5.0000; (10-9.45)*100/10 = 5.5; mean 5.25
            Assert.Equal(5m, e.DetailEntry[0].PPctBurnLoss1);
            // (5+5.5)/2 = 5.25 needs no rounding.
            Assert.Equal(5.25m, e.DetailEntry[0].PAvgPctBurnLoss);
            Assert.Equal(5m, e.DetailEntry[1].PAvgPctBurnLoss);
        }

        [Fact]
        public void Test011201_OrganicMatterRoundsMeanHalfUp()
        {
            var e = new Test011201Entry(() => { });
            // Row 2 leaves the second determination unset, so its mean is its first value, 4.55.
            e.AddNewRow();
            e.AddNewRow();
            foreach (var row in e.DetailEntry)
            {
                row.PConc = 0.8m;
                row.PV1BeforeFst = 0m;
                row.PV1AfterFst = 25m;
                row.PV2BeforeFst = 0m;
                row.PV2AfterFst = 20m;
                row.PmSoilFst = 0.5m;
            }
            var a = e.DetailEntry[0];
            a.PV1BeforeSnd = 0m;
            a.PV1AfterSnd = 25m;
            a.PV2BeforeSnd = 0m;
            a.PV2AfterSnd = 20.5m;
            a.PmSoilSnd = 0.5m;
            // 0.8*(25-20)*0.003*1.724*1.1*100/0.5 = 4.551 -> 4.55; with 4.5: 4.096 -> 4.10
            // mean 4.325 -> 4.33
            Assert.Equal(4.55m, a.PPctOrganicMatterFst);
            Assert.Equal(4.1m, a.PPctOrganicMatterSnd);
            // 4.325 becomes 4.33, so a tie rounds away from zero and not to the even 4.32.
            Assert.Equal(4.33m, a.PAvgPctOrganicMatter);
            Assert.Equal(4.55m, e.DetailEntry[1].PAvgPctOrganicMatter);
        }

        [Fact]
        public void Test011301_WaterContentTwoDeterminations()
        {
            // The rows are built directly and never bound; their properties have lower-case names.
            var e = new Test011301Entry { EntryList = new List<Test011301DetailEntry> { new Test011301DetailEntry(), new Test011301DetailEntry() } };
            var a = e.EntryList[0];
            a.m1_1st = 20m;
            a.m2_1st = 50m;
            a.m3_1st = 45m;
            a.m1_2nd = 20m;
            a.m2_2nd = 50.2m;
            a.m3_2nd = 45m;
            // 5/25*100 = 20.0 and 5.2/25*100 = 20.8, mean 20.4
            Assert.Equal(20.8m, a.w2nd);
            Assert.Equal(20.4m, a.wAvg);
            // No warning yet: row 1's two values differ by 0.8, within 1.
            Assert.True(string.IsNullOrEmpty(e.OverProofInfo));
            var b = e.EntryList[1];
            b.m1_1st = 20m;
            b.m2_1st = 50m;
            b.m3_1st = 45m;
            b.m1_2nd = 20m;
            b.m2_2nd = 50.5m;
            b.m3_2nd = 45m;
            // 20.0 and 22.0 differ by 2 > 1: no mean, message on the entry
            Assert.Null(b.wAvg);
            Assert.False(string.IsNullOrEmpty(e.OverProofInfo));
        }

        [Fact]
        public void Test011401_RingCutterDensity()
        {
            var e = new Test011401Entry { EntryList = new List<Test011401DetailEntry> { new Test011401DetailEntry(), new Test011401DetailEntry() } };
            // Each row: ring volume 60, ring mass 60, first wet mass 180, water content 20.
            foreach (var row in e.EntryList)
            {
                row.RingVol1 = 60m;
                row.mRing1 = 60m;
                row.mSoilRing1 = 180m;
                row.wAvg1 = 20m;
                row.RingVol2 = 60m;
                row.mRing2 = 60m;
                row.wAvg2 = 20m;
            }
            // Wet soil 182-60 = 122 in row 1 and 190-60 = 130 in row 2.
            e.EntryList[0].mSoilRing2 = 182m;
            e.EntryList[1].mSoilRing2 = 190m;
            // 120/60 = 2.00 -> 2.00/1.2 = 1.67; 122/60 = 2.03 -> 1.69; mean 1.68
            Assert.Equal(1.67m, e.EntryList[0].dDry1);
            Assert.Equal(1.69m, e.EntryList[0].dDry2);
            Assert.Equal(1.68m, e.EntryList[0].dAvgDry);
            // 130/60 = 2.17 -> 1.81, 0.14 from 1.67 > 0.03: no mean, message
            Assert.Null(e.EntryList[1].dAvgDry);
            Assert.False(string.IsNullOrEmpty(e.OverProofInfo));
        }

        [Fact]
        public void Test011501_CarbonateAndBicarbonate()
        {
            var e = new Test011501Entry { DetailList = new List<Test011501DetailEntry> { Bind(new Test011501DetailEntry()), Bind(new Test011501DetailEntry()) } };
            // The rows are bound inline in the list initialiser.
            foreach (var row in e.DetailList)
            {
                row.PConcStd = 0.05m;
                row.PmSoil = 10m;
                row.PvCO3Fst = 2.0m;
                row.PvHCO3Fst = 5m;
            }
            var a = e.DetailList[0];
            a.PvCO3Snd = 2.2m;
            // The second HCO3 difference is 5.2-2.2 = 3.0 again, hence the same 0.0458.
            a.PvHCO3Snd = 5.2m;
            // CO3: 2*0.05*1000*0.03*0.1/10 = 0.0300, 2.2 -> 0.0330, mean 0.0315
            // HCO3: (5-2)*0.05*1000*0.061*0.1/10/2 = 0.04575 -> 0.0458 both, mean 0.0458
            Assert.Equal(0.033m, a.PCO3Snd);
            Assert.Equal(0.0315m, a.PAvgCO3);
            Assert.Equal(0.0458m, a.PHCO3Fst);
            Assert.Equal(0.0458m, a.PAvgHCO3);
            // Row 2 has only first values, so its mean is 0.0300.
            Assert.Equal(0.03m, e.DetailList[1].PAvgCO3);
        }

        [Fact]
        public void Test011502_Chloride()
        {
            var e = new Test011502Entry { DetailList = new List<Test011502DetailEntry> { Bind(new Test011502DetailEntry()), Bind(new Test011502DetailEntry()) } };
            // The rows are bound inline; only row 1 gets PV2.
            foreach (var row in e.DetailList)
            {
                row.PConcStd = 0.02m;
                row.PmSoil = 10m;
                row.PV1 = 3.0m;
            }
            e.DetailList[0].PV2 = 3.2m;
            // 3*0.02*1000*0.0355*0.1/10 = 0.0213; 3.2 -> 0.02272 -> 0.0227; mean 0.0220
            Assert.Equal(0.0213m, e.DetailList[0].PCl1);
            Assert.Equal(0.0227m, e.DetailList[0].PCl2);
            Assert.Equal(0.022m, e.DetailList[0].PClAvg);
            // Row 2 has no PV2, so PClAvg equals PCl1.
            Assert.Equal(0.0213m, e.DetailList[1].PClAvg);
        }
    }
}
