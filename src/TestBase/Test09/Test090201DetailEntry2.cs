/*
 * Holds one specimen row's raw readings and derived results, and recalculates the derived values
 * whenever a value is written through a P-prefixed property. Each P setter writes the same backing
 * field as its plain twin and then calls OnDetailPropertyChanged, which rebuilds dependents with
 * the private Func fields. Derived values are themselves written through P setters, so the method
 * re-enters and one edit cascades: heights to hAvg, masses to dActual, dActual to Vv, Va and VMA,
 * those to VFA, and stability to MarshallModulus and ResiStab48. Plain properties store values
 * with no recalculation or notification. Hooked RefreshData and AutoAvg delegates are invoked
 * along the way.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test09
{
    [Serializable]
    public class Test090201DetailEntry2 : BaseEntry
    {
        private int _testdata2id;
        /// <summary>
        /// 关系试样Id
        /// </summary>
        public int TestData2ID
        {
            get { return _testdata2id; }
            set
            {
                _testdata2id = value;
            }
        }

        private string _testserialid;
        /// <summary>
        /// 唯一标识
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set
            {
                _testserialid = value;
            }
        }

        /// <summary>
        /// Shared by MarshallGroupType and PMarshallGroupType; neither setter triggers any
        /// recalculation.
        /// </summary>
        private int _marshallgrouptype = 0;
        /// <summary>
        /// 内部分组唯一标识
        /// </summary>
        public int MarshallGroupType
        {
            get { return _marshallgrouptype; }
            set
            {
                _marshallgrouptype = value;
            }
        }

        /// <summary>
        /// Read only by PTestSerial, where true makes the shown serial start with Prefix.
        /// </summary>
        private bool _isnotstandard = false;
        /// <summary>
        /// 是否不是标准编号
        /// </summary>
        public bool IsNotStandard
        {
            get { return _isnotstandard; }
            set
            {
                _isnotstandard = value;
            }
        }

        /// <summary>
        /// Null means no serial number, and PTestSerial then returns an empty string.
        /// </summary>
        private int? _testserial;
        /// <summary>
        /// 试样编号
        /// </summary>
        public int? TestSerial
        {
            get { return _testserial; }
            set
            {
                _testserial = value;
            }
        }

        /// <summary>
        /// Shared with PD. Writing PD notifies, but no branch of OnDetailPropertyChanged depends on
        /// it, so only RefreshData and CheckNull react.
        /// </summary>
        private decimal? _d;
        /// <summary>
        /// 直径
        /// </summary>
        public decimal? D
        {
            get { return _d; }
            set
            {
                _d = value;
            }
        }

        /// <summary>
        /// The four heights reach AutohAvg only when written through Ph1 to Ph4. Writing h1 to h4
        /// leaves hAvg as it was.
        /// </summary>
        private decimal? _h1;
        /// <summary>
        /// 高度1
        /// </summary>
        public decimal? h1
        {
            get { return _h1; }
            set
            {
                _h1 = value;
            }
        }

        private decimal? _h2;
        /// <summary>
        /// 高度2
        /// </summary>
        public decimal? h2
        {
            get { return _h2; }
            set
            {
                _h2 = value;
            }
        }

        private decimal? _h3;
        /// <summary>
        /// 高度3
        /// </summary>
        public decimal? h3
        {
            get { return _h3; }
            set
            {
                _h3 = value;
            }
        }

        private decimal? _h4;
        /// <summary>
        /// 高度4
        /// </summary>
        public decimal? h4
        {
            get { return _h4; }
            set
            {
                _h4 = value;
            }
        }

        /// <summary>
        /// Filled by AutohAvg through PhAvg and rounded to one decimal place.
        /// </summary>
        private decimal? _havg;
        /// <summary>
        /// 高度平均值
        /// </summary>
        public decimal? hAvg
        {
            get { return _havg; }
            set
            {
                _havg = value;
            }
        }

        /// <summary>
        /// With mSpecInWater, and for dMethod 1 and 2 also mSpecWaxInAir, this yields dActual once
        /// a Pm setter is used.
        /// </summary>
        private decimal? _mspecinair;
        public decimal? mSpecInAir
        {
            get { return _mspecinair; }
            set
            {
                _mspecinair = value;
            }
        }

        private decimal? _mspecinwater;
        public decimal? mSpecInWater
        {
            get { return _mspecinwater; }
            set
            {
                _mspecinwater = value;
            }
        }

        private decimal? _mspecwaxinair;
        public decimal? mSpecWaxInAir
        {
            get { return _mspecwaxinair; }
            set
            {
                _mspecwaxinair = value;
            }
        }

        public const decimal D_VALUE = 101.6M;

        /// <summary>
        /// Produced by OnDetailPropertyChanged to three decimal places, and the shared input of Vv,
        /// Va and VMA.
        /// </summary>
        private decimal? _dactual;
        /// <summary>
        /// Marshall试样实际密度
        /// </summary>
        public decimal? dActual
        {
            get { return _dactual; }
            set
            {
                _dactual = value;
            }
        }

        private decimal? _vv;
        /// <summary>
        /// 空隙率
        /// </summary>
        public decimal? Vv
        {
            get { return _vv; }
            set
            {
                _vv = value;
            }
        }

        private decimal? _va;
        /// <summary>
        /// 有效沥青
        /// </summary>
        public decimal? Va
        {
            get { return _va; }
            set
            {
                _va = value;
            }
        }

        private decimal? _vma;
        /// <summary>
        /// 矿料间隙率
        /// </summary>
        public decimal? VMA
        {
            get { return _vma; }
            set
            {
                _vma = value;
            }
        }

        private decimal? _vfa;
        /// <summary>
        /// 沥青饱和度
        /// </summary>
        public decimal? VFA
        {
            get { return _vfa; }
            set
            {
                _vfa = value;
            }
        }

        /// <summary>
        /// Stability is the numerator of MarshallModulus and the denominator of ResiStab48, so a
        /// PStab write recomputes both.
        /// </summary>
        private decimal? _stab;

        public decimal? Stab
        {
            get { return _stab; }
            set
            {
                _stab = value;
            }
        }

        /// <summary>
        /// Divisor of MarshallModulus; a null or zero flow clears the modulus.
        /// </summary>
        private decimal? _flow;

        public decimal? Flow
        {
            get { return _flow; }
            set
            {
                _flow = value;
            }
        }

        private decimal? _marshallmodulus;
        /// <summary>
        /// 马歇尔模数
        /// </summary>
        public decimal? MarshallModulus
        {
            get { return _marshallmodulus; }
            set
            {
                _marshallmodulus = value;
            }
        }

        private decimal? _stab48;
        /// <summary>
        /// 48h的浸水马歇尔稳定度 MS48
        /// </summary>
        public decimal? Stab48
        {
            get { return _stab48; }
            set
            {
                _stab48 = value;
            }
        }

        private decimal? _resistab48;
        /// <summary>
        ///  浸水残留稳定度
        /// </summary>
        public decimal? ResiStab48
        {
            get { return _resistab48; }
            set
            {
                _resistab48 = value;
            }
        }

        #region
        /// <summary>
        /// Alias of MarshallGroupType over the same field, with no notification.
        /// </summary>
        public int PMarshallGroupType
        {
            get { return _marshallgrouptype; }
            set
            {
                _marshallgrouptype = value;
            }
        }

        /// <summary>
        /// Read-only display form. Serial 3 gives "*3" when IsNotStandard is true, "3" otherwise,
        /// and "" when TestSerial is null.
        /// </summary>
        public string PTestSerial
        {
            get
            {
                if (_testserial.HasValue)
                {
                    if (IsNotStandard)
                    {
                        return Prefix + _testserial.Value.ToString();
                    }
                    else
                    {
                        return _testserial.Value.ToString();
                    }
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// 试件直径
        /// </summary>
        public decimal? PD
        {
            get { return _d; }
            set
            {
                _d = value;
                OnDetailPropertyChanged("PD");
            }
        }

        /// <summary>
        /// Ph1 to Ph4 each call AutohAvg, which writes PhAvg and so nests one more
        /// OnDetailPropertyChanged call.
        /// </summary>
        public decimal? Ph1
        {
            get { return _h1; }
            set
            {
                _h1 = value;
                OnDetailPropertyChanged("Ph1");
            }
        }

        public decimal? Ph2
        {
            get { return _h2; }
            set
            {
                _h2 = value;
                OnDetailPropertyChanged("Ph2");
            }
        }

        public decimal? Ph3
        {
            get { return _h3; }
            set
            {
                _h3 = value;
                OnDetailPropertyChanged("Ph3");
            }
        }

        public decimal? Ph4
        {
            get { return _h4; }
            set
            {
                _h4 = value;
                OnDetailPropertyChanged("Ph4");
            }
        }

        /// <summary>
        /// Nothing is computed from PhAvg, so its notification reaches only RefreshData and
        /// CheckNull.
        /// </summary>
        public decimal? PhAvg
        {
            get { return _havg; }
            set
            {
                _havg = value;
                OnDetailPropertyChanged("PhAvg");
            }
        }

        /// <summary>
        /// Any of the three Pm mass setters re-runs the dActual formula chosen by the current
        /// dMethod.
        /// </summary>
        public decimal? PmSpecInAir
        {
            get { return _mspecinair; }
            set
            {
                _mspecinair = value;
                OnDetailPropertyChanged("PmSpecInAir");
            }
        }

        public decimal? PmSpecInWater
        {
            get { return _mspecinwater; }
            set
            {
                _mspecinwater = value;
                OnDetailPropertyChanged("PmSpecInWater");
            }
        }

        public decimal? PmSpecWaxInAir
        {
            get { return _mspecwaxinair; }
            set
            {
                _mspecwaxinair = value;
                OnDetailPropertyChanged("PmSpecWaxInAir");
            }
        }

        /// <summary>
        /// 毛体积密度试件的实际密度
        /// </summary>
        public decimal? PdActual
        {
            get { return _dactual; }
            set
            {
                _dactual = value;
                OnDetailPropertyChanged("PdActual");
            }
        }

        /// <summary>
        /// Normally written by the dActual chain. Writing it directly also recomputes PVFA and
        /// passes "PVv" to AutoAvg.
        /// </summary>
        public decimal? PVv
        {
            get { return _vv; }
            set
            {
                _vv = value;
                OnDetailPropertyChanged("PVv");
            }
        }

        public decimal? PVa
        {
            get { return _va; }
            set
            {
                _va = value;
                OnDetailPropertyChanged("PVa");
            }
        }

        public decimal? PVMA
        {
            get { return _vma; }
            set
            {
                _vma = value;
                OnDetailPropertyChanged("PVMA");
            }
        }

        public decimal? PVFA
        {
            get { return _vfa; }
            set
            {
                _vfa = value;
                OnDetailPropertyChanged("PVFA");
            }
        }

        public decimal? PStab
        {
            get { return _stab; }
            set
            {
                _stab = value;
                OnDetailPropertyChanged("PStab");
            }
        }

        public decimal? PFlow
        {
            get { return _flow; }
            set
            {
                _flow = value;
                OnDetailPropertyChanged("PFlow");
            }
        }

        public decimal? PMarshallModulus
        {
            get { return _marshallmodulus; }
            set
            {
                _marshallmodulus = value;
                OnDetailPropertyChanged("PMarshallModulus");
            }
        }

        public decimal? PStab48
        {
            get { return _stab48; }
            set
            {
                _stab48 = value;
                OnDetailPropertyChanged("PStab48");
            }
        }

        public decimal? PResiStab48
        {
            get { return _resistab48; }
            set
            {
                _resistab48 = value;
                OnDetailPropertyChanged("PResiStab48");
            }
        }

        /// <summary>
        /// Divisor in GetVv; null or zero clears Vv.
        /// </summary>
        private decimal? _dmaxrelativetheo;
        /// <summary>
        /// 最大密度
        /// </summary>
        public decimal? dMaxRelativeTheo
        {
            get { return _dmaxrelativetheo; }
            set
            {
                _dmaxrelativetheo = value;
            }
        }
        /// <summary>
        /// 最大密度
        /// </summary>
        public decimal? PdMaxRelativeTheo
        {
            get { return _dmaxrelativetheo; }
            set
            {
                _dmaxrelativetheo = value;
                OnDetailPropertyChanged("PdMaxRelativeTheo");
            }
        }

        /// <summary>
        /// Pbe and PPbe share this field, and only PPbe recomputes Va.
        /// </summary>
        private decimal? pbe;

        public decimal? Pbe
        {
            get { return pbe; }
            set { pbe = value; }
        }

        public decimal? PPbe
        {
            get { return pbe; }
            set
            {
                pbe = value;
                OnDetailPropertyChanged("PPbe");
            }
        }

        /// <summary>
        /// Divisor in GetVa; null or zero clears Va.
        /// </summary>
        private decimal? _drelativeasph;

        public decimal? dRelativeAsph
        {
            get { return _drelativeasph; }
            set
            {
                _drelativeasph = value;
            }
        }

        public decimal? PdRelativeAsph
        {
            get { return _drelativeasph; }
            set
            {
                _drelativeasph = value;
                OnDetailPropertyChanged("PdRelativeAsph");
            }
        }

        /// <summary>
        /// Multiplied with dActual in GetVMA; Ps and PPs share it.
        /// </summary>
        private decimal? ps;

        public decimal? Ps
        {
            get { return ps; }
            set { ps = value; }
        }

        public decimal? PPs
        {
            get { return ps; }
            set
            {
                ps = value;
                OnDetailPropertyChanged("PPs");
            }
        }

        /// <summary>
        /// Divisor in GetVMA; null or zero clears VMA.
        /// </summary>
        private decimal? _rsb;

        public decimal? Rsb
        {
            get { return _rsb; }
            set
            {
                _rsb = value;
            }
        }

        public decimal? PRsb
        {
            get { return _rsb; }
            set
            {
                _rsb = value;
                OnDetailPropertyChanged("PRsb");
            }
        }

        /// <summary>
        /// Marker that PTestSerial puts before non-standard serial numbers.
        /// </summary>
        private const string Prefix = "*";

        /// <summary>
        /// Selects the dActual formula. Only 0, 1 and 2 are handled; any other value leaves
        /// PdActual unchanged. Writing dMethod does not recompute, but PdMethod does.
        /// </summary>
        private int _dmethod = 0;
        public int dMethod
        {
            get { return _dmethod; }
            set
            {
                _dmethod = value;
            }
        }

        public int PdMethod
        {
            get { return _dmethod; }
            set
            {
                _dmethod = value;
                OnDetailPropertyChanged("PdMethod");
            }
        }

        /// <summary>
        /// Read only by method 2, where it divides the wax mass term; null or zero clears dActual
        /// there.
        /// </summary>
        private decimal? _drelativewax;

        public decimal? dRelativeWax
        {
            get { return _drelativewax; }
            set
            {
                _drelativewax = value;
            }
        }

        public decimal? PdRelativeWax
        {
            get { return _drelativewax; }
            set
            {
                _drelativewax = value;
                OnDetailPropertyChanged("PdRelativeWax");
            }
        }

        /// <summary>
        /// Bulk density from a mass over a mass difference. In method 0 the specimen's air mass is
        /// passed as both first arguments, giving air / (air - water); in method 1 it is air /
        /// (waxInAir - water). The caller must keep the denominator non-zero, because decimal
        /// division by zero throws.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetdActual = (arg1, arg2, arg3) => { return arg1 / (arg2 - arg3); };
        
        /// <summary>
        /// Argument order is air, waxInAir, water, wax density. Example: 1200, 1210, 700, 0.9 gives
        /// 1210 - 700 = 510, minus 10 / 0.9 = 11.111, so 1200 / 498.889, about 2.405.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal, decimal> GetdActual2 = (arg1, arg2, arg3, arg4) => { return arg1 / ((arg2 - arg3) - (arg2 - arg1) / arg4); };

        /// <summary>
        /// Argument order is dActual, dMaxRelativeTheo. Example: 2.400 and 2.500 give (1 - 0.96) *
        /// 100 = 4.0.
        /// </summary>
        private Func<decimal, decimal, decimal> GetVv = (arg1, arg2) => { return (1 - arg1 / arg2) * 100; };

        /// <summary>
        /// Argument order is dActual, Pbe, dRelativeAsph. Example: 2.4 * 5 / 1.03 is about 11.65,
        /// stored as 11.7 after rounding to one place.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetVa = (arg1, arg2, arg3) => { return arg1 * arg2 / arg3; };

        /// <summary>
        /// Argument order is dActual, Ps, Rsb. Example: 2.4 * 95 / 2.7 / 100 = 0.8444, so (1 -
        /// 0.8444) * 100 is about 15.6.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetVMA = (arg1, arg2, arg3) => { return (1 - arg1 * arg2 / arg3 / 100) * 100; };

        /// <summary>
        /// Argument order is VMA, Vv. Example: (15.6 - 4.0) * 100 / 15.6 is about 74.4; the caller
        /// rejects a zero VMA first.
        /// </summary>
        private Func<decimal, decimal, decimal> GetVFA = (arg1, arg2) => { return (arg1 - arg2) * 100 / arg1; };

        /// <summary>
        /// Stability over flow. Example: 10 / 2.5 = 4.00 after rounding to two places.
        /// </summary>
        private Func<decimal, decimal, decimal> GetMarshallModulus = (arg1, arg2) => { return arg1 / arg2; };

        /// <summary>
        /// Argument order is Stab48, Stab. Example: 8.5 * 100 / 10 = 85.00.
        /// </summary>
        private Func<decimal, decimal, decimal> GetResiStab48 = (arg1, arg2) => { return arg1 * 100 / arg2; };

        /// <summary>
        /// These delegates are left out of binary serialization, so after deserialization they are
        /// null until reassigned. Every call site checks for null, so recalculation still runs
        /// without them.
        /// </summary>
        [NonSerialized]
        public Test090201EntryRefreshData RefreshData;

        [NonSerialized]
        public Test090201EntryShowAvgMessage RefreshMsg;

        /// <summary>
        /// Receives the name of the changed derived property; it is called only for the names
        /// listed in OnDetailPropertyChanged.
        /// </summary>
        [NonSerialized]
        public Test090201EntryAutoAvg AutoAvg;

        /// <summary>
        /// Starts with nulls, zeros and false, and no derived value is computed until a P setter
        /// runs.
        /// </summary>
        public Test090201DetailEntry2()
        {
        }

        #endregion

        /// <summary>
        /// 监听属性变化
        /// </summary>
        /// <param name="propertyName"></param>
        private void OnDetailPropertyChanged(string propertyName)
        {
            // Each nested call from a P setter has its own try, so an exception deep in the
            // cascade is logged once per level as it moves out, and is rethrown each time.
            try
            {
                // Any height change rebuilds the height average from whichever of the four heights
                // are present.
                if (propertyName == "Ph1" || propertyName == "Ph2" || propertyName == "Ph3" || propertyName == "Ph4")
                    AutohAvg();

                // PdMethod and PdRelativeWax are included so that switching the method or changing
                // the wax density recomputes the density right away.
                if (propertyName == "PmSpecInAir" || propertyName == "PmSpecWaxInAir" || propertyName == "PmSpecInWater" || propertyName == "PdMethod" || propertyName == "PdRelativeWax")
                {
                    switch (dMethod)
                    {
                        // Example: air 1200 and water 700 give 1200 / 500 = 2.400.
                        case 0:
                            // A guard of air != water avoids a zero denominator in air / (air -
                            // water). Missing or equal inputs clear the density, and that clear
                            // then flows down as nulls to Vv, Va and VMA.
                            if (PmSpecInAir != null && PmSpecInWater != null && PmSpecInAir != PmSpecInWater)
                                PdActual = DataConvert.RoundNumeric(GetdActual(PmSpecInAir.Value, PmSpecInAir.Value, PmSpecInWater.Value), 3);
                            else
                                PdActual = null;
                            break;
                        // Example: air 1200, waxInAir 1210 and water 700 give 1200 / 510, about
                        // 2.353.
                        case 1:
                            // The guard compares waxInAir against water because those two form the
                            // denominator of air / (waxInAir - water).
                            if (PmSpecInAir != null && PmSpecWaxInAir != null && PmSpecInWater != null && PmSpecWaxInAir != PmSpecInWater)
                                PdActual = DataConvert.RoundNumeric(GetdActual(PmSpecInAir.Value, PmSpecWaxInAir.Value, PmSpecInWater.Value), 3);
                            else
                                PdActual = null;
                            break;
                        case 2:
                            // The last clause repeats the denominator of GetdActual2, after the
                            // non-zero wax density check that protects its own inner division, so
                            // neither decimal division can throw.
                            if (PmSpecInAir != null && PmSpecWaxInAir != null && PmSpecInWater != null && PdRelativeWax != null && PdRelativeWax != 0 && (PmSpecWaxInAir - PmSpecInWater) - (PmSpecWaxInAir - PmSpecInAir) / PdRelativeWax != 0)
                            {
                                PdActual = DataConvert.RoundNumeric(GetdActual2(PmSpecInAir.Value, PmSpecWaxInAir.Value, PmSpecInWater.Value, PdRelativeWax.Value), 3);
                            }
                            else
                                PdActual = null;
                            break;
                    }
                }

                // The PdActual writes in the switch re-enter this method, and the branches below
                // are independent, so several can run in one call.
                if (propertyName == "PdActual" || propertyName == "PdMaxRelativeTheo")
                {
                    if (PdActual != null && PdMaxRelativeTheo != null && PdMaxRelativeTheo != 0)
                        PVv = DataConvert.RoundNumeric(GetVv(PdActual.Value, PdMaxRelativeTheo.Value),1);
                    else
                        PVv = null;
                }

                // Va needs three present inputs and a non-zero dRelativeAsph; otherwise it is
                // cleared.
                if (propertyName == "PdActual" || propertyName == "PPbe" || propertyName == "PdRelativeAsph")
                {
                    if (PdActual != null && PPbe != null && PdRelativeAsph != null && PdRelativeAsph != 0)
                        PVa = DataConvert.RoundNumeric(GetVa(PdActual.Value, PPbe.Value, PdRelativeAsph.Value), 1);
                    else
                        PVa = null;
                }

                // VMA is cleared if dActual, Ps or Rsb is missing, or if Rsb is zero.
                if (propertyName == "PdActual" || propertyName == "PPs" || propertyName == "PRsb")
                {
                    if (PdActual != null && PPs != null && PRsb != null && PRsb != 0)
                        PVMA = DataConvert.RoundNumeric(GetVMA(PdActual.Value, PPs.Value, PRsb.Value), 1);
                    else
                        PVMA = null;
                }

                // After a dActual change, VFA is computed twice: first inside the nested PVv call
                // with the old VMA, then inside the PVMA call with both new values, which is the
                // value that stays.
                if (propertyName == "PVMA" || propertyName == "PVv")
                {
                    if (PVMA != null && PVv != null && PVMA != 0)
                        PVFA = DataConvert.RoundNumeric(GetVFA(PVMA.Value, PVv.Value), 1);
                    else
                        PVFA = null;
                }

                // Written when stability or flow changes, so a PStab write reaches both this
                // branch and the next.
                if (propertyName == "PStab" || propertyName == "PFlow")
                {
                    if (PStab != null && PFlow != null && PFlow != 0)
                        PMarshallModulus = DataConvert.RoundNumeric(GetMarshallModulus(PStab.Value, PFlow.Value), 2);
                    else
                        PMarshallModulus = null;
                }

                if (propertyName == "PStab48" || propertyName == "PStab")
                { //PStab48 不是必须数据
                    if (PStab48 != null && PStab != null && PStab != 0)
                        PResiStab48 = DataConvert.RoundNumeric(GetResiStab48(PStab48.Value, PStab.Value), 2);
                    else
                        PResiStab48 = null;
                }

                // Only these derived or strength values are reported to AutoAvg, and each nested
                // write reports its own name.
                if (propertyName == "PdActual" || propertyName == "PVv" || propertyName == "PVa" || propertyName == "PVMA" || propertyName == "PVFA" || propertyName == "PStab" || propertyName == "PFlow"
                    || propertyName == "PMarshallModulus" || propertyName == "PStab48" || propertyName == "PResiStab48")
                {
                    if (AutoAvg != null)
                    {
                        AutoAvg(propertyName);
                    }
                }

                // Runs on every call, including nested ones, so one user edit can fire RefreshData
                // several times.
                if (RefreshData != null)
                {
                    RefreshData();
                }

                CheckNull();
            }
            catch (Exception ex)
            {
                // The message and stack trace are written to the log before the exception is
                // passed on.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 求平均值
        /// </summary>
        private void AutohAvg()
        {
            // Only heights that are present go to TestCalculate.AutoAvg. With none present, PhAvg
            // is cleared without calling it.
            List<decimal> mlist = new List<decimal>();
            if (Ph1 != null)
                mlist.Add(Ph1.Value);
            if (Ph2 != null)
                mlist.Add(Ph2.Value);
            if (Ph3 != null)
                mlist.Add(Ph3.Value);
            if (Ph4 != null)
                mlist.Add(Ph4.Value);
            if (mlist.Count > 0)
            {
                decimal? AvgData = TestCalculate.AutoAvg(mlist);
                // A null result from TestCalculate.AutoAvg is kept as null; otherwise it is
                // rounded to one decimal place.
                PhAvg = AvgData == null ? AvgData : DataConvert.RoundNumeric(AvgData.Value, 1);
            }
            else
                PhAvg = null;
        }

        /// <summary>
        /// 检查是否有空数据
        /// </summary>
        /// <returns></returns>
        public bool CheckNull()
        {
            // True only when every listed raw reading is null. Derived values and the inputs
            // dMaxRelativeTheo, Pbe, Ps, Rsb, dRelativeAsph and dRelativeWax are not checked.
            if (D == null && h1 == null && h2 == null && h3 == null && h4 == null && mSpecInAir == null && mSpecInWater == null && mSpecWaxInAir == null && Stab == null && Flow == null && Stab48 == null)
            {
                return true;
            }
            return false;
        }
    }
}
