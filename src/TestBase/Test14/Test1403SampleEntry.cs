/*
 * Holds sample headers and a statistics entry for the test 14 forms. Test1403SampleEntry passes
 * its dMaxDry value to TestSetCtl subscribers when OnValueChangedCals receives "dMaxDry". In
 * Test140302Entry, assigning StageList creates or relabels the rows of DetailList and then calls
 * the RefreshData delegate, so RefreshData must be set first. AutoAccess later reads each row's
 * SmoothnessS and fills AvgValue, S, Cv and the qualified counts, using SetValue as the upper
 * limit. Test1401SampleEntry is a plain header with no calculation hook.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Entry.TestBase.Test14
{
    /// <summary>
    /// Test1403SampleEntry keeps its identity and audit fields as plain storage. The sample,
    /// location, road and compaction fields, from SampleCode down, call OnPropertyChanged with
    /// their property names.
    /// </summary>
    [Serializable]
    public class Test1403SampleEntry : BaseEntry
    {
        private string _testserialid;

        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        private string _operator;

        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        /// <summary>
        /// This field initializer sets OperateTime to the local time at construction, and the value
        /// stays unless a caller overwrites it.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;

        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }

        private Nullable<DateTime> _testdate;

        public Nullable<DateTime> TestDate
        {
            get { return _testdate; }
            set { _testdate = value; }
        }

        private string _maindevice;

        public string MainDevice
        {
            get { return _maindevice; }
            set { _maindevice = value; }
        }

        private string _judgementbasis;

        public string JudgementBasis
        {
            get { return _judgementbasis; }
            set { _judgementbasis = value; }
        }

        private string _conclusion;

        public string Conclusion
        {
            get { return _conclusion; }
            set { _conclusion = value; }
        }

        private string _remark;

        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        private string _samplecode;

        public string SampleCode
        {
            get { return _samplecode; }
            set
            {
                _samplecode = value;
                this.OnPropertyChanged("SampleCode");
            }
        }

        private string _sampledesc;

        public string SampleDesc
        {
            get { return _sampledesc; }
            set
            {
                _sampledesc = value;
                this.OnPropertyChanged("SampleDesc");
            }
        }

        private string _projpos;

        public string ProjPos
        {
            get { return _projpos; }
            set
            {
                _projpos = value;
                this.OnPropertyChanged("ProjPos");
            }
        }

        private string _structtype;

        public string StructType
        {
            get { return _structtype; }
            set
            {
                _structtype = value;
                this.OnPropertyChanged("StructType");
            }
        }

        private string _roadgrade;

        public string RoadGrade
        {
            get { return _roadgrade; }
            set
            {
                _roadgrade = value;
                this.OnPropertyChanged("RoadGrade");
            }
        }

        private Nullable<decimal> _wopti;

        public Nullable<decimal> wOpti
        {
            get { return _wopti; }
            set
            {
                _wopti = value;
                this.OnPropertyChanged("wOpti");
            }
        }

        /// <summary>
        /// Of the compaction values, only dMaxDry is forwarded to TestSetCtl subscribers by
        /// OnValueChangedCals. wOpti and DesignComp only notify.
        /// </summary>
        private Nullable<decimal> _dmaxdry;

        public Nullable<decimal> dMaxDry
        {
            get { return _dmaxdry; }
            set
            {
                _dmaxdry = value;
                this.OnPropertyChanged("dMaxDry");
            }
        }

        private Nullable<decimal> _designcomp;

        public Nullable<decimal> DesignComp
        {
            get { return _designcomp; }
            set { _designcomp = value;
            this.OnPropertyChanged("DesignComp");
            }
        }

        /// <summary>
        /// Because this field is NonSerialized, subscribers are not written out with the entry.
        /// After binary deserialization the field is null until handlers subscribe again.
        /// </summary>
        [NonSerialized]
        private TestSetCtl testSetCtl;

        /// <summary>
        /// MethodImplOptions.Synchronized on these instance accessors locks the entry while a
        /// handler is added or removed, so concurrent subscriptions do not lose each other.
        /// </summary>
        public event TestSetCtl TestSetCtl
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { testSetCtl += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { testSetCtl -= value; }
        }

        /// <summary>
        /// This override does not call the base version, so base handling is skipped for every
        /// property name. Only "dMaxDry" reaches subscribers, and it passes the current value,
        /// which may be null.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            if (propertyName == "dMaxDry")
            {
                if (this.testSetCtl != null)
                {
                    testSetCtl(this.dMaxDry);
                }
            }
        }
    }

    /// <summary>
    /// Summarises a series of detail rows: stakes come in through StageList, and AutoAccess
    /// compares each row's SmoothnessS with SetValue.
    /// </summary>
    [Serializable]
    public class Test140302Entry : BaseEntry
    {
        /// <summary>
        /// Starting with an empty DetailList lets SetDetails and AutoAccess read Count and index
        /// rows without creating the list themselves.
        /// </summary>
        public Test140302Entry()
        {
            this.detailList = new List<Test140302DetailEntry>();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so DetailList exists before RefreshData is
        /// stored.
        /// </summary>
        public Test140302Entry(Test140302EntryRefreshData refreshData)
            : this()
        {
            this.RefreshData = refreshData;
        }

        private Nullable<decimal> _setvalue;

        public Nullable<decimal> SetValue
        {
            set
            {
                _setvalue = value;
                // SetValue calls OnValueChangedCals rather than OnPropertyChanged. This class does
                // not override that method, so BaseEntry's version handles "SetValue". The new
                // limit changes the counts only when AutoAccess runs again.
                this.OnValueChangedCals("SetValue");
            }
            get { return _setvalue; }
        }

        private Nullable<decimal> _testspeed;

        public Nullable<decimal> TestSpeed
        {
            set
            {
                _testspeed = value;
                this.OnPropertyChanged("TestSpeed");
            }
            get { return _testspeed; }
        }

        private Nullable<decimal> _avgvalue;

        public Nullable<decimal> AvgValue
        {
            set
            {
                _avgvalue = value;
                this.OnPropertyChanged("AvgValue");
            }
            get { return _avgvalue; }
        }

        private Nullable<decimal> _s;

        public Nullable<decimal> S
        {
            set
            {
                _s = value;
                this.OnPropertyChanged("S");
            }
            get { return _s; }
        }

        private Nullable<decimal> _cv;

        public Nullable<decimal> Cv
        {
            set
            {
                _cv = value;
                this.OnPropertyChanged("Cv");
            }
            get { return _cv; }
        }

        private Nullable<int> _qualifiednum;

        public Nullable<int> QualifiedNum
        {
            set
            {
                _qualifiednum = value;
                this.OnPropertyChanged("QualifiedNum");
            }
            get { return _qualifiednum; }
        }

        private Nullable<int> _notqualifiednum;

        public Nullable<int> NotQualifiedNum
        {
            set
            {
                _notqualifiednum = value;
                this.OnPropertyChanged("NotQualifiedNum");
            }
            get { return _notqualifiednum; }
        }

        private Nullable<decimal> _pctqualified;

        public Nullable<decimal> PctQualified
        {
            set
            {
                _pctqualified = value;
                this.OnPropertyChanged("PctQualified");
            }
            get { return _pctqualified; }
        }

        private List<string> stageList;

        public List<string> StageList
        {
            set
            {
                // The list is stored first and then used to rebuild the rows. Later changes made
                // directly to the same list do not reach DetailList until StageList is assigned
                // again.
                stageList = value;
                this.SetDetails(value);
            }
            get { return stageList; }
        }

        private List<Test140302DetailEntry> detailList;

        public List<Test140302DetailEntry> DetailList
        {
            set { detailList = value; }
            get { return detailList; }
        }

        /// <summary>
        /// 设置明细
        /// </summary>
        /// <param name="stageList"></param>
        private void SetDetails(List<string> stageList)
        {
            // A null list returns before RefreshData is called, so neither the rows nor the view
            // are touched.
            if (stageList == null)
            {
                return;
            }
            for (int i = 0; i < stageList.Count; i++)
            {
                // Rows are added only when the list is too short, and existing rows keep their
                // other values. Example: with 2 rows and 3 stages, rows 0 and 1 get new Stake
                // values and a new row gets TestSerial 3. If there are more rows than stages, the
                // extra rows stay.
                if (this.DetailList.Count <= i)
                {
                    Test140302DetailEntry detail = new Test140302DetailEntry();
                    detail.TestSerial = i + 1;
                    this.DetailList.Add(detail);
                }
                this.DetailList[i].Stake = stageList[i];
            }
            // RefreshData is invoked with no null check, so it must be assigned before StageList
            // receives a non-null list.
            this.RefreshData();
        }

        /// <summary>
        /// Because this field is NonSerialized, it is null after deserialization and has to be
        /// assigned again before StageList is set.
        /// </summary>
        [NonSerialized]
        public Test140302EntryRefreshData RefreshData;

        /// <summary>
        /// 自动计算
        /// </summary>
        public void AutoAccess()
        {
            // Every non-null SmoothnessS goes into dataList. A row is counted only when SetValue
            // is present, and a value equal to the limit counts as qualified. Example: readings
            // 2.0, 3.5 and 1.2 with SetValue 3.0 give QualifiedNum 2 and NotQualifiedNum 1.
            int qualifiedNum = 0;
            int notQualifiedNum = 0;
            List<decimal> dataList = new List<decimal>();
            for (int i = 0; i < this.DetailList.Count; i++)
            {
                if (this.DetailList[i].SmoothnessS != null)
                {
                    dataList.Add(Convert.ToDecimal(this.DetailList[i].SmoothnessS));
                    if (this.SetValue != null)
                    {
                        if (this.DetailList[i].SmoothnessS > this.SetValue)
                        {
                            notQualifiedNum++;
                        }
                        else
                        {
                            qualifiedNum++;
                        }
                    }
                }
            }
            // With no readings, AvgValue, S and Cv are cleared. The method returns before the
            // counts and PctQualified are assigned, so those keep their earlier values.
            if (dataList.Count == 0)
            {
                this.AvgValue = null;
                this.S = null;
                this.Cv = null;
                return;
            }
            this.AvgValue = Utlity.DataConvert.RoundNumeric(Convert.ToDecimal(Utlity.TestCalculate.AutoAvg(dataList)), 2);
            decimal? s = Utlity.TestCalculate.AutoS(dataList);
            // Each statistic depends on the one before it: S is set only if AvgValue and the
            // computed s are both non-null, and Cv only if S is non-null.
            this.S = this.AvgValue != null && s != null ? Utlity.DataConvert.RoundNumeric((decimal)s, 2) : (decimal?)null;
            decimal? cv = Utlity.TestCalculate.AutoCv(dataList);
            this.Cv = this.S != null && cv != null ? Utlity.DataConvert.RoundNumeric((decimal)cv, 2) : (decimal?)null;
            // When SetValue is null, both counts become 0. Because the divisor on the next line is
            // then 0, PctQualified becomes null.
            this.QualifiedNum = qualifiedNum;
            this.NotQualifiedNum = notQualifiedNum;
            // qualifiedNum is cast to decimal before dividing so that 2 / 3 is not cut to 0 by
            // integer division. For the example above, 2 / 3 * 100 goes to RoundNumeric with 1.
            this.PctQualified = qualifiedNum + notQualifiedNum != 0 ? Utlity.DataConvert.RoundNumeric((decimal)qualifiedNum / (qualifiedNum + notQualifiedNum) * 100, 1) : (decimal?)null;
        }
    }

    /// <summary>
    /// Test1401SampleEntry has the same header fields as Test1403SampleEntry, without the
    /// compaction values or the callback. Only SampleCode through RoadGrade notify.
    /// </summary>
    [Serializable]
    public class Test1401SampleEntry : BaseEntry
    {
        private string _testserialid;

        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        private string _operator;

        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        private DateTime _operatetime = DateTime.Now;

        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }

        private Nullable<DateTime> _testdate;

        public Nullable<DateTime> TestDate
        {
            get { return _testdate; }
            set { _testdate = value; }
        }

        private string _maindevice;

        public string MainDevice
        {
            get { return _maindevice; }
            set { _maindevice = value; }
        }

        private string _judgementbasis;

        public string JudgementBasis
        {
            get { return _judgementbasis; }
            set { _judgementbasis = value; }
        }

        private string _conclusion;

        public string Conclusion
        {
            get { return _conclusion; }
            set { _conclusion = value; }
        }

        private string _remark;

        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        private string _samplecode;

        public string SampleCode
        {
            get { return _samplecode; }
            set
            {
                _samplecode = value;
                this.OnPropertyChanged("SampleCode");
            }
        }

        private string _sampledesc;

        public string SampleDesc
        {
            get { return _sampledesc; }
            set
            {
                _sampledesc = value;
                this.OnPropertyChanged("SampleDesc");
            }
        }

        private string _projpos;

        public string ProjPos
        {
            get { return _projpos; }
            set
            {
                _projpos = value;
                this.OnPropertyChanged("ProjPos");
            }
        }

        private string _structtype;

        public string StructType
        {
            get { return _structtype; }
            set
            {
                _structtype = value;
                this.OnPropertyChanged("StructType");
            }
        }

        private string _roadgrade;

        public string RoadGrade
        {
            get { return _roadgrade; }
            set
            {
                _roadgrade = value;
                this.OnPropertyChanged("RoadGrade");
            }
        }
    }
}
