/*
 * Computes sulfur trioxide content for two parallel determinations, their average, and a warning
 * when they differ too much. Each measured value has a plain property and a P-prefixed property
 * over the same field; only the P setters raise OnPropertyChanged. OnValueChangedCals reacts to
 * those P names. A change to either mass of a determination recomputes that determination's
 * content. A change to either content recomputes the average and, when SetMsg is set, checks the
 * difference between the two results.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test02
{
    [Serializable]
    public class Test022101DetailEntry4 : BaseEntry
    {
        /// <summary>
        /// Optional, non-serialized callback that receives the warning text or an empty string to
        /// clear it; when it is null the difference check is skipped and the average is always
        /// kept.
        /// </summary>
        [NonSerialized()]
        public Action<string> SetMsg;

        /// <summary>
        /// Text passed to SetMsg when IsOverFlow finds the two contents more than 0.15 apart.
        /// </summary>
        private const string MSG_OVERFLOW = "两次试验结果之差＞0.15%，请重新试验！";

        #region 属性

        /// <summary>
        /// 灰皿质量g
        /// </summary>
        private decimal? _mcrucash1;

        /// <summary>
        /// The plain properties read and write the same fields as their P-prefixed twins but raise
        /// no change notification, so writing them triggers no recalculation here.
        /// </summary>
        public decimal? mCrucAsh1
        {
            get { return this._mcrucash1; }
            set { this._mcrucash1 = value; }
        }
        /// <summary>
        /// 试样和瓷皿的总质量g
        /// </summary>
        private decimal? _mcruc1;

        public decimal? mCruc1
        {
            get { return this._mcruc1; }
            set { this._mcruc1 = value; }
        }
        /// <summary>
        /// 三氧化硫含量
        /// </summary>
        private decimal? _so3cont1;

        public decimal? SO3Cont1
        {
            get { return this._so3cont1; }
            set { this._so3cont1 = value; }
        }


        /// <summary>
        /// 灰皿质量g
        /// </summary>
        private decimal? _mcrucash2;

        public decimal? mCrucAsh2
        {
            get { return this._mcrucash2; }
            set { this._mcrucash2 = value; }
        }
        /// <summary>
        /// 试样和瓷皿的总质量g
        /// </summary>
        private decimal? _mcruc2;

        public decimal? mCruc2
        {
            get { return this._mcruc2; }
            set { this._mcruc2 = value; }
        }
        /// <summary>
        /// 三氧化硫含量
        /// </summary>
        private decimal? _so3cont2;

        public decimal? SO3Cont2
        {
            get { return this._so3cont2; }
            set { this._so3cont2 = value; }
        }

        /// <summary>
        /// 三氧化硫含量平均值
        /// </summary>
        private decimal? _avgso3cont;

        public decimal? AvgSO3Cont
        {
            get { return this._avgso3cont; }
            set { this._avgso3cont = value; }
        }

        /// <summary>
        /// 灰皿质量g
        /// </summary>
        public decimal? PmCrucAsh1
        {
            get { return this._mcrucash1; }
            set
            {
                this._mcrucash1 = value;
                // The name notified here is the one OnValueChangedCals matches, so edits must go
                // through the P setter to recompute the content.
                OnPropertyChanged("PmCrucAsh1");
            }
        }
        /// <summary>
        /// 试样和瓷皿的总质量g
        /// </summary>
        public decimal? PmCruc1
        {
            get { return this._mcruc1; }
            set
            {
                this._mcruc1 = value;
                OnPropertyChanged("PmCruc1");
            }
        }
        /// <summary>
        /// 三氧化硫含量
        /// </summary>
        public decimal? PSO3Cont1
        {
            get { return this._so3cont1; }
            set
            {
                this._so3cont1 = value;
                OnPropertyChanged("PSO3Cont1");
            }
        }


        /// <summary>
        /// 灰皿质量g
        /// </summary>
        public decimal? PmCrucAsh2
        {
            get { return this._mcrucash2; }
            set
            {
                this._mcrucash2 = value;
                OnPropertyChanged("PmCrucAsh2");
            }
        }
        /// <summary>
        /// 试样和瓷皿的总质量g
        /// </summary>
        public decimal? PmCruc2
        {
            get { return this._mcruc2; }
            set
            {
                this._mcruc2 = value;
                OnPropertyChanged("PmCruc2");
            }
        }
        /// <summary>
        /// 三氧化硫含量
        /// </summary>
        public decimal? PSO3Cont2
        {
            get { return this._so3cont2; }
            set
            {
                this._so3cont2 = value;
                OnPropertyChanged("PSO3Cont2");
            }
        }

        /// <summary>
        /// 三氧化硫含量平均值
        /// </summary>
        public decimal? PAvgSO3Cont
        {
            get { return this._avgso3cont; }
            set
            {
                this._avgso3cont = value;
                OnPropertyChanged("PAvgSO3Cont");
            }
        }

        #endregion

        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            #region 属性改变时的操作

            if (propertyName == "PmCrucAsh1" || propertyName == "PmCruc1")
            {
                // Both masses are needed; if either is cleared, the content is cleared too rather
                // than keeping a stale value.
                if (PmCrucAsh1 != null && PmCruc1 != null)
                {
                    // Example: masses 1.2000 and 0.7000 give (0.5 × 0.343 × 100) / 40 = 0.42875
                    // before rounding with 2 as RoundNumeric's second argument.
                    PSO3Cont1 = DataConvert.RoundNumeric(GetSO3Cont(PmCrucAsh1.Value, PmCruc1.Value), 2);
                }
                else
                {
                    PSO3Cont1 = null;
                }
            }
            if (propertyName == "PmCrucAsh2" || propertyName == "PmCruc2")
            {
                if (PmCrucAsh2 != null && PmCruc2 != null)
                {
                    PSO3Cont2 = DataConvert.RoundNumeric(GetSO3Cont(PmCrucAsh2.Value, PmCruc2.Value), 2);
                }
                else
                {
                    PSO3Cont2 = null;
                }
            }
            if (propertyName == "PSO3Cont1" || propertyName == "PSO3Cont2")
            {
                // The average comes from TestCalculate.GetAve over both contents; a null result
                // clears the stored average.
                var avg = TestCalculate.GetAve(new List<decimal?>() { PSO3Cont1, PSO3Cont2 });
                if (avg == null)
                {
                    PAvgSO3Cont = null;
                }
                else
                {
                    PAvgSO3Cont = DataConvert.RoundNumeric(avg.Value, 2);
                }

                if (SetMsg != null)
                {
                    // An excessive difference also discards the average just computed, so no mean
                    // is kept for a failed pair; a later acceptable pair clears the message with
                    // an empty string.
                    if (IsOverFlow(PSO3Cont1, PSO3Cont2))
                    {
                        SetMsg(MSG_OVERFLOW);
                        PAvgSO3Cont = null;
                    }
                    else
                    {
                        SetMsg(string.Empty);
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// 是否超标
        /// </summary>
        /// <param name="w1"></param>
        /// <param name="w2"></param>
        /// <returns></returns>
        private bool IsOverFlow(decimal? w1, decimal? w2)
        {
            bool value = false;
            // If either value is missing, the pair is not judged and the result stays false.
            // Example: 0.43 and 0.26 differ by 0.17 and return true, while a difference of exactly
            // 0.15 returns false.
            if (w1.HasValue && w2.HasValue)
            {
                decimal dec = Math.Abs(Convert.ToDecimal(w1 - w2));
                if (dec > 0.15M)
                {
                    value = true;
                }
            }

            return value;
        }

        /// <summary>
        /// The ash crucible mass comes first and the crucible-with-sample mass second, matching the
        /// calls above; swapping them flips the sign of the result.
        /// </summary>
        private Func<decimal, decimal, decimal> GetSO3Cont = (arg1, arg2) =>
        {
            return (arg1 - arg2) * 0.343M * 100 / 40;
        };
    }
}
