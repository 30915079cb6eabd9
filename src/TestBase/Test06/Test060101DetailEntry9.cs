/*
 * Holds one detail row of a cement chemical analysis that derives a sulphate equivalent and a
 * sulphate content from five inputs. Setting a P property stores the value and raises
 * OnPropertyChanged; the plain properties store values without notifying. OnValueChangedCals
 * recomputes PSO4Equi and PSO4 when given the name of one of the five inputs. It passes the names
 * of the two results on to the SetValue callback.
 */
using System;

namespace Entry.TestBase.Test06
{
    /// <summary>
    /// 水泥化学分析
    /// </summary>
    [Serializable]
    public class Test060101DetailEntry9 : BaseEntry
    {
        #region Public Fields

        /// <summary>
        /// Optional callback told which result property changed; it is checked for null before each
        /// call.
        /// </summary>
        public Action<string> SetValue;

        #endregion Public Fields
        #region 私有字段

        private decimal? _v;
        private decimal? _conc;
        private decimal? _v1;
        private decimal? _v2;
        private decimal? _vcspt;
        private decimal? _so4equi;
        private decimal? _so4;

        #endregion 私有字段

        #region TestResult

        public decimal? V
        {
            get { return _v; }
            set { _v = value; }
        }

        public decimal? Conc
        {
            get { return _conc; }
            set { _conc = value; }
        }

        public decimal? V1
        {
            get { return _v1; }
            set { _v1 = value; }
        }

        public decimal? V2
        {
            get { return _v2; }
            set { _v2 = value; }
        }

        public decimal? Vcspt
        {
            get { return _vcspt; }
            set { _vcspt = value; }
        }

        public decimal? SO4Equi
        {
            get { return _so4equi; }
            set { _so4equi = value; }
        }

        public decimal? SO4
        {
            get { return _so4; }
            set { _so4 = value; }
        }

        #endregion TestResult

        #region Model Property

        #region TestResult

        public decimal? PV
        {
            get { return _v; }
            set
            {
                _v = value; OnPropertyChanged("PV");
            }
        }

        public decimal? PConc
        {
            get { return _conc; }
            set
            {
                _conc = value; OnPropertyChanged("PConc");
            }
        }

        public decimal? PV1
        {
            get { return _v1; }
            set
            {
                _v1 = value; OnPropertyChanged("PV1");
            }
        }

        public decimal? PV2
        {
            get { return _v2; }
            set
            {
                _v2 = value; OnPropertyChanged("PV2");
            }
        }

        public decimal? PVcspt
        {
            get { return _vcspt; }
            set
            {
                _vcspt = value; OnPropertyChanged("PVcspt");
            }
        }

        public decimal? PSO4Equi
        {
            get { return _so4equi; }
            set
            {
                _so4equi = value; OnPropertyChanged("PSO4Equi");
            }
        }

        public decimal? PSO4
        {
            get { return _so4; }
            set
            {
                _so4 = value; OnPropertyChanged("PSO4");
            }
        }

        #endregion TestResult

        #endregion Model Property
        #region 复写方法

        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);
                // Only the five input names start a recalculation; the two result names are
                // handled in the branch below.
                if (propertyName == "PV1" || propertyName == "PV2" || propertyName == "PConc" || propertyName == "PV" || propertyName == "PVcspt")
                {
                    // All five inputs must be present and V non-zero, because V is the divisor in
                    // both formulas.
                    if (PV1 != null && PV2 != null && PVcspt != null && PConc != null && PV != null && PV != 0)
                    {
                        // Example: Conc 0.05, V1 10, V2 5, Vcspt 3, V 25 gives 0.05 × (10 + 5 − 3)
                        // × 1000 / 25 = 24 for the equivalent and 24 × 48.04 = 1152.96 for SO4,
                        // each passed to RoundNumeric with 4.
                        this.PSO4Equi = Utlity.DataConvert.RoundNumeric(GetSO4Equi(PConc.Value, PV1.Value, PV2.Value, PVcspt.Value, PV.Value), (byte)4);
                        this.PSO4 = Utlity.DataConvert.RoundNumeric(GetSO4(PConc.Value, PV1.Value, PV2.Value, PVcspt.Value, PV.Value), (byte)4);
                    }
                    else
                    {
                        // A missing input or a zero V clears both results instead of keeping
                        // earlier ones.
                        this.PSO4Equi = null;
                        this.PSO4 = null;
                    }
                }
                if (propertyName == "PSO4Equi" || propertyName == "PSO4")
                {
                    if (SetValue != null)
                    {
                        SetValue(propertyName);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with message and stack trace, then thrown again to the caller.
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Same expression as GetSO4Equi multiplied by 48.04; arguments are, in order, Conc, V1,
        /// V2, Vcspt and V.
        /// </summary>
        private decimal GetSO4(decimal arg1, decimal arg2, decimal arg3, decimal arg4, decimal arg5)
        {
            return arg1 * (arg2 + arg3 - arg4) * (decimal)48.04 * (decimal)1000.0 / arg5;
        }

        private decimal GetSO4Equi(decimal arg1, decimal arg2, decimal arg3, decimal arg4, decimal arg5)
        {
            // Adds V1 and V2, subtracts Vcspt, then scales by Conc and 1000 and divides by V.
            return arg1 * (arg2 + arg3 - arg4) * (decimal)1000.0 / arg5;
        }
        #endregion
    }
}
