/*
 * Tests the shared entry base class through SquareEntry, whose Area is the square of PSide. The
 * checks cover change notification driving the recalculation, Clone, and the property-by-property
 * MyEquals; they also cover the send-back stage lists of TestSationManager and RegisterEntry
 * refusing a code. SquareEntry has one property of each kind MyEquals has to walk: a nullable
 * decimal, a plain string, an ignored string, a list of entries and a dictionary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Entry;
using Entry.Help;
using Utlity;
using Xunit;

namespace Entry.Tests
{
    /// <summary>
    /// An entry with one input and one result, worked out in OnValueChangedCals as the lab tests do.
    /// </summary>
    [Serializable]
    public class SquareEntry : BaseEntry
    {
        /// <summary>
        /// PSide and Area raise PropertyChanged from their setters; Memo's setter raises nothing.
        /// </summary>
        private decimal? side;
        private decimal? area;
        private string memo;

        /// <summary>
        /// Uses the expression form of OnPropertyChanged, and the first test expects the plain name
        /// "PSide" from it.
        /// </summary>
        public decimal? PSide
        {
            get { return side; }
            set { side = value; OnPropertyChanged(() => PSide); }
        }

        public decimal? Area
        {
            get { return area; }
            // Uses the string form. In the first test this setter runs inside the PSide
            // recalculation, which is why "Area" is recorded after "PSide".
            set { area = value; OnPropertyChanged("Area"); }
        }

        public string Memo
        {
            get { return memo; }
            set { memo = value; }
        }

        /// <summary>
        /// The equality test gives a and b different Note values and still expects them equal, so
        /// the attribute keeps Note out of MyEquals.
        /// </summary>
        [IgnoreEqualsProperty]
        public string Note { get; set; }

        /// <summary>
        /// Nested entries are compared item by item: changing an inner row's Area makes the outer
        /// entries unequal.
        /// </summary>
        public List<SquareEntry> Rows { get; set; }

        public Dictionary<int, decimal?> Marks { get; set; }

        /// <summary>
        /// Only a PSide change recomputes Area, so 3 gives 9. An Area change matches no branch, so
        /// setting Area here does not recurse.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            if (propertyName == GetPName(() => PSide))
            {
                Area = PSide * PSide;
            }
        }
    }

    public class CoreTests
    {
        [Fact]
        public void BaseEntry_BoundSubscriberDrivesCalculation()
        {
            var entry = new SquareEntry();
            var names = new List<string>();
            // The handler records each name in order; having a subscriber is also what lets the
            // PSide setter reach the recalculation.
            entry.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            entry.PSide = 3m;
            Assert.Equal(9m, entry.Area);
            Assert.Equal(new[] { "PSide", "Area" }, names);
        }

        [Fact]
        public void BaseEntry_CloneIsDeepAndDropsDelegates()
        {
            var entry = new SquareEntry { Rows = new List<SquareEntry> { new SquareEntry() } };
            entry.RefreshData = () => { };
            entry.PropertyChanged += (s, e) => { };
            // Clone returns object, so a cast is needed. The original has a RefreshData delegate,
            // and the copy's RefreshData is asserted to be null.
            var copy = (SquareEntry)entry.Clone();
            Assert.Null(copy.RefreshData);
            // The copy's Rows is a separate list: adding to it leaves the original with its single
            // row.
            copy.Rows.Add(new SquareEntry());
            Assert.Single(entry.Rows);
            // No subscriber on the copy, so no recalculation either.
            copy.PSide = 2m;
            Assert.Null(copy.Area);
        }

        [Fact]
        public void BaseEntry_MyEqualsComparesProperties()
        {
            // Memo is null on a and empty on b, yet the entries compare equal. The check is then
            // made in both directions.
            var a = new SquareEntry { Area = 4m, Note = "a", Memo = null, Rows = new List<SquareEntry> { new SquareEntry { Area = 1m } } };
            var b = new SquareEntry { Area = 4m, Note = "b", Memo = "", Rows = new List<SquareEntry> { new SquareEntry { Area = 1m } } };
            Assert.True(a.MyEquals(b));
            Assert.True(b.MyEquals(a));
            b.Rows[0].Area = 2m;
            Assert.False(a.MyEquals(b));
            b.Rows[0].Area = 1m;
            // b holds every key of a and one more
            a.Marks = new Dictionary<int, decimal?> { [1] = 2m };
            b.Marks = new Dictionary<int, decimal?> { [1] = 2m, [2] = 3m };
            // a's single key matches, but b's extra key makes them unequal; removing it makes them
            // equal again.
            Assert.False(a.MyEquals(b));
            b.Marks.Remove(2);
            Assert.True(a.MyEquals(b));
            b.Area = 5m;
            Assert.False(a.MyEquals(b));
            // A null argument gives false rather than an exception.
            Assert.False(a.MyEquals(null));
        }

        [Fact]
        public void TestSationManager_SendBackStages()
        {
            // From the review stage the full list is order, test and review; with the second
            // argument true, only review is left.
            Assert.Equal(new[] { "委托", "试验", "复核" }, TestSationManager.GetTestBackCombox(TestSation.ReviewStation, false));
            Assert.Equal(new[] { "复核" }, TestSationManager.GetTestBackCombox(TestSation.ReviewStation, true));
            Assert.Equal(new[] { "试验", "复核", "审批" }, TestSationManager.GetQuickTestBackCombox(TestSation.PrintStation, false));
            // The quick variant from the print stage gives test, review and approval, and from the
            // order stage with true it gives nothing.
            Assert.Empty(TestSationManager.GetQuickTestBackCombox(TestSation.OrderStation, true));
        }

        [Fact]
        public void RegisterEntry_RefusesWrongCode()
        {
            // Neither this 32-character code nor an empty one makes isRegistered return true.
            var reg = new RegisterEntry { ProjectName = "实验室", VersionType = 1, ProjectName1 = "A", ProjectName2 = "B", RegisterCode = "0123456789abcdef0123456789abcdef" };
            Assert.False(reg.isRegistered());
            reg.RegisterCode = "";
            Assert.False(reg.isRegistered());
        }
    }
}
