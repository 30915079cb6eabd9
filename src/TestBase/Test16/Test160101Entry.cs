/*
 * Holds the header of a compressive-strength test together with its list of detail rows, and
 * computes summary statistics from the rows' strengths. A concrete type set on the header is
 * pushed down to every row through OnValueChangedCals. AddNewRow seeds each new row from the
 * header's current settings. AutoAccess reads each row's Strth to fill AvgValue, S, Cv, MinValue
 * and CalcStrth. The optional RefreshData callback fires after a row is added or SetConcreteType
 * runs.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test16
{
    /// <summary>
    /// 抗压强度检测-100-主信息类
    /// </summary>
    [Serializable]
    public class Test160101Entry : BaseEntry
    {
        private decimal? _avgvalue;
        /// <summary>
        /// 抗压强度_平均值
        /// </summary>
        public decimal? AvgValue
        {
            get { return _avgvalue; }
            set 
            { 
                _avgvalue = value;
                this.OnPropertyChanged("AvgValue");
            }
        }
        private decimal? _minvalue;
        /// <summary>
        /// 抗压强度_最小值
        /// </summary>
        public decimal? MinValue
        {
            get { return _minvalue; }
            set 
            { 
                _minvalue = value;
                this.OnPropertyChanged("MinValue");
            }
        }
        private decimal? _s;
        /// <summary>
        /// 抗压强度_标准偏差
        /// </summary>
        public decimal? S
        {
            get { return _s; }
            set 
            { 
                _s = value;
                this.OnPropertyChanged("S");
            }
        }
        private decimal? _cv;
        /// <summary>
        /// 抗压强度_变异系数
        /// </summary>
        public decimal? Cv
        {
            get { return _cv; }
            set 
            { 
                _cv = value;
                this.OnPropertyChanged("Cv");
            }
        }
        private string _calcstrth;
        /// <summary>
        /// 抗压强度_计算抗压强度
        /// </summary>
        public string CalcStrth
        {
            get { return _calcstrth; }
            set 
            { 
                _calcstrth = value;
                this.OnPropertyChanged("CalcStrth");
            }
        }
        /// <summary>
        /// CarbDepth, AngleCorrect and CastAreaCorrect only notify. Later changes to them are not
        /// pushed to existing rows; only rows added afterwards copy them.
        /// </summary>
        private decimal? _carbdepth;
        /// <summary>
        /// 混凝土碳化深度
        /// </summary>
        public decimal? CarbDepth
        {
            get { return _carbdepth; }
            set 
            { 
                _carbdepth = value;
                this.OnPropertyChanged("CarbDepth");
            }
        }
        private string _anglecorrect;
        /// <summary>
        /// 混凝土碳化深度是否需要角度修正
        /// </summary>
        public string AngleCorrect
        {
            get { return _anglecorrect; }
            set 
            { 
                _anglecorrect = value;
                this.OnPropertyChanged("AngleCorrect");
            }
        }
        private string _castareacorrect;
        /// <summary>
        /// 抗压强度是否需要浇筑面修正
        /// </summary>
        public string CastAreaCorrect
        {
            get { return _castareacorrect; }
            set 
            { 
                _castareacorrect = value;
                this.OnPropertyChanged("CastAreaCorrect");
            }
        }
        private string _concretetype;
        /// <summary>
        /// 混凝土类型
        /// </summary>
        public string ConcreteType
        {
            get { return _concretetype; }
            // Unlike the other setters, this one calls OnValueChangedCals instead of
            // OnPropertyChanged, which copies the value to every detail row.
            set 
            { 
                _concretetype = value;
                OnValueChangedCals("ConcreteType");
            }
        }

        /// <summary>
        /// Starts with an empty detail list, so the loops over DetailList work before any row is
        /// added.
        /// </summary>
        public Test160101Entry() : base() 
        {
            detailList = new List<Test160101DetailEntry>();
        }

        /// <summary>
        /// Chains to the default constructor, then stores the callback that AddNewRow and
        /// SetConcreteType invoke.
        /// </summary>
        public Test160101Entry(Action refreshData)
            : this()
        {
            RefreshData = refreshData;
        }

        #region 明细列表

        private List<Test160101DetailEntry> detailList;
        public List<Test160101DetailEntry> DetailList
        {
            get { return detailList; }
            set { detailList = value; }
        }
        #endregion

        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            // Runs the base handling first, then copies the header's concrete type to each row.
            if (propertyName == "ConcreteType")
            {
                foreach (Test160101DetailEntry item in this.DetailList)
                {
                    item.ConcreteType = this.ConcreteType;
                }
            }
        }

        /// <summary>
        /// Strengths that are null, empty or equal to the dash placeholder are skipped; with none left,
        /// all statistics are cleared.
        /// </summary>
        public void AutoAccess()
        {
            List<decimal> testValueList = new List<decimal>();
            for (int i = 0; i < this.DetailList.Count; i++)
            {
                if (!string.IsNullOrEmpty(this.DetailList[i].Strth) && this.DetailList[i].Strth != "——")
                {
                    // Convert.ToDecimal parses with the current culture and throws on text that is
                    // not a number; the exception propagates out of AutoAccess.
                    testValueList.Add(Convert.ToDecimal(this.DetailList[i].Strth));
                }
            }
            if (testValueList.Count == 0)
            {
                AvgValue = null;
                S = null;
                Cv = null;
                MinValue = null;
                this.CalcStrth = string.Empty;
            }
            else
            {
                // The average is rounded to one decimal place; the standard deviation and
                // coefficient of variation are rounded to two.
                AvgValue = Utlity.DataConvert.RoundNumeric(Convert.ToDecimal(TestCalculate.AutoAvg(testValueList)), 1);
                S = Utlity.DataConvert.RoundNumeric(Convert.ToDecimal(TestCalculate.AutoS(testValueList)), 2);
                Cv = Utlity.DataConvert.RoundNumeric(Convert.ToDecimal(TestCalculate.AutoCv(testValueList)), 2);
                // A linear scan for the smallest value; MinValue keeps it unrounded.
                decimal minvalue = testValueList[0];
                for (int i = 0; i < testValueList.Count; i++)
                {
                    if (testValueList[i] < minvalue)
                    {
                        minvalue = testValueList[i];
                    }
                }
                MinValue = minvalue;
                // If any single strength is below 10, CalcStrth is set to the below-10 text and
                // the method returns before the formulas below.
                for (int i = 0; i < testValueList.Count; i++)
                {
                    if (testValueList[i] < (decimal)10)
                    {
                        this.CalcStrth = "＜ 10MPa"; return;
                    }
                }
                // With fewer than 10 values, CalcStrth is the minimum formatted to one decimal
                // place; for example, 28.46 shows as 28.5.
                if (testValueList.Count < 10)
                {
                    this.CalcStrth = string.Format("{0:0.0}", MinValue);
                }
                else
                {
                    // With 10 or more values, CalcStrth is AvgValue − 1.645 × S to one decimal
                    // place; for example, 32.4 − 1.645 × 2.10 = 28.9455, shown as 28.9. AutoAccess
                    // itself does not call RefreshData.
                    this.CalcStrth = string.Format("{0:0.0}",
                        Utlity.DataConvert.RoundNumeric((decimal)AvgValue - (decimal)S * 1.645m, 1));
                }
            }

        }

        /// <summary>
        /// 设置混凝土类型
        /// </summary>
        /// <param name="concreteType"></param>
        public void SetConcreteType(string concreteType)
        {
            try
            {
                this.ConcreteType = concreteType;
                // Each row is also assigned the type here, then RefreshData runs. Any exception is
                // logged with its stack trace and rethrown.
                foreach (Test160101DetailEntry item in detailList)
                {
                    item.ConcreteType = concreteType;
                }
                if (RefreshData != null)
                    RefreshData();
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 新增明细行
        /// </summary>
        public void AddNewRow()
        {
            // Does nothing, silently, once the list already holds MAX_DETAIL rows.
            if (DetailList.Count >= MAX_DETAIL)
            {
                return;
            }
            var item = new Test160101DetailEntry();
            // Serials are 1-based and follow the current count; with 3 rows, the new one gets 4.
            item.TestSerial = this.DetailList.Count + 1;
            item.ConcreteType = this.ConcreteType;
            item.AngleCorrect = this.AngleCorrect;
            item.CarbDepth = this.CarbDepth;
            item.CastAreaCorrect = this.CastAreaCorrect;
            this.DetailList.Add(item);
            if (RefreshData != null)
                RefreshData();
        }
    }
}
