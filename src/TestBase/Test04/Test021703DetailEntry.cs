/*
 * Derives the percentages for one sieve-size row of a two-run sieve analysis. Retained mass over
 * sample mass gives the percent retained. An external delegate supplies the cumulative percent
 * retained, 100 minus that gives the percent passing, and the two runs' passing values are
 * averaged. OnValueChangedCals drives this: each branch keys on one property name and writes a
 * derived P-property, whose setter passes its own name to OnPropertyChanged. Plain-named
 * properties share the same backing fields but raise nothing when set.
 */
using System;

namespace Entry.TestBase.Test04
{
    /// <summary>
    /// The delegate fields are marked NonSerialized, so they are null after deserialization until
    /// reassigned, which is why each call through them is null-checked.
    /// </summary>
    [Serializable]
    public class Test021703DetailEntry : BaseEntry
    {
        //输出 - 刷新数据委托
        [NonSerialized]
        public Test021703EntryRefreshData RefreshData;

        //外部 - 计算累计筛余百分率
        [NonSerialized]
        public Test021703DetailEntryGetPctAccSieveResi GetPctAccSieveResi;

        private int _testdata1id;
        public int TestData1ID { get { return this._testdata1id; } set { this._testdata1id = value; } }

        private string _testserialid;
        public string TestSerialID { get { return _testserialid; } set { _testserialid = value; } }

        /// <summary>
        /// PSieveSize reads this field and is what OnValueChangedCals passes to GetPctAccSieveResi,
        /// so it must be set before a percent-retained change reaches that branch, or .Value
        /// throws.
        /// </summary>
        private decimal? _sievesize;
        public decimal? SieveSize { get { return _sievesize; } set { _sievesize = value; } }

        /// <summary>
        /// Suffix 1 is the first run and suffix 2 the second; setting a plain property here skips
        /// the notification its P-prefixed twin raises.
        /// </summary>
        private decimal? _msubsieveresi1;
        public decimal? mSubSieveResi1 { get { return _msubsieveresi1; } set { _msubsieveresi1 = value; } }

        private decimal? _pctsubsieveresi1;
        public decimal? PctSubsieveResi1 { get { return _pctsubsieveresi1; } set { _pctsubsieveresi1 = value; } }

        private decimal? _pctaccsieveresi1;
        public decimal? PctAccSieveResi1 { get { return _pctaccsieveresi1; } set { _pctaccsieveresi1 = value; } }

        private decimal? _pctpass1;
        public decimal? PctPass1 { get { return _pctpass1; } set { _pctpass1 = value; } }

        private decimal? _msubsieveresi2;
        public decimal? mSubSieveResi2 { get { return _msubsieveresi2; } set { _msubsieveresi2 = value; } }

        private decimal? _pctsubsieveresi2;
        public decimal? PctSubsieveResi2 { get { return _pctsubsieveresi2; } set { _pctsubsieveresi2 = value; } }

        private decimal? _pctaccsieveresi2;
        public decimal? PctAccSieveResi2 { get { return _pctaccsieveresi2; } set { _pctaccsieveresi2 = value; } }

        private decimal? _pctpass2;
        public decimal? PctPass2 { get { return _pctpass2; } set { _pctpass2 = value; } }

        /// <summary>
        /// Null unless both runs have a passing value; neither this nor PAvgPctPass notifies when
        /// set.
        /// </summary>
        private decimal? _avgpctpass;
        public decimal? AvgPctPass { get { return _avgpctpass; } set { _avgpctpass = value; } }

        private string _stdpctpass;
        public string StdPctPass { get { return _stdpctpass; } set { _stdpctpass = value; } }

        //--- Calc Field

        //筛孔
        public decimal? PSieveSize { get { return _sievesize; } set { _sievesize = value; } }

        //筛余质量1
        public decimal? PmSubSieveResi1 { get { return _msubsieveresi1; } set { _msubsieveresi1 = value; OnPropertyChanged("PmSubSieveResi1"); } }

        //百分率
        public decimal? PPctSubsieveResi1 { get { return _pctsubsieveresi1; } set { _pctsubsieveresi1 = value; OnPropertyChanged("PPctSubsieveResi1"); } }

        //累计筛余百分率
        public decimal? PPctAccSieveResi1 { get { return _pctaccsieveresi1; } set { _pctaccsieveresi1 = value; OnPropertyChanged("PPctAccSieveResi1"); } }

        //通过率
        public decimal? PPctPass1 { get { return _pctpass1; } set { _pctpass1 = value; OnPropertyChanged("PPctPass1"); } }

        //筛余量2
        public decimal? PmSubSieveResi2 { get { return _msubsieveresi2; } set { _msubsieveresi2 = value; OnPropertyChanged("PmSubSieveResi2"); } }

        //百分率
        public decimal? PPctSubsieveResi2 { get { return _pctsubsieveresi2; } set { _pctsubsieveresi2 = value; OnPropertyChanged("PPctSubsieveResi2"); } }

        //累计筛余百分率
        public decimal? PPctAccSieveResi2 { get { return _pctaccsieveresi2; } set { _pctaccsieveresi2 = value; OnPropertyChanged("PPctAccSieveResi2"); } }

        //通过率
        public decimal? PPctPass2 { get { return _pctpass2; } set { _pctpass2 = value; OnPropertyChanged("PPctPass2"); } }

        //平均通过率

        public decimal? PAvgPctPass { get { return _avgpctpass; } set { _avgpctpass = value; } }

        //级配范围

        public string PStdPctPass { get { return _stdpctpass; } set { _stdpctpass = value; } }

        /// <summary>
        /// Divisor of run 1's percent retained; PmSmpl1 calls OnValueChangedCals itself rather than
        /// OnPropertyChanged, so the percentage is recomputed as soon as it is set.
        /// </summary>
        private decimal? _msmpl1;
        public decimal? mSmpl1 { get { return _msmpl1; } set { _msmpl1 = value; } }
        public decimal? PmSmpl1 { get { return _msmpl1; } set { _msmpl1 = value; OnValueChangedCals("PmSmpl1"); } }

        private decimal? _msmpl2;
        public decimal? mSmpl2 { get { return _msmpl2; } set { _msmpl2 = value; } }
        public decimal? PmSmpl2 { get { return _msmpl2; } set { _msmpl2 = value; OnValueChangedCals("PmSmpl2"); } }

        //获取筛余百分率
        Func<decimal, decimal, decimal> GetPctSubsieveResi = (mssr, ms) =>
        {
            // 12.5 g retained from a 500 g sample gives 12.5 * 100 / 500 = 2.5; callers ensure ms
            // is non-zero.
            return (mssr * 100 / ms);
        };

        //获取通过率
        Func<decimal, decimal> GetPctPass = pasr =>
        {
            // Complement of the cumulative percent retained, e.g. 37.4 gives 62.6.
            return (100 - pasr);
        };

        //获取平均通过率
        Func<decimal, decimal, decimal> GetAvgPctPass = (pp1, pp2) => (pp1 + pp2) / 2;
        public Test021703DetailEntry()
        {
        }

        //计算相关事件
        public override void OnValueChangedCals(string propertyName)
        {
            // The branches are independent ifs tested in order, and the names their P-property
            // writes pass to OnPropertyChanged match later branches here (percent retained,
            // cumulative, passing, average).
            try
            {
                //获取筛余百分率1
                if (propertyName == "PmSubSieveResi1" || propertyName == "PmSmpl1")
                {
                    AutoPctSubsieveResi1();
                }

                //获取筛余百分率2
                if (propertyName == "PmSubSieveResi2" || propertyName == "PmSmpl2")
                {
                    AutoPctSubsieveResi2();
                }

                //获取累计筛余百分率1
                if (propertyName == "PPctSubsieveResi1")
                {
                    if (GetPctAccSieveResi != null)
                    {
                        // The cumulative value comes from the external delegate, given this row's
                        // sieve size and run number 1 (2 below); RefreshData is called only after
                        // the delegate, and only if both are set.
                        GetPctAccSieveResi(this.PSieveSize.Value, 1);
                        if (RefreshData != null) RefreshData();
                    }
                }

                //获取累计筛余百分率2
                if (propertyName == "PPctSubsieveResi2")
                {
                    if (GetPctAccSieveResi != null)
                    {
                        GetPctAccSieveResi(this.PSieveSize.Value, 2);
                        if (RefreshData != null) RefreshData();
                    }
                }

                //获取通过率1
                if (propertyName == "PPctAccSieveResi1")
                {
                    // A null cumulative value clears the percent passing rather than leaving a
                    // stale one.
                    if (this.PPctAccSieveResi1.HasValue)
                    {
                        this.PPctPass1 = Utlity.DataConvert.RoundNumeric(GetPctPass(this.PPctAccSieveResi1.Value), 1);
                    }
                    else
                    {
                        this.PPctPass1 = null;
                    }
                }

                //获取通过率2
                if (propertyName == "PPctAccSieveResi2")
                {
                    if (this.PPctAccSieveResi2.HasValue)
                    {
                        this.PPctPass2 = Utlity.DataConvert.RoundNumeric(GetPctPass(this.PPctAccSieveResi2.Value), 1);
                    }
                    else
                    {
                        this.PPctPass2 = null;
                    }
                }

                //获取平均通过率
                if (propertyName == "PPctPass1" || propertyName == "PPctPass2")
                {
                    // Averaged only when both runs have values, e.g. 62.6 and 58.0 give 60.3;
                    // either missing clears it.
                    if (this.PPctPass1.HasValue && this.PPctPass2.HasValue)
                    {
                        this.PAvgPctPass = Utlity.DataConvert.RoundNumeric(GetAvgPctPass(this.PPctPass1.Value, this.PPctPass2.Value), 1);
                    }
                    else
                    {
                        this.PAvgPctPass = null;
                    }
                }
            }
            catch (Exception err)
            {
                // Logs message and stack trace, then rethrows so the caller still sees the
                // failure.
                Utlity.LogManage.GetInstance().WriteError(err.Message + "\n" + err.StackTrace);
                throw err;
            }
        }

        //自动计算筛余百分率1
        void AutoPctSubsieveResi1()
        {
            // Both masses and a non-zero sample mass are needed, which keeps GetPctSubsieveResi
            // from dividing by zero; otherwise the percentage becomes null (run 2 below works the
            // same way).
            if (this.PmSubSieveResi1 != null && this.PmSmpl1 != null && this.PmSmpl1 != 0)
            {
                this.PPctSubsieveResi1 = Utlity.DataConvert.RoundNumeric(GetPctSubsieveResi(this.PmSubSieveResi1.Value, this.PmSmpl1.Value), 1);
            }
            else
            {
                this.PPctSubsieveResi1 = null;
            }
        }

        //自动计算筛余百分率2
        void AutoPctSubsieveResi2()
        {
            if (this.PmSubSieveResi2 != null && this.PmSmpl2 != null && this.PmSmpl2 != 0)
            {
                this.PPctSubsieveResi2 = Utlity.DataConvert.RoundNumeric(GetPctSubsieveResi(this.PmSubSieveResi2.Value, this.PmSmpl2.Value), 1);
            }
            else
            {
                this.PPctSubsieveResi2 = null;
            }
        }
    }
}
