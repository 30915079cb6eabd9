/*
 * Serializable result row for a monthly quality-control query: test serial, report code, test and
 * forming dates, and a set of nullable decimal statistics plus thirteen Rc values. The class only
 * stores what it is given. It computes nothing, and no property depends on another, so the caller
 * or query layer must fill every value. All numeric fields except TestSerial are decimal?, so a
 * statistic with no data stays null instead of being read as zero. The accessors raise no change
 * notification.
 */
using System;
using Entry;
using Utlity;

namespace Entry.CountQuery
{
    /// <summary>
    /// 质控月查询标号合格率封装类
    /// </summary>
    [Serializable]
    public class CQueryIndicatorModel5
    {
        /// <summary>
        /// TestSerial is a plain int, so a row built with the parameterless constructor reads 0
        /// until it is assigned.
        /// </summary>
        private int _testserial;

        private string _reportcode;

        /// <summary>
        /// Dates are kept as strings, and this class does no parsing or format check, so each value
        /// is returned exactly as it was set.
        /// </summary>
        private string _testdate;

        private string _formdate;

        /// <summary>
        /// From here on every numeric field is decimal?, which lets a missing value stay null
        /// through serialization instead of collapsing to zero.
        /// </summary>
        private decimal? _designstrth;

        private decimal? _maxvalue;

        private decimal? _minvalue;

        private decimal? _avgvalue;

        /// <summary>
        /// S and Cv are plain nullable holders with the same pass-through accessors as the fields
        /// around them.
        /// </summary>
        private decimal? _s;

        private decimal? _cv;

        /// <summary>
        /// Rc1 through Rc13 are thirteen independent fields; nothing in this class links them, sums
        /// them or checks their range.
        /// </summary>
        private decimal? _rc1;

        private decimal? _rc2;

        private decimal? _rc3;

        private decimal? _rc4;

        private decimal? _rc5;

        private decimal? _rc6;

        private decimal? _rc7;

        private decimal? _rc8;

        private decimal? _rc9;

        private decimal? _rc10;

        private decimal? _rc11;

        private decimal? _rc12;

        private decimal? _rc13;

        /// <summary>
        /// The parameterless constructor leaves every field at its default: null for strings and
        /// decimal? fields, and 0 for TestSerial.
        /// </summary>
        public CQueryIndicatorModel5()
        {

        }

        /// <summary>
        /// 试验流水号
        /// </summary>
        public int TestSerial
        {
            get { return _testserial; }
            // The setter does no range check, so a negative serial would be stored unchanged.
            set { _testserial = value; }
        }

        /// <summary>
        /// 报告编号
        /// </summary>
        public string ReportCode
        {
            get { return _reportcode; }
            set { _reportcode = value; }
        }

        /// <summary>
        /// 试验日期
        /// </summary>
        public string TestDate
        {
            get { return _testdate; }
            set { _testdate = value; }
        }

        /// <summary>
        /// 成型日期
        /// </summary>
        public string FormDate
        {
            get { return _formdate; }
            set { _formdate = value; }
        }

        /// <summary>
        /// 设计强度
        /// </summary>
        public decimal? DesignStrth
        {
            get { return _designstrth; }
            set { _designstrth = value; }
        }

        /// <summary>
        /// 最大值
        /// </summary>
        public decimal? MaxValue
        {
            get { return _maxvalue; }
            set { _maxvalue = value; }
        }

        /// <summary>
        /// 最小值
        /// </summary>
        public decimal? MinValue
        {
            get { return _minvalue; }
            set { _minvalue = value; }
        }

        /// <summary>
        /// 平均值
        /// </summary>
        public decimal? AvgValue
        {
            get { return _avgvalue; }
            set { _avgvalue = value; }
        }

        /// <summary>
        /// 标准差
        /// </summary>
        public decimal? S
        {
            get { return _s; }
            set { _s = value; }
        }

        /// <summary>
        /// Cv has no documentation comment and, like the others, is just stored and returned.
        /// </summary>
        public decimal? Cv
        {
            get { return _cv; }
            set { _cv = value; }
        }

        /// <summary>
        /// Each Rc accessor returns null until it is set, so callers formatting these values must
        /// handle null.
        /// </summary>
        public decimal? Rc1
        {
            get { return _rc1; }
            set { _rc1 = value; }
        }

        public decimal? Rc2
        {
            get { return _rc2; }
            set { _rc2 = value; }
        }

        public decimal? Rc3
        {
            get { return _rc3; }
            set { _rc3 = value; }
        }

        public decimal? Rc4
        {
            get { return _rc4; }
            set { _rc4 = value; }
        }

        public decimal? Rc5
        {
            get { return _rc5; }
            set { _rc5 = value; }
        }

        public decimal? Rc6
        {
            get { return _rc6; }
            set { _rc6 = value; }
        }

        public decimal? Rc7
        {
            get { return _rc7; }
            set { _rc7 = value; }
        }

        public decimal? Rc8
        {
            get { return _rc8; }
            set { _rc8 = value; }
        }

        public decimal? Rc9
        {
            get { return _rc9; }
            set { _rc9 = value; }
        }

        public decimal? Rc10
        {
            get { return _rc10; }
            set { _rc10 = value; }
        }

        public decimal? Rc11
        {
            get { return _rc11; }
            set { _rc11 = value; }
        }

        public decimal? Rc12
        {
            get { return _rc12; }
            set { _rc12 = value; }
        }

        public decimal? Rc13
        {
            get { return _rc13; }
            set { _rc13 = value; }
        }
    }
}
