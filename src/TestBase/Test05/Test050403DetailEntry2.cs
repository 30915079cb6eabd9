/*
 * Defines test detail entities that derive their specimen age and compressive strengths from
 * entered values. Test050403DetailEntry2 does all of its own work in OnValueChangedCals. It gets
 * the age from two date strings and each strength from its load, a size-dependent divisor and a
 * factor. It then screens the three strengths into an average. Test050103DetailEntry and
 * Test050101DetailEntry recompute Age from their DateTime fields when a date is set, and hand
 * strength work to an assigned Calcs delegate whenever a load changes outside read mode.
 * TestProjPos050101Entry is a plain holder that pairs a specimen group id with a project position
 * and a read-only flag.
 */
using System;
using System.Xml.Serialization;
using Utlity;

namespace Entry.TestBase.Test05
{
    /// <summary>
    ///测试细节实体
    /// </summary>
    [Serializable]
    public class Test050403DetailEntry2 : BaseEntry
    {
        /// <summary>
        /// Size text. OnValueChangedCals recognises only the exact strings 100×100×100, 150×150×150
        /// and 200×200×200, written with the × sign. Any other non-null value makes every strength
        /// null.
        /// </summary>
        private String _specsizecmpr;
        /// <summary>
        /// Stored only. Its setter triggers OnValueChangedCals, but no branch there reads this
        /// value.
        /// </summary>
        private Decimal? _concretedesignstrth;

        /// <summary>
        /// Filled by OnValueChangedCals with the whole days between the test and form dates, or
        /// null when either date is missing or empty.
        /// </summary>
        private Decimal? _age;//龄期(d)

        //抗压龄期1
        private Decimal? _limitload1;
        private Decimal? _cmprstrth1;

        //抗压龄期2
        private Decimal? _limitload2;
        private Decimal? _cmprstrth2;

        //抗压龄期3
        private Decimal? _limitload3;
        private Decimal? _cmprstrth3;

        /// <summary>
        /// Result of GetAvgCmprStrth over the three strengths. It is null when the 15 percent
        /// spread check rejects the group or when no strength is present.
        /// </summary>
        private Decimal? _avgcmprstrth;
        
        /// <summary>
        /// Dates are kept as text. OnValueChangedCals parses them with Convert.ToDateTime, so a
        /// non-empty string that cannot be parsed throws FormatException during the age
        /// calculation.
        /// </summary>
        private String _spectestdate;
        private String _formdate;

        public String SpecSizeCmpr
        {
            get { return _specsizecmpr; }
            // Unlike most setters here, this one calls OnValueChangedCals directly, so changing
            // the size recomputes all three strengths and the average at once.
            set { _specsizecmpr = value; this.OnValueChangedCals("SpecSizeCmpr"); }
        }
            public Decimal? ConcreteDesignStrth
        {
            get { return _concretedesignstrth; }
            set { _concretedesignstrth = value; this.OnValueChangedCals("ConcreteDesignStrth"); }
        }

        /// <summary>
        /// From here on the setters raise OnPropertyChanged instead of calling OnValueChangedCals.
        /// </summary>
        public String SpecTestDate
        {
            get { return _spectestdate; }
            set { _spectestdate = value; this.OnPropertyChanged("SpecTestDate"); }
        }
        public String FormDate
        {
            get { return _formdate; }
            set { _formdate = value; this.OnPropertyChanged("FormDate"); }
        }
        public Decimal? Age
        {
            get { return _age; }
            set { _age = value; this.OnPropertyChanged("Age"); }
        }

        public Decimal? LimitLoad1
        {
            get { return _limitload1; }
            set { _limitload1 = value; this.OnPropertyChanged("LimitLoad1"); }
        }
        public Decimal? CmprStrth1
        {
            get { return _cmprstrth1; }
            set { _cmprstrth1 = value; this.OnPropertyChanged("CmprStrth1"); }
        }

        public Decimal? LimitLoad2
        {
            get { return _limitload2; }
            set { _limitload2 = value; this.OnPropertyChanged("LimitLoad2"); }
        }
        public Decimal? CmprStrth2
        {
            get { return _cmprstrth2; }
            set { _cmprstrth2 = value; this.OnPropertyChanged("CmprStrth2"); }
        }
        public Decimal? LimitLoad3
        {
            get { return _limitload3; }
            set { _limitload3 = value; this.OnPropertyChanged("LimitLoad3"); }
        }
        public Decimal? CmprStrth3
        {
            get { return _cmprstrth3; }
            set { _cmprstrth3 = value; this.OnPropertyChanged("CmprStrth3"); }
        }

        public Decimal? AvgCmprStrth
        {
            get { return _avgcmprstrth; }
            set { _avgcmprstrth = value; this.OnPropertyChanged("AvgCmprStrth"); }
        }


        /// <summary>
        /// Plain counters that start at 0 and raise no change notification.
        /// </summary>
        private int _upload=0;
        private int _download = 0;
        public int Upload { get { return _upload; } set { _upload = value; } }
            
        public int Download { get { return _download; } set { _download = value; } }
       
        /// <summary>
        /// Runs the base handling first, then recomputes derived values according to the property
        /// name. Within this class only the SpecSizeCmpr and ConcreteDesignStrth setters call it
        /// directly, so the other names reach it only through other callers. It writes Age, the
        /// strengths and AvgCmprStrth through their properties, so each write raises
        /// OnPropertyChanged.
        /// </summary>
        public override void OnValueChangedCals(String propertyName)
        {
            base.OnValueChangedCals(propertyName);

            if (propertyName == "SpecTestDate" 
                || propertyName == "FormDate")
            {

                // Both strings must be non-null and non-empty, otherwise Age is cleared. Example:
                // a test date 28 days after the form date gives 28. TimeSpan.Days truncates, so a
                // partial day of difference is dropped.
                if (SpecTestDate != null && FormDate != null
                    && SpecTestDate != String.Empty && FormDate != String.Empty)
                {
                    Age = Convert.ToDateTime(SpecTestDate).Subtract(Convert.ToDateTime(FormDate)).Days;
                }
                else
                {
                    Age = null; 
                }
            }

            if (propertyName == "LimitLoad1" 
                || propertyName == "LimitLoad2" 
                || propertyName == "LimitLoad3" 
                || propertyName =="SpecSizeCmpr")
            {
                // ss is the side length squared for the recognised size (150×150 = 22500) and
                // yasuijiaozheng is the size factor. Both stay null for an unrecognised size
                // string.
                Decimal? ss= null;
                Decimal? yasuijiaozheng=null;

                if (SpecSizeCmpr != null)
                {
                    if ( SpecSizeCmpr== "100×100×100")
                    {
                        ss = Convert.ToDecimal(10000.0);
                        yasuijiaozheng = Convert.ToDecimal(0.95);
                    }
                    else if ( SpecSizeCmpr== "150×150×150")
                    {
                        ss = Convert.ToDecimal(22500.0);
                        yasuijiaozheng = 1;
                    }
                    else if ( SpecSizeCmpr== "200×200×200")
                    {
                        ss = Convert.ToDecimal(40000.0);
                        yasuijiaozheng = Convert.ToDecimal(1.05);
                    }

                    // Strength is load × 1000 × factor / ss, passed to DataConvert.RoundNumeric
                    // with 1 as the digits argument. Example for 150×150×150: a load of 450 gives
                    // 450×1000×1/22500 = 20.0. For 100×100×100, a load of 300 gives
                    // 300×1000×0.95/10000 = 28.5. A null load or an unknown size gives null.
                    if (LimitLoad1 != null && ss != null)
                    {
                        CmprStrth1 = DataConvert.RoundNumeric((decimal)(LimitLoad1 *1000*yasuijiaozheng/ss),1);
                    }
                    else
                    {
                        CmprStrth1 = null;
                    }

                    if (LimitLoad2 != null && ss != null)
                    {
                        CmprStrth2 = DataConvert.RoundNumeric((decimal)(LimitLoad2 *1000*yasuijiaozheng/ss),1);
                    }
                    else
                    {
                        CmprStrth2 = null;
                    }

                    if (LimitLoad3 != null && ss != null)
                    {
                        CmprStrth3 = DataConvert.RoundNumeric((decimal)(LimitLoad3 *1000*yasuijiaozheng/ss),1);
                    }
                    else
                    {
                        CmprStrth3 = null;
                    }
                    // The average is rebuilt from all three strengths on every pass, even when
                    // only one load changed. With an unknown size all three strengths are null, so
                    // the average is null too.
                    AvgCmprStrth = GetAvgCmprStrth(CmprStrth1, CmprStrth2, CmprStrth3, 2) ;
                }
                else
                {
                    // A null size clears every strength and the average, whatever the loads hold.
                    CmprStrth1 = null;
                    CmprStrth2 = null;
                    CmprStrth3 = null;
                    AvgCmprStrth = null;
                }


            }

   
        }

        /// <summary>
        /// With all three values present, it sorts them into min, middle and max and measures each
        /// neighbour's gap from the middle. If both gaps exceed 15 percent of the middle, the
        /// result is null. If neither does, the mean is rounded with len digits. If only one does,
        /// the middle value is returned unrounded. With any value missing, it averages the present
        /// ones at 2 digits and ignores len. The parameters are value copies, so the swaps leave
        /// the caller's values untouched.
        /// </summary>
        public Decimal? GetAvgCmprStrth(Decimal? exp1, Decimal? exp2, Decimal? exp3, int len)
        {
            Decimal? ret = null;
            Decimal? temp = null;

            if (exp1 != null && exp2 != null && exp3 != null)
            {
                //从小到大排序
                if ((exp1 > exp2) && (exp1 != null) && (exp2 != null))
                {
                    temp = exp1;
                    exp1 = exp2;
                    exp2 = temp;
                }

                if ((exp2 > exp3) && (exp2 != null) && (exp3 != null))
                {
                    temp = exp2;
                    exp2 = exp3;
                    exp3 = temp;
                }

                if ((exp1 > exp2) && (exp1 != null) && (exp2 != null))
                {
                    temp = exp1;
                    exp1 = exp2;
                    exp2 = temp;
                }

                //两者与中间值相比都超过15%的做无效处理
                Decimal? d1 = Math.Abs((decimal)(exp1 - exp2));
                Decimal? d2 = Math.Abs((decimal)(exp2 - exp3));

                // Example with 20, 25, 30: the limit is 25 × 0.15 = 3.75 and both gaps are 5, so
                // the group gives null. With 24, 25, 26 both gaps are 1 and the mean of 25 is
                // returned. With 20, 25, 26 only the lower gap exceeds the limit, so 25 is
                // returned. A gap exactly equal to the limit counts as within it.
                if ((d1 > exp2 * 0.15M) && (d2 > exp2 * 0.15M))
                {
                    ret = null;
                }
                else if ((d1 <= exp2 * 0.15M)
                    && (d2 <= exp2 * 0.15M))
                {
                    //2者都没超过,计算平均值
                    ret = GetAvg(exp1, exp2,exp3, len);
                }
                else
                {
                    //取中间值
                    ret = exp2;
                }
            }
            else
            {
                ret = GetAvg(exp1, exp2,exp3, 2);
            }
            return ret;
        }

        /// <summary>
        /// Adds whichever of the three values are non-null, divides by how many there are, and
        /// rounds with len digits. With all three null it returns null. Example: 10, null, 14 gives
        /// 12.
        /// </summary>
        private Decimal? GetAvg(Decimal? exp1, Decimal? exp2, Decimal? exp3, int len)
        {
            Decimal? ret = null;
           
            if (exp1 != null && exp2 != null && exp3 != null)
            {
                ret = DataConvert.RoundNumeric((decimal)((exp1 + exp2 + exp3) / 3), len);
            }
            else if (exp1 == null && exp2 != null && exp3 != null)
            {
                ret = DataConvert.RoundNumeric((decimal)((exp2 + exp3) / 2), len);
            }
            else if (exp1 != null && exp2 == null && exp3 != null)
            {
                ret = DataConvert.RoundNumeric((decimal)((exp1 + exp3) / 2), len);
            }
            else if (exp1 != null && exp2 != null && exp3 == null)
            {
                ret = DataConvert.RoundNumeric((decimal)((exp1 + exp2) / 2), len);

            }
            else if (exp1 != null && exp2 == null && exp3 == null)
            {
                ret = DataConvert.RoundNumeric((decimal)(exp1), len);
            }
            else if (exp1 == null && exp2 != null && exp3 == null)
            {
                ret = DataConvert.RoundNumeric((decimal)(exp2), len);
            }
            else if (exp1 == null && exp2 == null && exp3 != null)
            {
                ret = DataConvert.RoundNumeric((decimal)(exp3), len);
            }

            return ret;
        }
    }

    /// <summary>
    ///测试细节实体
    /// </summary>
    [Serializable]
    public class Test050103DetailEntry : BaseEntry
    {
        /// <summary>
        /// Handler that MyCmprStrthCalcs invokes with this entry after a load changes. It must be
        /// assigned before any LimitLoad setter runs outside read mode, because invoking a null
        /// delegate throws NullReferenceException.
        /// </summary>
        public MyCalc Calcs;
        public delegate void MyCalc(Test050103DetailEntry entry);

       

        private bool isInRead=false;
        /// <summary>
        /// Set it to true while filling the entry in bulk, so the LimitLoad setters skip
        /// MyCmprStrthCalcs. The date setters of this class do not check it.
        /// </summary>
        public bool IsInRead { get; set; }

        private int? _specgroupcode;
        private String _projpos;
        private DateTime? _formdate;
        private DateTime? _spectestdate;
        /// <summary>
        /// Day count written by MyAgeCalcs. The Age setter triggers nothing, so a value set
        /// directly stays until a date changes.
        /// </summary>
        private int? _age;

        private Decimal? _limitload1;
        private Decimal? _cmprstrth1;

        private Decimal? _limitload2;
        private Decimal? _cmprstrth2;

        private Decimal? _limitload3;
        private Decimal? _cmprstrth3;

        private Decimal? _limitload4;
        private Decimal? _cmprstrth4;

        private Decimal? _limitload5;
        private Decimal? _cmprstrth5;

        private Decimal? _limitload6;
        private Decimal? _cmprstrth6;

        /// <summary>
        /// These result fields have plain setters. Nothing in this class computes them or reacts
        /// when they change.
        /// </summary>
        private Decimal? _avgcmprstrth;
        private String _avgcmprstrthprop;
        private Decimal? _pctofdesignstrth;

        public int? SpecGroupCode
        {
            get { return _specgroupcode; }
            set { _specgroupcode = value; }
        }

        public String ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; }
        }

        public DateTime? FormDate
        {
            get { return _formdate; }
            set
            {
                _formdate = value;
                // Every date change recalculates Age, even before the other date is set. A null
                // date clears Age.
                MyAgeCalcs();
            }
        }
        public DateTime? SpecTestDate
        {
            get { return _spectestdate; }
            set
            {
                _spectestdate = value;
                MyAgeCalcs();
            }
        }
        public int? Age
        {
            get { return _age; }
            set { _age = value; }
        }

        public Decimal? LimitLoad1
        {
            get { return _limitload1; }
            set
            {
                _limitload1 = value;
                // Each LimitLoad setter calls the handler separately, so assigning all six loads
                // outside read mode invokes Calcs six times.
                if (!IsInRead)
                {
                    this.MyCmprStrthCalcs();
                }
            }
        }
        public Decimal? CmprStrth1
        {
            get { return _cmprstrth1; }
            set { _cmprstrth1 = value; }
        }

        public Decimal? LimitLoad2
        {
            get { return _limitload2; }
            set
            {
                _limitload2 = value;
                if (!IsInRead)
                {
                    this.MyCmprStrthCalcs();
                }
            }
        }
        public Decimal? CmprStrth2
        {
            get { return _cmprstrth2; }
            set { _cmprstrth2 = value; }
        }
        public Decimal? LimitLoad3
        {
            get { return _limitload3; }
            set
            {
                _limitload3 = value;
                if (!IsInRead)
                {
                    this.MyCmprStrthCalcs();
                }
            }
        }
        public Decimal? CmprStrth3
        {
            get { return _cmprstrth3; }
            set { _cmprstrth3 = value; }
        }

        public Decimal? LimitLoad4
        {
            get { return _limitload4; }
            set
            {
                _limitload4 = value;
                if (!IsInRead)
                {
                    this.MyCmprStrthCalcs();
                }
            }
        }
        public Decimal? CmprStrth4
        {
            get { return _cmprstrth4; }
            set { _cmprstrth4 = value; }
        }

        public Decimal? LimitLoad5
        {
            get { return _limitload5; }
            set
            {
                _limitload5 = value;
                if (!IsInRead)
                {
                    this.MyCmprStrthCalcs();
                }
            }
        }
        public Decimal? CmprStrth5
        {
            get { return _cmprstrth5; }
            set { _cmprstrth5 = value; }
        }

        public Decimal? LimitLoad6
        {
            get { return _limitload6; }
            set
            {
                _limitload6 = value;
                if (!IsInRead)
                {
                    this.MyCmprStrthCalcs();
                }
            }
        }
        public Decimal? CmprStrth6
        {
            get { return _cmprstrth6; }
            set { _cmprstrth6 = value; }
        }

        public Decimal? AvgCmprStrth
        {
            get { return _avgcmprstrth; }
            set { _avgcmprstrth = value; }
        }
        public String AvgCmprStrthProp
        {
            get { return _avgcmprstrthprop; }
            set { _avgcmprstrthprop = value; }
        }
        public Decimal? PctOfDesignStrth
        {
            get { return _pctofdesignstrth; }
            set { _pctofdesignstrth = value; }
        }

        /// <summary>
        /// Writes _age directly, without change notification. Example: a test date 28 days after
        /// the form date gives 28. A test date earlier than the form date gives a negative age. A
        /// span outside the signed 16-bit range of -32768 to 32767 days gives null.
        /// </summary>
        private void MyAgeCalcs()
        {
            if (isInRead)
            {
                return;
            }

            if (this._spectestdate != null && this._formdate != null)
            {
                TimeSpan ts = (DateTime)(this._spectestdate) - (DateTime)(this._formdate);
                if (ts.Days > 32767 || ts.Days < -32768)
                {
                    this._age = null;
                }
                else
                {
                    this._age = ts.Days;
                }
            }
            else
            {
                this._age = null;
            }
        }

        /// <summary>
        /// Reached only from the LimitLoad setters. It passes the whole entry to Calcs, which reads
        /// and fills whatever fields it needs.
        /// </summary>
        private void MyCmprStrthCalcs()
        {
            if (isInRead)
            {
                return;
            }

            Calcs(this);
        }
    }
    [Serializable]
    public class Test050101DetailEntry : BaseEntry
    {
        /// <summary>
        /// Same delegate pattern as in Test050103DetailEntry. MyCmprStrthCalcs hands this entry to
        /// Calcs, so Calcs must be non-null by the time a load is set outside read mode.
        /// </summary>
        public MyCalc Calcs;
        public delegate void MyCalc(Test050101DetailEntry entry);

        private bool isInRead=false;
        /// <summary>
        /// Unlike in Test050103DetailEntry, the date setters here check this flag too. While it is
        /// true, setting dates or loads triggers neither the Age calculation nor Calcs.
        /// </summary>
        public bool IsInRead { get; set; }

        private int? _specgroupid;
        private String _projpos;
        private DateTime? _formdate;
        private DateTime? _spectestdate;
        private int? _age;
        /// <summary>
        /// Slump is stored only and takes no part in any calculation in this class.
        /// </summary>
        private Decimal? _slump;
        private Decimal? _limitload1;
        private Decimal? _cmprstrth1;
        private Decimal? _limitload2;
        private Decimal? _cmprstrth2;
        private Decimal? _limitload3;
        private Decimal? _cmprstrth3;
        private Decimal? _avgcmprstrth;
        private String _avgcmprstrthprop;
        private Decimal? _pctofdesignstrth;

        public int? SpecGroupID
        {
            get { return _specgroupid; }
            set { _specgroupid = value; }
        }

        public String ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; }
        }

        public DateTime? FormDate
        {
            get { return _formdate; }
            set
            {
                _formdate = value;
                // Outside read mode, each date change recomputes Age from both dates. During a
                // bulk read, Age keeps whatever value was assigned to it.
                if (!IsInRead)
                {
                    this.MyAgeCalcs();
                }
            }
        }
        public DateTime? SpecTestDate
        {
            get { return _spectestdate; }
            set
            {
                _spectestdate = value;
                if (!IsInRead)
                {
                    this.MyAgeCalcs();
                }
            }
        }
        public int? Age
        {
            get { return _age; }
            set { _age = value; }
        }
        public Decimal? Slump
        {
            get { return _slump; }
            set { _slump = value; }
        }

        public Decimal? LimitLoad1
        {
            get { return _limitload1; }
            set
            {
                _limitload1 = value;
                // Every load change outside read mode triggers the handler, so setting all three
                // loads invokes Calcs three times.
                if (!IsInRead)
                {
                    this.MyCmprStrthCalcs();
                }
            }
        }
        public Decimal? CmprStrth1
        {
            get { return _cmprstrth1; }
            set { _cmprstrth1 = value; }
        }
        public Decimal? LimitLoad2
        {
            get { return _limitload2; }
            set
            {
                _limitload2 = value;
                if (!IsInRead)
                {
                    this.MyCmprStrthCalcs();
                }
            }
        }
        public Decimal? CmprStrth2
        {
            get { return _cmprstrth2; }
            set { _cmprstrth2 = value; }
        }
        public Decimal? LimitLoad3
        {
            get { return _limitload3; }
            set
            {
                _limitload3 = value;
                if (!IsInRead)
                {
                    this.MyCmprStrthCalcs();
                }
            }
        }
        public Decimal? CmprStrth3
        {
            get { return _cmprstrth3; }
            set { _cmprstrth3 = value; }
        }

        public Decimal? AvgCmprStrth
        {
            get { return _avgcmprstrth; }
            set { _avgcmprstrth = value; }
        }
        public String AvgCmprStrthProp
        {
            get { return _avgcmprstrthprop; }
            set { _avgcmprstrthprop = value; }
        }
        public Decimal? PctOfDesignStrth
        {
            get { return _pctofdesignstrth; }
            set { _pctofdesignstrth = value; }
        }

        /// <summary>
        /// Uses the same day-difference rule and 16-bit range limit as Test050103DetailEntry. The
        /// result goes to _age without notification.
        /// </summary>
        private void MyAgeCalcs()
        {
            if (isInRead)
            {
                return;
            }

            if (this._spectestdate != null && this._formdate != null)
            {
                TimeSpan ts = (DateTime)(this._spectestdate) - (DateTime)(this._formdate);
                if (ts.Days > 32767 || ts.Days < -32768)
                {
                    this._age = null;
                }
                else
                {
                    this._age = ts.Days;
                }
            }
            else
            {
                this._age = null;
            }
        }

        /// <summary>
        /// Called only from the LimitLoad setters. It forwards this entry to the Calcs handler.
        /// </summary>
        private void MyCmprStrthCalcs()
        {
            if (isInRead)
            {
                return;
            }

            Calcs(this);
        }
    }

    /// <summary>
    /// Plain holder with no base class, serialization attribute or change notification.
    /// </summary>
    public class TestProjPos050101Entry
    {
        private int? _specgroupid;
        private String _projpos;
        /// <summary>
        /// A separate text field. Nothing here keeps it in step with SpecGroupID, so callers must
        /// set both.
        /// </summary>
        private String _specgroupidstr;
        
        /// <summary>
        /// Only stored and returned here. No setter in this class checks it before accepting a
        /// change.
        /// </summary>
        private bool _isreadonly;

        public int? SpecGroupID
        {
            get { return _specgroupid; }
            set { _specgroupid = value; }
        }

        public String ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; }
        }
        public String SpecGroupIDStr
        {
            get { return _specgroupidstr; }
            set { _specgroupidstr = value; }
        }

        public bool IsReadOnly
        {
            get
            {
                return _isreadonly;
            }
            set
            {
                _isreadonly = value;
            }
        }
    }

}
