/*
 * Holds one set of mix inputs and derives a chain of rounded values from them: PrepStrth,
 * CalcWaterCementRatio, SelectWaterCementRatio, WaterUsage, CementUsage, FineAggrUsage and
 * CoarseAggrUsage. Each value has a plain property that only stores its field and a P-prefixed
 * twin that stores the same field and raises OnPropertyChanged with its own name.
 * OnValueChangedCals branches on those same names to pick which later values to recompute, and the
 * Set* methods store an input and call it directly. Ratio, cement and aggregate results are copied
 * into the first D5List row, design strength and SpecSize go to every D6List row, and PrepStrth
 * and WaterUsage are passed to SetPrepStrth and SetWater subscribers.
 */
namespace Entry.TestBase.Test04
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;
    using Utlity;

    [Serializable]
    public class Test050401DetailEntry2 : BaseEntry
    {
        /// <summary>
        /// Marked NonSerialized so subscribers are not written out with the entry; after
        /// deserialization the field is null, which the null check before each invocation in
        /// OnValueChangedCals tolerates.
        /// </summary>
        [NonSerialized]
        private Action<decimal?> setPrepStrthHandler;
        [NonSerialized]
        private Action<decimal?> setWaterHandler;
        /// <summary>
        /// Each backing field below is shared by a plain property and a P-prefixed property (S/PS,
        /// A/PA and so on), so writing through either changes the same value; only the P form
        /// raises a notification.
        /// </summary>
        private decimal? _s;
        private decimal? _prepstrth;
        private decimal? _a;
        private decimal? _b;
        private decimal? _coefextra;
        private decimal? _calcwatercementratio;
        private decimal? _selectwatercementratio;
        private decimal? _unitusage;
        private decimal? _waterusage;
        private decimal? _cementusage;
        private decimal? _sandrate;
        private decimal? _daprtoraircont;
        private decimal? _fineaggrusage;
        private decimal? _coarseaggrusage;
        private decimal? _concretedesignstrth;
        private decimal? _cementcmprstrth;
        private string _cementstrthgrade;
        private decimal? _dcement;
        private decimal? _daprtcoarseaggr;
        private decimal? _daprtfineaggr;
        private decimal? _admixturereducewater;
        public string _specsize;
        private string _coarseaggrtype;
        private List<Test050401DetailE2D6> d6List;
        private List<Test050401DetailE2D5> d5List;
        /// <summary>
        /// AddNewRowD5 and AddNewRowD6 compare against the literals 2 and 3 rather than these
        /// constants, so a change to a cap must be made in both places.
        /// </summary>
        public const int DETAIL5_COUNT = 2;
        public const int DETAIL6_COUNT = 3;
        /// <summary>
        /// IsWaterOrCement picks the formula in AutoWaterUsage and Method picks the formulas in
        /// AutoFineAggrUsage and AutoCoarseAggrUsage; both start false.
        /// </summary>
        private bool _iswaterorcement = false;
        private bool _method = false;

        /// <summary>
        /// The lists start empty rather than null because the D6List loops and both AddNewRow
        /// methods use them without a null check; the D5List accesses in OnValueChangedCals do
        /// check for null.
        /// </summary>
        public Test050401DetailEntry2()
        {
            this.D6List = new List<Test050401DetailE2D6>();
            this.D5List = new List<Test050401DetailE2D5>();
        }

        /// <summary>
        /// Computes (1 - arg1/1000 - arg2/arg3 - 0.01*arg4) * arg5 * arg6 / (arg5 * (100/arg7 - 1)
        /// + arg6). Throws DivideByZeroException if arg3 or arg7 is zero or the final divisor is
        /// zero, so callers must rule those out.
        /// </summary>
        private decimal GetFineAggrUsage2(decimal arg1, decimal arg2, decimal arg3, decimal arg4, decimal arg5, decimal arg6, decimal arg7) => ((((((decimal.One - (arg1 / 1000M)) - (arg2 / arg3)) - (0.01M * arg4)) * arg5) * arg6) / ((arg5 * ((100M / arg7) - decimal.One)) + arg6));

        /// <summary>
        /// Add and remove are Synchronized, so each locks on this instance while combining or
        /// removing the delegate.
        /// </summary>
        public event Action<decimal?> SetPrepStrth
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add => 
                this.setPrepStrthHandler += value;
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove => 
                this.setPrepStrthHandler -= value;
        }

        public event Action<decimal?> SetWater
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add => 
                this.setWaterHandler += value;
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove => 
                this.setWaterHandler -= value;
        }

        public decimal? S
        {
            get => 
                this._s;
            set => 
                this._s = value;
        }

        public decimal? PrepStrth
        {
            get => 
                this._prepstrth;
            set => 
                this._prepstrth = value;
        }

        public decimal? A
        {
            get => 
                this._a;
            set => 
                this._a = value;
        }

        public decimal? B
        {
            get => 
                this._b;
            set => 
                this._b = value;
        }

        /// <summary>
        /// Copies both values without raising notifications; SetPAB below does the same through PA
        /// and PB, raising "PA" and then "PB".
        /// </summary>
        public void SetAB(AnB value)
        {
            this.A = value.A;
            this.B = value.B;
        }

        public decimal? CoefExtra
        {
            get => 
                this._coefextra;
            set => 
                this._coefextra = value;
        }

        public decimal? CalcWaterCementRatio
        {
            get => 
                this._calcwatercementratio;
            set => 
                this._calcwatercementratio = value;
        }

        public decimal? PS
        {
            get => 
                this._s;
            set
            {
                this._s = value;
                // "PS" is one of the two names that make OnValueChangedCals recompute PrepStrth.
                this.OnPropertyChanged("PS");
            }
        }

        public decimal? PPrepStrth
        {
            get => 
                this._prepstrth;
            set
            {
                this._prepstrth = value;
                this.OnPropertyChanged("PPrepStrth");
            }
        }

        public decimal? PA
        {
            get => 
                this._a;
            set
            {
                this._a = value;
                this.OnPropertyChanged("PA");
            }
        }

        public decimal? PB
        {
            get => 
                this._b;
            set
            {
                this._b = value;
                this.OnPropertyChanged("PB");
            }
        }

        public void SetPAB(AnB value)
        {
            this.PA = value.A;
            this.PB = value.B;
        }

        public decimal? PCoefExtra
        {
            get => 
                this._coefextra;
            set
            {
                this._coefextra = value;
                this.OnPropertyChanged("PCoefExtra");
            }
        }

        public decimal? PCalcWaterCementRatio
        {
            get => 
                this._calcwatercementratio;
            set
            {
                this._calcwatercementratio = value;
                this.OnPropertyChanged("PCalcWaterCementRatio");
            }
        }

        public decimal? SelectWaterCementRatio
        {
            get => 
                this._selectwatercementratio;
            set => 
                this._selectwatercementratio = value;
        }

        public bool IsWaterOrCement
        {
            get => 
                this._iswaterorcement;
            set => 
                this._iswaterorcement = value;
        }

        public decimal? UnitUsage
        {
            get => 
                this._unitusage;
            set => 
                this._unitusage = value;
        }

        public decimal? WaterUsage
        {
            get => 
                this._waterusage;
            set => 
                this._waterusage = value;
        }

        public decimal? CementUsage
        {
            get => 
                this._cementusage;
            set => 
                this._cementusage = value;
        }

        public decimal? SandRate
        {
            get => 
                this._sandrate;
            set => 
                this._sandrate = value;
        }

        public bool Method
        {
            get => 
                this._method;
            set => 
                this._method = value;
        }

        public decimal? dAprtOrAirCont
        {
            get => 
                this._daprtoraircont;
            set => 
                this._daprtoraircont = value;
        }

        public decimal? FineAggrUsage
        {
            get => 
                this._fineaggrusage;
            set => 
                this._fineaggrusage = value;
        }

        public decimal? CoarseAggrUsage
        {
            get => 
                this._coarseaggrusage;
            set => 
                this._coarseaggrusage = value;
        }

        public decimal? PSelectWaterCementRatio
        {
            get => 
                this._selectwatercementratio;
            set
            {
                this._selectwatercementratio = value;
                this.OnPropertyChanged("PSelectWaterCementRatio");
            }
        }

        public bool PIsWaterOrCement
        {
            get => 
                this._iswaterorcement;
            set
            {
                this._iswaterorcement = value;
                this.OnPropertyChanged("PIsWaterOrCement");
            }
        }

        public decimal? PUnitUsage
        {
            get => 
                this._unitusage;
            set
            {
                this._unitusage = value;
                this.OnPropertyChanged("PUnitUsage");
            }
        }

        public decimal? PWaterUsage
        {
            get => 
                this._waterusage;
            set
            {
                this._waterusage = value;
                this.OnPropertyChanged("PWaterUsage");
            }
        }

        public decimal? PCementUsage
        {
            get => 
                this._cementusage;
            set
            {
                this._cementusage = value;
                this.OnPropertyChanged("PCementUsage");
            }
        }

        public decimal? PSandRate
        {
            get => 
                this._sandrate;
            set
            {
                this._sandrate = value;
                this.OnPropertyChanged("PSandRate");
            }
        }

        public bool PMethod
        {
            get => 
                this._method;
            set
            {
                this._method = value;
                this.OnPropertyChanged("PMethod");
            }
        }

        public decimal? PdAprtOrAirCont
        {
            get => 
                this._daprtoraircont;
            set
            {
                this._daprtoraircont = value;
                this.OnPropertyChanged("PdAprtOrAirCont");
            }
        }

        public decimal? PFineAggrUsage
        {
            get => 
                this._fineaggrusage;
            set
            {
                this._fineaggrusage = value;
                this.OnPropertyChanged("PFineAggrUsage");
            }
        }

        public decimal? PCoarseAggrUsage
        {
            get => 
                this._coarseaggrusage;
            set
            {
                this._coarseaggrusage = value;
                this.OnPropertyChanged("PCoarseAggrUsage");
            }
        }

        public decimal? ConcreteDesignStrth
        {
            get => 
                this._concretedesignstrth;
            set => 
                this._concretedesignstrth = value;
        }

        /// <summary>
        /// Recalculates from the new design strength first and then pushes the raw value into every
        /// D6List row.
        /// </summary>
        public void SetConcreteDesignStrth(decimal? value)
        {
            this.ConcreteDesignStrth = value;
            this.OnValueChangedCals("PConcreteDesignStrth");
            this.SetPConcreteDesignStrth();
        }

        public decimal? CementCmprStrth
        {
            get => 
                this._cementcmprstrth;
            set => 
                this._cementcmprstrth = value;
        }

        public void SetCementCmprStrth(decimal? value)
        {
            this.CementCmprStrth = value;
            this.OnValueChangedCals("PCementCmprStrth");
        }

        public string CementStrthGrade
        {
            get => 
                this._cementstrthgrade;
            set => 
                this._cementstrthgrade = value;
        }

        public void SetCementStrthGrade(string value)
        {
            this.CementStrthGrade = value;
            this.OnValueChangedCals("PCementStrthGrade");
        }

        public decimal? dCement
        {
            get => 
                this._dcement;
            set => 
                this._dcement = value;
        }

        public void SetdCement(decimal? value)
        {
            this.dCement = value;
            this.OnValueChangedCals("PdCement");
        }

        public decimal? dAprtCoarseAggr
        {
            get => 
                this._daprtcoarseaggr;
            set => 
                this._daprtcoarseaggr = value;
        }

        public void SetdAprtCoarseAggr(decimal? value)
        {
            this.dAprtCoarseAggr = value;
            this.OnValueChangedCals("PdAprtCoarseAggr");
        }

        public decimal? dAprtFineAggr
        {
            get => 
                this._daprtfineaggr;
            set => 
                this._daprtfineaggr = value;
        }

        public void SetddAprtFineAggr(decimal? value)
        {
            this.dAprtFineAggr = value;
            this.OnValueChangedCals("PdAprtFineAggr");
        }

        /// <summary>
        /// A null assignment is stored as 0, so after any assignment the value is never null and
        /// the water formulas treat a missing entry as no reduction; the field is null only until
        /// its first assignment.
        /// </summary>
        public decimal? AdmixtureReduceWater
        {
            get => 
                this._admixturereducewater;
            set
            {
                if (value.HasValue)
                {
                    this._admixturereducewater = value;
                }
                else
                {
                    _admixturereducewater = 0M;
                }
            }
        }

        public void SetAdmixtureReduceWater(decimal? value)
        {
            this.AdmixtureReduceWater = value;
            this.OnValueChangedCals("PAdmixtureReduceWater");
        }

        /// <summary>
        /// Each assignment also copies the new value into every D6List row through the rows'
        /// SpecSize; PSpecSize below copies through the rows' PSpecSize instead.
        /// </summary>
        public string SpecSize
        {
            get => 
                this._specsize;
            set
            {
                this._specsize = value;
                this.SetSpecSize();
            }
        }

        public string PSpecSize
        {
            get => 
                this._specsize;
            set
            {
                this._specsize = value;
                this.SetPSpecSize();
            }
        }

        /// <summary>
        /// No branch in OnValueChangedCals matches "CoarseAggrType", so this setter only reaches
        /// RefreshData; the lookup of A and B from the type runs through SetCoarseAggrType, which
        /// passes "PCoarseAggrType".
        /// </summary>
        public string CoarseAggrType
        {
            get => 
                this._coarseaggrtype;
            set
            {
                this._coarseaggrtype = value;
                this.OnValueChangedCals("CoarseAggrType");
            }
        }

        /// <summary>
        /// Writes the field directly, so the OnValueChangedCals call here is the only one made for
        /// this change.
        /// </summary>
        public void SetCoarseAggrType(string value)
        {
            this._coarseaggrtype = value;
            this.OnValueChangedCals("PCoarseAggrType");
        }

        public List<Test050401DetailE2D6> D6List
        {
            get => 
                this.d6List;
            set => 
                this.d6List = value;
        }

        public List<Test050401DetailE2D5> D5List
        {
            get => 
                this.d5List;
            set => 
                this.d5List = value;
        }
        /// <summary>
        /// arg1 + 1.645 * arg2; with arg1 = 30 and arg2 = 4 this gives 30 + 6.58 = 36.58, rounded
        /// by the caller to 36.6.
        /// </summary>
        private Func<decimal, decimal, decimal> GetPrepStrth1 = (arg1, arg2) => (arg1 + (1.645M * arg2));

        /// <summary>
        /// arg1 * 1.15; with arg1 = 60 this gives 69.0.
        /// </summary>
        private Func<decimal, decimal> GetPrepStrth2 = arg1 => (arg1 * 1.15M);

        /// <summary>
        /// arg1*arg2 / (arg3 + arg1*arg4*arg2), called as (A, fce, PrepStrth, B); with A = 0.5, fce
        /// = 40, PrepStrth = 36.6, B = 0.2 this is 20 / (36.6 + 4) = 0.4926, rounded to 0.49.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal, decimal> GetCalcWaterCementRatio = (arg1, arg2, arg3, arg4) => ((arg1 * arg2) / (arg3 + ((arg1 * arg4) * arg2)));

        /// <summary>
        /// Product of the parsed grade value and CoefExtra; a grade of 42.5 with a coefficient of
        /// 1.1 gives 46.75.
        /// </summary>
        private Func<decimal, decimal, decimal> GetCalculateCmprStrth = (arg1, arg2) => (arg1 * arg2);

        /// <summary>
        /// WaterUsage / SelectWaterCementRatio; 170 / 0.49 = 346.9, rounded by the caller to 347.
        /// </summary>
        private Func<decimal, decimal, decimal> GetCementUsage = (arg1, arg2) => (arg1 / arg2);

        /// <summary>
        /// arg1 * (1 - arg2/100); a UnitUsage of 200 with AdmixtureReduceWater 15 gives 170.
        /// </summary>
        private Func<decimal, decimal, decimal> GetWaterUsage1 = (arg1, arg2) => (arg1 * (decimal.One - (arg2 / 100M)));

        /// <summary>
        /// arg1 * arg2 * (1 - arg3/100); UnitUsage 400, ratio 0.49 and reduction 15 give 166.6,
        /// rounded by the caller to 167.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetWaterUsage2 = (arg1, arg2, arg3) => ((arg1 * arg2) * (decimal.One - (arg3 / 100M)));

        /// <summary>
        /// SandRate percent of what remains after water and cement; with 2400, 170, 347 and 35 this
        /// is 0.35 * 1883 = 659.05, rounded to 659.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal, decimal> GetFineAggrUsage1 = (arg1, arg2, arg3, arg4) => ((arg1 / 100M) * ((arg2 - arg3) - arg4));

        /// <summary>
        /// Remainder after water, cement and fine aggregate; 2400 - 170 - 347 - 659 = 1224.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal, decimal> GetCoarseAggrUsage1 = (arg1, arg2, arg3, arg4) => (((arg1 - arg2) - arg3) - arg4);

        /// <summary>
        /// arg1 * (100 - arg2) / arg2; a fine value of 665 with SandRate 35 gives 665 * 65 / 35 =
        /// 1235.
        /// </summary>
        private Func<decimal, decimal, decimal> GetCoarseAggrUsage2 = (arg1, arg2) => ((arg1 * (100M - arg2)) / arg2);

        /// <summary>
        /// Writes through the rows' P setter, so each row is notified rather than only updated.
        /// </summary>
        public void SetPConcreteDesignStrth()
        {
            foreach (Test050401DetailE2D6 detail in this.D6List)
            {
                detail.PConcreteDesignStrth = this.ConcreteDesignStrth;
            }
        }

        public void SetSpecSize()
        {
            foreach (Test050401DetailE2D6 detail in this.D6List)
            {
                detail.SpecSize = this.SpecSize;
            }
        }

        public void SetPSpecSize()
        {
            foreach (Test050401DetailE2D6 detail in this.D6List)
            {
                detail.PSpecSize = this.SpecSize;
            }
        }

        /// <summary>
        /// Does nothing once three rows exist. A new row takes the current ConcreteDesignStrth and
        /// the shared RefreshData delegate but not SpecSize, which reaches rows only when SpecSize
        /// or PSpecSize is next assigned.
        /// </summary>
        public void AddNewRowD6()
        {
            if (this.D6List.Count < 3)
            {
                Test050401DetailE2D6 item = new Test050401DetailE2D6 {
                    ConcreteDesignStrth = this.ConcreteDesignStrth,
                    RefreshData = this.RefreshData
                };
                this.D6List.Add(item);
                if (this.RefreshData != null)
                {
                    this.RefreshData();
                }
            }
        }

        /// <summary>
        /// MixPropCode is the count before adding plus one, so the two rows get 1 and 2; a third
        /// call is ignored. If a row is removed and another added, the new code can repeat an
        /// existing one.
        /// </summary>
        public void AddNewRowD5()
        {
            if (this.D5List.Count < 2)
            {
                Test050401DetailE2D5 item = new Test050401DetailE2D5 {
                    MixPropCode = new int?(this.D5List.Count + 1),
                    RefreshData = this.RefreshData
                };
                this.D5List.Add(item);
                if (this.RefreshData != null)
                {
                    this.RefreshData();
                }
            }
        }

        /// <summary>
        /// Every branch is a separate if, so one name can trigger several recalculations in the
        /// order written; the order matters because later steps read values stored by earlier ones.
        /// RefreshData runs once at the end of each call that does not throw.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // At or above 60 the design strength alone sets PrepStrth (times 1.15, one
                // decimal); below 60 it needs S as well (plus 1.645 * S); with no design strength
                // the result is null.
                if ((propertyName == "PConcreteDesignStrth") || (propertyName == "PS"))
                {
                    if (this.ConcreteDesignStrth.HasValue)
                    {
                        if (this.ConcreteDesignStrth.Value >= 60M)
                        {
                            this.PPrepStrth = DataConvert.RoundNumeric(this.GetPrepStrth2(this.ConcreteDesignStrth.Value), 1);
                        }
                        else
                        {
                            // Inside this branch the design strength is already below 60, so only
                            // a null S leads to null.
                            if ((this.ConcreteDesignStrth.Value >= 60M) || (this.S == null))
                            {
                                this.PPrepStrth = null;
                            }
                            else
                            {
                                this.PPrepStrth = DataConvert.RoundNumeric(this.GetPrepStrth1(this.ConcreteDesignStrth.Value, this.S.Value), 1);
                            }
                        }
                    }
                    else
                    {
                        this.PPrepStrth = null;
                    }
                }
                // Grade and CoefExtra affect the ratio only when CementCmprStrth is null, because
                // a measured CementCmprStrth is used directly as fce; so those two names trigger a
                // recalculation only in that case.
                if ((propertyName == "PCementCmprStrth") || (propertyName == "PA") || (propertyName == "PPrepStrth") || (propertyName == "PB") || ((this.CementCmprStrth == null) && ((propertyName == "PCementStrthGrade") || (propertyName == "PCoefExtra"))))
                {
                    this.AutoCalcWaterCementRatio();
                }
                // The calculated ratio is copied to the selected ratio only while the selected one
                // is null; once SelectWaterCementRatio holds a value, later calculated ratios do
                // not replace it.
                if (propertyName == "PCalcWaterCementRatio")
                {
                    if (this.SelectWaterCementRatio == null)
                    {
                        this.PSelectWaterCementRatio = this.CalcWaterCementRatio;
                    }
                }
                // AutoCementUsage here runs before AutoWaterUsage below, so it uses the water
                // value from before this change; the PWaterUsage branch recomputes cement from the
                // new water when that name is handled.
                if (propertyName == "PSelectWaterCementRatio")
                {
                    this.AutoCementUsage();
                    if ((this.D5List != null) && (this.D5List.Count > 0))
                    {
                        this.D5List[0].PWaterCementRatio = this.SelectWaterCementRatio;
                    }
                }
                if ((propertyName == "PSelectWaterCementRatio") || ((propertyName == "PIsWaterOrCement") || ((propertyName == "PUnitUsage") || (propertyName == "PAdmixtureReduceWater"))))
                {
                    this.AutoWaterUsage();
                }
                // Only the first D5List row receives the computed values; a second row keeps
                // whatever was entered in it.
                if (propertyName == "PCementUsage")
                {
                    if ((this.D5List != null) && (this.D5List.Count > 0))
                    {
                        this.D5List[0].PCement = this.CementUsage;
                    }
                }
                // Cement depends on water, so a new water value recomputes cement before
                // subscribers of SetWater receive the new WaterUsage.
                if (propertyName == "PWaterUsage")
                {
                    this.AutoCementUsage();
                    if (this.setWaterHandler != null)
                    {
                        this.setWaterHandler(this.WaterUsage);
                    }
                }
                // Fine aggregate is recomputed from any change to its inputs under either Method;
                // the three density-style names are used only by the Method = true formula.
                if ((propertyName == "PMethod") || ((propertyName == "PSandRate") || ((propertyName == "PdAprtOrAirCont") || ((propertyName == "PWaterUsage") || ((propertyName == "PCementUsage") || ((propertyName == "PdCement") || ((propertyName == "PdAprtCoarseAggr") || (propertyName == "PdAprtFineAggr"))))))))
                {
                    this.AutoFineAggrUsage();
                }
                // Placed after the fine-aggregate step so that, for a shared trigger name, coarse
                // aggregate is computed from the fine value just stored.
                if ((propertyName == "PMethod") || ((propertyName == "PSandRate") || ((propertyName == "PdAprtOrAirCont") || ((propertyName == "PWaterUsage") || ((propertyName == "PCementUsage") || (propertyName == "PFineAggrUsage"))))))
                {
                    this.AutoCoarseAggrUsage();
                }
                if (propertyName == "PFineAggrUsage")
                {
                    if ((this.D5List != null) && (this.D5List.Count > 0))
                    {
                        this.D5List[0].PFineAggr = this.FineAggrUsage;
                    }
                }
                if (propertyName == "PCoarseAggrUsage")
                {
                    if ((this.D5List != null) && (this.D5List.Count > 0))
                    {
                        this.D5List[0].PCoarseAggr = this.CoarseAggrUsage;
                    }
                }
                if (propertyName == "PPrepStrth")
                {
                    if (this.setPrepStrthHandler != null)
                    {
                        this.setPrepStrthHandler(this.PrepStrth);
                    }
                }
                // A type not found among the DicAB keys leaves A and B unchanged; a match sets PA
                // and then PB, each raising its own notification.
                if (propertyName == "PCoarseAggrType")
                {
                    if (Enumerable.Contains<string>(Test050401Entry.DicAB.Keys, this.CoarseAggrType))
                    {
                        this.PA = Test050401Entry.DicAB[this.CoarseAggrType].A;
                        this.PB = Test050401Entry.DicAB[this.CoarseAggrType].B;
                    }
                }
                if (this.RefreshData != null)
                {
                    this.RefreshData();
                }
            }
            catch (Exception exception)
            {
                // The error is logged with its stack trace and rethrown to the caller; steps after
                // the failing one, including RefreshData, do not run.
                LogManage.GetInstance().WriteError(exception.Message + "\n" + exception.StackTrace);
                throw exception;
            }
        }

        /// <summary>
        /// fce is CementCmprStrth when present, otherwise the numeric part of CementStrthGrade
        /// times CoefExtra. A missing A, B or PrepStrth, an fce that cannot be formed, or a zero
        /// divisor all set the ratio to null.
        /// </summary>
        private void AutoCalcWaterCementRatio()
        {
            if ((this.A != null) && ((this.PrepStrth != null) && (this.B != null)))
            {
                decimal? fce;
                if (this.CementCmprStrth == null)
                {
                    decimal? cementStrthGradeValue = this.GetCementStrthGradeValue(this.CementStrthGrade);
                    if ((this.CoefExtra == null) || (cementStrthGradeValue == null))
                    {
                        fce = null;
                    }
                    else
                    {
                        fce = this.GetCalculateCmprStrth(cementStrthGradeValue.Value, this.CoefExtra.Value);
                    }
                }
                else
                {
                    fce = this.CementCmprStrth;
                }
                // The expression tested is exactly the divisor in GetCalcWaterCementRatio, so the
                // division that follows cannot be by zero.
                if ((fce != null) && ((this.PrepStrth.Value + ((this.A.Value * this.B.Value) * fce.Value)) != 0M))
                {
                    decimal ratio = this.GetCalcWaterCementRatio(this.A.Value, fce.Value, this.PrepStrth.Value, this.B.Value);
                    this.PCalcWaterCementRatio = DataConvert.RoundNumeric(ratio, 2);
                }
                else
                {
                    this.PCalcWaterCementRatio = null;
                }
            }
            else
            {
                this.PCalcWaterCementRatio = null;
            }
        }

        /// <summary>
        /// With IsWaterOrCement false, WaterUsage is UnitUsage reduced by the admixture percentage;
        /// with it true, UnitUsage is first multiplied by SelectWaterCementRatio, so that mode also
        /// needs a selected ratio. Results are rounded to whole numbers, and any missing input
        /// gives null.
        /// </summary>
        private void AutoWaterUsage()
        {
            if (!this.IsWaterOrCement)
            {
                if ((this.UnitUsage != null) && (this.AdmixtureReduceWater != null))
                {
                    this.PWaterUsage = DataConvert.RoundNumeric(this.GetWaterUsage1(this.UnitUsage.Value, this.AdmixtureReduceWater.Value), 0);
                }
                else
                {
                    this.PWaterUsage = null;
                }
            }
            else
            {
                if (((this.UnitUsage != null) && (this.AdmixtureReduceWater != null)) && (this.SelectWaterCementRatio != null))
                {
                    this.PWaterUsage = DataConvert.RoundNumeric(this.GetWaterUsage2(this.UnitUsage.Value, this.SelectWaterCementRatio.Value, this.AdmixtureReduceWater.Value), 0);
                }
                else
                {
                    this.PWaterUsage = null;
                }
            }
        }

        /// <summary>
        /// A zero or missing selected ratio, or a missing WaterUsage, sets cement to null instead
        /// of dividing.
        /// </summary>
        private void AutoCementUsage()
        {
            if (((this.SelectWaterCementRatio != null) && (this.SelectWaterCementRatio.Value != 0M)) && (this.WaterUsage != null))
            {
                this.PCementUsage = DataConvert.RoundNumeric(this.GetCementUsage(this.WaterUsage.Value, this.SelectWaterCementRatio.Value), 0);
            }
            else
            {
                this.PCementUsage = null;
            }
        }

        private void AutoFineAggrUsage()
        {
            if (!this.Method)
            {
                // Requiring the water-and-cement remainder to be nonzero means an exact zero
                // produces null rather than a fine aggregate of 0.
                if (((this.SandRate != null) && (this.dAprtOrAirCont != null)) && ((this.WaterUsage != null) && ((this.CementUsage != null) && (((this.dAprtOrAirCont.Value - this.WaterUsage.Value) - this.CementUsage.Value) != 0M))))
                {
                    this.PFineAggrUsage = DataConvert.RoundNumeric(this.GetFineAggrUsage1(this.SandRate.Value, this.dAprtOrAirCont.Value, this.WaterUsage.Value, this.CementUsage.Value), 0);
                }
                else
                {
                    this.PFineAggrUsage = null;
                }
            }
            else
            {
                // dCement and SandRate must be nonzero because GetFineAggrUsage2 divides by both.
                if ((((this.WaterUsage != null) && (this.CementUsage != null)) && ((this.dCement != null) && (this.dCement.Value != 0M))) && ((this.dAprtOrAirCont != null) && ((this.dAprtCoarseAggr != null) && ((this.dAprtFineAggr != null) && ((this.SandRate != null) && (this.SandRate.Value != 0M))))))
                {
                    decimal num = this.dAprtFineAggr.Value;
                    // Parenthesised, this sums to dAprtFineAggr + 100/SandRate - 1, while
                    // GetFineAggrUsage2 divides by dAprtFineAggr * (100/SandRate - 1) +
                    // dAprtCoarseAggr. The two agree only for some inputs, so this zero check is not
                    // the same test as the divisor the formula uses.
                    num = num + (100M / this.SandRate.Value) - 1M;
                    if (num + this.dAprtCoarseAggr.Value != 0M)
                    {
                        // With water 170, cement 347, dCement 3100, dAprtOrAirCont 1,
                        // dAprtFineAggr 2650, dAprtCoarseAggr 2700 and SandRate 35: (1 - 0.17 -
                        // 0.1119 - 0.01) * 2650 * 2700 = 5066205, divided by 2650 * 1.8571 + 2700
                        // = 7621.4, gives 664.7, rounded to 665.
                        decimal result = this.GetFineAggrUsage2(this.WaterUsage.Value, this.CementUsage.Value, this.dCement.Value, this.dAprtOrAirCont.Value, this.dAprtFineAggr.Value, this.dAprtCoarseAggr.Value, this.SandRate.Value);
                        this.PFineAggrUsage = DataConvert.RoundNumeric(result, 0);
                        return;
                    }
                }
                // Reached when any input is missing or zero where it is divided by, or when the
                // check above fails.
                this.PFineAggrUsage = null;
            }
        }

        /// <summary>
        /// With Method false, coarse aggregate is what is left of dAprtOrAirCont after water,
        /// cement and fine aggregate; with Method true it is scaled from fine aggregate by SandRate
        /// alone. Missing inputs or a zero SandRate give null.
        /// </summary>
        private void AutoCoarseAggrUsage()
        {
            if (!this.Method)
            {
                if (((this.dAprtOrAirCont != null) && (this.WaterUsage != null)) && ((this.CementUsage != null) && (this.FineAggrUsage != null)))
                {
                    this.PCoarseAggrUsage = DataConvert.RoundNumeric(this.GetCoarseAggrUsage1(this.dAprtOrAirCont.Value, this.WaterUsage.Value, this.CementUsage.Value, this.FineAggrUsage.Value), 0);
                }
                else
                {
                    this.PCoarseAggrUsage = null;
                }
            }
            else
            {
                if ((this.FineAggrUsage != null) && (this.SandRate != null))
                {
                    if (this.SandRate.Value != 0M)
                    {
                        this.PCoarseAggrUsage = DataConvert.RoundNumeric(this.GetCoarseAggrUsage2(this.FineAggrUsage.Value, this.SandRate.Value), 0);
                        return;
                    }
                }
                this.PCoarseAggrUsage = null;
            }
        }

        /// <summary>
        /// Returns the first number found in the grade text, or null for empty text, no digits, or
        /// text that does not parse.
        /// </summary>
        private decimal? GetCementStrthGradeValue(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                string input = "";
                // The dot in the pattern is unescaped, so any single character may join two digit
                // runs; text such as "42-5" matches as a whole and then fails to parse.
                Match match = new Regex(@"\d+(.\d+)?").Match(value);
                if (match.Success)
                {
                    input = match.Value;
                }
                else
                {
                    return null;
                }
                // decimal.TryParse uses the current culture, so "42.5" parses to 42.5 only where
                // '.' is the decimal separator.
                decimal result = -1M;
                if (decimal.TryParse(input, out result))
                {
                    return result;
                }
                return null;
            }
            return null;
        }
    }
}
