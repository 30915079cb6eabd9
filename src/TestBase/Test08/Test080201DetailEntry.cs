/*
 * Records a penetration test: test conditions, up to three needle readings, and a result PPene
 * that is stored only when the readings agree closely enough. Each value has a plain property and
 * a P-prefixed one over the same field. The P-prefixed setters for the readings, the result and
 * the temperature call OnPropertyChanged, while the plain ones only store. OnValueChangedCals acts
 * on the property name: a reading name runs AutoPene, PT or PPene invokes the AuotEquation
 * callback, and OverProofInfo passes the message through SetMsg. Every call then ends by invoking
 * RefreshData. AutoPene first clears the message, then averages the filled readings, and either
 * stores the mean or blanks the result and sets the retest message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Test.Model;
using Utlity;

namespace Entry.TestBase.Test08
{
    /// <summary>
    /// 测定记录实体_针入度（0.1mm）
    /// </summary>
    [Serializable]
    public class Test080201DetailEntry : BaseEntry
    {
        /// <summary>
        /// Put into OverProofInfo when three readings spread wider than GetIsOverDiff allows for
        /// their mean.
        /// </summary>
        private const string AVG_MSG1 = @"针入度试验结果超差，请重新试验！";

        private string _speccode;
        private decimal? _t;
        private decimal? _testload;
        private decimal? _testtime;
        private decimal? _pene1;
        private decimal? _pene2;
        private decimal? _pene3;
        private decimal? _pene;
        private string _overProofInfo;

        #region 界面事件

        /// <summary>
        /// 显示信息事件
        /// </summary>
        [field:NonSerialized]
		public event Test080201EntrySetStr SetMsg;

        /// <summary>
        /// Excluded from serialization. OnValueChangedCals null-checks this callback and invokes it
        /// at the end of every call, whatever name is passed.
        /// </summary>
        [field: NonSerialized]
        public Test080201EntryRefreshData RefreshData;

        [field: NonSerialized]
        public Test080201EntryShowAvgMessage RefreshMsg;
        /// <summary>
        /// When attached, this callback is invoked by OnValueChangedCals for the names PT and PPene
        /// only.
        /// </summary>
        [field: NonSerialized]
        public Test080201EntryAuotEquation AuotEquation;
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
        /// 试验荷重[g]
        /// </summary>
        public decimal? TestLoad
        {
            get { return _testload; }
            set
            {
                _testload = value;
            }
        }

        /// <summary>
        /// 试验时间[s]
        /// </summary>
        public decimal? TestTime
        {
            get { return _testtime; }
            set
            {
                _testtime = value;
            }
        }

        /// <summary>
        /// 针入度值1[0.1mm]
        /// </summary>
        public decimal? Pene1
        {
            get { return _pene1; }
            set
            {
                _pene1 = value;
            }
        }

        /// <summary>
        /// 针入度值2[0.1mm]
        /// </summary>
        public decimal? Pene2
        {
            get { return _pene2; }
            set
            {
                _pene2 = value;
            }
        }

        /// <summary>
        /// 针入度值3[0.1mm]
        /// </summary>
        public decimal? Pene3
        {
            get { return _pene3; }
            set
            {
                _pene3 = value;
            }
        }

        /// <summary>
        /// 针入度[0.1mm]
        /// </summary>
        public decimal? Pene
        {
            get { return _pene; }
            set
            {
                _pene = value;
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
                _t = value;
                // Unlike PTestLoad and PTestTime, the temperature setter notifies. PT is one of
                // the two names that make OnValueChangedCals invoke AuotEquation.
                OnPropertyChanged("PT");
            }
        }

        /// <summary>
        /// 试验荷重[g]
        /// </summary>
        public decimal? PTestLoad
        {
            get { return _testload; }
            set
            {
                _testload = value;
            }
        }

        /// <summary>
        /// 试验时间[s]
        /// </summary>
        public decimal? PTestTime
        {
            get { return _testtime; }
            set
            {
                _testtime = value;
            }
        }

        /// <summary>
        /// 针入度值1[0.1mm]
        /// </summary>
        public decimal? PPene1
        {
            get { return _pene1; }
            set
            {
                _pene1 = value;
                // Each reading setter notifies under its own name. OnValueChangedCals matches
                // these three names to run AutoPene.
                OnPropertyChanged("PPene1");
            }
        }

        /// <summary>
        /// 针入度值2[0.1mm]
        /// </summary>
        public decimal? PPene2
        {
            get { return _pene2; }
            set
            {
                _pene2 = value;
                OnPropertyChanged("PPene2");
            }
        }

        /// <summary>
        /// 针入度值3[0.1mm]
        /// </summary>
        public decimal? PPene3
        {
            get { return _pene3; }
            set
            {
                _pene3 = value;
                OnPropertyChanged("PPene3");
            }
        }

        /// <summary>
        /// 针入度[0.1mm]
        /// </summary>
        public decimal? PPene
        {
            get { return _pene; }
            set
            {
                _pene = value;
                // The result setter notifies as well, so every write from AutoPene, including a
                // reset to null, passes the name PPene to OnPropertyChanged.
                OnPropertyChanged("PPene");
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
                if (propertyName == "PPene1" || propertyName == "PPene2" || propertyName == "PPene3")
                {
                    AutoPene();
                }

                if (propertyName == "PT" || propertyName == "PPene")
                {
                    if (this.AuotEquation != null)
                    {
                        this.AuotEquation();
                    }
                }

                if (propertyName == "OverProofInfo")
                {
                    if (this.SetMsg != null)
                    {
                        this.SetMsg(this.OverProofInfo);
                    }
                }


                // Runs on every call, so one reading change invokes RefreshData more than once.
                // This happens at least once for each OverProofInfo assignment nested inside
                // AutoPene and once more for the outer call.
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
        private void AutoPene()
        {
            // Clears the previous warning before recalculating, so an earlier out-of-tolerance
            // message does not outlive new readings. This assignment already notifies SetMsg with
            // an empty string.
            OverProofInfo = string.Empty;

            // Only filled readings are collected, so the mean is taken over one, two or three
            // values, and a blank is not treated as zero.
            List<decimal> lists = new List<decimal>();
            if (this.PPene1.HasValue)
            {
                lists.Add(this.PPene1.Value);
            }

            if (this.PPene2.HasValue)
            {
                lists.Add(this.PPene2.Value);
            }

            if (this.PPene3.HasValue)
            {
                lists.Add(this.PPene3.Value);
            }

            // With no readings at all, the result is cleared and no message is set.
            if (lists.Count == 0)
            {
                this.PPene = null;
                return;
            }
            // The mean is rounded to 0 decimal places by DataConvert.RoundNumeric before it is
            // checked and stored.
            decimal? avg = DataConvert.RoundNumeric(lists.Sum() / lists.Count, 0);
            if (avg.HasValue == false)
            {
                this.PPene = null;
                return;
            }

            // The spread check applies only when all three readings are present. With one or two
            // readings, the rounded mean is stored as is.
            if (lists.Count == 3)
            {
                // Example: readings 60, 62 and 63 have mean 61.67 and spread 3. The rounded mean
                // lies in the 50–149 band, whose limit is 4, so it is stored.
                decimal diff = lists.Max() - lists.Min();
                if (GetIsOverDiff(avg.Value, diff))
                {
                    // An out-of-tolerance set stores no result and raises the retest message.
                    this.PPene = null;
                    OverProofInfo = AVG_MSG1;
                }
                else
                {
                    this.PPene = avg;
                }
                
            }
            else
            {
                this.PPene = avg;
            }
        }

        /// <summary>
        /// Returns true (out of tolerance) for a mean below 0 or above 500. Otherwise the allowed
        /// spread depends on the mean's band: 2 for 0–49, 4 for 50–149, 12 for 150–249 and 20 for
        /// 250–500.
        /// </summary>
        Func<decimal, decimal, bool> GetIsOverDiff = (avg, diff) =>
        {
            if (avg > 500 || avg < 0) return true;
            if ((0 <= avg && avg <= 49 && diff <= 2)
                || (50 <= avg && avg <= 149 && diff <= 4)
                || (150 <= avg && avg <= 249 && diff <= 12)
                || (250 <= avg && avg <= 500 && diff <= 20))
            {
                return false;
            }

            return true;
        };
        #endregion

    }
}
