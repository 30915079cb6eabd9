/*
 * Derives Vcspt, CO3Equi and CO3 from the readings V, Conc, V1 and V2. Each value has a plain
 * property and a P-prefixed one over the same field; only the P-setters notify, and
 * OnValueChangedCals is keyed on their names. Vcspt depends only on V1 and V2, while the other two
 * results need all four readings and a non-zero V. A missing input sets the dependent results to
 * null. When the name PCO3Equi or PCO3 arrives, that name is handed to the SetValue callback.
 */
using System;

namespace Entry.TestBase.Test06
{
    [Serializable]
    public class Test060101DetailEntry6 : BaseEntry
    {
        #region 私有字段
        private decimal? _v;
        private decimal? _conc;
        private decimal? _v1;
        private decimal? _v2;
        private decimal? _vcspt;
        private decimal? _co3equi;
        private decimal? _co3;
        #endregion

        #region 公共属性

        /// <summary>
        /// The unprefixed properties share fields with the P-prefixed ones but neither notify nor
        /// start any calculation.
        /// </summary>
        public decimal? V
        {
            get
            {
                return _v;
            }
            set
            {
                _v = value;
            }
        }
        public decimal? Conc
        {
            get
            {
                return _conc;
            }
            set
            {
                _conc = value;
            }
        }
        public decimal? V1
        {
            get
            {
                return _v1;
            }
            set
            {
                _v1 = value;
            }
        }
        public decimal? V2
        {
            get
            {
                return _v2;
            }
            set
            {
                _v2 = value;
            }
        }
        public decimal? Vcspt
        {
            get
            {
                return _vcspt;
            }
            set
            {
                _vcspt = value;
            }
        }
        public decimal? CO3Equi
        {
            get
            {
                return _co3equi;
            }
            set
            {
                _co3equi = value;
            }
        }
        public decimal? CO3
        {
            get
            {
                return _co3;
            }
            set
            {
                _co3 = value;
            }
        }

        /// <summary>
        /// PV, PConc, PV1 and PV2 notify under the names the second branch of OnValueChangedCals
        /// listens for.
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
        /// <summary>
        /// Notifies as "PVcspt", though no branch of OnValueChangedCals reacts to that name.
        /// </summary>
        public decimal? PVcspt
        {
            get { return _vcspt; }
            set
            {
                _vcspt = value;
                OnPropertyChanged("PVcspt");
            }
        }
        public decimal? PCO3Equi
        {
            get { return _co3equi; }
            set
            {
                _co3equi = value;
                OnPropertyChanged("PCO3Equi");
            }
        }
        public decimal? PCO3
        {
            get { return _co3; }
            set
            {
                _co3 = value;
                OnPropertyChanged("PCO3");
            }
        }

        #endregion
        #region 值改变
        /// <summary>
        /// Absolute difference, so the order of V1 and V2 does not matter: 12.40 and 2.40 give
        /// 10.00.
        /// </summary>
        Func<decimal, decimal, decimal> GetVcspt = (arg1, arg2) =>
        {
            return Math.Abs(arg1 - arg2);
        };
        /// <summary>
        /// Conc × |V1 − V2| × 2 × 1000 / V, e.g. 0.05 × 10 × 2 × 1000 / 25 = 40; the caller
        /// excludes V = 0.
        /// </summary>
        Func<decimal, decimal, decimal, decimal, decimal> GetCO3Equi = ((arg1, arg2, arg3, arg4) =>
        {
            return arg1 * Math.Abs(arg2 - arg3) * 2 * 1000 / arg4;
        });
        /// <summary>
        /// The same expression multiplied by 30, so before rounding it is 30 × CO3Equi: 40 becomes
        /// 1200.
        /// </summary>
        Func<decimal, decimal, decimal, decimal, decimal> GetCO3 = ((arg1, arg2, arg3, arg4) =>
        {
            return arg1 * Math.Abs(arg2 - arg3) * 2 * 30 * 1000 / arg4;
        });
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);
                //属性值改变运算逻辑
                if (propertyName == "PV1" || propertyName == "PV2")
                {
                    if (PV1 != null && PV2 != null)
                    {
                        PVcspt = Utlity.DataConvert.RoundNumeric(GetVcspt(PV1.Value, PV2.Value), 3);
                    }
                    else
                    {
                        PVcspt = null;
                    }
                }
                // Overlaps the branch above: a change to PV1 or PV2 runs both, while PConc or PV
                // runs only this one.
                if (propertyName == "PV1" || propertyName == "PV2" || propertyName == "PConc" || propertyName == "PV")
                {
                    // V is the divisor in both formulas, so a zero V clears the results instead of
                    // throwing.
                    if (PV1 != null && PV2 != null && PConc != null && PV != null && PV.Value != 0)
                    {
                        // CO3Equi is written before CO3, so name-driven reactions see the two in
                        // that order.
                        PCO3Equi = Utlity.DataConvert.RoundNumeric(GetCO3Equi(PConc.Value, PV1.Value, PV2.Value, PV.Value), 4);
                        PCO3 = Utlity.DataConvert.RoundNumeric(GetCO3(PConc.Value, PV1.Value, PV2.Value, PV.Value), 4);
                    }
                    else
                    {
                        PCO3Equi = null;
                        PCO3 = null;
                    }
                }
                if (propertyName == "PCO3Equi" || propertyName == "PCO3" )
                {
                    // Receives the name of whichever result changed; SetValue is null unless a
                    // caller has assigned it.
                    if (SetValue != null)
                    {
                        SetValue(propertyName);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged with its stack trace, then rethrown so the caller still sees
                // the failure.
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        #endregion
        /// <summary>
        /// Public callback field used only by the last branch of OnValueChangedCals.
        /// </summary>
        public Action<string> SetValue;
    }
}
