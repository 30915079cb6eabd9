/*
 * Tests the rebound-hammer strength entry: a helper fills each row's sixteen readings, rows are
 * attached to an entry, corrections and the carbonation depth are set, and each row's strength
 * text and the entry's statistics are asserted. The first test covers the pumped curve with angle
 * and face corrections; the second covers the non-pumped curve, a reading below the curve and the
 * low-strength estimate.
 */
using System.Collections.Generic;
using Entry.TestBase.Test16;
using Xunit;

namespace Entry.Tests
{
    public class Test16Tests
    {
        /// <summary>
        /// Copies the first sixteen values into Rebd1 to Rebd16 in order; fewer than sixteen
        /// arguments throw IndexOutOfRangeException.
        /// </summary>
        private static void Readings(Test160101DetailEntry row, params decimal[] r)
        {
            row.Rebd1 = r[0]; row.Rebd2 = r[1]; row.Rebd3 = r[2]; row.Rebd4 = r[3];
            row.Rebd5 = r[4]; row.Rebd6 = r[5]; row.Rebd7 = r[6]; row.Rebd8 = r[7];
            row.Rebd9 = r[8]; row.Rebd10 = r[9]; row.Rebd11 = r[10]; row.Rebd12 = r[11];
            row.Rebd13 = r[12]; row.Rebd14 = r[13]; row.Rebd15 = r[14]; row.Rebd16 = r[15];
        }

        [Fact]
        public void Test160101_ReboundStrengthWithCorrections()
        {
            var a = new Test160101DetailEntry();
            var b = new Test160101DetailEntry();
            var entry = new Test160101Entry(() => { });
            entry.DetailList = new List<Test160101DetailEntry> { a, b };
            entry.ConcreteType = "泵送混凝土";
            // The concrete type set on the entry is expected on rows already in the list.
            Assert.Equal("泵送混凝土", b.ConcreteType);

            // Row a: the three highest (37, 38, 39) and lowest (32, 33, 34) are dropped: (35 + 9 * 36) / 10 = 35.9;
            // horizontal, no face correction; pumped curve 0.034488 * 35.9^1.94 * 10^(-0.0173 * 1.0) = 34.45 -> 34.5.
            a.AngleCorrect = "水平";
            a.CarbDepth = 1.0m;
            Readings(a, 34, 35, 36, 37, 36, 36, 36, 36, 36, 36, 36, 36, 38, 39, 33, 32);
            Assert.Equal(35.9m, a.AvgRebd);
            Assert.Equal(35.9m, a.RebdCorrect);
            Assert.Equal("34.5", a.Strth);

            // Row b: average 40.0; downward 30 degrees adds 1.5 -> 41.5; the bottom face at 41.5 lies between
            // -0.9 (41) and -0.8 (42): -0.85 -> -0.9; 41.5 - 0.9 = 40.6;
            // 0.034488 * 40.6^1.94 * 10^(-0.0173 * 2.0) = 42.03 -> 42.0.
            b.AngleCorrect = "向下30°";
            b.CastAreaCorrect = "底面";
            b.CarbDepth = 2.0m;
            Readings(b, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40);
            Assert.Equal(40.6m, b.RebdCorrect);
            Assert.Equal("42.0", b.Strth);

            // The entry statistics are computed from the rows' strengths here and are not asserted
            // before this call.
            entry.AutoAccess();
            // mean (34.5 + 42.0) / 2 = 38.25 -> 38.3; S = 3.75 * sqrt(2) = 5.30; Cv = 5.3033 / 38.25 * 100 = 13.86;
            // fewer than ten areas: the estimate is the minimum.
            Assert.Equal(38.3m, entry.AvgValue);
            Assert.Equal(5.30m, entry.S);
            Assert.Equal(13.86m, entry.Cv);
            // CalcStrth is text, so the minimum is compared as the string "34.5".
            Assert.Equal("34.5", entry.CalcStrth);
        }

        [Fact]
        public void Test160101_OutOfCurveAndLowStrength()
        {
            var a = new Test160101DetailEntry();
            var b = new Test160101DetailEntry();
            var entry = new Test160101Entry(() => { });
            // ConcreteType is never set here, so both rows use the non-pumped curve.
            entry.DetailList = new List<Test160101DetailEntry> { a, b };
            // Non-pumped curve 0.025 * 20^2.0108 * 10^(-0.0358 * 6) = 6.3, under 10 MPa.
            a.AngleCorrect = "水平";
            a.CarbDepth = 8.0m;
            Readings(a, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20);
            Assert.Equal("6.3", a.Strth);
            // 15.0 lies below the curve: no strength.
            b.AngleCorrect = "水平";
            b.CarbDepth = 0m;
            Readings(b, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15);
            Assert.Equal("——", b.Strth);
            entry.AutoAccess();
            // With a row under 10 MPa the estimate is a text marker rather than a number.
            Assert.Equal("＜ 10MPa", entry.CalcStrth);
        }
    }
}
