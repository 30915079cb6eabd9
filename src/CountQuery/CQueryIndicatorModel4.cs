/*
 * Serializable record for one row of a test result query: a test serial number, report code,
 * preparation date or batch, test date, test type, strength grade code, the nullable value D,
 * three nullable strength limits and a sample state code. Each property only stores or returns its
 * backing field, with no validation, conversion or change notification, so properties can be
 * filled in any order.
 */
using System;

namespace Entry.CountQuery
{
    /// <summary>
    /// 水质指标查询结果模型4(永久冻土土工试验)
    /// </summary>
    [Serializable]
    public class CQueryIndicatorModel4
    {
        /// <summary>
        /// The empty constructor leaves TestSerial at 0 and every string and nullable field null
        /// until a caller assigns it.
        /// </summary>
        public CQueryIndicatorModel4() { }
        private int _testserial;
        /// <summary>
        /// 试验编号
        /// </summary>
        public int TestSerial
        {
            set { this._testserial = value; }
            get { return this._testserial; }
        }

        private string _reportcode;
        public string ReportCode
        {
            set { this._reportcode = value; }
            get { return this._reportcode; }
        }

        /// <summary>
        /// Both dates are kept as plain strings, so no parsing or format check happens when they
        /// are set.
        /// </summary>
        private string _proddateorbatch;
        /// <summary>
        /// 制样日期
        /// </summary>
        public string ProdDateOrBatch
        {
            set { this._proddateorbatch = value; }
            get { return this._proddateorbatch; }
        }

        private string _testdate;
        /// <summary>
        /// 检测时间
        /// </summary>
        public string TestDate
        {
            set { this._testdate = value; }
            get { return this._testdate; }
        }

        private string _subproject;
        /// <summary>
        /// 检测类型
        /// </summary>
        public string SubProject
        {
            set { this._subproject = value; }
            get { return this._subproject; }
        }

        private string _strthgrade;
        /// <summary>
        /// 抗压强度代号
        /// </summary>
        public string StrthGrade
        {
            set { this._strthgrade = value; }
            get { return this._strthgrade; }
        }

        private decimal? _d;
        /// <summary>
        /// 渗样尺寸
        /// </summary>
        public decimal? D
        {
            set { this._d = value; }
            get { return this._d; }
        }

        /// <summary>
        /// The three limits are independent; nothing here orders them or compares them with each
        /// other.
        /// </summary>
        private decimal? _limitstrth1;
        /// <summary>
        /// 强度限值1
        /// </summary>
        public decimal? LimitStrth1
        {
            set { this._limitstrth1 = value; }
            get { return this._limitstrth1; }
        }

        private decimal? _limitstrth2;
        /// <summary>
        /// 强度限值2
        /// </summary>
        public decimal? LimitStrth2
        {
            set { this._limitstrth2 = value; }
            get { return this._limitstrth2; }
        }

        private decimal? _limitstrth3;
        /// <summary>
        /// 强度限值3
        /// </summary>
        public decimal? LimitStrth3
        {
            set { this._limitstrth3 = value; }
            get { return this._limitstrth3; }
        }

        /// <summary>
        /// Any int or null is accepted; values outside the 0 to 7 codes in the summary are stored
        /// unchanged.
        /// </summary>
        private int? _collectionstate;
        /// <summary>
        /// 试样状态(0正常，1暂扣，2微含气量过大，3需整理，4折断，5破损，6满足要求，7不满足要求)
        /// </summary>
        public int? CollectionState
        {
            set { this._collectionstate = value; }
            get { return this._collectionstate; }
        }
        
    }
}
