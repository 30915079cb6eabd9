/*
 * Serializable plain record for one indicator data row: serial number, test number, test date,
 * indicator value, test code, test name, operator and raw test data. It does not derive from
 * BaseEntry, and its setters only store the field, so changes raise no notification and trigger no
 * calculation.
 */
using System;

namespace Entry.IndicatorService
{
    [Serializable]
    public class IndicatorEntry
    {
        #region 序号
        /// <summary>
        /// Serial is nullable, so rows without a position keep null rather than 0.
        /// </summary>
        private int? _serial;
        /// <summary>
        /// 序号
        /// </summary>
        public int? Serial {
            set { this._serial = value; }
            get { return this._serial; }
        }
        #endregion
        #region 试验编号
        private string _testserialid;
        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestSerialID {
            set { this._testserialid = value; }
            get { return this._testserialid; }
        }
        #endregion
        #region 试验日期
        /// <summary>
        /// TestDate is a nullable DateTime here, unlike the string dates in the query models, so it
        /// carries a real date value or null.
        /// </summary>
        private DateTime? _testdate;
        /// <summary>
        /// 试验日期
        /// </summary>
        public DateTime? TestDate {
            set { this._testdate = value; }
            get { return this._testdate; }
        }
        #endregion
        #region 指标数据
        /// <summary>
        /// Indicator value and test data stay as strings; no numeric reading of them is done here.
        /// </summary>
        private string _indicatorvalue;
        /// <summary>
        /// 指标数据
        /// </summary>
        public string IndicatorValue {
            set { this._indicatorvalue = value; }
            get { return this._indicatorvalue; }
        }
        #endregion
        #region 试验代码
        private string _testcode;
        /// <summary>
        /// 试验代码
        /// </summary>
        public string TestCode {
            set { this._testcode = value; }
            get { return this._testcode; }
        }
        #endregion
        #region 试验名称
        private string _testname;
        /// <summary>
        /// 试验名称
        /// </summary>
        public string TestName {
            set { this._testname = value; }
            get { return this._testname; }
        }
        #endregion
        #region 试验员
        private string _testoperator;
        /// <summary>
        /// 试验员
        /// </summary>
        public string TestOperator {
            set { this._testoperator = value; }
            get { return this._testoperator; }
        }
        #endregion
        #region 试验数据
        private string _testdata;
        /// <summary>
        /// 试验数据
        /// </summary>
        public string TestData {
            set { this._testdata = value; }
            get { return this._testdata; }
        }
        #endregion
    }
}
