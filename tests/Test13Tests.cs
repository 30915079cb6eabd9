/*
 * Checks the Test13 entries. They compute values per detail row as inputs arrive, and when
 * AutoAccess, AutoAssess or AutoAssess2 is called, they summarise the rows into a mean, a sample
 * standard deviation and a coefficient of variation. The traced numbers show the deviation divides
 * by n - 1, so for two values S is half their difference times sqrt(2). The coefficient of
 * variation comes from the unrounded mean and deviation, not the displayed ones. Further tests
 * check the order of change notifications, a water-temperature table lookup and group paging in
 * Test130601.
 */
using System.Collections.Generic;
using Entry.TestBase.Test13;
using Xunit;

namespace Entry.Tests
{
    public class Test13Tests
    {
        /// <summary>
        /// Unlike the helpers for Test10 and Test11, this returns nothing, so it can be passed as a
        /// method group to List.ForEach.
        /// </summary>
        private static void Bind(BaseEntry entry)
        {
            entry.PropertyChanged += (s, e) => { };
        }

        [Fact]
        public void Test130101_WideWidthTensileStatistics()
        {
            var entry = new Test130101Entry(() => { }, () => { });
            // DETAIL1_COUNT detail rows are added, while AddNewRow2 adds rows to DetailEntry2,
            // which holds the summary results.
            for (int i = 0; i < Test130101Entry.DETAIL1_COUNT; i++) entry.AddNewRow();
            entry.AddNewRow2();
            entry.AddNewRow2();
            // Only the DetailEntry rows are bound; the summary rows in DetailEntry2 get no
            // handler.
            entry.DetailEntry.ForEach(Bind);
            var a = entry.DetailEntry[0];
            var b = entry.DetailEntry[1];
            // C = 1000 / 50 = 20 per metre; 1.234 * 20 = 24.68 -> 24.7; 1.5 * 20 = 30.0.
            a.PWidth = 50m; a.PMaxLoad = 1.234m;
            b.PWidth = 50m; b.PMaxLoad = 1.5m;
            // 20 / (100 + 2) * 100 = 19.6; 30 / (100 + 0) * 100 = 30.0.
            a.PLength = 100m; a.PPreLoadElon = 2m; a.PMaxLoadElon = 20m;
            b.PLength = 100m; b.PPreLoadElon = 0m; b.PMaxLoadElon = 30m;
            Assert.Equal(24.7m, a.PTensStrth);
            Assert.Equal(19.6m, a.PElonRate);

            // AutoAccess fills the first summary row from the two rows filled in above.
            entry.AutoAccess();
            var g = entry.DetailEntry2[0];
            // mean (24.7 + 30.0) / 2 = 27.35 -> 27.4; S = 2.65 * sqrt(2) = 3.748 -> 3.7;
            // Cv = 3.7477 / 27.35 * 100 = 13.70 -> 13.7.
            Assert.Equal(27.4m, g.AvgTensStrth);
            Assert.Equal(3.7m, g.STensStrth);
            Assert.Equal(13.7m, g.CvTensStrth);
            // mean 24.8; S = 5.2 * sqrt(2) = 7.354 -> 7.4; Cv = 7.354 / 24.8 * 100 = 29.65 -> 29.7.
            Assert.Equal(24.8m, g.AvgElonRate);
            Assert.Equal(7.4m, g.SElonRate);
            Assert.Equal(29.7m, g.CvElonRate);
            // The second summary row receives nothing.
            Assert.Null(entry.DetailEntry2[1].AvgTensStrth);
        }

        [Fact]
        public void Test130102_SeamStrengthAndEfficiency()
        {
            var entry = new Test130102Entry(() => { }, () => { });
            entry.AddNewRow();
            entry.AddNewRow();
            entry.DetailEntry.ForEach(Bind);
            // TensStrth is the reference that the mean seam strength is divided by to give
            // JoinEffi.
            entry.TensStrth = 10m;
            // C = 1 / 0.2 = 5.00, 1.234 * 5.00 = 6.17; C = 1 / 0.25 = 4.00, 1.5 * 4.00 = 6.00.
            entry.DetailEntry[0].PWidth = 0.2m;
            entry.DetailEntry[0].PMaxLoad = 1.234m;
            entry.DetailEntry[1].PWidth = 0.25m;
            entry.DetailEntry[1].PMaxLoad = 1.5m;
            entry.AutoAccess();
            // mean 6.085 -> 6.09; S = 0.085 * sqrt(2) = 0.1202 -> 0.12; Cv = 0.1202 / 6.085 * 100 = 1.98;
            // efficiency 6.09 / 10 * 100 = 60.9.
            Assert.Equal(6.17m, entry.DetailEntry[0].PJoinStrth);
            Assert.Equal(6.09m, entry.AvgJoinStrth);
            // S and Cv are rounded to two decimals here, against one decimal in Test130101.
            Assert.Equal(0.12m, entry.S);
            Assert.Equal(1.98m, entry.Cv);
            Assert.Equal(60.9m, entry.JoinEffi);
        }

        [Fact]
        public void Test130201_HorizontalAndVerticalStatistics()
        {
            var entry = new Test130201Entry(() => { });
            entry.AddNewRow();
            entry.AddNewRow();
            entry.AddNewRow();
            // Row 2 has no horizontal value and row 1 no vertical one, so each statistic is taken
            // over two of the three rows.
            entry.DetailEntry[0].PFhori = 412m;
            entry.DetailEntry[1].PFhori = 413.2m;
            entry.DetailEntry[0].PFvert = 100m;
            entry.DetailEntry[2].PFvert = 110m;
            entry.AutoAccess();
            // 412.6 -> 413; S = 0.6 * sqrt(2) = 0.85 -> 0.8; Cv = 0.8485 / 412.6 * 100 = 0.21 -> 0.2.
            Assert.Equal(413m, entry.AvgHori);
            Assert.Equal(0.8m, entry.Shori);
            Assert.Equal(0.2m, entry.CvHori);
            // 105; S = 5 * sqrt(2) = 7.07 -> 7.1; Cv = 7.071 / 105 * 100 = 6.73 -> 6.7.
            Assert.Equal(105m, entry.AvgVert);
            Assert.Equal(7.1m, entry.Svert);
            Assert.Equal(6.7m, entry.CvVert);
        }

        [Fact]
        public void Test130301_StabilityAndFlowFromRingReadings()
        {
            var entry = new Test130301Entry(() => { });
            entry.AddNewRow();
            entry.AddNewRow();
            entry.DetailEntry.ForEach(Bind);
            var a = entry.DetailEntry[0];
            var b = entry.DetailEntry[1];
            // PBreakDpmt is PBreakRead minus PInitRead, 45 - 10 = 35 for row a.
            a.PInitRead = 10m; a.PBreakRead = 45m; a.PBreakReadStressRing = 50m;
            b.PInitRead = 12m; b.PBreakRead = 52m; b.PBreakReadStressRing = 60m;
            // The correction factor reaches every row: 0.2 * 50 = 10, 0.2 * 60 = 12.
            entry.PCoefCorrect = 0.2m;
            Assert.Equal(35m, a.PBreakDpmt);
            Assert.Equal(10m, a.PFbreak);
            // Deformation rate in percent: (60.3 - 63.5) / 63.5 * 100 = -5.04 -> -5.
            a.PDistBefore = 63.5m; a.PDistAfter = 60.3m;
            // The rate is rounded to a whole percent.
            Assert.Equal(-5m, a.PDfmtRate);
            entry.AutoAccess();
            // Fbreak: mean 11, S = sqrt(2) = 1.41, Cv = 1.4142 / 11 * 100 = 12.86.
            Assert.Equal(11m, entry.PAvgFbreak);
            Assert.Equal(1.41m, entry.PSFbreak);
            Assert.Equal(12.86m, entry.PCvFbreak);
            // Flow 35 and 40: mean 37.5 -> 38, S = 2.5 * sqrt(2) = 3.54, Cv = 3.5355 / 37.5 * 100 = 9.43.
            Assert.Equal(38m, entry.PAvgBreakDpmt);
            Assert.Equal(3.54m, entry.PSBreakDpmt);
            Assert.Equal(9.43m, entry.PCvBreakDpmt);
        }

        [Fact]
        public void Test130302_StatisticsRaiseTheirOwnNames()
        {
            var entry = new Test130302Entry();
            entry.AddNewRow();
            entry.AddNewRow();
            entry.DetailEntry[0].PFbreak = 10m;
            entry.DetailEntry[1].PFbreak = 12m;
            var names = new List<string>();
            // The handler is added after the rows are filled, so only the notifications raised by
            // AutoAssess are collected.
            entry.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            entry.AutoAssess();
            // mean 11 -> 11.0 (3 figures); S about 11.0 = sqrt(2) = 1.4; Cv = 1.4 / 11.0 * 100 = 12.7.
            Assert.Equal(11m, entry.PAvgValue);
            Assert.Equal(1.4m, entry.PS);
            Assert.Equal(12.7m, entry.PCv);
            // AutoAssess must raise exactly these three names, once each and in this order.
            Assert.Equal(new[] { "PAvgValue", "PS", "PCv" }, names);
        }

        [Fact]
        public void Test130401_InfiltrationAndDepthStatistics()
        {
            var entry = new Test130401Entry();
            entry.AddNewRow();
            entry.AddNewRow();
            entry.AddNewRow2();
            entry.AddNewRow2();
            // Only Pp2 is entered, and PAvgValue20 is asserted null below.
            entry.DetailEntry[0].Pp2 = 1.20m;
            entry.DetailEntry[1].Pp2 = 1.30m;
            entry.Detail2Entry[0].PDepth = 10.5m;
            entry.Detail2Entry[1].PDepth = 12.25m;
            entry.AutoAssess();
            // AutoAssess summarises DetailEntry and AutoAssess2 summarises Detail2Entry, as the
            // asserts on each list's results show.
            entry.AutoAssess2();
            // 1.25; S = 0.05 * sqrt(2) = 0.07; Cv = 0.07 / 1.25 * 100 = 5.60; no 20 readings.
            Assert.Equal(1.25m, entry.PAvgValue2);
            Assert.Equal(0.07m, entry.PS2);
            Assert.Equal(5.6m, entry.PCv2);
            Assert.Null(entry.PAvgValue20);
            // depth: max 12.25, min 10.5, mean 11.375, S = 0.875 * sqrt(2) = 1.24, Cv = 1.24 / 11.375 * 100 = 10.90.
            Assert.Equal(12.25m, entry.PMaxValueDepth);
            Assert.Equal(10.5m, entry.PMinValueDepth);
            // The depth mean keeps three decimals, 11.375, while S and Cv are rounded to two.
            Assert.Equal(11.375m, entry.PAvgValueDepth);
            Assert.Equal(1.24m, entry.PSDepth);
            Assert.Equal(10.9m, entry.PCvDepth);
        }

        [Fact]
        public void Test130501_MassPerUnitArea()
        {
            var entry = new Test130501Entry();
            entry.AddNewRow();
            entry.AddNewRow();
            entry.DetailEntry.ForEach(Bind);
            // 1e6 * 2.5 / 10000 = 250.0 g/m2; 1e6 * 2.6 / 10000 = 260.0.
            entry.DetailEntry[0].Pm = 2.5m;
            entry.DetailEntry[0].PArea = 10000m;
            entry.DetailEntry[1].PArea = 10000m;
            entry.DetailEntry[1].Pm = 2.6m;
            entry.AutoAssess();
            // mean 255.0; S = 5 * sqrt(2) = 7.07; Cv = 7.07 / 255.0 * 100 = 2.77.
            Assert.Equal(250m, entry.DetailEntry[0].PmUnitArea);
            Assert.Equal(255m, entry.PAvgValue);
            Assert.Equal(7.07m, entry.PS);
            Assert.Equal(2.77m, entry.PCv);
        }

        [Fact]
        public void Test130601_PermeabilityCorrectedTo20Degrees()
        {
            var entry = new Test130601Entry(() => { }, () => { });
            // The entry itself is bound here, because the values under test live on its header.
            Bind(entry);
            // Water at 18.0 gives eta_T / eta_20 = 1.050 from the table; 0.30 * 0.10 / 0.02 = 1.50;
            // 1.50 * 1.050 = 1.575 -> 1.58; 1.58 / 0.10 = 15.80.
            entry.PT = 18.0m;
            entry.PSpeedWater = 0.30m;
            entry.PDepth = 0.10m;
            entry.PhDiff = 0.02m;
            // 1.05m equals the table's 1.050 under decimal comparison.
            Assert.Equal(1.05m, entry.PRt);
            Assert.Equal(1.5m, entry.PCoefPerm);
            Assert.Equal(1.58m, entry.PCoefPerm20);
            Assert.Equal(15.8m, entry.PPermRate20);
            // A temperature the table does not hold clears the chain.
            entry.PT = 18.3m;
            Assert.Null(entry.PRt);
            Assert.Null(entry.PCoefPerm20);
        }

        [Fact]
        public void Test130601_RowsAndGroupPaging()
        {
            int refreshed = 0;
            // The first callback counts refreshes.
            var entry = new Test130601Entry(() => refreshed++, () => { });
            Bind(entry);
            entry.Current.ForEach(Bind);
            var a = entry.Current[0];
            var b = entry.Current[1];
            // volume method: V * Rt / (A * t) = 1000 * 1.090 / (19.63 * 10.4) = 5.339 -> 5.34 at 16.5 °C,
            // and 2 * 1.050 / (4 * 2) = 0.2625 -> 0.26 at 18.0 °C.
            a.PTwater = 16.5m; a.PV = 1000m; a.PArea = 19.63m; a.PTestTime = 10.4m;
            b.PTwater = 18.0m; b.PV = 2m; b.PArea = 4m; b.PTestTime = 2m;
            Assert.Equal(5.34m, a.PSpeed20);
            Assert.Equal(0.26m, b.PSpeed20);
            // each row's change reaches the form's refresh
            Assert.True(refreshed > 0);
            // A zero time gives no speed.
            a.PTestTime = 0m;
            // The speed returns to null rather than keeping its earlier value of 5.34.
            Assert.Null(a.PSpeed20);
            // The current-meter method uses speed * Rt: 0.5 * 1.050 = 0.525 -> 0.53.
            entry.PIsUseCurrentmeter = true;
            b.PSpeed = 0.5m;
            Assert.Equal(0.53m, b.PSpeed20);

            // Group 2 starts empty, and the value typed there must not leak into group 1.
            entry.GroupSerial = 2;
            Assert.Null(entry.Current[0].PV);
            entry.Current[0].PV = 7m;
            entry.GroupSerial = 1;
            Assert.Null(entry.Current[0].PV);
            // Row 2 of group 1 still holds the current-meter result after the round trip.
            Assert.Equal(0.53m, entry.Current[1].PSpeed20);
            entry.GroupSerial = 2;
            // Returning to group 2 brings back the 7 entered there.
            Assert.Equal(7m, entry.Current[0].PV);
            // Serial 6 is rejected with exactly System.Exception.
            Assert.Throws<System.Exception>(() => entry.GroupSerial = 6);
        }
    }
}
