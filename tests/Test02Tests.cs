/*
 * Tests the calculation entries of the aggregate test forms. Each fact fills an entry and its
 * detail rows with measured masses, volumes or readings, then asserts the derived percentages,
 * densities, averages, rounding and the over-tolerance text in OverProofInfo. Rows are either
 * built here and handed over through DataList, TubeList and the like, or created by
 * AddNewRow-style calls and read back from DetailEntry or DetailList. Most rows are passed through
 * B first. Results are read right after the inputs are set, so each fact expects recalculation to
 * follow every setter. Its inputs are therefore set in dependency order. The constructor callbacks
 * are no-ops, or counters and captures where a fact checks them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entry.TestBase.Test02;
using Xunit;

namespace Entry.Tests
{
    public class Test02Tests
    {
        // A bound form subscribes PropertyChanged, which is what lets OnPropertyChanged run OnValueChangedCals.
        static T B<T>(T e) where T : BaseEntry
        {
            // B hands back the same instance, so it can wrap a constructor call inline or serve as
            // a Select projection over rows that an entry created itself.
            e.PropertyChanged += (s, a) => { };
            return e;
        }

        static List<T> Rows<T>(int n) where T : BaseEntry, new()
        {
            // Builds n fresh rows, each already subscribed through B. The caller still sets the
            // sieve labels and assigns the list to the entry.
            return Enumerable.Range(0, n).Select(i => B(new T())).ToList();
        }

        [Fact]
        public void Test020101_SieveRowsAccumulateResidue()
        {
            var e = B(new Test020101Entry());
            // The seven rows are two sieves and the pan, then four summary rows labelled total,
            // loss, loss rate and post-loss total. The asserts read results from these positions,
            // so the label text must match exactly.
            var rows = Rows<Test020101DetailEntry>(7);
            string[] size = { "4.75", "2.36", "筛底", "筛分后总量(g)", "损耗(g)", "损耗率(%)", "损耗后总量(g)" };
            for (int i = 0; i < 7; i++) rows[i].SieveHoleSize = size[i];
            // The rows are handed over before BCalc and the masses are set, so later setters find
            // the rows already in place when they recalculate.
            e.DataList = rows;
            // BCalc is switched on before any input, and every later setter in this fact is
            // expected to recalculate.
            e.BCalc = true;
            e.mDrySmpl1 = 500m;
            e.mDrySmpl2 = 500m;
            rows[0].mSieveResi = 50m; rows[0].mSieveResi2 = 60m;
            rows[1].mSieveResi = 200m; rows[1].mSieveResi2 = 190m;
            rows[2].mSieveResi = 249m; rows[2].mSieveResi2 = 248.5m;
            // totals 499.0 / 498.5; loss 1.0 g = 0.2 %, 1.5 g = 0.3 % (not over 0.3)
            Assert.Equal(499.0m, rows[3].mSieveResi);
            // Loss is the dry mass less the run total: 500 - 498.5 = 1.5 for run 2.
            Assert.Equal(1.5m, rows[4].mSieveResi2);
            Assert.Equal(0.2m, rows[5].mSieveResi);
            Assert.Equal(0.3m, rows[5].mSieveResi2);
            // A loss rate of exactly 0.3 % is still within the limit, so no message is set. The
            // washing-method fact below gets 0.6 % and does get the message.
            Assert.Equal("", e.OverProofInfo);
            // 50*100/499 = 10.0, 60*100/498.5 = 12.0; 200*100/499 = 40.1 -> acc 50.1, 190*100/498.5 = 38.1 -> acc 50.1
            Assert.Equal(10.0m, rows[0].SubSieveResi);
            // AccSieveResi2 is the running sum of run 2's split residues: 12.0 + 38.1 = 50.1.
            Assert.Equal(50.1m, rows[1].AccSieveResi2);
            // passing 90.0 / 88.0 -> 89.0; 49.9 / 49.9 -> 49.9
            Assert.Equal(89.0m, rows[0].AvgPassRate);
            Assert.Equal(49.9m, rows[1].AvgPassRate);
            // the pan is the last sieve row: 249*100/499 = 49.9, acc 50.1 + 49.9 = 100.0
            Assert.Equal(49.9m, rows[2].SubSieveResi);
            // The accumulated residue reaches exactly 100.0 on the pan, because 10.0 + 40.1 + 49.9
            // adds up with no rounding gap.
            Assert.Equal(100.0m, rows[2].AccSieveResi);
        }

        [Fact]
        public void Test020102_SieveRowsGiveFinenessModulus()
        {
            var e = B(new Test020102Entry());
            // There are six sieves, the pan and a single total row; unlike 020101, this layout has
            // no loss rows.
            string[] size = { "4.75", "2.36", "1.18", "0.6", "0.3", "0.15", "筛底", "筛分后总量(g)" };
            var rows = Rows<Test020102DetailEntry>(8);
            for (int i = 0; i < 8; i++) rows[i].SieveHoleSize = size[i];
            e.DataList = rows;
            e.BCalc = true;
            e.mDrySmpl1 = 500m;
            e.mDrySmpl2 = 500m;
            // Both runs sum to 500, the same as the dry mass, so each split residue is simply mass
            // * 100 / 500.
            decimal[] m1 = { 25, 75, 100, 100, 100, 75, 25 }, m2 = { 20, 80, 100, 100, 100, 70, 30 };
            for (int i = 0; i < 7; i++)
            {
                rows[i].mSieveResi = m1[i];
                rows[i].mSieveResi2 = m2[i];
            }
            // acc 1: 5,20,40,60,80,95 -> (20+40+60+80+95-5*5)/(100-5) = 270/95 = 2.84
            // acc 2: 4,20,40,60,80,94 -> (20+40+60+80+94-5*4)/(100-4) = 274/96 = 2.85; mean 2.845 -> 2.85
            Assert.Equal(500m, rows[7].mSieveResi);
            // The accumulated residue at 0.15 is 5+15+20+20+20+15+5 less the pan, which is 95.
            Assert.Equal(95m, rows[5].AccSieveResi);
            Assert.Equal(2.84m, e.FineModulus1);
            Assert.Equal(2.85m, e.FineModulus2);
            // A mean of 2.845 gives 2.85, so the average rounds half away from zero;
            // round-half-to-even would give 2.84.
            Assert.Equal(2.85m, e.AvgFineModulus);
            // passing of 2.36: 80 / 80 -> 80.0
            Assert.Equal(80m, rows[1].AvgPassRate);
            // pan 25*100/500 = 5.0; the split residues then add up to 100.0 on the total row
            Assert.Equal(5.0m, rows[6].SubSieveResi);
            // The total row's split residue is 5+15+20+20+20+15+5 = 100.0.
            Assert.Equal(100.0m, rows[7].SubSieveResi);
        }

        [Fact]
        public void Test020201_NeedleFlakyContentAveraged()
        {
            // The constructor's one callback is a no-op, because the fact reads results straight
            // from the rows.
            var e = B(new Test020201Entry(() => { }));
            var rows = Rows<Test020201DetailEntry>(2);
            e.DataList = rows;
            rows[0].mSmpl1 = 1000m; rows[0].mNeedleFlakyGrain1 = 123.4m;
            rows[0].mSmpl2 = 1000m; rows[0].mNeedleFlakyGrain2 = 130m;
            rows[1].mSmpl1 = 500m; rows[1].mNeedleFlakyGrain1 = 50m;
            rows[1].mSmpl2 = 500m; rows[1].mNeedleFlakyGrain2 = 52.5m;
            // 123.4*100/1000 = 12.3, 13.0 -> (12.3+13.0)/2 = 12.65 -> 12.7; 10.0, 10.5 -> 10.3 (10.25 away from zero)
            Assert.Equal(12.3m, rows[0].NeedleFlakyGrainCont1);
            Assert.Equal(12.7m, rows[0].AvgNeedleFlakyGrainCont);
            Assert.Equal(10.3m, rows[1].AvgNeedleFlakyGrainCont);
        }

        [Fact]
        public void Test020201_OverToleranceWithholdsAverageUntilThirdResult()
        {
            var e = B(new Test020201Entry(() => { }));
            // The method flag is set before any data arrives, so every recalculation in this fact
            // runs under it.
            e.TestMethod = true;
            var rows = Rows<Test020201DetailEntry>(2);
            e.DataList = rows;
            // The two contents are 10*100/100 = 10.0 and 12.5*100/100 = 12.5, with a mean of
            // 11.25.
            rows[0].mSmpl1 = 100m; rows[0].mNeedleFlakyGrain1 = 10m;
            rows[0].mSmpl2 = 100m; rows[0].mNeedleFlakyGrain2 = 12.5m;
            // |10-12.5| = 2.5 > 0.2 * 11.25 = 2.25: over tolerance, no third result yet
            Assert.Null(rows[0].AvgNeedleFlakyGrainCont);
            Assert.Equal("两次结果超差，请追加一次试验！", e.OverProofInfo);
            // A third run both supplies the average and clears the message, so OverProofInfo has
            // to be recomputed on every row change.
            rows[0].mSmpl3 = 100m; rows[0].mNeedleFlakyGrain3 = 11m;
            // (10 + 12.5 + 11) / 3 = 11.17 -> 11.2
            Assert.Equal(11.2m, rows[0].AvgNeedleFlakyGrainCont);
            Assert.Equal("", e.OverProofInfo);
        }

        [Fact]
        public void Test020301_CrushingValueAverageAndConversion()
        {
            var e = B(new Test020301Entry());
            // The inputs are set directly on the entry; this test has no detail rows.
            e.mBefore1 = 3000m; e.mAfter1 = 600m;
            e.mBefore2 = 3000m; e.mAfter2 = 630m;
            // 600*100/3000 = 20.0, 21.0 -> 20.5
            Assert.Equal(20.0m, e.Crush1);
            Assert.Equal(20.5m, e.AvgCrush);
            // Without IsConv the converted value stays null, even though AvgCrush is already
            // known.
            Assert.Null(e.AvgCrushConv);
            e.IsConv = true;
            // 20.5 * 0.816 - 5 = 11.728 -> 11.7
            Assert.Equal(11.7m, e.AvgCrushConv);
        }

        [Fact]
        public void Test020302_CrushPerFractionTakesLargestAverage()
        {
            // The entry itself is not passed through B here; its rows are bound after AddNewRow by
            // projecting DetailEntry through B.
            var e = new Test020302Entry(() => { });
            e.AddNewRow();
            e.AddNewRow();
            // B returns the same instances, so writes through r land on the rows held in
            // e.DetailEntry.
            var r = e.DetailEntry.Select(B).ToList();
            r[0].PmPass1 = 12m; r[0].PmSieveResi1 = 88m;
            r[0].PmPass2 = 13m; r[0].PmSieveResi2 = 87m;
            r[1].PmPass1 = 20m; r[1].PmSieveResi1 = 80m;
            // 12*100/(12+88) = 12, 13 -> mean 12.5 -> 13; second fraction 20; Crush = max = 20
            Assert.Equal(12m, r[0].PCrush1);
            // The mean of 12 and 13 is 12.5, which rounds to 13, so whole-number rounding also
            // goes half away from zero.
            Assert.Equal(13m, r[0].PAvgCrush);
            // Row 1 has only one run, and that single value of 20 is taken as its average.
            Assert.Equal(20m, r[1].PAvgCrush);
            // Crush is the largest row average, not the mean of the rows: max(13, 20) = 20.
            Assert.Equal(20m, e.Crush);
        }

        [Fact]
        public void Test020401_WashLossRowsAveraged()
        {
            var e = B(new Test020401Entry());
            var r = Rows<Test020401DetailEntry>(2);
            e.DataList = r;
            r[0].mSmpl1 = 200m; r[0].mSmpl2 = 300m; r[0].mAfter = 480m;
            // Row 1 fills mSmpl1 and mSmpl3 but leaves mSmpl2 unset. Its loss of (500-485)*100/500
            // = 3.0 shows that the before-mass is still 500, so an unset part adds nothing.
            r[1].mSmpl1 = 250m; r[1].mSmpl3 = 250m; r[1].mAfter = 485m;
            // before 500.0; (500-480)*100/500 = 4.0 and 3.0 -> 3.5
            Assert.Equal(500m, r[0].mBefore);
            Assert.Equal(4.0m, r[0].LossRate);
            Assert.Equal(3.5m, e.AvgLossRate);
            // Editing one row's after-mass recomputes the entry average, so row edits have to
            // reach the entry.
            r[1].mAfter = 495m;
            // 1.0 vs 4.0 differ by more than 2: no average
            Assert.Null(e.AvgLossRate);
            Assert.Equal("两次结果差值>2%，请重新试验！", e.OverProofInfo);
        }

        [Fact]
        public void Test020501_PolishedStoneValueFromSampleAndReference()
        {
            // The two callbacks belong to the two tables and are both no-ops.
            var e = B(new Test020501Entry(() => { }, () => { }));
            // Four rows are added to each table: AddNewRow fills DetailEntry and AddNewRow2 fills
            // DetailEntry2.
            for (int i = 0; i < 4; i++)
            {
                e.AddNewRow();
                e.AddNewRow2();
            }
            decimal[][] s = { new[] { 47m, 48, 49, 48, 48 }, new[] { 48m, 49, 50, 49, 49 }, new[] { 47m, 47, 48, 48, 50 }, new[] { 49m, 49, 49, 49, 49 } };
            for (int i = 0; i < 4; i++)
            {
                var a = B(e.DetailEntry[i]);
                var b = B(e.DetailEntry2[i]);
                a.PPolish1 = s[i][0]; a.PPolish2 = s[i][1]; a.PPolish3 = s[i][2]; a.PPolish4 = s[i][3]; a.PPolish5 = s[i][4];
                // Each reference reading is the sample reading plus 8, so the reference average is
                // 48.5 + 8 = 56.5.
                b.PPolish1 = s[i][0] + 8; b.PPolish2 = s[i][1] + 8; b.PPolish3 = s[i][2] + 8; b.PPolish4 = s[i][3] + 8; b.PPolish5 = s[i][4] + 8;
            }
            // rows 48.0, 49.0, 48.0, 49.0 -> PSVbra 48.5; reference 56.5; PSV = 56.5 + 49 - 48.5 = 57
            Assert.Equal(49.0m, e.DetailEntry[1].PAvgPolish);
            Assert.Equal(48.5m, e.PPSVbra);
            Assert.Equal(56.5m, e.PPSVra);
            Assert.Equal(57m, e.PPSV);
            // Raising one reading pushes row 0's spread past the limit. The clearing then carries
            // through from the row average to PSV.
            e.DetailEntry[0].PPolish1 = 52m;
            // spread 52-48 = 4 > 3: the row average and PSVbra clear
            Assert.Null(e.DetailEntry[0].PAvgPolish);
            Assert.Null(e.PPSV);
        }

        [Fact]
        public void Test020601_ClayContentAveragedWithinHalfPercent()
        {
            var e = B(new Test020601Entry());
            var r = Rows<Test020601DetailEntry>(2);
            e.DataList = r;
            // The second run is (500-488)*100/500 = 2.4.
            r[0].mBefore1 = 500m; r[0].mAfter1 = 490m; r[0].mBefore2 = 500m; r[0].mAfter2 = 488m;
            // (500-490)*100/500 = 2.0, 2.4 -> 2.2
            Assert.Equal(2.0m, r[0].MudCont1);
            Assert.Equal(2.2m, r[0].AvgMudCont);
            r[1].mBefore1 = 500m; r[1].mAfter1 = 495m; r[1].mBefore2 = 500m; r[1].mAfter2 = 492m;
            // 1.0 and 1.6 differ by 0.6 > 0.5: no average, message reaches the entry
            Assert.Null(r[1].AvgMudCont);
            Assert.Equal("两次实验结果之差>0.5%，请重新试验！", e.OverProofInfo);
            // editing the first row, still within 0.5, keeps the second row's warning
            r[0].mAfter2 = 489m;
            Assert.Equal("两次实验结果之差>0.5%，请重新试验！", e.OverProofInfo);
        }

        [Fact]
        public void Test020701_SandEquivalentAndMoisture()
        {
            var e = B(new Test020701Entry());
            // Each run has the empty container, the container with the wet sample and the
            // container with the dried sample.
            e.mContainer1 = 20m; e.mSmplContainer1 = 130m; e.mDrySmplContainer1 = 120m;
            e.mContainer2 = 20m; e.mSmplContainer2 = 125m; e.mDrySmplContainer2 = 120m;
            e.hFlocSedi1 = 100m; e.hAggrSedi1 = 85m;
            e.hFlocSedi2 = 100m; e.hAggrSedi2 = 86m;
            // w1 = (130-120)*100/(120-20) = 10.0, wet 120*110/100 = 132.0; w2 = 5.0; mean 7.5
            Assert.Equal(10.0m, e.w1);
            Assert.Equal(132.0m, e.mWetSmpl1);
            // w2 = (125-120)*100/(120-20) = 5.0, so the mean is (10.0 + 5.0)/2.
            Assert.Equal(7.5m, e.wAvg);
            // 85*100/100 = 85, 86 -> 85.5 -> 86
            Assert.Equal(85m, e.SandEqui1);
            // A mean of 85.5 gives 86, again rounding half away from zero.
            Assert.Equal(86m, e.AvgSandEqui);
        }

        // Water at 20 °C: density 0.99820, temperature correction 0.005 (CorrectCache010102).
        [Fact]
        public void Test020801_BasketDensitiesAndAbsorption()
        {
            bool? mode = null;
            // The third callback receives the new round-mode value. Capturing it in mode lets the
            // fact check what setting PRoundMode reports.
            var e = new Test020801Entry(() => { }, () => { }, m => mode = m);
            // Before any row exists, OverProofInfo is the empty string, not null.
            Assert.Equal("", e.OverProofInfo);
            e.AddNewRow();
            var r = e.DetailEntry[0];
            r.PTwater1 = 20m; r.PmAggrDry1 = 1000m; r.PmAggrSurfDry1 = 1010m; r.PmAggrInWater1 = 630m;
            r.PTwater2 = 20m; r.PmAggrDry2 = 1000m; r.PmAggrSurfDry2 = 1012m; r.PmAggrInWater2 = 632m;
            // apparent 1000/(1000-630) = 2.703, 1000/368 = 2.717 -> 2.710; bulk 1000/380 = 2.632
            // surface-dry 1010/380 = 2.658; absorption 10*100/1000 = 1.00, 1.20 -> 1.10
            Assert.Equal(2.703m, r.PdAprtRelative1);
            // The apparent relative average is the mean of 2.703 and 2.717, which is 2.710.
            Assert.Equal(2.710m, r.PdAprtRelativeAvg);
            Assert.Equal(2.658m, r.PdSurfDryRelative1);
            Assert.Equal(2.632m, r.PdBulkRelativeAvg);
            Assert.Equal(1.10m, r.PAvgWaterAbsoRate);
            // 2.703*0.99820 = 2.698, 2.717*0.99820 = 2.712 -> 2.705
            Assert.Equal(2.698m, r.PdAprt1);
            Assert.Equal(2.705m, r.PdAprtAvg);
            // Switching the mode recalculates the row that already exists, without entering the
            // data again.
            e.PRoundMode = true;
            // with the mode on the correction is subtracted: 2.717 - 0.005 = 2.712, 2.632 - 0.005 = 2.627
            Assert.Equal(true, mode);
            Assert.Equal(2.712m, r.PdAprt2);
            Assert.Equal(2.627m, r.PdBulkAvg);
        }

        [Fact]
        public void Test020802_ConeDensitiesAndMoisture()
        {
            // The third callback would report the mode and is ignored here.
            var e = new Test020802Entry(() => { }, () => { }, m => { });
            e.AddNewRow();
            var r = e.DetailEntry[0];
            // Only run 1 has a wet mass, so Pw1 is the only moisture value asserted.
            r.PTwater1 = 20m; r.PmAggrDry1 = 495m; r.PmAggrSurfDry1 = 500m; r.PmWaterBottleGlass1 = 700m; r.PmWaterBottleGlassSmpl1 = 1011m; r.PmAggrWet1 = 510m;
            r.PTwater2 = 20m; r.PmAggrDry2 = 496m; r.PmAggrSurfDry2 = 500m; r.PmWaterBottleGlass2 = 700m; r.PmWaterBottleGlassSmpl2 = 1012m;
            // apparent 495/(495+700-1011) = 2.690, 496/184 = 2.696 -> 2.693; bulk 496/188 = 2.638
            Assert.Equal(2.693m, r.PdAprtRelativeAvg);
            // The bulk denominator uses the surface-dry mass, 500+700-1012 = 188, in place of the
            // dry mass.
            Assert.Equal(2.638m, r.PdBulkRelative2);
            // 2.690*0.99820 = 2.685, 2.696*0.99820 = 2.691 -> 2.688
            Assert.Equal(2.685m, r.PdAprt1);
            Assert.Equal(2.688m, r.PdAprtAvg);
            // absorption on dry mass 5*100/495 = 1.0, 4*100/496 = 0.8 -> 0.9; moisture 15*100/495 = 3.0
            Assert.Equal(0.9m, r.PAvgWaterAbsoRate);
            Assert.Equal(3.0m, r.Pw1);
            // The flag moves the absorption base from the dry mass to the surface-dry mass, and
            // the existing row recomputes.
            e.PWaterAbsoRateMode = true;
            // on surface-dry mass: 5*100/500 = 1.0
            Assert.Equal(1.0m, r.PWaterAbsoRate1);
        }

        [Fact]
        public void Test020803_FlaskDensitiesLessTemperatureCorrection()
        {
            var e = new Test020803Entry(() => { }, () => { });
            Assert.Equal("", e.OverProofInfo);
            e.AddNewRow();
            var r = e.DetailEntry[0];
            r.PTwater1 = 20m; r.PmDrySmpl1 = 300m; r.PmSmpl1 = 303m; r.PmWaterBottle1 = 700m; r.PmSmplWaterBottle1 = 888m;
            r.PTwater2 = 20m; r.PmDrySmpl2 = 300m; r.PmSmpl2 = 303.3m; r.PmWaterBottle2 = 700m; r.PmSmplWaterBottle2 = 888m;
            // apparent 300/(300+700-888) = 2.679 both; bulk 300/115 = 2.609, 300/115.3 = 2.602 -> 2.6055 -> 2.606
            Assert.Equal(0.005m, r.PCoefCorrect1);
            // Both runs give 300/(300+700-888) = 300/112 = 2.679.
            Assert.Equal(2.679m, r.PdAprtRelativeAvg);
            Assert.Equal(2.606m, r.PdBulkRelativeAvg);
            // 2.679 - 0.005 = 2.674
            Assert.Equal(2.674m, r.PdAprt1);
            // absorption 3*100/300 = 1.00, 3.3*100/300 = 1.10; on the saturated mass 3*100/303 = 0.99
            Assert.Equal(1.10m, r.PWaterAbsoRate2);
            Assert.Equal(0.99m, r.PDryWaterAbsoRate1);
        }

        [Fact]
        public void Test020804_ApparentDensityTwoRowsAndSpread()
        {
            var e = new Test020804Entry(() => { }, () => { }, m => { });
            e.AddNewRow();
            e.AddNewRow();
            var r = e.DetailEntry[0];
            r.PTwater1 = 20m; r.PmDrySmpl1 = 300m; r.PmWaterBottle1 = 700m; r.PmWaterBottleSmpl1 = 888m;
            // For run 2, 301+700-889 = 112, and 301/112 = 2.6875 rounds half up to 2.688.
            r.PTwater2 = 20m; r.PmDrySmpl2 = 301m; r.PmWaterBottle2 = 700m; r.PmWaterBottleSmpl2 = 889m;
            // 300/112 = 2.679, 301/112 = 2.6875 -> 2.688; *0.99820 -> 2.674, 2.683 -> 2.6785 -> 2.679
            Assert.Equal(2.688m, r.PdAprtRelative2);
            Assert.Equal(2.674m, r.PdAprt1);
            Assert.Equal(2.679m, r.PdAprtAvg);
            // The second row's two runs are compared with each other. Run 1 matches the first
            // row's run 1, while run 2 is 111 in the denominator.
            var r2 = e.DetailEntry[1];
            r2.PTwater1 = 20m; r2.PmDrySmpl1 = 300m; r2.PmWaterBottle1 = 700m; r2.PmWaterBottleSmpl1 = 888m;
            r2.PTwater2 = 20m; r2.PmDrySmpl2 = 300m; r2.PmWaterBottle2 = 700m; r2.PmWaterBottleSmpl2 = 889m;
            // 300/111 = 2.703 -> 2.698 vs 2.674: 0.024 > 0.01, no average, message reaches the entry
            Assert.Null(r2.PdAprtAvg);
            Assert.Equal("两次表观密度试验结果差值＞0.01，请重新试验！", e.OverProofInfo);
        }

        [Fact]
        public void Test020805_BulkDensitiesAndVoids()
        {
            var e = B(new Test020805Entry());
            var tube = B(new Test020805DetailEntry_1());
            var d1 = B(new Test020805DetailEntry_2());
            var d2 = B(new Test020805DetailEntry_3());
            var d3 = B(new Test020805DetailEntry_4());
            var exp = B(new Test020805DetailEntry_5());
            // Each of the five tables gets a one-row list of an already bound row.
            e.TubeList = new List<Test020805DetailEntry_1> { tube };
            e.D1List = new List<Test020805DetailEntry_2> { d1 };
            e.D2List = new List<Test020805DetailEntry_3> { d2 };
            e.D3List = new List<Test020805DetailEntry_4> { d3 };
            e.ExpList = new List<Test020805DetailEntry_5> { exp };
            // The tube volume is the water mass divided by the water density at 20 °C.
            tube.T1 = 20m; tube.mTube1 = 2m; tube.mTubeWater1 = 12m;
            tube.T2 = 20m; tube.mTube2 = 2m; tube.mTubeWater2 = 12.1m;
            // (12-2)/0.99820 = 10.0, 10.1/0.99820 = 10.1 -> 10.05 -> 10.1
            Assert.Equal(10.0m, tube.Vtube1);
            // (10.0 + 10.1)/2 = 10.05, which rounds to 10.1.
            Assert.Equal(10.1m, e.VtubeAvg);
            // The density rows take Vtube as entered rather than from the tube table, so each of
            // d1 to d3 sets its own volume of 10.
            d1.mTube1 = 2m; d1.Vtube1 = 10m; d1.mTubeSmpl1 = 17m; d1.mTube2 = 2m; d1.Vtube2 = 10m; d1.mTubeSmpl2 = 17.2m;
            d2.mTube1 = 2m; d2.Vtube1 = 10m; d2.mTubeSmpl1 = 18m; d2.mTube2 = 2m; d2.Vtube2 = 10m; d2.mTubeSmpl2 = 18.2m;
            d3.mTube1 = 2m; d3.Vtube1 = 10m; d3.mTubeSmpl1 = 18.5m; d3.mTube2 = 2m; d3.Vtube2 = 10m; d3.mTubeSmpl2 = 18.7m;
            // 15/10 = 1.50, 1.52 -> 1.51; 1.60, 1.62 -> 1.61; 1.65, 1.67 -> 1.66
            Assert.Equal(1.51m, e.dAvg1);
            // The three tables give (17-2)/10, (18-2)/10 and (18.5-2)/10 for run 1.
            Assert.Equal(1.61m, e.dAvg2);
            Assert.Equal(1.66m, e.dAvg3);
            // Going by the expected numbers, the vibrated voids pair dAvg2 with the apparent
            // density and the tamped voids pair dAvg3 with the bulk density.
            exp.dAprt1 = 2.70m; exp.dAprt2 = 2.70m; exp.dBulk1 = 2.65m; exp.dBulk2 = 2.65m;
            // (1 - 1.61/2.70)*100 = 40.4; (1 - 1.66/2.65)*100 = 37.4
            Assert.Equal(40.4m, e.VvVibrateAvg);
            Assert.Equal(37.4m, e.VvTampAvg);
        }

        [Fact]
        public void Test020806_LooseAndCompactedDensityAndVoids()
        {
            var e = B(new Test020806Entry());
            var tube = B(new Test020806DetailEntry_1());
            var d = B(new Test020806DetailEntry_2());
            var vv = B(new Test020806DetailEntry_3());
            e.TubeList = new List<Test020806DetailEntry_1> { tube };
            e.DList = new List<Test020806DetailEntry_2> { d };
            e.VvList = new List<Test020806DetailEntry_3> { vv };
            // No temperature is set, and the expected volumes equal the water masses 1200-200 and
            // 1201-200.
            tube.mTubeGlass1 = 200m; tube.mTubeGlassWater1 = 1200m; tube.mTubeGlass2 = 200m; tube.mTubeGlassWater2 = 1201m;
            // 1000.0, 1001.0 -> 1000.5
            Assert.Equal(1000.5m, e.VtubeAvg);
            // Each run gives the tube, its volume and the tube with loose and with compacted sand,
            // so the densities are (mass - 500)/1000.
            d.mTube1 = 500m; d.Vtube1 = 1000m; d.mTubeStackSand1 = 2000m; d.mTubeCompSand1 = 2200m;
            d.mTube2 = 500m; d.Vtube2 = 1000m; d.mTubeStackSand2 = 2010m; d.mTubeCompSand2 = 2210m;
            // 1500/1000 = 1.500, 1.510 -> 1.505; 1.700, 1.710 -> 1.705
            Assert.Equal(1.505m, e.dStackAvg);
            Assert.Equal(1.705m, e.dCompAvg);
            // The apparent density is the same for both runs, so both void ratios divide by 2.65.
            vv.dAprtSand1 = 2.65m; vv.dAprtSand2 = 2.65m;
            // (1 - 1.505/2.65)*100 = 43.2; (1 - 1.705/2.65)*100 = 35.7
            Assert.Equal(43.2m, e.VvStackAvg);
            Assert.Equal(35.7m, e.VvCompAvg);
        }

        [Fact]
        public void Test020901_AbrasionLossWeightedByMass()
        {
            // None of these rows goes through B, yet loss and total are still expected, so these
            // rows recalculate without a subscriber.
            var e = new Test020901Entry(() => { });
            e.AddNewRow();
            e.AddNewRow();
            e.DetailEntry[0].PmBefroe = 5000m; e.DetailEntry[0].PmAfter = 4000m;
            e.DetailEntry[1].PmBefroe = 2500m; e.DetailEntry[1].PmAfter = 2200m;
            // loss 1000 -> 20 %, 300 -> 12 %; (5000*20 + 2500*12)/7500 = 17.3 -> 17
            Assert.Equal(1000m, e.DetailEntry[0].PmLoss);
            Assert.Equal(12m, e.DetailEntry[1].PLossRate);
            // (100000 + 30000)/7500 = 17.33, which rounds to a whole 17.
            Assert.Equal(17m, e.TotalLossRate);
            // the sheet holds six rows
            for (int i = 0; i < 6; i++) e.AddNewRow();
            // There are eight AddNewRow calls in all, but Count stays at 6, so AddNewRow stops
            // adding once six rows exist.
            Assert.Equal(6, e.DetailEntry.Count);
        }

        [Fact]
        public void Test020902_SecondVariantLossWeightedByMass()
        {
            var e = new Test020902Entry(() => { });
            e.AddNewRow();
            e.AddNewRow();
            e.DetailEntry[0].PmBefroe = 5000m; e.DetailEntry[0].PmAfter = 4100m;
            e.DetailEntry[1].PmBefroe = 5000m; e.DetailEntry[1].PmAfter = 4300m;
            // 900*100/5000 = 18, 14; (5000*18 + 5000*14)/10000 = 16
            Assert.Equal(18m, e.DetailEntry[0].PLossRate);
            // (90000 + 70000)/10000 = 16 exactly.
            Assert.Equal(16m, e.TotalLossRate);
        }

        [Fact]
        public void Test021101_ClayLumpsFromSummedCylinders()
        {
            // The rows are not bound; the entry's summed masses are still expected to follow each
            // row edit.
            var e = new Test021101Entry(() => { });
            e.AddNewRow();
            e.AddNewRow();
            e.DetailEntry[0].PmBefore = 1000m; e.DetailEntry[0].PmAfter = 995m;
            e.DetailEntry[1].PmBefore = 1500m; e.DetailEntry[1].PmAfter = 1496m;
            // sums 2500.0 and 2491.0; (2500-2491)*100/2500 = 0.36 -> 0.4
            Assert.Equal(2500m, e.PmBefore);
            Assert.Equal(2491m, e.PmAfter);
            // 0.36 rounds to one decimal place, giving 0.4.
            Assert.Equal(0.4m, e.PGrainCont);
        }

        [Fact]
        public void Test021201_AngularityMethodsAAndB()
        {
            int changed = 0;
            // The second callback counts changes of the test method.
            var e = new Test021201Entry(() => { }, () => changed++);
            e.AddNewRow();
            e.AddNewRow();
            var a = e.DetailEntry.Select(B).ToList();
            // The water volume is 250-50 = 200, and the aggregate masses are 350-50 = 300 and
            // 360-50 = 310.
            a[0].PmContainer = 50m; a[0].PmContainerWater = 250m; a[0].PmContaineAggr = 350m; a[0].PdBulkRelative = 2.5m;
            a[1].PmContainer = 50m; a[1].PmContainerWater = 250m; a[1].PmContaineAggr = 360m; a[1].PdBulkRelative = 2.5m;
            // loose 300/200 = 1.5 -> (1 - 1.5/2.5)*100 = 40.0; 310/200 = 1.55 -> 1.6 -> 36.0; mean 38.0
            Assert.Equal(40.0m, a[0].PAngularity);
            // The loose density is rounded to 1.6 before the angularity uses it: (1 - 1.6/2.5)*100
            // = 36.0.
            Assert.Equal(1.6m, a[1].PdLooseRelative);
            Assert.Equal(38.0m, e.AvgAngularity);
            // The entry average is also written onto each row, so the row and the entry show the
            // same value.
            Assert.Equal(38.0m, a[1].AvgAngularity);
            // Switching to method B makes AvgAngularity the mean of the flow times in DetailEntry2
            // instead of the method-A rows.
            e.TestMethod = true;
            e.AddNewRow2();
            e.AddNewRow2();
            e.DetailEntry2[0].PtSmplAll = 30m;
            e.DetailEntry2[1].PtSmplAll = 31m;
            // method B: mean flow time (30 + 31)/2 = 30.5
            Assert.Equal(1, changed);
            // The counter reads 1 and only one flag change happened, so neither adding rows nor
            // setting times fires that callback.
            Assert.Equal(30.5m, e.AvgAngularity);
        }

        [Fact]
        public void Test021201_ClearedRowKeepsItsSerial()
        {
            var e = new Test021201Entry(() => { }, () => { });
            e.AddNewRow();
            e.AddNewRow2();
            // SetDetailNull clears a row's measurements but keeps its TestSerial, which counts
            // rows from 1 in each table.
            e.DetailEntry[0].SetDetailNull();
            e.DetailEntry2[0].SetDetailNull();
            Assert.Equal(1, e.DetailEntry[0].TestSerial);
            Assert.Equal(1, e.DetailEntry2[0].TestSerial);
        }

        [Fact]
        public void Test021401_ClayContentAndClayLumps()
        {
            // The two tables hold the clay-content rows (DetailEntry) and the clay-lump rows
            // (DetailEntry2).
            var e = new Test021401Entry(() => { }, () => { });
            e.AddNewRow();
            e.AddNewRow2();
            var c = B(e.DetailEntry[0]);
            var l = B(e.DetailEntry2[0]);
            c.PmBefore1 = 500m; c.PmAfter1 = 490m; c.PmBefore2 = 500m; c.PmAfter2 = 489m;
            // (500-490)*100/500 = 2.0, 2.2 -> 2.1
            Assert.Equal(2.1m, c.PAvgMudGrainCont);
            // Lump content is the lost mass * 100 / PmSieveResi: 1*100/200 = 0.5 and 0.8*100/200 =
            // 0.4.
            l.PmSieveResi1 = 200m; l.PmDry1 = 199m; l.PmSieveResi2 = 200m; l.PmDry2 = 199.2m;
            // 1*100/200 = 0.5, 0.4 -> 0.45 -> 0.5
            Assert.Equal(0.5m, l.PAvgMudBlockCont);
            // Run 2 becomes 0.4*100/200 = 0.2.
            l.PmDry2 = 199.6m;
            // 0.5 vs 0.2 differ by more than 0.1
            Assert.Null(l.PAvgMudBlockCont);
            Assert.Equal("两次泥块含量结果超差，请重新试验！", e.OverProofInfo);
        }

        [Fact]
        public void Test021402_ClayLumpsTwoRows()
        {
            var e = new Test021402Entry(() => { }, () => { });
            e.AddNewRow();
            e.AddNewRow();
            var r = e.DetailEntry.Select(B).ToList();
            r[0].PmBefore1 = 200m; r[0].PmAfter1 = 192m; r[0].PmBefore2 = 200m; r[0].PmAfter2 = 191.5m;
            // 8*100/200 = 4.0, 4.3 -> 4.15 -> 4.2
            Assert.Equal(4.2m, r[0].PAvgMudBlockCont);
            // Run 2 is 9*100/200 = 4.5.
            r[1].PmBefore1 = 200m; r[1].PmAfter1 = 192m; r[1].PmBefore2 = 200m; r[1].PmAfter2 = 191m;
            // 4.0 and 4.5 differ by 0.5 > 0.4
            Assert.Null(r[1].PAvgMudBlockCont);
            Assert.Equal("两次试验结果之差＞0.4%，请重新试验！", e.OverProofInfo);
        }

        [Fact]
        public void Test021601_MethyleneBlueValueAndQuickTest()
        {
            var e = new Test021601Entry(() => { });
            e.AddNewRow();
            var r = B(e.DetailEntry[0]);
            // The value is PVSmpl * 10 / PmSmpl; 1.25 rounds to 1.3.
            r.PmSmpl = 200m; r.PVSmpl = 25m;
            // 25*10/200 = 1.25 -> 1.3
            Assert.Equal(1.3m, r.PMethyleneBlue);
            // The quick result follows the halo answer string alone: one answer gives the pass
            // text and the other gives the fail text.
            r.PisChromaticHalo = "是";
            Assert.Equal("合格", r.PMBFastResult);
            r.PisChromaticHalo = "否";
            Assert.Equal("不合格", r.PMBFastResult);
        }

        [Fact]
        public void Test021801_ImpactValueAveraged()
        {
            // This entry takes no constructor callbacks.
            var e = new Test021801Entry();
            e.AddNewRow();
            var r = B(e.DetailEntry[0]);
            r.PmSmpl1 = 300m; r.PmSmplAfter1 = 60m; r.PmSmpl2 = 300m; r.PmSmplAfter2 = 63m;
            // 60*100/300 = 20.0, 21.0 -> 20.5
            Assert.Equal(20.0m, r.PPctImpact1);
            Assert.Equal(20.5m, r.PAvgPctImpact);
        }

        [Fact]
        public void Test021901_ParticleClassContentOverTwoRows()
        {
            var e = B(new Test021901Entry(() => { }, () => { }));
            e.AddNewRow();
            e.AddNewRow();
            var r = e.DetailEntry.Select(B).ToList();
            // Each run splits its mass into satisfying, undetermined and not-satisfying parts, and
            // half of the undetermined part counts toward the content.
            r[0].PmSatisfy1 = 60m; r[0].PmCantJustify1 = 20m; r[0].PmNotSatisfy1 = 20m;
            r[0].PmSatisfy2 = 56m; r[0].PmCantJustify2 = 30m; r[0].PmNotSatisfy2 = 14m;
            r[1].PmSatisfy1 = 50m; r[1].PmCantJustify1 = 20m; r[1].PmNotSatisfy1 = 30m;
            r[1].PmSatisfy2 = 52m; r[1].PmCantJustify2 = 20m; r[1].PmNotSatisfy2 = 28m;
            // (60 + 20/2)*100/100 = 70.00, (56 + 15) = 71.00 -> 70.50; 60.00, 62.00 -> 61.00; (70.50 + 61.00)/2 = 65.75
            Assert.Equal(70.00m, r[0].PGravelCont1);
            Assert.Equal(70.50m, r[0].PAvgGravelCont);
            // The entry value is the mean of the row averages, kept to two decimal places.
            Assert.Equal(65.75m, e.PAvgGravelCont);
        }

        [Fact]
        public void Test021901_OneRowGivesTheAverage()
        {
            var e = B(new Test021901Entry(() => { }, () => { }));
            e.AddNewRow();
            var r = B(e.DetailEntry[0]);
            // Run 2 is left empty, and the single run still gives both the row value and the entry
            // average.
            r.PmSatisfy1 = 60m; r.PmCantJustify1 = 20m; r.PmNotSatisfy1 = 20m;
            // (60 + 20/2)*100/100 = 70.00, the only row
            Assert.Equal(70.00m, e.PAvgGravelCont);
        }

        [Fact]
        public void Test020501_FirstRowWaitsForTheOthers()
        {
            var e = B(new Test020501Entry(() => { }, () => { }));
            e.AddNewRow();
            var a = B(e.DetailEntry[0]);
            a.PPolish1 = 47m; a.PPolish2 = 48m; a.PPolish3 = 49m; a.PPolish4 = 48m; a.PPolish5 = 48m;
            Assert.Equal(48.0m, a.PAvgPolish);
            Assert.Null(e.PPSVbra);
        }

        [Fact]
        public void Test022001_AdsorptionRatioAveraged()
        {
            var e = new Test022001Entry();
            e.AddNewRow();
            e.AddNewRow();
            // These rows come from DetailList rather than DetailEntry.
            var r = e.DetailList.Select(B).ToList();
            r[0].PConcStd1 = 1.00m; r[0].PConcAfterAggr1 = 0.80m; r[0].PConcAfterCaCO3_1 = 0.60m;
            r[0].PConcStd2 = 1.00m; r[0].PConcAfterAggr2 = 0.79m; r[0].PConcAfterCaCO3_2 = 0.60m;
            // (1.00-0.80)/(1.00-0.60) = 0.50, 0.21/0.40 = 0.525 -> 0.53; mean 0.515 -> 0.52
            Assert.Equal(0.50m, r[0].PAlka1);
            // The mean is taken over the rounded runs 0.50 and 0.53.
            Assert.Equal(0.52m, r[0].PAvgAlka);
            // Row 1 has only run 1, so its average is that run's value.
            r[1].PConcStd1 = 1.00m; r[1].PConcAfterAggr1 = 0.70m; r[1].PConcAfterCaCO3_1 = 0.50m;
            // 0.30/0.50 = 0.60
            Assert.Equal(0.60m, r[1].PAvgAlka);
        }

        [Fact]
        public void Test022101_HarmfulSubstances()
        {
            string msg = null;
            var e = new Test022101Entry(() => { });
            // Each of the four tables (DetailList1 to DetailList4) gets one row.
            e.AddNewRow1(); e.AddNewRow2(); e.AddNewRow3(); e.AddNewRow4();
            var o = B(e.DetailList1[0]);
            // Run 1, marked lighter, passes on its own. Run 2, marked darker, passes only when
            // both strength-ratio answers are the at-least-95% text.
            o.PColorCompare1 = "浅";
            o.PColorCompare2 = "深"; o.PStrthRatio7_2 = "不低于95%"; o.PStrthRatio28_2 = "不低于95%";
            // lighter than the standard passes; darker passes only with both strength ratios at least 95 %
            Assert.Equal("合格", o.PAvgOrganicCont);
            // A single ratio below 95% is enough to turn the result into a fail.
            o.PStrthRatio28_2 = "低于95%";
            Assert.Equal("不合格", o.PAvgOrganicCont);
            var m = B(e.DetailList2[0]);
            m.PmDrySmpl1 = 20m; m.PmMica1 = 0.3m; m.PmDrySmpl2 = 20m; m.PmMica2 = 0.32m;
            // 0.3*100/20 = 1.5, 1.6 -> 1.55 -> 1.6
            Assert.Equal(1.6m, m.PAvgMicaCont);
            var l = B(e.DetailList3[0]);
            l.PmSmpl1 = 100m; l.PmBeaker1 = 50m; l.PmLightSubsBeaker1 = 50.5m;
            l.PmSmpl2 = 100m; l.PmBeaker2 = 50m; l.PmLightSubsBeaker2 = 50.7m;
            // 0.5*100/100 = 0.5, 0.7 -> 0.6
            Assert.Equal(0.6m, l.PAvgLightSubsCont);
            var s = B(e.DetailList4[0]);
            s.PmCruc1 = 20m; s.PmCrucAsh1 = 20.2m; s.PmCruc2 = 20m; s.PmCrucAsh2 = 20.22m;
            // 0.2*0.343*100/40 = 0.17150 -> 0.17, 0.18865 -> 0.19; mean 0.18
            Assert.Equal(0.17m, s.PSO3Cont1);
            Assert.Equal(0.18m, s.PAvgSO3Cont);
            // Run 2 becomes 0.4*0.343*100/40 = 0.343, which rounds to 0.34.
            s.PmCrucAsh2 = 20.4m;
            // 0.34 - 0.17 > 0.15: no average, message reaches the entry
            Assert.Null(s.PAvgSO3Cont);
            Assert.Equal("两次试验结果之差＞0.15%，请重新试验！", e.OverProofInfo);
        }

        [Fact]
        public void Test022201_SwellRateFromDensitiesAndMoisture()
        {
            var e = new Test022201Entry();
            // Two loose-density tables and one moisture table each get a row.
            e.AddNewRow1(); e.AddNewRow2(); e.AddNewRow3();
            var d1 = B(e.DetailList1[0]);
            var d2 = B(e.DetailList2[0]);
            var w = B(e.DetailList3[0]);
            d1.PmTube1 = 500m; d1.PVtube1 = 1000m; d1.PmTubeStackSand1 = 2100m;
            d1.PmTube2 = 500m; d1.PVtube2 = 1000m; d1.PmTubeStackSand2 = 2110m;
            d2.PmTube1 = 500m; d2.PVtube1 = 1000m; d2.PmTubeStackSand1 = 1900m;
            d2.PmTube2 = 500m; d2.PVtube2 = 1000m; d2.PmTubeStackSand2 = 1910m;
            w.PmContainer1 = 20m; w.PmNotDrySmplContainer1 = 130m; w.PmDrySmplContainer1 = 120m;
            w.PmContainer2 = 20m; w.PmNotDrySmplContainer2 = 131m; w.PmDrySmplContainer2 = 120m;
            // d 1.600/1.610 and 1.400/1.410, w 10.0/11.0
            // 1.600*110/1.400 - 100 = 25.7 -> 26; 1.610*111/1.410 - 100 = 26.7 -> 27; mean 26.5 -> 27
            Assert.Equal(10.0m, w.Pw1);
            Assert.Equal(26m, e.PExpaRate1);
            Assert.Equal(27m, e.PExpaRate2);
            // The mean is taken over the rounded whole rates, (26 + 27)/2 = 26.5, and not over
            // 25.7 and 26.7, which would give 26.
            Assert.Equal(27m, e.PAvgExpaRate);
        }

        [Fact]
        public void Test022301_LinearAndVolumetricExpansion()
        {
            var e = new Test022301Entry();
            e.AddNewRow1();
            e.AddNewRow2();
            var l = B(e.DetailList1[0]);
            l.PLinit1 = 10m; l.PLfinal1 = 10.25m;
            l.PLinit2 = 10m; l.PLfinal2 = 10.3m;
            // The expected rates divide the length change by 125, not by PLinit: 0.25*100/125 =
            // 0.20.
            l.PLinit3 = 10m; l.PLfinal3 = 10.2m;
            // 0.25*100/125 = 0.20, 0.24, 0.16 -> 0.20
            Assert.Equal(0.24m, l.PExpaRate2);
            Assert.Equal(0.20m, l.PAvgExpaRate);
            var v = B(e.DetailList2[0]);
            v.PVbefore1 = 100m; v.PVafter1 = 102m;
            v.PVbefore2 = 100m; v.PVafter2 = 103m;
            v.PVbefore3 = 100m; v.PVafter3 = 101.5m;
            // 2.00, 3.00, 1.50 -> 6.5/3 = 2.17
            Assert.Equal(2.17m, v.PAvgExpaRate);
            // a zero before-volume gives no rate: (3.00 + 1.50)/2 = 2.25
            v.PVbefore1 = 0m;
            Assert.Null(v.PExpaRate1);
            // The average then uses only the runs that have a rate.
            Assert.Equal(2.25m, v.PAvgExpaRate);
        }

        [Fact]
        public void Test020101_WashingMethodTakesWashedMassAsBase()
        {
            var e = B(new Test020101Entry());
            var rows = Rows<Test020101DetailEntry>(7);
            string[] size = { "4.75", "2.36", "筛底", "筛分后总量(g)", "损耗(g)", "损耗率(%)", "损耗后总量(g)" };
            for (int i = 0; i < 7; i++) rows[i].SieveHoleSize = size[i];
            e.DataList = rows;
            e.BCalc = true;
            // The washing method makes mBefore1 and mAfter1 the source of mDrySmpl1.
            e.TestMethod = true;
            e.mBefore1 = 520m;
            e.mAfter1 = 500m;
            // the washed mass becomes the dry mass; wash loss (520-500)*100/520 = 3.85
            Assert.Equal(500m, e.mDrySmpl1);
            Assert.Equal(3.85m, e.PassRate1);
            // The total is 497.0, so the loss against the 500 dry mass is 3.0.
            rows[0].mSieveResi = 50m; rows[1].mSieveResi = 200m; rows[2].mSieveResi = 247m;
            // total 497.0, loss 3.0 = 0.6 % > 0.3; base 520 - 3.0 = 517.0; 50*100/517 = 9.7; total 497*100/517 = 96.1
            Assert.Equal(517m, rows[6].mSieveResi);
            // The post-loss total of 517.0 becomes the base for the split residues, in place of
            // the dry mass.
            Assert.Equal(9.7m, rows[0].SubSieveResi);
            Assert.Equal(96.1m, rows[3].SubSieveResi);
            Assert.Equal("损耗率超过0.3%，请重新试验！", e.OverProofInfo);
        }

        [Fact]
        public void Test020102_PromptWithdrawsAverageWhenModuliDiffer()
        {
            var e = B(new Test020102Entry());
            string[] size = { "4.75", "2.36", "1.18", "0.6", "0.3", "0.15", "筛底", "筛分后总量(g)" };
            var rows = Rows<Test020102DetailEntry>(8);
            for (int i = 0; i < 8; i++) rows[i].SieveHoleSize = size[i];
            e.DataList = rows;
            e.BCalc = true;
            // With IsPrompt set, a moduli spread over 0.2 clears AvgFineModulus and sets the
            // message.
            e.IsPrompt = true;
            e.mDrySmpl1 = 500m;
            e.mDrySmpl2 = 500m;
            // Run 2 also sums to 500, so its split residues are mass * 100 / 500.
            decimal[] m1 = { 25, 75, 100, 100, 100, 75, 25 }, m2 = { 10, 40, 100, 100, 120, 100, 30 };
            for (int i = 0; i < 7; i++)
            {
                rows[i].mSieveResi = m1[i];
                rows[i].mSieveResi2 = m2[i];
            }
            // 2.84 and (10+30+50+74+94-5*2)/98 = 2.53 differ by more than 0.2
            Assert.Equal(2.53m, e.FineModulus2);
            Assert.Null(e.AvgFineModulus);
            Assert.Equal("两次试验的细度模数之差大于0.2，请重新试验!", e.OverProofInfo);
        }

        [Fact]
        public void Test020301_AverageSkipsMissingRuns()
        {
            var e = B(new Test020301Entry());
            e.mBefore1 = 3000m; e.mAfter1 = 600m;
            e.mBefore3 = 3000m; e.mAfter3 = 660m;
            // 20.0 and 22.0, run 2 missing -> 21.0
            Assert.Equal(21.0m, e.AvgCrush);
        }

        [Fact]
        public void Test020801_AbsorptionSpreadClearsAverageWithMessage()
        {
            // No water temperatures are set; the absorption rates are still computed from the
            // masses, so the spread check runs.
            var e = new Test020801Entry(() => { }, () => { }, m => { });
            e.AddNewRow();
            var r = e.DetailEntry[0];
            // The absorption rates are 10*100/1000 = 1.00 and 13*100/1000 = 1.30.
            r.PmAggrDry1 = 1000m; r.PmAggrSurfDry1 = 1010m; r.PmAggrInWater1 = 630m;
            r.PmAggrDry2 = 1000m; r.PmAggrSurfDry2 = 1013m; r.PmAggrInWater2 = 632m;
            // 1.00 and 1.30 differ by more than 0.2
            Assert.Null(r.PAvgWaterAbsoRate);
            Assert.Equal("两次吸水率试验结果之差＞0.2%，请重新试验！", e.OverProofInfo);
        }
    }
}
