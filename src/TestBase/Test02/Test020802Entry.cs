/*
 * Models a test record whose two header flags, the rounding mode and the saturated
 * water-absorption mode, are copied into a detail list capped at DETAIL_COUNT rows. Alongside it
 * are two row classes, one for water-absorption and one for glass-tube density calculations. In
 * Test020802Entry each flag setter acts only when the value really changes: it stores the value
 * first, then walks detailEntry to copy it into every row and, except for PRoundMode, calls
 * RefreshData so the view redraws; the P-variants write the rows' P-properties instead.
 * Test022201DetailEntry3 and Test020805DetailEntry_1 recompute derived values in
 * OnValueChangedCals when called with an input's property name, and they report results to their
 * owner through the delegate fields SetExpaRate, myCals and GetAvg.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Utlity;

namespace Entry.TestBase.Test02
{
    [Serializable]
    public class Test020802Entry : BaseEntry
    {
        /// <summary>
        /// 2023-06-30 当前仅支持1个子列
        /// </summary>
        public const int DETAIL_COUNT = 1;

        /// <summary>
        /// 子表刷新事件
        /// </summary>
        [NonSerialized]
        public Test020802EntryRefreshData RefreshData;

        /// <summary>
        /// 刷新信息栏 平均值
        /// </summary>
        [NonSerialized]
        public Test020802EntryShowAvgMessage RefreshMsg;

        /// <summary>
        /// 修改是否修约
        /// </summary>
        [NonSerialized]
        public Test020802EntryRoundModeChanged RoundModeChanged;

        /// <summary>
        /// Both constructors leave any callback that is not passed in as null, and the null checks
        /// before each call let the entry work without a view attached.
        /// </summary>
        public Test020802Entry() 
        {
            // The list starts empty; OverProofInfo reads empty until AddNewRow has run.
            detailEntry= new List<Test020802DetailEntry>();
        }

        /// <summary>
        /// Stores the three callbacks. AddNewRow later hands RefreshData and RefreshMsg to each row
        /// it creates, so rows added before these fields are assigned keep null ones.
        /// </summary>
        public Test020802Entry(Test020802EntryRefreshData refreshData, Test020802EntryShowAvgMessage refreshMsg, Test020802EntryRoundModeChanged roundModeChanged):this() 
        {
            RefreshData = refreshData;
            RefreshMsg = refreshMsg;
            RoundModeChanged = roundModeChanged;
        }

        private string _testserialid;

        public string TestSerialID 
        {
            get { return this._testserialid; }
            set
            {
                this._testserialid = value;
                // Setting the serial fills it into rows that have none. Rows that already carry a
                // serial keep it, so changing the serial from A to B leaves rows stamped with A
                // unchanged.
                InitDetailTestSerialID();
            }
        }

        /// <summary>
        /// Defaults to false; AddNewRow copies the current value into each new row.
        /// </summary>
        private bool _roundmode=false;

        public bool RoundMode 
        {
            get { return this._roundmode; }
            set
            { 
                // The change flag must be taken while _roundmode still holds the old value.
                // Setting true when it is already true skips SetDetailRoundMode, the row loop and
                // both callbacks.
                bool bValueChanged=false;
                if (_roundmode != value) 
                {
                    bValueChanged = true;
                }
                // Stored before SetDetailRoundMode runs, because that method reads RoundMode to
                // copy it into each row.
                _roundmode = value;
                if (bValueChanged) 
                {
                    SetDetailRoundMode();
                    if (RoundModeChanged != null) 
                    {
                        // The callback receives the new value, so a listener does not need to read
                        // RoundMode back.
                        RoundModeChanged(_roundmode);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the same _roundmode as RoundMode, but copies it into each row's PRoundMode
        /// through SetPRoundMode, which does not call RefreshData; RoundModeChanged still fires on
        /// a real change.
        /// </summary>
        public bool PRoundMode
        {
            get { return this._roundmode; }
            set
            {
                bool bValueChanged = false;
                if (_roundmode != value)
                {
                    bValueChanged = true;
                }
                _roundmode = value;
                if (bValueChanged)
                {
                    SetPRoundMode();
                    if (RoundModeChanged != null)
                    {
                        RoundModeChanged(_roundmode);
                    }
                }
            }
        }

        private bool _waterabsoratemode=false;

        /// <summary>
        /// 饱和吸水率
        /// </summary>
        public bool WaterAbsoRateMode 
        {
            get { return this._waterabsoratemode; }
            set 
            {
                bool bValueChanged = false;
                if (_waterabsoratemode != value)
                {
                    bValueChanged = true;
                }
                // Stored before SetDetailWaterAbsoRateMode reads WaterAbsoRateMode for each row.
                // No callback like RoundModeChanged is raised for this flag.
                _waterabsoratemode = value;
                if (bValueChanged)
                {
                    //修改饱和吸水率
                    SetDetailWaterAbsoRateMode();
                }
            }
        }

        /// <summary>
        /// Shares _waterabsoratemode with WaterAbsoRateMode; on a change it sets each row's
        /// PWaterAbsoRateMode and then refreshes the view.
        /// </summary>
        public bool PWaterAbsoRateMode
        {
            get { return this._waterabsoratemode; }
            set
            {
                bool bValueChanged = false;
                if (_waterabsoratemode != value)
                {
                    bValueChanged = true;
                }
                _waterabsoratemode = value;
                if (bValueChanged)
                {
                    //修改饱和吸水率
                    SetPWaterAbsoRateMode();
                }
            }
        }


        private string _overProofInfo;
        /// <summary>
        /// The getter ignores _overProofInfo and rebuilds the text each time from MSG1..MSG4 of the
        /// first detail row. Non-empty messages are joined with CRLF, for example "a" and "c" give
        /// "a\r\nc". It is empty if there are no rows.
        /// </summary>
        public string OverProofInfo
        {
            get 
            {
                StringBuilder sb = new StringBuilder();
                if (DetailEntry.Count == 0)
                {
                    return sb.ToString();
                }
                // Only row 0 is read. With DETAIL_COUNT at 1, AddNewRow never makes the list
                // longer, though a list assigned through DetailEntry could be.
                if (!string.IsNullOrEmpty(DetailEntry[0].MSG1)) 
                {
                    // The length check puts a separator only between messages, so neither a
                    // leading nor a trailing CRLF appears.
                    if (sb.Length > 0) 
                    {
                        sb.Append("\r\n");
                    }
                    sb.Append(DetailEntry[0].MSG1);
                }
                if (!string.IsNullOrEmpty(DetailEntry[0].MSG2))
                {
                    if (sb.Length > 0)
                    {
                        sb.Append("\r\n");
                    }
                    sb.Append(DetailEntry[0].MSG2);
                }
                if (!string.IsNullOrEmpty(DetailEntry[0].MSG3))
                {
                    if (sb.Length > 0)
                    {
                        sb.Append("\r\n");
                    }
                    sb.Append(DetailEntry[0].MSG3);
                }
                if (!string.IsNullOrEmpty(DetailEntry[0].MSG4))
                {
                    if (sb.Length > 0)
                    {
                        sb.Append("\r\n");
                    }
                    sb.Append(DetailEntry[0].MSG4);
                }
                return sb.ToString();
            }
            set 
            {
                _overProofInfo = value;
            }
        }

        private List<Test020802DetailEntry> detailEntry;

        /// <summary>
        /// 表体
        /// </summary>
        public List<Test020802DetailEntry> DetailEntry 
        {
            // The setter replaces the list without touching RoundMode, WaterAbsoRateMode or
            // TestSerialID on its rows. Assigning null makes OverProofInfo, AddNewRow and the Set
            // methods throw.
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        /// <summary>
        /// 给子表设置试验编号
        /// </summary>
        private void InitDetailTestSerialID() 
        {
            try
            {
                foreach (Test020802DetailEntry item in detailEntry)
                {
                    // Null and empty serials both count as unset.
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = TestSerialID;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then throws again so the failure still reaches
                // the caller of the setter.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }


        /// <summary>
        /// 设置子表是否修约
        /// </summary>
        private void SetDetailRoundMode() 
        {
            try
            {
                foreach (Test020802DetailEntry item in detailEntry)
                {
                    // Overwrites every row, including one whose mode was set on its own.
                    item.RoundMode = RoundMode;
                }
                // RefreshData runs once after the whole loop, not once per row, so the view
                // redraws a single time.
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

        private void SetPRoundMode()
        {
            try
            {
                foreach (Test020802DetailEntry item in detailEntry)
                {
                    // Writes the rows' P-property, not RoundMode, so whatever the row's PRoundMode
                    // setter does runs for each row.
                    item.PRoundMode = RoundMode;
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 设置子表饱和吸水率
        /// </summary>
        private void SetDetailWaterAbsoRateMode() 
        {
            try
            {
                foreach (Test020802DetailEntry item in detailEntry)
                {
                    item.WaterAbsoRateMode = WaterAbsoRateMode;
                }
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


        private void SetPWaterAbsoRateMode()
        {
            try
            {
                foreach (Test020802DetailEntry item in detailEntry)
                {
                    item.PWaterAbsoRateMode = WaterAbsoRateMode;
                }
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

        public void AddNewRow() 
        {
            // With DETAIL_COUNT at 1, the first call adds a row and every later call returns here
            // without a refresh.
            if (DetailEntry.Count >= DETAIL_COUNT) 
            {
                return;
            }
            // This local shadows the detailEntry field, so the list is reached through the
            // DetailEntry property below. The new row copies the header's serial and both modes
            // and shares the same RefreshData and RefreshMsg delegates; RoundModeChanged is not
            // handed down.
            Test020802DetailEntry detailEntry = new Test020802DetailEntry()
            {
                TestSerialID = this.TestSerialID,
                RoundMode = this.RoundMode,
                WaterAbsoRateMode = this.WaterAbsoRateMode,
                RefreshData=this.RefreshData,
                RefreshMsg=this.RefreshMsg,
            };
            DetailEntry.Add(detailEntry);
            if (RefreshData != null) 
            {
                RefreshData();
            }
        }

        /// <summary>
        /// 移除表体中未使用行
        /// </summary>
        public void RemoveNullRow() 
        {
            // The loop runs over a ToList copy because removing items from the list being
            // enumerated would throw InvalidOperationException.
            foreach (var item in DetailEntry.ToList())
            {
                if (item.IsNullEntry) 
                {
                    DetailEntry.Remove(item);
                }
            }
            // Refreshes even when no row was removed.
            if (RefreshData != null) 
            {
                RefreshData();
            }
        }
    }

    /// <summary>
    /// 密度1
    /// </summary>
    [Serializable]
    public class Test022201DetailEntry3 : BaseEntry
    {
        /// <summary>
        /// 设置试验项目时候初始化/设置试验项目吸水率
        /// </summary>
        public Test022201SetExpaRate SetExpaRate;

        /// <summary>
        /// Each of the two trials has its own container mass, wet mass and dry mass, with the
        /// result in w1 or w2. The plain properties only store; the P-properties store and notify.
        /// </summary>
        private decimal? _mcontainer1;

        /// <summary>
        /// 容器质量_g
        /// </summary>
        public decimal? mContainer1
        {
            get { return _mcontainer1; }
            set { _mcontainer1 = value; }
        }

        private decimal? _mnotdrysmplcontainer1;

        /// <summary>
        /// 刚从水中取出试件在空气中的质量（试件加容器的质量）_g
        /// </summary>
        public decimal? mNotDrySmplContainer1
        {
            get { return _mnotdrysmplcontainer1; }
            set { _mnotdrysmplcontainer1 = value; }
        }

        private decimal? _mdrysmplcontainer1;

        /// <summary>
        /// 烘干后试件加容器的质量_g
        /// </summary>
        public decimal? mDrySmplContainer1
        {
            get { return _mdrysmplcontainer1; }
            set { _mdrysmplcontainer1 = value; }
        }

        private decimal? _w1;

        /// <summary>
        /// 吸水率1
        /// </summary>
        public decimal? w1
        {
            get { return _w1; }
            set { _w1 = value; }
        }

        private decimal? _mcontainer2;

        /// <summary>
        /// 容器质量_g
        /// </summary>
        public decimal? mContainer2
        {
            get { return _mcontainer2; }
            set { _mcontainer2 = value; }
        }

        private decimal? _mnotdrysmplcontainer2;

        /// <summary>
        /// 刚从水中取出试件在空气中的质量（试件加容器的质量）_g
        /// </summary>
        public decimal? mNotDrySmplContainer2
        {
            get { return _mnotdrysmplcontainer2; }
            set { _mnotdrysmplcontainer2 = value; }
        }

        private decimal? _mdrysmplcontainer2;

        /// <summary>
        /// 烘干后试件加容器的质量_g
        /// </summary>
        public decimal? mDrySmplContainer2
        {
            get { return _mdrysmplcontainer2; }
            set { _mdrysmplcontainer2 = value; }
        }

        private decimal? _w2;

        /// <summary>
        /// 吸水率2
        /// </summary>
        public decimal? w2
        {
            get { return _w2; }
            set { _w2 = value; }
        }

        /// <summary>
        /// The Pm and Pw properties share backing fields with the plain m and w properties. Only
        /// these call OnPropertyChanged, and they use their own P-names, which are the names
        /// OnValueChangedCals reacts to.
        /// </summary>
        public decimal? PmContainer1
        {
            get { return _mcontainer1; }
            set
            {
                _mcontainer1 = value;
                OnPropertyChanged("PmContainer1");
            }
        }

        /// <summary>
        /// 刚从水中取出试件在空气中的质量（试件加容器的质量）_g
        /// </summary>
        public decimal? PmNotDrySmplContainer1
        {
            get { return _mnotdrysmplcontainer1; }
            set
            {
                _mnotdrysmplcontainer1 = value;
                OnPropertyChanged("PmNotDrySmplContainer1");
            }
        }

        /// <summary>
        /// 烘干后试件加容器的质量_g
        /// </summary>
        public decimal? PmDrySmplContainer1
        {
            get { return _mdrysmplcontainer1; }
            set
            {
                _mdrysmplcontainer1 = value;
                OnPropertyChanged("PmDrySmplContainer1");
            }
        }

        /// <summary>
        /// 吸水率1
        /// </summary>
        public decimal? Pw1
        {
            get { return _w1; }
            set
            {
                _w1 = value;
                OnPropertyChanged("Pw1");
            }
        }

        public decimal? PmContainer2
        {
            get { return _mcontainer2; }
            set
            {
                _mcontainer2 = value;
                OnPropertyChanged("PmContainer2");
            }
        }

        /// <summary>
        /// 刚从水中取出试件在空气中的质量（试件加容器的质量）_g
        /// </summary>
        public decimal? PmNotDrySmplContainer2
        {
            get { return _mnotdrysmplcontainer2; }
            set
            {
                _mnotdrysmplcontainer2 = value;
                OnPropertyChanged("PmNotDrySmplContainer2");
            }
        }

        /// <summary>
        /// 烘干后试件加容器的质量_g
        /// </summary>
        public decimal? PmDrySmplContainer2
        {
            get { return _mdrysmplcontainer2; }
            set
            {
                _mdrysmplcontainer2 = value;
                OnPropertyChanged("PmDrySmplContainer2");
            }
        }

        /// <summary>
        /// 吸水率2
        /// </summary>
        public decimal? Pw2
        {
            get { return _w2; }
            set
            {
                _w2 = value;
                OnPropertyChanged("Pw2");
            }
        }

        /// <summary>
        /// Runs the base handling first, then recomputes the water absorption of the trial whose
        /// input name was passed.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            //吸水率
            if (propertyName == "PmNotDrySmplContainer1"
                || propertyName == "PmDrySmplContainer1"
                || propertyName == "PmContainer1")
            {
                // All three masses must be present and the dry mass must differ from the container
                // mass, because Getw divides by their difference.
                if (PmNotDrySmplContainer1 != null
                    && PmDrySmplContainer1 != null
                    && PmContainer1 != null
                    && PmDrySmplContainer1 != PmContainer1)
                {
                    // Example: wet 120, dry 100 and container 20 give (120 - 100) * 100 / (100 -
                    // 20) = 25, which is passed to RoundNumeric with 1. Assigning through Pw1
                    // rather than w1 raises a change for Pw1.
                    Pw1 = Utlity.DataConvert.RoundNumeric((decimal)Getw((decimal)PmNotDrySmplContainer1,
                        (decimal)PmDrySmplContainer1, (decimal)PmContainer1),1);
                }
                else
                {
                    // For example, dry 20 with container 20 would make the divisor zero, so Pw1 is
                    // cleared instead, and so is any result left from earlier inputs.
                    Pw1 = null;
                }
            }
            if (propertyName == "PmNotDrySmplContainer2"
                || propertyName == "PmDrySmplContainer2"
                || propertyName == "PmContainer2")
            {
                if (PmNotDrySmplContainer2 != null
                    && PmDrySmplContainer2 != null
                    && PmContainer2 != null
                    && PmDrySmplContainer2 != PmContainer2)
                {
                    Pw2 = Utlity.DataConvert.RoundNumeric((decimal)Getw((decimal)PmNotDrySmplContainer2,
                        (decimal)PmDrySmplContainer2, (decimal)PmContainer2),1);
                }
                else
                {
                    Pw2 = null;
                }
            }
            // A new Pw1 or Pw2 is reported to the owner through SetExpaRate together with the
            // property name, so the owner can tell which trial changed.
            if (propertyName == "Pw1"
                || propertyName == "Pw2")
            {
                if (SetExpaRate != null) 
                {
                    SetExpaRate(propertyName);
                }
            }
        }

        /// <summary>
        /// The arguments are wet-plus-container, dry-plus-container and container mass. The result
        /// is the water gained as a percent of the dry specimen mass, (wet - dry) * 100 / (dry -
        /// container).
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> Getw = delegate (decimal arg1, decimal arg2, decimal arg3)
        {
            return (arg1 - arg2) * 100 / (arg2 - arg3);
        };

        public Test022201DetailEntry3() { }

        /// <summary>
        /// Signature of the callback held in SetExpaRate; it receives "Pw1" or "Pw2".
        /// </summary>
        public delegate void Test022201SetExpaRate(string PropertyName);
    }

    /// <summary>
    /// L=16.77mm计算
    /// </summary>
    [Serializable]
    public class Test020805DetailEntry_1 : BaseEntry
    {
        /// <summary>
        /// Two parallel trials, suffixed 1 and 2, each take a temperature, water density, tube
        /// mass, tube-plus-contents mass and tube volume. Every setter notifies with its own
        /// property name.
        /// </summary>
        private decimal? _t1;
        /// <summary>
        /// 温度1
        /// </summary>
        public decimal? T1
        {
            get { return this._t1; }
            set
            {
                this._t1 = value;
                OnPropertyChanged("T1");
            }
        }

        /// <summary>
        /// dWater1 is normally filled from T1 by AutodWater1, but its setter is public, so a typed
        /// value stays until T1 changes again.
        /// </summary>
        private decimal? _dwater1;

        /// <summary>
        /// 玻璃管+水温度1 g/cm³
        /// </summary>
        public decimal? dWater1
        {
            get { return this._dwater1; }
            set 
            {
                this._dwater1 = value;
                OnPropertyChanged("dWater1");
            }
        }

        private decimal? _mtube1;

        /// <summary>
        /// 玻璃管质量1 g
        /// </summary>
        public decimal? mTube1
        {
            get { return this._mtube1; }
            set 
            {
                this._mtube1 = value;
                OnPropertyChanged("mTube1");
            }
        }

        private decimal? _mtubewater1;

        /// <summary>
        /// 玻璃管+土的质量1 g
        /// </summary>
        public decimal? mTubeWater1
        {
            get { return this._mtubewater1; }
            set 
            {
                this._mtubewater1 = value;
                OnPropertyChanged("mTubeWater1");
            }
        }

        private decimal? _vtube1;

        /// <summary>
        /// 玻璃管体积1:cm³
        /// </summary>
        public decimal? Vtube1
        {
            get { return this._vtube1; }
            set
            {
                this._vtube1 = value;
                OnPropertyChanged("Vtube1");
            }
        }

        private decimal? _t2;
        /// <summary>
        /// 温度2
        /// </summary>
        public decimal? T2
        {
            get { return this._t2; }
            set
            {
                this._t2 = value;
                OnPropertyChanged("T2");
            }
        }

        private decimal? _dwater2;

        /// <summary>
        /// 玻璃管+水温度2 g/cm³
        /// </summary>
        public decimal? dWater2
        {
            get { return this._dwater2; }
            set
            {
                this._dwater2 = value;
                OnPropertyChanged("dWater2");
            }
        }

        private decimal? _mtube2;

        /// <summary>
        /// 玻璃管质量2 g
        /// </summary>
        public decimal? mTube2
        {
            get { return this._mtube2; }
            set
            {
                this._mtube2 = value;
                OnPropertyChanged("mTube2");
            }
        }

        private decimal? _mtubewater2;

        /// <summary>
        /// 玻璃管+土的质量2 g
        /// </summary>
        public decimal? mTubeWater2
        {
            get { return this._mtubewater2; }
            set
            {
                this._mtubewater2 = value;
                OnPropertyChanged("mTubeWater2");
            }
        }

        private decimal? _vtube2;

        /// <summary>
        /// 玻璃管体积2:cm³
        /// </summary>
        public decimal? Vtube2
        {
            get { return this._vtube2; }
            set
            {
                this._vtube2 = value;
                OnPropertyChanged("Vtube2");
            }
        }

        /// <summary>
        /// Called with the whole entry when a water density or mass input changes, so the handler
        /// sees the inputs of both trials at once.
        /// </summary>
        public Test020805EntryValueChanged myCals;

        /// <summary>
        /// Called with "Vtube1" or "Vtube2" when a tube volume changes.
        /// </summary>
        public Test020805GetAvg GetAvg;

        /// <summary>
        /// Runs the base handling first; then the property name picks which derived value or
        /// callback to run.
        /// </summary>
        public override void OnValueChangedCals(string PropertyName)
        {
            base.OnValueChangedCals(PropertyName);
            if (PropertyName == "T1")
            {
                //计算水温度
                AutodWater1();
            }
            if (PropertyName == "T2")
            {
                //计算水温度
                AutodWater2();
            }


            //计算VTubeV1,VtubeV2
            if (PropertyName == "dWater1"
                || PropertyName == "mTube1"
                || PropertyName == "mTubeWater1"
                || PropertyName == "dWater2"
                || PropertyName == "mTube2"
                || PropertyName == "mTubeWater2")
            {
                // Any of the six inputs from either trial triggers this callback, so editing trial
                // 1 also hands trial 2's current values to the handler.
                myCals(this);
            }
            if (PropertyName == "Vtube1"
                || PropertyName == "Vtube2")
            {
                GetAvg(PropertyName);
            }

        }

        /// <summary>
        /// 计算dWater1
        /// </summary>
        private void AutodWater1()
        {
            ISGwMapCache SGWMap;
            // A null temperature clears dWater1, so a density left from an earlier temperature
            // never stays beside an empty one.
            if (T1 != null)
            {
                // A new CorrectCache010102 is created on each call, and GetSGwMap looks up the
                // density for T1. The result goes through the dWater1 setter, so its change is
                // notified just like a typed value.
                SGWMap = new CorrectCache010102();
                dWater1 = SGWMap.GetSGwMap((decimal)T1);
            }
            else
            {
                dWater1 = null;
            }
        }

        /// <summary>
        /// 计算dWater2
        /// </summary>
        private void AutodWater2()
        {
            ISGwMapCache SGWMap;
            if (T2 != null)
            {
                SGWMap = new CorrectCache010102();
                dWater2 = SGWMap.GetSGwMap((decimal)T2);
            }
            else
            {
                dWater2 = null;
            }
        }

        /// <summary>
        /// Signature of myCals; the entry passes itself.
        /// </summary>
        public delegate void Test020805EntryValueChanged(Test020805DetailEntry_1 entry);

        public delegate void Test020805GetAvg(string PropertyName);
    }
}
