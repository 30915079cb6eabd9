/*
 * Holds the header of a test together with its list of detail rows: shared inputs (BreakSpeed, D,
 * CoefCorrect) and an average, S and CV for each of two values read from the rows. Each plain
 * property and its P-prefixed twin read and write the same backing field, so setting either
 * changes both. PCoefCorrect also copies the new coefficient into every existing row, and
 * AddNewRow copies it into each new row. AutoAccess reads PFbreak and PBreakDpmt from the rows and
 * rewrites all six summary properties, so it must run again after row values change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Test.Model;
using Utlity;

namespace Entry.TestBase.Test13
{
    /// <summary>
    /// 马歇尔稳定度试验实体对象类
    /// </summary>
    [Serializable]
    public class Test130301Entry:BaseEntry
    {
        #region 构造函数
        public Test130301Entry()
        {
            // The list is created here so that AddNewRow, AutoAccess and the PCoefCorrect setter
            // can use DetailEntry without a null check; assigning null through the DetailEntry
            // setter would make all three throw.
            detailEntry = new List<Test130301DetailEntry>();
        }
        public Test130301Entry(Action refreshData):this()
        {
            // The callback is handed to every row added by AddNewRow and is invoked after each
            // add, so the caller can redraw the grid.
            this.RefreshData = refreshData;
        }
        #endregion

        #region 属性
        //明细1表数量
        public const int DETAIL1_COUNT = 5;
        //试验序列号
        private string _testserialid;
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        //vd
        private decimal? _breakspeed;
        public decimal? BreakSpeed
        {
            get { return _breakspeed; }
            set { _breakspeed = value; }
        }
        //d
        private decimal? _d;
        public decimal? D
        {
            get { return _d; }
            set { _d = value; }
        }
        //修正系数
        private decimal? _coefcorrect;
        /// <summary>
        /// Setting CoefCorrect only changes the header field; the rows keep their old coefficient
        /// unless PCoefCorrect is used.
        /// </summary>
        public decimal? CoefCorrect
        {
            get { return _coefcorrect; }
            set { _coefcorrect = value; }
        }
        //稳定度平均值
        private decimal? _avgfbreak;
        public decimal? AvgFbreak
        {
            get { return _avgfbreak; }
            set { _avgfbreak = value; }
        }
        //稳定度S
        private decimal? _sfbreak;
        public decimal? SFbreak
        {
            get { return _sfbreak; }
            set { _sfbreak = value; }
        }
        //稳定度CV
        private decimal? _cvfbreak;
        public decimal? CvFbreak
        {
            get { return _cvfbreak; }
            set { _cvfbreak = value; }
        }
        //断间流值平均值
        private decimal? _avgbreakdpmt;
        public decimal? AvgBreakDpmt
        {
            get { return _avgbreakdpmt; }
            set { _avgbreakdpmt = value; }
        }
        //断间流值S
        private decimal? _sbreakdpmt;
        public decimal? SBreakDpmt
        {
            get { return _sbreakdpmt; }
            set { _sbreakdpmt = value; }
        }
        //断间流值CV
        private decimal? _cvbreakdpmt;
        public decimal? CvBreakDpmt
        {
            get { return _cvbreakdpmt; }
            set { _cvbreakdpmt = value; }
        }

        #region 属性(与控件绑定属性Propertyname以P开头)
        //vd
        public decimal? PBreakSpeed
        {
            get { return _breakspeed; }
            set { _breakspeed = value; }
        }
        //d
        public decimal? PD
        {
            get { return _d; }
            set { _d = value; }
        }
        //修正系数
        public decimal? PCoefCorrect
        {
            get { return _coefcorrect; }
            set
            {
                _coefcorrect = value;
                // This reaches only the rows already in the list; rows added later get the header
                // value through AddNewRow, but rows in a list assigned through the DetailEntry
                // setter do not.
                foreach (var row in DetailEntry)
                {
                    row.PCoefCorrect = value;
                }
            }
        }
        //稳定度平均值
        public decimal? PAvgFbreak
        {
            get { return _avgfbreak; }
            set { _avgfbreak = value; }
        }
        //稳定度S
        public decimal? PSFbreak
        {
            get { return _sfbreak; }
            set { _sfbreak = value; }
        }
        //稳定度CV
        public decimal? PCvFbreak
        {
            get { return _cvfbreak; }
            set { _cvfbreak = value; }
        }
        //断间流值平均值
        public decimal? PAvgBreakDpmt
        {
            get { return _avgbreakdpmt; }
            set { _avgbreakdpmt = value; }
        }
        //断间流值S
        public decimal? PSBreakDpmt
        {
            get { return _sbreakdpmt; }
            set { _sbreakdpmt = value; }
        }
        //断间流值CV
        public decimal? PCvBreakDpmt
        {
            get { return _cvbreakdpmt; }
            set { _cvbreakdpmt = value; }
        }
        #endregion

        #region 明细试验数据List
        private List<Test130301DetailEntry> detailEntry;
        /// <summary>
        /// 明细试验数据List
        /// </summary>
        public List<Test130301DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }
        #endregion

        #endregion
        
        /// <summary>
        /// 自动计算Avg,s,Cv
        /// </summary>
        public void AutoAccess()
        {
            #region 稳定度Avg,s,Cv
            // Only rows with a value count, so with five rows of which three are filled, the
            // statistics cover three numbers.
            List<decimal> list =
                DetailEntry.Where(o => o.PFbreak != null).Select(o => o.PFbreak.Value).ToList();
            // With no values, all three results are cleared so that stale figures from an earlier
            // call do not remain.
            if (list.Count == 0)
            {
                PAvgFbreak = null;
                PSFbreak = null;
                PCvFbreak = null;
            }
            else
            {
                // The average is rounded to 0 decimal places and S and CV to 2. S is kept only if
                // the average is non-null, and CV only if S is non-null, so a null at one step
                // also nulls every later step.
                PAvgFbreak = DataConvert.RoundNumeric(Convert.ToDecimal(TestCalculate.AutoAvg(list)), 0);
                decimal? s = TestCalculate.AutoS(list);
                PSFbreak = s != null && PAvgFbreak != null ? DataConvert.RoundNumeric(s.Value, 2) : (decimal?)null;
                decimal? cv = TestCalculate.AutoCv(list);
                PCvFbreak = cv != null && PSFbreak != null ? DataConvert.RoundNumeric(cv.Value, 2) : (decimal?)null;
            }
            #endregion

            #region 断间流值Avg,s,Cv
            // The same list variable is reused for the second value, following the same rules and
            // rounding as the block above.
            list =
                DetailEntry.Where(o => o.PBreakDpmt != null).Select(o => o.PBreakDpmt.Value).ToList();
            if (list.Count == 0)
            {
                PAvgBreakDpmt = null;
                PSBreakDpmt = null;
                PCvBreakDpmt = null;
            }
            else
            {
                PAvgBreakDpmt = DataConvert.RoundNumeric(Convert.ToDecimal(TestCalculate.AutoAvg(list)), 0);
                decimal? s = TestCalculate.AutoS(list);
                PSBreakDpmt = s != null && PAvgBreakDpmt != null ? DataConvert.RoundNumeric(s.Value, 2) : (decimal?)null;
                decimal? cv = TestCalculate.AutoCv(list);
                PCvBreakDpmt = cv != null && PSBreakDpmt != null ? DataConvert.RoundNumeric(cv.Value, 2) : (decimal?)null;
            }
            #endregion
        }
        
        /// <summary>
        /// 添加一行
        /// </summary>
        public void AddNewRow()
        {
            // Serial numbers count up from the current row count, so with 4 rows the new row gets
            // 5.
            int serial=DetailEntry.Count+1;
            Test130301DetailEntry detail = new Test130301DetailEntry();
            detail.TestSerial= serial;
            // Copying the header coefficient keeps a new row consistent with the rows that
            // PCoefCorrect has already updated.
            detail.CoefCorrect = this.CoefCorrect;
            detail.RefreshData = this.RefreshData;
            DetailEntry.Add(detail);
            // The callback is optional; an entry built with the parameterless constructor adds
            // rows without notifying anyone.
            if(RefreshData!=null)
                RefreshData();
        }
    }
}
