/*
 * Holds one cement fineness test record. It stores two Blaine specific-surface readings and their
 * average, two sieve-residue trials with their percentages and average, a correction coefficient
 * and the converted residue. Each value has two properties over the same backing field. The plain
 * properties only store. Most P-prefixed setters also report the change by name through
 * OnPropertyChanged. OnValueChangedCals is keyed on those names: it derives percentages, averages
 * and the converted value and writes each result back through a P-setter. An out-of-tolerance
 * Blaine pair clears the average and puts a message in OverProofInfo, which is passed on to
 * SetMsg, and RefreshData is raised at the end of every recalculation.
 */
using System;

namespace Entry.TestBase.Test04
{
    [Serializable]
    public class Test040101DetailEntry : BaseEntry
    {
        #region 私有字段
        private string _testmethod;         //试验方法:负压筛析  水筛析
        private decimal? _t1;                //时间t
        private decimal? _sssmpl1;           //勃氏试验水泥试样比表面g㎝/g
        private decimal? _sscement1;         //勃氏试验水泥比表面㎝/g

        private decimal? _t2;                //时间t
        private decimal? _sssmpl2;           //勃氏试验水泥试样比表面g㎝/g
        private decimal? _sscement2;         //勃氏试验水泥比表面㎝/g
        private decimal? _sscementAvg;      //勃氏试验水泥比表面的平均值㎝/g


        private decimal? _msmpl1;           //负压筛析试样质量g
        private decimal? _msieveresi1;       //负压筛析筛余物质量g
        private decimal? _cementFine1;      // 水泥筛余____(％)

        private decimal? _msmpl2;           //负压筛析试样质量g
        private decimal? _msieveresi2;       //负压筛析筛余物质量g
        private decimal? _cementFine2;      // 水泥筛余____(％)
        private decimal? _avgCementFine;    //水泥筛余____(％)
        private decimal? _coefCorrect;      //修正系数C

        private decimal? _cementFineConv;   //换算为45µm筛筛余(%)
        /// <summary>
        /// Empty when the last Blaine pair was within tolerance or incomplete; holds AVG_MSG when
        /// the two readings differ by more than 2% of their average.
        /// </summary>
        private string _overProofInfo;

        /// <summary>
        /// The attribute targets the event's compiler-generated backing field, so a deserialized
        /// entry has no SetMsg subscribers until they are attached again; OnValueChangedCals checks
        /// for null before raising it.
        /// </summary>
        [field: NonSerialized]
        public event Test040101EntrySetStr SetMsg;
        #endregion
        
        #region 公共属性

        /// <summary>
        /// The unprefixed properties read and write the same fields as their P-prefixed twins but
        /// raise no change notification and call nothing, so assigning through them never starts a
        /// calculation here.
        /// </summary>
        public string TestMethod
        {
            get { return _testmethod; }
            set { _testmethod = value; }
        }
        public decimal? T1
        {
            get
            {
                return _t1;
            }
            set
            {
                _t1 = value;
            }
        }
        public decimal? SSsmpl1
        {
            get
            {
                return _sssmpl1;
            }
            set
            {
                _sssmpl1 = value;
            }
        }
        public decimal? SScement1
        {
            get
            {
                return _sscement1;
            }
            set
            {
                _sscement1 = value;
            }
        }
        public decimal? T2
        {
            get
            {
                return _t2;
            }
            set
            {
                _t2 = value;
            }
        }
        public decimal? SSsmpl2
        {
            get
            {
                return _sssmpl2;
            }
            set
            {
                _sssmpl2 = value;
            }
        }       
        public decimal? SScement2
        {
            get
            {
                return _sscement2;
            }
            set
            {
                _sscement2 = value;
            }
        }
        public decimal? SScementAvg
        {
            get
            {
                return _sscementAvg;
            }
            set
            {
                _sscementAvg = value;
            }
        }
        public decimal? mSmpl1
        {
            get
            {
                return _msmpl1;
            }
            set
            {
                _msmpl1 = value;
            }
        }
        public decimal? mSieveResi1
        {
            get
            {
                return _msieveresi1;
            }
            set
            {
                _msieveresi1 = value;
            }
        }
        public decimal? CementFine1
        {
            get
            {
                return _cementFine1;
            }
            set
            {
                _cementFine1 = value;
            }
        }
        public decimal? mSmpl2
        {
            get
            {
                return _msmpl2;
            }
            set
            {
                _msmpl2 = value;
            }
        }
        public decimal? mSieveResi2
        {
            get
            {
                return _msieveresi2;
            }
            set
            {
                _msieveresi2 = value;
            }
        }
        public decimal? CementFine2
        {
            get
            {
                return _cementFine2;
            }
            set
            {
                _cementFine2 = value;
            }
        }
        public decimal? AvgCementFine
        {
            get
            {
                return _avgCementFine;
            }
            set
            {
                _avgCementFine = value;
            }
        }
        public decimal? CoefCorrect
        {
            get
            {
                return _coefCorrect;
            }
            set
            {
                _coefCorrect = value;
            }
        }
        public decimal? CementFineConv
        {
            get
            {
                return _cementFineConv;
            }
            set
            {
                _cementFineConv = value;
            }
        }

        /// <summary>
        /// The only work the PTestMethod branch of OnValueChangedCals does is clear OverProofInfo,
        /// so switching method drops a pending over-limit message.
        /// </summary>
        public string PTestMethod
        {
            get { return _testmethod; }
            set
            {
                _testmethod = value;
                OnPropertyChanged("PTestMethod");
            }
        }
        /// <summary>
        /// PT1, PSSsmpl1, PT2 and PSSsmpl2 store without notifying, and no branch of
        /// OnValueChangedCals reads them.
        /// </summary>
        public decimal? PT1
        {
            get
            {
                return _t1;
            }
            set
            {
                _t1 = value;
            }
        }
        public decimal? PSSsmpl1
        {
            get
            {
                return _sssmpl1;
            }
            set
            {
                _sssmpl1 = value;
            }
        }
        /// <summary>
        /// Notifies as "PSScement1", the name that drives the Blaine averaging and tolerance
        /// branch.
        /// </summary>
        public decimal? PSScement1
        {
            get
            {
                return _sscement1;
            }
            set
            {
                _sscement1 = value;
                OnPropertyChanged("PSScement1");
            }
        }
        public decimal? PT2
        {
            get
            {
                return _t2;
            }
            set
            {
                _t2 = value;
            }
        }
        public decimal? PSSsmpl2
        {
            get
            {
                return _sssmpl2;
            }
            set
            {
                _sssmpl2 = value;
            }
        }
        public decimal? PSScement2
        {
            get
            {
                return _sscement2;
            }
            set
            {
                _sscement2 = value;
                OnPropertyChanged("PSScement2");
            }
        }
        /// <summary>
        /// Silent setter: it is written by the Blaine branch, and nothing in OnValueChangedCals
        /// reacts to its name.
        /// </summary>
        public decimal? PSScementAvg
        {
            get
            {
                return _sscementAvg;
            }
            set
            {
                _sscementAvg = value;
            }
        }
        public decimal? PmSmpl1
        {
            get
            {
                return _msmpl1;
            }
            set
            {
                _msmpl1 = value;
                OnPropertyChanged("PmSmpl1");
            }
        }
        public decimal? PmSieveResi1
        {
            get
            {
                return _msieveresi1;
            }
            set
            {
                _msieveresi1 = value;
                OnPropertyChanged("PmSieveResi1");
            }
        }
        /// <summary>
        /// Output of the first sieve branch and input of the averaging branch; its notification
        /// name is what links those two steps.
        /// </summary>
        public decimal? PCementFine1
        {
            get
            {
                return _cementFine1;
            }
            set
            {
                _cementFine1 = value;
                OnPropertyChanged("PCementFine1");
            }
        }
        public decimal? PmSmpl2
        {
            get
            {
                return _msmpl2;
            }
            set
            {
                _msmpl2 = value;
                OnPropertyChanged("PmSmpl2");
            }
        }
        public decimal? PmSieveResi2
        {
            get
            {
                return _msieveresi2;
            }
            set
            {
                _msieveresi2 = value;
                OnPropertyChanged("PmSieveResi2");
            }
        }
        public decimal? PCementFine2
        {
            get
            {
                return _cementFine2;
            }
            set
            {
                _cementFine2 = value;
                OnPropertyChanged("PCementFine2");
            }
        }
        public decimal? PAvgCementFine
        {
            get
            {
                return _avgCementFine;
            }
            set
            {
                _avgCementFine = value;
                OnPropertyChanged("PAvgCementFine");
            }
        }
        /// <summary>
        /// Together with PAvgCementFine this drives PCementFineConv; clearing either clears the
        /// converted value.
        /// </summary>
        public decimal? PCoefCorrect
        {
            get
            {
                return _coefCorrect;
            }
            set
            {
                _coefCorrect = value;
                OnPropertyChanged("PCoefCorrect");
            }
        }
        /// <summary>
        /// Last step of the chain; the setter does not notify, so nothing recomputes from it.
        /// </summary>
        public decimal? PCementFineConv
        {
            get
            {
                return _cementFineConv;
            }
            set
            {
                _cementFineConv = value;
            }
        }

        /// <summary>
        /// The setter calls OnValueChangedCals directly rather than OnPropertyChanged, so each
        /// assignment from the Blaine branch re-enters that method; the nested call runs base
        /// handling, forwards the text to SetMsg and also raises RefreshData.
        /// </summary>
        public string OverProofInfo
        {
            get { return _overProofInfo; }
            set
            {
                _overProofInfo = value;
                OnValueChangedCals("OverProofInfo");
            }
        }

        /// <summary>
        /// Kept out of serialization and raised at the end of every OnValueChangedCals call when a
        /// handler is attached.
        /// </summary>
        [NonSerialized]
        public Test040101EntryRefreshData RefreshData;

        /// <summary>
        /// Kept out of serialization, so it must be assigned again after an entry is deserialized.
        /// </summary>
        [NonSerialized]
        public Test040101EntryShowAvgMessage RefreshMsg;
        #endregion

        #region 值改变
        /// <summary>
        /// Text put into OverProofInfo when the two Blaine readings differ too much.
        /// </summary>
        private const string AVG_MSG = "两个试验结果超差，请重新试验！";


        /// <summary>
        /// Residue percentage = residue mass × 100 / sample mass, e.g. 0.75 g left from 25 g gives
        /// 3; callers exclude a zero sample mass before calling.
        /// </summary>
        Func<decimal, decimal, decimal> GetCementFine = ((sr, ms) => { return sr * 100 / ms; });
        /// <summary>
        /// Product of its two arguments; it is called with the average residue and the correction
        /// coefficient, e.g. 3.0 × 1.10 = 3.300 before RoundNumeric.
        /// </summary>
        Func<decimal, decimal, decimal> GetCementFineConv = ((cc, acf) => { return cc * acf; });
        /// <summary>
        /// Runs base handling first, then only the branches whose name matches; a name no branch
        /// handles still reaches RefreshData at the end.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);
                decimal temp;
                if (propertyName == "PSScement1" || propertyName == "PSScement2")
                {
                    // Cleared before evaluating, so a corrected pair or a missing reading removes
                    // an earlier warning; SetMsg therefore gets the empty text first and, on
                    // failure, AVG_MSG second.
                    OverProofInfo = string.Empty;
                    if (PSScement1 != null && PSScement2 != null)
                    {
                        // Tolerance is 2% of the average: for 350 and 360 the difference 10
                        // exceeds 355 × 0.02 = 7.1, so the average is cleared and the message set;
                        // for 350 and 355 the difference 5 stays under 352.5 × 0.02 = 7.05 and
                        // 352.5 is stored.
                        temp = Math.Abs(PSScement1.Value - PSScement2.Value);
                        decimal? avg = Utlity.DataConvert.RoundNumeric((PSScement1.Value + PSScement2.Value) / 2, 1);
                        // RoundNumeric returns a nullable value; a null result clears the average
                        // without setting a message.
                        if (avg == null)
                        {
                            PSScementAvg = null;
                        }
                        else
                        {
                            if (temp > avg * Convert.ToDecimal(0.02) && avg != null)
                            {
                                PSScementAvg = null;
                                OverProofInfo = AVG_MSG;
                            }
                            else
                            {
                                PSScementAvg = avg;
                            }
                        }
                    }
                    else
                    {
                        // With either reading missing the average is cleared; the message was
                        // already cleared above.
                        PSScementAvg = null;
                    }
                }
                if (propertyName == "PmSieveResi1" || propertyName == "PmSmpl1")
                {
                    // The zero check keeps GetCementFine from dividing by zero; a missing mass or
                    // a zero sample mass clears the percentage instead.
                    if (PmSieveResi1 != null && PmSmpl1 != null && PmSmpl1.Value != 0)
                    {
                        PCementFine1 = Utlity.DataConvert.RoundNumeric(GetCementFine(PmSieveResi1.Value, PmSmpl1.Value), 1);
                    }
                    else
                    {
                        PCementFine1 = null;
                    }
                }
                // Second trial, handled the same way as the first.
                if (propertyName == "PmSieveResi2" || propertyName == "PmSmpl2")
                {
                    if (PmSieveResi2 != null && PmSmpl2 != null && PmSmpl2.Value != 0)
                    {
                        PCementFine2 = Utlity.DataConvert.RoundNumeric(GetCementFine(PmSieveResi2.Value, PmSmpl2.Value), 1);
                    }
                    else
                    {
                        PCementFine2 = null;
                    }
                }
                if (propertyName == "PCementFine1" || propertyName == "PCementFine2")
                {
                    // Both trial percentages are needed; unlike the Blaine pair there is no
                    // tolerance check, e.g. 3.0 and 3.4 give 3.2.
                    if (PCementFine1 != null && PCementFine2 != null)
                    {
                        decimal? avg = Utlity.DataConvert.RoundNumeric((PCementFine1.Value + PCementFine2.Value) / 2, 1);
                        if (avg == null)
                        {
                            PAvgCementFine = null;
                        }
                        else
                        {
                            PAvgCementFine = avg;
                        }
                    }
                    else
                    {
                        PAvgCementFine = null;
                    }
                }
                if (propertyName == "PAvgCementFine" || propertyName == "PCoefCorrect")
                {
                    // The converted value needs both the average and the coefficient; if either is
                    // missing the result is set to null.
                    if (PAvgCementFine != null && PCoefCorrect != null)
                    {
                        PCementFineConv = Utlity.DataConvert.RoundNumeric(GetCementFineConv(PAvgCementFine.Value, PCoefCorrect.Value), 1);
                    }
                    else
                    {
                        PCementFineConv = null;
                    }
                }
                if (propertyName == "PTestMethod")
                {
                    OverProofInfo = string.Empty;
                }

                // This name arrives through the OverProofInfo setter; the current text, including
                // an empty one, is forwarded so a displayed warning can be cleared.
                if (propertyName == "OverProofInfo")
                {
                    if (SetMsg != null)
                    {
                        SetMsg(OverProofInfo);
                    }
                }
                // Runs for every property name, and once more for each nested OverProofInfo call,
                // so handlers can fire several times per user edit.
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                // The error is logged with its stack trace, then rethrown so the caller still sees
                // the failure.
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        #endregion
    }
}
