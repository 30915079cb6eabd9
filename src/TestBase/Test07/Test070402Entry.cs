/*
 * Holds a test record with header fields (operator, dates, device, basis, conclusion), sample
 * description fields and a growing list of detail rows. The properties are plain field accessors
 * with no change notification or calculation. AddNewRow appends a row numbered by its position, up
 * to MAX_DETAIL, and then asks the view to redraw through RefreshData. SetMsg routes prompt text
 * into OverProofInfo.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test07
{
    [Serializable]
    public class Test070402Entry : BaseEntry
    {
        public const int DETAIL1_COUNT = 1;

        /// <summary>
        /// NonSerialized keeps this callback out of the serialized form; it is null after loading
        /// until reassigned.
        /// </summary>
        [NonSerialized]
        public Action RefreshMsg;
        private string _testserialid;
        private string _operator;
        /// <summary>
        /// Defaults to the moment the object is constructed; TestDate is separate and starts null.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        private DateTime? _testdate;
        private string _maindevice;
        private string _judgementbasis;
        private string _conclusion;
        private string _remark;

        #region 样品信息字段
        /// <summary>
        /// 样品编号
        /// </summary>
        private string _samplecode;
        /// <summary>
        /// 样品名称规格
        /// </summary>
        private string _sampledesc;
        /// <summary>
        /// 样品来源
        /// </summary>
        private string _sampleorigin;
        /// <summary>
        /// 代表数量
        /// </summary>
        private decimal? _reprquantity;
        /// <summary>
        /// 代表数量单位
        /// </summary>
        private string _unit;
        /// <summary>
        /// 取样部位
        /// </summary>
        private string _smplplace;
        /// <summary>
        /// 工程部位
        /// </summary>
        private string _projpos;

        #endregion

        /// <summary>
        /// 是否上传
        /// </summary>
        private int _upload =0;
        /// <summary>
        /// 是否下载
        /// </summary>
        private int _download = 0;

        private List<Test070402DetailEntry> detailEntry;
        /// <summary>
        /// Makes DetailEntry an empty list rather than null, so AddNewRow can read Count right
        /// away.
        /// </summary>
        public Test070402Entry()
        {
            this.detailEntry = new List<Test070402DetailEntry>();
        }
        /// <summary>
        /// Only the refresh callback is taken here; RefreshMsg stays unset.
        /// </summary>
        public Test070402Entry(Action refreshData)
            : this()
        {
            RefreshData = refreshData;
        }

        #region 属性
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }
        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }
        public DateTime? TestDate
        {
            get { return _testdate; }
            set { _testdate = value; }
        }
        public string MainDevice
        {
            get { return _maindevice; }
            set { _maindevice = value; }
        }
        public string JudgementBasis
        {
            get { return _judgementbasis; }
            set { _judgementbasis = value; }
        }
        public string Conclusion
        {
            get { return _conclusion; }
            set { _conclusion = value; }
        }
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        #region 样品信息属性
        /// <summary>
        /// 样品编号
        /// </summary>
        public string SampleCode
        {
            get { return _samplecode; }
            set { _samplecode = value; }
        }
        /// <summary>
        /// 样品名称规格
        /// </summary>
        public string SampleDesc
        {
            get { return _sampledesc; }
            set { _sampledesc = value; }
        }
        /// <summary>
        /// 样品来源
        /// </summary>
        public string SampleOrigin
        {
            get { return _sampleorigin; }
            set { _sampleorigin = value; }
        }
        /// <summary>
        /// 代表数量
        /// </summary>
        public decimal? ReprQuantity
        {
            get { return _reprquantity; }
            set { _reprquantity = value; }
        }
        /// <summary>
        /// 代表数量单位
        /// </summary>
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }
        /// <summary>
        /// 取样部位
        /// </summary>
        public string SmplPlace
        {
            get { return _smplplace; }
            set { _smplplace = value; }
        }
        /// <summary>
        /// 工程部位
        /// </summary>
        public string ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; }
        }
        #endregion





        /// <summary>
        /// Upload and Download are integer flags that start at 0.
        /// </summary>
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }

        /// <summary>
        /// The setter replaces the list without renumbering it; AddNewRow numbers from the new
        /// list's Count.
        /// </summary>
        public List<Test070402DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }
        #endregion

        #region 方法

        /// <summary>
        /// 用户提示
        /// </summary>
        /// <param name="value"></param>
        public void SetMsg(string value)
        {
            // Writes the prompt text into OverProofInfo; passing string.Empty replaces any earlier
            // text.
            OverProofInfo = value;
        }

        /// <summary>
        /// 添加新的一行
        /// </summary>
        public void AddNewRow()
        {
            // Once the list holds MAX_DETAIL rows the request is ignored without setting a
            // message.
            if (this.DetailEntry.Count >= MAX_DETAIL)
            {
                return;
            }
            Test070402DetailEntry entry = new Test070402DetailEntry();
            // Rows are numbered from 1 by position: with 2 rows present, the new one gets
            // TestSerial 3.
            entry.TestSerial = this.DetailEntry.Count + 1;
            this.DetailEntry.Add(entry);
            // The redraw runs only after the row is in the list, so the view sees it.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
        #endregion


    }
}
