/*
 * Holds one row of specimen measurements and works out the values derived from it. Each field has
 * a plain property with no side effects and a P-prefixed twin over the same backing field: display
 * twins raise OnPropertyChanged, while calculator inputs call OnValueChangedCals directly.
 * OnValueChangedCals picks its branches from the property name it receives. Heights feed the
 * height average, and the masses with dMethod and dRelativeWax give dActualRelative. That value
 * with the other constants gives Vv, Va and VMA, and VMA with Vv gives VFA. Each result is rounded
 * and written back through its P setter, and RefreshData is invoked last.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test09
{
    [System.Serializable]
    /// <summary>
    /// 试验一详细数据2
    /// </summary>
    public class Test090202DetailEntry2 : BaseEntry
    {
        private const string Prefix = "*";

        public const decimal D_VALUE = 101.6m;

        #region 实体属性

        /// <summary>
        /// 标致非标数据字段
        /// </summary>
        private bool _isnotstandard = false;
        public bool IsNotStandard
        {
            get { return _isnotstandard; }
            set { _isnotstandard = value; }
        }

        private Int32? _testserial;
        public Int32? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        private decimal? _d;
        public decimal? D
        {
            get { return _d; }
            set { _d = value; }
        }

        private decimal? _h1;
        public decimal? h1
        {
            get { return _h1; }
            set { _h1 = value; }
        }

        private decimal? _h2;
        public decimal? h2
        {
            get { return _h2; }
            set { _h2 = value; }
        }

        private decimal? _h3;
        public decimal? h3
        {
            get { return _h3; }
            set { _h3 = value; }
        }

        private decimal? _h4;
        public decimal? h4
        {
            get { return _h4; }
            set { _h4 = value; }
        }

        private decimal? _havg;
        public decimal? hAvg
        {
            get { return _havg; }
            set { _havg = value; }
        }

        private decimal? _mspecinair;
        public decimal? mSpecInAir
        {
            get { return _mspecinair; }
            set { _mspecinair = value; }
        }

        private decimal? _mspecwaxinair;
        public decimal? mSpecWaxInAir
        {
            get { return _mspecwaxinair; }
            set { _mspecwaxinair = value; }
        }

        private decimal? _mspecinwater;

        public decimal? mSpecInWater
        {
            get { return _mspecinwater; }
            set { _mspecinwater = value; }
        }

        private decimal? _dactualrelative;
        /// <summary>
        /// d Actual r Dapp
        /// </summary>
        public decimal? dActualRelative
        {
            get { return _dactualrelative; }
            set { _dactualrelative = value; }
        }

        private decimal? _vv;
        /// <summary>
        /// 空隙率
        /// </summary>
        public decimal? Vv
        {
            get { return _vv; }
            set { _vv = value; }
        }

        private decimal? _va;
        public decimal? Va
        {
            get { return _va; }
            set { _va = value; }
        }

        private decimal? _vma;
        public decimal? VMA
        {
            get { return _vma; }
            set { _vma = value; }
        }

        private decimal? _vfa;
        public decimal? VFA
        {
            get { return _vfa; }
            set { _vfa = value; }
        }

        private decimal? _stab;
        public decimal? Stab
        {
            get { return _stab; }
            set { _stab = value; }
        }

        #region Page显示的属性
        /// <summary>
        /// 标致非标数据字段
        /// </summary>
        public bool PIsNotStandard
        {
            // Shares _isnotstandard with IsNotStandard, but only this setter raises a change
            // notice. PTestSerial reads the flag and raises no notice of its own, so its text
            // changes on screen only when something refreshes it.
            get { return _isnotstandard; }
            set { _isnotstandard = value; OnPropertyChanged("PIsNotStandard"); }
        }

        public string PTestSerial
        {
            get
            {

                // Read-only serial text: it is empty when the serial is unset and gets an asterisk
                // prefix for non-standard rows. For example, serial 5 with the flag set shows
                // "*5".
                if (!_testserial.HasValue)
                    return string.Empty;
                else
                {
                    if (IsNotStandard)
                        return "*" + _testserial.Value.ToString();
                    else
                        return _testserial.Value.ToString();
                }
            }
        }

        /// <summary>
        /// Like each display twin below, this writes the same field as the plain property and also
        /// raises OnPropertyChanged with its own P name. The plain setter stays silent, so filling
        /// values through it triggers no notices.
        /// </summary>
        public decimal? PD
        {
            get { return _d; }
            set
            {
                _d = value;
                OnPropertyChanged("PD");
            }
        }

        public decimal? Ph1
        {
            get { return _h1; }
            set
            {
                _h1 = value;
                OnPropertyChanged("Ph1");
            }
        }

        public decimal? Ph2
        {
            get { return _h2; }
            set
            {
                _h2 = value;
                OnPropertyChanged("Ph2");
            }
        }

        public decimal? Ph3
        {
            get { return _h3; }
            set
            {
                _h3 = value;
                OnPropertyChanged("Ph3");
            }
        }

        public decimal? Ph4
        {
            get { return _h4; }
            set
            {
                _h4 = value;
                OnPropertyChanged("Ph4");
            }
        }

        public decimal? PhAvg
        {
            get { return _havg; }
            set
            {
                _havg = value;
                OnPropertyChanged("PhAvg");
            }
        }

        public decimal? PmSpecInAir
        {
            get { return _mspecinair; }
            set
            {
                _mspecinair = value;
                OnPropertyChanged("PmSpecInAir");
            }
        }

        public decimal? PmSpecWaxInAir
        {
            get { return _mspecwaxinair; }
            set
            {
                _mspecwaxinair = value;
                OnPropertyChanged("PmSpecWaxInAir");
            }
        }

        public decimal? PmSpecInWater
        {
            get { return _mspecinwater; }
            set
            {
                _mspecinwater = value;
                OnPropertyChanged("PmSpecInWater");
            }
        }

        public decimal? PdActualRelative
        {
            get { return _dactualrelative; }
            set
            {
                _dactualrelative = value;
                OnPropertyChanged("PdActualRelative");
            }
        }

        public decimal? PVv
        {
            get { return _vv; }
            set
            {
                _vv = value;
                OnPropertyChanged("PVv");
            }

        }
        public decimal? PVa
        {
            get { return _va; }
            set
            {
                _va = value;
                OnPropertyChanged("PVa");
            }

        }
        public decimal? PVMA
        {
            get { return _vma; }
            set
            {
                _vma = value;
                OnPropertyChanged("PVMA");
            }

        }
        public decimal? PVFA
        {
            get { return _vfa; }
            set
            {
                _vfa = value;
                OnPropertyChanged("PVFA");
            }

        }
        public decimal? PStab
        {
            get { return _stab; }
            set
            {
                _stab = value;
                OnPropertyChanged("PStab");
            }

        }
        #endregion Page显示的属性

        #region Calculater需要的变量

        /// <summary>
        /// Selects the density case in OnValueChangedCals. A value that matches none of its cases
        /// leaves dActualRelative unchanged.
        /// </summary>
        private int _dmethod = 0;
        public int dMethod
        {
            get { return _dmethod; }
            set { _dmethod = value; }
        }

        private decimal? _dmaxrelativetheo;
        public decimal? dMaxRelativeTheo
        {
            get { return _dmaxrelativetheo; }
            set { _dmaxrelativetheo = value; }
        }

        private decimal? _drelativeasph;
        public decimal? dRelativeAsph
        {
            get { return _drelativeasph; }
            set { _drelativeasph = value; }
        }

        private decimal? _rsb;
        public decimal? Rsb
        {
            get { return _rsb; }
            set { _rsb = value; }
        }

        private decimal? pbe;
        public decimal? Pbe
        {
            get { return pbe; }
            set { pbe = value; }
        }

        private decimal? ps;
        public decimal? Ps
        {
            get { return ps; }
            set { ps = value; }
        }

        private decimal? _drelativewax;
        public decimal? dRelativeWax
        {
            get { return _drelativewax; }
            set { _drelativewax = value; }
        }

        /// <summary>
        /// Unlike the display twins, the calculator inputs pass their names straight to
        /// OnValueChangedCals, so setting any of them recomputes the dependent results at once.
        /// </summary>
        public int PdMethod
        {
            get { return _dmethod; }
            set
            {
                _dmethod = value;
                OnValueChangedCals("PdMethod");
            }
        }

        public decimal? PdMaxRelativeTheo
        {
            get { return _dmaxrelativetheo; }
            set
            {
                _dmaxrelativetheo = value;
                OnValueChangedCals("PdMaxRelativeTheo");
            }
        }

        public decimal? PdRelativeAsph
        {
            get { return _drelativeasph; }
            set
            {
                _drelativeasph = value;
                OnValueChangedCals("PdRelativeAsph");
            }
        }

        public decimal? PRsb
        {
            get { return _rsb; }
            set
            {
                _rsb = value;
                OnValueChangedCals("PRsb");
            }
        }

        public decimal? PPbe
        {
            get { return pbe; }
            set
            {
                pbe = value;
                OnValueChangedCals("PPbe");
            }
        }

        public decimal? PPs
        {
            get { return ps; }
            set
            {
                ps = value;
                OnValueChangedCals("PPs");
            }
        }

        public decimal? PdRelativeWax
        {
            get { return _drelativewax; }
            set
            {
                _drelativewax = value;
                OnValueChangedCals("PdRelativeWax");
            }
        }

        #endregion Calculater需要的变量

        #endregion 实体属性

        #region 计算
        /// <summary>
        /// Recomputes only the results that depend on the named property. A result is set to null
        /// when an input is missing or would give a zero divisor, so a stale value is cleared
        /// rather than kept.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // Branches keyed on display names such as Ph1 or PdActualRelative match the names
                // the P setters pass to OnPropertyChanged. A value assigned in one branch does not
                // trigger the later branches in the same call: for example, a new dActualRelative
                // recomputes Vv, Va and VMA only when the name PdActualRelative itself is passed
                // in.
                if (propertyName == "Ph1" || propertyName == "Ph2"
                    || propertyName == "Ph3" || propertyName == "Ph4")
                {
                    AutohAvg();
                }

                if (propertyName == "PmSpecInAir" || propertyName == "PmSpecWaxInAir" || propertyName == "PmSpecInWater" || propertyName == "PdMethod" || propertyName == "PdRelativeWax")
                {
                    switch (PdMethod)
                    {
                        // For example, mSpecInAir 1200 and mSpecInWater 700 give 1200 / 500,
                        // stored as 2.400 after rounding to three places.
                        case (int)Entry.TestBase.Enums.ActualMethodEnum.WeighInAirPlusWaxMethod:
                            // mSpecInAir is passed as both numerator and first subtrahend, so
                            // the result is mSpecInAir / (mSpecInAir - mSpecInWater); the
                            // inequality check keeps that denominator non-zero.
                            if (PmSpecInAir != null && PmSpecInWater != null
                                  && PmSpecInAir != PmSpecInWater)
                            { PdActualRelative = DataConvert.RoundNumeric(GetdActual(PmSpecInAir.Value, PmSpecInAir.Value, PmSpecInWater.Value), 3); }
                            else { PdActualRelative = null; }
                            break;
                        // Uses the wax-coated mass as the first subtrahend, so 1200 / (1210 - 700)
                        // = 2.3529... is stored as 2.353. Equal wax-coated and in-water masses
                        // give null.
                        case (int)Entry.TestBase.Enums.ActualMethodEnum.WeighInAir_WaxInWater_Method:
                            if (PmSpecInAir != null && PmSpecWaxInAir != null && PmSpecInWater != null
                              && PmSpecWaxInAir != PmSpecInWater)
                            { PdActualRelative = DataConvert.RoundNumeric(GetdActual(PmSpecInAir.Value, PmSpecWaxInAir.Value, PmSpecInWater.Value), 3); }
                            else { PdActualRelative = null; }
                            break;
                        case (int)Entry.TestBase.Enums.ActualMethodEnum.WessInAir_Water_Wax_Method:
                            // The guard rebuilds GetdActual2's denominator in nullable arithmetic,
                            // so a zero divisor yields null instead of throwing. A zero
                            // dRelativeWax is excluded first because it is itself a divisor inside
                            // that expression.
                            if (PmSpecInAir != null && PmSpecWaxInAir != null && PmSpecInWater != null && PdRelativeWax != null
                               && PdRelativeWax != 0
                               && (PmSpecWaxInAir - PmSpecInWater - (PmSpecWaxInAir - PmSpecInAir) / PdRelativeWax) != 0)
                            { PdActualRelative = DataConvert.RoundNumeric(GetdActual2(PmSpecInAir.Value, PmSpecWaxInAir.Value, PmSpecInWater.Value, PdRelativeWax.Value), 3); }
                            else { PdActualRelative = null; }
                            break;
                    }
                }

                if (propertyName == "PdActualRelative" || propertyName == "PdMaxRelativeTheo")
                {
                    // Vv keeps one decimal: 2.400 against a maximum of 2.500 gives (1 - 0.96) *
                    // 100 = 4.0.
                    if (PdActualRelative != null && PdMaxRelativeTheo != null
                        && PdMaxRelativeTheo != 0)
                    { PVv = DataConvert.RoundNumeric(GetVv(PdActualRelative.Value, PdMaxRelativeTheo.Value), 1); }
                    else { PVv = null; }
                }

                // Va is dActualRelative * Pbe / dRelativeAsph; for example, 2.4 * 5 / 1.03 =
                // 11.65, stored as 11.7.
                if (propertyName == "PdActualRelative" || propertyName == "PPbe" || propertyName == "PdRelativeAsph")
                {
                    if (PdActualRelative != null && PPbe != null
                        && PdRelativeAsph != null && PdRelativeAsph != 0)
                    { PVa = DataConvert.RoundNumeric(GetVa(PdActualRelative.Value, PPbe.Value, PdRelativeAsph.Value), 1); }
                    else { PVa = null; }
                }

                // VMA example: 2.4 * 95 / 2.7 / 100 = 0.8444, so (1 - 0.8444) * 100 gives 15.6.
                if (propertyName == "PdActualRelative" || propertyName == "PPs" || propertyName == "PRsb")
                {
                    if (PdActualRelative != null && PPs != null && PRsb != null
                        && PRsb != 0)
                    { PVMA = DataConvert.RoundNumeric(GetVMA(PdActualRelative.Value, PPs.Value, PRsb.Value), 1); }
                    else { PVMA = null; }
                }

                // VFA example: VMA 15.6 and Vv 4.0 give (15.6 - 4.0) * 100 / 15.6 = 74.4. A zero
                // VMA gives null, since VMA is the divisor.
                if (propertyName == "PVMA" || propertyName == "PVv")
                {
                    if (PVMA != null && PVv != null && PVMA != 0)
                    { PVFA = DataConvert.RoundNumeric(GetVFA(PVMA.Value, PVv.Value), 1); }
                    else { PVFA = null; }
                }

                // Stab is not computed here. Its change is handed to the AutoAvg callback, which
                // is a separate delegate from the private AutohAvg that averages the heights.
                if (propertyName == "PStab")
                {
                    if (AutoAvg != null)
                        AutoAvg();
                }

                // Runs after every call, whichever branches matched, so listeners are told only
                // once all recalculation in this call is done.
                if (RefreshData != null)
                    RefreshData();
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then rethrows so the caller still sees the
                // failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Callbacks attached from outside the entity. NonSerialized keeps them out of serialized
        /// copies, so after deserialization they are null; that is why RefreshData and AutoAvg are
        /// null-checked before they are invoked.
        /// </summary>
        [NonSerialized]
        public Action RefreshData;
        [NonSerialized]
        public Action RefreshMsg;
        [NonSerialized]
        public Action AutoDate1;
        [NonSerialized]
        public Action AutoAvg;


        /// <summary>
        /// 自动计算h的平均值
        /// </summary>
        private void AutohAvg()
        {
            // Gathers only the heights that are set, so an unset height is skipped rather than
            // counted as zero.
            List<decimal> lsData = new List<decimal>();
            if (Ph1 != null)
                lsData.Add(Ph1.Value);
            if (Ph2 != null)
                lsData.Add(Ph2.Value);
            if (Ph3 != null)
                lsData.Add(Ph3.Value);
            if (Ph4 != null)
                lsData.Add(Ph4.Value);
            // With no heights at all the average is cleared rather than left at its last value.
            if (lsData.Count > 0)
            {
                var dAvg = TestCalculate.AutoAvg(lsData);
                // A null result from TestCalculate.AutoAvg is stored unchanged; any other result
                // is rounded to one decimal. Both paths go through the PhAvg setter, so a notice
                // is raised either way.
                if (dAvg == null) PhAvg = dAvg;
                else PhAvg = DataConvert.RoundNumeric(dAvg.Value, 1);
            }
            else { PhAvg = null; }
        }

        /// <summary>
        /// d Actual(Dapp)
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetdActual = (arg1, arg2, arg3) =>
        {
            // Divides the first mass by the difference of the other two. Callers check that arg2
            // and arg3 differ before calling.
            return arg1 / (arg2 - arg3);
        };

        /// <summary>
        /// d Actual (Dapp) (W C )
        /// </summary>
        private Func<decimal, decimal, decimal, decimal, decimal> GetdActual2 = (arg1, arg2, arg3, arg4) =>
        {
            // Example with masses 1200, 1210 and 700 and wax density 0.9: (1210 - 1200) / 0.9 =
            // 11.111, then 1210 - 700 - 11.111 = 498.889, and 1200 / 498.889 ≈ 2.405.
            return arg1 / (arg2 - arg3 - (arg2 - arg1) / arg4);
        };

        /// <summary>
        /// Vv 空隙率
        /// </summary>
        private Func<decimal, decimal, decimal> GetVv = (arg1, arg2) =>
        {
            // Returns the shortfall of arg1 against arg2 as a percentage. The caller rejects a
            // zero arg2 before this runs.
            return (1 - arg1 / arg2) * 100;
        };

        /// <summary>
        /// Va 沥青体积百分比
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetVa = (arg1, arg2, arg3) =>
        {
            // A plain product over a quotient. The caller excludes a zero arg3, so this never
            // divides by zero.
            return arg1 * arg2 / arg3;
        };

        /// <summary>
        /// VMA 集料间隙率
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetVMA = (arg1, arg2, arg3) =>
        {
            // Dividing by 100 inside and multiplying by 100 outside leaves the result as a
            // percentage, provided arg2 is itself given in percent.
            return (1 - arg1 * arg2 / arg3 / 100) * 100;
        };

        /// <summary>
        /// VFA 沥青填隙率
        /// </summary>
        private Func<decimal, decimal, decimal> GetVFA = (arg1, arg2) =>
        {
            // Returns the share of arg1 not taken by arg2, as a percentage. The caller has already
            // rejected a zero arg1.
            return (arg1 - arg2) * 100 / arg1;
        };
        #endregion 计算
    }
}
