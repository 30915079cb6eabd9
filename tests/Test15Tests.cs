using System.Collections.Generic;
using Entry.TestBase.Test15;
using Xunit;

namespace Entry.Tests
{
    public class Test15Tests
    {
        [Fact]
        public void Test150102_BearingFromDynamicPenetration()
        {
            var a = new Test150102DetailEntry();
            var b = new Test150102DetailEntry();
            var c = new Test150102DetailEntry();
            var entry = new Test150102Entry { DetailList = new List<Test150102DetailEntry> { a, b, c } };
            // Heavy: 100 * 7 / 20 = 35 blows; rod 4 m, 35 blows gives 0.87; 35 * 0.87 = 30.45 -> 30; gravel soil 30 -> 930 kPa.
            a.BaseSoilType = "碎石土";
            a.Penetrometer = "重型";
            a.L = 4;
            a.isCalcHit = true;
            a.PeneDeltaS = 20;
            a.nHit = 7;
            Assert.Equal(35, a.nHit635);
            Assert.Equal(30, a.nHit635Correct);
            Assert.Equal(930, a.pBear);
            // Super-heavy: rod 2 m gives 1.00; 10 * (3 * 1.00 - 0.5) = 25; 25 lies between 24 (830) and 26 (870): 850.
            b.BaseSoilType = "碎石土";
            b.Penetrometer = "超重型";
            b.L = 2;
            b.nHit635 = 10;
            Assert.Equal(25, b.nHit635Correct);
            Assert.Equal(850, b.pBear);
            // From the raw count: 35.96 * 10 + 23.8 = 383.4 -> 383.
            c.nHit635 = 10;
            c.isPBearFromnHit635 = true;
            Assert.Equal(383, c.pBear);
        }

        [Fact]
        public void Test150102_RodCorrectionInterpolates()
        {
            var row = new Test150102DetailEntry { Penetrometer = "重型", BaseSoilType = "中砂、粗砂、砾砂" };
            // Rod 5 m, 10 blows: halfway between 0.95 (4 m) and 0.90 (6 m) = 0.925 -> 0.93; 10 * 0.93 = 9.3 -> 9;
            // sand 9 lies between 8 (320) and 10 (400): 360.
            row.L = 5;
            row.nHit635 = 10;
            Assert.Equal(9, row.nHit635Correct);
            Assert.Equal(360, row.pBear);
            // Past the table (rod over 20 m) there is no correction and no bearing value.
            row.L = 22;
            Assert.Null(row.nHit635Correct);
            Assert.Null(row.pBear);
        }

        [Fact]
        public void Test150103_BearingFromRelation()
        {
            var a = new Test150103DetailEntry { b = 3m, a = 2.5m };
            var b = new Test150103DetailEntry { b = 12.5m };
            var entry = new Test150103Entry { a = 2.5m, b = 3m, DetailList = new List<Test150103DetailEntry> { a, b } };
            // 2.5 * 10 - 3 = 22; without a the value is b, 12.5 -> 12 (to even).
            a.nHit = 10;
            b.nHit = 10;
            Assert.Equal(22, a.pBear);
            Assert.Equal(12, b.pBear);
            Assert.Equal("y = 2.5x - 3", entry.Y);
        }

        [Fact]
        public void Test150104_PenetrometerMethod()
        {
            var a = new Test150104DetailEntry();
            var b = new Test150104DetailEntry();
            var entry = new Test150104Entry { DetailList = new List<Test150104DetailEntry> { a, b } };
            // Depth "<=3" gives 1.00: 20 blows -> 20; clayey soil 20 -> 145 kPa.
            a.BaseSoilType = "黏质";
            a.L = "<=3";
            a.nHit = 20;
            Assert.Equal(20, a.nHitCorrect);
            Assert.Equal(145, a.pBear);
            // Over 50 blows: 1.00 * 30 * 12 / 10 = 36; fill 36 lies between 30 (135) and 40 (160): 150.
            b.BaseSoilType = "素填土";
            b.L = "<=3";
            b.nHitSelect = 12;
            b.nHitDeltaS = 10;
            b.nHit = 60;
            Assert.Equal(36, b.nHitCorrect);
            Assert.Equal(150, b.pBear);
            // "3" is no depth of the table: no coefficient, so no corrected count and no bearing.
            a.L = "3";
            Assert.Null(a.nHitCorrect);
            Assert.Null(a.pBear);
            // A zero ΔS gives no corrected count.
            b.nHitDeltaS = 0;
            Assert.Null(b.nHitCorrect);
        }
    }
}
