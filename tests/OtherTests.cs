/*
 * Tests condition and fee models from the device, fee, test and user namespaces. Each fact builds
 * its own model, sets properties and checks the derived text, amounts, defaults or change
 * notifications, so the facts share no state. The where-clause and date facts compare exact
 * strings, so spacing, padding and separators in the models' output are part of what they check.
 */
using System;
using System.Collections.Generic;
using Entry.DeviceManage;
using Entry.FeeManage;
using Entry.TestManage;
using Test.Model;
using Xunit;

namespace Entry.Tests
{
    public class OtherTests
    {
        [Fact]
        public void DeviceAccounting_WhereClauseSkipsEmptyAndDoublesQuotes()
        {
            // The empty Measure and the null Manufacturer are both expected to drop out of the
            // clause. The apostrophe in Name must be doubled so the literal stays inside its SQL
            // quotes.
            var c = new DeviceAccountingCondition { Name = "O'Brien", Measure = "", Manufacturer = null, DeviceCode = "D1" };
            // Each appended condition ends with the platform newline, so the expected text is
            // built with Environment.NewLine and matches on any OS.
            string nl = Environment.NewLine;
            // The expected text is the seed "1=1 " followed by " and ..." for each non-empty
            // field, with a trailing % for a prefix match.
            Assert.Equal("1=1  and Name like 'O''Brien%'" + nl + " and DeviceCode like 'D1%'" + nl, c.ToStringWhere());
            c.Clear();
            // Only the seed is left after Clear, so Clear has to empty every filter field that the
            // clause reads.
            Assert.Equal("1=1 ", c.ToStringWhere());
        }

        [Fact]
        public void Fee_SummationAndOutstandingAmounts()
        {
            // 120.5 * 3 + 10 = 371.5; nothing set gives 0.
            var item = new FeeItemModel { Fee = 120.5m, Quantity = 3, OtherFee = 10m };
            // Summation is only computed when SetSummation is called, not when a property is set,
            // so the call has to come before the read.
            item.SetSummation();
            Assert.Equal(371.5m, item.Summation);
            var empty = new FeeItemModel();
            empty.SetSummation();
            Assert.Equal(0m, empty.Summation);

            // 500 - 300 = 200; no received amount leaves the whole fee; no fee gives null.
            Assert.Equal(200m, new FeeSumCOModel { TestFee = 500m, PracticalFee = 300m }.NotAcceptAmount);
            Assert.Equal(500m, new FeeSumCOModel { TestFee = 500m }.NotAcceptAmount);
            // With no TestFee the outstanding amount is null, even though a received amount is
            // present.
            Assert.Null(new FeeSumCOModel { PracticalFee = 300m }.NotAcceptAmount);

            // A received 100 against a fee of 80 gives -20, so the model does not clamp an
            // overpayment to zero.
            var test = new FeeTestModel { FeeTest = new VFeeTestModel { TestState = 2, TestFee = 80m, PracticalFee = 100m } };
            Assert.Equal("复核", test.TestState);
            Assert.Equal(-20m, test.NotAcceptAmount);
            // An unset state maps to empty text, not to null; the same holds for STestState below.
            Assert.Equal(string.Empty, new FeeTestModel { FeeTest = new VFeeTestModel() }.TestState);
            Assert.Equal("打印", new TestFeeTestDetailedModol { TestState = 4 }.STestState);
            Assert.Equal(string.Empty, new TestFeeTestDetailedModol().STestState);
        }

        [Fact]
        public void UserManager_DatesRewrittenAndClearResets()
        {
            var c = new UserManagerCondition();
            // A no-op handler is attached before the setters run, as a bound form would attach
            // one.
            c.PropertyChanged += (s, e) => { };
            c.Birth = "2001/3/5";
            c.GraduationTime = "2020/7/1";
            // Slash-separated input with a one-digit month or day comes back zero-padded in
            // yyyy-MM-dd form.
            Assert.Equal("2001-03-05", c.Birth);
            Assert.Equal("2020-07-01", c.GraduationTime);
            // Text that is not (yet) a date is left as typed.
            c.Birth = "2001/13";
            Assert.Equal("2001/13", c.Birth);
            c.Name = "张三";
            // ClearCondition blanks the text fields but puts two fields back to non-empty defaults
            // instead of leaving them blank.
            c.ClearCondition();
            Assert.Equal(string.Empty, c.Name);
            Assert.Equal(string.Empty, c.Birth);
            Assert.Equal("正常", c.PersonState);
            Assert.Equal("否", c.Leader);
        }

        [Fact]
        public void PickCondition_RefreshesOnRealChangeOnly()
        {
            int refreshed = 0;
            var c = new PickCondition(() => refreshed++);
            c.TestName = "水泥";
            c.TestName = "水泥";
            c.RadioTest = true;
            c.RadioTest = true;
            // Each property refreshes only when its value really changes, so two distinct changes
            // give exactly 2 and the repeated equal values add nothing.
            Assert.Equal(2, refreshed);
        }

        [Fact]
        public void ContractCondition_CheckboxesRaiseTheirOwnNames()
        {
            var c = new ContractCondition();
            var names = new List<string>();
            c.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            c.ChkedContractStart = true;
            c.ChkedContractEnd = true;
            // The check covers both names and order, so each checkbox setter must raise
            // PropertyChanged once, under its own property name.
            Assert.Equal(new[] { "ChkedContractStart", "ChkedContractEnd" }, names);
        }
    }
}
