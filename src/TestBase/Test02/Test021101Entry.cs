/*
 * Computes a mud content percentage from up to DETAIL_COUNT row entries, recalculating as masses
 * are entered. The setter for PmBefore or PmAfter on each Test021101DetailEntry calls its
 * SetMBeforeAll or SetMAfterAll delegate, which AddNewRow points at the parent's SetMBefore or
 * SetMAfter. Those methods total the row values that are present into the parent's PmBefore or
 * PmAfter. Those setters call SetGrainCont, which derives (before - after) * 100 / before. When
 * RefreshData is set, it runs after each total, after the content and after a row is added.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Utlity;

namespace Entry.TestBase.Test02
{
    /// <summary>
    /// 水筛法碎石和卵石的泥块含量
    /// </summary>
    [Serializable]
    public class Test021101Entry : BaseEntry
    {
        /// <summary>
        /// 明细数量
        /// </summary>
        public const int DETAIL_COUNT = 3;
        #region 委托定义
        /// <summary>
        /// 刷新
        /// </summary>
        [NonSerialized]
        public Test021101EntryRefreshData RefreshData;
        #endregion

        #region 其他变量定义

        /// <summary>
        /// The parent's before and after fields hold row totals, not one measurement; they are
        /// filled by SetMBefore and SetMAfter.
        /// </summary>
        private String _testserialid;
        private Decimal? _mbefore;
        private Decimal? _mafter;
        private Decimal? _graincont;

        /// <summary>
        /// Starts empty from the constructor and grows only through AddNewRow, up to DETAIL_COUNT
        /// entries.
        /// </summary>
        private List<Test021101DetailEntry> detailEntry;
        #endregion

        #region 其他变量属性引用定义



        /// <summary>
        /// 一筒试验流水号
        /// </summary>		
        public String TestSerialID
        {
            get
            {
                return _testserialid;
            }
            set
            {
                _testserialid = value;
            }
        }

        /// <summary>
        /// 水洗前干燥的试样和容器的总质量m1 (g)
        /// </summary>		
        public Decimal? mBefore
        {
            get
            {
                return _mbefore;
            }
            set
            {
                // A plain write skips SetGrainCont, so GrainCont keeps its previous value.
                _mbefore = value;
            }
        }

        /// <summary>
        /// 水洗后干燥的试样和容器的总质量m2 (g)
        /// </summary>		
        public Decimal? mAfter
        {
            get
            {
                return _mafter;
            }
            set
            {
                _mafter = value;
            }
        }

        /// <summary>
        /// 泥块含量Δ (%)
        /// </summary>		
        public Decimal? GrainCont
        {
            get
            {
                return _graincont;
            }
            set
            {
                _graincont = value;
            }
        }


        /// <summary>
        /// 水洗前干燥的试样和容器的总质量m1 (g)
        /// </summary>		
        public Decimal? PmBefore
        {
            get
            {
                return _mbefore;
            }
            set
            {
                _mbefore = value;
                // Unlike the plain setter, this one triggers SetGrainCont through
                // OnDetailPropertyChanged, so the content follows every new total.
                OnDetailPropertyChanged("PmBefore");
            }
        }

        /// <summary>
        /// 水洗后干燥的试样和容器的总质量m2 (g)
        /// </summary>		
        public Decimal? PmAfter
        {
            get
            {
                return _mafter;
            }
            set
            {
                _mafter = value;
                OnDetailPropertyChanged("PmAfter");
            }
        }

        /// <summary>
        /// 泥块含量Δ (%)
        /// </summary>		
        public Decimal? PGrainCont
        {
            get
            {
                return _graincont;
            }
            set
            {
                // Stored without a follow-up call, so SetGrainCont can write it without recursion.
                _graincont = value;
            }
        }

        /// <summary>
        /// 试验明细
        /// </summary>
        public List<Test021101DetailEntry> DetailEntry
        {
            // The setter replaces the list without wiring the new rows to SetMBefore or SetMAfter;
            // only AddNewRow subscribes them.
            get { return detailEntry; }
            set { detailEntry = value; }
        }


        #endregion

        /// <summary>
        /// 平均泥块含量公式
        /// </summary>
        public Func<decimal, decimal, decimal> GetGrainContAll = (decimal mball, decimal maall) =>
        {
            // Public and reassignable, this is the formula SetGrainCont applies to the two totals;
            // a zero mball is excluded before the call.
            return (mball - maall) * 100 / mball;
        };

        /// <summary>
        /// Creates the list up front so AddNewRow, SetMBefore and SetMAfter can use it without null
        /// checks.
        /// </summary>
        public Test021101Entry()
        {
            this.detailEntry = new List<Test021101DetailEntry>();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the list exists before the refresh callback
        /// is stored.
        /// </summary>
        public Test021101Entry(Test021101EntryRefreshData refreshData)
            : this()
        {
            this.RefreshData = refreshData;
        }


        /// <summary>
        /// Only the two total properties lead anywhere; any other name does nothing.
        /// </summary>
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                if (propertyName == "PmBefore" || propertyName == "PmAfter")
                {
                    SetGrainCont();
                }
            }
            catch (System.Exception e)
            {
                LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }

        /// <summary>
        /// 设置水洗前总质量
        /// </summary>
        private void SetMBefore()
        {
            // Rows with no value are skipped rather than counted as zero.
            List<decimal> mbefore = this.DetailEntry.Where(item => item.mBefore.HasValue).Select(item => item.mBefore.Value).ToList();
            // Sum of an empty list is 0, so the count check below is what tells "no data" apart
            // from a real zero.
            decimal? result = mbefore.Sum();
            // Example: rows 1000.0, 1002.5 and an empty one give a count of 2 and a total of
            // 2002.5; with all rows empty, the total becomes null, not 0.
            if (mbefore.Count > 0)
            {
                this.PmBefore = DataConvert.RoundNumeric(result.Value, 1);
            }
            else
            {
                this.PmBefore = null;
            }

            // This refresh comes after the one SetGrainCont already made while PmBefore was being
            // set.
            if (RefreshData != null)
            {
                RefreshData();
            }

        }

        /// <summary>
        /// 设置水洗后总质量
        /// </summary>
        private void SetMAfter()
        {
            // Mirrors SetMBefore for the after-wash masses: empty rows are ignored and no values
            // at all gives null.
            List<decimal> mafter = this.DetailEntry.Where(item => item.mAfter.HasValue).Select(item => item.mAfter.Value).ToList();
            decimal? result = mafter.Sum();
            if (mafter.Count > 0)
            {
                this.PmAfter = DataConvert.RoundNumeric(result.Value, 1);
            }
            else
            {
                this.PmAfter = null;
            }
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// 设置泥块含量
        /// </summary>
        private void SetGrainCont()
        {
            // The total before-mass is the divisor, so both totals must exist and it must be
            // nonzero. Example: 2000.0 before and 1990.0 after give (2000 - 1990) * 100 / 2000 =
            // 0.5, then passed to RoundNumeric with 1. Otherwise the content is null.
            if (this.mBefore != null && this.mAfter != null && this.mBefore.Value != 0)
            {
                this.PGrainCont = DataConvert.RoundNumeric(GetGrainContAll(this.mBefore.Value, this.mAfter.Value), 1);
            }
            else
            {
                this.PGrainCont = null;
            }
            if (RefreshData != null)
            {
                RefreshData();
            }
        }


        /// <summary>
        /// 添加一行
        /// </summary>
        public void AddNewRow()
        {
            // At most DETAIL_COUNT rows can exist.
            if (this.detailEntry.Count >= DETAIL_COUNT)
            {
                return;
            }
            // Row numbers follow insertion order, 1 to DETAIL_COUNT.
            int i = DetailEntry.Count + 1;
            // TestSerialID is copied when the row is created; changing the parent's value later
            // does not update existing rows.
            Test021101DetailEntry entry = new Test021101DetailEntry()
            {
                TestSerialID = this.TestSerialID,
                TestSerial = i
            };
            // Links the row's entry events to the parent totals, so typing a mass in the row
            // recalculates the totals and the content.
            entry.SetMBeforeAll += new Test021101EntrySetMBeforeAll(SetMBefore);
            entry.SetMAfterAll += new Test021101EntrySetMAfterAll(SetMAfter);
            // Adding a row does not recompute the totals; that happens on the row's first mass
            // entry.
            DetailEntry.Add(entry);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
    }

    /// <summary>
    /// 每个筒实验细节
    /// </summary>
    [Serializable]
    public class Test021101DetailEntry : BaseEntry
    {

        #region 委托定义

        /// <summary>
        /// 设置水洗前总质量(公式用)
        /// </summary>
        [NonSerialized]
        public Test021101EntrySetMBeforeAll SetMBeforeAll;

        /// <summary>
        /// 设置水洗后总质量(公式用)
        /// </summary>
        [NonSerialized]
        public Test021101EntrySetMAfterAll SetMAfterAll;
        #endregion


        #region 其他变量定义

        /// <summary>
        /// Each row keeps its own copies of the identifiers and masses; the parent only reads
        /// mBefore and mAfter when summing.
        /// </summary>
        private int _testdata1id;
        private String _testserialid;
        /// <summary>
        /// Set by AddNewRow to the row's position at creation time.
        /// </summary>
        private int? _testserial;
        private String _graingrade;
        private Decimal? _mbefore;
        private Decimal? _mafter;

        #endregion

        #region 其他变量属性引用定义

        /// <summary>
        /// 主键id
        /// </summary>		
        public int TestData1ID
        {
            get
            {
                return _testdata1id;
            }
            set
            {
                _testdata1id = value;
            }
        }

        /// <summary>
        /// 一筒试验流水号（外键）
        /// </summary>		
        public String TestSerialID
        {
            get
            {
                return _testserialid;
            }
            set
            {
                _testserialid = value;
            }
        }

        /// <summary>
        /// 一筒试验下试验筒号
        /// </summary>		
        public int? TestSerial
        {
            get
            {
                return _testserial;
            }
            set
            {
                _testserial = value;
            }
        }

        /// <summary>
        /// 石子粒级
        /// </summary>		
        public String GrainGrade
        {
            get
            {
                return _graingrade;
            }
            set
            {
                _graingrade = value;
            }
        }

        /// <summary>
        /// 水洗前干燥的试样和容器的总质量m1 (g)
        /// </summary>		
        public Decimal? mBefore
        {
            get
            {
                return _mbefore;
            }
            set
            {
                // Writing through mBefore changes what the parent will sum next time, but does not
                // trigger a new total.
                _mbefore = value;
            }
        }

        /// <summary>
        /// 水洗后干燥的试样和容器的总质量m2 (g)
        /// </summary>		
        public Decimal? mAfter
        {
            get
            {
                return _mafter;
            }
            set
            {
                _mafter = value;
            }
        }



        /// <summary>
        /// 石子粒级
        /// </summary>		
        public String PGrainGrade
        {
            get
            {
                return _graingrade;
            }
            set
            {
                _graingrade = value;
            }
        }


        /// <summary>
        /// 水洗前干燥的试样和容器的总质量m1 (g)
        /// </summary>		
        public Decimal? PmBefore
        {
            get
            {
                return _mbefore;
            }
            set
            {
                _mbefore = value;
                // This is the path that pushes a new value up to the parent total.
                OnDetailPropertyChanged("PmBefore");
            }
        }

        /// <summary>
        /// 水洗后干燥的试样和容器的总质量m2 (g)
        /// </summary>		
        public Decimal? PmAfter
        {
            get
            {
                return _mafter;
            }
            set
            {
                _mafter = value;
                OnDetailPropertyChanged("PmAfter");
            }
        }

        #endregion

        /// <summary>
        /// Routes each mass name to its own parent callback; an exception is logged and rethrown.
        /// </summary>
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                if (propertyName == "PmBefore")
                {
                    AutoMBeforeAll();
                }
                if (propertyName == "PmAfter")
                {
                    AutoMAfterAll();
                }
            }
            catch (System.Exception e)
            {
                LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }

        /// <summary>
        /// 自动计算水洗前总质量
        /// </summary>
        private void AutoMBeforeAll()
        {
            // Rows not created by AddNewRow have no subscriber, so the edit stays local.
            if (this.SetMBeforeAll != null)
            {
                this.SetMBeforeAll();
            }
        }

        /// <summary>
        /// This is the after-wash counterpart of AutoMBeforeAll; it does nothing when SetMAfterAll
        /// has no subscriber.
        /// </summary>
        private void AutoMAfterAll()
        {
            if (this.SetMAfterAll != null)
            {
                this.SetMAfterAll();
            }
        }


        /// <summary>
        /// 空值检验方案1
        /// </summary>
        public Boolean CheckNull()
        {
            return false;
        }
    }

}
