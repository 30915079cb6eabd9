/*
 * Holds one numbered row of readings for this test and derives three values from them. Each
 * reading is exposed twice over one backing field: the plain property assigns silently, while the
 * P-prefixed property also raises OnPropertyChanged, except PCoefCorrect, whose setter calls
 * OnValueChangedCals directly. OnValueChangedCals takes the name of the P property that changed
 * and recomputes only the derived value that depends on it, writing the result back through the P
 * setters. The formulas live in public Func fields, and OnValueChangedCals invokes whatever
 * delegate is assigned at the time.
 */
using System;
using Entry;
using Utlity;

namespace Entry.TestBase.Test13
{
    [Serializable]
    public class Test130301DetailEntry : BaseEntry
    {
        public Test130301DetailEntry()
        {
        }
        /// <summary>
        /// 序号
        /// </summary>
        private int? _testserial;
        /// <summary>
        /// PTestSerial reads and writes the same _testserial field, so a change made through either
        /// property is visible through both.
        /// </summary>
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }
        /// <summary>
        /// 初测
        /// </summary>
        private decimal? _initread;
        public decimal? InitRead
        {
            get { return _initread; }
            set { _initread = value; }
        }
        /// <summary>
        /// 终测
        /// </summary>
        private decimal? _breakread;
        public decimal? BreakRead
        {
            get { return _breakread; }
            set { _breakread = value; }
        }
        /// <summary>
        /// 终测调整
        /// </summary>
        private decimal? _breakdpmt;
        public decimal? BreakDpmt
        {
            get { return _breakdpmt; }
            set { _breakdpmt = value; }
        }
        /// <summary>
        /// 应力环修正终测
        /// </summary>
        private decimal? _breakreadstressring;
        public decimal? BreakReadStressRing
        {
            get { return _breakreadstressring; }
            set { _breakreadstressring = value; }
        }
        /// <summary>
        /// 变幅
        /// </summary>
        private decimal? _fbreak;
        public decimal? Fbreak
        {
            get { return _fbreak; }
            set { _fbreak = value; }
        }
        /// <summary>
        /// 测前距离
        /// </summary>
        private decimal? _distbefore;
        public decimal? DistBefore
        {
            get { return _distbefore; }
            set { _distbefore = value; }
        }
        /// <summary>
        /// 测后距离
        /// </summary>
        private decimal? _distafter;
        public decimal? DistAfter
        {
            get { return _distafter; }
            set { _distafter = value; }
        }
        /// <summary>
        /// 变形率
        /// </summary>
        private decimal? _dfmtrate;
        public decimal? DfmtRate
        {
            get { return _dfmtrate; }
            set { _dfmtrate = value; }
        }
        /// <summary>
        /// 序号
        /// </summary>
        public int? PTestSerial
        {
            get { return _testserial; }
            // Unlike the other P setters in this class, this one raises no change notification.
            set { _testserial = value; }
        }
        /// <summary>
        /// 初测
        /// </summary>
        public decimal? PInitRead
        {
            get { return _initread; }
            // This setter raises OnPropertyChanged but does not call OnValueChangedCals itself;
            // PBreakDpmt is recomputed only when OnValueChangedCals receives "PInitRead" or
            // "PBreakRead".
            set { _initread = value; OnPropertyChanged("PInitRead"); }
        }
        /// <summary>
        /// 终测
        /// </summary>
        public decimal? PBreakRead
        {
            get { return _breakread; }
            set { _breakread = value; OnPropertyChanged("PBreakRead"); }
        }
        /// <summary>
        /// 终测调整
        /// </summary>
        public decimal? PBreakDpmt
        {
            get { return _breakdpmt; }
            set { _breakdpmt = value; OnPropertyChanged("PBreakDpmt"); }
        }
        /// <summary>
        /// 应力环修正终测
        /// </summary>
        public decimal? PBreakReadStressRing
        {
            get { return _breakreadstressring; }
            set { _breakreadstressring = value; OnPropertyChanged("PBreakReadStressRing"); }
        }
        /// <summary>
        /// 变幅
        /// </summary>
        public decimal? PFbreak
        {
            get { return _fbreak; }
            set { _fbreak = value; OnPropertyChanged("PFbreak"); }
        }
        /// <summary>
        /// 测前距离
        /// </summary>
        public decimal? PDistBefore
        {
            get { return _distbefore; }
            set { _distbefore = value; OnPropertyChanged("PDistBefore"); }
        }
        /// <summary>
        /// 测后距离
        /// </summary>
        public decimal? PDistAfter
        {
            get { return _distafter; }
            set { _distafter = value; OnPropertyChanged("PDistAfter"); }
        }
        /// <summary>
        /// 变形率
        /// </summary>
        public decimal? PDfmtRate
        {
            get { return _dfmtrate; }
            set { _dfmtrate = value; OnPropertyChanged("PDfmtRate"); }
        }

        /// <summary>
        /// 系数修正(非dufferring.设置)
        /// </summary>
        private decimal? _coefcorrect;
        /// <summary>
        /// Multiplier applied to PBreakReadStressRing to give PFbreak.
        /// </summary>
        public decimal? CoefCorrect
        {
            get { return _coefcorrect; }
            set { _coefcorrect = value; }
        }
        /// <summary>
        /// 系数修正(非dufferring.设置)
        /// </summary>
        public decimal? PCoefCorrect
        {
            get { return _coefcorrect; }
            // This setter calls OnValueChangedCals instead of OnPropertyChanged, so changing the
            // coefficient recomputes PFbreak at once, or clears it if PBreakReadStressRing is
            // null.
            set { _coefcorrect = value; OnValueChangedCals("PCoefCorrect"); }
        }

        /// <summary>
        /// Dispatches on the changed property name; any name outside the three pairs below changes
        /// nothing. Each derived value is set to null whenever one of its inputs is missing, so a
        /// cleared reading clears its result instead of leaving an old one.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                if (propertyName == "PBreakRead" || propertyName == "PInitRead")
                {
                    // Example: PBreakRead 150 and PInitRead 20 give 150 - 20 = 130, passed to
                    // DataConvert.RoundNumeric with 0 and stored through PBreakDpmt, whose setter
                    // raises its own notification.
                    if (PBreakRead != null && PInitRead != null)
                        PBreakDpmt = DataConvert.RoundNumeric(GetBreakDpmt(PBreakRead.Value, PInitRead.Value), 0);
                    else
                        PBreakDpmt = null;
                }
                if (propertyName == "PCoefCorrect" || propertyName == "PBreakReadStressRing")
                {
                    // Example: PCoefCorrect 0.5 and PBreakReadStressRing 130 give 0.5 * 130 = 65
                    // for PFbreak. PBreakDpmt is not an input here; only the stress-ring value is
                    // used.
                    if (PCoefCorrect != null && PBreakReadStressRing != null)
                        PFbreak = DataConvert.RoundNumeric(GetFbreak(PCoefCorrect.Value, PBreakReadStressRing.Value), 0);
                    else
                        PFbreak = null;
                }
                if (propertyName == "PDistAfter" || propertyName == "PDistBefore")
                {
                    // A zero before-distance is treated like a missing one and yields null instead
                    // of a division error. Example: before 20 and after 18 give (18 - 20) / 20 *
                    // 100 = -10.
                    if (PDistAfter != null && (PDistBefore != null && PDistBefore != 0))
                        PDfmtRate = DataConvert.RoundNumeric(GetDfmtRate(PDistAfter.Value, PDistBefore.Value), 0);
                    else
                        PDfmtRate = null;
                }
            }
            catch (Exception err)
            {
                // Logs the message and stack trace, then rethrows so the caller still sees the
                // failure.
                LogManage.GetInstance().WriteError(err.Message + "\n" + err.StackTrace);
                throw err;
            }
        }

        #region 计算方法
        /// <summary>
        /// 终测调整
        /// </summary>
        public Func<decimal, decimal, decimal> GetBreakDpmt = (arg1, arg2) =>
        {
            // Argument order matters: the first argument minus the second, so swapping them flips
            // the sign of the result.
            return arg1 - arg2;
        };
        /// <summary>
        /// 变幅
        /// </summary>
        public Func<decimal, decimal, decimal> GetFbreak = (arg1, arg2) =>
        {
            return arg1 * arg2;
        };
        /// <summary>
        /// 变形率
        /// </summary>
        public Func<decimal, decimal, decimal> GetDfmtRate = (arg1, arg2) =>
        {
            // Relative change against the before-distance, in percent; arg2 must be nonzero, which
            // the caller checks.
            return (arg1 - arg2) / arg2 * 100;
        };
        #endregion
    }
}
