/*
 * Holds the header of a kinematic viscosity test and its list of detail rows, and combines the
 * rows' PKineVisc values into PAvgKineVisc. Header values have plain properties and P-prefixed
 * notifying properties over shared fields. AddNewRow numbers each new row and subscribes ColAvg to
 * the row's ColAvg, so a row can call back into the averaging. A PAsphType change also reaches
 * ColAvg through OnValueChangedCals, because the tolerance depends on the asphalt type. ColAvg
 * writes the average and an exceedance message, then calls the optional RefreshData callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test08
{
    /// <summary>
    /// 02路面 - 08石油沥青 - 82运动粘度试验（真空减压毛细管法）
    /// </summary>
    [Serializable]
    public class Test081001Entry : BaseEntry
    {
        public const int DETAIL1_COUNT = 2;

        /// <summary>
        /// Message stored through SetMsg when two readings differ by more than the tolerance for
        /// the asphalt type.
        /// </summary>
        const string MSG1 = "试验结果超差，请重新试验！";

        #region 定义数据属性
        private string _testserialid;
        /// <summary>
        /// 试验流水号
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        private string _operator;
        /// <summary>
        /// 试验人
        /// </summary>
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }
        /// <summary>
        /// Defaults to the time the instance is created.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }
        private DateTime? _testdate;
        /// <summary>
        /// 试验日期
        /// </summary>
        public DateTime? TestDate
        {
            get { return _testdate; }
            set { _testdate = value; }
        }
        private string _maindevice;
        /// <summary>
        /// 试验仪器
        /// </summary>
        public string MainDevice
        {
            get { return _maindevice; }
            set { _maindevice = value; }
        }
        private string _judgementbasis;
        /// <summary>
        /// 判定依据
        /// </summary>
        public string JudgementBasis
        {
            get { return _judgementbasis; }
            set { _judgementbasis = value; }
        }
        private string _conclusion;
        /// <summary>
        /// 试验结论
        /// </summary>
        public string Conclusion
        {
            get { return _conclusion; }
            set { _conclusion = value; }
        }
        private string _remark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        private string _samplecode;
        /// <summary>
        /// 样品编号
        /// </summary>
        public string SampleCode
        {
            get { return _samplecode; }
            set { _samplecode = value; }
        }
        private string _sampledesc;
        /// <summary>
        /// 样品说明
        /// </summary>
        public string SampleDesc
        {
            get { return _sampledesc; }
            set { _sampledesc = value; }
        }
        private decimal? _reprquantity;
        /// <summary>
        /// 代表数量
        /// </summary>
        public decimal? ReprQuantity
        {
            get { return _reprquantity; }
            set { _reprquantity = value; }
        }
        private string _unit;
        /// <summary>
        /// 数量单位
        /// </summary>
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }
        private string _sampleorigin;
        /// <summary>
        /// 样品来源
        /// </summary>
        public string SampleOrigin
        {
            get { return _sampleorigin; }
            set { _sampleorigin = value; }
        }
        private string _smplplace;
        /// <summary>
        /// 取样位置
        /// </summary>
        public string SmplPlace
        {
            get { return _smplplace; }
            set { _smplplace = value; }
        }
        private string _projpos;
        /// <summary>
        /// 使用部位
        /// </summary>
        public string ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; }
        }
        private string _asphtype;
        /// <summary>
        /// 沥青类型
        /// </summary>
        public string AsphType
        {
            get { return _asphtype; }
            set { _asphtype = value; }
        }
        /// <summary>
        /// In ColAvg, MATYPE1-3 share a 3% tolerance, while MATYPE4-6 use tolerances graded by the
        /// average. Matching is by exact, case-sensitive string equality, so any other spelling
        /// produces no average from two readings.
        /// </summary>
        const string MATYPE1 = "道路石油沥青";
        const string MATYPE2 = "改性沥青";
        const string MATYPE3 = "煤沥青";

        const string MATYPE4 = "乳化沥青";
        const string MATYPE5 = "改性乳化沥青";
        const string MATYPE6 = "液体石油沥青";

        /// <summary>
        /// Sets the type through the notifying property so bindings see it. A failure is logged and
        /// rethrown.
        /// </summary>
        public void SetAsphType(string strType)
        {
            try
            {
                this.PAsphType = strType;
            }
            catch (Exception e)
            {
                LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }

        private string _asphgrade;
        /// <summary>
        /// 沥青标号
        /// </summary>
        public string AsphGrade
        {
            get { return _asphgrade; }
            set { _asphgrade = value; }
        }
        private DateTime? _proddate;
        /// <summary>
        /// 生产日期
        /// </summary>
        public DateTime? ProdDate
        {
            get { return _proddate; }
            set { _proddate = value; }
        }
        private decimal? _avgkinevisc;
        /// <summary>
        /// 平均运动粘度，单位：mm²/s
        /// </summary>
        public decimal? AvgKineVisc
        {
            get { return _avgkinevisc; }
            set { _avgkinevisc = value; }
        }
        private int _upload = 0;
        /// <summary>
        /// 上传数
        /// </summary>
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }
        private int _download = 0;
        /// <summary>
        /// 下载数
        /// </summary>
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }
        #endregion

        #region 定义绑定用数据属性

        /// <summary>
        /// Binding properties read and write the same fields as the plain properties above. Only
        /// these setters raise change notifications, so updates meant to reach the view go through
        /// the P versions.
        /// </summary>
        public string PTestSerialID
        {
            get { return _testserialid; }
            set
            {
                _testserialid = value;
                this.OnPropertyChanged("PTestSerialID");
            }
        }
        public string POperator
        {
            get { return _operator; }
            set
            {
                _operator = value;
                this.OnPropertyChanged("POperator");
            }
        }
        public DateTime POperateTime
        {
            get { return _operatetime; }
            set
            {
                _operatetime = value;
                this.OnPropertyChanged("POperateTime");
            }
        }
        public DateTime? PTestDate
        {
            get { return _testdate; }
            set
            {
                _testdate = value;
                this.OnPropertyChanged("PTestDate");
            }
        }
        public string PMainDevice
        {
            get { return _maindevice; }
            set
            {
                _maindevice = value;
                this.OnPropertyChanged("PMainDevice");
            }
        }
        public string PJudgementBasis
        {
            get { return _judgementbasis; }
            set
            {
                _judgementbasis = value;
                this.OnPropertyChanged("PJudgementBasis");
            }
        }
        public string PConclusion
        {
            get { return _conclusion; }
            set
            {
                _conclusion = value;
                this.OnPropertyChanged("PConclusion");
            }
        }
        public string PRemark
        {
            get { return _remark; }
            set
            {
                _remark = value;
                this.OnPropertyChanged("PRemark");
            }
        }
        public string PSampleCode
        {
            get { return _samplecode; }
            set
            {
                _samplecode = value;
                this.OnPropertyChanged("PSampleCode");
            }
        }
        public string PSampleDesc
        {
            get { return _sampledesc; }
            set
            {
                _sampledesc = value;
                this.OnPropertyChanged("PSampleDesc");
            }
        }
        public decimal? PReprQuantity
        {
            get { return _reprquantity; }
            set
            {
                _reprquantity = value;
                this.OnPropertyChanged("PReprQuantity");
            }
        }
        public string PUnit
        {
            get { return _unit; }
            set
            {
                _unit = value;
                this.OnPropertyChanged("PUnit");
            }
        }
        public string PSampleOrigin
        {
            get { return _sampleorigin; }
            set
            {
                _sampleorigin = value;
                this.OnPropertyChanged("PSampleOrigin");
            }
        }
        public string PSmplPlace
        {
            get { return _smplplace; }
            set
            {
                _smplplace = value;
                this.OnPropertyChanged("PSmplPlace");
            }
        }
        public string PProjPos
        {
            get { return _projpos; }
            set
            {
                _projpos = value;
                this.OnPropertyChanged("PProjPos");
            }
        }
        public string PAsphType
        {
            get { return _asphtype; }
            set
            {
                _asphtype = value;
                this.OnPropertyChanged("PAsphType");
            }
        }
        public string PAsphGrade
        {
            get { return _asphgrade; }
            set
            {
                _asphgrade = value;
                this.OnPropertyChanged("PAsphGrade");
            }
        }
        public DateTime? PProdDate
        {
            get { return _proddate; }
            set
            {
                _proddate = value;
                this.OnPropertyChanged("PProdDate");
            }
        }
        public decimal? PAvgKineVisc
        {
            get { return _avgkinevisc; }
            set
            {
                _avgkinevisc = value;
                this.OnPropertyChanged("PAvgKineVisc");
            }
        }
        public int PUpload
        {
            get { return _upload; }
            set
            {
                _upload = value;
                this.OnPropertyChanged("PUpload");
            }
        }
        public int PDownload
        {
            get { return _download; }
            set
            {
                _download = value;
                this.OnPropertyChanged("PDownload");
            }
        }
        #endregion

        #region 定义从表的引用

        private List<Test081001DetailEntry> detailEntry;
        /// <summary>
        /// 说明：只维护了第一个从表，如果有多个，需要修改此处
        /// </summary>
        public List<Test081001DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }
        /// <summary>
        /// Starts with an empty list so AddNewRow and ColAvg can use DetailEntry without a null
        /// check. The setter can replace the list, and rows supplied that way are not subscribed to
        /// ColAvg by this class.
        /// </summary>
        public Test081001Entry()
        {
            detailEntry = new List<Test081001DetailEntry>();
        }

        #endregion

        /// <summary>
        /// Does nothing once the list holds MAX_DETAIL rows or more.
        /// </summary>
        public void AddNewRow()
        {
            if (this.DetailEntry.Count >= MAX_DETAIL)
            {
            }
            else
            {
                Test081001DetailEntry newObj = new Test081001DetailEntry();
                // Rows are numbered from 1 in insertion order: the third row added gets TestSerial
                // 3.
                newObj.TestSerial = this.DetailEntry.Count + 1;
                // Subscribes this instance's ColAvg to the new row, so the row can ask this object
                // to recompute the average.
                newObj.ColAvg += this.ColAvg;
                this.DetailEntry.Add(newObj);
                // Lets the view pick up the added row; skipped when no callback is attached.
                if (this.RefreshData != null)
                {
                    this.RefreshData();
                }
            }
        }

        /// <summary>
        /// Used by ColAvg both to set and to clear OverProofInfo.
        /// </summary>
        public void SetMsg(string value)
        {
            this.OverProofInfo = value;
        }

        /// <summary>
        /// Recomputes PAvgKineVisc from the rows' viscosities. The message is cleared first so a
        /// previous exceedance does not remain after the readings are corrected.
        /// </summary>
        public void ColAvg()
        {
            this.SetMsg(string.Empty);
            // Only rows with a value take part, so empty rows do not count toward the two-reading
            // case.
            List<decimal?> kineviscs = this.DetailEntry.Select(o => o.PKineVisc).Where(visc => visc.HasValue).ToList();
            decimal? avgkinevisc = null;
            // One reading is used as is, and two are checked against a tolerance. Zero, or three
            // or more readings, match no case and leave the average null.
            switch (kineviscs.Count)
            {
                case 1:
                    avgkinevisc = kineviscs[0].Value;
                    break;
                case 2:
                    // ave is whatever TestCalculate.GetAve returns for both readings, and dif is
                    // their absolute difference.
                    var ave = Utlity.TestCalculate.GetAve(kineviscs);
                    var dif = Math.Abs(kineviscs[0].Value - kineviscs[1].Value);
                    // With no asphalt type, or a name outside both groups, two readings give
                    // neither an average nor a message.
                    if (PAsphType != null)
                    {
                        if (this.PAsphType.Equals(MATYPE1) || this.PAsphType.Equals(MATYPE2) || this.PAsphType.Equals(MATYPE3))
                        {
                            // The tolerance is 3% of ave. With ave 1000 the readings may differ by
                            // up to 30; a difference of 31 sets MSG1 and clears the average.
                            if (dif > (ave * .03M))
                            {
                                this.SetMsg(MSG1);
                                avgkinevisc = null;
                            }
                            else
                            {
                                avgkinevisc = ave;
                            }
                        }
                        if (this.PAsphType.Equals(MATYPE4) || this.PAsphType.Equals(MATYPE5) || this.PAsphType.Equals(MATYPE6))
                        {
                            // In this group the tolerance depends on the size of ave: below 3000
                            // it is 1.5%, from 3000 to 6000 inclusive it is 2%, and above 6000 it
                            // is 8.9%. Example: ave 4000 allows a difference of 80, so readings 90
                            // apart set MSG1 and leave the average null.
                            if (ave < 3000)
                            {
                                if (dif > (ave * .0150M))
                                {
                                    this.SetMsg(MSG1);
                                    avgkinevisc = null;
                                }
                                else
                                {
                                    avgkinevisc = ave;
                                }
                            }
                            else if (ave >= 3000 && ave <= 6000)
                            {
                                if (dif > (ave * .0200M))
                                {
                                    this.SetMsg(MSG1);
                                    avgkinevisc = null;
                                }
                                else
                                {
                                    avgkinevisc = ave;
                                }
                            }
                            else if (ave > 6000)
                            {
                                if (dif > (ave * .0890M))
                                {
                                    this.SetMsg(MSG1);
                                    avgkinevisc = null;
                                }
                                else
                                {
                                    avgkinevisc = ave;
                                }
                            }
                        }
                    }
                    break;
            }
            // Rounded with RoundNumeric(1) and written through the notifying property. A null
            // result clears any previous average.
            if (avgkinevisc.HasValue)
            {
                this.PAvgKineVisc = avgkinevisc.Value.RoundNumeric(1);
            }
            else
            {
                this.PAvgKineVisc = null;
            }
            // Runs whether or not a result was produced, so the view also sees a cleared average
            // or a new message.
            if (this.RefreshData != null)
            {
                this.RefreshData();
            }
        }

        /// <summary>
        /// Unlike the detail rows, this override does not call the base implementation. Only a
        /// PAsphType change does any work here, re-running ColAvg because the tolerance group may
        /// have changed. Errors are logged and rethrown.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                if (propertyName == "PAsphType") ColAvg();
            }
            catch (Exception e)
            {
                LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }
    }
}
