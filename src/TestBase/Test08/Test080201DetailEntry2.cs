/*
 * Records a ductility test: test conditions, up to three elongation readings, and a result PDuct
 * that is stored only when the readings pass a spread check. Each value has a plain property and a
 * P-prefixed one over the same field. Only the P-prefixed setters for the readings, the result and
 * the display flag call OnPropertyChanged. OnValueChangedCals runs AutoDuct for a reading name and
 * passes OverProofInfo through SetMsg, and every call ends with RefreshData. AutoDuct averages the
 * filled readings, and with three readings it rejects a set whose spread exceeds a fifth of a mean
 * below 100. PDuctString formats the result for display, using PIsDuctDisp100 to decide whether
 * values above 100 appear as ">100".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Test.Model;
using Utlity;

namespace Entry.TestBase.Test08
{
    /// <summary>
    /// 测定记录实体_延度（cm）
    /// </summary>
    [Serializable]
    public class Test080201DetailEntry2 : BaseEntry
    {
        /// <summary>
        /// Put into OverProofInfo when three readings spread wider than GetIsOverDiff allows.
        /// </summary>
        private const string AVG_MSG2 = @"延度试验结果超差，请重新试验！";

        private string _speccode;
        private decimal? _t;
        private decimal? _keepwarmtime;
        private decimal? _tensspeed;
        private decimal? _duct1;
        private decimal? _duct2;
        private decimal? _duct3;
        private decimal? _duct;
        private string _overProofInfo;
        /// <summary>
        /// Starts true, so PDuctString shows results above 100 as "&gt;100" until the flag is
        /// cleared.
        /// </summary>
        private bool _isductdisp100 = true;

        #region 界面事件

        /// <summary>
        /// 显示信息事件
        /// </summary>
        [field: NonSerialized]
        public event Test080201EntrySetStr SetMsg;
        /// <summary>
        /// Excluded from serialization. OnValueChangedCals null-checks this callback and invokes it
        /// at the end of every call.
        /// </summary>
        [field: NonSerialized]
        public Test080201EntryRefreshData RefreshData;

        [field: NonSerialized]
        public Test080201EntryShowAvgMessage RefreshMsg;

        #region Parameter

        /// <summary>
		/// 试验项目编码
		/// </summary>
		public string SpecCode
        {
            get { return _speccode; }
            set
            {
                _speccode = value;
            }
        }

        /// <summary>
        /// 试验温度[℃]
        /// </summary>
        public decimal? T
        {
            get { return _t; }
            set
            {
                _t = value;
            }
        }

        /// <summary>
        /// 恒温时间[min]
        /// </summary>
        public decimal? KeepWarmTime
        {
            get { return _keepwarmtime; }
            set
            {
                _keepwarmtime = value;
            }
        }

        /// <summary>
        /// 速度[cm/min]
        /// </summary>
        public decimal? TensSpeed
        {
            get { return _tensspeed; }
            set
            {
                _tensspeed = value;
            }
        }

        /// <summary>
        /// 延度值1[cm]
        /// </summary>
        public decimal? Duct1
        {
            get { return _duct1; }
            set
            {
                _duct1 = value;
            }
        }

        /// <summary>
        /// 延度值2[cm]
        /// </summary>
        public decimal? Duct2
        {
            get { return _duct2; }
            set
            {
                _duct2 = value;
            }
        }

        /// <summary>
        /// 延度值3[cm]
        /// </summary>
        public decimal? Duct3
        {
            get { return _duct3; }
            set
            {
                _duct3 = value;
            }
        }

        /// <summary>
        /// 延度[cm]
        /// </summary>
        public decimal? Duct
        {
            get { return _duct; }
            set
            {
                _duct = value;
            }
        }

        /// <summary>
        /// Reads and writes the same field as PIsDuctDisp100, but does not notify.
        /// </summary>
        public bool IsDuctDisp100
        {
            get
            {
                return _isductdisp100;
            }
            set
            {
                _isductdisp100 = value;
            }
        }
        #endregion

        #region Property

        /// <summary>
        /// 试验项目编码
        /// </summary>
        public string PSpecCode
        {
            get { return _speccode; }
            set
            {
                _speccode = value;
            }
        }

        /// <summary>
        /// 试验温度[℃]
        /// </summary>
        public decimal? PT
        {
            get { return _t; }
            set
            {
                // Unlike the penetration entry, this temperature setter does not notify, and
                // OnValueChangedCals has no branch for PT.
                _t = value;
            }
        }

        /// <summary>
        /// 恒温时间[min]
        /// </summary>
        public decimal? PKeepWarmTime
        {
            get { return _keepwarmtime; }
            set
            {
                _keepwarmtime = value;
            }
        }

        /// <summary>
        /// 速度[cm/min]
        /// </summary>
        public decimal? PTensSpeed
        {
            get { return _tensspeed; }
            set
            {
                _tensspeed = value;
            }
        }

        /// <summary>
        /// 延度值1[cm]
        /// </summary>
        public decimal? PDuct1
        {
            get { return _duct1; }
            set
            {
                _duct1 = value;
                // Each reading setter notifies under its own name. OnValueChangedCals matches
                // these three names to run AutoDuct.
                OnPropertyChanged("PDuct1");
            }
        }

        /// <summary>
        /// 延度值2[cm]
        /// </summary>
        public decimal? PDuct2
        {
            get { return _duct2; }
            set
            {
                _duct2 = value;
                OnPropertyChanged("PDuct2");
            }
        }

        /// <summary>
        /// 延度值3[cm]
        /// </summary>
        public decimal? PDuct3
        {
            get { return _duct3; }
            set
            {
                _duct3 = value;
                OnPropertyChanged("PDuct3");
            }
        }

        /// <summary>
        /// 延度[cm]
        /// </summary>
        public decimal? PDuct
        {
            get { return _duct; }
            set
            {
                _duct = value;
                // Every write from AutoDuct, including a reset to null, passes the name PDuct to
                // OnPropertyChanged.
                OnPropertyChanged("PDuct");
            }
        }

        /// <summary>
        /// 延度界面显示
        /// </summary>
        public string PDuctString
        {
            get 
            {
                // Shows an empty string when there is no result, so an incomplete or rejected set
                // displays blank.
                if (this.PDuct.HasValue == false) return string.Empty;
                // The text depends on both the result and the display flag. This property has no
                // setter and raises no notification of its own.
                return GetDuctString(this.PDuct.Value, this.PIsDuctDisp100);
            }
        }

        Func<decimal, bool, string> GetDuctString = (value, is100) =>
        {
            // A value above 100 becomes ">100" when is100 is true and its own ToString text
            // otherwise. A value of 100 or less always shows its ToString text. For example, 105
            // with the flag set gives ">100".
            return value > 100 ? (is100 ? ">100" : value.ToString()) : value.ToString();
        };

        public bool PIsDuctDisp100
        {
            get
            {
                return _isductdisp100; 
            }
            set 
            {
                _isductdisp100 = value;
                // Changing the flag notifies under its own name. It does not recalculate the
                // result, only how PDuctString formats it.
                OnPropertyChanged("PIsDuctDisp100");
            }
        }

        /// <summary>
        /// 重复试验提示
        /// </summary>
        public string OverProofInfo
        {
            get { return _overProofInfo; }
            set
            {
                _overProofInfo = value;
                // Any assignment, even of an empty string, calls OnValueChangedCals directly. That
                // call passes the text through SetMsg and then invokes RefreshData.
                OnValueChangedCals("OverProofInfo");
            }
        }
        #endregion
        #endregion
        #region Method

        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);
                // Only the three reading names start a recalculation. A change to the result or to
                // the display flag does not.
                if (propertyName == "PDuct1" || propertyName == "PDuct2" || propertyName == "PDuct3")
                {
                    AutoDuct();
                }

                if (propertyName == "OverProofInfo")
                {
                    if (this.SetMsg != null)
                    {
                        this.SetMsg(this.OverProofInfo);
                    }
                }


                // Runs on every call, including the nested calls from OverProofInfo assignments
                // inside AutoDuct, so RefreshData fires more than once for one reading change.
                if (this.RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged with its message and stack trace and then rethrown to the
                // caller.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 自动计算
        /// </summary>
        private void AutoDuct()
        {
            // Clears the previous warning before recalculating. This assignment already notifies
            // SetMsg with an empty string.
            OverProofInfo = string.Empty;

            // Only filled readings are collected, so a blank reading is left out of the mean
            // rather than counted as zero.
            List<decimal> lists = new List<decimal>();
            if (this.PDuct1.HasValue)
            {
                lists.Add(this.PDuct1.Value);
            }

            if (this.PDuct2.HasValue)
            {
                lists.Add(this.PDuct2.Value);
            }

            if (this.PDuct3.HasValue)
            {
                lists.Add(this.PDuct3.Value);
            }

            // With no readings at all, the result is cleared and no message is set.
            if (lists.Count == 0)
            {
                this.PDuct = null;
                return;
            }

            // The mean is rounded to 0 decimal places by DataConvert.RoundNumeric before it is
            // checked and stored.
            decimal? avg = DataConvert.RoundNumeric(lists.Sum() / lists.Count, 0);
            if (avg.HasValue == false)
            {
                this.PDuct = null;
                return;
            }

            // The spread check applies only when all three readings are present. With one or two
            // readings, the rounded mean is stored as is.
            if (lists.Count == 3)
            {
                // Example: readings 40, 45 and 50 give mean 45, so the limit is 9. Their spread of
                // 10 exceeds it, so the result is blanked and the message set. Readings 50, 55 and
                // 58 give a rounded mean of 54, limit 10.8 and spread 8, so 54 is stored.
                decimal diff = lists.Max() - lists.Min();
                if (GetIsOverDiff(avg.Value, diff))
                {
                    // An out-of-tolerance set stores no result and raises the retest message.
                    this.PDuct = null;
                    OverProofInfo = AVG_MSG2;
                }
                else
                {
                    this.PDuct = avg;
                    
                }
            }
            else
            {
                this.PDuct = avg;
            }
        }

        Func<decimal, decimal, bool> GetIsOverDiff = (avg, diff) =>
        {
            // A mean of 100 or more passes whatever the spread. Below 100, the spread may be at
            // most a fifth of the mean.
            if (avg >= 100 || (avg < 100 && diff <= (avg * (decimal)0.2)))
            {
                return false;
            }
            return true;
        };

        #endregion
    }
}
