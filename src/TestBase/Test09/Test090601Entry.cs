/*
 * Header entry for a form with up to 15 detail rows. Shared inputs such as the test method, masses
 * before and after, and dry sample masses are pushed down to every row when set. The P-prefixed
 * setters also run OnDetailPropertyChanged. Changing PTestMethod there calls SetTableReadOnly and
 * clears values. While PTestMethod is true, editing a before or after mass recomputes that group's
 * pass rate and then the average of the two rates, and every pass ends with RefreshData. AddNewRow
 * and RemoveNullRow manage the rows, and a second class carries a mixture name and gradation type
 * pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Utlity;

namespace Entry.TestBase.Test09
{
    /// <summary>
    /// 改性沥青混合料 -> 密度试验
    /// </summary>
    [Serializable]
    public class Test090601Entry : BaseEntry
    {
        [NonSerialized]
        public Test090601EntryRefreshData RefreshData;

        [NonSerialized]
        public Test090601EntryShowAvgMessage RefreshMsg;

        /// <summary>
        /// Called with the new PTestMethod value whenever PTestMethod is set. When it is null, the
        /// call is skipped. It is not serialized.
        /// </summary>
        [NonSerialized]
        public Test090601EntrySetTableReadOnly SetTableReadOnly;

        /// <summary>
        /// 行数
        /// </summary>
        public const int Detail_count = 15;

        private string _testserialid;
        private decimal? _mdrysmpl1;
        private decimal? _mdrysmpl2;
        private decimal? _msievebottom1;
        private decimal? _msievebottom2;

        private int _testdata1id;
        private decimal? _mbefore1;
        private decimal? _mafter1;
        private decimal? _passrate1;
        private decimal? _mbefore2;
        private decimal? _mafter2;
        private decimal? _passrate2;
        private decimal? _avgpassrate;
        private string _mixturename;
        private string _gradationtype;
        private List<Test090601DetailEntry> detailEntry;
        /// <summary>
        /// Percentage lost between the before and after masses, relative to the before mass. For
        /// example, before 200 and after 150 give (200 - 150) * 100 / 200 = 25. Callers check that
        /// the before mass is non-zero, because a zero would throw DivideByZeroException.
        /// </summary>
        private Func<decimal, decimal, decimal> GetPassRate = (arg1, arg2) => (arg1 - arg2) * 100 / arg1;

        /// <summary>
        /// 适用于窗体间传参；SubEntryp中直接创建实例
        /// </summary>
        public Test090601Entry()
        {
            detailEntry = new List<Test090601DetailEntry>();
        }

        public Test090601Entry(
            Test090601EntryRefreshData refreshData,
            Test090601EntryShowAvgMessage refreshMsg,
            Test090601EntrySetTableReadOnly setTableReadOnly)
            : this()
        {
            RefreshData = refreshData;
            RefreshMsg = refreshMsg;
            SetTableReadOnly = setTableReadOnly;
        }

        public string TestSerialID
        {
            get { return _testserialid; }
            set
            {
                _testserialid = value;
                InitDetailTestSerialID();
            }
        }

        /// <summary>
        /// A single field backs both TestMethod and PTestMethod. Only the P setter triggers
        /// read-only switching, clearing and pass-rate calculation.
        /// </summary>
        private bool _testmethod = false;

        public bool TestMethod
        {
            get { return _testmethod; }
            set
            {
                _testmethod = value;
                // Copies the value to every row's plain TestMethod. It does not call
                // SetTableReadOnly or clear anything.
                SetTestMethod();
            }
        }

        public decimal? mDrySmpl1
        {
            get { return _mdrysmpl1; }
            set
            {
                _mdrysmpl1 = value;
                SetmDrySmpl1();
            }
        }

        public decimal? mDrySmpl2
        {
            get { return _mdrysmpl2; }
            set
            {
                _mdrysmpl2 = value;
                SetmDrySmpl2();
            }
        }

        /// <summary>
        /// mSieveBottom1/2 and their P twins only store the value; they are neither pushed to rows
        /// nor used in any calculation here.
        /// </summary>
        public decimal? mSieveBottom1
        {
            get { return _msievebottom1; }
            set
            {
                _msievebottom1 = value;
            }
        }

        public decimal? mSieveBottom2
        {
            get { return _msievebottom2; }
            set
            {
                _msievebottom2 = value;
            }
        }

        public int TestData1ID
        {
            get { return _testdata1id; }
            set { _testdata1id = value; }
        }

        public decimal? mBefore1
        {
            get { return _mbefore1; }
            set
            {
                _mbefore1 = value;
                // Pushes the new value to every detail row's mBefore1 without running any
                // calculation.
                SetmBefore1();
            }
        }

        public decimal? mAfter1
        {
            get { return _mafter1; }
            set
            {
                _mafter1 = value;
                // Copies the value into mDrySmpl1, and from there to every row, only while
                // TestMethod is true.
                SetmAfter1();
            }
        }

        /// <summary>
        /// PassRate1, PassRate2 and AvgPassRate store values only. The calculated versions are
        /// written through PPassRate1, PPassRate2 and PAvgPassRate.
        /// </summary>
        public decimal? PassRate1
        {
            get { return _passrate1; }
            set { _passrate1 = value; }
        }

        public decimal? mBefore2
        {
            get { return _mbefore2; }
            set
            {
                _mbefore2 = value;
                SetmBefore2();
            }
        }

        public decimal? mAfter2
        {
            get { return _mafter2; }
            set
            {
                _mafter2 = value;
                SetmAfter2();
            }
        }

        public decimal? PassRate2
        {
            get { return _passrate2; }
            set { _passrate2 = value; }
        }

        public decimal? AvgPassRate
        {
            get { return _avgpassrate; }
            set { _avgpassrate = value; }
        }



        public bool PTestMethod
        {
            get { return _testmethod; }
            set
            {
                _testmethod = value;
                // The rows are updated before OnDetailPropertyChanged runs, so they already hold
                // the new method when SetTableReadOnly and ClearData1 execute.
                SetPTestMethod();
                OnDetailPropertyChanged("PTestMethod");
            }
        }

        public decimal? PmDrySmpl1
        {
            get { return _mdrysmpl1; }
            set
            {
                _mdrysmpl1 = value;
                SetPmDrySmpl1();
            }
        }

        public decimal? PmDrySmpl2
        {
            get { return _mdrysmpl2; }
            set
            {
                _mdrysmpl2 = value;
                SetPmDrySmpl2();
            }
        }

        public decimal? PmSieveBottom1
        {
            get { return _msievebottom1; }
            set
            {
                _msievebottom1 = value;
            }
        }

        public decimal? PmSieveBottom2
        {
            get { return _msievebottom2; }
            set
            {
                _msievebottom2 = value;
            }
        }

        public decimal? PmBefore1
        {
            get { return _mbefore1; }
            set
            {
                _mbefore1 = value;
                // Rows receive PmBefore1 first; the pass rate is recomputed afterward in
                // OnDetailPropertyChanged.
                SetPmBefore1();
                OnDetailPropertyChanged("PmBefore1");
            }
        }

        public decimal? PmAfter1
        {
            get { return _mafter1; }
            set
            {
                _mafter1 = value;
                // Unlike the plain mAfter1 path, this copies into PmDrySmpl1 whatever the test
                // method is, and that value then fans out to every row.
                SetPmAfter1();
                OnDetailPropertyChanged("PmAfter1");
            }
        }

        public decimal? PPassRate1
        {
            get { return _passrate1; }
            set
            {
                _passrate1 = value;
                // Setting this re-enters OnDetailPropertyChanged, which recomputes PAvgPassRate. A
                // mass edit that recalculates the rate therefore runs RefreshData twice: once in
                // the nested call and once in the outer one.
                OnDetailPropertyChanged("PPassRate1");
            }
        }

        public decimal? PmBefore2
        {
            get { return _mbefore2; }
            set
            {
                _mbefore2 = value;
                SetPmBefore2();
                OnDetailPropertyChanged("PmBefore2");
            }
        }

        public decimal? PmAfter2
        {
            get { return _mafter2; }
            set
            {
                _mafter2 = value;
                SetPmAfter2();
                OnDetailPropertyChanged("PmAfter2");
            }
        }

        public decimal? PPassRate2
        {
            get { return _passrate2; }
            set
            {
                _passrate2 = value;
                OnDetailPropertyChanged("PPassRate2");
            }
        }

        public decimal? PAvgPassRate
        {
            get { return _avgpassrate; }
            set { _avgpassrate = value; }
        }

        public string MixtureName
        {
            get { return _mixturename; }
            set { _mixturename = value; }
        }

        /// <summary>
        /// A method form of the MixtureName setter with a single string parameter, so it can serve
        /// as a method group where a delegate is expected.
        /// </summary>
        public void SetMixtureName(string value)
        {
            this.MixtureName = value;
        }

        public string GradationType
        {
            get { return _gradationtype; }
            set { _gradationtype = value; }
        }

        public void SetGradationType(string value)
        {
            this.GradationType = value;
        }

        public List<Test090601DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        #region Method

        private void InitDetailTestSerialID()
        {
            try
            {
                foreach (Test090601DetailEntry detail in detailEntry)
                {
                    if (string.IsNullOrEmpty(detail.TestSerialID))
                    {
                        detail.TestSerialID = TestSerialID;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        private void SetTestMethod()
        {
            // Iterates the current list, so rows added later receive the method only through
            // AddNewRow's initializer.
            foreach (Test090601DetailEntry detail in DetailEntry)
            {
                detail.TestMethod = TestMethod;
            }
        }

        private void SetPTestMethod()
        {
            foreach (Test090601DetailEntry detail in DetailEntry)
            {
                detail.PTestMethod = PTestMethod;
            }
        }

        private void SetmBefore1()
        {
            foreach (Test090601DetailEntry detail in DetailEntry)
            {
                detail.mBefore1 = mBefore1;
            }
        }

        private void SetPmBefore1()
        {
            foreach (Test090601DetailEntry detail in DetailEntry)
            {
                detail.PmBefore1 = PmBefore1;
            }
        }

        private void SetmAfter1()
        {
            if (TestMethod)
                mDrySmpl1 = mAfter1;
        }

        private void SetPmAfter1()
        {
            // There is no TestMethod check here, so PmDrySmpl1 always follows PmAfter1, including
            // when PmAfter1 becomes null.
            PmDrySmpl1 = PmAfter1;
        }

        private void SetmBefore2()
        {
            foreach (Test090601DetailEntry detail in DetailEntry)
            {
                detail.mBefore2 = mBefore2;
            }
        }

        private void SetPmBefore2()
        {
            foreach (Test090601DetailEntry detail in DetailEntry)
            {
                detail.PmBefore2 = PmBefore2;
            }
        }

        private void SetmAfter2()
        {
            if (TestMethod)
                mDrySmpl2 = mAfter2;
        }

        private void SetPmAfter2()
        {
            PmDrySmpl2 = PmAfter2;
        }

        private void SetmDrySmpl1()
        {
            foreach (Test090601DetailEntry detail in DetailEntry)
            {
                detail.mDrySmpl1 = mDrySmpl1;
            }
        }

        private void SetPmDrySmpl1()
        {
            foreach (Test090601DetailEntry detail in DetailEntry)
            {
                detail.PmDrySmpl1 = PmDrySmpl1;
            }
        }

        private void SetmDrySmpl2()
        {
            foreach (Test090601DetailEntry detail in DetailEntry)
            {
                detail.mDrySmpl2 = mDrySmpl2;
            }
        }

        private void SetPmDrySmpl2()
        {
            foreach (Test090601DetailEntry detail in DetailEntry)
            {
                detail.PmDrySmpl2 = PmDrySmpl2;
            }
        }


        /// <summary>
        /// Runs on every PTestMethod change. When the value is false, the before and after masses,
        /// both pass rates and the average are cleared through the plain setters, so no rate
        /// recalculation starts. Clearing mBefore1/2 still pushes null to every row, and clearing
        /// mAfter1/2 does not copy into the dry masses because _testmethod is already false. In
        /// both branches the P dry sample masses are cleared and pushed to the rows.
        /// </summary>
        private void ClearData1(bool testMethod)
        {
            if (!testMethod)
            {
                mBefore1 = default(decimal?);
                mBefore2 = default(decimal?);
                mAfter1 = default(decimal?);
                mAfter2 = default(decimal?);
                PassRate1 = default(decimal?);
                PassRate2 = default(decimal?);
                AvgPassRate = default(decimal?);
                PmDrySmpl1 = default(decimal?);
                PmDrySmpl2 = default(decimal?);
            }
            else
            {
                PmDrySmpl1 = default(decimal?);
                PmDrySmpl2 = default(decimal?);
            }
        }

        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                // The PTestMethod branch always runs SetTableReadOnly and then ClearData1, even
                // when the flag is set to the value it already had.
                if (propertyName == "PTestMethod")
                {
                    if (SetTableReadOnly != null)
                    {
                        SetTableReadOnly(PTestMethod);
                    }
                    ClearData1(PTestMethod);
                }
                
                // 编辑为手动输入时 计算逻辑
                if (PTestMethod)
                {
                    // 1.计算每组试样的通过率
                    if (propertyName == "PmBefore1" || propertyName == "PmAfter1")
                    {
                        // Any missing mass or a zero before mass sets the rate to null instead of
                        // calculating it. For example, PmBefore1 = 200 and PmAfter1 = 150 give 25,
                        // and PmBefore1 = 0 gives null.
                        if (PmBefore1 != null && PmAfter1 != null && PmBefore1 != 0)
                        {
                            // GetPassRate's result is passed through DataConvert.RoundNumeric with
                            // 2 before it is stored.
                            PPassRate1 = DataConvert.RoundNumeric(GetPassRate(PmBefore1.Value, PmAfter1.Value), 2);
                        }
                        else
                        {
                            PPassRate1 = null;
                        }
                    }
                    if (propertyName == "PmBefore2" || propertyName == "PmAfter2")
                    {
                        if (PmBefore2 != null && PmAfter2 != null && PmBefore2 != 0)
                        {
                            PPassRate2 = DataConvert.RoundNumeric(GetPassRate(PmBefore2.Value, PmAfter2.Value), 2);
                        }
                        else
                        {
                            PPassRate2 = null;
                        }
                    }
                    // 2.计算通过率的平均值
                    if (propertyName == "PPassRate1" || propertyName == "PPassRate2")
                    {
                        // Only the rates that are present go into the list. If AutoAvg returns
                        // null, PAvgPassRate becomes null; otherwise it goes through RoundNumeric
                        // with 2.
                        List<decimal> results = new List<decimal>();
                        if (PPassRate1 != null)
                        {
                            results.Add(PPassRate1.Value);
                        }
                        if (PPassRate2 != null)
                        {
                            results.Add(PPassRate2.Value);
                        }
                        decimal? avgResult = TestCalculate.AutoAvg(results);
                        PAvgPassRate = avgResult == null ? avgResult : DataConvert.RoundNumeric(avgResult.Value, 2);
                    }
                }
                // Runs for every property name, including when PTestMethod is false and nothing
                // was calculated.
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Turns each row's PAvgPctSieveResi into a running total in list order, not TestSerial
        /// order. A null value, whether in the row itself or in the previous total, makes that
        /// row's total null, and the null carries on to every later row. For example, 5, 10, null,
        /// 3 give 5, 15, null, null.
        /// </summary>
        private void AutoAccPctSieveResi()
        {
            // 为空则不自动计算
            if (DetailEntry == null)
                return;
            // 自动计算
            for (int i = 0; i < DetailEntry.Count; i++)
            {
                if (i == 0)
                {
                    // The first row has no previous total, so its total is its own value, even
                    // when that value is null.
                    DetailEntry[i].PAccPctSieveResi = DetailEntry[i].PAvgPctSieveResi;
                }
                else
                {
                    if (DetailEntry[i - 1].PAccPctSieveResi != null && DetailEntry[i].PAvgPctSieveResi != null)
                    {
                        DetailEntry[i].PAccPctSieveResi = DetailEntry[i - 1].PAccPctSieveResi.Value + DetailEntry[i].PAvgPctSieveResi.Value;
                    }
                    else
                    {
                        DetailEntry[i].PAccPctSieveResi = null;
                    }
                }
            }
        }

        #endregion

        #region 新增行

        public void AddNewRow()
        {
            if (DetailEntry.Count >= Detail_count)
            {
                return;
            }
            // Takes the lowest serial not held by any remaining row, so serials stay unique after
            // RemoveNullRow.
            int MaxSerial = 1;
            // For example, with serials 1, 2 and 4 left after a removal, the loop stops at 3.
            while (DetailEntry.Any(item => item.TestSerial == MaxSerial))
            {
                MaxSerial++;
            }
            // The new row is seeded from the header's current shared values through its plain
            // setters, so none of the P-side calculations run during creation.
            Test090601DetailEntry newone = new Test090601DetailEntry
            {
                TestSerialID = this.TestSerialID,
                TestSerial = MaxSerial,
                TestMethod = this.TestMethod,
                mBefore1 = this.mBefore1,
                mBefore2 = this.mBefore2,
                mDrySmpl1 = this.mDrySmpl1,
                mDrySmpl2 = this.mDrySmpl2,
                RefreshData = RefreshData,
                RefreshMsg = RefreshMsg
            };
            // Only rows made here are subscribed; rows placed in the list through the DetailEntry
            // setter do not trigger the running-total recalculation.
            newone.AutoAccPctSieveResi += new Test090601EntryAutoAccPctSieveResi(AutoAccPctSieveResi);
            DetailEntry.Add(newone);

            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        #endregion

        #region  删除行

        public void RemoveNullRow()
        {
            // Loops over a ToList copy so that removing rows does not invalidate the enumeration.
            // Removals can leave gaps in TestSerial, and AddNewRow fills those gaps again.
            foreach (Test090601DetailEntry detail in DetailEntry.ToList())
            {
                if (detail.IsNullEntry)
                {
                    DetailEntry.Remove(detail);
                }
            }

            if (RefreshData != null)
            {
                RefreshData();
            }
        }
        #endregion
    }

    /// <summary>
    /// 改性沥青混合料 -> 密度试验 -> 级配类型&矿料名
    /// </summary>
    [Serializable]
    public class Test090601MixtureNameAndGradationType
    {
        /// <summary>
        /// Plain holder for a mixture name and gradation type pair. It has no behaviour and holds
        /// no reference to a Test090601Entry.
        /// </summary>
        private string _mixturename;
        private string _gradationtype;

        public string MixtureName
        {
            get { return _mixturename; }
            set { _mixturename = value; }
        }

        public string GradationType
        {
            get { return _gradationtype; }
            set { _gradationtype = value; }
        }
    }

}
