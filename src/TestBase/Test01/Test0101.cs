/*
 * Holds the input and result fields for three soil test records and keeps shared values in step
 * between each record and its child rows or groups. Test010503Entry has header values with two
 * properties each over one field: the plain one only stores the value, while the P-prefixed one
 * also calls OnValueChangedCals, which copies the value into every detail row and then invokes
 * RefreshData. Its rows report warning text back through SetMsg, which writes OverProofInfo.
 * Test011401Entry wires each detail's OverProof callback to SetOverProof when its list is
 * assigned. Test010402DetailEntry_3 keeps numbered groups in a dictionary plus one working copy,
 * Current, and copies data between them when the group number changes.
 */
using System;
using System.Linq;
using Utlity;
using System.Windows.Forms;
using System.Collections.Generic;
using Entry.TestBase;

namespace Entry.TestBase.Test01
{
    /// <summary>
    /// 土的比重试验
    /// </summary>
    [Serializable]
    public class Test010503Entry : BaseEntry
    {
        #region 构造函数
        /// <summary>
        /// The list starts empty rather than null, so AddNewRow and the loops in OnValueChangedCals
        /// and InitDetailDelegate can run before any rows are loaded.
        /// </summary>
        public Test010503Entry()
        {
            detailEntry = new List<Test010503DetailEntry>();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the detail list exists before the
        /// refresh callback is stored.
        /// </summary>
        public Test010503Entry(Test010503EntryRefreshData refreshData)
            : this()
        {
            this.RefreshData = refreshData;
        }
        #endregion

        /// <summary>
        /// Marked NonSerialized, so this callback is not written out and is null on an instance
        /// restored by serialization. That is why both places that invoke it check for null first.
        /// </summary>
        [NonSerialized]
        public Test010503EntryRefreshData RefreshData;//刷新数据

        #region 参数
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        private string _testserialid;

        /// <summary>
        /// 质量,试样+瓶+水
        /// </summary>
        public decimal? mSmpl
        {
            get { return _msmpl; }
            set { _msmpl = value; }
        }
        /// <summary>
        /// Shared by mSmpl and PmSmpl. Setting mSmpl stores the value silently, while PmSmpl stores
        /// it and pushes it to every row.
        /// </summary>
        private decimal? _msmpl;

        /// <summary>
        /// 水+瓶质量/g
        /// </summary>
        public decimal? mLt5Soil
        {
            get { return _mlt5soil; }
            set { _mlt5soil = value; }
        }
        /// <summary>
        /// Shared by mLt5Soil and PmLt5Soil, with the same silent and propagating setters as
        /// _msmpl.
        /// </summary>
        private decimal? _mlt5soil;

        /// <summary>
        /// G1与G2的平均值
        /// </summary>
        public decimal? SGlt5Soil
        {
            get { return _sglt5soil; }
            set { _sglt5soil = value; }
        }
        /// <summary>
        /// Shared by SGlt5Soil and PSGlt5Soil, with the same silent and propagating setters as
        /// _msmpl.
        /// </summary>
        private decimal? _sglt5soil;

        /// <summary>
        /// 质量,试样+瓶+水
        /// </summary>
        public decimal? PmSmpl
        {
            get { return _msmpl; }
            set
            {
                _msmpl = value;
                // The field is written before the call, so OnValueChangedCals reads the new value
                // when it copies PmSmpl into the rows.
                OnValueChangedCals("PmSmpl");
            }
        }

        /// <summary>
        /// 水+瓶质量/g
        /// </summary>
        public decimal? PmLt5Soil
        {
            get { return _mlt5soil; }
            set
            {
                _mlt5soil = value;
                OnValueChangedCals("PmLt5Soil");
            }
        }

        /// <summary>
        /// G1与G2的平均值
        /// </summary>
        public decimal? PSGlt5Soil
        {
            get { return _sglt5soil; }
            set
            {
                _sglt5soil = value;
                OnValueChangedCals("PSGlt5Soil");
            }
        }
        #endregion

        #region 明细
        public List<Test010503DetailEntry> DetailEntry
        {
            get { return this.detailEntry; }
            set { this.detailEntry = value; }
        }
        /// <summary>
        /// Each row in this list is numbered by AddNewRow and receives the header's P-values from
        /// OnValueChangedCals.
        /// </summary>
        private List<Test010503DetailEntry> detailEntry;
        #endregion

        /// <summary>
        /// Upper bound on the number of rows. AddNewRow returns without adding or refreshing once
        /// the list holds this many.
        /// </summary>
        private const int Detail_count = 9999;

        #region 计算
        /// <summary>
        /// Runs the base handling first, then copies the header value named by propertyName into
        /// the matching P-property of every row. For example, setting PmSmpl to 30.5 with three
        /// rows sets each row's PmSmpl to 30.5. Any other name copies nothing, but the refresh
        /// below still runs.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (propertyName == "PmSmpl")
            {
                foreach (var item in DetailEntry)
                {
                    item.PmSmpl = this.PmSmpl;
                }
            }
            if (propertyName == "PmLt5Soil")
            {
                foreach (var item in DetailEntry)
                {
                    item.PmLt5Soil = this.PmLt5Soil;
                }
            }
            if (propertyName == "PSGlt5Soil")
            {
                foreach (var item in DetailEntry)
                {
                    item.PSGlt5Soil = this.PSGlt5Soil;
                }
            }
            // The refresh runs on every call, whatever the property name, once RefreshData has
            // been set.
            if (RefreshData != null)
            {
                this.RefreshData.Invoke();
            }
        }
        #endregion

        /// <summary>
        /// 重新为明细设置代理
        /// </summary>
        public void InitDetailDelegate()
        {
            // Each call adds one more SetMsg subscription to every row. A row that is already
            // wired, for example by AddNewRow, would then call SetMsg once per subscription.
            foreach (var item in DetailEntry)
            {
                item.SetMsg += new Test010503EntrySetStr(SetMsg);
            }
        }

        /// <summary>
        /// 添加一行
        /// </summary>
        public void AddNewRow()
        {
            // At the cap the call does nothing; no message is raised and RefreshData is not
            // invoked.
            if (DetailEntry.Count >= Detail_count)
            {
                return;
            }
            // Both serial numbers are taken from Count before the Add below. For example, with two
            // rows present the new row gets 3, and the first row of an empty list gets 1.
            Test010503DetailEntry detailEntry = new Test010503DetailEntry() { PTestSerial = this.DetailEntry.Count + 1 };
            // The new row starts with the header's current values, copied through the plain
            // properties.
            detailEntry.mSmpl = this.mSmpl;
            detailEntry.mLt5Soil = this.mLt5Soil;
            detailEntry.SGlt5Soil = this.SGlt5Soil;
            detailEntry.TestSerial = this.DetailEntry.Count + 1;
            // Subscribed before the row joins the list, so a message the row raises can reach
            // OverProofInfo.
            detailEntry.SetMsg += new Test010503EntrySetStr(SetMsg);
            this.DetailEntry.Add(detailEntry);
            // Refreshes after the Add, so the refresh sees the new row in DetailEntry.
            if (RefreshData != null)
            {
                RefreshData.Invoke();
            }

        }

        /// <summary>
        /// Receives warning text from the rows and writes it to OverProofInfo. Non-empty text is
        /// always written. Empty text clears the warning only when no row has both PSG1 and PSG2
        /// set with IsOverDiff true for them.
        /// </summary>
        public void SetMsg(string value)
        {
            // A row whose two trials still differ keeps the warning shown, whichever row was
            // edited last.
            if (string.IsNullOrEmpty(value) && DetailEntry.Exists(o => o.PSG1.HasValue && o.PSG2.HasValue
                && Test010503DetailEntry.IsOverDiff(o.PSG1.Value, o.PSG2.Value)))
            {
                return;
            }
            base.OverProofInfo = value;
        }
    }

    /// <summary>
    /// 密度试验
    /// </summary>
    [Serializable]
    public class Test011401Entry : BaseEntry
    {
        /// <summary>
        /// Warning text that SetOverProof writes when it receives false.
        /// </summary>
        const string OVERINFO = "两个含水率的平行差值超限，请重新试验！";
        public List<Test011401DetailEntry> EntryList
        {
            get { return _entryList; }
            set
            {
                // Items are wired only when a whole list is assigned here. An item added later
                // with EntryList.Add keeps whatever OverProof it had. Assigning null throws in the
                // loop below after the field has already been set.
                _entryList = value;
                foreach (var item in _entryList)
                {
                    item.OverProof = new Test011401DetailEntry.SetOverProofInfo(SetOverProof);
                }
            }
        }
        private List<Test011401DetailEntry> _entryList;


        /// <summary>
        /// The flag reads as "within limits": true clears OverProofInfo and false writes OVERINFO.
        /// A detail calling OverProof(false) therefore shows the warning.
        /// </summary>
        public void SetOverProof(bool over)
        {
            if (over)
            {
                OverProofInfo = string.Empty;
            }
            else
            {
                OverProofInfo = OVERINFO;
            }
        }

        /// <summary>
        /// Returns false only when all eight inputs are empty. Any single value, for example mRing1
        /// alone, makes the detail count as worth adding.
        /// </summary>
        public bool IsNeedAdd(Test011401DetailEntry detail)
        {
            if (!detail.mRing1.HasValue &&
                !detail.mRing2.HasValue &&
                !detail.mSoilRing1.HasValue &&
                !detail.mSoilRing2.HasValue &&
                !detail.RingVol1.HasValue &&
                !detail.RingVol2.HasValue &&
                !detail.wAvg1.HasValue &&
                !detail.wAvg2.HasValue)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }

    /// <summary>
    /// 反复加荷测定回弹模量试验
    /// </summary>
    [Serializable]
    public class Test010402DetailEntry_3 : DataSourceItem<Test010402DetailEntry_5>
    {
        /// <summary>
        /// Number of groups created when the group count is limited, which the constructor sets.
        /// </summary>
        public const int MAX_TESTTIMES = 3;//试验次数
        /// <summary>
        /// Starting value of maxGroup before the constructor runs; IsLimitedGroup(false) uses the
        /// same figure.
        /// </summary>
        public const int NO_LIMITED = 999999;

        /// <summary>
        /// The order matters. IsLimitedGroup must be true before InitDataSource, or its loop would
        /// create only group 1. MaxGroup = 3 then makes the loop create groups 1, 2 and 3. The
        /// IsLimitedGroup setter leaves MaxGroup at 999999 when given true, so MaxGroup has to be
        /// set afterwards.
        /// </summary>
        public Test010402DetailEntry_3()
        {
            IsLimitedGroup = true;
            MaxGroup = MAX_TESTTIMES;
            InitDataSource();
        }

        #region 压力
        public System.Nullable<int> HitTimes
        {
            get { return _hittimes; }
            set { _hittimes = value; }
        }
        /// <summary>
        /// Each value below has a plain property and a P-prefixed twin in the later region over the
        /// same field; only the twins' setters call OnValueChangedCals.
        /// </summary>
        private System.Nullable<int> _hittimes;

        public System.Nullable<decimal> P25_1
        {
            get { return _p25_1; }
            set { _p25_1 = value; }
        }
        private System.Nullable<decimal> _p25_1;

        public System.Nullable<decimal> CBR25_1
        {
            get { return _cbr25_1; }
            set { _cbr25_1 = value; }
        }
        private System.Nullable<decimal> _cbr25_1;

        public System.Nullable<decimal> P50_1
        {
            get { return _p50_1; }
            set { _p50_1 = value; }
        }
        private System.Nullable<decimal> _p50_1;

        public System.Nullable<decimal> CBR50_1
        {
            get { return _cbr50_1; }
            set { _cbr50_1 = value; }
        }
        private System.Nullable<decimal> _cbr50_1;

        public System.Nullable<decimal> CBR1
        {
            get { return _cbr1; }
            set { _cbr1 = value; }
        }
        private System.Nullable<decimal> _cbr1;

        public System.Nullable<decimal> P25_2
        {
            get { return _p25_2; }
            set { _p25_2 = value; }
        }
        private System.Nullable<decimal> _p25_2;
        public System.Nullable<decimal> CBR25_2
        {
            get { return _cbr25_2; }
            set { _cbr25_2 = value; }
        }
        private System.Nullable<decimal> _cbr25_2;
        public System.Nullable<decimal> P50_2
        {
            get { return _p50_2; }
            set { _p50_2 = value; }
        }
        private System.Nullable<decimal> _p50_2;
        public System.Nullable<decimal> CBR50_2
        {
            get { return _cbr50_2; }
            set { _cbr50_2 = value; }
        }
        private System.Nullable<decimal> _cbr50_2;
        public System.Nullable<decimal> CBR2
        {
            get { return _cbr2; }
            set { _cbr2 = value; }
        }
        private System.Nullable<decimal> _cbr2;
        public System.Nullable<decimal> P25_3
        {
            get { return _p25_3; }
            set { _p25_3 = value; }
        }
        private System.Nullable<decimal> _p25_3;

        public System.Nullable<decimal> CBR25_3
        {
            get { return _cbr25_3; }
            set { _cbr25_3 = value; }
        }
        private System.Nullable<decimal> _cbr25_3;

        public System.Nullable<decimal> P50_3
        {
            get { return _p50_3; }
            set { _p50_3 = value; }
        }
        private System.Nullable<decimal> _p50_3;

        public System.Nullable<decimal> CBR50_3
        {
            get { return _cbr50_3; }
            set { _cbr50_3 = value; }
        }
        private System.Nullable<decimal> _cbr50_3;

        public System.Nullable<decimal> CBR3
        {
            get { return _cbr3; }
            set { _cbr3 = value; }
        }
        private System.Nullable<decimal> _cbr3;

        public System.Nullable<decimal> CBR
        {
            get { return _cbr; }
            set { _cbr = value; }
        }
        private System.Nullable<decimal> _cbr;

        /// <summary>
        /// 是否修正曲线
        /// </summary>
        public bool IsCorrectChart1
        {
            get { return _iscorrectchart1; }
            set { _iscorrectchart1 = value; }
        }
        /// <summary>
        /// The correction flags start false; only the P-forms of these flags call
        /// OnValueChangedCals when they are set.
        /// </summary>
        private bool _iscorrectchart1 = false;

        /// <summary>
        /// 是否修正曲线
        /// </summary>
        public bool IsCorrectChart2
        {
            get { return _iscorrectchart2; }
            set { _iscorrectchart2 = value; }
        }
        private bool _iscorrectchart2 = false;


        /// <summary>
        /// 是否修正曲线
        /// </summary>
        public bool IsCorrectChart3
        {
            get { return _iscorrectchart3; }
            set { _iscorrectchart3 = value; }
        }
        private bool _iscorrectchart3 = false;
        #endregion

        #region 压力
        /// <summary>
        /// Unlike the other P-properties, PHitTimes stores the value without calling
        /// OnValueChangedCals.
        /// </summary>
        [IgnorePropertyAttribute]
        public System.Nullable<int> PHitTimes
        {
            get { return _hittimes; }
            set { _hittimes = value; }
        }

        [IgnorePropertyAttribute]
        public System.Nullable<decimal> PP25_1
        {
            get { return _p25_1; }
            set
            {
                _p25_1 = value;
                // Stores the value first, so any recalculation reached through OnValueChangedCals
                // sees the new P25_1.
                OnValueChangedCals("PP25_1");
            }
        }

        [IgnorePropertyAttribute]
        public System.Nullable<decimal> PCBR25_1
        {
            get { return _cbr25_1; }
            set
            {
                _cbr25_1 = value;
                OnValueChangedCals("PCBR25_1");
            }
        }

        [IgnorePropertyAttribute]
        public System.Nullable<decimal> PP50_1
        {
            get { return _p50_1; }
            set
            {
                _p50_1 = value;
                OnValueChangedCals("PP50_1");
            }
        }

        [IgnorePropertyAttribute]
        public System.Nullable<decimal> PCBR50_1
        {
            get { return _cbr50_1; }
            set
            {
                _cbr50_1 = value;
                OnValueChangedCals("PCBR50_1");
            }
        }

        [IgnorePropertyAttribute]
        public System.Nullable<decimal> PCBR1
        {
            get { return _cbr1; }
            set
            {
                _cbr1 = value;
                OnValueChangedCals("PCBR1");
            }
        }

        [IgnorePropertyAttribute]
        public System.Nullable<decimal> PP25_2
        {
            get { return _p25_2; }
            set
            {
                _p25_2 = value;
                OnValueChangedCals("PP25_2");
            }
        }

        [IgnorePropertyAttribute]
        public System.Nullable<decimal> PCBR25_2
        {
            get { return _cbr25_2; }
            set
            {
                _cbr25_2 = value;
                OnValueChangedCals("PCBR25_2");
            }
        }

        [IgnorePropertyAttribute]
        public System.Nullable<decimal> PP50_2
        {
            get { return _p50_2; }
            set
            {
                _p50_2 = value;
                OnValueChangedCals("PP50_2");
            }
        }

        [IgnorePropertyAttribute]
        public System.Nullable<decimal> PCBR50_2
        {
            get { return _cbr50_2; }
            set
            {
                _cbr50_2 = value;
                OnValueChangedCals("PCBR50_2");
            }
        }

        [IgnorePropertyAttribute]
        public System.Nullable<decimal> PCBR2
        {
            get { return _cbr2; }
            set
            {
                _cbr2 = value;
                OnValueChangedCals("PCBR2");
            }
        }

        [IgnorePropertyAttribute]
        public System.Nullable<decimal> PP25_3
        {
            get { return _p25_3; }
            set
            {
                _p25_3 = value;
                OnValueChangedCals("PP25_3");
            }
        }

        [IgnorePropertyAttribute]
        public System.Nullable<decimal> PCBR25_3
        {
            get { return _cbr25_3; }
            set
            {
                _cbr25_3 = value;
                OnValueChangedCals("PCBR25_3");
            }
        }

        [IgnorePropertyAttribute]
        public System.Nullable<decimal> PP50_3
        {
            get { return _p50_3; }
            set
            {
                _p50_3 = value;
                OnValueChangedCals("PP50_3");
            }
        }

        [IgnorePropertyAttribute]
        public System.Nullable<decimal> PCBR50_3
        {
            get { return _cbr50_3; }
            set
            {
                _cbr50_3 = value;
                OnValueChangedCals("PCBR50_3");
            }
        }

        [IgnorePropertyAttribute]
        public System.Nullable<decimal> PCBR3
        {
            get { return _cbr3; }
            set
            {
                _cbr3 = value;
                OnValueChangedCals("PCBR3");
            }
        }

        [IgnorePropertyAttribute]
        public System.Nullable<decimal> PCBR
        {

            get { return _cbr; }
            set
            {
                _cbr = value;
                OnValueChangedCals("PCBR");
            }
        }

        /// <summary>
        /// 是否修正曲线
        /// </summary>
        [IgnorePropertyAttribute]
        public bool PIsCorrectChart1
        {
            get { return _iscorrectchart1; }
            set
            {
                _iscorrectchart1 = value;
                OnValueChangedCals("PIsCorrectChart1");
            }
        }

        /// <summary>
        /// 是否修正曲线
        /// </summary>
        [IgnorePropertyAttribute]
        public bool PIsCorrectChart2
        {
            get { return _iscorrectchart2; }
            set
            {
                _iscorrectchart2 = value;
                OnValueChangedCals("PIsCorrectChart2");
            }
        }

        /// <summary>
        /// 是否修正曲线
        /// </summary>
        [IgnorePropertyAttribute]
        public bool PIsCorrectChart3
        {
            get { return _iscorrectchart3; }
            set
            {
                _iscorrectchart3 = value;
                OnValueChangedCals("PIsCorrectChart3");
            }
        }

        /// <summary>
        /// 是否刚性承载板
        /// </summary>
        public bool IsDirect
        {
            get { return _isdirect; }
            set
            {
                _isdirect = value;
                // IsDirect reaches every detail row of every stored group but not the rows held by
                // Current. PIsDirect reaches both.
                SetIsDirect();
            }
        }

        [IgnorePropertyAttribute]
        public bool PIsDirect
        {
            get { return _isdirect; }
            set
            {
                _isdirect = value;
                SetPIsDirect();
            }
        }



        /// <summary>
        /// 泊松比
        /// </summary>
        public System.Nullable<decimal> Pntr
        {
            get { return _pntr; }
            set
            {
                _pntr = value;
                // Pntr, like IsDirect, updates only the stored groups' rows, through their plain
                // Pntr property.
                SetPntr();
            }
        }

        [IgnorePropertyAttribute]
        public System.Nullable<decimal> PPntr
        {
            get { return _pntr; }
            set
            {
                _pntr = value;
                SetPPntr();
            }
        }

        /// <summary>
        /// 修正系数
        /// </summary>
        public System.Nullable<decimal> Coef
        {
            get { return _coef; }
            set
            {
                _coef = value;
                // Coef, like IsDirect, updates only the stored groups' rows, through their plain
                // Coef property.
                SetCoef();
            }
        }

        [IgnorePropertyAttribute]
        public System.Nullable<decimal> PCoef
        {
            get { return _coef; }
            set
            {
                _coef = value;
                SetPCoef();
            }
        }


        private bool _isdirect = false;
        private System.Nullable<decimal> _pntr;
        private System.Nullable<decimal> _coef;


        /// <summary>
        /// Logs the message and stack trace of any exception from the base recalculation, then
        /// rethrows it, so the failure is recorded and still reaches the caller.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Walks every group in DataSource and sets each detail row's plain IsDirect. Current is
        /// left unchanged.
        /// </summary>
        private void SetIsDirect()
        {
            foreach (int key in DataSource.Keys)
            {
                foreach (var item in DataSource[key].DetailEntry)
                {
                    item.IsDirect = this.IsDirect;
                }
            }
        }

        private void SetCoef()
        {
            foreach (int key in DataSource.Keys)
            {
                foreach (var item in DataSource[key].DetailEntry)
                {
                    item.Coef = this.Coef;
                }
            }
        }

        private void SetPntr()
        {
            foreach (int key in DataSource.Keys)
            {
                foreach (var item in DataSource[key].DetailEntry)
                {
                    item.Pntr = this.Pntr;
                }
            }
        }

        /// <summary>
        /// Each item in DetailEntry is a Test010402DetailEntry_4 here. Both the stored groups and
        /// Current get the P-form, so each row's own setter logic runs on both.
        /// </summary>
        private void SetPIsDirect()
        {
            Test010402DetailEntry_4 _entry;
            foreach (int key in DataSource.Keys)
            {
                foreach (var item in DataSource[key].DetailEntry)
                {
                    _entry = item;
                    _entry.PIsDirect = this.PIsDirect;
                }
            }
            // Current is a separate object filled from a group by CopyTo, so updating the stored
            // groups alone would not reach its rows. Reading Current here creates it if it does
            // not exist yet.
            foreach (var item in Current.DetailEntry)
            {
                _entry = item;
                _entry.PIsDirect = this.PIsDirect;
            }
        }

        private void SetPCoef()
        {
            Test010402DetailEntry_4 _entry;
            foreach (int key in DataSource.Keys)
            {
                foreach (var item in DataSource[key].DetailEntry)
                {
                    _entry = item;
                    _entry.PCoef = this.PCoef;
                }
            }
            // Current is a separate copy of one group, so its rows are set too.
            foreach (var item in Current.DetailEntry)
            {
                _entry = item;
                _entry.PCoef = this.PCoef;
            }
        }

        private void SetPPntr()
        {
            Test010402DetailEntry_4 _entry;
            foreach (int key in DataSource.Keys)
            {
                foreach (var item in DataSource[key].DetailEntry)
                {
                    _entry = item;
                    _entry.PPntr = this.PPntr;
                }
            }
            // Current is a separate copy of one group, so its rows are set too.
            foreach (var item in Current.DetailEntry)
            {
                _entry = item;
                _entry.PPntr = this.PPntr;
            }
        }
        #endregion


        /// <summary>
        /// 拷贝
        /// </summary>
        /// <param name="target"></param>
        public void CopyTo(Test010402DetailEntry_3 target)
        {
            // Every key in this object is given a group in target, created empty if missing,
            // before that group's data is copied across. Keys that exist only in target are kept
            // as they are.
            foreach (int key in this.DataSource.Keys)
            {
                if (!target.DataSource.Keys.Contains(key))
                {
                    target.DataSource.Add(key, new Test010402DetailEntry_5());
                }
                this.DataSource[key].CopyTo(target.DataSource[key]);
            }
            // After the groups, top-level properties are copied across; the lambda pairs them only
            // when both the name and the type match.
            EntityModelUtil.EntityToModelGroup<Test010402DetailEntry_3, Test010402DetailEntry_3>(this, target,
                (p1, p2) =>
                {
                    return (p1.Name == p2.Name) && p1.PropertyType == p2.PropertyType;
                });
            // Reloads target's Current from group 1, so after the copy target shows its first
            // group. This needs key 1 in target's DataSource.
            target.ShowFirstGroup();
        }

        #region 信息
        #region 字段
        /// <summary>
        /// Before the constructor runs, the group count is unlimited and unrestricted.
        /// </summary>
        protected int maxGroup = NO_LIMITED;
        protected bool isLimitedGroup = false;
        #endregion

        #region 属性

        /// <summary>
        /// 最大组数
        /// </summary>
        [IgnorePropertyAttribute]
        public int MaxGroup
        {
            get { return maxGroup; }
            set { maxGroup = value; }
        }

        /// <summary>
        /// 是否限定最大组数
        /// </summary>
        [IgnorePropertyAttribute]
        public bool IsLimitedGroup
        {
            get { return isLimitedGroup; }
            set
            {
                isLimitedGroup = value;
                if (!value)
                {
                    // Turning the limit off resets MaxGroup to the unlimited figure; turning it on
                    // leaves MaxGroup unchanged, so MaxGroup must be set separately.
                    MaxGroup = 999999;
                }
            }
        }

        /// <summary>
        /// 最小组数
        /// </summary>
        [IgnorePropertyAttribute]
        protected int MinGroup
        {
            // Group numbers always start at 1; both InitDataSource and the GroupSerial range check
            // use this.
            get { return 1; }
        }

        /// <summary>
        /// 当前组号
        /// </summary>
        [IgnorePropertyAttribute]
        public int GroupSerial
        {
            get { return groupSerial; }
            set
            {
                // A valid number must lie within 1..MaxGroup and already exist as a key. For
                // example, with groups 1–3 while showing 1, setting 2 saves Current into group 1
                // and then loads group 2 into Current. Setting 4 throws and leaves groupSerial
                // unchanged. Setting the current number again saves and then reloads the same
                // group.
                if (value >= MinGroup && value <= MaxGroup && DataSource.Keys.Contains(value))
                {
                    SaveCurrent();
                    groupSerial = value;
                    SetCurrent();
                }
                else
                {
                    throw new Exception("组号超出范围");
                }
            }
        }

        /// <summary>
        /// 当前组
        /// </summary>
        [IgnorePropertyAttribute]
        public Test010402DetailEntry_5 Current
        {
            get
            {
                // Current is created lazily on first read, so SaveCurrent, SetCurrent and the
                // P-setters never read a null working copy.
                if (current == null)
                {
                    InitCurrent();
                }
                return current;
            }
        }

        /// <summary>
        /// 数据源
        /// </summary>
        [IgnorePropertyAttribute]
        public Dictionary<int, Test010402DetailEntry_5> DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                // Assigning a non-empty dictionary immediately loads group 1 into Current, so such
                // a dictionary must contain key 1. InitDataSource assigns an empty one, so nothing
                // is loaded there. Assigning null throws on Count after the field is set.
                if (dataSource.Count > 0)
                {
                    ShowFirstGroup();
                }
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 显示第一组
        /// </summary>
        public void ShowFirstGroup()
        {
            // Sets the number directly rather than through GroupSerial, so the previous Current is
            // overwritten by group 1 without being saved first.
            groupSerial = 1;
            SetCurrent();
        }

        /// <summary>
        /// 将当前明细保存
        /// </summary>
        public virtual void SaveCurrent()
        {
            // Writes the working copy back into the group for the current number. GroupSerial
            // calls this before changing the number.
            Current.CopyTo(DataSource[groupSerial]);
        }

        /// <summary>
        /// 将数据源中当前组号对应的值赋给当前明细
        /// </summary>
        public virtual void SetCurrent()
        {
            // Loads the group for the current number into the working copy, replacing its contents
            // through CopyTo.
            DataSource[groupSerial].CopyTo(Current);
        }

        /// <summary>
        /// 初始化数据源,根据最小组数创建
        /// </summary>
        protected void InitDataSource()
        {
            try
            {
                DataSource = new Dictionary<int, Test010402DetailEntry_5>();
                // The loop's upper bound is MaxGroup when limited and MinGroup otherwise. With the
                // constructor's values this creates groups 1 to 3; unlimited creates only group 1.
                for (int i = MinGroup, count = isLimitedGroup ? MaxGroup : MinGroup; i <= count; i++)
                {
                    InitGroup(i);
                }

            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 初始化组
        /// </summary>
        /// <param name="gSerial"></param>
        public void InitGroup(int gSerial)
        {
            // An existing group is reused rather than replaced, but InitItem still stamps its
            // number each time.
            if (!DataSource.Keys.Contains(gSerial))
            {
                DataSource.Add(gSerial, new Test010402DetailEntry_5());
            }
            InitItem(DataSource[gSerial], gSerial);
        }

        /// <summary>
        /// 初始化成员
        /// </summary>
        /// <returns></returns>
        public void InitCurrent()
        {
            current = new Test010402DetailEntry_5();
            // The new working copy shares this object's RefreshData. Current is created only once,
            // so a RefreshData assigned later is not passed on by this method.
            current.RefreshData = RefreshData;
        }

        /// <summary>
        /// 对新建的组进行初始化
        /// </summary>
        /// <param name="t"></param>
        /// <param name="gSerial"></param>
        public void InitItem(Test010402DetailEntry_5 t, int gSerial)
        {
            // Stamps the group's own number on it, matching its key in DataSource.
            t.GroupSerial = gSerial;
        }
        #endregion

        #region 字段

        protected int groupSerial;
        protected Test010402DetailEntry_5 current;
        protected Dictionary<int, Test010402DetailEntry_5> dataSource;
        #endregion



        #endregion


    }
}
