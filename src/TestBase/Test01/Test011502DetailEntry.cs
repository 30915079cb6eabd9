/*
 * Stores one chloride row with two titration readings, derives a percentage from each reading and
 * averages them. The P-prefixed properties share backing fields with the plain ones but also call
 * OnPropertyChanged with their own name. OnValueChangedCals matches those names, recomputes each
 * Cl value from V, standard concentration and sample mass, and recomputes the average when a Cl
 * value changes. The plain properties write the same fields with no notification, so no
 * recalculation is tied to them.
 */
using System;

namespace Entry.TestBase.Test01
{
    #region 0.115.02 氯离子

    [Serializable]
    public class Test011502DetailEntry : BaseEntry
    {
        decimal? _vlixi;
        /// <summary>
        /// V1滤液量(mL)(氯离子)
        /// </summary>
        public decimal? Vlixi { get { return _vlixi; } set { _vlixi = value; } }

        decimal? _msoil;
        /// <summary>
        /// m1试样质量(g)(氯离子)
        /// </summary>
        public decimal? mSoil { get { return _msoil; } set { _msoil = value; } }

        decimal? _concstd;
        /// <summary>
        /// C1标液浓度(mol/L)(氯离子)
        /// </summary>
        public decimal? ConcStd { get { return _concstd; } set { _concstd = value; } }

        decimal? _v1;
        /// <summary>
        /// V(mL)
        /// </summary>
        public decimal? V1 { get { return _v1; } set { _v1 = value; } }

        decimal? _cl1;
        /// <summary>
        /// Cl-(%)(氯离子)
        /// </summary>
        public decimal? Cl1 { get { return _cl1; } set { _cl1 = value; } }

        decimal? _v2;
        /// <summary>
        /// V(mL)
        /// </summary>
        public decimal? V2 { get { return _v2; } set { _v2 = value; } }

        decimal? _cl2;
        /// <summary>
        /// Cl-(%)(氯离子)
        /// </summary>
        public decimal? Cl2 { get { return _cl2; } set { _cl2 = value; } }

        decimal? _clavg;
        /// <summary>
        /// Cl-(%)(氯离子)
        /// </summary>
        public decimal? ClAvg { get { return _clavg; } set { _clavg = value; } }


        /// <summary>
        /// V1滤液量(mL)
        /// </summary>
        public decimal? PVlixi { get { return _vlixi; } set { _vlixi = value; OnPropertyChanged("PVlixi"); } }

        /// <summary>
        /// 土：m1
        /// </summary>
        public decimal? PmSoil { get { return _msoil; } set { _msoil = value; OnPropertyChanged("PmSoil"); } }

        /// <summary>
        /// C1标液浓度(mol/L)
        /// </summary>
        public decimal? PConcStd { get { return _concstd; } set { _concstd = value; OnPropertyChanged("PConcStd"); } }

        /// <summary>
        /// V
        /// </summary>
        public decimal? PV1 { get { return _v1; } set { _v1 = value; OnPropertyChanged("PV1"); } }

        /// <summary>
        /// Cl-(%)
        /// </summary>
        public decimal? PCl1 { get { return _cl1; } set { _cl1 = value; OnPropertyChanged("PCl1"); } }

        /// <summary>
        /// V
        /// </summary>
        public decimal? PV2 { get { return _v2; } set { _v2 = value; OnPropertyChanged("PV2"); } }

        /// <summary>
        /// Cl-(%)
        /// </summary>
        public decimal? PCl2 { get { return _cl2; } set { _cl2 = value; OnPropertyChanged("PCl2"); } }

        /// <summary>
        /// Cl-(%)(氯离子)平均值计算使用
        /// </summary>
        public decimal? PClAvg { get { return _clavg; } set { _clavg = value; OnPropertyChanged("PClAvg"); } }

        /// <summary>
        /// A change to PConcStd or PmSoil recomputes both readings because both depend on them; a
        /// change to PV1 or PV2 touches only its own reading.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (propertyName == "PV1" || propertyName == "PConcStd" || propertyName == "PmSoil")
            {
                // Any missing input, or a zero sample mass that would divide by zero, clears the
                // result to null instead of leaving a stale value.
                if (PV1 != null && PConcStd != null && PmSoil != null && PmSoil != 0)
                {
                    this.PCl1 = Utlity.DataConvert.RoundNumeric(GetCl(PV1.Value, PConcStd.Value, PmSoil.Value), 4);
                }
                else
                {
                    this.PCl1 = null;
                }
            }

            if (propertyName == "PV2" || propertyName == "PConcStd" || propertyName == "PmSoil")
            {
                if (PV2 != null && PConcStd != null && PmSoil != null && PmSoil != 0)
                {
                    this.PCl2 = Utlity.DataConvert.RoundNumeric(GetCl(PV2.Value, PConcStd.Value, PmSoil.Value), 4);
                }
                else
                {
                    this.PCl2 = null;
                }
            }

            // Runs for the names PCl1 and PCl2, which are also the names their setters pass to
            // OnPropertyChanged when the blocks above assign them.
            if (propertyName == "PCl1" || propertyName == "PCl2")
            {
                // With both readings the mean is taken, e.g. (0.0071 + 0.0073) / 2 = 0.0072; with
                // one reading that value alone is used; with neither the average is null.
                if (PCl1 != null && PCl2 != null)
                {
                    this.PClAvg = Utlity.DataConvert.RoundNumeric((PCl1.Value + PCl2.Value) / 2, 4);
                }
                else if (PCl1 == null && PCl2 != null)
                {
                    this.PClAvg = Utlity.DataConvert.RoundNumeric(PCl2.Value, 4);
                }
                else if (PCl1 != null && PCl2 == null)
                {
                    this.PClAvg = Utlity.DataConvert.RoundNumeric(PCl1.Value, 4);
                }
                else
                {
                    this.PClAvg = null;
                }
            }
        }

        /// <summary>
        /// 含盐量(%)计算
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetCl = (arg1, arg2, arg3) => { return arg1 * arg2 * 1000 * 0.0355M * 0.1M / arg3; };
    }
    #endregion
}
