/*
 * Holds one row of values: DesignStrth, CementDose, three summary values, and three parallel slots
 * each for the Usage…st, wOpti, dMaxDry, Usage…nd, RcAvg and Cv groups. Each value has a plain
 * property that only stores and a P-prefixed property on the same field. Every P-setter except
 * those of wOptiMixProp, dMaxDryMixProp and CvCalc calls OnDetailPropertyChanged, which invokes
 * RefreshData and then CheckNull. No value is derived from another here. The Set… methods route a
 * value through the matching P-setter, so each can be used where an Action<decimal?> is expected.
 */
using Utlity;

namespace Entry.TestBase.Test07
{
    using System;
    using Utlity;

    /// <summary>
    /// 需要进行自动计算的窗体，跳转逻辑自动由类生成
    /// </summary>
    [Serializable]
    public class Test070701DetailEntryD5 : BaseEntry
    {


        #region Fields


        /// <summary>
        /// Row identifiers exposed only through plain properties; changing them raises nothing.
        /// </summary>
        int _testdata5id;
        string _testserialid;
        /// <summary>
        /// Single value backing DesignStrth and PDesignStrth; only the P-setter raises a change.
        /// </summary>
        decimal? _designstrth;
        /// <summary>
        /// The slots numbered 1 to 3 in each group below are stored independently; nothing in this
        /// class combines, compares or validates them.
        /// </summary>
        decimal? _usage1st;
        decimal? _usage2st;
        decimal? _usage3st;
        /// <summary>
        /// Like the Usage…st slots, these are written silently by wOpti1 to wOpti3, or with a
        /// change raised by PwOpti1 to PwOpti3 and SetwOpti1 to SetwOpti3.
        /// </summary>
        decimal? _wopti1;
        decimal? _wopti2;
        decimal? _wopti3;
        /// <summary>
        /// Same three ways in: dMaxDry1 to dMaxDry3 store silently, and PdMaxDry1 to PdMaxDry3 and
        /// their Set… methods raise a change.
        /// </summary>
        decimal? _dmaxdry1;
        decimal? _dmaxdry2;
        decimal? _dmaxdry3;
        /// <summary>
        /// The second Usage group mirrors the first: plain properties store, and the P-properties
        /// and Set… methods raise a change under their own names.
        /// </summary>
        decimal? _usage1nd;
        decimal? _usage2nd;
        decimal? _usage3nd;
        /// <summary>
        /// Written the same way as the groups above; any of the three can be null without affecting
        /// the others.
        /// </summary>
        decimal? _rcavg1;
        decimal? _rcavg2;
        decimal? _rcavg3;
        /// <summary>
        /// Also three independent slots with raising P-setters and matching Set… methods.
        /// </summary>
        decimal? _cv1;
        decimal? _cv2;
        decimal? _cv3;
        /// <summary>
        /// Has a raising P-setter but, unlike the slot groups, no Set… method.
        /// </summary>
        decimal? _cementdose;
        /// <summary>
        /// _woptimixprop, _dmaxdrymixprop and _cvcalc are written by P-setters that raise no
        /// change, so assigning them calls neither RefreshData nor CheckNull.
        /// </summary>
        decimal? _woptimixprop;
        decimal? _dmaxdrymixprop;
        decimal? _cvcalc;
        /// <summary>
        /// Set to true by the constructor and by SetNoNull; within this class nothing assigns
        /// false.
        /// </summary>
        private bool _isNullEntry;
        #endregion

        #region Properties

        /// <summary>
        /// Outside code can read this, but the private setter means it changes only through
        /// SetNoNull.
        /// </summary>
        public bool IsNullEntry
        {
            get { return _isNullEntry; }
            private set { _isNullEntry = value; }
        }

        public int TestData5ID
        {
            get
            {
                return this._testdata5id;
            }
            set
            {
                _testdata5id = value;
            }
        }

        public string TestSerialID
        {
            get
            {
                return this._testserialid;
            }
            set
            {
                _testserialid = value;
            }
        }

        /// <summary>
        /// The plain properties from here through CvCalc read and write the same fields as the
        /// P-prefixed ones below but raise nothing, so loading through them causes no RefreshData
        /// calls.
        /// </summary>
        public decimal? DesignStrth
        {
            get
            {
                return this._designstrth;
            }
            set
            {
                _designstrth = value;
            }
        }

        public decimal? Usage1st
        {
            get
            {
                return this._usage1st;
            }
            set
            {
                _usage1st = value;
            }
        }

        public decimal? Usage2st
        {
            get
            {
                return this._usage2st;
            }
            set
            {
                _usage2st = value;
            }
        }

        public decimal? Usage3st
        {
            get
            {
                return this._usage3st;
            }
            set
            {
                _usage3st = value;
            }
        }

        public decimal? wOpti1
        {
            get
            {
                return this._wopti1;
            }
            set
            {
                _wopti1 = value;
            }
        }

        public decimal? wOpti2
        {
            get
            {
                return this._wopti2;
            }
            set
            {
                _wopti2 = value;
            }
        }

        public decimal? wOpti3
        {
            get
            {
                return this._wopti3;
            }
            set
            {
                _wopti3 = value;
            }
        }

        public decimal? dMaxDry1
        {
            get
            {
                return this._dmaxdry1;
            }
            set
            {
                _dmaxdry1 = value;
            }
        }

        public decimal? dMaxDry2
        {
            get
            {
                return this._dmaxdry2;
            }
            set
            {
                _dmaxdry2 = value;
            }
        }

        public decimal? dMaxDry3
        {
            get
            {
                return this._dmaxdry3;
            }
            set
            {
                _dmaxdry3 = value;
            }
        }

        public decimal? Usage1nd
        {
            get
            {
                return this._usage1nd;
            }
            set
            {
                _usage1nd = value;
            }
        }

        public decimal? Usage2nd
        {
            get
            {
                return this._usage2nd;
            }
            set
            {
                _usage2nd = value;
            }
        }

        public decimal? Usage3nd
        {
            get
            {
                return this._usage3nd;
            }
            set
            {
                _usage3nd = value;
            }
        }

        public decimal? RcAvg1
        {
            get
            {
                return this._rcavg1;
            }
            set
            {
                _rcavg1 = value;
            }
        }

        public decimal? RcAvg2
        {
            get
            {
                return this._rcavg2;
            }
            set
            {
                _rcavg2 = value;
            }
        }

        public decimal? RcAvg3
        {
            get
            {
                return this._rcavg3;
            }
            set
            {
                _rcavg3 = value;
            }
        }

        public decimal? Cv1
        {
            get
            {
                return this._cv1;
            }
            set
            {
                _cv1 = value;
            }
        }

        public decimal? Cv2
        {
            get
            {
                return this._cv2;
            }
            set
            {
                _cv2 = value;
            }
        }

        public decimal? Cv3
        {
            get
            {
                return this._cv3;
            }
            set
            {
                _cv3 = value;
            }
        }

        public decimal? CementDose
        {
            get
            {
                return this._cementdose;
            }
            set
            {
                _cementdose = value;
            }
        }

        public decimal? wOptiMixProp
        {
            get
            {
                return this._woptimixprop;
            }
            set
            {
                _woptimixprop = value;
            }
        }

        public decimal? dMaxDryMixProp
        {
            get
            {
                return this._dmaxdrymixprop;
            }
            set
            {
                _dmaxdrymixprop = value;
            }
        }

        public decimal? CvCalc
        {
            get
            {
                return this._cvcalc;
            }
            set
            {
                _cvcalc = value;
            }
        }

        /// <summary>
        /// The P-prefixed properties carry IgnorePropertyAttribute and share fields with the plain
        /// ones; each raising setter stores first and then calls OnDetailPropertyChanged with its
        /// own name.
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? PDesignStrth
        {
            get { return _designstrth; }
            set
            {

                _designstrth = value;
                OnDetailPropertyChanged("PDesignStrth");
            }
        }

        [IgnorePropertyAttribute]
        public decimal? PUsage1st
        {
            get { return _usage1st; }
            set
            {

                _usage1st = value;
                OnDetailPropertyChanged("PUsage1st");
            }
        }

        /// <summary>
        /// Forwards to PUsage1st, so the call raises the same change as assigning the property;
        /// each later Set… method does the same for its own P-property.
        /// </summary>
        public void SetUsage1st(decimal? value)
        {

            PUsage1st = value;

        }

        [IgnorePropertyAttribute]
        public decimal? PUsage2st
        {
            get { return _usage2st; }
            set
            {

                _usage2st = value;
                OnDetailPropertyChanged("PUsage2st");
            }
        }

        public void SetUsage2st(decimal? value)
        {

            PUsage2st = value;

        }

        [IgnorePropertyAttribute]
        public decimal? PUsage3st
        {
            get { return _usage3st; }
            set
            {

                _usage3st = value;
                OnDetailPropertyChanged("PUsage3st");
            }
        }

        public void SetUsage3st(decimal? value)
        {

            PUsage3st = value;

        }

        [IgnorePropertyAttribute]
        public decimal? PwOpti1
        {
            get { return _wopti1; }
            set
            {

                _wopti1 = value;
                OnDetailPropertyChanged("PwOpti1");
            }
        }

        public void SetwOpti1(decimal? value)
        {

            PwOpti1 = value;

        }

        [IgnorePropertyAttribute]
        public decimal? PwOpti2
        {
            get { return _wopti2; }
            set
            {

                _wopti2 = value;
                OnDetailPropertyChanged("PwOpti2");
            }
        }

        public void SetwOpti2(decimal? value)
        {

            PwOpti2 = value;

        }

        [IgnorePropertyAttribute]
        public decimal? PwOpti3
        {
            get { return _wopti3; }
            set
            {

                _wopti3 = value;
                OnDetailPropertyChanged("PwOpti3");
            }
        }

        public void SetwOpti3(decimal? value)
        {

            PwOpti3 = value;

        }

        [IgnorePropertyAttribute]
        public decimal? PdMaxDry1
        {
            get { return _dmaxdry1; }
            set
            {

                _dmaxdry1 = value;
                OnDetailPropertyChanged("PdMaxDry1");
            }
        }

        public void SetdMaxDry1(decimal? value)
        {

            PdMaxDry1 = value;

        }

        [IgnorePropertyAttribute]
        public decimal? PdMaxDry2
        {
            get { return _dmaxdry2; }
            set
            {

                _dmaxdry2 = value;
                OnDetailPropertyChanged("PdMaxDry2");
            }
        }

        public void SetdMaxDry2(decimal? value)
        {

            PdMaxDry2 = value;

        }

        [IgnorePropertyAttribute]
        public decimal? PdMaxDry3
        {
            get { return _dmaxdry3; }
            set
            {

                _dmaxdry3 = value;
                OnDetailPropertyChanged("PdMaxDry3");
            }
        }

        public void SetdMaxDry3(decimal? value)
        {

            PdMaxDry3 = value;

        }

        [IgnorePropertyAttribute]
        public decimal? PUsage1nd
        {
            get { return _usage1nd; }
            set
            {

                _usage1nd = value;
                OnDetailPropertyChanged("PUsage1nd");
            }
        }

        public void SetUsage1nd(decimal? value)
        {

            PUsage1nd = value;

        }

        [IgnorePropertyAttribute]
        public decimal? PUsage2nd
        {
            get { return _usage2nd; }
            set
            {

                _usage2nd = value;
                OnDetailPropertyChanged("PUsage2nd");
            }
        }

        public void SetUsage2nd(decimal? value)
        {

            PUsage2nd = value;

        }

        [IgnorePropertyAttribute]
        public decimal? PUsage3nd
        {
            get { return _usage3nd; }
            set
            {

                _usage3nd = value;
                OnDetailPropertyChanged("PUsage3nd");
            }
        }

        public void SetUsage3nd(decimal? value)
        {

            PUsage3nd = value;

        }

        [IgnorePropertyAttribute]
        public decimal? PRcAvg1
        {
            get { return _rcavg1; }
            set
            {

                _rcavg1 = value;
                OnDetailPropertyChanged("PRcAvg1");
            }
        }

        /// <summary>
        /// E.g. SetRcAvg1(12.5m) stores 12.5 in _rcavg1 through PRcAvg1, then calls
        /// OnDetailPropertyChanged("PRcAvg1"), which invokes RefreshData if it is set.
        /// </summary>
        public void SetRcAvg1(decimal? value)
        {

            PRcAvg1 = value;

        }

        [IgnorePropertyAttribute]
        public decimal? PRcAvg2
        {
            get { return _rcavg2; }
            set
            {

                _rcavg2 = value;
                OnDetailPropertyChanged("PRcAvg2");
            }
        }

        public void SetRcAvg2(decimal? value)
        {

            PRcAvg2 = value;

        }

        [IgnorePropertyAttribute]
        public decimal? PRcAvg3
        {
            get { return _rcavg3; }
            set
            {

                _rcavg3 = value;
                OnDetailPropertyChanged("PRcAvg3");
            }
        }

        public void SetRcAvg3(decimal? value)
        {

            PRcAvg3 = value;

        }

        [IgnorePropertyAttribute]
        public decimal? PCv1
        {
            get { return _cv1; }
            set
            {

                _cv1 = value;
                OnDetailPropertyChanged("PCv1");
            }
        }

        public void SetCv1(decimal? value)
        {

            PCv1 = value;

        }

        [IgnorePropertyAttribute]
        public decimal? PCv2
        {
            get { return _cv2; }
            set
            {

                _cv2 = value;
                OnDetailPropertyChanged("PCv2");
            }
        }

        public void SetCv2(decimal? value)
        {

            PCv2 = value;

        }

        [IgnorePropertyAttribute]
        public decimal? PCv3
        {
            get { return _cv3; }
            set
            {

                _cv3 = value;
                OnDetailPropertyChanged("PCv3");
            }
        }

        public void SetCv3(decimal? value)
        {

            PCv3 = value;

        }

        /// <summary>
        /// Raises a change like the slot setters, though nothing here depends on the cement dose.
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? PCementDose
        {
            get { return _cementdose; }
            set
            {

                _cementdose = value;
                OnDetailPropertyChanged("PCementDose");
            }
        }

        /// <summary>
        /// Stores without a change notification, unlike the P-setters above.
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? PwOptiMixProp
        {
            get { return _woptimixprop; }
            set
            {

                _woptimixprop = value;
            }
        }

        [IgnorePropertyAttribute]
        public decimal? PdMaxDryMixProp
        {
            get { return _dmaxdrymixprop; }
            set
            {

                _dmaxdrymixprop = value;
            }
        }

        /// <summary>
        /// Also silent; with the two above, these are the only P-setters that skip
        /// OnDetailPropertyChanged.
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? PCvCalc
        {
            get { return _cvcalc; }
            set
            {

                _cvcalc = value;
            }
        }


        #endregion Properties

        #region Custom Methods

        /// <summary>
        /// A new entry starts marked empty.
        /// </summary>
        public Test070701DetailEntryD5()
        {
            IsNullEntry = true;
        }

        #endregion Custom Methods
        /// <summary>
        /// Excluded from serialization, so a deserialized entry starts with no handler attached.
        /// </summary>
        [NonSerialized]
        public Action RefreshMsg;

        #region eventHandle
        /// <summary>
        /// The name passed in selects nothing; every raising setter gets the same response.
        /// </summary>
        void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                // Skipped when no handler is attached, so values set before one is wired up are
                // only stored.
                if (RefreshData != null)
                {
                    RefreshData();
                }

                CheckNull();
            }
            catch (Exception e)
            {
                // Logs the message and stack trace, then rethrows, so an exception from a
                // RefreshData handler surfaces from the property setter that triggered it.
                LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }

        private void CheckNull()
        {
           
        }

        /// <summary>
        /// Sets the flag to true, the same value the constructor gives.
        /// </summary>
        public void SetNoNull()
        {
            IsNullEntry = true;
        }
        #endregion Event handle
    }
}
