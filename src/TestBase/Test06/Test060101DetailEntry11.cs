/*
 * Computes the absolute difference of PV1 and PV2, and two values equal to PConc times that
 * difference times a factor, divided by PV. Each value has a plain property that sets its field
 * silently and a P-prefixed property over the same field that raises a notification. Only P names
 * are handled in OnValueChangedCals, and results are written through the P setters. When the
 * method receives PCaEqui or PCa, it passes that name to the SetValue callback.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test06
{
    [Serializable]
    public class Test060101DetailEntry11 : BaseEntry
    {
        /// <summary>
        /// Optional callback, checked for null before use; it receives only the name PCaEqui or
        /// PCa.
        /// </summary>
        public Action<string> SetValue;

        private decimal? _v;
        public decimal? V
        {
            get { return _v; }
            set
            {
                _v = value;
            }
        }

        private decimal? _conc;
        public decimal? Conc
        {
            get { return _conc; }
            set
            {
                _conc = value;
            }
        }


        private decimal? _v1;
        public decimal? V1
        {
            get { return _v1; }
            set
            {
                _v1 = value;
            }
        }

        private decimal? _v2;
        public decimal? V2
        {
            get { return _v2; }
            set
            {
                _v2 = value;
            }
        }

        private decimal? _vcspt;
        public decimal? Vcspt
        {
            get { return _vcspt; }
            set
            {
                _vcspt = value;
            }
        }

        private decimal? _caequi;
        public decimal? CaEqui
        {
            get { return _caequi; }
            set
            {
                _caequi = value;
            }
        }

        private decimal? _ca;
        public decimal? Ca
        {
            get { return _ca; }
            set
            {
                _ca = value;
            }
        }

        /// <summary>
        /// Shares _v with V, so both read the same value, but only PV raises a notification, and
        /// only P names are matched in OnValueChangedCals.
        /// </summary>
        public decimal? PV
        {
            get { return _v; }
            set
            {
                _v = value;
                OnPropertyChanged("PV");
            }
        }

        public decimal? PConc
        {
            get { return _conc; }
            set
            {
                _conc = value;
                OnPropertyChanged("PConc");
            }
        }


        public decimal? PV1
        {
            get { return _v1; }
            set
            {
                _v1 = value;
                OnPropertyChanged("PV1");
            }
        }

        public decimal? PV2
        {
            get { return _v2; }
            set
            {
                _v2 = value;
                OnPropertyChanged("PV2");
            }
        }

        public decimal? PVcspt
        {
            get { return _vcspt; }
            set
            {
                _vcspt = value;
                OnPropertyChanged("PVcspt");
            }
        }

        public decimal? PCaEqui
        {
            get { return _caequi; }
            set
            {
                _caequi = value;
                OnPropertyChanged("PCaEqui");
            }
        }

        public decimal? PCa
        {
            get { return _ca; }
            set
            {
                _ca = value;
                OnPropertyChanged("PCa");
            }
        }


        /// <summary>
        /// Math.Abs makes the order of the arguments irrelevant: 12.30 and 2.30 give 10.00 either
        /// way.
        /// </summary>
        Func<decimal, decimal, decimal> GetVcspt = (arg1, arg2) =>
        {
            return Math.Abs(arg1 - arg2);
        };

        /// <summary>
        /// Example: PConc 0.05, readings 12.30 and 2.30, PV 25 give 0.05 × 10.00 × 1000 / 25 = 20;
        /// the caller excludes a PV of 0.
        /// </summary>
        Func<decimal, decimal, decimal, decimal, decimal> GetCaEqui = (arg1, arg2, arg3, arg4) =>
        {
            return arg1 * Math.Abs(arg2 - arg3) * 1000 / arg4;
        };



        /// <summary>
        /// Same as GetCaEqui with an extra factor of 20, so the example gives 400; because each
        /// result is rounded separately, PCa equals 20 × PCaEqui only up to rounding.
        /// </summary>
        Func<decimal, decimal, decimal, decimal, decimal> GetCa = (arg1, arg2, arg3, arg4) =>
        {
            return arg1 * Math.Abs(arg2 - arg3) * 20 * 1000 / arg4;
        };

        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);
                // If either reading is missing, the difference is cleared rather than left at its
                // old value.
                if (propertyName == "PV1" || propertyName == "PV2")
                {
                    if (PV1.HasValue && PV2.HasValue)
                    {
                        PVcspt = DataConvert.RoundNumeric(GetVcspt(PV1.Value, PV2.Value), 3);
                    }
                    else
                    {
                        PVcspt = null;
                    }
                }

                if (propertyName == "PV1" || propertyName == "PV2" || propertyName == "PConc" || propertyName == "PV")
                {
                    // A PV of 0 clears both results instead of dividing, so the two results are
                    // always either both set or both null.
                    if (PV1.HasValue && PV2.HasValue && PConc.HasValue && PV.HasValue && PV.Value != 0)
                    {
                        PCaEqui = DataConvert.RoundNumeric(GetCaEqui(PConc.Value, PV1.Value, PV2.Value, PV.Value), 4);
                        PCa = DataConvert.RoundNumeric(GetCa(PConc.Value, PV1.Value, PV2.Value, PV.Value), 4);
                    }
                    else
                    {
                        PCaEqui = null;
                        PCa = null;
                    }
                }

                // SetValue runs only when this method itself receives PCaEqui or PCa, not within
                // the call that computed them.
                if (propertyName == "PCaEqui" || propertyName == "PCa")
                {
                    if (SetValue != null)
                    {
                        SetValue(propertyName);
                    }
                }

            }
            catch (Exception e)
            {
                LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }
    }
}
