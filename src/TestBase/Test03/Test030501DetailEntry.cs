/*
 * Holds one rock specimen's weighings and test constants for a rock density test, and derives its
 * natural, saturated and dry densities. Each value has a plain property and a P-prefixed twin over
 * the same field; only the P setters notify, either through the base OnPropertyChanged or through
 * OnValueChangedCals. OnValueChangedCals uses the test method (0 direct water saturation, 1
 * hydrostatic weighing, 2 wax sealing) to decide which input names run Calculate. Calculate writes
 * each density back through its P setter, or sets it to null when an input is missing or a divisor
 * would be zero. Changes to a density or to the method then fire the AutoAvg event with code 0, 1
 * or 2 for the matching average.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Windows.Forms;
using Utlity;

namespace Entry.TestBase.Test03
{
    [Serializable]
    public class Test030501DetailEntry : BaseEntry
    {
        #region Fields
        /// <summary>
        /// The handler list is excluded from serialization, so a deserialized copy starts with no
        /// AutoAvg subscribers and listeners must attach again.
        /// </summary>
        [NonSerialized]
        private Test030501EntryAutoAvg _autoavg;
        #endregion

        #region Events
        /// <summary>
        /// 自动计算平均值
        /// </summary>
        public event Test030501EntryAutoAvg AutoAvg
        {
            // Custom accessors keep subscriptions in the private delegate so OnValueChangedCals
            // can invoke it directly with a density code.
            add
            {
                _autoavg += value;
            }
            remove
            {
                _autoavg -= value;
            }
        }
        #endregion

        #region Properties
        //试样编号
        private Nullable<int> _testserial;
        //天然试样重量
        private Nullable<decimal> _mbeforedry;
        //饱和试样重量
        private Nullable<decimal> _msatu;
        //饱和试样水中重量
        private Nullable<decimal> _msatuinwater;
        //烘干后试样重量
        private Nullable<decimal> _mafterdry;
        //天然密度
        private Nullable<decimal> _dnature;
        //饱和密度
        private Nullable<decimal> _dsatu;
        //干密度
        private Nullable<decimal> _ddry;
        //岩块体积
        private Nullable<decimal> _vrock;
        //水的密度
        private Nullable<decimal> _dcleanwater;
        //石蜡密度
        private Nullable<decimal> _dwax;


        /// <summary>
        /// The unprefixed properties read and write the same fields as the P-prefixed ones below
        /// but raise no notification, so values set through them trigger no recalculation or
        /// averaging until a P setter or the method changes.
        /// </summary>
        public Nullable<int> TestSerial
        {
            get
            {
                return this._testserial;
            }
            set
            {
                this._testserial = value;
            }
        }
        public Nullable<decimal> mBeforeDry
        {
            get
            {
                return this._mbeforedry;
            }
            set
            {
                this._mbeforedry = value;
            }
        }
        public Nullable<decimal> mSatu
        {
            get
            {
                return this._msatu;
            }
            set
            {
                this._msatu = value;
            }
        }
        public Nullable<decimal> mSatuInWater
        {
            get
            {
                return this._msatuinwater;
            }
            set
            {
                this._msatuinwater = value;
            }
        }
        public Nullable<decimal> mAfterDry
        {
            get
            {
                return this._mafterdry;
            }
            set
            {
                this._mafterdry = value;
            }
        }
        public Nullable<decimal> dNature
        {
            get
            {
                return this._dnature;
            }
            set
            {
                this._dnature = value;
            }
        }
        public Nullable<decimal> dSatu
        {
            get
            {
                return this._dsatu;
            }
            set
            {
                this._dsatu = value;
            }
        }
        public Nullable<decimal> dDry
        {
            get
            {
                return this._ddry;
            }
            set
            {
                this._ddry = value;
            }
        }



        /// <summary>
        /// Each P-prefixed setter stores the value and then reports its own name through the base
        /// OnPropertyChanged; these names match strings tested in OnValueChangedCals, so renaming
        /// one here means renaming it there too.
        /// </summary>
        public Nullable<int> PTestSerial
        {
            get
            {
                return this._testserial;
            }
            set
            {
                this._testserial = value;
                OnPropertyChanged("PTestSerial");
            }
        }
        public Nullable<decimal> PmBeforeDry
        {
            get
            {
                return this._mbeforedry;
            }
            set
            {
                this._mbeforedry = value;
                OnPropertyChanged("PmBeforeDry");
            }
        }
        public Nullable<decimal> PmSatu
        {
            get
            {
                return this._msatu;
            }
            set
            {
                this._msatu = value;
                OnPropertyChanged("PmSatu");
            }
        }
        public Nullable<decimal> PmSatuInWater
        {
            get
            {
                return this._msatuinwater;
            }
            set
            {
                this._msatuinwater = value;
                OnPropertyChanged("PmSatuInWater");
            }
        }
        public Nullable<decimal> PmAfterDry
        {
            get
            {
                return this._mafterdry;
            }
            set
            {
                this._mafterdry = value;
                OnPropertyChanged("PmAfterDry");
            }
        }
        /// <summary>
        /// Calculate and GetdNature2 write results through these three density setters, so each
        /// computed or cleared density is announced under its own name.
        /// </summary>
        public Nullable<decimal> PdNature
        {
            get
            {
                return this._dnature;
            }
            set
            {
                this._dnature = value;
                OnPropertyChanged("PdNature");
            }
        }
        public Nullable<decimal> PdSatu
        {
            get
            {
                return this._dsatu;
            }
            set
            {
                this._dsatu = value;
                OnPropertyChanged("PdSatu");
            }
        }
        public Nullable<decimal> PdDry
        {
            get
            {
                return this._ddry;
            }
            set
            {
                this._ddry = value;
                OnPropertyChanged("PdDry");
            }
        }
        #endregion

        #region Calculate Properties


        /// <summary>
        /// 0 selects the direct water saturation method, 1 hydrostatic weighing and 2 wax sealing;
        /// any other value matches no case in Calculate, which then leaves the densities as they
        /// were.
        /// </summary>
        private int _testmethod = 0;
        public int TestMethod
        {
            get
            {
                return this._testmethod;
            }
            set
            {
                this._testmethod = value;
            }
        }
        /// <summary>
        /// VRock, dCleanWater and dWax are the rock volume, water density and wax density; which of
        /// them matter depends on the test method.
        /// </summary>
        public Nullable<decimal> VRock
        {
            get
            {
                return this._vrock;
            }
            set
            {
                this._vrock = value;
            }
        }
        public Nullable<decimal> dCleanWater
        {
            get
            {
                return this._dcleanwater;
            }
            set
            {
                this._dcleanwater = value;
            }
        }
        public Nullable<decimal> dWax
        {
            get
            {
                return this._dwax;
            }
            set
            {
                this._dwax = value;
            }
        }
        /// <summary>
        /// Unlike the measurement setters above, these four call OnValueChangedCals directly, so
        /// changing the method or a constant recalculates at once.
        /// </summary>
        public int PTestMethod
        {
            get
            {
                return this._testmethod;
            }
            set
            {
                this._testmethod = value;
                OnValueChangedCals("PTestMethod");
            }
        }
        public Nullable<decimal> PVRock
        {
            get
            {
                return this._vrock;
            }
            set
            {
                this._vrock = value;
                OnValueChangedCals("PVRock");
            }
        }
        public Nullable<decimal> PdCleanWater
        {
            get
            {
                return this._dcleanwater;
            }
            set
            {
                this._dcleanwater = value;
                OnValueChangedCals("PdCleanWater");
            }
        }
        public Nullable<decimal> PdWax
        {
            get
            {
                return this._dwax;
            }
            set
            {
                this._dwax = value;
                OnValueChangedCals("PdWax");
            }
        }

        /// <summary>
        /// Dispatches a change by name: under the current method only names that feed that method's
        /// formulas run Calculate, so PmSatuInWater, for example, is ignored under method 0, which
        /// does not use it. Any exception is logged with its stack trace and rethrown.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                switch (this.PTestMethod)
                {
                    case 0: //直接水饱和法
                        // Direct water saturation needs only the three weights and the rock
                        // volume.
                        if (propertyName == "PVRock" ||
                            propertyName == "PmBeforeDry" ||
                            propertyName == "PmSatu" ||
                            propertyName == "PmAfterDry" ||
                            propertyName == "PTestMethod")
                        {
                            this.Calculate();
                        }
                        break;
                    case 1://静水压法
                        // Hydrostatic weighing needs the water density and the in-water weight,
                        // not the volume.
                        if (propertyName == "PdCleanWater" ||
                            propertyName == "PmBeforeDry" ||
                            propertyName == "PmSatu" ||
                            propertyName == "PmSatuInWater" ||
                            propertyName == "PmAfterDry" ||
                            propertyName == "PTestMethod")
                        {
                            this.Calculate();
                        }
                        break;
                    case 2://蜡封法
                        // Wax sealing reacts to every input, VRock included, although GetdNature2
                        // never reads VRock.
                        if (propertyName == "PVRock" ||
                            propertyName == "PdCleanWater" ||
                            propertyName == "PdWax" ||
                            propertyName == "PmBeforeDry" ||
                            propertyName == "PmSatu" ||
                            propertyName == "PmSatuInWater" ||
                            propertyName == "PmAfterDry" ||
                            propertyName == "PTestMethod")
                        {
                            this.Calculate();
                        }
                        break;
                }
                //自动计算天然密度平均值
                if (propertyName == "PdNature" || propertyName == "PTestMethod")
                {
                    // Each average code fires on its own density name, and all three fire on a
                    // method change because Calculate may have replaced every density; the null
                    // check skips the call when no handler is attached.
                    if (_autoavg != null)
                        _autoavg(0);
                }
                //自动计算饱和密度平均值
                if (propertyName == "PdSatu" || propertyName == "PTestMethod")
                {
                    if (_autoavg != null)
                        _autoavg(1);
                }
                //自动计算干密度平均值
                if (propertyName == "PdDry" || propertyName == "PTestMethod")
                {
                    if (_autoavg != null)
                        _autoavg(2);
                }
            }
            catch (Exception ex)
            {
                // The error is written to the shared log before rethrowing, so the caller still
                // receives the failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        #region Calculate

        /// <summary>
        /// Wax sealing: the bracketed volume is (mSatu - mSatuInWater) / dCleanWater minus (mSatu -
        /// mAfterDry) / dWax, used for both densities. The guard tests both divisors and the volume
        /// for zero first because decimal division by zero throws. Example: mSatu 210, mSatuInWater
        /// 120, dCleanWater 1, mAfterDry 201 and dWax 0.9 give 90 - 10 = 80, so mBeforeDry 200
        /// yields 2.5 and mAfterDry 201 yields 2.5125 before RoundNumeric with 2.
        /// </summary>
        private void GetdNature2()
        {
            if (_mbeforedry.HasValue &&
                _msatu.HasValue &&
                _msatuinwater.HasValue &&
                _dcleanwater.HasValue &&
                _mafterdry.HasValue &&
                _dwax.HasValue &&
                _dwax != 0 &&
                _dcleanwater != 0 &&
                    ((_msatu.Value - _msatuinwater.Value) / _dcleanwater.Value - (_msatu.Value - _mafterdry.Value) / _dwax.Value) != 0)//分母不为0
            {
                //岩块天然密度=天然试样重量/[(蜡封试样重量-蜡封试样水中重量)/水的密度-(蜡封试样重量-烘干试样重量)/石蜡密度]
                //运算过程中除法运算之前的分母均不能为0
                this.PdNature = DataConvert.RoundNumeric(_mbeforedry.Value /
                ((_msatu.Value - _msatuinwater.Value) /
                _dcleanwater.Value - (_msatu.Value - _mafterdry.Value) /
                _dwax.Value), 2);
            }
            else this.PdNature = null;
            // Dry density uses the same volume and does not need the natural weight, so it can be
            // set while PdNature is null.
            if (_mafterdry.HasValue &&
                _msatu.HasValue &&
                _msatuinwater.HasValue &&
                _dcleanwater.HasValue &&
                _dwax.HasValue &&
                _dwax != 0 &&
                _dcleanwater != 0 &&
                    ((_msatu.Value - _msatuinwater.Value) / _dcleanwater.Value - (_msatu.Value - _mafterdry.Value) / _dwax.Value) != 0)//分母不为0
            {
                //岩块干密度=烘干试样重量/[(蜡封试样重量-蜡封试样水中重量)/水的密度-(蜡封试样重量-烘干试样重量)/石蜡密度]
                //运算过程中除法运算之前的分母均不能为0
                this.PdDry = DataConvert.RoundNumeric(_mafterdry.Value /
                ((_msatu.Value - _msatuinwater.Value) /
                _dcleanwater.Value - (_msatu.Value - _mafterdry.Value) /
                _dwax.Value), 2);
            }
            else this.PdDry = null;
        }
        /// <summary>
        /// Recomputes every density the current method supports from the stored fields. Each result
        /// is set through its P setter, or to null when an input is missing or its divisor is zero,
        /// so no earlier value survives a recalculation under methods 0 to 2.
        /// </summary>
        private void Calculate()
        {
            int method = this.TestMethod;
            // Reads the same field that OnValueChangedCals switches on through PTestMethod.
            switch (method)
            {
                case 0:  //直接水饱和法
                    // Example: mBeforeDry 265 with VRock 100 gives 265 / 100 = 2.65.
                    if (_mbeforedry.HasValue && _vrock.HasValue &&
                             _vrock.Value != 0)
                    {
                        //岩块天然密度=天然试样重量/岩块体积
                        this.PdNature = DataConvert.RoundNumeric(GetdNature0(this._mbeforedry.Value, this._vrock.Value), 2);
                    }
                    else this.PdNature = null;
                    // Saturated and dry densities divide by the same volume, so each repeats the
                    // zero check on VRock.
                    if (_msatu.HasValue && _vrock.HasValue &&
                             _vrock.Value != 0)
                    {
                        //岩块饱和密度=饱和试样重量/岩块体积
                        this.PdSatu = DataConvert.RoundNumeric(GetdNature0(this._msatu.Value, this._vrock.Value), 2);
                    }
                    else this.PdSatu = null;
                    if (_mafterdry.HasValue && _vrock.HasValue &&
                             _vrock.Value != 0)
                    {
                        //岩块干密度=烘干试样重量/岩块体积
                        this.PdDry = DataConvert.RoundNumeric(GetdNature0(this._mafterdry.Value, this._vrock.Value), 2);
                    }
                    else this.PdDry = null;
                    break;
                case 1://静水压法
                    // Example: mBeforeDry 250, dCleanWater 1, mSatu 260 and mSatuInWater 160 give
                    // 250 * 1 / 100 = 2.5; the zero check on mSatu - mSatuInWater guards the
                    // division inside GetdNature1.
                    if (_mbeforedry.HasValue &&
                        _dcleanwater.HasValue &&
                        _msatu.HasValue &&
                        _msatuinwater.HasValue &&
                        (_msatu.Value - _msatuinwater.Value) != 0)//分母不为0
                    {
                        //岩块天然密度=天然试样重量*水的密度/(饱和试样重量-饱和试样水中重量)
                        this.PdNature = DataConvert.RoundNumeric(GetdNature1(this._mbeforedry.Value, this._dcleanwater.Value, this._msatu.Value, this._msatuinwater.Value), 2);
                    }
                    else this.PdNature = null;
                    // The saturated weight serves as both numerator and first volume term here, so
                    // PdSatu equals dCleanWater * mSatu / (mSatu - mSatuInWater).
                    if (_msatu.HasValue &&
                        _dcleanwater.HasValue &&
                        _msatu.HasValue &&
                        _msatuinwater.HasValue &&
                        (_msatu.Value - _msatuinwater.Value) != 0)//分母不为0
                    {
                        //岩块饱和密度=饱和试样重量*水的密度/(饱和试样重量-饱和试样水中重量)
                        this.PdSatu = DataConvert.RoundNumeric(GetdNature1(this._msatu.Value, this._dcleanwater.Value, this._msatu.Value, this._msatuinwater.Value), 2);
                    }
                    else this.PdSatu = null;
                    if (_mafterdry.HasValue &&
                        _dcleanwater.HasValue &&
                        _msatu.HasValue &&
                        _msatuinwater.HasValue &&
                        (_msatu.Value - _msatuinwater.Value) != 0)//分母不为0
                    {
                        //岩块干密度=烘干试样重量*水的密度/(饱和试样重量-饱和试样水中重量)
                        this.PdDry = DataConvert.RoundNumeric(GetdNature1(this._mafterdry.Value, this._dcleanwater.Value, this._msatu.Value, this._msatuinwater.Value), 2);
                    }
                    else this.PdDry = null;
                    break;
                case 2://蜡封法
                    // Wax sealing yields no saturated density, so any value left by another method
                    // is cleared before the natural and dry densities are computed.
                    this.PdSatu = null;
                    GetdNature2();
                    break;
            }
        }
        /// <summary>
        /// Plain quotient with no zero check of its own; every caller checks that VRock is nonzero
        /// first.
        /// </summary>
        private Func<decimal, decimal, decimal> GetdNature0 = (arg1, arg2) => { return arg1 / arg2; };
        /// <summary>
        /// Computes arg1 * arg2 / (arg3 - arg4); callers pass a weight, the water density, then the
        /// saturated and in-water weights, and check that difference for zero.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal, decimal> GetdNature1 = (arg1, arg2, arg3, arg4) => { return arg1 * arg2 / (arg3 - arg4); };
        #endregion

        #endregion
    }
}
