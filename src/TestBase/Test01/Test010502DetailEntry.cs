/*
 * Holds two parallel trials of a relative-density test plus a correction for a second soil
 * fraction, and recomputes dependent results whenever a P-prefixed property is set. Each P setter
 * stores its field and calls the overridden OnValueChangedCals, which rebuilds SG1 or SG2 from
 * that trial's five inputs. Setting PSG1 or PSG2 re-enters it to compare the two trials and
 * produce PAvgSG, and setting PAvgSG re-enters again to produce PSGsoil. The un-prefixed
 * properties share the same fields but trigger nothing. SetMsg listeners receive an empty string
 * on each SG change and a warning text when the trials differ by more than 0.02.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test01
{
    [Serializable]
    public class Test010502DetailEntry:BaseEntry
    {
        #region 常量

        /// <summary>
        /// 两次试验结果超过限度的错误提示
        /// </summary>
        private const string WAvgMessage = "两次试验结果的平行差值＞0.02，请重新试验！";

        #endregion

        #region Model

        /// <summary>
        /// Backing delegate for SetMsg, kept out of serialized data so subscribers are not
        /// serialized with the entry; after deserialization it is null until someone subscribes
        /// again, which is why every call site checks it.
        /// </summary>
        [NonSerialized]
        private Test010502EntrySetStr bkf;
        /// <summary>
        /// Explicit accessors let the class invoke the backing field directly when SG1 or SG2
        /// changes.
        /// </summary>
        public event Test010502EntrySetStr SetMsg
        {
            add
            {
                bkf += value;
            }
            remove
            {
                bkf -= value;
            }
        }

        /// <summary>
        /// 获取相对密度的算法
        /// </summary>
        public static decimal GetSG(decimal arg1, decimal arg2, decimal arg3, decimal arg4, decimal arg5)
        {
            // Divides the product of the first two arguments by the third minus the fourth and
            // fifth, for example GetSG(15, 1, 30, 19, 5) = 15 / 6 = 2.5. A zero divisor throws
            // DivideByZeroException, which is why callers test that difference first.
            return arg1 * arg2 / (arg3 - arg4 - arg5);
        }

        private int? _testserial;
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        /// <summary>
        /// The plain properties from here on read and write the same fields as their P-prefixed
        /// twins but call nothing, so loading data through them fills the entry without setting off
        /// any recalculation.
        /// </summary>
        private decimal? _t1;
        public decimal? T1
        {
            get { return _t1; }
            set { _t1 = value; }
        }

        private decimal? _sgw1;
        public decimal? SGw1
        {
            get { return _sgw1; }
            set { _sgw1 = value; }
        }

        private decimal? _mdrysoil1;
        public decimal? mDrySoil1
        {
            get { return _mdrysoil1; }
            set { _mdrysoil1 = value; }
        }

        private decimal? _mwetbasketsmpl1;
        public decimal? mWetBasketSmpl1
        {
            get { return _mwetbasketsmpl1; }
            set { _mwetbasketsmpl1 = value; }
        }

        private decimal? _mwetbasket1;
        public decimal? mWetBasket1
        {
            get { return _mwetbasket1; }
            set { _mwetbasket1 = value; }
        }

        private decimal? _mwetsmpl1;
        public decimal? mWetSmpl1
        {
            get { return _mwetsmpl1; }
            set { _mwetsmpl1 = value; }
        }

        private decimal? _sg1;
        public decimal? SG1
        {
            get { return _sg1; }
            set { _sg1 = value; }
        }

        private decimal? _t2;
        public decimal? T2
        {
            get { return _t2; }
            set { _t2 = value; }
        }

        private decimal? _sgw2;
        public decimal? SGw2
        {
            get { return _sgw2; }
            set { _sgw2 = value; }
        }

        private decimal? _mdrysoil2;
        public decimal? mDrySoil2
        {
            get { return _mdrysoil2; }
            set { _mdrysoil2 = value; }
        }

        private decimal? _mwetbasketsmpl2;
        public decimal? mWetBasketSmpl2
        {
            get { return _mwetbasketsmpl2; }
            set { _mwetbasketsmpl2 = value; }
        }

        private decimal? _mwetbasket2;
        public decimal? mWetBasket2
        {
            get { return _mwetbasket2; }
            set { _mwetbasket2 = value; }
        }

        private decimal? _mwetsmpl2;
        public decimal? mWetSmpl2
        {
            get { return _mwetsmpl2; }
            set { _mwetsmpl2 = value; }
        }

        private decimal? _sg2;
        public decimal? SG2
        {
            get { return _sg2; }
            set { _sg2 = value; }
        }

        private decimal? _avgsg;
        public decimal? AvgSG
        {
            get { return _avgsg; }
            set { _avgsg = value; }
        }
        private decimal? _sgsoil;
        public decimal? SGsoil
        {
            get { return _sgsoil; }
            set { _sgsoil = value; }
        }

        #endregion

        #region 计算属性

        /// <summary>
        /// P-prefixed properties are the bound ones: each stores its field and then passes its own
        /// name to OnValueChangedCals, which decides from that name which results to rebuild.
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
        /// Setting PSG1, including when OnValueChangedCals itself assigns it, re-enters
        /// OnValueChangedCals with "PSG1" and so recomputes PAvgSG in the same call chain.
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
        /// Setting PAvgSG re-enters the recalculation with "PAvgSG", which rebuilds PSGsoil.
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
        /// These three correction inputs are not part of either trial and are not checked by
        /// CheckIsNull.
        /// </summary>
        private decimal? _msmpl;
        public decimal? mSmpl
        {
            get { return _msmpl; }
            set { _msmpl = value; }
        }

        private decimal? _mlt5soil;
        public decimal? mLt5Soil
        {
            get { return _mlt5soil; }
            set { _mlt5soil = value; }
        }

        private decimal? _sglt5soil;
        public decimal? SGlt5Soil
        {
            get { return _sglt5soil; }
            set { _sglt5soil = value; }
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
        #region 方法

        /// <summary>
        /// 计算平均相对密度
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        /// <returns></returns>
        public static Func<decimal, decimal, decimal> GetSGAvg = (arg1, arg2) =>
        {
            // Plain arithmetic mean, for example (2.712 + 2.726) / 2 = 2.719 before the caller
            // rounds it to two places.
            return (arg1 + arg2) / 2;
        };

        /// <summary>
        /// 修正式计算土的平均相对密度
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        /// <param name="arg3"></param>
        /// <param name="arg4"></param>
        /// <returns></returns>
        public static Func<decimal, decimal, decimal, decimal, decimal> GetmSGAvg=(arg1, arg2,arg3,arg4) =>
        {
            // Weights each density by its mass share of the sample, for example arguments 100, 40,
            // 2.5, 2.0 give 60 / 2.5 = 24 and 40 / 2.0 = 20, so 100 / 44 = 2.2727 before rounding.
            // A zero first, third or fourth argument, or a zero sum, throws, which the caller
            // guards against.
            return 100 / ((arg1 - arg2) / arg1 * 100 / arg3 + arg2 / arg1 * 100 / arg4);
        };

        /// <summary>
        /// 判断两个值是否超过误差值
        /// </summary>
        /// <param name="w1"></param>
        /// <param name="w2"></param>
        /// <returns></returns>
        public static Func<decimal, decimal, bool> IsOverDiff = (w1, w2) => {

            // Compares the absolute difference strictly against 0.02, so a difference of exactly
            // 0.02 counts as acceptable.
            var c = Math.Abs(w1 - w2);

            if (c > 0.02M)
            {
                return true;
            }
            else
            {
                return false;
            }
        };

        //重载实体类的此方法,实现各值间修改时的联动运算
        public override void OnValueChangedCals(string propertyName)
        {
            // The base handling runs first, then the linked calculations below.
            base.OnValueChangedCals(propertyName);

            // Any change to one of trial 1's five inputs rebuilds SG1; PT1 is not among them and
            // does not affect it.
            if (propertyName == "PmDrySoil1" || propertyName == "PSGw1" || propertyName == "PmWetBasketSmpl1" || propertyName == "PmWetBasket1" || propertyName == "PmWetSmpl1")
            {
                // All five inputs must be present and the divisor GetSG uses must be non-zero;
                // otherwise SG1 is cleared instead of computed.
                if (PmDrySoil1 != null && PSGw1 != null && PmWetBasketSmpl1 != null && PmWetBasket1 != null && PmWetSmpl1 != null && (PmWetBasketSmpl1.Value - PmWetBasket1.Value - PmWetSmpl1.Value != 0))
                {
                    // The result is rounded to three places, and assigning it through PSG1
                    // triggers the average step below.
                    PSG1 = DataConvert.RoundNumeric(GetSG(PmDrySoil1.Value, PSGw1.Value, PmWetBasketSmpl1.Value, PmWetBasket1.Value, PmWetSmpl1.Value), 3);
                }
                else
                {
                    // Clearing through PSG1 still triggers the average step, so a partial trial 1
                    // also removes its share of PAvgSG.
                    PSG1 = null;
                }
            }

            // Same rule for trial 2 using its own five inputs.
            if (propertyName == "PmDrySoil2" || propertyName == "PSGw2" || propertyName == "PmWetBasketSmpl2" || propertyName == "PmWetBasket2" || propertyName == "PmWetSmpl2")
            {
                if (PmDrySoil2 != null && PSGw2 != null && PmWetBasketSmpl2 != null && PmWetBasket2 != null && PmWetSmpl2 != null && (PmWetBasketSmpl2.Value - PmWetBasket2.Value - PmWetSmpl2.Value != 0))
                {
                    PSG2 = DataConvert.RoundNumeric(GetSG(PmDrySoil2.Value, PSGw2.Value, PmWetBasketSmpl2.Value, PmWetBasket2.Value, PmWetSmpl2.Value), 3);
                }
                else
                {
                    PSG2 = null;
                }
            }

            // Runs on the recursive call made by the PSG1 or PSG2 setter, not on the original
            // input change.
            if (propertyName == "PSG1" || propertyName == "PSG2")
            {
                if (bkf != null)
                {
                    // Sends an empty message first so any earlier warning is cleared before the
                    // pair is checked again.
                    bkf(string.Empty);
                }
                if (PSG1.HasValue && PSG2.HasValue)
                {
                    // Compares the two SG values already rounded to three places, for example
                    // 2.712 and 2.734 differ by 0.022 and are rejected, while 2.712 and 2.726 are
                    // averaged.
                    if (IsOverDiff(PSG1.Value, PSG2.Value))
                    {
                        if (bkf != null)
                        {
                            bkf(WAvgMessage);
                        }
                        // A rejected pair leaves no average, which in turn clears PSGsoil.
                        PAvgSG = null;
                    }
                    else
                    {
                        PAvgSG = DataConvert.RoundNumeric(GetSGAvg(PSG1.Value, PSG2.Value), 2);
                    }
                }
                else if (PSG1.HasValue)
                {
                    // With only one trial present, that single SG rounded to two places becomes
                    // the average, without any difference check.
                    PAvgSG = DataConvert.RoundNumeric(PSG1.Value, 2);
                }
                else if (PSG2.HasValue)
                {
                    PAvgSG = DataConvert.RoundNumeric(PSG2.Value, 2);
                }
                else
                {
                    PAvgSG=null;
                }
            }

            // Reached when a correction input changes or when PAvgSG is set by the average step
            // above.
            if (propertyName == "PmSmpl" || propertyName == "PmLt5Soil" || propertyName == "PAvgSG" || propertyName == "PSGlt5Soil")
            {
                // Requires all four values present, the sample mass, average and fine-fraction
                // density non-zero, and the divisor of GetmSGAvg non-zero, so the correction
                // formula cannot divide by zero.
                if (PmSmpl != null && PmLt5Soil != null && PAvgSG != null && PSGlt5Soil != null && PmSmpl != 0 && PAvgSG != 0 && PSGlt5Soil != 0 && ((PmSmpl.Value - PmLt5Soil.Value) / PmSmpl.Value * 100) / PAvgSG.Value + (PmLt5Soil.Value  / PmSmpl.Value * 100) / PSGlt5Soil != 0)
                {
                    PSGsoil = DataConvert.RoundNumeric(GetmSGAvg(PmSmpl.Value, PmLt5Soil.Value, PAvgSG.Value, PSGlt5Soil.Value), 2);
                }
                else
                {
                    // Any missing or zero input clears the corrected result rather than keeping an
                    // old value.
                    PSGsoil = null;
                }
            }
        }

        /// <summary>
        /// 是否为空（全部都没有数据返回true，否则返回false）
        /// </summary>
        /// <returns></returns>
        public bool CheckIsNull()
        {
            // Looks only at the twelve raw inputs of the two trials, including PT1 and PT2;
            // computed results and the three correction inputs are ignored, so an entry with only
            // those filled still reports empty.
            if (this.PmDrySoil1 != null || this.PmDrySoil2 != null || this.PSGw1 != null || this.PSGw2 != null || this.PmWetBasket1 != null || this.PmWetBasket2 != null || this.PmWetBasketSmpl1 != null || this.PmWetBasketSmpl2 != null || this.PmWetSmpl1 != null || this.PmWetSmpl2 != null || this.PT1 != null || this.PT2 != null)
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
