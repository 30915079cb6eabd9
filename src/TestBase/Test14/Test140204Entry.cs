/*
 * Holds the header data of one test record together with its list of detail rows, and works out
 * summary statistics from those rows. Rows are kept in DetailEntry: AddNewRow appends numbered
 * rows up to a cap, and SetMaxDry copies the maximum dry density to the header and to every row.
 * When OnValueChangedCals sees a non-null guarantee ratio, AutoAssess pools the left, middle and
 * right values of all rows and fills in the mean, standard deviation, Cv and representative value.
 * It writes these through P-prefixed properties that share backing fields with the plain ones and
 * raise change notifications. The optional RefreshData callback lets the owner redraw after rows
 * are added or values change.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entry.TestBase.Test14
{
    /// <summary>
    /// Serialization covers the fields declared here, including the detail list; the P-prefixed
    /// properties keep no state of their own.
    /// </summary>
    [Serializable]
    public class Test140204Entry : BaseEntry
    {
        /// <summary>
        /// These strings must match what the guarantee-ratio selector stores in GuarRatio exactly.
        /// Any other text maps to GuarRatioType.None.
        /// </summary>
        private const string GUARD_RATIO_VALUE_90 = "90%";
        private const string GUARD_RATIO_VALUE_95 = "95%";
        private const string GUARD_RATIO_VALUE_99 = "99%";

        /// <summary>
        /// Starts with an empty row list, so AddNewRow, SetMaxDry and AutoAssess can use
        /// DetailEntry without a null check; assigning null through the DetailEntry setter later
        /// would make them throw.
        /// </summary>
        public Test140204Entry()
        {
            detailEntry = new List<Test140204DetailEntry>();
        }

        /// <summary>
        /// Chains to the default constructor first so the row list exists, then keeps the callback
        /// that AddNewRow and OnValueChangedCals invoke; a null callback simply skips the refresh.
        /// </summary>
        public Test140204Entry(Action refreshData):this()
        {
            this.RefreshData = refreshData;
        }

        /// <summary>
        /// 试验编号
        /// </summary>		
        private String _testserialid;
        public String TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        /// <summary>
        /// 试验操作者
        /// </summary>		
        private String _operator;
        public String Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        /// <summary>
        /// 试验时间
        /// </summary>		
        private DateTime _operatetime = DateTime.Now;
        /// <summary>
        /// Defaults to the moment the object is constructed, whereas TestDate starts out null.
        /// </summary>
        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }

        /// <summary>
        /// 试验日期
        /// </summary>		
        private DateTime? _testdate;
        public DateTime? TestDate
        {
            get { return _testdate; }
            set { _testdate = value; }
        }

        /// <summary>
        /// 主机编号
        /// </summary>		
        private String _maindevice;
        public String MainDevice
        {
            get { return _maindevice; }
            set { _maindevice = value; }
        }

        /// <summary>
        /// 判定依据
        /// </summary>		
        private String _judgementbasis;
        public String JudgementBasis
        {
            get { return _judgementbasis; }
            set { _judgementbasis = value; }
        }

        /// <summary>
        /// 试验结论
        /// </summary>		
        private String _conclusion;
        public String Conclusion
        {
            get { return _conclusion; }
            set { _conclusion = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>		
        private String _remark;
        public String Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        /// <summary>
        /// 样品编号
        /// </summary>		
        private String _samplecode;
        public String SampleCode
        {
            get { return _samplecode; }
            set { _samplecode = value; }
        }

        /// <summary>
        /// 样品描述
        /// </summary>		
        private String _sampledesc;
        public String SampleDesc
        {
            get { return _sampledesc; }
            set { _sampledesc = value; }
        }

        /// <summary>
        /// 工程部位
        /// </summary>		
        private String _projpos;
        public String ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; }
        }

        /// <summary>
        /// 结构类型
        /// </summary>		
        private String _structtype;
        public String StructType
        {
            get { return _structtype; }
            set { _structtype = value; }
        }

        /// <summary>
        /// 公路等级
        /// </summary>		
        private String _roadgrade;
        public String RoadGrade
        {
            get { return _roadgrade; }
            set { _roadgrade = value; }
        }

        /// <summary>
        /// 压实方案最佳含水率
        /// </summary>		
        private Decimal? _wopti;
        public Decimal? wOpti
        {
            get { return _wopti; }
            set { _wopti = value; }
        }

        /// <summary>
        /// 压实方案最大干密度
        /// </summary>		
        private Decimal? _dmaxdry;
        /// <summary>
        /// dMaxDry and PdMaxDry share _dmaxdry; only writes through PdMaxDry raise a change
        /// notification, so code that must update bound controls should use the P form.
        /// </summary>
        public Decimal? dMaxDry
        {
            get { return _dmaxdry; }
            set { _dmaxdry = value; }
        }

        /// <summary>
        /// 设计压实度
        /// </summary>		
        private Decimal? _designcomp;
        public Decimal? DesignComp
        {
            get { return _designcomp; }
            set { _designcomp = value; }
        }

        /// <summary>
        /// 保证率（%）
        /// </summary>		
        private String _guarratio;
        /// <summary>
        /// Free text rather than a number; SetGuarRatioType matches it exactly against the three
        /// constants.
        /// </summary>
        public String GuarRatio
        {
            get { return _guarratio; }
            set { _guarratio = value; }
        }

        /// <summary>
        /// 压实度平均值
        /// </summary>		
        private Decimal? _avgvalue;
        public Decimal? AvgValue
        {
            get { return _avgvalue; }
            set { _avgvalue = value; }
        }

        /// <summary>
        /// 压实度标准差
        /// </summary>		
        private Decimal? _s;
        public Decimal? S
        {
            get { return _s; }
            set { _s = value; }
        }

        /// <summary>
        /// 压实度变异系数Cv
        /// </summary>		
        private Decimal? _cv;
        public Decimal? Cv
        {
            get { return _cv; }
            set { _cv = value; }
        }

        /// <summary>
        /// 压实度代表值KL
        /// </summary>		
        private Decimal? _reprvalue;
        public Decimal? ReprValue
        {
            get { return _reprvalue; }
            set { _reprvalue = value; }
        }

        private Int32 _upload = 0;
        public Int32 Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }

        private Int32 _download = 0;
        public Int32 Download
        {
            get { return _download; }
            set { _download = value; }
        }

        #region 供编辑界面绑定

        /// <summary>
        /// Rows are numbered from 1 by AddNewRow, and AutoAssess reads every row in list order.
        /// </summary>
        private List<Test140204DetailEntry> detailEntry;
        public List<Test140204DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        /// <summary>
        /// Binding counterpart of dMaxDry: same backing field, plus a notification under its own
        /// name.
        /// </summary>
        public Decimal? PdMaxDry
        {
            get { return _dmaxdry; }
            set
            {
                _dmaxdry = value;
                OnPropertyChanged("PdMaxDry");
            }
        }

        public string PGuarRatio
        {
            get { return _guarratio; }
            set
            {
                _guarratio = value;
                OnPropertyChanged("PGuarRatio");
            }
        }

        public Decimal? PAvgValue
        {
            get { return _avgvalue; }
            set
            {
                _avgvalue = value;
                OnPropertyChanged("PAvgValue");
            }
        }

        public Decimal? PS
        {
            get { return _s; }
            set
            {
                _s = value;
                OnPropertyChanged("PS");
            }
        }

        public Decimal? PCv
        {
            get { return _cv; }
            set
            {
                _cv = value;
                OnPropertyChanged("PCv");
            }
        }

        public Decimal? PReprValue
        {
            get { return _reprvalue; }
            set
            {
                _reprvalue = value;
                OnPropertyChanged("PReprValue");
            }
        }
        #endregion

        /// <summary>
        /// Sets the header value through PdMaxDry, then the same value on every existing row; rows
        /// added later get dMaxDry copied in AddNewRow. A failure is logged with its stack trace
        /// and rethrown.
        /// </summary>
        public void SetMaxDry(decimal? maxDry)
        {
            try
            {
                PdMaxDry = maxDry;
                foreach (Test140204DetailEntry entry in DetailEntry)
                {
                    entry.PdMaxDry = maxDry;
                }
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        public void AddNewRow()
        {
            // MAX_DETAIL comes from BaseEntry; once the list reaches it, further calls do nothing
            // and no refresh is fired.
            if (DetailEntry.Count >= MAX_DETAIL)
            {
                return;
            }
            Test140204DetailEntry t = new Test140204DetailEntry();
            // The serial is one more than the current count, so with 3 rows the new row gets 4.
            t.TestSerial = DetailEntry.Count + 1;
            // Copies the header max dry density, so a new row starts with the value SetMaxDry last
            // pushed to the other rows.
            t.dMaxDry = this.dMaxDry;
            DetailEntry.Add(t);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// Only a PGuarRatio change with a non-null value triggers recalculation; any other
        /// property name, or a null ratio, only reaches the refresh callback.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                if (propertyName == "PGuarRatio")
                {
                    if (PGuarRatio != null)
                    {
                        AutoAssess();
                    }
                }
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        public void AutoAssess()
        {
            try
            {
                // Pools the left, middle and right values of all rows into one sample and skips
                // nulls; for example, 4 rows with one blank cell give 11 values.
                List<decimal> list = new List<decimal>();
                int i = 0;
                for (; i < DetailEntry.Count; i++)
                {
                    if (DetailEntry[i].PCompLeft != null)
                    {
                        list.Add((decimal)DetailEntry[i].PCompLeft);
                    }
                    if (DetailEntry[i].PCompMid != null)
                    {
                        list.Add((decimal)DetailEntry[i].PCompMid);
                    }
                    if (DetailEntry[i].PCompRight != null)
                    {
                        list.Add((decimal)DetailEntry[i].PCompRight);
                    }
                }
                // With no values at all, the four results are cleared instead of computed.
                if (list.Count > 0)
                {
                    decimal? temp1 = Utlity.TestCalculate.AutoAvg(list);
                    // The mean is rounded to one decimal before use, so the standard deviation, Cv
                    // and representative value below are all computed from the rounded mean, not
                    // the raw one.
                    PAvgValue = temp1 == null ? null : (decimal?)Utlity.DataConvert.RoundNumeric((decimal)temp1, 1);
                    decimal? temp2 = Utlity.TestCalculate.AutoS(list, PAvgValue);
                    // Rounded to two decimals only when the mean is also non-null; otherwise the
                    // raw result, possibly null, is stored.
                    PS = (temp2 != null && PAvgValue != null) ? (decimal?)Utlity.DataConvert.RoundNumeric((decimal)temp2, 2) : temp2;
                    // Cv is derived from the already rounded PS and PAvgValue, so these
                    // assignments must stay in this order.
                    decimal? temp3 = Utlity.TestCalculate.AutoCv(PS, PAvgValue);
                    PCv = (temp3 != null && PS != null) ? (decimal?)Utlity.DataConvert.RoundNumeric((decimal)temp3, 2) : temp3;
                    // The sample size passed on is the count of non-null values, not the number of
                    // rows.
                    Utlity.GuarRatioType ratiotype = SetGuarRatioType();
                    decimal? temp4 = Utlity.TestCalculate.AutoRepr(PAvgValue, list.Count, ratiotype, PS);
                    PReprValue = (temp4 != null && PS != null) ? (decimal?)Utlity.DataConvert.RoundNumeric((decimal)temp4, 1) : temp4;
                }
                else
                {
                    PAvgValue = null;
                    PS = null;
                    PCv = null;
                    PReprValue = null;
                }
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Reads GuarRatio without changing any state; an unset or unrecognised ratio gives None,
        /// which AutoAssess passes on to the representative-value calculation.
        /// </summary>
        public Utlity.GuarRatioType SetGuarRatioType()
        {
            switch (GuarRatio)
            {
                case GUARD_RATIO_VALUE_90:
                    return Utlity.GuarRatioType.Ninety;
                case GUARD_RATIO_VALUE_95:
                    return Utlity.GuarRatioType.NinetyFive;
                case GUARD_RATIO_VALUE_99:
                    return Utlity.GuarRatioType.NinetyNine;
                default:
                    return Utlity.GuarRatioType.None;
            }
        }

        /// <summary>
        /// Returns a new list on each call, in the order 90, 95, 99, so the offered options are
        /// exactly the strings SetGuarRatioType recognises.
        /// </summary>
        public List<String> InitGuarRatio()
        {
            return new List<string>() { GUARD_RATIO_VALUE_90, GUARD_RATIO_VALUE_95, GUARD_RATIO_VALUE_99 };
        }
    }
}
