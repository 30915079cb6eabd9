/*
 * Stores two parallel titration readings of one sample, with a shared soil mass and standard
 * concentration, and derives CO3 and HCO3 values for each portion plus their averages. Each
 * P-prefixed setter stores its field and raises OnPropertyChanged with its own name, while the
 * un-prefixed properties set the same fields silently. OnValueChangedCals takes the name of a
 * changed input, recomputes the dependent portion values and rounds them through RoundNumeric with
 * 4 digits. Given a portion value's name, it recomputes the matching average. Results derived
 * there are written through P setters, so their change is announced too.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test01
{
    [Serializable]
    public class Test011501DetailEntry:BaseEntry
    {

        private decimal? _vlixi;

        public decimal? Vlixi { get => _vlixi; set => _vlixi = value; }


        /// <summary>
        /// Soil mass divides every CO3 and HCO3 result; a zero or null mass makes them null rather
        /// than throwing.
        /// </summary>
        private decimal? _msoil;

        public decimal? mSoil { get => _msoil; set => _msoil = value; }


        private decimal? _concstd;

        public decimal? ConcStd { get => _concstd; set => _concstd = value; }

        /// <summary>
        /// The CO3 titre feeds both CO3Fst and HCO3Fst of the first portion.
        /// </summary>
        private decimal? _vco3fst;
        public decimal? vCO3Fst { get => _vco3fst; set => _vco3fst = value; }

        private decimal? _vhco3fst;

        public decimal? vHCO3Fst { get => _vhco3fst; set => _vhco3fst = value; }

        private decimal? _co3fst;

        public decimal? CO3Fst { get => _co3fst; set => _co3fst = value; }

        private decimal? _hco3fst;

        public decimal? HCO3Fst { get => _hco3fst; set => _hco3fst = value; }


        private decimal? _vco3snd;
        public decimal? vCO3Snd { get => _vco3snd; set => _vco3snd = value; }

        private decimal? _vhco3snd;

        public decimal? vHCO3Snd { get => _vhco3snd; set => _vhco3snd = value; }

        private decimal? _co3snd;

        public decimal? CO3Snd { get => _co3snd; set => _co3snd = value; }

        private decimal? _hco3snd;

        public decimal? HCO3Snd { get => _hco3snd; set => _hco3snd = value; }


        /// <summary>
        /// Averages are written only by OnValueChangedCals, from the two portion values.
        /// </summary>
        private decimal? _avgco3;

        public decimal? AvgCO3 { get => _avgco3; set => _avgco3 = value; }
        private decimal? _avghco3;

        public decimal? AvgHCO3 { get => _avghco3; set => _avghco3 = value; }


        /// <summary>
        /// These setters raise OnPropertyChanged and do not call OnValueChangedCals themselves.
        /// </summary>
        public decimal? PVlixi
        {
            get { return _vlixi; }
            set {
                _vlixi = value;
                OnPropertyChanged("PVlixi");
            }
        }
        public decimal? PmSoil
        {
            get { return _msoil; }
            set {
                _msoil = value;
                OnPropertyChanged("PmSoil");
            }
        }
        public decimal? PConcStd
        {
            get { return _concstd; }
            set {
                _concstd = value;
                OnPropertyChanged("PConcStd");
            }
        }

        public decimal? PvCO3Fst
        {
            get { return _vco3fst; }
            set {
                _vco3fst = value;
                OnPropertyChanged("PvCO3Fst");
            }
        }
        public decimal? PvHCO3Fst
        {
            get { return _vhco3fst; }
            set {
                _vhco3fst = value;
                OnPropertyChanged("PvHCO3Fst");
            }
        }
        public decimal? PCO3Fst
        {
            get { return _co3fst; }
            set {
                _co3fst = value;
                OnPropertyChanged("PCO3Fst");
            }
        }
        public decimal? PHCO3Fst
        {
            get { return _hco3fst; }
            set {
                _hco3fst = value;
                OnPropertyChanged("PHCO3Fst");
            }
        }

        public decimal? PvCO3Snd
        {
            get { return _vco3snd; }
            set {
                _vco3snd = value;
                OnPropertyChanged("PvCO3Snd");
            }
        }
        public decimal? PvHCO3Snd
        {
            get { return _vhco3snd; }
            set {
                _vhco3snd = value;
                OnPropertyChanged("PvHCO3Snd");
            }
        }
        public decimal? PCO3Snd
        {
            get { return _co3snd; }
            set {
                _co3snd = value;
                OnPropertyChanged("PCO3Snd");
            }
        }
        public decimal? PHCO3Snd
        {
            get { return _hco3snd; }
            set {
                _hco3snd = value;
                OnPropertyChanged("PHCO3Snd");
            }
        }
        public decimal? PAvgCO3
        {
            get { return _avgco3; }
            set {
                _avgco3 = value;
                OnPropertyChanged("PAvgCO3");
            }
        }
        public decimal? PAvgHCO3
        {
            get { return _avghco3; }
            set {
                _avghco3 = value;
                OnPropertyChanged("PAvgHCO3");
            }
        }
        /// <summary>
        /// Arguments are titrant volume, standard concentration and soil mass. Example: 2 × 0.05 ×
        /// 1000 × 0.03 × 0.1 / 10 = 0.03. Callers check the mass for zero first, since a decimal
        /// divide by zero throws.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetCO3 = (arg1, arg2, arg3) =>
          {
              return arg1 * arg2 * 1000 * (decimal)0.03 * (decimal)0.1 / arg3;
          };

        /// <summary>
        /// Arguments are the HCO3 titre, the CO3 titre, the concentration and the mass; the CO3
        /// titre is subtracted first and the result halved. Example: (5 − 2) × 0.05 × 1000 × 0.061
        /// × 0.1 / 10 / 2 = 0.04575, which then goes to RoundNumeric with 4 digits.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal, decimal> GetHCO3 = (arg1, arg2, arg3, arg4) =>
          {
              return (arg1 - arg2) * arg3 * 1000 * (decimal)0.061 * (decimal)0.1 / arg4 / 2;
          };
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);

            #region CO3计算公式
            // PConcStd and PmSoil are shared by both portions, so either one appears among the
            // triggers of all four portion results.
            if (propertyName == "PvCO3Fst" || propertyName == "PConcStd" || propertyName == "PmSoil")//PCO3Fst
            {
                PCO3Fst = PvCO3Fst != null && PConcStd != null && PmSoil != null && PmSoil != 0
                    ? DataConvert.RoundNumeric(GetCO3(PvCO3Fst.Value, PConcStd.Value, PmSoil.Value), 4) : (decimal?)null;
            }

            if (propertyName == "PvCO3Snd" || propertyName == "PConcStd" || propertyName == "PmSoil")//PCO3Snd
            {
                PCO3Snd = PvCO3Snd != null && PConcStd != null && PmSoil != null && PmSoil != 0
                    ? DataConvert.RoundNumeric(GetCO3(PvCO3Snd.Value, PConcStd.Value, PmSoil.Value), 4) : (decimal?)null;
            }
            #endregion

            #region HCO3计算公式
            // HCO3 depends on the CO3 titre too, so a change to PvCO3Fst recomputes both CO3Fst
            // and HCO3Fst; any null input or a zero mass clears the result.
            if (propertyName == "PvHCO3Fst" || propertyName == "PvCO3Fst" || propertyName == "PConcStd" || propertyName == "PmSoil")//PHCO3Fst
            {
                PHCO3Fst = PvHCO3Fst != null && PvCO3Fst != null && PConcStd != null && PmSoil != null && PmSoil != 0
                    ? DataConvert.RoundNumeric(GetHCO3(PvHCO3Fst.Value, PvCO3Fst.Value, PConcStd.Value, PmSoil.Value), 4) : (decimal?)null;
            }

            if (propertyName == "PvHCO3Snd" || propertyName == "PvCO3Snd" || propertyName == "PConcStd" || propertyName == "PmSoil")//PHCO3Snd
            {
                PHCO3Snd = PvHCO3Snd != null && PvCO3Snd != null && PConcStd != null && PmSoil != null && PmSoil != 0
                    ? DataConvert.RoundNumeric(GetHCO3(PvHCO3Snd.Value, PvCO3Snd.Value, PConcStd.Value, PmSoil.Value), 4) : (decimal?)null;
            }
            #endregion

            #region 平均
            // Averages read the stored portion values, so they reflect whatever was last written
            // to PCO3Fst and PCO3Snd, including values set through the silent accessors.
            if (propertyName == "PCO3Fst" || propertyName == "PCO3Snd")
            {
                #region 获取均值
                if (PCO3Fst != null && PCO3Snd != null)//二者均有数据
                {
                    // Example: 0.0300 and 0.0310 give 0.0305.
                    PAvgCO3 = DataConvert.RoundNumeric((PCO3Fst.Value + PCO3Snd.Value) / 2, 4);
                }
                else if (!(PCO3Fst == null && PCO3Snd == null))//二者至少有一个为null
                {
                    // With only one portion present, its value stands as the average rather than
                    // being halved.
                    PAvgCO3 = DataConvert.RoundNumeric(PCO3Fst == null ? PCO3Snd.Value : PCO3Fst.Value, 4);
                }
                else//二者全为null
                {
                    PAvgCO3 = null;
                }
                #endregion
            }

            // Same rule for HCO3: the mean of both, the single value present, or null when neither
            // exists.
            if (propertyName == "PHCO3Fst" || propertyName == "PHCO3Snd")
            {
                #region 获取均值
                if (PHCO3Fst != null && PHCO3Snd != null)//二者均有数据
                {
                    PAvgHCO3 = DataConvert.RoundNumeric((PHCO3Fst.Value + PHCO3Snd.Value) / 2, 4);
                }
                else if (!(PHCO3Fst == null && PHCO3Snd == null))//二者至少有一个为null
                {
                    PAvgHCO3 = DataConvert.RoundNumeric(PHCO3Fst == null ? PHCO3Snd.Value : PHCO3Fst.Value, 4);
                }
                else//二者全为null
                {
                    PAvgHCO3 = null;
                }
                #endregion
            }
            #endregion

        }
    }
}
