/*
 * Holds one row of a volume and concentration calculation. Plain properties set values silently,
 * while their P-prefixed twins, which use the same fields, also announce the change by name.
 * OnValueChangedCals recomputes Vcspt from V1 and V2, and HCO3Equi and HCO3 from Conc, V1, V2 and
 * V. It then passes the names of those two results on through SetValue.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test06
{
    [Serializable]
    public class Test060101DetailEntry7 : BaseEntry
    {
        #region 属性
        private decimal? _v = null;
        private decimal? _conc = null;
        private decimal? _v1 = null;
        private decimal? _v2 = null;
        private decimal? _vcspt = null;
        private decimal? _hco3equi = null;
        private decimal? _hco3 = null;

        /// <summary>
        /// These plain accessors share fields with the P-properties below but raise no change
        /// notification.
        /// </summary>
        public decimal? V { get => _v; set => _v = value; }
        public decimal? Conc { get => _conc; set => _conc = value; }
        public decimal? V1 { get => _v1; set => _v1 = value; }
        public decimal? V2 { get => _v2; set => _v2 = value; }
        public decimal? Vcspt { get => _vcspt; set => _vcspt = value; }
        public decimal? HCO3Equi { get => _hco3equi; set => _hco3equi = value; }
        public decimal? HCO3 { get => _hco3; set => _hco3 = value; }


        public decimal? PV
        {
            get => _v;
            set
            {
                _v = value;
                OnPropertyChanged("PV");
            }
        }
        public decimal? PConc
        {
            get => _conc;
            set
            {
                _conc = value;
                OnPropertyChanged("PConc");
            }
        }
        public decimal? PV1
        {
            get => _v1;
            set
            {
                _v1 = value;
                OnPropertyChanged("PV1");
            }
        }
        public decimal? PV2
        {
            get => _v2;
            set
            {
                _v2 = value;
                OnPropertyChanged("PV2");
            }
        }
        public decimal? PVcspt
        {
            get => _vcspt;
            set
            {
                _vcspt = value;
                OnPropertyChanged("PVcspt");
            }
        }
        public decimal? PHCO3Equi
        {
            get => _hco3equi;
            set
            {
                _hco3equi = value;
                OnPropertyChanged("PHCO3Equi");
            }
        }
        public decimal? PHCO3
        {
            get => _hco3;
            set
            {
                _hco3 = value;
                OnPropertyChanged("PHCO3");
            }
        }


        #endregion

        #region 方法

        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);

                // Vcspt depends only on V1 and V2 and is cleared when either is missing.
                if (propertyName == "PV1" || propertyName == "PV2")
                {
                    if (PV1 != null && PV2 != null)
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
                    // V must be non-zero because it is the divisor. Example: Conc 0.05, V1 12.3,
                    // V2 2.3 and V 50 give |12.3-2.3| = 10, so HCO3Equi = 0.05*10*1000/50 = 10 and
                    // HCO3 = 10*61 = 610, while the branch above sets Vcspt to 10.
                    if (PV1 != null && PV2 != null && PConc != null && PV != null && PV.Value != 0)
                    {
                        PHCO3Equi = DataConvert.RoundNumeric(GetHCO3Equi(PConc.Value, PV1.Value, PV2.Value, PV.Value), 4);
                        PHCO3 = DataConvert.RoundNumeric(GetHCO3(PConc.Value, PV1.Value, PV2.Value, PV.Value), 4);
                    }
                    else
                    {
                        PHCO3Equi = null;
                        PHCO3 = null;
                    }
                }
                // These are the names that the result setters above raise, so SetValue is told
                // which result changed. The earlier branches do not match these names, so handling
                // them recomputes nothing.
                if (propertyName == "PHCO3Equi" || propertyName == "PHCO3")
                {
                    if (SetValue != null)
                    {
                        SetValue(propertyName);
                    }
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }

        }
        /// <summary>
        /// The absolute difference means the order of V1 and V2 does not matter; the HCO3 formulas
        /// use the same absolute difference.
        /// </summary>
        Func<decimal, decimal, decimal> GetVcspt = (arg1, arg2) => Math.Abs(arg1 - arg2);
        Func<decimal, decimal, decimal, decimal, decimal> GetHCO3Equi = (arg1, arg2, arg3, arg4) =>
            arg1 * Math.Abs(arg2 - arg3) * 1000 / (arg4);
        Func<decimal, decimal, decimal, decimal, decimal> GetHCO3 = (arg1, arg2, arg3, arg4) =>
                    arg1 * Math.Abs(arg2 - arg3) * 61 * 1000 / (arg4);

        /// <summary>
        /// Optional callback; when it is null, the call is skipped.
        /// </summary>
        public Action<string> SetValue;

        #endregion
    }
}
