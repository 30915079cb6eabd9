/*
 * Records a softening point test: test conditions, two temperature readings, and a result PSfpt
 * given to the nearest 0.5 and stored only when the readings are close enough. Each value has a
 * plain property and a P-prefixed one over the same field. Only the two P-prefixed reading setters
 * call OnPropertyChanged. OnValueChangedCals runs AutoSfpt for a reading name, passes
 * OverProofInfo through SetMsg, and ends every call with RefreshData. AutoSfpt averages the filled
 * readings, and when both are present it rejects them if their spread exceeds 1 for a mean below
 * 80, or 2 from 80 up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Test.Model;
using Utlity;

namespace Entry.TestBase.Test08
{
    /// <summary>
    /// 测定记录实体_软化点（℃）
    /// </summary>
    [Serializable]
    public class Test080201DetailEntry3 : BaseEntry
    {
        /// <summary>
        /// Put into OverProofInfo when the two readings differ by more than GetIsOverDiff allows.
        /// </summary>
        private const string AVG_MSG3 = @"软化点试验结果超差，请重新试验！";

        private string _speccode;
        private decimal? _t;
        private string _heatmedium;
        private decimal? _heatspeed;
        private decimal? _sfpt1;
        private decimal? _sfpt2;
        private decimal? _sfpt;
        private string _overProofInfo;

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
        /// 加热介质
        /// </summary>
        public string HeatMedium
        {
            get { return _heatmedium; }
            set
            {
                _heatmedium = value;
            }
        }

        /// <summary>
        /// 加热速度[℃/min]
        /// </summary>
        public decimal? HeatSpeed
        {
            get { return _heatspeed; }
            set
            {
                _heatspeed = value;
            }
        }

        /// <summary>
        /// 软化点1[℃]
        /// </summary>
        public decimal? Sfpt1
        {
            get { return _sfpt1; }
            set
            {
                _sfpt1 = value;
            }
        }

        /// <summary>
        /// 软化点2[℃]
        /// </summary>
        public decimal? Sfpt2
        {
            get { return _sfpt2; }
            set
            {
                _sfpt2 = value;
            }
        }

        /// <summary>
        /// 软化点[℃]
        /// </summary>
        public decimal? Sfpt
        {
            get { return _sfpt; }
            set
            {
                _sfpt = value;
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
                // This temperature setter only stores the value. No recalculation depends on it.
                _t = value;
            }
        }

        /// <summary>
        /// 加热介质
        /// </summary>
        public string PHeatMedium
        {
            get { return _heatmedium; }
            set
            {
                _heatmedium = value;
            }
        }

        /// <summary>
        /// 加热速度[℃/min]
        /// </summary>
        public decimal? PHeatSpeed
        {
            get { return _heatspeed; }
            set
            {
                _heatspeed = value;
            }
        }

        /// <summary>
        /// 软化点1[℃]
        /// </summary>
        public decimal? PSfpt1
        {
            get { return _sfpt1; }
            set
            {
                _sfpt1 = value;
                // Each reading setter notifies under its own name. OnValueChangedCals matches
                // these two names to run AutoSfpt.
                OnPropertyChanged("PSfpt1");
            }
        }

        /// <summary>
        /// 软化点2[℃]
        /// </summary>
        public decimal? PSfpt2
        {
            get { return _sfpt2; }
            set
            {
                _sfpt2 = value;
                OnPropertyChanged("PSfpt2");
            }
        }

        /// <summary>
        /// 软化点[℃]
        /// </summary>
        public decimal? PSfpt
        {
            get { return _sfpt; }
            set
            {
                // Unlike the readings, setting the result raises no notification.
                _sfpt = value;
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
                // Only the two reading names start a recalculation.
                if (propertyName == "PSfpt1" || propertyName == "PSfpt2")
                {
                    AutoSfpt();
                }

                if (propertyName == "OverProofInfo")
                {
                    if (this.SetMsg != null)
                    {
                        this.SetMsg(this.OverProofInfo);
                    }
                }


                // Runs on every call, including the nested calls from OverProofInfo assignments
                // inside AutoSfpt.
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
        private void AutoSfpt()
        {
            // Clears the previous warning before recalculating. This assignment already notifies
            // SetMsg with an empty string.
            OverProofInfo = string.Empty;

            // Only filled readings are collected, so with one blank reading the other reading
            // alone becomes the mean.
            List<decimal> lists = new List<decimal>();
            if (this.PSfpt1.HasValue)
            {
                lists.Add(this.PSfpt1.Value);
            }

            if (this.PSfpt2.HasValue)
            {
                lists.Add(this.PSfpt2.Value);
            }

            // With neither reading filled in, the result is cleared and no message is set.
            if (lists.Count == 0)
            {
                this.PSfpt = null;
                return;
            }

            // Doubling, rounding to 0 places and halving puts the mean on a 0.5 step. For example,
            // readings 48.3 and 49.1 have mean 48.7, which doubles to 97.4, rounds to 97 and
            // halves to 48.5.
            decimal? avg = DataConvert.RoundNumeric(lists.Sum() / lists.Count * 2, 0) / 2;
            if (avg.HasValue == false)
            {
                this.PSfpt = null;
                return;
            }

            // The spread check needs both readings. A single reading is stored as its rounded
            // value.
            if (lists.Count == 2)
            {
                // Example: 48.3 and 49.1 differ by 0.8, within the limit of 1 for a mean below 80,
                // so 48.5 is stored. 81.0 and 83.4 give 82.0 but differ by 2.4, over the limit of
                // 2, so the result is blanked.
                decimal diff = lists.Max() - lists.Min();
                if (GetIsOverDiff(avg.Value, diff))
                {
                    // An out-of-tolerance pair stores no result and raises the retest message.
                    this.PSfpt = null;
                    OverProofInfo = AVG_MSG3;
                }
                else
                {
                    this.PSfpt = avg;
                }
            }
            else
            {
                this.PSfpt = avg;
            }
        }

        Func<decimal, decimal, bool> GetIsOverDiff = (avg, diff) =>
        {
            // Returns false (acceptable) when the spread is at most 1 for a mean below 80, or at
            // most 2 for a mean of 80 or more. Any wider spread counts as out of tolerance.
            if ((avg < 80 && diff <= 1) || (avg >= 80 && diff <= 2))
            {
                return false;
            }
            return true;
        };

        #endregion

    }
}
