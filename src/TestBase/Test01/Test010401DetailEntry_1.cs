/*
 * Stores one measurement row of a soaking test (soil heights before and after, ring and
 * weighing-box masses, volume) and recomputes the expansion ratio, wet and dry density and water
 * mass as inputs change. Plain properties read and write the backing fields silently, while the
 * P-prefixed ones, marked IgnoreProperty, write the same fields and call OnPropertyChanged.
 * OnValueChangedCals maps the changed name to the formula it feeds, invokes the AutoAvgExpaRatio,
 * AutoAvgDry or AutoAvgWater subscribers when one of those results changes, and then calls
 * RefreshData if it is set.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test01
{
    [Serializable]
    public class Test010401DetailEntry_1 : BaseEntry
    {
        /// <summary>
        /// The three callbacks are NonSerialized, so a deserialized row starts with no subscribers
        /// and they have to be attached again; the custom add and remove accessors below combine
        /// handlers into these fields.
        /// </summary>
        [NonSerialized]
        private Action autoAvgExpaRatio;
        [NonSerialized]
        private Action autoAvgDry;
        [NonSerialized]
        private Action autoAvgWater;

        public event Action AutoAvgExpaRatio
        {
            add { this.autoAvgExpaRatio += value; }
            remove { this.autoAvgExpaRatio -= value; }
        }
        public event Action AutoAvgDry
        {
            add { this.autoAvgDry += value; }
            remove { this.autoAvgDry -= value; }
        }
        public event Action AutoAvgWater
        {
            add { this.autoAvgWater += value; }
            remove { this.autoAvgWater -= value; }
        }
        /// <summary>
        /// 试验次数
        /// </summary>
        private int? _testtimes;
        /// <summary>
        /// TestTimes has no P-prefixed twin, so its name never reaches the checks in
        /// OnValueChangedCals.
        /// </summary>
        public int? TestTimes
        {
            get { return _testtimes; }
            set { _testtimes = value; }
        }
        /// <summary>
        /// 盅号
        /// </summary>
        private string _tube;
        public string Tube
        {
            get { return _tube; }
            set { _tube = value; }
        }
        /// <summary>
        /// 浸泡前土高度（cm）
        /// </summary>
        private decimal? _hbefore;
        public decimal? hBefore
        {
            get { return _hbefore; }
            set { _hbefore = value; }
        }
        /// <summary>
        /// 浸泡后土高度（cm）
        /// </summary>
        private decimal? _hafter;
        public decimal? hAfter
        {
            get { return _hafter; }
            set { _hafter = value; }
        }
        /// <summary>
        /// 膨胀比（％）
        /// </summary>
        private decimal? _exparatio;
        public decimal? ExpaRatio
        {
            get { return _exparatio; }
            set { _exparatio = value; }
        }
        /// <summary>
        /// 干土质量和环刀质量（g）
        /// </summary>
        private decimal? _mtube;
        public decimal? mTube
        {
            get { return _mtube; }
            set { _mtube = value; }
        }
        /// <summary>
        /// 湿土质量和环刀质量（g）
        /// </summary>
        private decimal? _mtubesmpl;
        public decimal? mTubeSmpl
        {
            get { return _mtubesmpl; }
            set { _mtubesmpl = value; }
        }
        /// <summary>
        /// 土样体积（cm3）
        /// </summary>
        private decimal? _v;
        public decimal? V
        {
            get { return _v; }
            set { _v = value; }
        }
        /// <summary>
        /// 湿密度（g/cm3）
        /// </summary>
        private decimal? _dwet;
        public decimal? dWet
        {
            get { return _dwet; }
            set { _dwet = value; }
        }
        /// <summary>
        /// 含水率（％）
        /// </summary>
        private decimal? _w;
        public decimal? w
        {
            get { return _w; }
            set { _w = value; }
        }
        /// <summary>
        /// 干密度（g/cm3）
        /// </summary>
        private decimal? _ddry;
        public decimal? dDry
        {
            get { return _ddry; }
            set { _ddry = value; }
        }
        /// <summary>
        /// 湿土质量和称量盒质量（g）
        /// </summary>
        private decimal? _mwettubesmpl;
        public decimal? mWetTubeSmpl
        {
            get { return _mwettubesmpl; }
            set { _mwettubesmpl = value; }
        }
        /// <summary>
        /// 水的质量（g）
        /// </summary>
        private decimal? _mwater;
        public decimal? mWater
        {
            get { return _mwater; }
            set { _mwater = value; }
        }
        /// <summary>
        /// 盅号
        /// </summary>
        [IgnoreProperty]
        public string PTube
        {
            get { return _tube; }
            // Each P setter follows this pattern: write the shared field, then raise its own name,
            // the string OnValueChangedCals compares against.
            set { this._tube = value; this.OnPropertyChanged("PTube"); }
        }
        /// <summary>
        /// 浸泡前土高度（cm）
        /// </summary>
        [IgnoreProperty]
        public decimal? PhBefore
        {
            get { return _hbefore; }
            set { this._hbefore = value; this.OnPropertyChanged("PhBefore"); }
        }
        /// <summary>
        /// 浸泡后土高度（cm）
        /// </summary>
        [IgnoreProperty]
        public decimal? PhAfter
        {
            get { return _hafter; }
            set { this._hafter = value; this.OnPropertyChanged("PhAfter"); }
        }
        /// <summary>
        /// 膨胀比（％）
        /// </summary>
        [IgnoreProperty]
        public decimal? PExpaRatio
        {
            get { return _exparatio; }
            set { this._exparatio = value; this.OnPropertyChanged("PExpaRatio"); }
        }
        /// <summary>
        /// 干土质量和环刀质量（g）
        /// </summary>
        [IgnoreProperty]
        public decimal? PmTube
        {
            get { return _mtube; }
            set { this._mtube = value; this.OnPropertyChanged("PmTube"); }
        }
        /// <summary>
        /// 湿土质量和环刀质量（g）
        /// </summary>
        [IgnoreProperty]
        public decimal? PmTubeSmpl
        {
            get { return _mtubesmpl; }
            set { this._mtubesmpl = value; this.OnPropertyChanged("PmTubeSmpl"); }
        }
        /// <summary>
        /// 土样体积（cm3）
        /// </summary>
        [IgnoreProperty]
        public decimal? PV
        {
            get { return _v; }
            set { this._v = value; this.OnPropertyChanged("PV"); }
        }
        /// <summary>
        /// 湿密度（g/cm3）
        /// </summary>
        [IgnoreProperty]
        public decimal? PdWet
        {
            get { return _dwet; }
            set { this._dwet = value; this.OnPropertyChanged("PdWet"); }
        }
        /// <summary>
        /// 含水率（％）
        /// </summary>
        [IgnoreProperty]
        public decimal? Pw
        {
            get { return _w; }
            set { this._w = value; this.OnPropertyChanged("Pw"); }
        }
        /// <summary>
        /// 干密度（g/cm3）
        /// </summary>
        [IgnoreProperty]
        public decimal? PdDry
        {
            get { return _ddry; }
            set { this._ddry = value;this.OnPropertyChanged("PdDry"); }
        }
        /// <summary>
        /// 湿土质量和称量盒质量（g）
        /// </summary>
        [IgnoreProperty]
        public decimal? PmWetTubeSmpl
        {
            get { return _mwettubesmpl; }
            set { this._mwettubesmpl = value; this.OnPropertyChanged("PmWetTubeSmpl"); }
        }
        /// <summary>
        /// 水的质量（g）
        /// </summary>
        [IgnoreProperty]
        public decimal? PmWater
        {
            get { return _mwater; }
            set {
                this._mwater = value;
                this.OnPropertyChanged("PmWater");
            }
        }

        /// <summary>
        /// The four formulas are private delegate fields; OnValueChangedCals checks their divisors
        /// before calling them. GetExp is the percent change from d2 to d1.
        /// </summary>
        Func<decimal, decimal, decimal> GetExp
            = (d1, d2) => { return (d1 - d2) / d2 * 100; };
        /// <summary>
        /// Mass difference divided by volume.
        /// </summary>
        Func<decimal, decimal, decimal,decimal> GetWet
            = (d1, d2,d3) => { return (d1 - d2) / d3; };
        /// <summary>
        /// Divides by (1 + w / 100), with w given in percent.
        /// </summary>
        Func<decimal, decimal, decimal> GetDry
            = (d1, d2) => { return d1 / (1 + 0.01m * d2); };
        Func<decimal, decimal, decimal> GetWater
            = (d1, d2) => { return d1 - d2; };
        /// <summary>
        /// Each derived field is null unless every input it needs is present and its divisor is
        /// non-zero.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // Base handling runs before any derived field here is recomputed.
                base.OnValueChangedCals(propertyName);
               
                if (propertyName == "PhAfter" || propertyName == "PhBefore")
                {
                    // Example: before 2.00 and after 2.30 give (2.30 − 2.00) / 2.00 × 100 = 15.00.
                    // A zero starting height yields null instead of a division by zero.
                    this.PExpaRatio = (this.PhAfter != null && this.PhBefore != null && this.PhBefore != 0)
                        ? this.GetExp(this.PhAfter.Value, this.PhBefore.Value).RoundNumeric(2)
                        : (decimal?)null;
                }
                if (propertyName == "PmTubeSmpl" || propertyName == "PmTube" || propertyName == "PV")
                {
                    // Example: 180.5 and 60.5 with volume 60 give 120 / 60 = 2.00. PmTubeSmpl also
                    // feeds PmWater below, so one change to it refreshes both.
                    this.PdWet = (this.PmTubeSmpl != null && this.PmTube != null && this.PV != null && this.PV != 0)
                        ? this.GetWet(this.PmTubeSmpl.Value, this.PmTube.Value, this.PV.Value).RoundNumeric(2)
                        : (decimal?)null;
                }
                if (propertyName == "PdWet" || propertyName == "Pw")
                {
                    // The guard excludes w = −100, where 1 + 0.01w is zero. Example: wet density
                    // 2.00 and w 20 give 2.00 / 1.20 ≈ 1.667, stored as 1.67.
                    this.PdDry = (this.PdWet != null && this.Pw != null && (1+ 0.01m * this.Pw) !=0)
                        ? this.GetDry(this.PdWet.Value, this.Pw.Value).RoundNumeric(2)
                        : (decimal?)null;
                }
                if (propertyName == "PmWetTubeSmpl" || propertyName == "PmTubeSmpl")
                {
                    // The difference is rounded to whole grams, e.g. 215.4 − 180.5 = 34.9 becomes
                    // 35.
                    this.PmWater = (this.PmWetTubeSmpl != null && this.PmTubeSmpl != null)
                        ? this.GetWater(this.PmWetTubeSmpl.Value, this.PmTubeSmpl.Value).RoundNumeric(0)
                        : (decimal?)null;
                }

                // Each of the three result names notifies only its own event; the null checks let
                // a row exist with no subscriber.
                if (propertyName == "PExpaRatio")
                {
                    if (this.autoAvgExpaRatio != null)
                    {
                        this.autoAvgExpaRatio();
                    }
                }
                if (propertyName == "PdDry")
                {
                    if (this.autoAvgDry != null)
                    {
                        this.autoAvgDry();
                    }
                }
                if (propertyName == "PmWater")
                {
                    if (this.autoAvgWater != null)
                    {
                        this.autoAvgWater();
                    }
                }

                // RefreshData runs after every name this method receives, whether or not any
                // branch above matched.
                if (this.RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then rethrows so the caller still sees the
                // failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
    }
}
