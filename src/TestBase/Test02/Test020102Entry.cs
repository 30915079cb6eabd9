/*
 * Computes sieve results for two parallel samples: per-sieve percentages retained, cumulative
 * percentages, passing percentages, fineness modulus and the percentage lost between the masses
 * before and after washing, each paired with an average of the two samples. Every row of DataList
 * gets MyEntryCalcs as its MyCalcs delegate. The mass setters and TestMethod also call
 * MyEntryCalcs, which does nothing unless BCalc is true. MyEntryCalcs fills each sieve row and the
 * total row, then calls GetFineModulus. OnValueChangedCals takes a property name and recomputes
 * the wash-loss rates, clears or copies masses when the method flag changes, and rewrites row
 * limits and pass rates when SieveResult changes.
 */
using System;
using System.Collections.Generic;
using Utlity;
using System.Linq;

namespace Entry.TestBase.Test02
{
    [Serializable]
    public class Test020102Entry : BaseEntry
    {
        #region 私有变量

        /// <summary>
        /// Each quantity is kept twice, with suffix 1 and 2, one for each parallel sample. The two
        /// are computed separately, and GetAvgPassRate merges each pair into its Avg field, using
        /// the single value when only one exists.
        /// </summary>
        private decimal? _mdrysmpl1;
        private decimal? _finemodulus1;
        private decimal? _mdrysmpl2;
        private decimal? _finemodulus2;
        private decimal? _avgfinemodulus;
        private Boolean bCalc = false;    //自动计算标志
        private decimal? _mbefore1;
        private decimal? _mafter1;
        private decimal? _passrate1;
        private decimal? _mbefore2;
        private decimal? _mafter2;
        private decimal? _passrate2;
        private decimal? _avgpassrate;

        #endregion

        #region 属性声明
        /// <summary>
        /// When true, MyEntryCalcs divides sieve masses by mBefore1/mBefore2, and
        /// OnValueChangedCals copies mAfter1/mAfter2 into the dry sample masses. When false,
        /// mDrySmpl1/mDrySmpl2 are the divisors and the four wash masses are cleared.
        /// </summary>
        private bool _testmethod = false;
        /// <summary>
        /// True makes rows show cumulative retained percentages as their average, with PassRate
        /// cleared. False makes them show passing percentages, 100 minus the cumulative value.
        /// </summary>
        private bool _sieveresult = false;
        /// <summary>
        /// Enables the check in GetFineModulus that withdraws AvgFineModulus when the two fineness
        /// moduli differ by more than 0.2.
        /// </summary>
        private bool _isprompt = false;
        private bool _sieveholesizeshow = false;

        /// <summary>
        /// MyEntryCalcs returns at once while this is false, so none of the setters that call it
        /// recalculate anything until it is set to true.
        /// </summary>
        public Boolean BCalc
        {
            get { return bCalc; }
            set { bCalc = value; }
        }
        /// <summary>
        /// 标准方法标识位
        /// </summary>
        public Boolean TestMethod
        {
            get { return _testmethod; }
            set
            {
                _testmethod = value;
                OnPropertyChanged("TestMethod");
                // Switching the flag changes which masses MyEntryCalcs divides by, so every row
                // percentage is rebuilt here.
                MyEntryCalcs();
            }
        }
        //筛分结果标志
        public Boolean SieveResult
        {
            get { return _sieveresult; }
            set { _sieveresult = value; OnPropertyChanged("SieveResult"); }
        }
        public Boolean IsPrompt
        {
            get { return _isprompt; }
            set { _isprompt = value; OnPropertyChanged("IsPrompt"); }
        }
        //筛孔筛号标志位
        public Boolean SieveHoleSizeShow
        {
            get { return _sieveholesizeshow; }
            set { _sieveholesizeshow = value; OnPropertyChanged("SieveHoleSizeShow"); }
        }
        /// <summary>
        /// 烘干试样1
        /// </summary>
        public decimal? mDrySmpl1
        {
            get { return _mdrysmpl1; }
            set
            {
                _mdrysmpl1 = value;
                OnPropertyChanged("mDrySmpl1");
                // With TestMethod false this mass is the divisor for every SubSieveResi, so the
                // full row recalculation runs.
                MyEntryCalcs();
            }
        }
        /// <summary>
        /// 细度模数
        /// </summary>
        public decimal? FineModulus1
        {
            get { return _finemodulus1; }
            // Written by GetFineModulus; this setter does not recompute AvgFineModulus.
            set { _finemodulus1 = value; OnPropertyChanged("FineModulus1"); }
        }
        /// <summary>
        /// 烘干试样2
        /// </summary>
        public decimal? mDrySmpl2
        {
            get { return _mdrysmpl2; }
            set
            {
                _mdrysmpl2 = value;
                OnPropertyChanged("mDrySmpl2");
                MyEntryCalcs();
            }
        }
        /// <summary>
        /// 细度模数
        /// </summary>
        public decimal? FineModulus2
        {
            get { return _finemodulus2; }
            set { _finemodulus2 = value; OnPropertyChanged("FineModulus2"); }
        }
        /// <summary>
        /// 平均细度模数
        /// </summary>
        public decimal? AvgFineModulus
        {
            get { return _avgfinemodulus; }
            set { _avgfinemodulus = value; OnPropertyChanged("AvgFineModulus"); }
        }
        /// <summary>
        /// 洗前干石子质量1
        /// </summary>
        public decimal? mBefore1
        {
            get { return _mbefore1; }
            // With TestMethod on, the pre-wash mass is the divisor for the sieve percentages, so
            // the rows are recalculated. PassRate1 itself is updated in OnValueChangedCals.
            set { _mbefore1 = value; OnPropertyChanged("mBefore1"); MyEntryCalcs(); }
        }
        /// <summary>
        /// 洗后干石子质量1
        /// </summary>
        public decimal? mAfter1
        {
            get { return _mafter1; }
            // Triggers no row recalculation by itself. OnValueChangedCals copies the value into
            // mDrySmpl1 when TestMethod is on, and that setter runs MyEntryCalcs.
            set { _mafter1 = value; OnPropertyChanged("mAfter1"); }
        }
        /// <summary>
        /// 通过率1
        /// </summary>
        public decimal? PassRate1
        {
            get { return _passrate1; }
            set { _passrate1 = value; OnPropertyChanged("PassRate1"); }
        }
        /// <summary>
        /// 洗前干石子质量2
        /// </summary>
        public decimal? mBefore2
        {
            get { return _mbefore2; }
            set { _mbefore2 = value; OnPropertyChanged("mBefore2"); MyEntryCalcs(); }
        }
        /// <summary>
        /// 洗后干石子质量2
        /// </summary>
        public decimal? mAfter2
        {
            get { return _mafter2; }
            set { _mafter2 = value; OnPropertyChanged("mAfter2"); }
        }
        /// <summary>
        /// 通过率2
        /// </summary>
        public decimal? PassRate2
        {
            get { return _passrate2; }
            set { _passrate2 = value; OnPropertyChanged("PassRate2"); }
        }
        /// <summary>
        /// 平均通过率
        /// </summary>
        public decimal? AvgPassRate
        {
            get { return _avgpassrate; }
            set { _avgpassrate = value; OnPropertyChanged("AvgPassRate"); }
        }
		
		/// <summary>
		/// MyEntryCalcs counts the rows that have a SieveHoleSize and treats the first count rows
		/// as the sieve rows plus a final total row. Rows with a size must therefore come before
		/// any row without one.
		/// </summary>
		private List<Test020102DetailEntry> datalist;

        public List<Test020102DetailEntry> DataList
        {
            get { return datalist; }
            set 
            { 
                datalist = value;
                // Hooks each row's MyCalcs delegate to MyEntryCalcs so a row can start the
                // entry-level recalculation. The value must not be null, because its enumerator is
                // taken at once.
                List<Test020102DetailEntry>.Enumerator em = datalist.GetEnumerator();
                while (em.MoveNext())
                {
                    em.Current.MyCalcs=new Test020102DetailEntry.Test020102Calcs(MyEntryCalcs);
                    
                }
            }
        }
        private List<Test020102DetailEntry> detaillist;
        public List<Test020102DetailEntry> DetailList
        {
            get { return detaillist; }
            set { detaillist = value; }
        }
        #endregion

        #region 方法声明
        /// <summary>
        /// Handles one property name per call. Several independent blocks can fire for the same
        /// name: "mAfter1" both copies the mass and recomputes PassRate1.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            int index;
            // Turning TestMethod off clears the four wash masses, since they serve as divisors and
            // copies only in that mode.
            if (propertyName == "TestMethod" && _testmethod == false)
            {
                mBefore1 = null;
                mBefore2 = null;
                mAfter1 = null;
                mAfter2 = null;
            }
            if (propertyName == "mAfter1" || propertyName == "mAfter2")
            {
                // In this mode the washed mass is the dry sample mass. Copying it through the
                // property runs MyEntryCalcs.
                if (_testmethod)
                {
                    mDrySmpl1 = mAfter1;
                    mDrySmpl2 = mAfter2;
                }
            }
            if (propertyName == "mBefore1" || propertyName == "mAfter1")
            {
                // Percentage lost between mBefore1 and mAfter1, to two decimals: 500 before and
                // 490 after gives (10*100)/500 = 2.00. A missing mass or a zero mBefore1 gives
                // null instead of a division by zero.
                if (mBefore1 != null && mAfter1 != null && mBefore1 != 0)
                {
                    PassRate1 = DataConvert.RoundNumeric((((decimal)mBefore1 - (decimal)mAfter1) * 100) / (decimal)mBefore1, 2);
                }
                else
                {
                    PassRate1 = null;
                }
            }
            if (propertyName == "mBefore2" || propertyName == "mAfter2")
            {
                // Same rule as PassRate1, applied to the second sample.
                if (mBefore2 != null && mAfter2 != null && mBefore2 != 0)
                {
                    PassRate2 = DataConvert.RoundNumeric((((decimal)mBefore2 - (decimal)mAfter2) * 100) / (decimal)mBefore2, 2);
                }
                else
                {
                    PassRate2 = null;
                }
            }
            // Set through its property so the average raises its own notification; skipped when
            // the average itself changed.
            if (propertyName != "AvgPassRate")
                AvgPassRate = GetAvgPassRate(_passrate1, _passrate2,2);
            // Each run of this branch replaces the standard limits with 100 minus themselves,
            // switching them between retained and passing form. A limit of 90 becomes 10, and a
            // second run restores 90.
            if (propertyName == "SieveResult")
            {
                // Retained view: the row average comes from the cumulative retained values, and
                // both passing values are emptied.
                if (_sieveresult)
                {
                    for (index = 0; index < datalist.Count; index++)
                    {
                        datalist[index].AvgPassRate = GetAvgPassRate(datalist[index].AccSieveResi, datalist[index].AccSieveResi2,1);

                        if (datalist[index].MaxStdPassRate != null)
                            datalist[index].MaxStdPassRate = 100 - datalist[index].MaxStdPassRate;
                        if (datalist[index].MinStdPassRate != null)
                            datalist[index].MinStdPassRate = 100 - datalist[index].MinStdPassRate;
                        datalist[index].PassRate = null;
                        datalist[index].PassRate2 = null;
                    }
                }
                else
                {
                    // Passing view: PassRate and PassRate2 become 100 minus the cumulative
                    // retained values, to one decimal. A null cumulative value leaves the existing
                    // pass rate untouched, and the average is taken from whatever the two pass
                    // rates then hold.
                    for(index=0;index<datalist.Count;index++)
                    {
                        if (datalist[index].MaxStdPassRate != null)
                            datalist[index].MaxStdPassRate = 100 - datalist[index].MaxStdPassRate;
                        if (datalist[index].MinStdPassRate != null)
                            datalist[index].MinStdPassRate = 100 - datalist[index].MinStdPassRate;
                        if (datalist[index].AccSieveResi != null)
                        {
                            datalist[index].PassRate = DataConvert.RoundNumeric(100 - (decimal)datalist[index].AccSieveResi, 1);
                        }
                        if (datalist[index].AccSieveResi2 != null)
                        {
                            datalist[index].PassRate2 = DataConvert.RoundNumeric(100 - (decimal)datalist[index].AccSieveResi2, 1);
                        }
                        datalist[index].AvgPassRate = GetAvgPassRate(datalist[index].PassRate, datalist[index].PassRate2,1);
                    }
                }
            }
        }

        /// <summary>
        /// Order matters: it sums masses into the total row, derives per-sieve and cumulative
        /// percentages and pass rates for each sieve row, updates the fineness modulus, and finally
        /// sums the per-sieve percentages into the total row.
        /// </summary>
        private void MyEntryCalcs()
        {
            if (bCalc == false) return;
            int index, count, i;
            decimal? nullobj;

            // Only rows with a sieve size count; the last of them is taken as the total row and
            // the per-sieve loop below covers every row before it (index < count-1).
            count = datalist.Count(p => p.SieveHoleSize != null && p.SieveHoleSize != string.Empty);
            // With no sized rows there is nothing to compute. Both do-while loops below start at
            // count - 2 and run their body once before testing, so they rely on at least one sieve
            // row before the total row.
            if (count == 0) return;
            i = count - 2;
            // The total row is emptied first so the sums below start from nothing rather than from
            // the previous result.
            datalist[count - 1].mSieveResi = null;
            datalist[count - 1].mSieveResi2 = null;
            datalist[count - 1].SubSieveResi = null;
            datalist[count - 1].SubSieveResi2 = null;
            // Walks the sieve rows from last to first. A null entry clears the running total, and
            // the next non-null row restarts it from 0. The total therefore ends as the sum of the
            // rows before the lowest-indexed null: masses 20, null, 30, 40 give 20, and a null
            // first row gives null.
            do{
                if (datalist[i].mSieveResi != null)
                {
                    datalist[count - 1].mSieveResi = DataConvert.RoundNumeric((datalist[count - 1].mSieveResi==null? 0:(decimal)datalist[count - 1].mSieveResi) + (decimal)datalist[i].mSieveResi,1);
                }
                else
                {
                    datalist[count - 1].mSieveResi = null;
                }
                if (datalist[i].mSieveResi2 != null)
                {
                    datalist[count - 1].mSieveResi2 = DataConvert.RoundNumeric((datalist[count - 1].mSieveResi2 == null ? 0 : (decimal)datalist[count - 1].mSieveResi2) + (decimal)datalist[i].mSieveResi2,1);
                }
                else
                {
                    datalist[count - 1].mSieveResi2 = null;
                }
                i--;
            }while(i>= 0);
            // The per-sieve percentage retained divides by the pre-wash mass when TestMethod is
            // on, and by the dry sample mass otherwise. For example, 50 on a sieve with a divisor
            // of 500 gives 50*100/500 = 10.0. A null mass or a null or zero divisor gives null.
            for (index = 0; index < (count-1); index++)
            {
                if (_testmethod)
                {
                    
                    if (datalist[index].mSieveResi != null && mBefore1 != null && mBefore1 != 0)
                    {
                        datalist[index].SubSieveResi = DataConvert.RoundNumeric((decimal)datalist[index].mSieveResi * 100 / (decimal)mBefore1, 1);
                    }
                    else
                    {
                        nullobj = null;
                        datalist[index].SubSieveResi = nullobj;
                    }

                    if (datalist[index].mSieveResi2 != null && mBefore2 != null && mBefore2 != 0)
                    {
                        datalist[index].SubSieveResi2 = DataConvert.RoundNumeric((decimal)datalist[index].mSieveResi2 * 100 / (decimal)mBefore2, 1);
                    }
                    else
                    {
                        nullobj = null;
                        datalist[index].SubSieveResi2 = nullobj;
                    }
                }
                else
                {
                    if (datalist[index].mSieveResi != null && mDrySmpl1 != null && mDrySmpl1 != 0)
                    {
                        datalist[index].SubSieveResi = DataConvert.RoundNumeric((decimal)datalist[index].mSieveResi * 100 / (decimal)mDrySmpl1, 1);
                    }
                    else
                    {
                        nullobj = null;
                        datalist[index].SubSieveResi = nullobj;
                    }

                    if (datalist[index].mSieveResi2 != null && mDrySmpl2 != null && mDrySmpl2 != 0)
                    {
                        datalist[index].SubSieveResi2 = DataConvert.RoundNumeric((decimal)datalist[index].mSieveResi2 * 100 / (decimal)mDrySmpl2, 1);
                    }
                    else
                    {
                        nullobj = null;
                        datalist[index].SubSieveResi2 = nullobj;
                    }
                }

                // The cumulative value adds this row's percentage to the previous row's cumulative
                // value in list order, so percentages 5, 10, 20 give 5, 15, 35. Once any row is
                // null, every later cumulative value is null too.
                if (datalist[index].SubSieveResi != null)
                {
                    if (index == 0)
                    {
                        datalist[index].AccSieveResi = DataConvert.RoundNumeric((decimal)datalist[index].SubSieveResi, 1);
                    }
                    else
                    {
                        if (datalist[index - 1].AccSieveResi != null)
                        {
                            datalist[index].AccSieveResi = DataConvert.RoundNumeric((decimal)datalist[index].SubSieveResi + (decimal)datalist[index - 1].AccSieveResi, 1);
                        }
                        else
                        {
                            nullobj = null;
                            datalist[index].AccSieveResi = nullobj;
                        }
                    }
                }
                else
                {
                    nullobj = null;
                    datalist[index].AccSieveResi = nullobj;
                }

                if (datalist[index].SubSieveResi2 != null)
                {
                    if (index == 0)
                    {
                        datalist[index].AccSieveResi2 = DataConvert.RoundNumeric((decimal)datalist[index].SubSieveResi2, 1);
                    }
                    else
                    {
                        if (datalist[index - 1].AccSieveResi2!= null)
                        {
                            datalist[index].AccSieveResi2 = DataConvert.RoundNumeric((decimal)datalist[index].SubSieveResi2 + (decimal)datalist[index - 1].AccSieveResi2, 1);
                        }
                        else
                        {
                            nullobj = null;
                            datalist[index].AccSieveResi2 = nullobj;
                        }
                    }
                }
                else
                {
                    nullobj = null;
                    datalist[index].AccSieveResi2 = nullobj;
                }

                // Same retained-or-passing choice as the SieveResult branch of OnValueChangedCals,
                // applied to the freshly computed row. Unlike that branch, a null cumulative value
                // here does null the pass rate.
                if (_sieveresult)
                {
                    datalist[index].PassRate = null;
                    datalist[index].PassRate2 = null;
                    datalist[index].AvgPassRate = GetAvgPassRate(datalist[index].AccSieveResi, datalist[index].AccSieveResi2,1);
                }
                else
                {
                    if (datalist[index].AccSieveResi != null)
                    {
                        datalist[index].PassRate = DataConvert.RoundNumeric(100 - (decimal)datalist[index].AccSieveResi, 1);
                    }
                    else
                    {
                        datalist[index].PassRate = null;
                    }

                    if (datalist[index].AccSieveResi2 != null)
                    {
                        datalist[index].PassRate2 = DataConvert.RoundNumeric(100 - (decimal)datalist[index].AccSieveResi2, 1);
                    }
                    else
                    {
                        datalist[index].PassRate2 = null;
                    }
                    datalist[index].AvgPassRate = GetAvgPassRate(datalist[index].PassRate, datalist[index].PassRate2, 1);
                }
            }
            // Must follow the row loop, because the fineness modulus reads the AccSieveResi values
            // just computed.
            GetFineModulus();

            // Sums the per-sieve percentages into the total row, with the same null-reset rule as
            // the mass sum above.
            i = count - 2;
            do
            {
                if (datalist[i].SubSieveResi != null)
                {
                    datalist[count - 1].SubSieveResi = DataConvert.RoundNumeric((datalist[count - 1].SubSieveResi == null ? 0 : (decimal)datalist[count - 1].SubSieveResi) + (decimal)datalist[i].SubSieveResi, 1);
                }
                else
                {
                    datalist[count - 1].SubSieveResi = null;
                }
                if (datalist[i].SubSieveResi2 != null)
                {
                    datalist[count - 1].SubSieveResi2 = DataConvert.RoundNumeric((datalist[count - 1].SubSieveResi2 == null ? 0 : (decimal)datalist[count - 1].SubSieveResi2) + (decimal)datalist[i].SubSieveResi2, 1);
                }
                else
                {
                    datalist[count - 1].SubSieveResi2 = null;
                }
                i--;
            } while (i >= 0);
        }

        /// <summary>
        /// Needs rows whose SieveHoleSize strings are exactly "0.15", "0.3", "0.6", "1.18", "2.36"
        /// and "4.75". A spelling such as "0.30" does not match, and then the moduli are cleared.
        /// </summary>
        private void GetFineModulus()
        {
            decimal? s150, s300, s600, s1180, s2360, s4750;
            bool a, b, c, d, e, f;



            a = datalist.Exists(p => p.SieveHoleSize == "0.15");
            b = datalist.Exists(p => p.SieveHoleSize == "0.3");
            c = datalist.Exists(p => p.SieveHoleSize == "0.6");
            d = datalist.Exists(p => p.SieveHoleSize == "1.18");
            e = datalist.Exists(p => p.SieveHoleSize == "2.36");
            f = datalist.Exists(p => p.SieveHoleSize == "4.75");

            if (a && b && c && d && e && f)
            {
                s150 = datalist.Find(p => p.SieveHoleSize == "0.15").AccSieveResi;
                s300 = datalist.Find(p => p.SieveHoleSize == "0.3").AccSieveResi;
                s600 = datalist.Find(p => p.SieveHoleSize == "0.6").AccSieveResi;
                s1180 = datalist.Find(p => p.SieveHoleSize == "1.18").AccSieveResi;
                s2360 = datalist.Find(p => p.SieveHoleSize == "2.36").AccSieveResi;
                s4750 = datalist.Find(p => p.SieveHoleSize == "4.75").AccSieveResi;
                if ((s150 != null) && (s300 != null) && (s600 != null) && (s1180 != null) && (s2360 != null) && (s4750 != null) && ((100-(decimal)s4750) != 0))
                {
                    // Fineness modulus = (sum of the five finer cumulative values - 5 * A4.75) /
                    // (100 - A4.75). With 4.75:5, 2.36:15, 1.18:35, 0.6:60, 0.3:80 and 0.15:95
                    // this gives (285 - 25) / 95 = 2.7368, rounded with 2 digits. An A4.75 of 100
                    // is excluded by the guard above and yields null.
                    FineModulus1 = DataConvert.RoundNumeric((((decimal)s150 + (decimal)s300 + (decimal)s600 + (decimal)s1180 + (decimal)s2360 - ((decimal)s4750 * 5)) / (100 - (decimal)s4750)), 2);
                }
                else
                {
                    FineModulus1 = null;
                }



                // Same formula, applied to the second sample's cumulative values.
                s150 = datalist.Find(p => p.SieveHoleSize == "0.15").AccSieveResi2;
                s300 = datalist.Find(p => p.SieveHoleSize == "0.3").AccSieveResi2;
                s600 = datalist.Find(p => p.SieveHoleSize == "0.6").AccSieveResi2;
                s1180 = datalist.Find(p => p.SieveHoleSize == "1.18").AccSieveResi2;
                s2360 = datalist.Find(p => p.SieveHoleSize == "2.36").AccSieveResi2;
                s4750 = datalist.Find(p => p.SieveHoleSize == "4.75").AccSieveResi2;

                if ((s150 != null) && (s300 != null) && (s600 != null) && (s1180 != null) && (s2360 != null) && (s4750 != null) && ((100 - (decimal)s4750) != 0))
                {
                    FineModulus2 = DataConvert.RoundNumeric((((decimal)s150 + (decimal)s300 + (decimal)s600 + (decimal)s1180 + (decimal)s2360 - ((decimal)s4750 * 5)) / (100 - (decimal)s4750)), 2);
                }
                else
                {
                    FineModulus2 = null;
                }
                // GetAvgPassRate serves here as a general pair average, with two decimals.
                AvgFineModulus = GetAvgPassRate(FineModulus1, FineModulus2, 2);
            }
            else
            {
                // Writes the fields directly, so no change notification is raised for these
                // cleared values.
                _finemodulus1 = null;
                _finemodulus2 = null;
                _avgfinemodulus = null;
            }
            // The warning is reset on every run, so it remains only while the current moduli still
            // disagree.
            OverProofInfo = string.Empty;
            if (_isprompt)
            {
                if (_finemodulus1 != null && _finemodulus2 != null)
                {
                    // For example, 2.74 and 2.50 differ by 0.24, which is over 0.2, so the warning
                    // is set and the average is withdrawn through its property.
                    if (Math.Abs((decimal)_finemodulus1 - (decimal)_finemodulus2) > 0.2m)
                    {
                        OverProofInfo = "两次试验的细度模数之差大于0.2，请重新试验!";
                        AvgFineModulus = null;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the mean of the two values, the one present if only one is, or null when both
        /// are missing, passing len to DataConvert.RoundNumeric. For example, 15.2 and 15.6 give
        /// 15.4, and 15.2 with null gives 15.2.
        /// </summary>
        private decimal? GetAvgPassRate(decimal? obj1,decimal? obj2,int len)
        {
            decimal? obj = null;
            if (obj1 == null)
            {
                if (obj2 == null)
                {
                    obj = null;
                }
                else
                {
                    obj = DataConvert.RoundNumeric((decimal)obj2, len);
                }
            }
            else
            {
                if (obj2 == null)
                {
                    obj = DataConvert.RoundNumeric((decimal)obj1, len);
                }
                else
                {
                    obj = DataConvert.RoundNumeric(((decimal)obj1 + (decimal)obj2) / 2, len);
                }
            }
            return obj;
        }
        #endregion
    }
}
