/*
 * Holds one wax-content test record: header fields about the sample and asphalt, plus a list of
 * Test080501DetailEntry rows whose non-null PPctWaxCont values are combined into PAvgPctWaxCont.
 * Each header value lives in one private field that two properties read and write: a plain one
 * that only stores it, and a P-prefixed one that also calls OnPropertyChanged. AddNewRow creates
 * rows here; it numbers each row and subscribes ColAvg to the row's ColAvg delegate, so the row
 * can trigger the average. ColAvg clears or sets the out-of-tolerance text through SetMsg, stores
 * the rounded average and then calls RefreshData if a handler is attached.
 */
using System;
using Utlity;
using System.Collections.Generic;
using System.Linq;

namespace Entry.TestBase.Test08
{
    [Serializable]
    public class Test080501Entry : BaseEntry
    {
        #region 常量

        /// <summary>
        /// Defaults to the moment the entry is constructed; OperateTime and POperateTime both read
        /// and write this field.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;

        /// <summary>
        /// Upload counter, starting at 0; shared by Upload and PUpload.
        /// </summary>
        private Int32 _upload = 0;

        /// <summary>
        /// Download counter, starting at 0; shared by Download and PDownload.
        /// </summary>
        private Int32 _download = 0;

        //超标的提示
        private const string MSG1 = "两次试验结果超差，请追加一组试验！";

        public const int DETAIL1_COUNT = 3;
        #endregion
        /// <summary>
        /// Starts with an empty row list so AddNewRow and ColAvg can read DetailEntry.Count and
        /// query it without a null check.
        /// </summary>
        public Test080501Entry()
        {
            this.detailEntry = new List<Test080501DetailEntry>();
        }
        #region 参数属性

        /// <summary>
        /// Each backing field like this one is shared by a plain property and its P-prefixed twin
        /// further down, so writing either changes the same value; only the P setter calls
        /// OnPropertyChanged, so code that must notify listeners has to write through the P
        /// property.
        /// </summary>
        private String _testserialid;
        /// <summary>
        /// 试验系统编号
        /// </summary>
        public String TestSerialID
        {
            get
            {
                return this._testserialid;
            }
            set
            {
                this._testserialid = value;
            }
        }

        private String _operator;
        /// <summary>
        /// 操作员
        /// </summary>
        public String Operator
        {
            get
            {
                return this._operator;
            }
            set
            {
                this._operator = value;
            }
        }

       
        /// <summary>
        /// 试验时间
        /// </summary>
        public DateTime OperateTime
        {
            get
            {
                return this._operatetime;
            }
            set
            {
                this._operatetime = value;
            }
        } 

        private DateTime? _testdate;
        /// <summary>
        /// 试验日期
        /// </summary>
        public DateTime? TestDate
        {
            get
            {
                return this._testdate;
            }
            set
            {
                this._testdate = value;
            }
        }

        private String _maindevice;
        /// <summary>
        /// 主仪器
        /// </summary>
        public String MainDevice
        {
            get
            {
                return this._maindevice;
            }
            set
            {
                this._maindevice = value;
            }
        }

        private String _judgementbasis;
        /// <summary>
        /// 判定依据
        /// </summary>
        public String JudgementBasis
        {
            get
            {
                return this._judgementbasis;
            }
            set
            {
                this._judgementbasis = value;
            }
        }

        private String _conclusion;
        /// <summary>
        /// 结论
        /// </summary>
        public String Conclusion
        {
            get
            {
                return this._conclusion;
            }
            set
            {
                this._conclusion = value;
            }
        }

        private String _remark;
        /// <summary>
        /// 备注
        /// </summary>
        public String Remark
        {
            get
            {
                return this._remark;
            }
            set
            {
                this._remark = value;
            }
        }

        private String _samplecode;
        /// <summary>
        /// 样品编号
        /// </summary>
        public String SampleCode
        {
            get
            {
                return this._samplecode;
            }
            set
            {
                this._samplecode = value;
            }
        }

        private String _sampledesc;
        /// <summary>
        /// 样品描述
        /// </summary>
        public String SampleDesc
        {
            get
            {
                return this._sampledesc;
            }
            set
            {
                this._sampledesc = value;
            }
        }

        private Decimal? _reprquantity;
        /// <summary>
        /// 代表数量
        /// </summary>
        public Decimal? ReprQuantity
        {
            get
            {
                return this._reprquantity;
            }
            set
            {
                this._reprquantity = value;
            }
        }

        private String _unit;
        /// <summary>
        /// 单位
        /// </summary>
        public String Unit
        {
            get
            {
                return this._unit;
            }
            set
            {
                this._unit = value;
            }
        }

        private String _sampleorigin;
        /// <summary>
        /// 样品来源
        /// </summary>
        public String SampleOrigin
        {
            get
            {
                return this._sampleorigin;
            }
            set
            {
                this._sampleorigin = value;
            }
        }

        private String _smplplace;
        /// <summary>
        /// 取样地点
        /// </summary>
        public String SmplPlace
        {
            get
            {
                return this._smplplace;
            }
            set
            {
                this._smplplace = value;
            }
        }

        private String _projpos;
        /// <summary>
        /// 工程部位
        /// </summary>
        public String ProjPos
        {
            get
            {
                return this._projpos;
            }
            set
            {
                this._projpos = value;
            }
        }

        private String _asphtype;
        /// <summary>
        /// 沥青类型
        /// </summary>
        public String AsphType
        {
            get
            {
                return this._asphtype;
            }
            set
            {
                this._asphtype = value;
            }
        }

        private String _asphgrade;
        /// <summary>
        /// 沥青标号
        /// </summary>
        public String AsphGrade
        {
            get
            {
                return this._asphgrade;
            }
            set
            {
                this._asphgrade = value;
            }
        }

        private DateTime? _proddate;
        /// <summary>
        /// 生产日期
        /// </summary>
        public DateTime? ProdDate
        {
            get
            {
                return this._proddate;
            }
            set
            {
                this._proddate = value;
            }
        }

        /// <summary>
        /// Holds the result of ColAvg, which writes it through PAvgPctWaxCont; it is null when no
        /// average could be formed, for example after a failed tolerance check.
        /// </summary>
        private Decimal? _avgpctwaxcont;
        /// <summary>
        /// 平均蜡含量
        /// </summary>
        public Decimal? AvgPctWaxCont
        {
            get
            {
                return this._avgpctwaxcont;
            }
            set
            {
                this._avgpctwaxcont = value;
            }
        }

        /// <summary>
        /// 上传次数
        /// </summary>
        public Int32 Upload
        {
            get
            {
                return this._upload;
            }
            set
            {
                this._upload = value;
            }
        }

        /// <summary>
        /// 下载次数
        /// </summary>
        public Int32 Download
        {
            get
            {
                return this._download;
            }
            set
            {
                this._download = value;
            }
        }

        /// <summary>
        /// The P-prefixed properties from here on reuse the fields above and call OnPropertyChanged
        /// with their own names after storing; for example, setting PRemark stores into _remark and
        /// raises "PRemark".
        /// </summary>
        public String PTestSerialID
        {
            get
            {
                return this._testserialid;
            }
            set
            {
                this._testserialid = value;
                this.OnPropertyChanged("PTestSerialID");
            }
        }

        public String POperator
        {
            get
            {
                return this._operator;
            }
            set
            {
                this._operator = value;
                this.OnPropertyChanged("POperator");
            }
        }

        public DateTime POperateTime
        {
            get
            {
                return this._operatetime;
            }
            set
            {
                this._operatetime = value;
                this.OnPropertyChanged("POperateTime");
            }
        }

        public DateTime? PTestDate
        {
            get
            {
                return this._testdate;
            }
            set
            {
                this._testdate = value;
                this.OnPropertyChanged("PTestDate");
            }
        }

        public String PMainDevice
        {
            get
            {
                return this._maindevice;
            }
            set
            {
                this._maindevice = value;
                this.OnPropertyChanged("PMainDevice");
            }
        }

        public String PJudgementBasis
        {
            get
            {
                return this._judgementbasis;
            }
            set
            {
                this._judgementbasis = value;
                this.OnPropertyChanged("PJudgementBasis");
            }
        }

        public String PConclusion
        {
            get
            {
                return this._conclusion;
            }
            set
            {
                this._conclusion = value;
                this.OnPropertyChanged("PConclusion");
            }
        }

        public String PRemark
        {
            get
            {
                return this._remark;
            }
            set
            {
                this._remark = value;
                this.OnPropertyChanged("PRemark");
            }
        }

        public String PSampleCode
        {
            get
            {
                return this._samplecode;
            }
            set
            {
                this._samplecode = value;
                this.OnPropertyChanged("PSampleCode");
            }
        }

        public String PSampleDesc
        {
            get
            {
                return this._sampledesc;
            }
            set
            {
                this._sampledesc = value;
                this.OnPropertyChanged("PSampleDesc");
            }
        }

        public Decimal? PReprQuantity
        {
            get
            {
                return this._reprquantity;
            }
            set
            {
                this._reprquantity = value;
                this.OnPropertyChanged("PReprQuantity");
            }
        }

        public String PUnit
        {
            get
            {
                return this._unit;
            }
            set
            {
                this._unit = value;
                this.OnPropertyChanged("PUnit");
            }
        }

        public String PSampleOrigin
        {
            get
            {
                return this._sampleorigin;
            }
            set
            {
                this._sampleorigin = value;
                this.OnPropertyChanged("PSampleOrigin");
            }
        }

        public String PSmplPlace
        {
            get
            {
                return this._smplplace;
            }
            set
            {
                this._smplplace = value;
                this.OnPropertyChanged("PSmplPlace");
            }
        }

        public String PProjPos
        {
            get
            {
                return this._projpos;
            }
            set
            {
                this._projpos = value;
                this.OnPropertyChanged("PProjPos");
            }
        }

        public String PAsphType
        {
            get
            {
                return this._asphtype;
            }
            set
            {
                this._asphtype = value;
                this.OnPropertyChanged("PAsphType");
            }
        }

        public String PAsphGrade
        {
            get
            {
                return this._asphgrade;
            }
            set
            {
                this._asphgrade = value;
                this.OnPropertyChanged("PAsphGrade");
            }
        }

        public DateTime? PProdDate
        {
            get
            {
                return this._proddate;
            }
            set
            {
                this._proddate = value;
                this.OnPropertyChanged("PProdDate");
            }
        }

        public Decimal? PAvgPctWaxCont
        {
            get
            {
                return this._avgpctwaxcont;
            }
            set
            {
                this._avgpctwaxcont = value;
                this.OnPropertyChanged("PAvgPctWaxCont");
            }
        }

        public Int32 PUpload
        {
            get
            {
                return this._upload;
            }
            set
            {
                this._upload = value;
                this.OnPropertyChanged("PUpload");
            }
        }

        public Int32 PDownload
        {
            get
            {
                return this._download;
            }
            set
            {
                this._download = value;
                this.OnPropertyChanged("PDownload");
            }
        }

        /// <summary>
        /// Rows are linked to ColAvg only when AddNewRow creates them; a list assigned through the
        /// setter is stored as it is, without that subscription.
        /// </summary>
        private List<Test080501DetailEntry> detailEntry;
        /// <summary>
        /// 试验明细
        /// </summary>
        public List<Test080501DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }
        #endregion

        #region 定义方法

        /// <summary>
        /// Appends one empty detail row unless the list already holds MAX_DETAIL rows, in which
        /// case it returns without adding anything or refreshing.
        /// </summary>
        public void AddNewRow()
        {
            if (DetailEntry.Count >= MAX_DETAIL) return;
            var detail = new Test080501DetailEntry();
            // Numbering is 1-based and follows the current count: with two rows present, the new
            // row gets TestSerial 3.
            detail.TestSerial = DetailEntry.Count + 1;

            // Combines ColAvg into the row's ColAvg delegate, so when the row invokes that
            // delegate the parent's average is recomputed; this subscription is what ties a row to
            // PAvgPctWaxCont.
            detail.ColAvg += ColAvg;
            DetailEntry.Add(detail);
            // RefreshData is invoked only when a handler is attached, and only after the row has
            // been added, so the new row is already in DetailEntry when the handler runs.
            if (this.RefreshData != null)
            {
                this.RefreshData();
            }
        }
        /// <summary>
        /// Stores the text in OverProofInfo; ColAvg calls this with an empty string to clear the
        /// message and with MSG1 when two results differ too much.
        /// </summary>
        public void SetMsg(string value)
        {
            this.OverProofInfo = value;
        }
        /// <summary>
        /// Recomputes PAvgPctWaxCont from the rows' PPctWaxCont values, choosing the rule by how
        /// many values are filled in, and reports an out-of-tolerance pair through SetMsg.
        /// </summary>
        public void ColAvg()
        {
            // Clearing first means a warning from an earlier call does not survive a recalculation
            // that passes or has a different count.
            SetMsg(string.Empty);
            // Blank rows are dropped, so the switch below depends on the count of filled values,
            // not on the row count; the remaining values keep their row order.
            List<Decimal?> nums = DetailEntry.Select(o=>o.PPctWaxCont).Where(wax=> wax!=null).ToList();
            Decimal? avg = null;
            // A count of 0, or any count above 3, matches no case and leaves avg null, so
            // PAvgPctWaxCont is cleared.
            switch (nums.Count)
            {
               case 1:
                    // A single value is taken as the result as it is, with no tolerance check.
                    avg = nums[0].Value;
                    break;
               case 2:
                    // tempave is whatever TestCalculate.GetAve returns for the two values, and it
                    // selects the allowed difference below.
                    Decimal? tempave = TestCalculate.GetAve(nums);
                    // The difference is absolute, so row order does not matter.
                    var tempnum = Math.Abs(nums[0].Value - nums[1].Value);
                    // The bands are: above 0 up to 1 needs a difference under 0.1, above 1 up to 3
                    // under 0.3, and above 3 under 0.5; a difference exactly at the limit fails.
                    // Example: 2.4 and 2.8 differ by 0.4, and with tempave in the 1 to 3 band the
                    // limit is 0.3, so MSG1 is set and avg stays null. A tempave of 0 or less, or
                    // null, matches no band and leaves avg null without any message.
                    if (tempave > 0 && tempave <= 1)
                    {
                        if (tempnum < 0.1M)
                        {
                            avg = tempave;
                        }
                        else
                        {
                            // Out of tolerance: the message goes to OverProofInfo and no average
                            // is reported, so PAvgPctWaxCont becomes null.
                            SetMsg(MSG1);
                            avg = null;
                        }
                        //两指标之差小于0.1%时，应报告两次平衡测定值的平均值为结果
                    }
                    else if (tempave > 1 && tempave <= 3)
                    {
                        if (tempnum < 0.3M)
                        {
                            avg = tempave;
                        }
                        else
                        {
                            SetMsg(MSG1);
                            avg = null;
                        }
                        //两指标之差小于0.3%时，应报告两次平衡测定值的平均值为结果
                    }
                    else if (tempave > 3)
                    {
                        if (tempnum < 0.5M)
                        {
                            avg = tempave;
                        }
                        else
                        {
                            SetMsg(MSG1);
                            avg = null;
                        }//两指标之差小于0.5%时，应报告两次平衡测定值的平均值为结果
                    }
                    break;
                case 3:
                    // With three values, the result is GetAve of all three, and no pairwise
                    // difference is checked.
                    avg = TestCalculate.GetAve(nums);
                    break;       
               
            }
            // A result is rounded with DataConvert.RoundNumeric at precision 1 and stored through
            // the notifying property; otherwise the property is set to null so a stale average is
            // not kept.
            if (avg != null)
            {
                PAvgPctWaxCont = DataConvert.RoundNumeric(avg.Value, 1);
            }
            else
            {
                PAvgPctWaxCont = null;
            }
            // Refresh runs on every path, including a cleared average, so whatever is attached to
            // RefreshData sees the new value and message.
            if (this.RefreshData != null)
            {
                this.RefreshData();
            }
        }
        #endregion
    }
}
