/*
 * Holds the inputs and results of a fine-aggregate sieving record, kept for two parallel samples
 * that are suffixed 1 and 2. Setting a sample mass calls MyDetailCalcs, and the rows in DataList
 * are given a delegate to it. While BCalc is true, MyDetailCalcs fills four summary rows at the
 * end of the list, then each sieve row's percentage, cumulative value, pass rates and average.
 * OnValueChangedCals reacts to named property changes: in TestMethod mode it copies the
 * after-masses into the dry masses, and it derives PassRate1, PassRate2 and their mean. When
 * SieveResult changes, it switches the rows between pass-rate and retained-value form. TestMethod
 * picks the divisor for the row percentages, and SieveResult picks which per-row columns are
 * filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test02
{
    /// <summary>
    /// 细集料筛分试验
    /// </summary>
    [Serializable]
    public class Test020101Entry : BaseEntry
    {
        /// <summary>
        /// Mode flag behind TestMethod. When true, after-masses are copied into dry masses, and row
        /// percentages are taken against the last summary row instead of the sieved total.
        /// </summary>
        private bool _testmethod = false;
        /// <summary>
        /// Gate for MyDetailCalcs. Setting it neither notifies nor recalculates, so rows stay as
        /// they are until a mass or row changes afterwards.
        /// </summary>
        public bool BCalc
        {
            get
            {
                return bCalc;
            }
            set
            {
                bCalc = value;
            }
        }
        /// <summary>
        /// Starts false, so every MyDetailCalcs call returns at once until BCalc is set.
        /// </summary>
        private bool bCalc=false;
        /// <summary>
        /// Notifies on change but doesn't recalculate. OnValueChangedCals has no branch for
        /// "TestMethod", so existing rows keep values from the previous mode until the next mass or
        /// row change.
        /// </summary>
        public bool TestMethod
        {
            get
            {
                return _testmethod;
            }
            set
            {
                _testmethod = value;
                this.OnPropertyChanged("TestMethod");
            }
        }
        /// <summary>
        /// Backing flag for SieveResult. When true, rows show only averaged cumulative retained
        /// values and their PassRate columns stay null.
        /// </summary>
        private bool _sieveresult = false;
        /// <summary>
        /// Each reported change runs the SieveResult branch of OnValueChangedCals, which mirrors
        /// the standard limits of every row.
        /// </summary>
        public bool SieveResult
        {
            get
            {
                return _sieveresult;
            }
            set
            {
                _sieveresult = value;
                this.OnPropertyChanged("SieveResult");
            }
        }

        /// <summary>
        /// Dry mass of sample 1. It is the divisor for the loss percentage in MyDetailCalcs, and a
        /// zero value skips that division.
        /// </summary>
        private decimal? _mdrysmpl1;
        public decimal? mDrySmpl1
        {
            get
            {
                return _mdrysmpl1;
            }
            set
            {
                _mdrysmpl1 = value;

                this.OnPropertyChanged("mDrySmpl1");
                // Recalculation runs after the notification, so every derived row column follows
                // the new mass. It only takes effect while bCalc is true.
                this.MyDetailCalcs();
            }
        }

        private decimal? _mdrysmpl2;
        public decimal? mDrySmpl2
        {
            get
            {
                return _mdrysmpl2;
            }
            set
            {
                _mdrysmpl2 = value;
                this.OnPropertyChanged("mDrySmpl2");
                this.MyDetailCalcs();
            }
        }

        /// <summary>
        /// Sample 1 mass before washing. It feeds PassRate1, and in TestMethod mode it also feeds
        /// the last summary row.
        /// </summary>
        private decimal? _mbefore1;
        public decimal? mBefore1
        {
            get
            {
                return _mbefore1;
            }
            set
            {
                _mbefore1 = value;
                this.OnPropertyChanged("mBefore1");
                this.MyDetailCalcs();
            }
        }
        private decimal? _mafter1;
        public decimal? mAfter1
        {
            get
            {
                return _mafter1;
            }
            set
            {
                _mafter1 = value;
                this.OnPropertyChanged("mAfter1");
                this.MyDetailCalcs();
            }
        }
        /// <summary>
        /// Set only by OnValueChangedCals, with two decimals. It is null when either mass is
        /// missing or mBefore1 is zero.
        /// </summary>
        private decimal? _passrate1;
        public decimal? PassRate1
        {
            get
            {
                return _passrate1;
            }
            set
            {
                _passrate1 = value;
                this.OnPropertyChanged("PassRate1");
            }
        }

        private decimal? _mbefore2;
        public decimal? mBefore2
        {
            get
            {
                return _mbefore2;
            }
            set
            {
                _mbefore2 = value;
                this.OnPropertyChanged("mBefore2");
                this.MyDetailCalcs();
            }
        }
        private decimal? _mafter2;
        public decimal? mAfter2
        {
            get
            {
                return _mafter2;
            }
            set
            {
                _mafter2 = value;
                this.OnPropertyChanged("mAfter2");
                this.MyDetailCalcs();
            }
        }
        private decimal? _passrate2;
        public decimal? PassRate2
        {
            get
            {
                return _passrate2;
            }
            set
            {
                _passrate2 = value;
                this.OnPropertyChanged("PassRate2");
            }
        }

        /// <summary>
        /// Mean of PassRate1 and PassRate2 from GetAvgPassRate. When only one of them exists, that
        /// one is used alone.
        /// </summary>
        private decimal? _avgpassrate;
        public decimal? AvgPassRate
        {
            get
            {
                return _avgpassrate;
            }
            set
            {
                _avgpassrate = value;
                this.OnPropertyChanged("AvgPassRate");
            }
        }

        /// <summary>
        /// Rows must be ordered as sieve rows first, then four summary rows: total, difference,
        /// loss percentage and the TestMethod base. MyDetailCalcs addresses them by position from
        /// the count of rows that have a sieve size.
        /// </summary>
        private List<Test020101DetailEntry> list;
        public List<Test020101DetailEntry> DataList
        {
            get
            {
                return list;
            }
            set
            {
                list = value;

                // Hands each row a delegate bound to this instance's MyDetailCalcs. A list
                // assigned by any other route gets no delegate.
                foreach (Test020101DetailEntry dEntry in list)
                {
                    dEntry.myCalcs = new Test020101DetailEntry.Test020101Calcs(MyDetailCalcs);
                }
            }
        }

        /// <summary>
        /// Stored and returned only. None of the calculations here read it.
        /// </summary>
        private List<Test020101DetailEntry> listDetail;
        public List<Test020101DetailEntry> DetailList
        {
            get
            {
                return listDetail;
            }
            set
            {
                listDetail = value;
            }
        }

        /// <summary>
        /// Dispatches on the changed property's name. Several branches set other properties, which
        /// may report their own changes in turn. The early branches reach MyDetailCalcs through the
        /// mass setters.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (propertyName == "mAfter1" || propertyName == "mAfter2")
            {
                if (_testmethod)
                {
                    // Setting through the properties, not the fields, notifies the view and reruns
                    // MyDetailCalcs with the copied dry masses.
                    this.mDrySmpl1 = this.mAfter1;
                    this.mDrySmpl2 = this.mAfter2;
                }
            }
            if (propertyName == "mBefore1" || propertyName == "mAfter1")
            {
                // A zero mBefore1 would divide by zero, so it yields null just as a missing mass
                // does.
                if (this._mbefore1.HasValue && this._mafter1.HasValue && this._mbefore1.Value != 0)
                {
                    // Percentage of mass lost between before and after, to two decimals. For
                    // example, before 500 and after 490 give 10 * 100 / 500 = 2.00.
                    PassRate1 = DataConvert.RoundNumeric((this._mbefore1.Value - this._mafter1.Value) * 100 / this._mbefore1.Value, 2);
                }
                else
                {
                    PassRate1 = null;
                }
            }
            if (propertyName == "mBefore2" || propertyName == "mAfter2")
            {
                if (this._mbefore2.HasValue && this._mafter2.HasValue && this._mbefore2.Value != 0)
                {
                    PassRate2 = DataConvert.RoundNumeric((this._mbefore2.Value - this._mafter2.Value) * 100 / this._mbefore2.Value, 2);
                }
                else
                {
                    PassRate2 = null;
                }
            }
            // The average is recomputed on every property change but its own, through its property
            // so that it raises its own notification.
            if (propertyName != "AvgPassRate")
                AvgPassRate = GetAvgPassRate(_passrate1, _passrate2, 2);
            // Because the standard limits are mirrored on every SieveResult change, alternating
            // true and false keeps them consistent with the column being shown.
            if (propertyName == "SieveResult")
            {
                // Retained mode: each row's average comes from the cumulative retained values of
                // both samples, to one decimal.
                if (this._sieveresult)
                {
                    for (int i = 0; i < this.list.Count; i++)
                    {
                        list[i].AvgPassRate = this.GetAvgPassRate(list[i].AccSieveResi, list[i].AccSieveResi2, 1);
                        if (list[i].MaxStdPassRate.HasValue)
                        {
                            // Converts a pass-rate limit into a retained limit, for example 90
                            // becomes 10. Applying it twice gives back the original value.
                            list[i].MaxStdPassRate = 100 - list[i].MaxStdPassRate.Value;
                        }
                        if (list[i].MinStdPassRate.HasValue)
                        {
                            list[i].MinStdPassRate = 100 - list[i].MinStdPassRate.Value;
                        }
                        // Pass rates are cleared so that only retained values remain in this mode.
                        list[i].PassRate = null;
                        list[i].PassRate2 = null;
                    }
                }
                else
                {
                    // Pass-rate mode: limits are mirrored back, and pass rates are rebuilt as 100
                    // minus the cumulative retained value, for example 100 - 35.2 = 64.8.
                    for (int i = 0; i < this.list.Count; i++)
                    {
                        if (list[i].MaxStdPassRate.HasValue)
                        {
                            list[i].MaxStdPassRate = 100 - list[i].MaxStdPassRate.Value;
                        }
                        if (list[i].MinStdPassRate.HasValue)
                        {
                            list[i].MinStdPassRate = 100 - list[i].MinStdPassRate.Value;
                        }
                        if (list[i].AccSieveResi.HasValue)
                        {
                            list[i].PassRate = DataConvert.RoundNumeric(100 - list[i].AccSieveResi.Value, 1);
                        }
                        else
                        {
                            list[i].PassRate = null;
                        }
                        if (list[i].AccSieveResi2.HasValue)
                        {
                            list[i].PassRate2 = DataConvert.RoundNumeric(100 - list[i].AccSieveResi2.Value, 1);
                        }
                        else
                        {
                            list[i].PassRate2 = null;
                        }
                        list[i].AvgPassRate = this.GetAvgPassRate(list[i].PassRate, list[i].PassRate2, 1);
                    }
                }
            }
        }

        /// <summary>
        /// 筛分通过率计算
        /// </summary>
        private void MyDetailCalcs()
        {
            // Skips all row work until BCalc is true.
            if (!bCalc)
            {
                return;
            }
            // Counts rows that have a non-null, non-empty sieve size. The code treats them as the
            // first iRows entries of the list.
            int iRows = list.Count(p => p.SieveHoleSize != null && p.SieveHoleSize != string.Empty);
            if (iRows != 0)
            {              

                int i;

                // Index of the last sieve row. The do-while below runs at least once from here, so
                // the layout needs at least five counted rows.
                int iTemp = iRows - 5;
                //各筛分计筛余合计
                this.list[iRows - 4].mSieveResi = null;
                this.list[iRows - 4].mSieveResi2 = null; 
                this.list[iRows - 4].SubSieveResi = null;
                this.list[iRows - 4].SubSieveResi2 = null;
                // Walks from the last sieve row up to row 0, adding each mass to the total row and
                // rounding to one decimal. A null mass resets the total to null, and the next
                // non-null row starts the sum again from zero.
                do
                {
                    if (list[iTemp].mSieveResi != null)
                    {
                        list[iRows - 4].mSieveResi = DataConvert.RoundNumeric((list[iRows - 4].mSieveResi ?? 0) + list[iTemp].mSieveResi.Value, 1);
                    }
                    else
                    {
                        list[iRows - 4].mSieveResi = null;
                    }
                    if (list[iTemp].mSieveResi2 != null)
                    {
                        list[iRows - 4].mSieveResi2 = DataConvert.RoundNumeric((list[iRows - 4].mSieveResi2 ?? 0) + list[iTemp].mSieveResi2.Value, 1);
                    }
                    else
                    {
                        list[iRows - 4].mSieveResi2 = null;
                    }
                    iTemp--;
                }
                while (iTemp >= 0);

                //分计筛余
                this.OverProofInfo = string.Empty;
                // Only with both a dry mass and a total can the difference and loss rows be
                // derived. Otherwise all three lower summary rows are cleared.
                if (this.mDrySmpl1 != null && list[iRows - 4].mSieveResi != null)
                {
                    if (this.mDrySmpl1.Value != 0)
                    {
                        // Difference row equals dry mass minus sieved total, for example 500 -
                        // 498.5 = 1.5.
                        list[iRows - 3].mSieveResi = DataConvert.RoundNumeric(this.mDrySmpl1.Value - list[iRows - 4].mSieveResi.Value, 1);
                        // Loss percentage against the dry mass. Here 1.5 * 100 / 500 = 0.3, which
                        // does not exceed the 0.3 threshold checked next.
                        list[iRows - 2].mSieveResi = DataConvert.RoundNumeric(list[iRows - 3].mSieveResi.Value * 100 / this.mDrySmpl1.Value, 1);
                    }
                    // Either sample can set the warning. It was cleared just before, so it
                    // reflects only this run.
                    if (list[iRows - 2].mSieveResi != null && list[iRows - 2].mSieveResi > 0.3M)
                    {
                        this.OverProofInfo = "损耗率超过0.3%，请重新试验！";
                    }
                    if (this._testmethod)
                    {
                        if (this.mBefore1 != null && list[iRows - 3].mSieveResi != null)
                        {
                            // In TestMethod mode, the last row becomes the before-wash mass minus
                            // the difference, for example 500 - 1.5 = 498.5. It is the divisor for
                            // the row percentages below.
                            list[iRows - 1].mSieveResi = DataConvert.RoundNumeric(this.mBefore1.Value - list[iRows - 3].mSieveResi.Value, 1) ;
                        }
                        else
                        {
                            list[iRows - 1].mSieveResi = null;
                        }
                    }
                }
                else
                {
                    list[iRows - 3].mSieveResi = null;
                    list[iRows - 2].mSieveResi = null;
                    list[iRows - 1].mSieveResi = null;
                }

                // Same derivation for sample 2, using mDrySmpl2 and the second mass columns.
                if (this.mDrySmpl2 != null && list[iRows - 4].mSieveResi2 != null)
                {
                    if (this.mDrySmpl2.Value != 0)
                    {
                        list[iRows - 3].mSieveResi2 = DataConvert.RoundNumeric(this.mDrySmpl2.Value - list[iRows - 4].mSieveResi2.Value, 1);
                        list[iRows - 2].mSieveResi2 = DataConvert.RoundNumeric(list[iRows - 3].mSieveResi2.Value * 100 / this.mDrySmpl2.Value, 1);
                    }
                    if (list[iRows - 2].mSieveResi2 != null && list[iRows - 2].mSieveResi2 > 0.3M)
                    {
                        this.OverProofInfo = "损耗率超过0.3%，请重新试验！";
                    }
                    if (this._testmethod)
                    {
                        if (this.mBefore2 != null && list[iRows - 3].mSieveResi2 != null)
                        {
                            list[iRows - 1].mSieveResi2 = DataConvert.RoundNumeric(this.mBefore2.Value - list[iRows - 3].mSieveResi2.Value, 1);
                        }
                        else
                        {
                            list[iRows - 1].mSieveResi2 = null;
                        }
                    }
                }
                else
                {
                    list[iRows - 3].mSieveResi2 = null;
                    list[iRows - 2].mSieveResi2 = null;
                    list[iRows - 1].mSieveResi2 = null;
                }

                //重新分样
                if (this._testmethod == true)
                {
                    // In TestMethod mode, the total row's percentage is the total measured against
                    // the last summary row.
                    if (list[iRows - 4].mSieveResi != null && list[iRows - 1].mSieveResi != null)
                    {
                        list[iRows - 4].SubSieveResi = DataConvert.RoundNumeric(list[iRows - 4].mSieveResi.Value * 100 / list[iRows - 1].mSieveResi.Value, 1);
                    }
                    else
                    {
                        list[iRows - 4].SubSieveResi = null;
                    }
                    if (list[iRows - 4].mSieveResi2 != null && list[iRows - 1].mSieveResi2 != null)
                    {
                        list[iRows - 4].SubSieveResi2 = DataConvert.RoundNumeric(list[iRows - 4].mSieveResi2.Value * 100 / list[iRows - 1].mSieveResi2.Value, 1);
                    }
                    else
                    {
                        list[iRows - 4].SubSieveResi2 = null;
                    }
                }
                else
                {
                    // Outside TestMethod mode, the total row is fixed at 100 whenever a total
                    // exists.
                    if (list[iRows - 4].mSieveResi != null)
                    {
                        list[iRows - 4].SubSieveResi = 100;
                    }
                    else
                    {
                        list[iRows - 4].SubSieveResi = null;
                    }

                    if (list[iRows - 4].mSieveResi2 != null)
                    {
                        list[iRows - 4].SubSieveResi2 = 100;
                    }
                    else
                    {
                        list[iRows - 4].SubSieveResi2 = null;
                    }
                }

                // Runs over the sieve rows only, from 0 to iRows - 5. Each row's cumulative value
                // uses rows above it, so the order matters.
                for (i = 0; i <= iRows - 5; i++)
                {
                    //分计筛余百分率
                    if (_testmethod)
                    {
                        // In TestMethod mode, each row's percentage divides by the last summary
                        // row's mass.
                        if (list[i].mSieveResi != null && list[iRows - 1].mSieveResi != null)
                        {
                            list[i].SubSieveResi = DataConvert.RoundNumeric(list[i].mSieveResi.Value * 100 / list[iRows - 1].mSieveResi.Value, 1);
                        }
                        else
                        {
                            list[i].SubSieveResi = null;
                        }

                        if (list[i].mSieveResi2 != null && list[iRows - 1].mSieveResi2 != null)
                        {
                            list[i].SubSieveResi2 = DataConvert.RoundNumeric(list[i].mSieveResi2.Value * 100 / list[iRows - 1].mSieveResi2.Value, 1);
                        }
                        else
                        {
                            list[i].SubSieveResi2 = null;
                        }
                    }
                    else
                    {
                        // The divisor, dry mass minus the difference row, works out to the sieved
                        // total. A zero divisor or any missing operand yields null.
                        if (list[i].mSieveResi != null && this.mDrySmpl1 != null && list[iRows - 3].mSieveResi != null && this.mDrySmpl1.Value - list[iRows - 3].mSieveResi.Value != 0)
                        {
                            // For example, mass 50 with dry 500 and difference 1.5 gives 50 * 100
                            // / 498.5 = 10.03, rounded to 10.0.
                            list[i].SubSieveResi = DataConvert.RoundNumeric(list[i].mSieveResi.Value * 100 / (this.mDrySmpl1.Value - list[iRows - 3].mSieveResi.Value), 1);
                        }
                        else
                        {
                            list[i].SubSieveResi = null;
                        }

                        if (list[i].mSieveResi2 != null && this.mDrySmpl2 != null && list[iRows - 3].mSieveResi2 != null && this.mDrySmpl2.Value - list[iRows - 3].mSieveResi2.Value != 0)
                        {
                            list[i].SubSieveResi2 = DataConvert.RoundNumeric(list[i].mSieveResi2.Value * 100 / (this.mDrySmpl2.Value - list[iRows - 3].mSieveResi2.Value), 1);
                        }
                        else
                        {
                            list[i].SubSieveResi2 = null;
                        }
                    }

                    //累计筛余百分率
                    if (list[i].SubSieveResi != null)
                    {
                        // The first row's cumulative value is its own percentage. Later rows add
                        // the cumulative value above them, for example 10.0 then 20.0 give 10.0
                        // and 30.0.
                        if (i == 0)
                        {
                            list[i].AccSieveResi = DataConvert.RoundNumeric(list[i].SubSieveResi.Value, 1);
                        }
                        else
                        {
                            // If the row above has no cumulative value, the search falls back to
                            // the nearest earlier row that has one.
                            if (list[i - 1].AccSieveResi != null)
                            {
                                list[i].AccSieveResi = DataConvert.RoundNumeric(list[i].SubSieveResi.Value + list[i - 1].AccSieveResi.Value, 1);
                            }
                            else
                            {
                                list[i].AccSieveResi = DataConvert.RoundNumeric(list[i].SubSieveResi.Value, 1);
                                // Starts at i - 2 because i - 1 is already known to be null. If no
                                // earlier row has a value, the row's own percentage is kept.
                                for (int j = i - 2; j >= 0; j--)
                                {
                                    if (list[j].AccSieveResi != null)
                                    {
                                        list[i].AccSieveResi = DataConvert.RoundNumeric(list[i].SubSieveResi.Value + list[j].AccSieveResi.Value, 1);
                                        // Setting j to -1 ends the backward search at the first
                                        // match.
                                        j = -1;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        list[i].AccSieveResi = null;
                    }
                    // Same cumulative rule for sample 2's column.
                    if (list[i].SubSieveResi2 != null)
                    {
                        if (i == 0)
                        {
                            list[i].AccSieveResi2 = DataConvert.RoundNumeric(list[i].SubSieveResi2.Value, 1);
                        }
                        else
                        {
                            if (list[i - 1].AccSieveResi2 != null)
                            {
                                list[i].AccSieveResi2 = DataConvert.RoundNumeric(list[i].SubSieveResi2.Value + list[i - 1].AccSieveResi2.Value, 1);
                            }
                            else
                            {
                                list[i].AccSieveResi2 = DataConvert.RoundNumeric(list[i].SubSieveResi2.Value, 1);
                                for (int j = i - 2; j >= 0; j--)
                                {
                                    if (list[j].AccSieveResi2 != null)
                                    {
                                        list[i].AccSieveResi2 = DataConvert.RoundNumeric(list[i].SubSieveResi2.Value + list[j].AccSieveResi2.Value, 1);
                                        j = -1;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        list[i].AccSieveResi2 = null;
                    }
                    // Same column choice as the SieveResult branch of OnValueChangedCals, so a
                    // recalculation keeps the current display mode.
                    if (this._sieveresult)
                    {
                        list[i].PassRate = null;
                        list[i].PassRate2 = null;
                        list[i].AvgPassRate = this.GetAvgPassRate(list[i].AccSieveResi, list[i].AccSieveResi2, 1);
                    }
                    else
                    {
                        // A pass rate is 100 minus the cumulative retained value, and it is null
                        // when that value is missing.
                        if (list[i].AccSieveResi != null)
                        {
                            list[i].PassRate = DataConvert.RoundNumeric(100 - list[i].AccSieveResi.Value, 1);
                        }
                        else
                        {
                            list[i].PassRate = null;
                        }
                        if (list[i].AccSieveResi2 != null)
                        {
                            list[i].PassRate2 = DataConvert.RoundNumeric(100 - list[i].AccSieveResi2.Value, 1);
                        }
                        else
                        {
                            list[i].PassRate2 = null;
                        }
                        // Row average of the two samples' pass rates, to one decimal.
                        list[i].AvgPassRate = this.GetAvgPassRate(list[i].PassRate, list[i].PassRate2, 1);
                    }

                }
            }
        }

        /// <summary>
        /// Returns the mean of two optional values rounded to len decimals. When only one is
        /// present it returns that one rounded, and when neither is, it returns null.
        /// </summary>
        private decimal? GetAvgPassRate(decimal? obj1, decimal? obj2, int len)
        {
            decimal? avg = null;
            if (obj1 == null)
            {
                if (obj2 == null)
                {
                    avg = null;
                }
                else
                {
                    avg = DataConvert.RoundNumeric(obj2.Value, len);
                }
            }
            else
            {
                if (obj2 == null)
                {
                    avg = DataConvert.RoundNumeric(obj1.Value , len);
                }
                else
                {
                    // For example, 20.0 and 21.0 with len 1 give 20.5.
                    avg = DataConvert.RoundNumeric((obj1.Value + obj2.Value) / 2, len);
                }
            }
            return avg;
        }
    }
}
