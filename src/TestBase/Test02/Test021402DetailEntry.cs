/*
 * Holds one detail row with two parallel trials. In each trial, a before and an after mass give a
 * percentage loss; the two results then give an average or, when they differ by more than 0.4, a
 * message instead of it. Each value has a plain property and a P-prefixed twin over the same
 * field, and only the P-prefixed setters for the masses and the per-trial results call
 * OnPropertyChanged, using the names that OnValueChangedCals matches. A before or after change
 * leads to AutoMudBlockCont1 or 2, and the result setters use the names matched for
 * AutoAvgMudBlockCont, which sets OverProofInfo. Every OnValueChangedCals pass ends by calling
 * RefreshData.
 */
using System;
using System.Collections.Generic;
using Utlity;


namespace Entry.TestBase.Test02
{
    /// <summary>
    /// 粉土亲水系数bean类
    /// </summary>
    [Serializable]
    public class Test021402DetailEntry : BaseEntry
    {

            /// <summary>
            /// Assigned to OverProofInfo when IsOverValue reports that the two trial results differ
            /// by more than 0.4.
            /// </summary>
            private const string AVG_MSG1 = "两次试验结果之差＞0.4%，请重新试验！";

        [NonSerialized]
        public Test021402EntryRefreshData RefreshData;

        [NonSerialized]
        public Test021402EntryShowAvgMessage RefreshMsg;

        /// <summary>
        /// Backing delegate for the SetMsg event; the add and remove accessors combine into it and
        /// remove from it under a lock on this instance, and OnValueChangedCals invokes it with the
        /// current OverProofInfo.
        /// </summary>
        [NonSerialized]
        private Test021402EntrySetStr anx;

        public event Test021402EntrySetStr SetMsg
        {
            add
            {
                lock (this)
                {
                    anx = ((Test021402EntrySetStr)System.Delegate.Combine(anx, value));
                }
            }
            remove
            {
                lock (this)
                {
                    anx = ((Test021402EntrySetStr)System.Delegate.Remove(anx, value));
                }
            }
        }

        
        //  Attributes
        private int _testdata1id;
        private string _testserialid;
        private System.Nullable<int> _testserial;
        private System.Nullable<decimal> _mtotal1;
        private System.Nullable<decimal> _mbefore1;
        private System.Nullable<decimal> _mafter1;
        private System.Nullable<decimal> _mudblockcont1;
        private System.Nullable<decimal> _mtotal2;
        private System.Nullable<decimal> _mbefore2;
        private System.Nullable<decimal> _mafter2;
        private System.Nullable<decimal> _mudblockcont2;
        private System.Nullable<decimal> _avgmudblockcont;
        private string _overProofInfo;

        public Test021402DetailEntry()
            : base()
        { }
        
        public int TestData1ID
        {
            get
            {
                return _testdata1id;
            }
            set
            {
                _testdata1id = value;
            }
        }

        
        public string TestSerialID
        {
            get
            {
                return _testserialid;
            }
            set
            {
                _testserialid = value;
            }
        }

        
        public System.Nullable<int> TestSerial
        {
            get
            {
                return _testserial;
            }
            set
            {
                _testserial = value;
            }
        }

        /// <summary>
        /// Plain accessors like this one write the same fields as the P-prefixed ones but raise no
        /// notification, so assigning them triggers no recalculation.
        /// </summary>
        public System.Nullable<decimal> mTotal1
        {
            get
            {
                return _mtotal1;
            }
            set
            {
                _mtotal1 = value;
            }
        }

        
        public System.Nullable<decimal> mBefore1
        {
            get
            {
                return _mbefore1;
            }
            set
            {
                _mbefore1 = value;
            }
        }

        
        public System.Nullable<decimal> mAfter1
        {
            get
            {
                return _mafter1;
            }
            set
            {
                _mafter1 = value;
            }
        }

        
        public System.Nullable<decimal> MudBlockCont1
        {
            get
            {
                return _mudblockcont1;
            }
            set
            {
                _mudblockcont1 = value;
            }
        }

        
        public System.Nullable<decimal> mTotal2
        {
            get
            {
                return _mtotal2;
            }
            set
            {
                _mtotal2 = value;
            }
        }

        
        public System.Nullable<decimal> mBefore2
        {
            get
            {
                return _mbefore2;
            }
            set
            {
                _mbefore2 = value;
            }
        }

        
        public System.Nullable<decimal> mAfter2
        {
            get
            {
                return _mafter2;
            }
            set
            {
                _mafter2 = value;
            }
        }

        
        public System.Nullable<decimal> MudBlockCont2
        {
            get
            {
                return _mudblockcont2;
            }
            set
            {
                _mudblockcont2 = value;
            }
        }

        
        public System.Nullable<decimal> AvgMudBlockCont
        {
            get
            {
                return _avgmudblockcont;
            }
            set
            {
                _avgmudblockcont = value;
            }
        }

        
        /// <summary>
        /// PmTotal1, PmTotal2 and PAvgMudBlockCont share fields with their plain twins and, unlike
        /// the other P-prefixed setters, raise no OnPropertyChanged; no calculation in this class
        /// reads the totals.
        /// </summary>
        public System.Nullable<decimal> PmTotal1
        {
            get
            {
                return _mtotal1;
            }
            set
            {
                _mtotal1 = value;
            }
        }

        
        public System.Nullable<decimal> PmBefore1
        {
            get
            {
                return _mbefore1;
            }
            set
            {
                _mbefore1 = value;
                // This name string has to equal one that OnValueChangedCals tests, otherwise a new
                // before-mass would not recompute trial 1's loss.
                OnPropertyChanged("PmBefore1");
            }
        }

        
        public System.Nullable<decimal> PmAfter1
        {
            get
            {
                return _mafter1;
            }
            set
            {
                _mafter1 = value;
                OnPropertyChanged("PmAfter1");
            }
        }

        
        public System.Nullable<decimal> PMudBlockCont1
        {
            get
            {
                return _mudblockcont1;
            }
            set
            {
                _mudblockcont1 = value;
                // Raises a name that OnValueChangedCals maps to AutoAvgMudBlockCont, so a new
                // trial-1 result recomputes the average.
                OnPropertyChanged("PMudBlockCont1");
            }
        }

        
        public System.Nullable<decimal> PmTotal2
        {
            get
            {
                return _mtotal2;
            }
            set
            {
                _mtotal2 = value;
            }
        }

        
        public System.Nullable<decimal> PmBefore2
        {
            get
            {
                return _mbefore2;
            }
            set
            {
                _mbefore2 = value;
                OnPropertyChanged("PmBefore2");
            }
        }

        
        public System.Nullable<decimal> PmAfter2
        {
            get
            {
                return _mafter2;
            }
            set
            {
                _mafter2 = value;
                OnPropertyChanged("PmAfter2");
            }
        }

        
        public System.Nullable<decimal> PMudBlockCont2
        {
            get
            {
                return _mudblockcont2;
            }
            set
            {
                _mudblockcont2 = value;
                OnPropertyChanged("PMudBlockCont2");
            }
        }

        
        public System.Nullable<decimal> PAvgMudBlockCont
        {
            get
            {
                return _avgmudblockcont;
            }
            set
            {
                _avgmudblockcont = value;
            }
        }


        public string OverProofInfo
        {
            get { return _overProofInfo; }
            set
            {
                _overProofInfo = value;
                // Calls OnValueChangedCals directly instead of OnPropertyChanged, so SetMsg
                // subscribers get the new text and RefreshData runs on every assignment, including
                // the clearing one at the start of AutoAvgMudBlockCont.
                OnValueChangedCals("OverProofInfo");
            }
        }


        public override void OnValueChangedCals(String propertyName)
        {
            try
            {
                // The tests are separate ifs on exact names; a before or after change recomputes
                // only that trial's loss here.
                if (propertyName == "PmBefore1" || propertyName == "PmAfter1")
                {
                    AutoMudBlockCont1();
                }
                if (propertyName == "PmBefore2" || propertyName == "PmAfter2")
                {
                    AutoMudBlockCont2();
                }
                if (propertyName == "PMudBlockCont1" ||
                    propertyName == "PMudBlockCont2")
                {
                    AutoAvgMudBlockCont();
                }
                if (propertyName == "OverProofInfo")
                {
                    if (anx != null)
                    {
                        anx(OverProofInfo);
                    }
                }
                // Runs on every call, whatever the name; AutoAvgMudBlockCont's assignments to
                // OverProofInfo call this method again, so one change can run RefreshData several
                // times.
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        private void AutoMudBlockCont1()
        {
            // A missing reading or a zero before-mass clears the result instead of dividing by
            // zero. For example, before 50 and after 48 give (50−48)×100/50 = 4, which is then
            // passed to RoundNumeric with 1.
            if (PmBefore1 == null || PmAfter1 == null ||
                PmBefore1 == 0)
            {
                PMudBlockCont1 = null;
            }
            else
            {
                Func<decimal, decimal, decimal> getMudBlockCont =
                    GetMudBlockCont;

                PMudBlockCont1 = Utlity.DataConvert.RoundNumeric(getMudBlockCont(PmBefore1.Value, PmAfter1.Value), 1);
            }
        }

        private void AutoMudBlockCont2()
        {
            // Same rule as for trial 1, applied to the second pair of masses.
            if (PmBefore2 == null || PmAfter2 == null ||
                PmBefore2 == 0)
            {
                PMudBlockCont2 = null;
            }
            else
            {
                Func<decimal, decimal, decimal> getMudBlockCont =
                    GetMudBlockCont;
                PMudBlockCont2 = Utlity.DataConvert.RoundNumeric(getMudBlockCont(PmBefore2.Value, PmAfter2.Value), 1);
            }
        }

       
        /**
         * 平均值计算
         */
        private void AutoAvgMudBlockCont()
        {
            // Cleared first so that a message from an earlier out-of-range pair does not outlive
            // new values; each assignment to OverProofInfo fires SetMsg and RefreshData.
            OverProofInfo = String.Empty;
            // 试验次数1=null ？ 试验次数2：
            if (PMudBlockCont1 == null && PMudBlockCont2 != null)
            {
                PAvgMudBlockCont = Utlity.DataConvert.RoundNumeric(PMudBlockCont2.Value, 1);
            }
            else if (PMudBlockCont1 != null && PMudBlockCont2 == null)
            {
                PAvgMudBlockCont = Utlity.DataConvert.RoundNumeric(PMudBlockCont1.Value, 1);
            }
            else if (PMudBlockCont1 != null && PMudBlockCont2 != null)
            {
                // For example, results 3.2 and 3.7 differ by 0.5, which is more than 0.4, so the
                // average is cleared and AVG_MSG1 is shown; 3.2 and 3.5 differ by 0.3, giving
                // (3.2+3.5)/2 = 3.35 before RoundNumeric with 1.
                if (IsOverValue(PMudBlockCont1.Value, PMudBlockCont2.Value))
                {
                    PAvgMudBlockCont = null;
                    OverProofInfo = AVG_MSG1;
                }
                else
                {
                    Func<decimal, decimal, decimal> getAvg = GetAvg;
                    PAvgMudBlockCont = Utlity.DataConvert.RoundNumeric(getAvg(
                               PMudBlockCont1.Value, PMudBlockCont2.Value), 1);
                }
            }
            else
            {
                // Neither trial has a result, so there is nothing to average.
                PAvgMudBlockCont = null;
            }
        }

       

        /// <summary>
        /// Loss as a percentage of the before-mass, with arguments (before, after); both callers
        /// first rule out a zero before-mass.
        /// </summary>
        private Func<decimal, decimal, decimal> GetMudBlockCont =
            (mb, ma) =>
            {
                return (mb - ma) * 100 / mb;
            };

        private Func<decimal, decimal, decimal> GetAvg =
            (v1, v2) =>
            {
                return (v1 + v2) / 2;
            };

        /// <summary>
        /// Strict comparison: a difference of exactly 0.4 is not over the limit, so the two results
        /// are averaged.
        /// </summary>
        private Func<decimal, decimal, bool> IsOverValue =
            (v1, v2) =>
            {
                return Math.Abs(v1 - v2) > 0.4m;
            };

        private void CheckNull()
        {

        }
    }
}
