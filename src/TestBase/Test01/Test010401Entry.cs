/*
 * Holds a test sheet built from two kinds of detail: a main list of Test010401DetailEntry_1 rows,
 * capped at GROUP_COUNT, and per-group Test010401DetailEntry_2 rows that the base class keeps in
 * DataSource plus a separate Current editing item. Sheet-wide settings (coefficient, penetration
 * force, direct flag) are copied into the group rows when they change. Plain setters copy through
 * the rows' plain properties; P setters copy through the rows' P properties and also cover
 * Current. Main rows call back into the sheet to recompute three averages, and the caller-supplied
 * RefreshData runs after rows are added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace Entry.TestBase.Test01
{
    /// <summary>
    /// 表_表1.1_1_1工地击实试验报告(套数未知)
    /// </summary>
    [Serializable]
    public class Test010401Entry : TestGroupBase<Test010401DetailEntry_2, DataSourceItem<Test010401DetailEntry_2>>
    {
        #region Constructors
        /// <summary>
        /// The main list is created here, so DetailList is not null on a new sheet; the group limit
        /// is set before InitDataSource is called.
        /// </summary>
        public Test010401Entry()
        {
            detailList = new List<Test010401DetailEntry_1>();
            IsLimitedGroup = true;
            // MaxGroup and the cap in AddNewRow both come from GROUP_COUNT, so one change adjusts
            // both limits.
            MaxGroup = GROUP_COUNT;
            this.InitDataSource();
        }

        /// <summary>
        /// Runs the parameterless constructor first, then stores the refresh callback and
        /// subscribes setIsDirect, which PIsDirect invokes with each new flag. Passing null for
        /// setIsDirect leaves IsDirectChanged null, a case PIsDirect checks for.
        /// </summary>
        public Test010401Entry(Action refreshData, Action<bool> setIsDirect) : this()
        {
            RefreshData = refreshData;
            IsDirectChanged += setIsDirect;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Used as MaxGroup in the constructor and as the main-row cap in AddNewRow: with 3, a
        /// fourth main row is refused.
        /// </summary>
        public const int GROUP_COUNT = 3;       //组数
        public const int DETAIL1_COUNT = 3;     //最大烧杯加料数
        public const int DETAIL2_COUNT = 3;     //最大吸液管数
        /// <summary>
        /// Cap on the rows AddNewRow2 adds to Current.
        /// </summary>
        public const int DETAIL2_COUNT2 = 14;   //最大表格行数
        public const double PNTR_2P5 = 2.5;     //贯入作用力公斤数
        public const double PNTR_5 = 5;         //贯入作用力公斤数
        /// <summary>
        /// NonSerialized keeps subscribers out of binary serialization of the sheet, so a
        /// deserialized sheet has IsDirectChanged null until something subscribes again.
        /// </summary>
        [NonSerialized]
        public Action<bool> IsDirectChanged;

        /// <summary>
        /// 试验编号
        /// </summary>
        private string _testserialid;
        /// <summary>
        /// 平均膨胀量
        /// </summary>
        private decimal? _avgexparatio;
        /// <summary>
        /// 平均干密度
        /// </summary>
        private decimal? _davgdry;
        /// <summary>
        /// 平均含水量
        /// </summary>
        private decimal? _mavgwater;
        /// <summary>
        /// 修正系数
        /// </summary>
        private decimal? _coef;
        /// <summary>
        /// 贯入作用力
        /// </summary>
        private decimal? _pntr;
        /// <summary>
        /// 击次
        /// </summary>
        private int? _hittimes;
        /// <summary>
        /// 最佳含水量
        /// </summary>
        private decimal? _wopti;
        /// <summary>
        /// 最大干密度
        /// </summary>
        private decimal? _dmaxdry;
        /// <summary>
        /// 感量0.01mm(2.50mm)
        /// </summary>
        private decimal? _p25_1;
        /// <summary>
        /// CBR2.5(%)
        /// </summary>
        private decimal? _cbr25_1;
        /// <summary>
        /// 0.01mm(5.00mm)
        /// </summary>
        private decimal? _p50_1;
        /// <summary>
        /// CBR5.0(%)
        /// </summary>
        private decimal? _cbr50_1;
        /// <summary>
        /// CBR(%)
        /// </summary>
        private decimal? _cbr1;
        /// <summary>
        /// 感量0.01mm(2.50mm)
        /// </summary>
        private decimal? _p25_2;
        /// <summary>
        /// CBR2.5(%)
        /// </summary>
        private decimal? _cbr25_2;
        /// <summary>
        /// 0.01mm(5.00mm)
        /// </summary>
        private decimal? _p50_2;
        /// <summary>
        /// CBR5.0(%)
        /// </summary>
        private decimal? _cbr50_2;
        /// <summary>
        /// CBR(%)
        /// </summary>
        private decimal? _cbr2;
        /// <summary>
        /// 感量0.01mm(2.50mm)
        /// </summary>
        private decimal? _p25_3;
        /// <summary>
        /// CBR2.5(%)
        /// </summary>
        private decimal? _cbr25_3;
        /// <summary>
        /// 0.01mm(5.00mm)
        /// </summary>
        private decimal? _p50_3;
        /// <summary>
        /// CBR5.0(%)
        /// </summary>
        private decimal? _cbr50_3;
        /// <summary>
        /// CBR(%)
        /// </summary>
        private decimal? _cbr3;
        /// <summary>
        /// 承载比
        /// </summary>
        private decimal? _cbr;

        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestSerialID
        {
            // Unlike the other plain accessors, Coef, Pntr and IsDirect do more than store: their
            // setters also copy the value into every group row.
            get { return _testserialid; }
            set { _testserialid = value;
            }
        }
        /// <summary>
        /// 平均膨胀量
        /// </summary>
        public decimal? AvgExpaRatio
        {
            get { return _avgexparatio; }
            set { _avgexparatio = value;
            }
        }
        /// <summary>
        /// 平均干密度
        /// </summary>
        public decimal? dAvgDry
        {
            get { return _davgdry; }
            set { _davgdry = value;
            }
        }
        /// <summary>
        /// 平均含水量
        /// </summary>
        public decimal? mAvgWater
        {
            get { return _mavgwater; }
            set { _mavgwater = value;
            }
        }
        /// <summary>
        /// 修正系数
        /// </summary>
        public decimal? Coef
        {
            get { return _coef; }
            set { _coef = value;
            // Copies the new value into the plain Coef of every row in DataSource; Current is not
            // included.
            SetCoef();
            }
        }
        /// <summary>
        /// 贯入作用力
        /// </summary>
        public decimal? Pntr
        {
            get { return _pntr; }
            set { _pntr = value;
            // Copies the new force into the plain Pntr of every row in DataSource; Current is not
            // included.
            SetPntr();
            }
        }
        /// <summary>
        /// 击次
        /// </summary>
        public int? HitTimes
        {
            get { return _hittimes; }
            set { _hittimes = value;
            }
        }
        /// <summary>
        /// 最佳含水量
        /// </summary>
        public decimal? wOpti
        {
            get { return _wopti; }
            set { _wopti = value;
            }
        }
        /// <summary>
        /// 最大干密度
        /// </summary>
        public decimal? dMaxDry
        {
            get { return _dmaxdry; }
            set { _dmaxdry = value;
            }
        }
        public bool IsDirect
        {
            get
            {
                return _isdirect;
            }
            set
            {
                _isdirect = value;
                // Copies the flag into every group row's plain IsDirect without raising
                // IsDirectChanged, unlike PIsDirect.
                SetIsDirect();
            }
        }

        /// <summary>
        /// 平均膨胀量
        /// </summary>
        public decimal? PAvgExpaRatio
        {
            // AutoAvgExpaRatio, AutoAvgDry and AutoAvgWater write their results through
            // PAvgExpaRatio, PdAvgDry and PmAvgWater, so each new average reaches the base handler
            // under its P name.
            get { return _avgexparatio; }
            set { _avgexparatio = value;
            OnValueChangedCals("PAvgExpaRatio");
            }
        }
        /// <summary>
        /// 平均干密度
        /// </summary>
        public decimal? PdAvgDry
        {
            get { return _davgdry; }
            set { _davgdry = value;
            OnValueChangedCals("PdAvgDry");
            }
        }
        /// <summary>
        /// 平均含水量
        /// </summary>
        public decimal? PmAvgWater
        {
            get { return _mavgwater; }
            set { _mavgwater = value;
            OnValueChangedCals("PmAvgWater");
            }
        }
        /// <summary>
        /// 修正系数
        /// </summary>
        public decimal? PCoef
        {
            get { return _coef; }
            set { _coef = value;
            // Copies the value into the PCoef of every group row and of Current.
            SetPCoef();
            }
        }
        /// <summary>
        /// 贯入作用力
        /// </summary>
        public decimal? PPntr
        {
            get { return _pntr; }
            set { _pntr = value;
            // Copies the value into the PPntr of every group row and of Current.
            SetPPntr();
            }
        }
        /// <summary>
        /// 击次
        /// </summary>
        public int? PHitTimes
        {
            get { return _hittimes; }
            set { _hittimes = value;
            OnValueChangedCals("PHitTimes");
            }
        }
        /// <summary>
        /// 最佳含水量
        /// </summary>
        public decimal? PwOpti
        {
            get { return _wopti; }
            set { _wopti = value;
            OnValueChangedCals("PwOpti");
            }
        }
        /// <summary>
        /// 最大干密度
        /// </summary>
        public decimal? PdMaxDry
        {
            get { return _dmaxdry; }
            set { _dmaxdry = value;
            OnValueChangedCals("PdMaxDry");
            }
        }       
        /// <summary>
        /// 是否直读
        /// </summary>
        public bool PIsDirect
        {
            get
            {
                return _isdirect;
            }
            set
            {
                _isdirect = value;
                // Rows are updated before IsDirectChanged fires, so a subscriber already sees the
                // new flag on every row.
                SetPIsDirect();
                // The null check covers a sheet built without the two-argument constructor, or a
                // deserialized one.
                if (IsDirectChanged != null) IsDirectChanged(value);
            }
        }
        /// <summary>
        /// 感量0.01mm(2.50mm)
        /// </summary>
        public decimal? P25_1
        {
            // Plain per-group accessors store only; the PP and PCBR variants below share these
            // fields and also call OnValueChangedCals.
            get { return _p25_1; }
            set { _p25_1 = value;
            }
        }
        /// <summary>
        /// CBR2.5(%)
        /// </summary>
        public decimal? CBR25_1
        {
            get { return _cbr25_1; }
            set { _cbr25_1 = value;
            }
        }
        /// <summary>
        /// 0.01mm(5.00mm)
        /// </summary>
        public decimal? P50_1
        {
            get { return _p50_1; }
            set { _p50_1 = value;
            }
        }
        /// <summary>
        /// CBR5.0(%)
        /// </summary>
        public decimal? CBR50_1
        {
            get { return _cbr50_1; }
            set { _cbr50_1 = value;
            }
        }
        /// <summary>
        /// CBR(%)
        /// </summary>
        public decimal? CBR1
        {
            get { return _cbr1; }
            set { _cbr1 = value;
            }
        }
        /// <summary>
        /// 感量0.01mm(2.50mm)
        /// </summary>
        public decimal? P25_2
        {
            get { return _p25_2; }
            set { _p25_2 = value;
            }
        }
        /// <summary>
        /// CBR2.5(%)
        /// </summary>
        public decimal? CBR25_2
        {
            get { return _cbr25_2; }
            set { _cbr25_2 = value;
            }
        }
        /// <summary>
        /// 0.01mm(5.00mm)
        /// </summary>
        public decimal? P50_2
        {
            get { return _p50_2; }
            set { _p50_2 = value;
            }
        }
        /// <summary>
        /// CBR5.0(%)
        /// </summary>
        public decimal? CBR50_2
        {
            get { return _cbr50_2; }
            set { _cbr50_2 = value;
            }
        }
        /// <summary>
        /// CBR(%)
        /// </summary>
        public decimal? CBR2
        {
            get { return _cbr2; }
            set { _cbr2 = value;
            }
        }
        /// <summary>
        /// 感量0.01mm(2.50mm)
        /// </summary>
        public decimal? P25_3
        {
            get { return _p25_3; }
            set { _p25_3 = value;
            }
        }
        /// <summary>
        /// CBR2.5(%)
        /// </summary>
        public decimal? CBR25_3
        {
            get { return _cbr25_3; }
            set { _cbr25_3 = value;
            }
        }
        /// <summary>
        /// 0.01mm(5.00mm)
        /// </summary>
        public decimal? P50_3
        {
            get { return _p50_3; }
            set { _p50_3 = value;
            }
        }
        /// <summary>
        /// CBR5.0(%)
        /// </summary>
        public decimal? CBR50_3
        {
            get { return _cbr50_3; }
            set { _cbr50_3 = value;
            }
        }
        /// <summary>
        /// CBR(%)
        /// </summary>
        public decimal? CBR3
        {
            get { return _cbr3; }
            set { _cbr3 = value;
            }
        }
        /// <summary>
        /// 承载比
        /// </summary>
        public decimal? CBR
        {
            get { return _cbr; }
            set { _cbr = value;
            }
        }
        public bool IsCorrectChart1
        {
            get
            {
                return _iscorrectchart1;
            }
            set
            {
                // Neither IsCorrectChart nor PIsCorrectChart setters trigger any recalculation or
                // notification; both only write the shared flag.
                _iscorrectchart1 = value;
            }
        }
        public bool IsCorrectChart2
        {
            get
            {
                return _iscorrectchart2;
            }
            set
            {
                _iscorrectchart2 = value;
            }
        }
        public bool IsCorrectChart3
        {
            get
            {
                return _iscorrectchart3;
            }
            set
            {
                _iscorrectchart3 = value;
            }
        }
         /// <summary>
        /// 感量0.01mm(2.50mm)
        /// </summary>
        public decimal? PP25_1
        {
            get { return _p25_1; }
            set { _p25_1 = value;
            // Each P setter here passes its own name to OnValueChangedCals; this class adds no
            // branch for any name, so only the base handler reacts.
            OnValueChangedCals("PP25_1");
            }
        }
        /// <summary>
        /// CBR2.5(%)
        /// </summary>
        public decimal? PCBR25_1
        {
            get { return _cbr25_1; }
            set { _cbr25_1 = value;
            OnValueChangedCals("PCBR25_1");
            }
        }
        /// <summary>
        /// 0.01mm(5.00mm)
        /// </summary>
        public decimal? PP50_1
        {
            get { return _p50_1; }
            set { _p50_1 = value;
            OnValueChangedCals("PP50_1");
            }
        }
        /// <summary>
        /// CBR5.0(%)
        /// </summary>
        public decimal? PCBR50_1
        {
            get { return _cbr50_1; }
            set { _cbr50_1 = value;
            OnValueChangedCals("PCBR50_1");
            }
        }
        /// <summary>
        /// CBR(%)
        /// </summary>
        public decimal? PCBR1
        {
            get { return _cbr1; }
            set { _cbr1 = value;
            OnValueChangedCals("PCBR1");
            }
        }
        /// <summary>
        /// 感量0.01mm(2.50mm)
        /// </summary>
        public decimal? PP25_2
        {
            get { return _p25_2; }
            set { _p25_2 = value;
            OnValueChangedCals("PP25_2");
            }
        }
        /// <summary>
        /// CBR2.5(%)
        /// </summary>
        public decimal? PCBR25_2
        {
            get { return _cbr25_2; }
            set { _cbr25_2 = value;
            OnValueChangedCals("PCBR25_2");
            }
        }
        /// <summary>
        /// 0.01mm(5.00mm)
        /// </summary>
        public decimal? PP50_2
        {
            get { return _p50_2; }
            set { _p50_2 = value;
            OnValueChangedCals("PP50_2");
            }
        }
        /// <summary>
        /// CBR5.0(%)
        /// </summary>
        public decimal? PCBR50_2
        {
            get { return _cbr50_2; }
            set { _cbr50_2 = value;
            OnValueChangedCals("PCBR50_2");
            }
        }
        /// <summary>
        /// CBR(%)
        /// </summary>
        public decimal? PCBR2
        {
            get { return _cbr2; }
            set { _cbr2 = value;
            OnValueChangedCals("PCBR2");
            }
        }
        /// <summary>
        /// 感量0.01mm(2.50mm)
        /// </summary>
        public decimal? PP25_3
        {
            get { return _p25_3; }
            set { _p25_3 = value;
            OnValueChangedCals("PP25_3");
            }
        }
        /// <summary>
        /// CBR2.5(%)
        /// </summary>
        public decimal? PCBR25_3
        {
            get { return _cbr25_3; }
            set { _cbr25_3 = value;
            OnValueChangedCals("PCBR25_3");
            }
        }
        /// <summary>
        /// 0.01mm(5.00mm)
        /// </summary>
        public decimal? PP50_3
        {
            get { return _p50_3; }
            set { _p50_3 = value;
            OnValueChangedCals("PP50_3");
            }
        }
        /// <summary>
        /// CBR5.0(%)
        /// </summary>
        public decimal? PCBR50_3
        {
            get { return _cbr50_3; }
            set { _cbr50_3 = value;
            OnValueChangedCals("PCBR50_3");
            }
        }
        /// <summary>
        /// CBR(%)
        /// </summary>
        public decimal? PCBR3
        {
            get { return _cbr3; }
            set { _cbr3 = value;
            OnValueChangedCals("PCBR3");
            }
        }
        /// <summary>
        /// 承载比
        /// </summary>
        public decimal? PCBR
        {
            get { return _cbr; }
            set { _cbr = value;
            OnValueChangedCals("PCBR");
            }
        }
        public bool PIsCorrectChart1
        {
            get
            {
                return _iscorrectchart1;
            }
            set
            {
                _iscorrectchart1 = value;
            }
        }
        public bool PIsCorrectChart2
        {
            get
            {
                return _iscorrectchart2;
            }
            set
            {
                _iscorrectchart2 = value;
            }
        }
        public bool PIsCorrectChart3
        {
            get
            {
                return _iscorrectchart3;
            }
            set
            {
                _iscorrectchart3 = value;
            }
        }

        /// <summary>
        /// 明细(主)
        /// </summary>
        private List<Test010401DetailEntry_1> detailList;
        public List<Test010401DetailEntry_1> DetailList
        {
            get
            {
                return detailList;
            }
            set
            {
                // Assigning a new list does not attach AutoAvgExpaRatio, AutoAvgDry, AutoAvgWater
                // or RefreshData to its rows; only AddNewRow attaches these.
                detailList = value;
            }
        }

        /// <summary>
        /// Scales a value to a percentage of a fixed divisor: 1400 gives 1400 / 7000 * 100 = 20.
        /// GetCBR5 works the same way with 10500, so 2100 gives 20.
        /// </summary>
        private Func<decimal, decimal> GetCBR25 = (arg1) =>
        {
            return (arg1 / 7000 * 100);
        };

        private Func<decimal, decimal> GetCBR5 = (arg1) =>
        {
            return (arg1 / 10500 * 100);
        };

        /// <summary>
        /// These flags back both the plain and P-prefixed properties, and all start false.
        /// </summary>
        private bool _isdirect = false;          //是否直读
        private bool _iscorrectchart1 = false;   //是否矫正曲线
        private bool _iscorrectchart2 = false;   //是否矫正曲线
        private bool _iscorrectchart3 = false;   //是否矫正曲线
        #endregion

        #region Methods


        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // Any exception from the base handler is logged with its message and stack trace
                // and then rethrown, so the setter that triggered it still fails.
                base.OnValueChangedCals(propertyName);
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 初始化组
        /// </summary>
        /// <param name="t"></param>
        /// <param name="gSerial"></param>
        public override void InitItem(DataSourceItem<Test010401DetailEntry_2> t, int gSerial)
        {
            t.GroupSerial = gSerial;
            // Every initialised group has at least one row, so the copy loop below always has
            // something to set.
            if (t.DetailEntry.Count == 0)
            {
                t.AddNewRow();
            }
            foreach (Test010401DetailEntry_2 item in t.DetailEntry)
            {
                // Copies go through the rows' plain properties, the same ones that SetCoef,
                // SetPntr and SetIsDirect use.
                item.Coef = this.Coef;
                item.Pntr = this.Pntr;
                item.IsDirect = IsDirect;
            }

        }

        /// <summary>
        /// 设置直读属性值
        /// </summary>
        private void SetIsDirect()
        {
            // Walks every group in DataSource by key; Current is left alone here, whereas
            // SetPIsDirect also updates Current.
            foreach (int groupserial in this.DataSource.Keys)
            {
                foreach (Test010401DetailEntry_2 detail in this.DataSource[groupserial].DetailEntry)
                {
                    detail.IsDirect = this.IsDirect;
                }
            }
        }

        /// <summary>
        /// 设置修正系数
        /// </summary>
        private void SetCoef()
        {
            // Same walk as SetIsDirect, for the coefficient.
            foreach (int groupserial in this.DataSource.Keys)
            {
                foreach (Test010401DetailEntry_2 detail in this.DataSource[groupserial].DetailEntry)
                {
                    detail.Coef = this.Coef;
                }
            }
        }

        /// <summary>
        /// 设置贯入力值
        /// </summary>
        private void SetPntr()
        {
            // Same walk as SetIsDirect, for the penetration force.
            foreach (int groupserial in this.DataSource.Keys)
            {
                foreach (Test010401DetailEntry_2 detail in this.DataSource[groupserial].DetailEntry)
                {
                    detail.Pntr = this.Pntr;
                }
            }
        }

        /// <summary>
        /// 设置直读
        /// </summary>
        private void SetPIsDirect()
        {
            foreach (int groupserial in this.DataSource.Keys)
            {
                foreach (Test010401DetailEntry_2 detail in this.DataSource[groupserial].DetailEntry)
                {
                    detail.PIsDirect = this.PIsDirect;
                }
            }
            // Current is walked in a second loop so the item being edited also gets the flag;
            // InitCurrent builds it as a new DataSourceItem.
            foreach (Test010401DetailEntry_2 detail in Current.DetailEntry)
            {
                detail.PIsDirect = PIsDirect;
            }

        }

        /// <summary>
        /// 设置修正系数
        /// </summary>
        private void SetPCoef()
        {
            foreach (int groupserial in this.DataSource.Keys)
            {
                foreach (Test010401DetailEntry_2 detail in this.DataSource[groupserial].DetailEntry)
                {
                    detail.PCoef = this.PCoef;
                }
            }
            // Current gets the same coefficient as the stored groups.
            foreach (Test010401DetailEntry_2 detail in Current.DetailEntry)
            {
                detail.PCoef = this.PCoef;
            }
        }

        /// <summary>
        /// 设置贯入力值
        /// </summary>
        private void SetPPntr()
        {
            foreach (int groupserial in this.DataSource.Keys)
            {
                foreach (Test010401DetailEntry_2 detail in this.DataSource[groupserial].DetailEntry)
                {
                    detail.PPntr = this.PPntr;
                }
            }
            // Current gets the same force as the stored groups.
            foreach (Test010401DetailEntry_2 detail in Current.DetailEntry)
            {
                detail.PPntr = this.PPntr;
            }
        }

        /// <summary>
        /// 自动计算平均膨胀量
        /// </summary>
        private void AutoAvgExpaRatio()
        {
            // Only rows that hold a value are collected, so an empty row counts neither toward the
            // average nor as a zero.
            List<decimal> list = this.DetailList.Where(item => item.ExpaRatio != null).Select(item => item.ExpaRatio.Value).ToList();
            decimal? value = Utlity.TestCalculate.AutoAvg(list);
            // A null result from AutoAvg is assigned as is and clears the average; otherwise the
            // average is rounded with precision 2.
            PAvgExpaRatio = value == null ? value : Utlity.DataConvert.RoundNumeric(value.Value, 2);
        }

        /// <summary>
        /// 自动计算平均干密度
        /// </summary>
        private void AutoAvgDry()
        {
            List<decimal> list = this.DetailList.Where(item => item.dDry != null).Select(item => item.dDry.Value).ToList();
            decimal? value = Utlity.TestCalculate.AutoAvg(list);
            // Same pattern for dry density, rounded with precision 2.
            PdAvgDry = value == null ? value : Utlity.DataConvert.RoundNumeric(value.Value, 2);
        }

        /// <summary>
        /// 自动计算平均含水量
        /// </summary>
        private void AutoAvgWater()
        {
            List<decimal> list = this.DetailList.Where(item => item.mWater != null).Select(item => item.mWater.Value).ToList();
            decimal? value = Utlity.TestCalculate.AutoAvg(list);
            // Water content is rounded with precision 0, unlike the other two averages.
            PmAvgWater = value == null ? value : Utlity.DataConvert.RoundNumeric(value.Value, 0);
        }

        /// <summary>
        /// 初始化当前编辑数据
        /// </summary>
        public override void InitCurrent()
        {
            // Replaces any previous editing item with a fresh one that holds exactly one row.
            current = new DataSourceItem<Test010401DetailEntry_2>();
            current.AddNewRow();
        }

        /// <summary>
        /// 新增明细(主)
        /// </summary>
        public void AddNewRow()
        {
            // With GROUP_COUNT at 3, a fourth call returns without adding a row or refreshing.
            if (this.DetailList.Count >= GROUP_COUNT)
            {
                return;
            }
            Test010401DetailEntry_1 entry = new Test010401DetailEntry_1();
            // The new row shares the sheet's refresh callback and is subscribed to the three
            // average calculations, so changes in it can recompute the sheet's averages.
            entry.RefreshData = RefreshData;
            entry.AutoAvgExpaRatio += AutoAvgExpaRatio;
            entry.AutoAvgDry += AutoAvgDry;
            entry.AutoAvgWater += AutoAvgWater;
            DetailList.Add(entry);
            // RefreshData may be unset, because the parameterless constructor does not assign it.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// 新增行(组明细)
        /// </summary>
        public void AddNewRow2()
        {
            // With DETAIL2_COUNT2 at 14, a fifteenth call leaves Current unchanged.
            if (this.Current.DetailEntry.Count >= DETAIL2_COUNT2)
            {
                return;
            }
            this.Current.AddNewRow();
            // Last() is taken as the row just added; it gets the refresh callback and the sheet's
            // current coefficient, force and direct flag through the plain setters, matching what
            // InitItem does for group rows.
            Test010401DetailEntry_2 entry = this.Current.DetailEntry.Last();
            entry.RefreshData = RefreshData;
            entry.Coef = this.Coef;
            entry.Pntr = this.Pntr;
            entry.IsDirect = IsDirect;
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        #endregion
    }
}
