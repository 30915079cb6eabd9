/*
 * Carries one row of a compaction query result as a plain serializable bag of values: test serial
 * number, report code, test date, project position, stake, sampling position and a compaction
 * figure. The setters only store the value and raise no change notice, so a view bound to an
 * instance will not see changes made later in code. The test date is kept as text and is never
 * parsed here.
 */
using System;

namespace Entry.CountQuery
{
    [Serializable]
    public class CQueryIndicatorModel6
    {
        public CQueryIndicatorModel6()
        { }

        private int _testserial;
        /// <summary>
        /// 试验编号
        /// </summary>
        public int TestSerial
        {
            get { return this._testserial; }
            set { this._testserial = value; }
        }
        private string _reportcode;
        /// <summary>
        /// 报告编号
        /// </summary>
        public string ReportCode
        {
            get { return this._reportcode; }
            set { this._reportcode = value; }
        }
        private string _testdate;
        /// <summary>
        /// 试验日期
        /// </summary>
        public string TestDate
        {
            get { return this._testdate; }
            set { this._testdate = value; }
        }
        private string _projpos;
        /// <summary>
        /// 工程部位
        /// </summary>
        public string ProjPos
        {
            get { return this._projpos; }
            set { this._projpos = value; }
        }
        private string _stake;
        /// <summary>
        /// 桩号
        /// </summary>
        public string Stake
        {
            get { return this._stake; }
            set { this._stake = value; }
        }
        private string _position;
        /// <summary>
        /// 取样位置
        /// </summary>
        public string Position
        {
            get { return this._position; }
            set { this._position = value; }
        }
        /// <summary>
        /// Comp is nullable, so a row without a measured value carries null rather than 0, and code
        /// that sums or averages it has to skip null.
        /// </summary>
        private decimal? _comp;
        /// <summary>
        /// 压实度
        /// </summary>
        public decimal? Comp
        {
            get { return this._comp; }
            set { this._comp = value; }
        }
    }
}
