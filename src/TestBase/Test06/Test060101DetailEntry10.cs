/*
 * Holds one row of readings V, Conc, V1 and V2, and derives Vcspt, HardEqui and Hard from them.
 * Each value has two properties over one backing field. The plain property sets the field
 * silently, while the P-prefixed one also calls OnPropertyChanged with its own name.
 * OnValueChangedCals takes the name of a changed P property, recomputes the derived values through
 * the P setters, and calls SetValue when the name is HardEqui or Hard. The three formulas are kept
 * as delegate fields, and DataConvert.RoundNumeric rounds each result.
 */
using System;
namespace Entry.TestBase.Test06
{
    using Utlity;

    [Serializable]
    public class  Test060101DetailEntry10 : BaseEntry
    {
        /// <summary>
        /// Callback that receives the property name when OnValueChangedCals is called with
        /// "PHardEqui" or "PHard". If it is left null, the ?.Invoke call skips it.
        /// </summary>
        public Action<String> SetValue;

        /// <summary>
        /// Backing field shared by V and PV. The other fields below pair up the same way, so
        /// writing through either property changes what both return.
        /// </summary>
        private decimal? _v;

        public decimal? V
        {
            get { return _v; }
            set { _v = value; }
        }
        private decimal? _conc;

        public decimal? Conc
        {
            get { return _conc; }
            set { _conc = value; }
        }
        private decimal? _v1;

        public decimal? V1
        {
            get { return _v1; }
            set { _v1 = value; }
        }
        private decimal? _v2;

        public decimal? V2
        {
            get { return _v2; }
            set { _v2 = value; }
        }
        private decimal? _vcspt;

        public decimal? Vcspt
        {
            get { return _vcspt; }
            set { _vcspt = value; }
        }
        private decimal? _hardequi;

        public decimal? HardEqui
        {
            get { return _hardequi; }
            set { _hardequi = value; }
        }
        private decimal? _hard;

        public decimal? Hard
        {
            get { return _hard; }
            set { _hard = value; }
        }

        /// <summary>
        /// Reads and writes the same field as V, but also calls OnPropertyChanged("PV"), which V
        /// never does.
        /// </summary>
        public decimal? PV
        {
            get
            {
                return _v;
            }
            set
            {
                _v = value;
                OnPropertyChanged("PV");
            }
        }
        public decimal? PConc
        {
            get
            {
                return _conc;
            }
            set
            {
                _conc = value;
                OnPropertyChanged("PConc");
            }
        }
        public decimal? PV1
        {
            get
            {
                return _v1;
            }
            set
            {
                _v1 = value;
                OnPropertyChanged("PV1");
            }
        }
        public decimal? PV2
        {
            get
            {
                return _v2;
            }
            set
            {
                _v2 = value;
                OnPropertyChanged("PV2");
            }
        }
        public decimal? PVcspt
        {
            get
            {
                return _vcspt;
            }
            set
            {
                _vcspt = value;
                OnPropertyChanged("PVcspt");
            }
        }
        public decimal? PHardEqui
        {
            get
            {
                return _hardequi;
            }
            set
            {
                _hardequi = value;
                OnPropertyChanged("PHardEqui");
            }
        }
        public decimal? PHard
        {
            get
            {
                return _hard;
            }
            set
            {
                _hard = value;
                OnPropertyChanged("PHard");
            }
        }

        /// <summary>
        /// Runs the base handling first, then the blocks below chosen by name; a name that matches
        /// none of them does nothing here. Any exception is logged with its stack trace and thrown
        /// again.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);

                // Vcspt is the absolute difference of V1 and V2, rounded to 3 places. V1 = 12.5
                // and V2 = 2.3 give 10.2, and swapping them gives the same. If either reading is
                // missing, Vcspt is cleared.
                if (propertyName == "PV1" || propertyName == "PV2")
                {
                    if (PV1 != null && PV2 != null)
                    {
                        this.PVcspt = DataConvert.RoundNumeric(this.GetVcspt(PV1.Value, PV2.Value), 3);
                    }
                    else
                    {
                        this.PVcspt = null;
                    }
                }

                if (propertyName == "PV1" || propertyName == "PV2" || propertyName == "PConc" || propertyName == "PV")
                {
                    // PV must also be nonzero because both formulas divide by it. Any null input,
                    // or PV = 0, clears both results instead of throwing.
                    if (this.PV1 != null && this.PV2 != null && this.PConc != null && this.PV != null && this.PV != 0)
                    {
                        // Computes Conc × |V1 − V2| × 1000 / V to 4 places. For example, Conc =
                        // 0.01, V1 = 12.5, V2 = 2.5 and V = 50 give 0.01 × 10 × 1000 / 50 = 2.
                        this.PHardEqui = DataConvert.RoundNumeric(this.GetHardEqui(this.PConc.Value, this.PV1.Value, this.PV2.Value, this.PV.Value), 4);
                        // Uses the same expression times 2.8, computed from the raw inputs rather
                        // than the rounded HardEqui. The inputs above give 5.6.
                        this.PHard = DataConvert.RoundNumeric(this.GetHard(this.PConc.Value, this.PV1.Value, this.PV2.Value, this.PV.Value), 4);
                    }
                    else
                    {
                        this.PHardEqui = null;
                        this.PHard = null;
                    }
                }

                // This is the only place SetValue is invoked, so the owner hears about the derived
                // values only when this method is called with their names.
                if (propertyName == "PHardEqui" || propertyName == "PHard")
                {
                    this.SetValue?.Invoke(propertyName);
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        private Func<decimal, decimal, decimal> GetVcspt =
            (arg1, arg2) =>
            {
                return Math.Abs(arg1 - arg2);
            };

        private Func<decimal, decimal, decimal, decimal, decimal> GetHardEqui =
            (arg1, arg2, arg3, arg4) =>
            {
                return arg1 * Math.Abs(arg2 - arg3) * 1000 / arg4;
            };

        /// <summary>
        /// Unlike GetHardEqui, this multiplies by 2.8M before dividing, so for the same inputs it
        /// returns 2.8 times GetHardEqui's result.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal, decimal> GetHard =
            (arg1, arg2, arg3, arg4) =>
            {
                return arg1 * Math.Abs(arg2 - arg3) * 2.8M * 1000 / arg4;
            };
    }
}
