/*
 * Holds one row of a soil particle relative density test with two parallel trials, and keeps its
 * derived values current as the inputs change. Each P-prefixed property writes the same backing
 * field as its plain twin, then passes its own name to OnValueChangedCals. That method recomputes
 * whatever depends on the named input and writes results back through other P setters, so one
 * change cascades: wet masses, then each trial's SG, then their average, then the combined SGsoil.
 * Plain setters only store the value, with no recalculation. Handlers of SetMsg receive an empty
 * string to clear the warning and WAvgMessage when the two trials disagree.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test01
{
    /// <summary>
    /// 土粒相对密度试验明细表
    /// </summary>
    [Serializable]
    public class Test010503DetailEntry : BaseEntry
    {
        /// <summary>
        /// Sent to SetMsg handlers when IsOverDiff finds the two trial results more than 0.02
        /// apart; AvgSG is then left null.
        /// </summary>
        private const string WAvgMessage = "两次试验结果的平行差值＞0.02，请重新试验！";        
        /// <summary>
        /// Excluded from serialization, so subscribers are not carried into a serialized copy and a
        /// deserialized entry has no handlers until they subscribe again.
        /// </summary>
        [NonSerialized]
        private Test010503EntrySetStr uk;
        /// <summary>
        /// Hides the inherited event of the same name, so handlers attached through a
        /// BaseEntry-typed reference go to the base event and never receive the messages raised
        /// through uk.
        /// </summary>
        public new event Test010503EntrySetStr SetMsg
        {
            add { uk += value; }
            remove { uk -= value; }
        }

        /// <summary>
        /// Mass of water with the same volume as the dry soil, as the difference of two masses; for
        /// example 140 - 133.7 = 6.3.
        /// </summary>
        public static Func<decimal, decimal, decimal> Getwm = (arg1, arg2) => arg1 - arg2;
        /// <summary>
        /// Relative density of one trial: dry soil mass times water density over dry mass minus the
        /// water difference; for example 10 * 1 / (10 - (140 - 133.7)) = 10 / 3.7 = 2.7027. Callers
        /// must ensure the denominator is non-zero, because decimal division by zero throws.
        /// </summary>
        public static Func<decimal, decimal, decimal, decimal, decimal> GetSG = (arg1, arg2, arg3, arg4) => arg1 * arg2 / (arg1 - Getwm(arg3, arg4));
        /// <summary>
        /// Plain arithmetic mean of two trial results; for example (2.70 + 2.72) / 2 = 2.71.
        /// </summary>
        public static Func<decimal, decimal, decimal> GetSGAvg = (arg1, arg2) => (arg1 + arg2) / 2;
        /// <summary>
        /// Weighted harmonic mean of the coarse and fine fraction densities, weighted by mass
        /// share; for example mass 100, fine part 40, AvgSG 2.70, fine SG 2.65 gives 60/2.70 +
        /// 40/2.65 = 22.222 + 15.094 = 37.316, and 100 / 37.316 = 2.68.
        /// </summary>
        public static Func<decimal, decimal, decimal, decimal, decimal> GetmSGAvg = (arg1, arg2, arg3, arg4) => 100 / ((arg1 - arg2) / arg1 * 100 / arg3 + arg2 / arg1 * 100 / arg4);
        /// <summary>
        /// These delegates are public static fields shared by every instance, so assigning a new
        /// lambda changes the calculation for all entries at once.
        /// </summary>
        public static Func<decimal, decimal, bool> IsOverDiff = (w1, w2) =>
           {
               // The order of the two arguments does not matter because only the absolute
               // difference is tested.
               decimal diff = Math.Abs(w1 - w2);

               //两次试验结果的平行差：≤0.02
               if (diff > 0.02M)
               {
                   // The limit is strict: 2.70 and 2.73 (diff 0.03) are over the limit, while 2.70
                   // and 2.72 (diff 0.02) are not.
                   return true;
               }
               else
               {
                   return false;
               }
           };
        #region 字段
        /// <summary>
        /// 试验次数(用于保存检测表，可为空)
        /// </summary>
        private int? _testserial;
        /// <summary>
        /// 烧杯和试样、蒸馏水总质量第1次试验(可为空)
        /// </summary>
        private decimal? _t1;
        /// <summary>
        /// 17℃±2℃时蒸馏水的相对密度sgm（可为空） 
        /// </summary>
        private decimal? _sgw1;
        /// <summary>
        /// 烘干土质量（可为空）
        /// </summary>
        private decimal? _mdrysoil1;
        /// <summary>
        /// 瓶、水和试样总质量(可为空）
        /// </summary>
        private decimal? _mwetbasketsmpl1;
        /// <summary>
        /// 瓶、蒸馏水总质量(可为空)
        /// </summary>
        private decimal? _mwetbasket1;
        /// <summary>
        /// 与干土同体积的水的质量（可为空）
        /// </summary>
        private decimal? _mwetsmpl1;
        /// <summary>
        /// 土粒的相对密度，带入值计算可为空 精确到0.01
        /// </summary>
        private decimal? _sg1;

        /// <summary>
        /// 烧杯和试样、蒸馏水总质量第2次试验(可为空)
        /// </summary>
        private decimal? _t2;
        /// <summary>
        /// 17℃±2℃时蒸馏水的相对密度sgm（可为空） 
        /// </summary>
        private decimal? _sgw2;
        /// <summary>
        /// 烘干土质量（可为空）
        /// </summary>
        private decimal? _mdrysoil2;
        /// <summary>
        /// 瓶、水和试样总质量(可为空）
        /// </summary>
        private decimal? _mwetbasketsmpl2;
        /// <summary>
        /// 瓶、蒸馏水总质量(可为空)
        /// </summary>
        private decimal? _mwetbasket2;
        /// <summary>
        /// 与干土同体积的水的质量（可为空）
        /// </summary>
        private decimal? _mwetsmpl2;
        /// <summary>
        /// 土粒的相对密度，带入值计算可为空 精确到0.01
        /// </summary>
        private decimal? _sg2;
        /// <summary>
        /// 土粒的平均相对密度，带入值计算可为空 精确到0.01
        /// </summary>
        private decimal? _avgsg;
        /// <summary>
        /// 土粒的相对密度 ，带入值计算可为空 精确到0.01
        /// </summary>
        private decimal? _sgsoil;

        /// <summary>
        /// 试样质量（可为空）
        /// </summary>
        private decimal? _msmpl;

        /// <summary>
        /// 小于5mm土质量（可为空）
        /// </summary>
        private decimal? _mlt5soil;

        /// <summary>
        /// 小于5mm土粒的相对密度（可为空）
        /// </summary>
        private decimal? _sglt5soil;
        #endregion 字段
        #region 试次1
        /// <summary>
        /// 试验序号
        /// </summary>
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }
        /// <summary>
        /// 烧杯和试样、蒸馏水总质量第1次试验
        /// </summary>
        public decimal? T1
        {
            get { return _t1; }
            set { _t1 = value; }
        }
        /// <summary>
        /// 17℃±2℃时蒸馏水的相对密度sgm
        /// </summary>
        public decimal? SGw1
        {
            get { return _sgw1; }
            // Setting SGw1 directly does not refresh SG1 or anything after it; use PSGw1 when the
            // derived values must follow.
            set { _sgw1 = value; }
        }
        /// <summary>
        /// 烘干土质量
        /// </summary>
        public decimal? mDrySoil1
        {
            get { return _mdrysoil1; }
            set { _mdrysoil1 = value; }
        }
        /// <summary>
        /// 瓶、水和试样总质量
        /// </summary>
        public decimal? mWetBasketSmpl1
        {
            get { return _mwetbasketsmpl1; }
            set { _mwetbasketsmpl1 = value; }
        }
        /// <summary>
        /// 瓶、蒸馏水总质量
        /// </summary>
        public decimal? mWetBasket1
        {
            get { return _mwetbasket1; }
            set { _mwetbasket1 = value; }
        }
        /// <summary>
        /// 与干土同体积的水的质量
        /// </summary>
        public decimal? mWetSmpl1
        {
            get { return _mwetsmpl1; }
            set { _mwetsmpl1 = value; }
        }
        /// <summary>
        /// 土粒的相对密度(可为空)
        /// </summary>
        public decimal? SG1
        {
            get { return _sg1; }
            set { _sg1 = value; }
        }
        #endregion  试次1

        #region 试次2
        /// <summary>
        /// 烧杯和试样、蒸馏水总质量第2次试验
        /// </summary>
        public decimal? T2
        {
            get { return _t2; }
            set { _t2 = value; }
        }
        /// <summary>
        /// 17℃±2℃时蒸馏水的相对密度sgm
        /// </summary>
        public decimal? SGw2
        {
            get { return _sgw2; }
            set { _sgw2 = value; }
        }
        /// <summary>
        /// 烘干土质量
        /// </summary>
        public decimal? mDrySoil2
        {
            get { return _mdrysoil2; }
            set { _mdrysoil2 = value; }
        }
        /// <summary>
        /// 瓶、水和试样总质量
        /// </summary>
        public decimal? mWetBasketSmpl2
        {
            get { return _mwetbasketsmpl2; }
            set { _mwetbasketsmpl2 = value; }
        }
        /// <summary>
        /// 瓶、蒸馏水总质量
        /// </summary>
        public decimal? mWetBasket2
        {
            get { return _mwetbasket2; }
            set { _mwetbasket2 = value; }
        }
        /// <summary>
        /// 与干土同体积的水的质量
        /// </summary>
        public decimal? mWetSmpl2
        {
            get { return _mwetsmpl2; }
            set { _mwetsmpl2 = value; }
        }
        /// <summary>
        /// 土粒的相对密度(可为空)
        /// </summary>
        public decimal? SG2
        {
            get { return _sg2; }
            set { _sg2 = value; }
        }
        /// <summary>
        /// 土粒相对密度平均值(可为空)
        /// </summary>
        public decimal? AvgSG
        {
            get { return _avgsg; }
            set { _avgsg = value; }
        }
        /// <summary>
        /// 土粒的相对密度(可为空)
        /// </summary>
        public decimal? SGsoil
        {
            get { return _sgsoil; }
            set { _sgsoil = value; }
        }
        #endregion 试次2

        #region 与其它的属性进行数据关联
        /// <summary>
        /// Shares _testserial with TestSerial; its name matches no branch in OnValueChangedCals, so
        /// only the base handling runs.
        /// </summary>
        public int? PTestSerial
        {
            get { return _testserial; }
            set
            {
                _testserial = value;
                OnValueChangedCals("PTestSerial");
            }
        }

        /// <summary>
        /// PT1 and PT2 feed no calculation here; the notification only reaches the base handling.
        /// </summary>
        public decimal? PT1
        {
            get { return _t1; }
            set
            {
                _t1 = value;
                OnValueChangedCals("PT1");
            }
        }

        public decimal? PSGw1
        {
            get { return _sgw1; }
            set
            {
                _sgw1 = value;
                OnValueChangedCals("PSGw1");
            }
        }

        public decimal? PmDrySoil1
        {
            get { return _mdrysoil1; }
            set
            {
                _mdrysoil1 = value;
                OnValueChangedCals("PmDrySoil1");
            }
        }

        public decimal? PmWetBasketSmpl1
        {
            get { return _mwetbasketsmpl1; }
            set
            {
                _mwetbasketsmpl1 = value;
                OnValueChangedCals("PmWetBasketSmpl1");
            }
        }

        public decimal? PmWetBasket1
        {
            get { return _mwetbasket1; }
            set
            {
                _mwetbasket1 = value;
                OnValueChangedCals("PmWetBasket1");
            }
        }

        /// <summary>
        /// Output of the wet-mass step; setting it starts no further calculation, and SG1 is
        /// computed from the two raw masses rather than from this rounded value.
        /// </summary>
        public decimal? PmWetSmpl1
        {
            get { return _mwetsmpl1; }
            set
            {
                _mwetsmpl1 = value;
                OnValueChangedCals("PmWetSmpl1");
            }
        }

        /// <summary>
        /// Written by the trial 1 calculation but also settable by hand; either way it recomputes
        /// AvgSG and, through that, SGsoil.
        /// </summary>
        public decimal? PSG1
        {
            get { return _sg1; }
            set
            {
                _sg1 = value;
                OnValueChangedCals("PSG1");
            }
        }

        public decimal? PT2
        {
            get { return _t2; }
            set
            {
                _t2 = value;
                OnValueChangedCals("PT2");
            }
        }

        public decimal? PSGw2
        {
            get { return _sgw2; }
            set
            {
                _sgw2 = value;
                OnValueChangedCals("PSGw2");
            }
        }

        public decimal? PmDrySoil2
        {
            get { return _mdrysoil2; }
            set
            {
                _mdrysoil2 = value;
                OnValueChangedCals("PmDrySoil2");
            }
        }

        public decimal? PmWetBasketSmpl2
        {
            get { return _mwetbasketsmpl2; }
            set
            {
                _mwetbasketsmpl2 = value;
                OnValueChangedCals("PmWetBasketSmpl2");
            }
        }

        public decimal? PmWetBasket2
        {
            get { return _mwetbasket2; }
            set
            {
                _mwetbasket2 = value;
                OnValueChangedCals("PmWetBasket2");
            }
        }

        public decimal? PmWetSmpl2
        {
            get { return _mwetsmpl2; }
            set
            {
                _mwetsmpl2 = value;
                OnValueChangedCals("PmWetSmpl2");
            }
        }

        public decimal? PSG2
        {
            get { return _sg2; }
            set
            {
                _sg2 = value;
                OnValueChangedCals("PSG2");
            }
        }

        /// <summary>
        /// Null when neither trial has a result or when the two trials differ by more than 0.02;
        /// setting it recomputes SGsoil.
        /// </summary>
        public decimal? PAvgSG
        {
            get { return _avgsg; }
            set
            {
                _avgsg = value;
                OnValueChangedCals("PAvgSG");
            }
        }

        /// <summary>
        /// End of the cascade: no branch reacts to this name, so setting it triggers nothing
        /// further.
        /// </summary>
        public decimal? PSGsoil
        {
            get { return _sgsoil; }
            set
            {
                _sgsoil = value;
                OnValueChangedCals("PSGsoil");
            }
        }

        /// <summary>
        /// mSmpl, mLt5Soil and SGlt5Soil store values without recalculation; the P-prefixed
        /// versions below are the ones that refresh SGsoil.
        /// </summary>
        public decimal? mSmpl
        {
            get { return _msmpl; }
            set
            {
                _msmpl = value;
            }
        }
        public decimal? mLt5Soil
        {
            get { return _mlt5soil; }
            set
            {
                _mlt5soil = value;
            }
        }
        public decimal? SGlt5Soil
        {
            get { return _sglt5soil; }
            set
            {
                _sglt5soil = value;
            }
        }

        public decimal? PmSmpl
        {
            get { return _msmpl; }
            set
            {
                _msmpl = value;
                OnValueChangedCals("PmSmpl");
            }
        }
        public decimal? PmLt5Soil
        {
            get { return _mlt5soil; }
            set
            {
                _mlt5soil = value;
                OnValueChangedCals("PmLt5Soil");
            }
        }
        public decimal? PSGlt5Soil
        {
            get { return _sglt5soil; }
            set
            {
                _sglt5soil = value;
                OnValueChangedCals("PSGlt5Soil");
            }
        }
        #endregion

        /// <summary>
        /// Each branch tests the changed property name and recomputes one derived value, writing it
        /// through a P setter, which calls back into this method with the new name. Because every
        /// derived name only triggers branches further down (wet mass, SG, average, SGsoil), the
        /// recursion stops. Within a single call the wet-mass branch runs before the SG branch for
        /// the same trial.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            // Base handling runs first for every name, including the names of derived values set
            // during the cascade.
            base.OnValueChangedCals(propertyName);

            if (propertyName == "PmWetBasketSmpl1" || propertyName == "PmWetBasket1")
            {
                if (PmWetBasketSmpl1.HasValue && PmWetBasket1.HasValue)
                {
                    // Any missing mass clears the derived value instead of leaving an old result;
                    // the wet mass is passed to RoundNumeric with digits argument 1.
                    PmWetSmpl1 = DataConvert.RoundNumeric(Getwm(PmWetBasketSmpl1.Value, PmWetBasket1.Value), 1);
                }
                else
                {
                    PmWetSmpl1 = null;
                }
            }

            if (propertyName == "PmWetBasketSmpl2" || propertyName == "PmWetBasket2")
            {
                if (PmWetBasketSmpl2.HasValue && PmWetBasket2.HasValue)
                {
                    PmWetSmpl2 = DataConvert.RoundNumeric(Getwm(PmWetBasketSmpl2.Value, PmWetBasket2.Value), 1);
                }
                else
                {
                    PmWetSmpl2 = null;
                }
            }

            // The wet-mass inputs are listed here as well because SG depends on them directly. The
            // extra condition mirrors GetSG's denominator so that division by zero is never
            // attempted; a zero denominator gives null.
            if (propertyName == "PmDrySoil1" || propertyName == "PSGw1" || propertyName == "PmWetBasketSmpl1" || propertyName == "PmWetBasket1")
            {
                if (PmDrySoil1.HasValue && PSGw1.HasValue && PmWetBasketSmpl1.HasValue && PmWetBasket1.HasValue
                    && PmDrySoil1.Value - (PmWetBasketSmpl1.Value - PmWetBasket1.Value) != 0)
                {
                    // Passed to RoundNumeric with digits argument 3; with the example inputs 10,
                    // 1, 140 and 133.7, 2.7027 goes in.
                    PSG1 = DataConvert.RoundNumeric(GetSG(PmDrySoil1.Value, PSGw1.Value, PmWetBasketSmpl1.Value, PmWetBasket1.Value), 3);
                }
                else
                {
                    PSG1 = null;
                }
            }

            // Same rules as trial 1, applied to the second set of inputs.
            if (propertyName == "PmDrySoil2" || propertyName == "PSGw2" || propertyName == "PmWetBasketSmpl2" || propertyName == "PmWetBasket2")
            {
                if (PmDrySoil2.HasValue && PSGw2.HasValue && PmWetBasketSmpl2.HasValue && PmWetBasket2.HasValue
                    && PmDrySoil2.Value - (PmWetBasketSmpl2.Value - PmWetBasket2.Value) != 0)
                {
                    PSG2 = DataConvert.RoundNumeric(GetSG(PmDrySoil2.Value, PSGw2.Value, PmWetBasketSmpl2.Value, PmWetBasket2.Value), 3);
                }
                else
                {
                    PSG2 = null;
                }
            }

            if (propertyName == "PSG1" || propertyName == "PSG2")
            {
                if (uk != null)
                {
                    // The warning is cleared on every SG change, so a warning from an earlier
                    // out-of-limit pair disappears once the values agree.
                    uk(string.Empty);
                }

                if (PSG1.HasValue && PSG2.HasValue)
                {
                    if (IsOverDiff(PSG1.Value, PSG2.Value))
                    {
                        if (uk != null)
                        {
                            uk(WAvgMessage);
                        }
                        // The average is cleared instead of being kept, so SGsoil below also
                        // becomes null.
                        PAvgSG = null;
                    }
                    else
                    { 
                        // Rounded with digits argument 2; for example 2.703 and 2.715 differ by
                        // 0.012, giving (2.703 + 2.715) / 2 = 2.709, which then goes into
                        // rounding.
                        PAvgSG = DataConvert.RoundNumeric(GetSGAvg(PSG1.Value, PSG2.Value), 2);
                    }
                }
                else
                {
                    // With only one trial present, that trial alone becomes the average, with no
                    // parallel-difference check.
                    if (PSG1.HasValue)
                    {
                        PAvgSG = DataConvert.RoundNumeric(PSG1.Value, 2);
                    }
                    else if (PSG2.HasValue)
                    {
                        PAvgSG = DataConvert.RoundNumeric(PSG2.Value, 2);
                    }
                    else
                    {
                        PAvgSG = null;
                    }
                }
            }

            if (propertyName == "PmSmpl" || propertyName == "PmLt5Soil" || propertyName == "PAvgSG" || propertyName == "PSGlt5Soil")
            {
                // All four inputs must be present. Zero mass, zero densities and a zero total of
                // weighted terms are rejected, so none of the divisions inside GetmSGAvg can
                // divide by zero.
                if (PmSmpl.HasValue && PmLt5Soil.HasValue && PAvgSG.HasValue && PSGlt5Soil.HasValue
                   && PmSmpl.Value !=0 && PAvgSG.Value != 0 && PSGlt5Soil.Value != 0
                    && (PmSmpl.Value - PmLt5Soil.Value) / PmSmpl.Value * 100 / PAvgSG.Value + PmLt5Soil.Value / PmSmpl.Value * 100 / PSGlt5Soil.Value !=0)
                {
                    // Rounded with digits argument 2; the example inputs 100, 40, 2.70 and 2.65
                    // give 2.6798.
                    PSGsoil = DataConvert.RoundNumeric(GetmSGAvg(PmSmpl.Value, PmLt5Soil.Value, PAvgSG.Value, PSGlt5Soil.Value), 2);
                }
                else
                {
                    PSGsoil = null;
                }
            }
        }
        /// <summary>
        /// 判断是否为空 
        /// true:所有值为空，false:不为空
        /// </summary>
        /// <returns></returns>
        public bool CheckIsNull()
        {
            // Checks only the ten raw trial inputs. TestSerial, the fraction masses, the fine-part
            // density and all derived values are ignored, so an entry holding only those still
            // counts as empty.
            if (PmDrySoil1 == null && PmDrySoil2 == null && PSGw1 == null && PSGw2 == null
                && PmWetBasket1 == null && PmWetBasket2 == null && PmWetBasketSmpl1 == null
                && PmWetBasketSmpl2 == null && PT1 == null && PT2 == null)
                return true;
            else
                return false;
        }
    }
}
