/*
 * Holds the header values of one mortar test together with seven step detail objects, and wires
 * those objects together with events so that values entered in one step reach the others. After
 * the step objects are assigned, SetDatailEvent(true) subscribes detail handlers to this entry's
 * SetMortarDesignStrth event and to events raised by DetailEntry1 and by rows inside DetailEntry2
 * to DetailEntry5. A "MortarDesignStrth" change passed to OnValueChangedCals is then fanned out to
 * those subscribers. Row changes in DetailEntry2 or DetailEntry4 call back into SetChart, which
 * rebuilds chart points and passes the result to the first row of that entry's DetailList2. The
 * averaging helpers reduce up to six strength readings to one value.
 */
using System;
using Utlity;
using System.Collections.Generic;


namespace Entry.TestBase.Test05
{
    #region 实体类
    [Serializable]
    public class Test050402Entry : BaseEntry
    {
        /// <summary>
        /// The event's backing field is NonSerialized, so subscribers are not stored with the
        /// entry; after deserialization the event is empty until SetDatailEvent(true) runs again.
        /// </summary>
        [field: NonSerialized]
        public event Test050402DetailSetMortarDesignStrth SetMortarDesignStrth;
        private string _testserialid;
        private string _operator;
        /// <summary>
        /// Defaults to the local time at construction, so an entry whose OperateTime is never
        /// assigned keeps that moment.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        private DateTime? _testdate;
        private decimal? _mortardesignstrth;
        private string _specsize;
        private string _maintenmode;
        private string _cstc;
        private string _mixmode;
        private string _tampmethod;
        private string _testmethod;
        /// <summary>
        /// Chooses the data source in SetChart: false reads DetailEntry2, true reads DetailEntry4.
        /// </summary>
        private bool _calcselect = false;
        private int _upload = 0;
        private int _download = 0;
        private Test050402DetailEntry_1 _detailentry1;
        private Test050402DetailEntry_2 _detailentry2;
        private Test050402DetailEntry_3 _detailentry3;
        private Test050402DetailEntry_4 _detailentry4;
        private Test050402DetailEntry_5 _detailentry5;
        private Test050402DetailEntry_6 _detailentry6;
        private Test050402DetailEntry_7 _detailentry7;
        /// <summary>
        /// 
        /// </summary>
        public string TestSerialID
        {
            set { _testserialid = value; }
            get { return _testserialid; }
        }
        /// <summary>
        /// 
        /// </summary>
        public string Operator
        {
            set { _operator = value; }
            get { return _operator; }
        }
        /// <summary>
        /// 
        /// </summary>
        public DateTime OperateTime
        {
            set { _operatetime = value; }
            get { return _operatetime; }
        }
        /// <summary>
        /// 试验日期
        /// </summary>
        public DateTime? TestDate
        {
            set { _testdate = value; }
            get { return _testdate; }
        }
        /// <summary>
        /// 砂浆设计强度等级
        /// </summary>
        public decimal? MortarDesignStrth
        {
            set { _mortardesignstrth = value; OnPropertyChanged("MortarDesignStrth"); }
            get { return _mortardesignstrth; }
        }
        /// <summary>
        /// 规格尺寸
        /// </summary>
        public string SpecSize
        {
            set { _specsize = value; OnPropertyChanged("SpecSize"); }
            get { return _specsize; }
        }
        /// <summary>
        /// 养护方法
        /// </summary>
        public string MaintenMode
        {
            set { _maintenmode = value; OnPropertyChanged("MaintenMode"); }
            get { return _maintenmode; }
        }
        /// <summary>
        /// 稠度
        /// </summary>
        public string Cstc
        {
            set { _cstc = value; OnPropertyChanged("Cstc"); }
            get { return _cstc; }
        }
        /// <summary>
        /// 拌合方式
        /// </summary>
        public string MixMode
        {
            set { _mixmode = value; OnPropertyChanged("MixMode"); }
            get { return _mixmode; }
        }
        /// <summary>
        /// 捣棒捣实方法
        /// </summary>
        public string TampMethod
        {
            set { _tampmethod = value; OnPropertyChanged("TampMethod"); }
            get { return _tampmethod; }
        }
        /// <summary>
        /// 试验方法
        /// </summary>
        public string TestMethod
        {
            set { _testmethod = value; OnPropertyChanged("TestMethod"); }
            get { return _testmethod; }
        }
        /// <summary>
        /// 计算器00取消计算器01启动计算器源  
        /// </summary>
        public bool CalcSelect
        {
            set { _calcselect = value; OnPropertyChanged("CalcSelect"); }
            get { return _calcselect; }
        }
        /// <summary>
        /// 0未上传，1已上传
        /// </summary>
        public int Upload
        {
            set { _upload = value; }
            get { return _upload; }
        }
        /// <summary>
        /// 0未提取，1已提取
        /// </summary>
        public int Download
        {
            set { _download = value; }
            get { return _download; }
        }
        public Test050402DetailEntry_1 DetailEntry1
        {
            set { _detailentry1 = value; }
            get { return _detailentry1; }
        }
        public Test050402DetailEntry_2 DetailEntry2
        {
            set { _detailentry2 = value; }
            get { return _detailentry2; }
        }
        public Test050402DetailEntry_3 DetailEntry3
        {
            set { _detailentry3 = value; }
            get { return _detailentry3; }
        }
        public Test050402DetailEntry_4 DetailEntry4
        {
            set { _detailentry4 = value; }
            get { return _detailentry4; }
        }
        public Test050402DetailEntry_5 DetailEntry5
        {
            set { _detailentry5 = value; }
            get { return _detailentry5; }
        }
        public Test050402DetailEntry_6 DetailEntry6
        {
            set { _detailentry6 = value; }
            get { return _detailentry6; }
        }
        public Test050402DetailEntry_7 DetailEntry7
        {
            set { _detailentry7 = value; }
            get { return _detailentry7; }
        }
        /// <summary>
        /// Calls the base first, then passes the current MortarDesignStrth, which may be null, to
        /// every handler SetDatailEvent attached; other property names only reach the base.
        /// </summary>
        public override void OnValueChangedCals(string PropertyName)
        {
            base.OnValueChangedCals(PropertyName);
            if (PropertyName == "MortarDesignStrth" && SetMortarDesignStrth != null)
            {
                SetMortarDesignStrth(MortarDesignStrth);
            }
        }
        //设置步骤之间事件
        public void SetDatailEvent(bool value )
        {
            // All seven detail entries must be set; if any is null nothing is wired, even though
            // DetailEntry6 and DetailEntry7 receive no handlers below. Only true wires handlers
            // and none are removed here, so calling with true twice attaches each handler twice.
            if (DetailEntry1 == null || DetailEntry2 == null ||
                DetailEntry3 == null || DetailEntry4 == null ||
                DetailEntry5 == null || DetailEntry6 == null ||
                DetailEntry7 == null)
            { return; }
            if (value )
            {
                SetMortarDesignStrth += DetailEntry2.SetMortarDesignStrth;
                DetailEntry1.SetCementStrthGrade += DetailEntry2.SetCementStrthGrade;
                DetailEntry1.SetCementCmprStrth += DetailEntry2.SetCementCmprStrth;
               // Every row of DetailList1 in DetailEntry2 triggers SetChart, so editing any trial
               // row recomputes the chart.
               foreach (var item in DetailEntry2.DetailList1)
	            { 
                    item.SetChart += SetChart;
	            }
               // Indexes row 0 directly, so DetailList2 must already hold at least one row or this
               // throws.
               DetailEntry2.DetailList2[0].SetDetailList2Row2 += SetDetailList2Row2;
                SetMortarDesignStrth += DetailEntry3.SetMortarDesignStrth;
                DetailEntry1.SetCementStrthGrade += DetailEntry3.SetCementStrthGrade;
                DetailEntry1.SetCementCmprStrth += DetailEntry3.SetCementCmprStrth;
               // Each row of DetailList3 receives the design strength directly, in addition to
               // DetailEntry3 itself.
               foreach (var item in DetailEntry3.DetailList3)
	            { 
                    SetMortarDesignStrth += item.SetMortarDesignStrth;
	            }
                    // DetailEntry4 and DetailEntry5 repeat the wiring of DetailEntry2 and
                    // DetailEntry3; DetailEntry4 feeds the CalcSelect branch of SetChart.
                    SetMortarDesignStrth += DetailEntry4.SetMortarDesignStrth;
                DetailEntry1.SetCementStrthGrade += DetailEntry4.SetCementStrthGrade;
                DetailEntry1.SetCementCmprStrth += DetailEntry4.SetCementCmprStrth;
                foreach (var item in DetailEntry4.DetailList1)
                {
                    item.SetChart += SetChart;
                }
               DetailEntry4.DetailList2[0].SetDetailList2Row2 += SetDetailList2Row2;
                    SetMortarDesignStrth += DetailEntry5.SetMortarDesignStrth;
                DetailEntry1.SetCementStrthGrade += DetailEntry5.SetCementStrthGrade;
               DetailEntry1.SetCementCmprStrth += DetailEntry5.SetCementCmprStrth;
               foreach (var item in DetailEntry5.DetailList3)
               {
                   SetMortarDesignStrth += item.SetMortarDesignStrth;
               }
            }
        }

        /// <summary>
        /// Builds one point per row with X = 1 / Cement and Y taken from CmprStrth28Actual or
        /// CmprStrth28Calc, and hands the points to row 0 of DetailList2 in DetailEntry2 or
        /// DetailEntry4; any TestMethod other than "0" leaves everything unchanged.
        /// </summary>
        public  void SetChart()
        {
            List<ChartPoint> list = new List<Utlity.ChartPoint>();
            // b means every row has a non-zero Cement; b1 and b2 mean every row has
            // CmprStrth28Actual or CmprStrth28Calc respectively. A column is used only if it is
            // complete across all rows, so actual and calculated values are never mixed in one
            // chart.
            bool b = true;
            bool b1 = true;
            bool b2 = true;
            if (TestMethod == "0" && !CalcSelect)//若选择试配方法
            {
                foreach (var item in DetailEntry2.DetailList1)
                {
                    // Zero is rejected as well as null because X is its reciprocal; the break
                    // leaves later rows' b1 and b2 untested, which does not matter once b is
                    // false.
                    if (!item.Cement.HasValue || item.Cement.Value == 0)
                    { b = false; break; }
                    if (!item.CmprStrth28Actual.HasValue)
                    { b1 = false; }
                    if (!item.CmprStrth28Calc.HasValue)
                    { b2 = false; }
                }
                // With neither strength column complete there is nothing to plot.
                if (!b1 && !b2)
                { b = false; }
                if (b)
                {
                    foreach (var item in DetailEntry2.DetailList1)
                    {
                        ChartPoint point = new ChartPoint();
                        // Decimal division happens before the cast to double; for example Cement
                        // 400 gives X = 0.0025.
                        point.X = (double)(1 / item.Cement.Value);
                        // Actual results are used whenever every row has one; the calculated
                        // column serves only when some actual value is missing.
                        if (b1)
                        {
                            point.Y = (double)item.CmprStrth28Actual.Value;
                        }
                        else if (b2)
                        {
                            point.Y = (double)item.CmprStrth28Calc.Value;
                        }
                        else { continue; }
                        list.Add(point);
                    }
                    // Exactly three points are required; an empty DetailList1 leaves the flags
                    // true but yields zero points and also ends here with SetLE(null).
                    if (list.Count != 3)
                    {
                        DetailEntry2.DetailList2[0].SetLE(null);
                    }
                    else
                    {
                        // PrepStrth is copied onto the row first, so the row already holds the
                        // current value when SetLE receives the result of MathChart.GetLRE over
                        // the three points.
                        DetailEntry2.DetailList2[0].PrepStrth = DetailEntry2.PrepStrth;
                        DetailEntry2.DetailList2[0].SetLE(MathChart.GetLRE(list));
                    }
                }
                else
                {
                  // Null is passed when Cement or both strength columns are incomplete, so the row
                  // is told no result exists.
                  DetailEntry2.DetailList2[0].SetLE(null);
                }
            }
            else if (TestMethod == "0" && CalcSelect)    //若选择计算器
            {
              // Same checks and point building as the branch above, reading DetailEntry4 instead
              // of DetailEntry2.
              foreach (var item in DetailEntry4.DetailList1)
                {
                    if (!item.Cement.HasValue || item.Cement.Value == 0)
                    { b = false; break; }
                    if (!item.CmprStrth28Actual.HasValue)
                    { b1 = false; }
                    if (!item.CmprStrth28Calc.HasValue)
                    { b2 = false; }
                }
                if (!b1 && !b2)
                { b = false; }
                if (b)
                {
                    foreach (var item in DetailEntry4.DetailList1)
                    {
                        ChartPoint point = new ChartPoint();
                        point.X = (double)(1 / item.Cement.Value);
                        if (b1)
                        {
                            point.Y = (double)item.CmprStrth28Actual.Value;
                        }
                        else if (b2)
                        {
                            point.Y = (double)item.CmprStrth28Calc.Value;
                        }
                        else { continue; }
                        list.Add(point);
                    }
                    if (list.Count != 3)
                    {
                        DetailEntry4.DetailList2[0].SetLE(null);

                    }
                    else
                    {
                        DetailEntry4.DetailList2[0].PrepStrth = DetailEntry4.PrepStrth;
                        DetailEntry4.DetailList2[0].SetLE(MathChart.GetLRE(list));
                       
                    }
                }
                else
                {
                     DetailEntry4.DetailList2[0].SetLE(null);
                }
            }

        }
        void SetDetailList2Row2()
        {
            if (DetailEntry2.DetailList2 == null || DetailEntry2.DetailList2.Count != 2)
            { return; }
            if (!DetailEntry2.DetailList2[0].Water.HasValue ||
                !DetailEntry2.DetailList2[0].Cement.HasValue ||
                !DetailEntry2.DetailList2[0].Sand.HasValue)
            {
                return;
            }
            if (!DetailEntry2.DetailList2[1].Water.HasValue &&
               !DetailEntry2.DetailList2[1].Cement.HasValue &&
               !DetailEntry2.DetailList2[1].Sand.HasValue)
            {
                return;
            }
        }

        #region
        /// <summary>
        /// 求平均值
        /// </summary>
        /// <param name="exp1"></param>
        /// <param name="exp2"></param>
        /// <param name="exp3"></param>
        private decimal? GetAvg(decimal? exp1, decimal? exp2, decimal? exp3,int len )
        {
            // Averages whichever of the three values are present and rounds to len places; all
            // three null falls through every branch and returns null. Example: 10, null, 14 gives
            // (10 + 14) / 2 = 12.
            decimal? exp=null;
           if (exp1.HasValue && exp2.HasValue && exp3.HasValue)
            {
                exp = DataConvert.RoundNumeric((exp1.Value + exp2.Value + exp3.Value) / 3, len);
            }
            else if (!exp1.HasValue && exp2.HasValue && exp3.HasValue)
            {
                exp = DataConvert.RoundNumeric((exp2.Value + exp3.Value) / 2, len);
            }
            else if (exp1.HasValue &&!exp2.HasValue && exp3.HasValue)
            {
                exp = DataConvert.RoundNumeric((exp1.Value + exp3.Value) / 2, len);
            }
            else if (exp1.HasValue && exp2.HasValue && !exp3.HasValue)
            {
                exp = DataConvert.RoundNumeric((exp1.Value + exp2.Value) / 2, len);
            }
            else if (exp1.HasValue && !exp2.HasValue && !exp3.HasValue)
            {
                exp = DataConvert.RoundNumeric(exp1.Value, len);
            }
            else if (!exp1.HasValue && exp2.HasValue && !exp3.HasValue)
            {
                exp = DataConvert.RoundNumeric(exp2.Value, len);
            }
            else if (!exp1.HasValue && !exp2.HasValue && exp3.HasValue)
            {
                exp = DataConvert.RoundNumeric(exp3.Value, len);
            }
           return exp;
        }
        /// <summary>
        /// 除去不等于 0空值
        /// </summary>
        /// <param name="exp1"></param>
        /// <param name="exp2"></param>
        /// <param name="exp3"></param>
        /// <param name="exp4"></param>
        /// <param name="exp5"></param>
        /// <param name="exp6"></param>
        /// <returns></returns>
        private decimal? GetAvgAll(decimal? exp1, decimal? exp2, decimal? exp3, decimal? exp4, decimal? exp5, decimal? exp6, int len)
        {
            // Without CalcSelect and with only the first three values present, the median-based
            // rule of GetAvgCmprStrth applies instead of a plain mean; the nested if has no
            // braces, so both conditions must hold for that return.
            if ((!CalcSelect))
                if (!exp4.HasValue &&!exp5.HasValue && !exp6.HasValue)               
                  return  GetAvgCmprStrth(exp1, exp2, exp3,len);
            // exp starts at 0 and i counts the values added, so the mean covers present values
            // only; example 10, 12, null, 14, null, null with CalcSelect on gives 36 / 3 = 12.
            decimal? exp = 0;
            int i = 0;
            if (exp1.HasValue)
            { exp += exp1.Value; ; i++; }
            if (exp2.HasValue)
            { exp += exp2.Value;; i++; }
            if (exp3.HasValue)
            { exp += exp3.Value; i++; }
            if (exp4.HasValue)
            { exp += exp4.Value; i++; }
            if (exp5.HasValue)
            { exp += exp5.Value; i++; }
            if (exp6.HasValue)
            { exp += exp6.Value; i++; }
            // A zero sum returns null; this covers the all-null case where i is 0 and division
            // would fail, and also any present values that sum to zero.
            if (exp == 0 && exp.HasValue)
            { exp = null; return exp; }
            else
            {
               exp = exp / i;
                return DataConvert.RoundNumeric( Convert.ToDecimal(exp),len);
            }
        }
        /// <summary>
        /// 求平均值
        /// </summary>
        /// <param name="exp1"></param>
        /// <param name="exp2"></param>
        /// <param name="exp3"></param>
        public decimal? GetAvgCmprStrth(decimal? exp1, decimal? exp2, decimal? exp3,int len)
        {
            // Reduces three readings to one: the plain average when both neighbours lie within 15%
            // of the median, the median when exactly one lies outside, and null when both lie
            // outside.
            decimal? exp = null;
            decimal? iTemp = null;
            decimal valMin;
            decimal valMax;
            if (exp1.HasValue && exp2.HasValue && exp3.HasValue)
            {
                // Three compare-and-swap steps sort the values so exp1 <= exp2 <= exp3, making
                // exp2 the median.
                if (exp1 > exp2) { iTemp = exp1; exp1 = exp2; exp2 = iTemp; }
                if (exp2 > exp3) { iTemp = exp2; exp2 = exp3; exp3 = iTemp; }
                if (exp1 > exp2) { iTemp = exp1; exp1 = exp2; exp2 = iTemp; }
                // valMin is the gap below the median and valMax the gap above it, whatever their
                // size.
                valMin = Math.Abs(exp1.Value - exp2.Value);
                valMax = Math.Abs(exp2.Value - exp3.Value);
                // Example: 30, 35, 36 gives median 35 and limit 5.25; gaps 5 and 1 both fit, so
                // the result is 101 / 3 rounded to len. With 28, 35, 36 the gap 7 exceeds 5.25
                // while 1 fits, so 35 is returned.
                if (valMin > (decimal)0.15 * exp2 && valMax > (decimal)0.15 * exp2)
                {
                    exp = null;
                }
                else if (valMin <= (decimal)0.15 * exp2 && valMax <= (decimal)0.15 * exp2)
                {
                    exp = GetAvg(exp1, exp2, exp3,len);
                }
                else
                {
                    // The median is returned as is, without rounding to len.
                    exp = exp2;
                }

            }
            else
            {
                // With any reading missing, GetAvg averages the rest and rounds to two places
                // whatever len is.
                exp = GetAvg(exp1, exp2, exp3,2);
            }
            return exp;
        }
        #endregion

    }
    #endregion

}
