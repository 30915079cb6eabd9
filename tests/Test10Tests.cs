/*
 * Drives the Test10 entries only through their public properties and methods. Each test creates an
 * entry, hooks a no-op handler on it and its rows, sets inputs one by one and asserts the rounded
 * results the entry derives. Test100101 is covered twice: once for per-row strength and
 * elongation, and once for switching groups through GroupSerial, where each group keeps its own
 * header and row values. Test100201 adds a header average taken over the filled rows and reads
 * saved groups back through DataSource.
 */
using Entry.TestBase.Test10;
using Xunit;

namespace Entry.Tests
{
    public class Test10Tests
    {
        /// <summary>
        /// Gives the entry a PropertyChanged subscriber and hands back the same instance, so
        /// construction and binding fit in one expression; the generic constraint keeps the
        /// concrete type for later property access.
        /// </summary>
        private static T Bind<T>(T e) where T : BaseEntry
        {
            e.PropertyChanged += (s, a) => { };
            return e;
        }

        [Fact]
        public void Test100101_RebarYieldTensileAndElongation()
        {
            var entry = Bind(new Test100101Entry());
            // rows keeps the list that Current returns, so the later asserts on rows[1].PArea
            // check that the header value reached these row objects.
            var rows = entry.Current;
            // One pair of working rows per group.
            Assert.Equal(2, rows.Count);
            rows.ForEach(r => Bind(r));
            // d 20 takes the nominal area 314.2 mm² from the table and pushes it to both rows.
            entry.PD = 20m;
            Assert.Equal(314.2m, entry.PArea);
            Assert.Equal(314.2m, rows[1].PArea);
            // Row 1: 125.7 kN * 1000 / 314.2 = 400.06 -> 400 MPa; 172.8 -> 549.97 -> 550;
            // elongation (124.3 - 100) * 100 / 100 = 24.3, to the nearest 0.5: 48.6 -> 49 -> 24.5.
            // Row 2: 131.9 -> 419.80 -> 420; 180.0 -> 572.88 -> 573; 21.7 -> 43.4 -> 43 -> 21.5.
            decimal[,] v = { { 125.7m, 172.8m, 124.3m }, { 131.9m, 180.0m, 121.7m } };
            for (int i = 0; i < 2; i++)
            {
                rows[i].PYieldLoad = v[i, 0];
                rows[i].PLimitLoad = v[i, 1];
                // With a fixed gauge of 100, the elongation equals the fracture gauge minus 100
                // before rounding.
                rows[i].PGauge = 100m;
                rows[i].PFractureGauge = v[i, 2];
            }
            Assert.Equal(400m, rows[0].PYieldStrth);
            Assert.Equal(550m, rows[0].PLimitStrth);
            Assert.Equal(24.5m, rows[0].PElonRate);
            Assert.Equal(420m, rows[1].PYieldStrth);
            Assert.Equal(573m, rows[1].PLimitStrth);
            Assert.Equal(21.5m, rows[1].PElonRate);
        }

        [Fact]
        public void Test100101_GroupPagingAndAreaOutsideTable()
        {
            var entry = Bind(new Test100101Entry());
            entry.Current.ForEach(r => Bind(r));
            entry.PD = 20m;
            entry.Current[0].PYieldLoad = 125.7m;
            // AddNewGroup returns the new group's serial; one group existed, so it is 2.
            Assert.Equal(2, entry.AddNewGroup());
            // Paging saves group 1 and loads the empty group 2.
            entry.GroupSerial = 2;
            Assert.Null(entry.PD);
            Assert.Null(entry.Current[0].PYieldStrth);
            // IsNeedAdd reports false for an untouched row of the fresh group.
            Assert.False(entry.IsNeedAdd(entry.Current[1]));
            // d 30 is not tabled: 30 * 30 / 4 * pi = 706.858 -> 706.86; 282.7 * 1000 / 706.86 = 399.94 -> 400.
            entry.PD = 30m;
            Assert.Equal(706.86m, entry.PArea);
            entry.Current[0].PYieldLoad = 282.7m;
            Assert.Equal(400m, entry.Current[0].PYieldStrth);
            // Back on group 1 its diameter, area and strength return.
            entry.GroupSerial = 1;
            Assert.Equal(20m, entry.PD);
            Assert.Equal(314.2m, entry.PArea);
            Assert.Equal(125.7m, entry.Current[0].PYieldLoad);
            Assert.Equal(400m, entry.Current[0].PYieldStrth);
            // Only two groups exist, so serial 3 must fail; Assert.Throws matches the exact type
            // System.Exception, not a subclass.
            Assert.Throws<System.Exception>(() => entry.GroupSerial = 3);
        }

        [Fact]
        public void Test100201_JointTensileStrengthAndDeformationAverage()
        {
            var entry = Bind(new Test100201Entry());
            var rows = entry.Current;
            Assert.Equal(3, rows.Count);
            rows.ForEach(r => Bind(r));
            entry.PD = 20m;
            // 180.0 * 1000 / 314.2 = 572.88 -> 573; 175.0 -> 556.97 -> 557; 178.5 -> 568.11 -> 568.
            decimal[] loads = { 180.0m, 175.0m, 178.5m };
            for (int i = 0; i < 3; i++)
            {
                rows[i].PLimitLoad = loads[i];
            }
            Assert.Equal(573m, rows[0].PLimitStrth);
            Assert.Equal(557m, rows[1].PLimitStrth);
            Assert.Equal(568m, rows[2].PLimitStrth);
            // Deformation average over the entered rows: (0.10 + 0.12) / 2 = 0.110, then
            // (0.10 + 0.12 + 0.14) / 3 = 0.120.
            rows[0].PTensDfmt = 0.10m;
            rows[1].PTensDfmt = 0.12m;
            // Decimal equality ignores trailing zeros, so 0.11m matches a result stored as 0.110.
            Assert.Equal(0.11m, entry.PTensDfmtAvg);
            rows[2].PTensDfmt = 0.14m;
            Assert.Equal(0.12m, entry.PTensDfmtAvg);
            // Paging writes the header values into every row of the group left.
            entry.PWeldOrJoinType = "闪光对焊";
            // Assigning AddNewGroup's result to GroupSerial adds a group and switches to it in one
            // step.
            entry.GroupSerial = entry.AddNewGroup();
            // DataSource[1] holds the saved rows of group 1, the group just left, and their fields
            // carry names without the P prefix.
            Assert.Equal(0.12m, entry.DataSource[1][2].TensDfmtAvg);
            Assert.Equal("闪光对焊", entry.DataSource[1][0].WeldOrJoinType);
            Assert.Equal(568m, entry.DataSource[1][2].LimitStrth);
        }
    }
}
