/*
 * Holds one bearing-ratio test made in a steel mould. It keeps header values, one set of groups
 * handled by the generic base (DataSource) and a second set of penetration groups kept here in
 * DataSource2. Both group counts are set to three. The penetration groups are edited through one
 * working copy, Current2, which is copied out of and back into the dictionary as GroupSerial2
 * changes. Pntr, Coef and IsDirect, and their P-prefixed twins that share the same fields, push
 * each new value into every penetration group. OnValueChangedCals derives three design dry
 * densities, then asks the AutoCBR callback for each one's CBR.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entry.TestBase.Test01
{
    /// <summary>
    /// 试验明细表 顶载法承载比（钢模具） 实体类
    /// </summary>
    [Serializable]
    public class Test010402Entry : TestGroupBase<Test010402DetailEntry_2, Test010402DetailEntry_1>
    {

        /// <summary>
		/// 状态改变
		/// </summary>
        [NonSerialized]
        public Action<bool> IsDirectChanged;
        /// <summary>
        /// 自动计算承载比
        /// </summary>
        [NonSerialized]
        public Func<decimal, decimal?> AutoCBR;

        /// <summary>
        /// InitDataSource2 reads isLimitedGroup2 and MaxGroup2 to decide how many groups to build,
        /// so both must be set before it runs; with true and 3 it builds groups 1 to 3. Afterwards
        /// groupSerial2 is still 0 and current2 is null, because DataSource2 was assigned while
        /// empty and ShowFirstGroup2 did not run.
        /// </summary>
        public Test010402Entry()
        {
            this.IsLimitedGroup = true;
            this.MaxGroup = EXPA_GROUP_MAX_COUNT;
            InitDataSource();
            IsLimitedGroup2 = true;
            MaxGroup2 = PNTR_GROUP_MAX_COUNT;
            InitDataSource2();
        }

        /// <summary>
        /// this() builds both group sets first, so the three callbacks are stored only after the
        /// groups exist; groups already in DataSource2 do not receive RefreshData here.
        /// </summary>
        public Test010402Entry(Action refreshData, Action<bool> isDirectChanged, Func<decimal, decimal?> autoCBR)
            : this()
        {
            this.RefreshData = refreshData;
            this.IsDirectChanged = isDirectChanged;
            this.AutoCBR = autoCBR;
        }

        #region 属性
        /// <summary>
        /// 膨胀组高度比试验次数
        /// </summary>
        public const int EXPA_GROUP_MAX_COUNT = 3;

        /// <summary>
        /// 贯入组荷载试验次数
        /// </summary>
        public const int PNTR_GROUP_MAX_COUNT = 3;

        /// <summary>
        /// 试验编号
        /// </summary>
        private string _testserialid;
        public string TestSerialID
        {
            get { return this._testserialid; }
            set { this._testserialid = value; }
        }

        /// <summary>
        /// P值
        /// </summary>
        private decimal? _pntr;
        public decimal? Pntr
        {
            get { return _pntr; }
            // The value is also written to every group in DataSource2, so DataSource2 must already
            // exist; both constructors create it.
            set { _pntr = value; SetPntr(); }
        }

        /// <summary>
        /// K值
        /// </summary>
        private decimal? _coef;
        /// <summary>
        /// 换算系数，每种贯入仪都不同
        /// </summary>
        public decimal? Coef
        {
            get { return _coef; }
            set { _coef = value; SetCoef(); }
        }

        /// <summary>
        /// 是否直接试验
        /// </summary>
        public bool IsDirect
        {
            // IsDirect and PIsDirect share _isdirect. This setter updates the groups only; unlike
            // PIsDirect, it touches neither Current2 nor the IsDirectChanged callback.
            get { return _isdirect; }
            set { _isdirect = value; SetIsDirect(); }
        }

        /// <summary>
        /// 最佳含水率(%)
        /// </summary>
        private decimal? _wopti;
        public decimal? wOpti
        {
            get { return _wopti; }
            set { _wopti = value; }
        }

        /// <summary>
        /// 最大干密度
        /// </summary>
        private decimal? _dmaxdry;
        public decimal? dMaxDry
        {
            get { return _dmaxdry; }
            set { _dmaxdry = value; }
        }

        /// <summary>
        /// 浸泡前测定点到筒顶距离(mm)
        /// </summary>
        private decimal? _mwater;
        public decimal? mWater
        {
            get { return _mwater; }
            set { _mwater = value; }
        }

        /// <summary>
        /// 膨胀比
        /// </summary>
        private decimal? _exparatio;
        public decimal? ExpaRatio
        {
            get { return _exparatio; }
            set { _exparatio = value; }
        }

        /// <summary>
        /// 设计干密度
        /// </summary>
        private decimal? _ddrycalc1;
        public decimal? dDryCalc1
        {
            get { return _ddrycalc1; }
            set { _ddrycalc1 = value; }
        }

        /// <summary>
        /// 压实度(%)
        /// </summary>
        private decimal? _cbrdesign1;
        public decimal? CBRdesign1
        {
            get { return _cbrdesign1; }
            set { _cbrdesign1 = value; }
        }

        /// <summary>
        /// 设计承载比CBR(%)
        /// </summary>
        private decimal? _cbr1;
        public decimal? CBR1
        {
            get { return _cbr1; }
            set { _cbr1 = value; }
        }

        /// <summary>
        /// 设计干密度
        /// </summary>
        private decimal? _ddrycalc2;
        public decimal? dDryCalc2
        {
            get { return _ddrycalc2; }
            set { _ddrycalc2 = value; }
        }

        /// <summary>
        /// 压实度(%)
        /// </summary>
        private decimal? _cbrdesign2;
        public decimal? CBRdesign2
        {
            get { return _cbrdesign2; }
            set { _cbrdesign2 = value; }
        }

        /// <summary>
        /// 设计承载比CBR(%)
        /// </summary>
        private decimal? _cbr2;
        public decimal? CBR2
        {
            get { return _cbr2; }
            set { _cbr2 = value; }
        }

        /// <summary>
        /// 设计干密度
        /// </summary>
        private decimal? _ddrycalc3;
        public decimal? dDryCalc3
        {
            get { return _ddrycalc3; }
            set { _ddrycalc3 = value; }
        }

        /// <summary>
        /// 压实度(%)
        /// </summary>
        private decimal? _cbrdesign3;
        public decimal? CBRdesign3
        {
            get { return _cbrdesign3; }
            set { _cbrdesign3 = value; }
        }

        /// <summary>
        /// 设计承载比CBR(%)
        /// </summary>
        private decimal? _cbr3;
        public decimal? CBR3
        {
            get { return _cbr3; }
            set { _cbr3 = value; }
        }

        /// <summary>
        /// 是否单击选中
        /// </summary>
        private bool _isclick = false;
        public bool IsClick
        {
            get { return _isclick; }
            set { _isclick = value; }
        }

        #endregion

        #region  精简方法
        /// <summary>
        /// Returns arg1 × arg2 / 100 with no rounding; for example, 2.15 and 95 give 2.0425.
        /// </summary>
        private Func<decimal, decimal, decimal> GetdDryCalc = (arg1, arg2) =>
        {
            return arg1 * arg2 / 100;
        };

        #endregion

        #region 为了使得精简后看起来代码逻辑不变，添加的函数或变量

        [Utlity.IgnoreProperty]
        public bool PIsDirect
        {
            get { return _isdirect; }
            // Writes the shared _isdirect and pushes it to every penetration group and to
            // Current2, creating Current2 if needed. It then notifies IsDirectChanged when a
            // callback is set.
            set { _isdirect = value; SetPIsDirect(); if (IsDirectChanged != null)IsDirectChanged(value); }
        }

        private bool _isdirect = false;

        /// <summary>
        /// PPntr and PCoef share _pntr and _coef with Pntr and Coef. The P setters also update
        /// Current2, while the plain setters update only DataSource2.
        /// </summary>
        public decimal? PPntr
        {
            get { return _pntr; }
            set { _pntr = value; SetPPntr(); }
        }

        public decimal? PCoef
        {
            get { return _coef; }
            set { _coef = value; SetPCoef(); }
        }

        public decimal? PwOpti
        {
            get { return _wopti; }
            set { _wopti = value; OnPropertyChanged("PwOpti"); }
        }

        public decimal? PdMaxDry
        {
            get { return _dmaxdry; }
            // The name passed to OnPropertyChanged is the same string that OnValueChangedCals
            // compares against, so renaming this property means changing both strings.
            set { _dmaxdry = value; OnPropertyChanged("PdMaxDry"); }
        }

        public decimal? PmWater
        {
            get { return _mwater; }
            set { _mwater = value; OnPropertyChanged("PmWater"); }
        }

        public decimal? PExpaRatio
        {
            get { return _exparatio; }
            set { _exparatio = value; OnPropertyChanged("PExpaRatio"); }
        }

        public decimal? PdDryCalc1
        {
            get { return _ddrycalc1; }
            // Recomputed by OnValueChangedCals whenever it runs for PdMaxDry or PCBRdesign1, so a
            // value set directly lasts only until then.
            set { _ddrycalc1 = value; OnPropertyChanged("PdDryCalc1"); }
        }

        public decimal? PCBRdesign1
        {
            get { return _cbrdesign1; }
            set { _cbrdesign1 = value; OnPropertyChanged("PCBRdesign1"); }
        }

        public decimal? PCBR1
        {
            get { return _cbr1; }
            // Filled from the AutoCBR callback applied to PdDryCalc1; it is null when either of
            // those is missing.
            set { _cbr1 = value; OnPropertyChanged("PCBR1"); }
        }

        public decimal? PdDryCalc2
        {
            get { return _ddrycalc2; }
            set { _ddrycalc2 = value; OnPropertyChanged("PdDryCalc2"); }
        }

        public decimal? PCBRdesign2
        {
            get { return _cbrdesign2; }
            set { _cbrdesign2 = value; OnPropertyChanged("PCBRdesign2"); }
        }

        public decimal? PCBR2
        {
            get { return _cbr2; }
            set { _cbr2 = value; OnPropertyChanged("PCBR2"); }
        }

        public decimal? PdDryCalc3
        {
            get { return _ddrycalc3; }
            set { _ddrycalc3 = value; OnPropertyChanged("PdDryCalc3"); }
        }

        public decimal? PCBRdesign3
        {
            get { return _cbrdesign3; }
            set { _cbrdesign3 = value; OnPropertyChanged("PCBRdesign3"); }
        }

        public decimal? PCBR3
        {
            get { return _cbr3; }
            set { _cbr3 = value; OnPropertyChanged("PCBR3"); }
        }

        public decimal? PT3dAvgDry1
        {
            // Assumes the DataSource keys run 1, 2, 3 in order: a count above 0 is taken to mean
            // that key 1 exists.
            get { if (DataSource.Keys.Count > 0) return DataSource[1].PdAvgDry; else return null; }
        }

        public decimal? PT3dAvgDry2
        {
            get { if (DataSource.Keys.Count > 1) return DataSource[2].PdAvgDry; else return null; }
        }

        public decimal? PT3dAvgDry3
        {
            get { if (DataSource.Keys.Count > 2) return DataSource[3].PdAvgDry; else return null; }
        }

        public decimal? PT3CBR1
        {
            // Reads CBR from penetration group 1 in DataSource2.
            get { if (DataSource.Keys.Count > 0) return DataSource2[1].CBR; else return null; }
        }

        public decimal? PT3CBR2
        {
            get { if (DataSource.Keys.Count > 0) return DataSource2[2].CBR; else return null; }
        }

        public decimal? PT3CBR3
        {
            get { if (DataSource.Keys.Count > 0) return DataSource2[3].CBR; else return null; }
        }

        /// <summary>
        /// 是否单击选中
        /// </summary>
        public bool PIsClick
        {
            get { return _isclick; }
            set { _isclick = value; }
        }


        #endregion

        #region 贯入组

        /// <summary>
        /// Stays 0 until ShowFirstGroup2 or GroupSerial2 sets it; no group has key 0.
        /// </summary>
        protected int groupSerial2;

        /// <summary>
        /// 当前组
        /// </summary>
        protected Test010402DetailEntry_3 current2;

        /// <summary>
        /// The default cap when no limit is configured; the constructor lowers it to 3.
        /// </summary>
        protected int maxGroup2 = 999999;
        /// <summary>
        /// 允许最大组数
        /// </summary>
        public int MaxGroup2
        {
            get { return maxGroup2; }
            set { maxGroup2 = value; }
        }

        protected bool isLimitedGroup2 = false;
        /// <summary>
        /// 是否指定组
        /// </summary>
        public bool IsLimitedGroup2
        {
            get { return isLimitedGroup2; }
            set
            {
                isLimitedGroup2 = value;
                if (!value)
                {
                    this.MaxGroup2 = NO_LIMITED;
                }
            }
        }

        protected int MinGroup2
        {
            get { return 1; }
        }

        /// <summary>
        /// 组号
        /// </summary>
        public int GroupSerial2
        {
            get { return groupSerial2; }
            set
            {
                // Accepts only a key that exists and lies in 1..MaxGroup2. Before switching, it
                // saves Current2 into the old group if the old number is a real key, then loads
                // the new group. For example, going from 1 to 2 writes Current2 into
                // DataSource2[1] and copies DataSource2[2] into Current2; asking for 4 with
                // MaxGroup2 at 3 throws.
                if (value >= MinGroup2 && value <= MaxGroup2 && DataSource2.Keys.Contains(value))
                {
                    if (DataSource2.Keys.Contains(groupSerial2))
                        SaveCurrent2();
                    groupSerial2 = value;
                    SetCurrent2();
                }
                else
                {
                    throw new Exception("组号超出范围");
                }
            }
        }

        /// <summary>
        /// 操作组
        /// </summary>
        public Test010402DetailEntry_3 Current2
        {
            get
            {
                // Created lazily, so reading Current2 never returns null; the new object gets
                // whatever RefreshData holds at that moment.
                if (this.current2 == null)
                {
                    InitCurrent2();
                }
                return current2;

            }
        }

        protected Dictionary<int, Test010402DetailEntry_3> dataSource2;
        /// <summary>
        /// 数据源
        /// </summary>
        public Dictionary<int, Test010402DetailEntry_3> DataSource2
        {
            get { return dataSource2; }
            set
            {
                // A non-empty dictionary immediately shows group 1, so it must contain key 1, and
                // a null value fails on Count. An empty dictionary leaves the current group as it
                // was.
                dataSource2 = value; if (dataSource2.Count > 0)
                    ShowFirstGroup2();
            }
        }

        /// <summary>
        /// 显示第1组数据
        /// </summary>
        public void ShowFirstGroup2()
        {
            // Switches without calling SaveCurrent2, so unsaved edits in Current2 are replaced by
            // group 1's stored data.
            groupSerial2 = 1;
            SetCurrent2();
        }

        public void AddNewRow2()
        {
            // The new row is the last item of Current2.Current.DetailEntry; it takes this entry's
            // RefreshData, Coef, Pntr and IsDirect as they are at the time of adding.
            Current2.Current.AddNewRow();
            Test010402DetailEntry_4 t = this.Current2.Current.DetailEntry.Last();
            t.RefreshData = RefreshData;
            t.Coef = Coef;
            t.Pntr = this.Pntr;
            t.IsDirect = this.IsDirect;

            if (RefreshData != null)
            {
                RefreshData();
            }
        }

		/// <summary>
		/// 将当前组保存到数据源中
		/// </summary>
        public void SaveCurrent2()
        {
            // SaveCurrent runs before CopyTo so that pending edits inside Current2 are included.
            // groupSerial2 must name an existing key, which it does not right after construction,
            // while it is still 0.
            Current2.SaveCurrent();
            Current2.CopyTo(DataSource2[groupSerial2]);
        }

        /// <summary>
        /// 将数据源绑定到当前组
        /// </summary>
        public void SetCurrent2()
        {
            // Overwrites Current2 with the stored group without saving Current2's previous
            // contents first.
            DataSource2[groupSerial2].CopyTo(Current2);
        }

        /// <summary>
        /// 初始化数据源
        /// </summary>
        protected void InitDataSource2()
        {
            try
            {
                DataSource2 = new Dictionary<int, Test010402DetailEntry_3>();
                // When limited, MaxGroup2 groups are built (3 here); when unlimited, only group 1
                // is built.
                int loopCount = this.isLimitedGroup2 ? MaxGroup2 : MinGroup2;
                for (int i = 1; i <= loopCount; i++)
                {
                    InitGroup2(i);
                }
            }
            catch (Exception ex)
            {
                // The error is logged with its stack trace and rethrown, so a failed build aborts
                // construction.
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        /// <summary>
        /// 初始化明细表
        /// </summary>
        public void InitGroup2(int gSerial)
        {
            if (!DataSource2.Keys.Contains(gSerial))
            {
                DataSource2.Add(gSerial, new Test010402DetailEntry_3());
            }
            // Runs for existing groups too, so calling InitGroup2 again resets that group's
            // defaults.
            InitItem2(DataSource2[gSerial], gSerial);
        }

        public void InitCurrent2()
        {
            current2 = new Test010402DetailEntry_3();
            current2.RefreshData = RefreshData;
        }

        /// <summary>
        /// 初始化当前明细对象。
        /// 当明确知道新建对象，有些属性的值可能要默认为指定值时使用
        /// </summary>
        public void InitItem2(Test010402DetailEntry_3 t, int gSerial)
        {
            switch (gSerial)
            {
                // PHitTimes becomes 30 for group 1, 50 for group 2 and 98 for group 3; any other
                // group number is left as created.
                case 1: t.PHitTimes = 30; break;
                case 2: t.PHitTimes = 50; break;
                case 3: t.PHitTimes = 98; break;
                default: break;
            }
        }
        #endregion

        #region 调用1

        /// <summary>
        ///设置
        /// </summary>
        private void SetIsDirect()
        {
            foreach (int key in DataSource2.Keys)
            {
                DataSource2[key].IsDirect = this.IsDirect;
            }
        }

        /// <summary>
        ///设置
        /// </summary>
        private void SetCoef()
        {
            foreach (int key in DataSource2.Keys)
            {
                DataSource2[key].Coef = this.Coef;
            }
        }

        #endregion

        #region 调用2

        /// <summary>
        ///设置
        /// </summary>
        private void SetPntr()
        {
            foreach (int key in DataSource2.Keys)
            {
                DataSource2[key].Pntr = this.Pntr;
            }
        }

        /// <summary>
        ///设置
        /// </summary>
        private void SetPIsDirect()
        {
            foreach (int key in DataSource2.Keys)
            {
                DataSource2[key].PIsDirect = this.PIsDirect;
            }
            // Current2 is a separate object rather than one of the dictionary values, so it needs
            // its own update; it is created here if it did not exist yet.
            Current2.PIsDirect = this.PIsDirect;
        }

        /// <summary>
        ///设置
        /// </summary>
        private void SetPCoef()
        {
            foreach (int key in DataSource2.Keys)
            {
                DataSource2[key].PCoef = this.PCoef;
            }
            Current2.PCoef = this.PCoef;
        }

        /// <summary>
        ///设置
        /// </summary>
        private void SetPPntr()
        {
            foreach (int key in DataSource2.Keys)
            {
                DataSource2[key].PPntr = this.PPntr;
            }
            Current2.PPntr = this.PPntr;
        }

        #endregion

        #region 自动计算

        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // After the base calculations, each design dry density is PdMaxDry × compaction /
                // 100, rounded to 2 places, or null when either input is null. For example,
                // PdMaxDry 2.15 with 95 gives 2.0425, stored as 2.04. A PdMaxDry change recomputes
                // all three.
                base.OnValueChangedCals(propertyName);

                //设计干密度=最大干密度 * 压实度(%)/ 100;
                if (propertyName == "PdMaxDry" || propertyName == "PCBRdesign1")
                    PdDryCalc1 = PdMaxDry != null && PCBRdesign1 != null ? Utlity.DataConvert.RoundNumeric(GetdDryCalc(PdMaxDry.Value, PCBRdesign1.Value), 2) : null;
                if (propertyName == "PdMaxDry" || propertyName == "PCBRdesign2")
                    PdDryCalc2 = PdMaxDry != null && PCBRdesign2 != null ? Utlity.DataConvert.RoundNumeric(GetdDryCalc(PdMaxDry.Value, PCBRdesign2.Value), 2) : null;
                if (propertyName == "PdMaxDry" || propertyName == "PCBRdesign3")
                    PdDryCalc3 = PdMaxDry != null && PCBRdesign3 != null ? Utlity.DataConvert.RoundNumeric(GetdDryCalc(PdMaxDry.Value, PCBRdesign3.Value), 2) : null;

                if (propertyName == "PdDryCalc1")
                    AutoCBR1();
                if (propertyName == "PdDryCalc2")
                    AutoCBR2();
                if (propertyName == "PdDryCalc3")
                    AutoCBR3();
                // A PdMaxDry change refreshes all three CBR values here directly, while a change
                // to one PdDryCalc refreshes only its own CBR.
                if (propertyName == "PdMaxDry")
                {
                    AutoCBR1();
                    AutoCBR2();
                    AutoCBR3();
                }

                // RefreshData runs after every call that reaches this point, whatever the property
                // name.
                if (this.RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and shown to the user but not rethrown, so a failed
                // calculation leaves earlier assignments in place.
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                Utlity.MessageDxUtil.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 自动计算
        /// </summary>
        private void AutoCBR1()
        {
            // Null when PdDryCalc1 is null or no AutoCBR callback was supplied, as after the
            // parameterless constructor.
            PCBR1 = PdDryCalc1 != null && AutoCBR != null ? AutoCBR(PdDryCalc1.Value) : null;
        }

        private void AutoCBR2()
        {
            PCBR2 = PdDryCalc2 != null && AutoCBR != null ? AutoCBR(PdDryCalc2.Value) : null;
        }

        private void AutoCBR3()
        {
            PCBR3 = PdDryCalc3 != null && AutoCBR != null ? AutoCBR(PdDryCalc3.Value) : null;
        }

        #endregion

        #region 赛二代码

        /// <summary>
        /// 当调用有参的Current属性时，初始化
        /// </summary>
        public override void InitCurrent()
        {
            // Replaces only the base's current object; Current2 for the penetration groups is
            // separate and left untouched.
            this.current = new Test010402DetailEntry_1();

        }

        /// <summary>
        /// 当明确知道新建对象，有些属性的值可能要默认为指定值时使用
        /// </summary>
        public override void InitItem(Test010402DetailEntry_1 t, int gSerial)
        {
            t.GroupSerial = gSerial;
        }
        #endregion
    }
}
