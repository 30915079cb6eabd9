/*
 * Holds one row of readings: three fold loads and six compression loads, each with a derived
 * strength, plus two dates, an age, a direct-fold flag and two averages. Each value lives in one
 * private field and is exposed twice: a plain property that only stores, and a P-prefixed binding
 * property that stores and, for most of them, raises OnPropertyChanged with its own name.
 * OnValueChangedCals, an override of BaseEntry, matches such a name and recomputes what depends on
 * it. That covers strengths from loads, the age from the dates and clearing fold values when the
 * flag changes. It then hands this entry to the attached averaging delegates.
 */
using System;
using Test.Model;
using Utlity;

namespace Entry.TestBase.Test04
{
    [Serializable]
    public class Test040101DetailEntry5 : BaseEntry
    {
        /// <summary>
        /// 刷新数据
        /// </summary>
        [NonSerialized]
        public Test040101EntryRefreshData RefreshData;

        /// <summary>
        /// 抗折均值自动计算
        /// </summary>
        [NonSerialized]
        public Test040101DetailEntryAvgFoldStrth AutoAvgFoldStrth;

        /// <summary>
        /// 抗压均值自动计算
        /// </summary>
        [NonSerialized]
        public Test040101DetailEntryAvgCmprStrth AutoAvgCmprStrth;

        private int? _specgroupid;

        public int? SpecGroupID
        {
            get { return _specgroupid; }
            set { _specgroupid = value; }
        }


        /// <summary>
        /// Shared store for FormDate and PFormDate; AutoAge reads it back through PFormDate's
        /// yyyy-MM-dd text, so any time of day kept here plays no part in the age.
        /// </summary>
        private DateTime? _formdate;

        public DateTime? FormDate
        {
            get { return _formdate; }

            set { _formdate = value; }

        }

        /// <summary>
        /// 检测日期
        /// </summary>
        private DateTime? _spectestdate;

        /// <summary>
        /// 检测日期
        /// </summary>
        public DateTime? SpecTestDate
        {
            get { return _spectestdate; }

            set { _spectestdate = value; }

        }

        /// <summary>
        /// 龄期
        /// </summary>
        private int? _age;

        /// <summary>
        /// 龄期
        /// </summary>
        public int? Age
        {
            get { return _age; }

            set { _age = value; }
        }

        /// <summary>
        /// 直接抗折
        /// </summary>
        private bool _isdirectfold = false;

        /// <summary>
        /// 直接抗折
        /// </summary>
        public bool IsDirectFold
        {
            get { return _isdirectfold; }
            // Assigning this plain setter stores the flag without clearing any fold values,
            // because OnValueChangedCals only reacts to the name PIsDirectFold.
            set { _isdirectfold = value; }
        }

        /// <summary>
        /// 抗折荷载1
        /// </summary>
        private decimal? _foldload1;

        /// <summary>
        /// 抗折荷载1
        /// </summary>
        public decimal? FoldLoad1
        {
            get { return _foldload1; }

            // OnValueChangedCals derives FoldStrth1 only when handed the name PFoldLoad1, so
            // assigning this plain setter leaves the stored strength unchanged.
            set { _foldload1 = value; }
        }

        /// <summary>
        /// 抗折强度1
        /// </summary>
        private decimal? _foldstrth1;

        /// <summary>
        /// 抗折强度1
        /// </summary>
        public decimal? FoldStrth1
        {
            get { return _foldstrth1; }

            set { _foldstrth1 = value; }
        }

        /// <summary>
        /// 抗折荷载2
        /// </summary>
        private decimal? _foldload2;

        /// <summary>
        /// 抗折荷载2
        /// </summary>
        public decimal? FoldLoad2
        {
            get { return _foldload2; }

            set { _foldload2 = value; }
        }

        /// <summary>
        /// 抗折强度2
        /// </summary>
        private decimal? _foldstrth2;

        /// <summary>
        /// 抗折强度2
        /// </summary>
        public decimal? FoldStrth2
        {
            get { return _foldstrth2; }

            set { _foldstrth2 = value; }
        }

        /// <summary>
        /// 抗折荷载3
        /// </summary>
        private decimal? _foldload3;

        /// <summary>
        /// 抗折荷载3
        /// </summary>
        public decimal? FoldLoad3
        {
            get { return _foldload3; }

            set { _foldload3 = value; }
        }

        /// <summary>
        /// 抗折强度3
        /// </summary>
        private decimal? _foldstrth3;

        /// <summary>
        /// 抗折强度3
        /// </summary>
        public decimal? FoldStrth3
        {
            get { return _foldstrth3; }

            set { _foldstrth3 = value; }
        }

        /// <summary>
        /// 平均值折
        /// </summary>
        private decimal? _avgfoldstrth;

        /// <summary>
        /// 平均值折
        /// </summary>
        public decimal? AvgFoldStrth
        {
            // Inside this class only ClearFoldLoad writes the average, and only to null; a value
            // comes from the AutoAvgFoldStrth delegate, which receives the whole entry.
            get { return _avgfoldstrth; }

            set { _avgfoldstrth = value; }
        }

        /// <summary>
        /// 抗压荷载1
        /// </summary>
        private decimal? _cmprload1;

        /// <summary>
        /// 抗压荷载1
        /// </summary>
        public decimal? CmprLoad1
        {
            get { return _cmprload1; }

            set { _cmprload1 = value; }
        }

        /// <summary>
        /// 抗压强度1
        /// </summary>
        private decimal? _cmprstrth1;

        /// <summary>
        /// 抗压强度1
        /// </summary>
        public decimal? CmprStrth1
        {
            get { return _cmprstrth1; }

            set { _cmprstrth1 = value; }
        }

        /// <summary>
        /// 抗压荷载2
        /// </summary>
        private decimal? _cmprload2;

        /// <summary>
        /// 抗压荷载2
        /// </summary>
        public decimal? CmprLoad2
        {
            get { return _cmprload2; }

            set { _cmprload2 = value; }
        }

        /// <summary>
        /// 抗压强度2
        /// </summary>
        private decimal? _cmprstrth2;

        /// <summary>
        /// 抗压强度2
        /// </summary>
        public decimal? CmprStrth2
        {
            get { return _cmprstrth2; }

            set { _cmprstrth2 = value; }
        }

        /// <summary>
        /// 抗压荷载3
        /// </summary>
        private decimal? _cmprload3;

        /// <summary>
        /// 抗压荷载3
        /// </summary>
        public decimal? CmprLoad3
        {
            get { return _cmprload3; }

            set { _cmprload3 = value; }
        }

        /// <summary>
        /// 抗压强度3
        /// </summary>
        private decimal? _cmprstrth3;

        /// <summary>
        /// 抗压强度3
        /// </summary>
        public decimal? CmprStrth3
        {
            get { return _cmprstrth3; }

            set { _cmprstrth3 = value; }
        }

        /// <summary>
        /// 抗压荷载4
        /// </summary>
        private decimal? _cmprload4;

        /// <summary>
        /// 抗压荷载4
        /// </summary>
        public decimal? CmprLoad4
        {
            get { return _cmprload4; }

            set { _cmprload4 = value; }
        }

        /// <summary>
        /// 抗压强度4
        /// </summary>
        private decimal? _cmprstrth4;

        /// <summary>
        /// 抗压强度4
        /// </summary>
        public decimal? CmprStrth4
        {
            get { return _cmprstrth4; }

            set { _cmprstrth4 = value; }
        }

        /// <summary>
        /// 抗压荷载5
        /// </summary>
        private decimal? _cmprload5;

        /// <summary>
        /// 抗压荷载5
        /// </summary>
        public decimal? CmprLoad5
        {
            get { return _cmprload5; }

            set { _cmprload5 = value; }
        }

        /// <summary>
        /// 抗压强度5
        /// </summary>
        private decimal? _cmprstrth5;

        /// <summary>
        /// 抗压强度5
        /// </summary>
        public decimal? CmprStrth5
        {
            get { return _cmprstrth5; }

            set { _cmprstrth5 = value; }
        }

        /// <summary>
        /// 抗压荷载6
        /// </summary>
        private decimal? _cmprload6;

        /// <summary>
        /// 抗压荷载6
        /// </summary>
        public decimal? CmprLoad6
        {
            get { return _cmprload6; }

            set { _cmprload6 = value; }
        }

        /// <summary>
        /// 抗压强度6
        /// </summary>
        private decimal? _cmprstrth6;

        /// <summary>
        /// 抗压强度6
        /// </summary>
        public decimal? CmprStrth6
        {
            get { return _cmprstrth6; }

            set { _cmprstrth6 = value; }
        }

        /// <summary>
        /// 平均值压
        /// </summary>
        private decimal? _avgcmprstrth;

        /// <summary>
        /// 平均值压
        /// </summary>
        public decimal? AvgCmprStrth
        {
            // Never assigned inside this class; filling it falls to the AutoAvgCmprStrth delegate,
            // which is called with this entry after a compression load changes.
            get
            {
                return _avgcmprstrth;
            }

            set
            {
                _avgcmprstrth = value;
            }
        }

        #region 界面绑定属性

        /// <summary>
        /// Text view of _formdate for binding: yyyy-MM-dd when set, an empty string when null, and
        /// AutoAge tests exactly that empty string.
        /// </summary>
        public string PFormDate
        {
            get
            {
                return _formdate == null ? string.Empty : _formdate.Value.ToString("yyyy-MM-dd");
            }
            set
            {
                // Any text DateTime.TryParse rejects, including empty or null, clears the date
                // rather than keeping the previous one.
                DateTime dt = new DateTime();
                if (DateTime.TryParse(value, out dt))
                    _formdate = dt;
                else
                    _formdate = null;
                // OnValueChangedCals recomputes the age when it receives this name.
                OnPropertyChanged("PFormDate");
            }
        }

        /// <summary>
        /// Same parsing and formatting rules as PFormDate, applied to _spectestdate; this name also
        /// makes OnValueChangedCals recompute the age.
        /// </summary>
        public string PSpecTestDate
        {
            get
            {
                return _spectestdate == null ? string.Empty : _spectestdate.Value.ToString("yyyy-MM-dd");
            }
            set
            {
                DateTime dt = new DateTime();
                if (DateTime.TryParse(value, out dt))
                    _spectestdate = dt;
                else
                    _spectestdate = null;
                OnPropertyChanged("PSpecTestDate");
            }
        }

        /// <summary>
        /// Unlike the other binding properties this setter raises no change name; AutoAge, its only
        /// caller here, invokes RefreshData after setting it.
        /// </summary>
        public int? PAge
        {
            get { return _age; }

            set { _age = value; }
        }

        public bool PIsDirectFold
        {
            get { return _isdirectfold; }
            set
            {
                _isdirectfold = value;
                // This name reaches two blocks in OnValueChangedCals: turning the flag off nulls
                // the three fold strengths, turning it on clears loads, strengths and the fold
                // average.
                OnPropertyChanged("PIsDirectFold");
            }
        }

        /// <summary>
        /// Each fold and compression load setter raises its own name; OnValueChangedCals maps
        /// PFoldLoadN to FoldStrthN and PCmprLoadN to CmprStrthN by the same index.
        /// </summary>
        public decimal? PFoldLoad1
        {
            get { return _foldload1; }

            set
            {
                _foldload1 = value;
                OnPropertyChanged("PFoldLoad1");
            }
        }

        public decimal? PFoldStrth1
        {
            get { return _foldstrth1; }

            set
            {
                _foldstrth1 = value;
                OnPropertyChanged("PFoldStrth1");
            }
        }

        public decimal? PFoldLoad2
        {
            get { return _foldload2; }

            set
            {
                _foldload2 = value;
                OnPropertyChanged("PFoldLoad2");
            }
        }

        public decimal? PFoldStrth2
        {
            get { return _foldstrth2; }

            set
            {
                _foldstrth2 = value;
                OnPropertyChanged("PFoldStrth2");
            }
        }

        public decimal? PFoldLoad3
        {
            get { return _foldload3; }

            set
            {
                _foldload3 = value;
                OnPropertyChanged("PFoldLoad3");
            }
        }

        public decimal? PFoldStrth3
        {
            get { return _foldstrth3; }

            set
            {
                _foldstrth3 = value;
                OnPropertyChanged("PFoldStrth3");
            }
        }

        public decimal? PAvgFoldStrth
        {
            get { return _avgfoldstrth; }

            set
            {
                _avgfoldstrth = value;
                OnPropertyChanged("PAvgFoldStrth");
            }
        }

        public decimal? PCmprLoad1
        {
            get { return _cmprload1; }

            set
            {
                _cmprload1 = value;
                OnPropertyChanged("PCmprLoad1");
            }
        }

        public decimal? PCmprStrth1
        {
            get { return _cmprstrth1; }

            set
            {
                _cmprstrth1 = value;
                OnPropertyChanged("PCmprStrth1");
            }
        }

        public decimal? PCmprLoad2
        {
            get { return _cmprload2; }

            set
            {
                _cmprload2 = value;
                OnPropertyChanged("PCmprLoad2");
            }
        }

        public decimal? PCmprStrth2
        {
            get { return _cmprstrth2; }

            set
            {
                _cmprstrth2 = value;
                OnPropertyChanged("PCmprStrth2");
            }
        }

        public decimal? PCmprLoad3
        {
            get { return _cmprload3; }

            set
            {
                _cmprload3 = value;
                OnPropertyChanged("PCmprLoad3");
            }
        }

        public decimal? PCmprStrth3
        {
            get { return _cmprstrth3; }

            set
            {
                _cmprstrth3 = value;
                OnPropertyChanged("PCmprStrth3");
            }
        }

        public decimal? PCmprLoad4
        {
            get { return _cmprload4; }

            set
            {
                _cmprload4 = value;
                OnPropertyChanged("PCmprLoad4");
            }
        }

        public decimal? PCmprStrth4
        {
            get { return _cmprstrth4; }

            set
            {
                _cmprstrth4 = value;
                OnPropertyChanged("PCmprStrth4");
            }
        }

        public decimal? PCmprLoad5
        {
            get { return _cmprload5; }

            set
            {
                _cmprload5 = value;
                OnPropertyChanged("PCmprLoad5");
            }
        }

        public decimal? PCmprStrth5
        {
            get { return _cmprstrth5; }

            set
            {
                _cmprstrth5 = value;
                OnPropertyChanged("PCmprStrth5");
            }
        }

        public decimal? PCmprLoad6
        {
            get { return _cmprload6; }

            set
            {
                _cmprload6 = value;
                OnPropertyChanged("PCmprLoad6");
            }
        }

        public decimal? PCmprStrth6
        {
            get { return _cmprstrth6; }

            set
            {
                _cmprstrth6 = value;
                OnPropertyChanged("PCmprStrth6");
            }
        }

        public decimal? PAvgCmprStrth
        {
            get
            {
                return _avgcmprstrth;
            }

            set
            {
                _avgcmprstrth = value;
                OnPropertyChanged("PAvgCmprStrth");
            }
        }
        #endregion

        /// <summary>
        /// Runs the base handling first, then tests propertyName against each binding name in turn;
        /// several blocks can match one name and they run in the order written, which the average
        /// calls below rely on.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);

                // Turning direct fold off clears only the three strengths; the fold loads and the
                // fold average keep their values.
                if (propertyName == "PIsDirectFold")
                {
                    if (!PIsDirectFold)
                    {
                        PFoldStrth1 = null;
                        PFoldStrth2 = null;
                        PFoldStrth3 = null;
                    }
                }
                // A change to either date recomputes Age from both; if one is missing the age
                // becomes null.
                if (propertyName == "PFormDate" || propertyName == "PSpecTestDate")
                {
                    AutoAge();
                }

                // ClearFoldLoad acts only when the flag is now on, so together with the block
                // above, any change to PIsDirectFold leaves all three fold strengths null.
                if (propertyName == "PIsDirectFold")
                {
                    ClearFoldLoad();
                }
                // Fold strength is 1.5 × load (kN) × 1000 × span 100 / 40³, rounded to one decimal.
                // For example, a load of 3.2 gives 3.2 * 150 * 1000 / 64000 = 7.5. A null load
                // clears the strength rather than leaving a stale value.
                if (propertyName == "PFoldLoad1")
                {
                    if (PFoldLoad1 == null)
                        PFoldStrth1 = null;
                    else
                        PFoldStrth1 = DataConvert.RoundNumeric(GetFoldStrth(PFoldLoad1.Value), 1);
                }
                if (propertyName == "PFoldLoad2")
                {
                    if (PFoldLoad2 == null)
                        PFoldStrth2 = null;
                    else
                        PFoldStrth2 = DataConvert.RoundNumeric(GetFoldStrth(PFoldLoad2.Value), 1);
                }
                if (propertyName == "PFoldLoad3")
                {
                    if (PFoldLoad3 == null)
                        PFoldStrth3 = null;
                    else
                        PFoldStrth3 = DataConvert.RoundNumeric(GetFoldStrth(PFoldLoad3.Value), 1);
                }
                // Compression strength is the load converted by GetCmprStrth and rounded to one
                // decimal: a load of 37.3 gives 37300 / 1600 = 23.3125, stored as 23.3; a load of
                // 40 gives 25.0. A null load clears the strength.
                if (propertyName == "PCmprLoad1")
                {
                    if (PCmprLoad1 == null)
                        PCmprStrth1 = null;
                    else
                        PCmprStrth1 = DataConvert.RoundNumeric(GetCmprStrth(PCmprLoad1.Value), 1);
                }
                if (propertyName == "PCmprLoad2")
                {
                    if (PCmprLoad2 == null)
                        PCmprStrth2 = null;
                    else
                        PCmprStrth2 = DataConvert.RoundNumeric(GetCmprStrth(PCmprLoad2.Value), 1);
                }
                if (propertyName == "PCmprLoad3")
                {
                    if (PCmprLoad3 == null)
                        PCmprStrth3 = null;
                    else
                        PCmprStrth3 = DataConvert.RoundNumeric(GetCmprStrth(PCmprLoad3.Value), 1);
                }
                if (propertyName == "PCmprLoad4")
                {
                    if (PCmprLoad4 == null)
                        PCmprStrth4 = null;
                    else
                        PCmprStrth4 = DataConvert.RoundNumeric(GetCmprStrth(PCmprLoad4.Value), 1);
                }
                if (propertyName == "PCmprLoad5")
                {
                    if (PCmprLoad5 == null)
                        PCmprStrth5 = null;
                    else
                        PCmprStrth5 = DataConvert.RoundNumeric(GetCmprStrth(PCmprLoad5.Value), 1);
                }
                if (propertyName == "PCmprLoad6")
                {
                    if (PCmprLoad6 == null)
                        PCmprStrth6 = null;
                    else
                        PCmprStrth6 = DataConvert.RoundNumeric(GetCmprStrth(PCmprLoad6.Value), 1);
                }
                // The fold average is keyed on the strength names, so it also follows a fold
                // strength assigned directly through its binding property; the delegate receives
                // this entry and reads the strengths itself.
                if (propertyName == "PFoldStrth1" || propertyName == "PFoldStrth2" || propertyName == "PFoldStrth3")
                {
                    if (AutoAvgFoldStrth != null)
                        AutoAvgFoldStrth(this);
                }
                // The compression average is keyed on the load names instead; by the time it runs,
                // the matching block above has already stored the new strength, so the handler
                // reads the updated value. A compression strength assigned on its own through
                // PCmprStrthN does not reach this call.
                if (propertyName == "PCmprLoad1" || propertyName == "PCmprLoad2" || propertyName == "PCmprLoad3" || propertyName == "PCmprLoad4" || propertyName == "PCmprLoad5" || propertyName == "PCmprLoad6")
                {
                    if (AutoAvgCmprStrth != null)
                        AutoAvgCmprStrth(this);
                }

            }
            catch (Exception ex)
            {

                // Logs message and stack trace, then rethrows so the caller still sees the
                // failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        /// <summary>
        /// Recomputes PAge from the two date strings, then invokes RefreshData whether the age was
        /// computed or cleared.
        /// </summary>
        private void AutoAge()
        {
            if (string.IsNullOrEmpty(PFormDate) || string.IsNullOrEmpty(PSpecTestDate))
                PAge = null;
            else
            {
                try
                {
                    // Parsing the yyyy-MM-dd text back gives midnight values, so the difference
                    // below is a whole number of days.
                    DateTime fd = Convert.ToDateTime(PFormDate);
                    DateTime std = Convert.ToDateTime(PSpecTestDate);
                    // GetAge subtracts the form date from the test date: a test date 28 days after
                    // the form date gives 28, and a test date before it gives a negative count.
                    int? age = GetAge(std, fd);
                    // Results outside the 16-bit signed range, -32768 to 32767, are stored as null
                    // rather than as the computed count.
                    if (age != null && (age.Value > 32767 || age.Value < -32768))
                        age = null;
                    PAge = age;
                }
                catch (Exception ex)
                {
                    // On a conversion failure the age is cleared and logged before rethrowing;
                    // RefreshData is then not called, since the exception leaves the method first.
                    PAge = null;
                    LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                    throw ex;
                }

            }
            if (RefreshData != null)
                RefreshData();
        }

        /// <summary>
        /// Takes the test date first and the form date second; TimeSpan.Days truncates toward zero,
        /// so any partial day is dropped.
        /// </summary>
        Func<DateTime, DateTime, int> GetAge = (std, fd) =>
            {
                TimeSpan ts = std - fd;
                return ts.Days;
            };
        Func<DateTime, int, DateTime> GetFormDate = (std, a) =>
            {
                return std.AddDays(a * -1);
            };
        /// <summary>
        /// Acts only while direct fold is on, nulling all three loads, strengths and the fold
        /// average; each assignment goes through a binding setter, so each raises its own name.
        /// </summary>
        private void ClearFoldLoad()
        {
            if (PIsDirectFold)
            {
                PFoldLoad1 = null;
                PFoldLoad2 = null;
                PFoldLoad3 = null;
                PFoldStrth1 = null;
                PFoldStrth2 = null;
                PFoldStrth3 = null;
                PAvgFoldStrth = null;
            }
        }
        /// <summary>
        /// Rf = 1.5 × F × L / b³ with F in kN, L = 100 mm and b = 40 mm. For example, a load of 3
        /// gives 3 * 150 * 1000 / 64000 = 7.03125.
        /// </summary>
        Func<decimal, decimal> GetFoldStrth = (fl) =>
        {
            return 150M * fl * 1000M / 64000M;
        };
        /// <summary>
        /// Returns load × 1000 / 1600 unrounded; the rounding to one decimal happens in
        /// OnValueChangedCals.
        /// </summary>
        Func<decimal, decimal> GetCmprStrth = (cs) =>
        {
            return cs * 1000M / 1600;
        };

    }
}
