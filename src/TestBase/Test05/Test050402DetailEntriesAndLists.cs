/*
 * Defines serializable entities for one test sheet: two container entries that each hold a list of
 * Test050402DetailList_2 rows and a list of Test050402DetailList_4 rows, and four row types whose
 * setters mostly report changes by name through BaseEntry. Two row types override
 * OnValueChangedCals to derive values from a changed property name. Test050402DetailList_1
 * converts a strength at a given age into a 28-day figure and raises its chart event.
 * Test050402DetailList_3 derives age from two date strings and turns three limit loads into
 * strengths, a screened average and a percentage of design strength. Event delegates are marked
 * NonSerialized, so handlers are not carried through serialization.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 查询表实体
    /// </summary>
    [Serializable]
    public class Test050402DetailEntry_6 : BaseEntry
    {
        /// <summary>
        /// The list starts null and the setter stores the given reference as is, so the caller and
        /// this entry share the same list.
        /// </summary>
        private List<Test050402DetailList_2> detailList2;
        public List<Test050402DetailList_2> DetailList2
        {
            set
            {
                detailList2 = value;
            }
            get
            {
                return detailList2;
            }
        }
        private List<Test050402DetailList_4> detailList4;
        public List<Test050402DetailList_4> DetailList4
        {
            set
            {
                detailList4 = value;
            }
            get
            {
                return detailList4;
            }
        }
    }

    /// <summary>
    /// Same shape as Test050402DetailEntry_6: a pair of list references with no notifications or
    /// derived values.
    /// </summary>
    [Serializable]
    public class Test050402DetailEntry_7 : BaseEntry
    {
        private List<Test050402DetailList_2> detailList2;
        public List<Test050402DetailList_2> DetailList2
        {
            set
            {
                detailList2 = value;
            }
            get
            {
                return detailList2;
            }
        }
        private List<Test050402DetailList_4> detailList4;
        public List<Test050402DetailList_4> DetailList4
        {
            set
            {
                detailList4 = value;
            }
            get
            {
                return detailList4;
            }
        }
    }

    [Serializable]
    public class Test050402DetailList_1 : BaseEntry
    {
        /// <summary>
        /// After deserialization this field is null, so subscribers have to add themselves again;
        /// the null check before invoking it covers that case as well as having no subscribers.
        /// </summary>
        [NonSerialized]
        private Test050402DetailSetChart setChart;
        /// <summary>
        /// Custom add and remove accessors let the event wrap the non-serialized field, which
        /// OnValueChangedCals invokes directly.
        /// </summary>
        public event Test050402DetailSetChart SetChart
        {
            add { setChart += value; }
            remove { setChart -= value; }
        }
        private int? _linecode;
        public int? LineCode
        {
            get { return _linecode; }
            set
            {
                _linecode = value;
                this.OnPropertyChanged("LineCode");
            }
        }

        private decimal? _cement;
        /// <summary>
        /// 水泥
        /// </summary>	
        public decimal? Cement
        {
            get { return _cement; }
            set
            {
                _cement = value;
                this.OnPropertyChanged("Cement");
            }
        }

        private decimal? _water;
        /// <summary>
        /// 水
        /// </summary>	
        public decimal? Water
        {
            get { return _water; }
            set
            {
                _water = value;
                this.OnPropertyChanged("Water");
            }
        }


        private decimal? _sand;
        /// <summary>
        /// 砂
        /// </summary>	
        public decimal? Sand
        {
            get { return _sand; }
            set
            {
                _sand = value;
                this.OnPropertyChanged("Sand");
            }
        }


        private decimal? _age;
        /// <summary>
        /// 龄期
        /// </summary>	
        public decimal? Age
        {
            get { return _age; }
            set
            {
                _age = value;
                this.OnPropertyChanged("Age");
            }
        }

        /// <summary>
        /// Passing this name or "Age" to OnValueChangedCals recomputes CmprStrth28Calc.
        /// </summary>
        private decimal? _cmprstrth;
        /// <summary>
        /// 抗压强度
        /// </summary>	
        public decimal? CmprStrth
        {
            get { return _cmprstrth; }
            set
            {
                _cmprstrth = value;
                this.OnPropertyChanged("CmprStrth");
            }
        }

        /// <summary>
        /// Derived from CmprStrth and Age in OnValueChangedCals, so a value set here directly is
        /// overwritten the next time either of those names is processed.
        /// </summary>
        private decimal? _cmprstrth28calc;
        /// <summary>
        /// 28天抗压强度（换算）
        /// </summary>	
        public decimal? CmprStrth28Calc
        {
            get { return _cmprstrth28calc; }
            set
            {
                _cmprstrth28calc = value;
                this.OnPropertyChanged("CmprStrth28Calc");
            }
        }

        private decimal? _cmprstrth28actual;
        /// <summary>
        /// 28天抗压强度(实测)
        /// </summary>	
        public decimal? CmprStrth28Actual
        {
            get { return _cmprstrth28actual; }
            set
            {
                _cmprstrth28actual = value;
                this.OnPropertyChanged("CmprStrth28Actual");
            }
        }
        /// <summary>
        /// Unlike the other properties, Upload and Download start at 0 and their setters raise no
        /// change notification.
        /// </summary>
        private int _upload = 0;
        /// <summary>
        /// Reserved
        /// </summary>
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }
        private int _download = 0;
        /// <summary>
        /// Reserved
        /// </summary>
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }

        /// <summary>
        /// Runs base handling first, then recomputes the 28-day value when strength or age changes,
        /// and calls chart subscribers when the actual or converted 28-day strength or the cement
        /// value changes.
        /// </summary>
        public override void OnValueChangedCals(string PropertyName)
        {
            base.OnValueChangedCals(PropertyName);
            if (PropertyName == "CmprStrth" || PropertyName == "Age")
            {
                // Age must be present, positive and not 1: at 1 the natural log is 0, the double
                // division gives Infinity, and Convert.ToDecimal rejects that with an
                // OverflowException. For Age at or below 0, Math.Log returns NaN or negative
                // infinity without throwing, so the later Age > 0 test still rejects it.
                if (CmprStrth != null && Age != null &&
                    Math.Log(Convert.ToDouble(Age), Math.E) != 0 &&
                    Age > 0)
                {
                    // Scales the strength by ln 28 / ln Age: Age 7 and CmprStrth 20 give 3.332 /
                    // 1.946 × 20 ≈ 34.25 before RoundNumeric with 1, and Age 28 leaves the
                    // strength unchanged.
                    this.CmprStrth28Calc = Utlity.DataConvert.RoundNumeric(Convert.ToDecimal(Math.Log(28, Math.E) / Math.Log(Convert.ToDouble(Age), Math.E) * Convert.ToDouble(CmprStrth)), 1);
                }
                else
                {
                    // Clears the derived value whenever either input is missing or out of range,
                    // so it never keeps a result from earlier inputs.
                    this.CmprStrth28Calc = null;
                }
            }
            // CmprStrth28Calc is one of the listed names, so if its own change notification
            // reaches this method, the chart is also refreshed after a recalculation.
            if (PropertyName == "CmprStrth28Actual" || PropertyName == "CmprStrth28Calc" || PropertyName == "Cement")
            {
                if (setChart != null)
                {
                    setChart();
                }
            }
        }
    }

    [Serializable]
    public class Test050402DetailList_2 : BaseEntry
    {
        /// <summary>
        /// Non-serialized like the chart delegate in Test050402DetailList_1, so handlers are lost
        /// on deserialization.
        /// </summary>
        [NonSerialized]
        private Test050402DetailSetDetailList2Row2 setDetailList2Row2;
        public event Test050402DetailSetDetailList2Row2 SetDetailList2Row2
        {
            add { setDetailList2Row2 += value; }
            remove { setDetailList2Row2 -= value; }
        }

        private decimal? _prepstrth;
        public decimal? PrepStrth
        {
            get { return _prepstrth; }
            set
            {
                _prepstrth = value;
                // This setter calls OnValueChangedCals directly instead of OnPropertyChanged, so
                // the name goes straight to the calculation hook.
                this.OnValueChangedCals("PrepStrth");
            }
        }

        private int? _mixpropcode;
        /// <summary>
        /// 配合比编号
        /// </summary>	
        public int? MixPropCode
        {
            get { return _mixpropcode; }
            // No notification is raised when this property changes.
            set
            {
                _mixpropcode = value;
            }
        }

        private decimal? _cement;
        /// <summary>
        /// 水泥
        /// </summary>	
        public decimal? Cement
        {
            get { return _cement; }
            set
            {
                _cement = value;
                this.OnPropertyChanged("Cement");
            }
        }

        private decimal? _water;
        /// <summary>
        /// 水
        /// </summary>	
        public decimal? Water
        {
            get { return _water; }
            set
            {
                _water = value;
                this.OnPropertyChanged("Water");
            }
        }


        private decimal? _sand;
        /// <summary>
        /// 砂
        /// </summary>	
        public decimal? Sand
        {
            get { return _sand; }
            set
            {
                _sand = value;
                this.OnPropertyChanged("Sand");
            }
        }

        private decimal? _cmprstrth28;
        /// <summary>
        /// 28天抗压强度
        /// </summary>	
        public decimal? CmprStrth28
        {
            get { return _cmprstrth28; }
            set
            {
                _cmprstrth28 = value;
                this.OnPropertyChanged("CmprStrth28");
            }
        }
        /// <summary>
        /// Held by reference; setting it passes "LE" straight to OnValueChangedCals, as PrepStrth
        /// does.
        /// </summary>
        private Utlity.LinerEquation le;
        public Utlity.LinerEquation LE
        {
            get { return le; }
            set
            {
                le = value;
                OnValueChangedCals("LE");
            }
        }
        private int _upload = 0;
        /// <summary>
        /// Reserved
        /// </summary>
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }
        private int _download = 0;
        /// <summary>
        /// Reserved
        /// </summary>
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }

        /// <summary>
        /// Routes through the CmprStrth28 property so its change notification still runs; SetLE
        /// does the same for LE.
        /// </summary>
        public void SetCmprStrth28(decimal? value)
        {
            CmprStrth28 = value;
        }

        public void SetLE(Utlity.LinerEquation value)
        {
            LE = value;
        }

        /// <summary>
        /// Adds nothing beyond the base class, so any reaction to PrepStrth or LE comes from
        /// BaseEntry.
        /// </summary>
        public override void OnValueChangedCals(string PropertyName)
        {
            base.OnValueChangedCals(PropertyName);
        }
    }

    [Serializable]
    public class Test050402DetailList_3 : BaseEntry
    {
        private decimal? _mortardesignstrth;
        /// <summary>
        /// 砂浆设计强度
        /// </summary>	
        public decimal? MortarDesignStrth
        {
            get { return _mortardesignstrth; }
            set
            {
                _mortardesignstrth = value;
                this.OnPropertyChanged("MortarDesignStrth");
            }
        }


        private int? _specgroupid;
        /// <summary>
        /// 组号
        /// </summary>	
        public int? SpecGroupID
        {
            get { return _specgroupid; }
            set
            {
                _specgroupid = value;
                this.OnPropertyChanged("SpecGroupID");
            }
        }


        /// <summary>
        /// Dates are kept as strings and parsed only when Age is derived; null and empty both count
        /// as missing.
        /// </summary>
        private string _spectestdate;
        /// <summary>
        /// 试验日期
        /// </summary>	
        public string SpecTestDate
        {
            get { return _spectestdate; }
            set
            {
                _spectestdate = value;
                this.OnPropertyChanged("SpecTestDate");
            }
        }


        private string _formdate;
        /// <summary>
        /// 造型日期
        /// </summary>	
        public string FormDate
        {
            get { return _formdate; }
            set
            {
                _formdate = value;
                this.OnPropertyChanged("FormDate");
            }
        }


        /// <summary>
        /// Derived from the two dates in OnValueChangedCals, so a value set here is replaced when
        /// either date name is processed.
        /// </summary>
        private decimal? _age;
        /// <summary>
        /// 龄期
        /// </summary>	
        public decimal? Age
        {
            get { return _age; }
            set
            {
                _age = value;
                this.OnPropertyChanged("Age");
            }
        }


        private decimal? _limitload1;
        /// <summary>
        /// 极限荷载1
        /// </summary>	
        public decimal? LimitLoad1
        {
            get { return _limitload1; }
            set
            {
                _limitload1 = value;
                this.OnPropertyChanged("LimitLoad1");
            }
        }


        private decimal? _cmprstrth1;
        /// <summary>
        /// 抗压强度1
        /// </summary>	
        public decimal? CmprStrth1
        {
            get { return _cmprstrth1; }
            set
            {
                _cmprstrth1 = value;
                this.OnPropertyChanged("CmprStrth1");
            }
        }


        private decimal? _limitload2;
        /// <summary>
        /// 极限荷载2
        /// </summary>	
        public decimal? LimitLoad2
        {
            get { return _limitload2; }
            set
            {
                _limitload2 = value;
                this.OnPropertyChanged("LimitLoad2");
            }
        }


        private decimal? _cmprstrth2;
        /// <summary>
        /// 抗压强度2
        /// </summary>	
        public decimal? CmprStrth2
        {
            get { return _cmprstrth2; }
            set
            {
                _cmprstrth2 = value;
                this.OnPropertyChanged("CmprStrth2");
            }
        }


        private decimal? _limitload3;
        /// <summary>
        /// 极限荷载3
        /// </summary>	
        public decimal? LimitLoad3
        {
            get { return _limitload3; }
            set
            {
                _limitload3 = value;
                this.OnPropertyChanged("LimitLoad3");
            }
        }


        private decimal? _cmprstrth3;
        /// <summary>
        /// 抗压强度3
        /// </summary>	
        public decimal? CmprStrth3
        {
            get { return _cmprstrth3; }
            set
            {
                _cmprstrth3 = value;
                this.OnPropertyChanged("CmprStrth3");
            }
        }


        private decimal? _avgcmprstrth;
        /// <summary>
        /// 平均抗压强度
        /// </summary>	
        public decimal? AvgCmprStrth
        {
            get { return _avgcmprstrth; }
            set
            {
                _avgcmprstrth = value;
                this.OnPropertyChanged("AvgCmprStrth");
            }
        }


        private decimal? _pctofdesignstrth;
        /// <summary>
        /// 所占设计强度%
        /// </summary>	
        public decimal? PctOfDesignStrth
        {
            get { return _pctofdesignstrth; }
            set
            {
                _pctofdesignstrth = value;
                this.OnPropertyChanged("PctOfDesignStrth");
            }
        }
        private int _upload = 0;
        /// <summary>
        /// Reserved
        /// </summary>
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }
        private int _download = 0;
        /// <summary>
        /// Reserved
        /// </summary>
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }

        /// <summary>
        /// Derives Age from the dates. When any limit load changes, it recomputes all three
        /// strengths, then their screened average, then the percentage of design strength, in that
        /// order, because each step reads the previous step's result.
        /// </summary>
        public override void OnValueChangedCals(string PropertyName)
        {
            base.OnValueChangedCals(PropertyName);
            if (PropertyName == "SpecTestDate" || PropertyName == "FormDate")
            {
                // Both strings must be non-null and non-empty, otherwise Age is cleared; a
                // non-empty string that DateTime.Parse can't read makes it throw a
                // FormatException.
                if (this.SpecTestDate != null && this.SpecTestDate != string.Empty &&
                    this.FormDate != null && this.FormDate != string.Empty)
                {
                    // Takes the whole days of the difference as TimeSpan.Days gives them: a test
                    // date 28 days after the form date gives 28, and a test date before the form
                    // date gives a negative age. Parsing follows the current culture.
                    this.Age = (decimal)(DateTime.Parse(this.SpecTestDate) - DateTime.Parse(this.FormDate)).Days;
                }
                else
                {
                    this.Age = null;
                }
            }
            // All three strengths are recomputed whichever load changed, so clearing one load also
            // clears its strength before the average is taken.
            if (PropertyName == "LimitLoad1" || PropertyName == "LimitLoad2" || PropertyName == "LimitLoad3")
            {
                if (LimitLoad1 != null)
                {
                    // Computes load × 1000 × 1.35 / 4998.49: a load of 50 gives 67500 / 4998.49 ≈
                    // 13.504 before RoundNumeric with 1.
                    CmprStrth1 = Utlity.DataConvert.RoundNumeric(LimitLoad1.Value * 1000 * 1.35m / 4998.49m, 1);
                }
                else { CmprStrth1 = null; }
                if (LimitLoad2 != null)
                {
                    CmprStrth2 = Utlity.DataConvert.RoundNumeric(LimitLoad2.Value * 1000 * 1.35m / 4998.49m, 1);
                }
                else { CmprStrth2 = null; }
                if (LimitLoad3 != null)
                {
                    CmprStrth3 = Utlity.DataConvert.RoundNumeric(LimitLoad3.Value * 1000 * 1.35m / 4998.49m, 1);
                }
                else { CmprStrth3 = null; }
                // Uses the three strengths just computed above, with 1 passed as len.
                AvgCmprStrth = GetAvgCmprStrth(CmprStrth1, CmprStrth2, CmprStrth3, 1);
                // This is reached only after a load change, so changing MortarDesignStrth alone
                // leaves PctOfDesignStrth as it was. A zero design strength is excluded because
                // decimal division by zero would throw a DivideByZeroException.
                if (AvgCmprStrth != null && MortarDesignStrth != null && MortarDesignStrth != 0)
                {
                    // Expresses the average as a percentage of design strength: 13.5 against 10
                    // gives 135.
                    PctOfDesignStrth = Utlity.DataConvert.RoundNumeric(AvgCmprStrth.Value * 100 / MortarDesignStrth.Value, 1);
                }
                else
                {
                    PctOfDesignStrth = null;
                }
            }
        }

        /// <summary>
        /// Goes through the property setter so MortarDesignStrth still raises its change
        /// notification.
        /// </summary>
        public void SetMortarDesignStrth(decimal? value)
        {
            MortarDesignStrth = value;
        }

        /// <summary>
        /// Averages whichever of the three values are present, dividing by how many there are, and
        /// returns null when all three are null: 10, null, 14 gives 12.
        /// </summary>
        private decimal? GetAvg(decimal? exp1, decimal? exp2, decimal? exp3, int len)
        {
            decimal? result = null;

            if (exp1 != null && exp2 != null && exp3 != null)
            {
                result = Utlity.DataConvert.RoundNumeric((exp1.Value + exp2.Value + exp3.Value) / 3, len);
            }
            else if (exp1 == null && exp2 != null && exp3 != null)
            {
                result = Utlity.DataConvert.RoundNumeric((exp2.Value + exp3.Value) / 2, len);
            }
            else if (exp1 != null && exp2 == null && exp3 != null)
            {
                result = Utlity.DataConvert.RoundNumeric((exp1.Value + exp3.Value) / 2, len);
            }
            else if (exp1 != null && exp2 != null && exp3 == null)
            {
                result = Utlity.DataConvert.RoundNumeric((exp1.Value + exp2.Value) / 2, len);
            }
            else if (exp1 != null && exp2 == null && exp3 == null)
            {
                result = Utlity.DataConvert.RoundNumeric(exp1.Value, len);
            }
            else if (exp1 == null && exp2 != null && exp3 == null)
            {
                result = Utlity.DataConvert.RoundNumeric(exp2.Value, len);
            }
            else if (exp1 == null && exp2 == null && exp3 != null)
            {
                result = Utlity.DataConvert.RoundNumeric(exp3.Value, len);
            }

            return result;
        }

        /// <summary>
        /// With all three values present, sorts them so exp2 holds the median and screens the outer
        /// values against 15% of it; with any value missing, it falls back to GetAvg.
        /// </summary>
        public decimal? GetAvgCmprStrth(decimal? exp1, decimal? exp2, decimal? exp3, int len)
        {
            decimal? result = null;
            decimal? temp = null;

            if (exp1 != null && exp2 != null && exp3 != null)
            {
                decimal sub1;
                decimal sub2;

                // Three compare-and-swaps sort the values ascending, so 13, 10, 12 becomes 10, 12,
                // 13. Equal values stay in place, which does not change the result.
                if (exp1 > exp2)
                {
                    temp = exp1;
                    exp1 = exp2;
                    exp2 = temp;
                }

                if (exp2 > exp3)
                {
                    temp = exp2;
                    exp2 = exp3;
                    exp3 = temp;
                }

                if (exp1 > exp2)
                {
                    temp = exp1;
                    exp1 = exp2;
                    exp2 = temp;
                }

                // sub1 is the gap from the lowest value to the median and sub2 the gap from the
                // median to the highest; both are non-negative after the sort.
                sub1 = System.Math.Abs(exp1.Value - exp2.Value);
                sub2 = System.Math.Abs(exp2.Value - exp3.Value);

                // When both gaps exceed 15% of the median there is no result: for 9, 12, 15 the
                // limit is 1.8 and both gaps are 3, so null.
                if (sub1 > (decimal)0.15 * exp2 && sub2 > (decimal)0.15 * exp2)
                {
                    result = null;
                }
                else if (sub1 <= (decimal)0.15 * exp2 && sub2 <= (decimal)0.15 * exp2)
                {
                    // When both gaps are within the limit, the plain mean is used: 11, 12, 13 has
                    // gaps of 1 and 1, giving 12.
                    result = GetAvg(exp1, exp2, exp3, len);
                }
                else
                {
                    // When exactly one gap exceeds the limit, the median is returned as is,
                    // without RoundNumeric: for 10, 12, 13 sub1 is 2 and sub2 is 1, giving 12.
                    result = exp2;
                }
            }
            else
            {
                // With one or two values missing there is no screening, and GetAvg is called with
                // 2 rather than len.
                result = GetAvg(exp1, exp2, exp3, 2);
            }

            return result;
        }
    }

    /// <summary>
    /// Holds six strengths with an average and a percentage but declares no OnValueChangedCals
    /// override, so none of its values are derived in this class; Test050402DetailEntry_6 and _7
    /// hold lists of it.
    /// </summary>
    [Serializable]
    public class Test050402DetailList_4 : BaseEntry
    {
        private int? _specgroupid;
        /// <summary>
        /// 组号
        /// </summary>	
        public int? SpecGroupID
        {
            get { return _specgroupid; }
            set
            {
                _specgroupid = value;
                this.OnPropertyChanged("SpecGroupID");
            }
        }


        private decimal? _age;
        /// <summary>
        /// 龄期
        /// </summary>	
        public decimal? Age
        {
            get { return _age; }
            set
            {
                _age = value;
                this.OnPropertyChanged("Age");
            }
        }


        private decimal? _cmprstrth1;
        /// <summary>
        /// 抗压强度1
        /// </summary>	
        public decimal? CmprStrth1
        {
            get { return _cmprstrth1; }
            set
            {
                _cmprstrth1 = value;
                this.OnPropertyChanged("CmprStrth1");
            }
        }


        private decimal? _cmprstrth2;
        /// <summary>
        /// 抗压强度2
        /// </summary>	
        public decimal? CmprStrth2
        {
            get { return _cmprstrth2; }
            set
            {
                _cmprstrth2 = value;
                this.OnPropertyChanged("CmprStrth2");
            }
        }


        private decimal? _cmprstrth3;
        /// <summary>
        /// 抗压强度3
        /// </summary>	
        public decimal? CmprStrth3
        {
            get { return _cmprstrth3; }
            set
            {
                _cmprstrth3 = value;
                this.OnPropertyChanged("CmprStrth3");
            }
        }


        private decimal? _cmprstrth4;
        /// <summary>
        /// 抗压强度4
        /// </summary>	
        public decimal? CmprStrth4
        {
            get { return _cmprstrth4; }
            set
            {
                _cmprstrth4 = value;
                this.OnPropertyChanged("CmprStrth4");
            }
        }


        private decimal? _cmprstrth5;
        /// <summary>
        /// 抗压强度5
        /// </summary>	
        public decimal? CmprStrth5
        {
            get { return _cmprstrth5; }
            set
            {
                _cmprstrth5 = value;
                this.OnPropertyChanged("CmprStrth5");
            }
        }


        private decimal? _cmprstrth6;
        /// <summary>
        /// 抗压强度6
        /// </summary>	
        public decimal? CmprStrth6
        {
            get { return _cmprstrth6; }
            set
            {
                _cmprstrth6 = value;
                this.OnPropertyChanged("CmprStrth6");
            }
        }


        private decimal? _avgcmprstrth;
        /// <summary>
        /// 平均抗压强度
        /// </summary>	
        public decimal? AvgCmprStrth
        {
            get { return _avgcmprstrth; }
            set
            {
                _avgcmprstrth = value;
                this.OnPropertyChanged("AvgCmprStrth");
            }
        }


        private decimal? _pctofdesignstrth;
        /// <summary>
        /// 所占设计强度%
        /// </summary>	
        public decimal? PctOfDesignStrth
        {
            get { return _pctofdesignstrth; }
            set
            {
                _pctofdesignstrth = value;
                this.OnPropertyChanged("PctOfDesignStrth");
            }
        }
        /// <summary>
        /// As in the other row types, Upload and Download start at 0 and raise no change
        /// notification.
        /// </summary>
        private int _upload = 0;
        /// <summary>
        /// Reserved
        /// </summary>
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }
        private int _download = 0;
        /// <summary>
        /// Reserved
        /// </summary>
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }

    }
}
