/*
 * Holds one detail row of a fold and compression strength test and keeps its derived values in
 * step as the row is edited. The plain properties read and write the backing fields silently. The
 * P-prefixed setters store the value and then call OnDetailPropertyChanged, which recomputes the
 * age and per-specimen strengths and hands the row to the averaging delegates. A derived value is
 * written back through another P setter, so one edit can cascade: a fold load sets its strength,
 * and that strength triggers the fold average. Errors inside the cascade are logged and rethrown.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 空心砌块和轻骨料混凝土小砌块 - 抗折强度试验 明细 实体类
    /// </summary>
    [Serializable]
    public class Test051801DetailEntry : BaseEntry
    {
        /// <summary>
        /// Callback given this row whenever a fold strength changes through its P setter. It is
        /// NonSerialized, so after binary deserialization it is null and nothing is called until it
        /// is set again.
        /// </summary>
        [NonSerialized]
        public Test051801DetailEntryAvgFoldStrth AutoAvgFoldStrth;
        /// <summary>
        /// Callback given this row after a compression load changes and its strength has been
        /// recomputed. It is also NonSerialized and stays null after deserialization until
        /// reattached.
        /// </summary>
        [NonSerialized]
        public Test051801DetailEntryAvgCmprStrth AutoAvgCmprStrth;

        #region Private
        private int _testdata1id;
        private string _testserialid;
        private int? _specgroupid;
        private DateTime? _formdate;
        private DateTime? _spectestdate;
        private int? _age;
        private decimal? _foldload1;
        private decimal? _foldstrth1;
        private decimal? _foldload2;
        private decimal? _foldstrth2;
        private decimal? _foldload3;
        private decimal? _foldstrth3;
        private decimal? _avgfoldstrth;
        private decimal? _cmprload1;
        private decimal? _cmprstrth1;
        private decimal? _cmprload2;
        private decimal? _cmprstrth2;
        private decimal? _cmprload3;
        private decimal? _cmprstrth3;
        private decimal? _cmprload4;
        private decimal? _cmprstrth4;
        private decimal? _cmprload5;
        private decimal? _cmprstrth5;
        private decimal? _cmprload6;
        private decimal? _cmprstrth6;
        private decimal? _avgcmprstrth;
        #endregion

        #region Public
        /// <summary>
        /// The plain accessors in this region write the fields with no notification, so assigning
        /// them recomputes nothing. Only the P-prefixed setters further down start the
        /// derived-value updates.
        /// </summary>
        public int TestData1ID
        {
            get { return _testdata1id; }
            set { _testdata1id = value; }
        }

        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        public int? SpecGroupID
        {
            get { return _specgroupid; }
            set { _specgroupid = value; }
        }

        public DateTime? FormDate
        {
            get { return _formdate; }
            set { _formdate = value; }
        }

        public DateTime? SpecTestDate
        {
            get { return _spectestdate; }
            set { _spectestdate = value; }
        }

        public int? Age
        {
            get { return _age; }
            set { _age = value; }
        }

        /// <summary>
        /// Setting this through PIsDirectFold with true clears every fold value. Setting it through
        /// IsDirectFold changes the flag without that clearing.
        /// </summary>
        private bool _isdirectfold = false;
        public bool IsDirectFold
        {
            get { return _isdirectfold; }
            set { _isdirectfold = value; }
        }

        public decimal? FoldLoad1
        {
            get { return _foldload1; }
            set { _foldload1 = value; }
        }

        public decimal? FoldStrth1
        {
            get { return _foldstrth1; }
            set { _foldstrth1 = value; }
        }

        public decimal? FoldLoad2
        {
            get { return _foldload2; }
            set { _foldload2 = value; }
        }

        public decimal? FoldStrth2
        {
            get { return _foldstrth2; }
            set { _foldstrth2 = value; }
        }

        public decimal? FoldLoad3
        {
            get { return _foldload3; }
            set { _foldload3 = value; }
        }

        public decimal? FoldStrth3
        {
            get { return _foldstrth3; }
            set { _foldstrth3 = value; }
        }

        public decimal? AvgFoldStrth
        {
            get { return _avgfoldstrth; }
            set { _avgfoldstrth = value; }
        }

        public decimal? CmprLoad1
        {
            get { return _cmprload1; }
            set { _cmprload1 = value; }
        }

        public decimal? CmprStrth1
        {
            get { return _cmprstrth1; }
            set { _cmprstrth1 = value; }
        }

        public decimal? CmprLoad2
        {
            get { return _cmprload2; }
            set { _cmprload2 = value; }
        }

        public decimal? CmprStrth2
        {
            get { return _cmprstrth2; }
            set { _cmprstrth2 = value; }
        }

        public decimal? CmprLoad3
        {
            get { return _cmprload3; }
            set { _cmprload3 = value; }
        }

        public decimal? CmprStrth3
        {
            get { return _cmprstrth3; }
            set { _cmprstrth3 = value; }
        }

        public decimal? CmprLoad4
        {
            get { return _cmprload4; }
            set { _cmprload4 = value; }
        }

        public decimal? CmprStrth4
        {
            get { return _cmprstrth4; }
            set { _cmprstrth4 = value; }
        }

        public decimal? CmprLoad5
        {
            get { return _cmprload5; }
            set { _cmprload5 = value; }
        }

        public decimal? CmprStrth5
        {
            get { return _cmprstrth5; }
            set { _cmprstrth5 = value; }
        }

        public decimal? CmprLoad6
        {
            get { return _cmprload6; }
            set { _cmprload6 = value; }
        }

        public decimal? CmprStrth6
        {
            get { return _cmprstrth6; }
            set { _cmprstrth6 = value; }
        }

        public decimal? AvgCmprStrth
        {
            get { return _avgcmprstrth; }
            set { _avgcmprstrth = value; }
        }
        #endregion

        #region P
        /// <summary>
        /// Text view of FormDate. The getter formats as yyyy-MM-dd, or returns an empty string when
        /// unset. The setter parses with DateTime.TryParse under the current culture, stores null
        /// for text that does not parse, and then recomputes Age.
        /// </summary>
        public string PFormDate
        {
            get { return _formdate.HasValue ? _formdate.Value.ToString("yyyy-MM-dd") : string.Empty; }
            set
            {
                DateTime dt = new DateTime();
                if (DateTime.TryParse(value, out dt))
                    this._formdate = dt;
                else
                    this._formdate = null;

                //通知属性变化
                OnDetailPropertyChanged("PFormDate");
            }
        }

        /// <summary>
        /// Same parsing and formatting as PFormDate, applied to the test date. A change to either
        /// date recomputes Age from both.
        /// </summary>
        public string PSpecTestDate
        {
            get { return _spectestdate.HasValue ? _spectestdate.Value.ToString("yyyy-MM-dd") : string.Empty; }
            set
            {
                DateTime dt = new DateTime();
                if (DateTime.TryParse(value, out dt))
                    this._spectestdate = dt;
                else
                    this._spectestdate = null;

                //通知属性变化
                OnDetailPropertyChanged("PSpecTestDate");
            }
        }

        /// <summary>
        /// Unlike the other P setters, PAge raises no notification, so AutoAge writing it cannot
        /// start another recalculation.
        /// </summary>
        public int? PAge
        {
            get { return _age; }
            set { _age = value; }
        }

        /// <summary>
        /// Raises PIsDirectFold. When the new value is true, every fold load, fold strength and the
        /// fold average are cleared; setting false leaves them as they are.
        /// </summary>
        public bool PIsDirectFold
        {
            get { return _isdirectfold; }
            set
            {
                _isdirectfold = value;
                //通知属性变化
                OnDetailPropertyChanged("PIsDirectFold");
            }
        }

        /// <summary>
        /// Setting a fold load recomputes the matching fold strength, or nulls it when the load is
        /// null. That strength write in turn triggers the fold averaging callback.
        /// </summary>
        public decimal? PFoldLoad1
        {
            get { return _foldload1; }
            set
            {
                _foldload1 = value;

                //通知属性变化
                OnDetailPropertyChanged("PFoldLoad1");
            }
        }

        /// <summary>
        /// Writing a fold strength directly also invokes AutoAvgFoldStrth, so a hand-entered
        /// strength is averaged the same way as a computed one.
        /// </summary>
        public decimal? PFoldStrth1
        {
            get { return _foldstrth1; }
            set
            {
                _foldstrth1 = value;

                //通知属性变化
                OnDetailPropertyChanged("PFoldStrth1");
            }
        }

        public decimal? PFoldLoad2
        {
            get { return _foldload2; }
            set
            {
                _foldload2 = value;

                //通知属性变化
                OnDetailPropertyChanged("PFoldLoad2");
            }
        }

        public decimal? PFoldStrth2
        {
            get { return _foldstrth2; }
            set
            {
                _foldstrth2 = value;

                //通知属性变化
                OnDetailPropertyChanged("PFoldStrth2");
            }
        }

        public decimal? PFoldLoad3
        {
            get { return _foldload3; }
            set
            {
                _foldload3 = value;

                //通知属性变化
                OnDetailPropertyChanged("PFoldLoad3");
            }
        }

        public decimal? PFoldStrth3
        {
            get { return _foldstrth3; }
            set
            {
                _foldstrth3 = value;

                //通知属性变化
                OnDetailPropertyChanged("PFoldStrth3");
            }
        }

        /// <summary>
        /// Storing the average raises PAvgFoldStrth. No branch in OnDetailPropertyChanged matches
        /// that name, so it never starts another recalculation.
        /// </summary>
        public decimal? PAvgFoldStrth
        {
            get { return _avgfoldstrth; }
            set
            {
                _avgfoldstrth = value;

                //通知属性变化
                OnDetailPropertyChanged("PAvgFoldStrth");
            }
        }

        /// <summary>
        /// A compression load recomputes its strength first. The same handler call then invokes
        /// AutoAvgCmprStrth, so the callback sees the new strength.
        /// </summary>
        public decimal? PCmprLoad1
        {
            get { return _cmprload1; }
            set
            {
                _cmprload1 = value;

                //通知属性变化
                OnDetailPropertyChanged("PCmprLoad1");
            }
        }

        /// <summary>
        /// Writing a compression strength directly raises PCmprStrth1, which no branch handles, so
        /// this setter on its own does not refresh the compression average.
        /// </summary>
        public decimal? PCmprStrth1
        {
            get { return _cmprstrth1; }
            set
            {
                _cmprstrth1 = value;

                //通知属性变化
                OnDetailPropertyChanged("PCmprStrth1");
            }
        }

        public decimal? PCmprLoad2
        {
            get { return _cmprload2; }
            set
            {
                _cmprload2 = value;

                //通知属性变化
                OnDetailPropertyChanged("PCmprLoad2");
            }
        }

        public decimal? PCmprStrth2
        {
            get { return _cmprstrth2; }
            set
            {
                _cmprstrth2 = value;

                //通知属性变化
                OnDetailPropertyChanged("PCmprStrth2");
            }
        }

        public decimal? PCmprLoad3
        {
            get { return _cmprload3; }
            set
            {
                _cmprload3 = value;

                //通知属性变化
                OnDetailPropertyChanged("PCmprLoad3");
            }
        }

        public decimal? PCmprStrth3
        {
            get { return _cmprstrth3; }
            set
            {
                _cmprstrth3 = value;

                //通知属性变化
                OnDetailPropertyChanged("PCmprStrth3");
            }
        }

        public decimal? PCmprLoad4
        {
            get { return _cmprload4; }
            set
            {
                _cmprload4 = value;

                //通知属性变化
                OnDetailPropertyChanged("PCmprLoad4");
            }
        }

        public decimal? PCmprStrth4
        {
            get { return _cmprstrth4; }
            set
            {
                _cmprstrth4 = value;

                //通知属性变化
                OnDetailPropertyChanged("PCmprStrth4");
            }
        }

        public decimal? PCmprLoad5
        {
            get { return _cmprload5; }
            set
            {
                _cmprload5 = value;

                //通知属性变化
                OnDetailPropertyChanged("PCmprLoad5");
            }
        }

        public decimal? PCmprStrth5
        {
            get { return _cmprstrth5; }
            set
            {
                _cmprstrth5 = value;

                //通知属性变化
                OnDetailPropertyChanged("PCmprStrth5");
            }
        }

        public decimal? PCmprLoad6
        {
            get { return _cmprload6; }
            set
            {
                _cmprload6 = value;

                //通知属性变化
                OnDetailPropertyChanged("PCmprLoad6");
            }
        }

        public decimal? PCmprStrth6
        {
            get { return _cmprstrth6; }
            set
            {
                _cmprstrth6 = value;

                //通知属性变化
                OnDetailPropertyChanged("PCmprStrth6");
            }
        }

        public decimal? PAvgCmprStrth
        {
            get { return _avgcmprstrth; }
            set
            {
                _avgcmprstrth = value;

                //通知属性变化
                OnDetailPropertyChanged("PAvgCmprStrth");
            }
        }
        #endregion

        /// <summary>
        /// Leaves every measurement, date and age null, the direct-fold flag false and both
        /// callbacks unset. Nothing is computed until a P setter runs.
        /// </summary>
        public Test051801DetailEntry()
        {}

        #region 函数
        /// <summary>
        /// Age in whole days from form date to test date, taken from TimeSpan.Days, which drops the
        /// partial day. A test 28 days and 10 hours after forming gives 28; a test date before the
        /// form date gives a negative count.
        /// </summary>
        private Func<DateTime, DateTime, int> GetAge = (std, fd) =>
        {
            return (std - fd).Days;
        };

        /// <summary>
        /// Inverse of GetAge: it steps a test date back by a days, so a test date with a = 28 gives
        /// the date 28 days earlier.
        /// </summary>
        private Func<DateTime, int, DateTime> GetFormDate = (std, a) =>
        {
            return std.AddDays(a * -1);
        };

        /// <summary>
        /// Fold strength from a load, computed as 150 × load × 1000 / 64000. A load of 10 gives
        /// 1,500,000 / 64000 = 23.4375, which the callers then pass to RoundNumeric(1).
        /// </summary>
        private Func<decimal, decimal> GetFoldStrth = (fl) =>
        {
            return 150.0M * fl * 1000 / 64000;
        };

        /// <summary>
        /// Compression strength from a load, computed as load × 1000 / 1600. A load of 80 gives
        /// 80,000 / 1600 = 50, which the callers also pass to RoundNumeric(1).
        /// </summary>
        private Func<decimal, decimal> GetCmprStrth = (cs) =>
        {
            return cs * 1000 / 1600;
        };
        #endregion

        #region
        /// <summary>
        /// Central reaction to P setter changes. Each branch tests the property name on its own, so
        /// one name can match several branches. The averaging checks come last, so they run after
        /// any strength recomputation in the same call. Nested P setter writes re-enter this method
        /// recursively.
        /// </summary>
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                // A change to either date recalculates Age from both dates.
                if (propertyName == "PFormDate" || propertyName == "PSpecTestDate")
                {
                    AutoAge();
                }

                if (propertyName == "PIsDirectFold")
                {
                    ClearFoldLoad();
                }

                // A null load clears the strength so no stale value remains. PFoldStrth1's own
                // notification then reaches the fold averaging branch through a nested call.
                if (propertyName == "PFoldLoad1")
                {
                    if (!this.FoldLoad1.HasValue)
                    {
                        this.PFoldStrth1 = null;
                    }
                    else
                    {
                        this.PFoldStrth1 = GetFoldStrth(this.FoldLoad1.Value).RoundNumeric(1);
                    }
                }

                if (propertyName == "PFoldLoad2")
                {
                    if (!this.FoldLoad2.HasValue)
                    {
                        this.PFoldStrth2 = null;
                    }
                    else
                    {
                        this.PFoldStrth2 = GetFoldStrth(this.FoldLoad2.Value).RoundNumeric(1);
                    }
                }

                if (propertyName == "PFoldLoad3")
                {
                    if (!this.FoldLoad3.HasValue)
                    {
                        this.PFoldStrth3 = null;
                    }
                    else
                    {
                        this.PFoldStrth3 = GetFoldStrth(this.FoldLoad3.Value).RoundNumeric(1);
                    }
                }

                // Compression loads follow the same pattern as fold loads. Writing the strength
                // raises PCmprStrthN, which does not trigger averaging; the load check further
                // down does that instead.
                if (propertyName == "PCmprLoad1")
                {
                    if (!this.CmprLoad1.HasValue)
                    {
                        this.PCmprStrth1 = null;
                    }
                    else
                    {
                        this.PCmprStrth1 = GetCmprStrth(this.CmprLoad1.Value).RoundNumeric(1);
                    }
                }

                if (propertyName == "PCmprLoad2")
                {
                    if (!this.CmprLoad2.HasValue)
                    {
                        this.PCmprStrth2 = null;
                    }
                    else
                    {
                        this.PCmprStrth2 = GetCmprStrth(this.CmprLoad2.Value).RoundNumeric(1);
                    }
                }

                if (propertyName == "PCmprLoad3")
                {
                    if (!this.CmprLoad3.HasValue)
                    {
                        this.PCmprStrth3 = null;
                    }
                    else
                    {
                        this.PCmprStrth3 = GetCmprStrth(this.CmprLoad3.Value).RoundNumeric(1);
                    }
                }

                if (propertyName == "PCmprLoad4")
                {
                    if (!this.CmprLoad4.HasValue)
                    {
                        this.PCmprStrth4 = null;
                    }
                    else
                    {
                        this.PCmprStrth4 = GetCmprStrth(this.CmprLoad4.Value).RoundNumeric(1);
                    }
                }

                if (propertyName == "PCmprLoad5")
                {
                    if (!this.CmprLoad5.HasValue)
                    {
                        this.PCmprStrth5 = null;
                    }
                    else
                    {
                        this.PCmprStrth5 = GetCmprStrth(this.CmprLoad5.Value).RoundNumeric(1);
                    }
                }

                if (propertyName == "PCmprLoad6")
                {
                    if (!this.CmprLoad6.HasValue)
                    {
                        this.PCmprStrth6 = null;
                    }
                    else
                    {
                        this.PCmprStrth6 = GetCmprStrth(this.CmprLoad6.Value).RoundNumeric(1);
                    }
                }

                // Fires for direct strength edits and for strengths written by the load branches
                // above, which arrive here through a nested call.
                if (propertyName == "PFoldStrth1" || propertyName == "PFoldStrth2" || propertyName == "PFoldStrth3")
                {
                    if (this.AutoAvgFoldStrth != null)
                        this.AutoAvgFoldStrth(this);
                }

                // Keyed on load names rather than strength names. It sits after the load branches,
                // so the strength for this load is already updated when the callback runs.
                if (propertyName == "PCmprLoad1" || propertyName == "PCmprLoad2" || propertyName == "PCmprLoad3" ||
                    propertyName == "PCmprLoad4" || propertyName == "PCmprLoad5" || propertyName == "PCmprLoad6")
                {
                    if (this.AutoAvgCmprStrth != null)
                        this.AutoAvgCmprStrth(this);
                }
            }
            catch (Exception ex)
            {
                // Any failure in the cascade, including one thrown by a callback, is logged with
                // its stack trace before it reaches the caller of the setter.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Sets Age from the two dates, or null when either date is missing. It writes through
        /// PAge, which raises no change, and invokes RefreshData at the end whether or not an age
        /// was computed.
        /// </summary>
        private void AutoAge()
        {
            if (!this.FormDate.HasValue || !this.SpecTestDate.HasValue)
            {
                this.PAge = null;
            }
            else
            {
                try
                {
                    int? age = GetAge(this.SpecTestDate.Value, this.FormDate.Value);
                    // Ages outside the 16-bit signed range, −32768 to 32767, are stored as null.
                    // Dates 40,000 days apart give null instead of 40000.
                    if (age != null && (age > 32767 || age < -32768))
                        age = null;

                    this.PAge = age;
                }
                catch (Exception ex)
                {
                    this.PAge = null;
                    LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                    throw ex;
                }
            }

            if (this.RefreshData != null)
                this.RefreshData();
        }

        /// <summary>
        /// Runs only when IsDirectFold is true. The loads are nulled first, and each one clears its
        /// strength and fires an averaging callback. The strengths and the average are then nulled
        /// explicitly, so AutoAvgFoldStrth may be called several times during one clear.
        /// </summary>
        private void ClearFoldLoad()
        {
            if (this.IsDirectFold)
            {
                this.PFoldLoad1 = null;
                this.PFoldLoad2 = null;
                this.PFoldLoad3 = null;
                this.PFoldStrth1 = null;
                this.PFoldStrth2 = null;
                this.PFoldStrth3 = null;
                this.PAvgFoldStrth = null;
            }
        }

        /// <summary>
        /// Returns true only when all 20 load, strength and average fields are null, as on a
        /// freshly constructed row. Dates, Age, IsDirectFold and the ids are ignored, so a row with
        /// only its dates filled still counts as empty.
        /// </summary>
        public bool CheckNull()
        {
            if (this.FoldLoad1.HasValue || this.FoldLoad2.HasValue || this.FoldLoad3.HasValue || this.FoldStrth1.HasValue || this.FoldStrth2.HasValue
                || this.FoldStrth3.HasValue || this.AvgFoldStrth.HasValue || this.CmprLoad1.HasValue || this.CmprLoad2.HasValue || this.CmprLoad3.HasValue || this.CmprLoad4.HasValue
                || this.CmprLoad5.HasValue || this.CmprLoad6.HasValue || this.CmprStrth1.HasValue || this.CmprStrth2.HasValue || this.CmprStrth3.HasValue || this.CmprStrth4.HasValue
                || this.CmprStrth5.HasValue || this.CmprStrth6.HasValue || this.AvgCmprStrth.HasValue)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion
    }
}
