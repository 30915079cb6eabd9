/*
 * Holds one detail row of a density test: masses weighed in air, in water and in a second liquid,
 * the water density, the wax relative density, a method selector and a reference density (dStd),
 * plus the two derived values dGross and Comp. Plain setters only store their value, while each
 * P-prefixed setter stores it and then calls OnValueChangedCals with its own name. That method
 * recomputes dGross when one of its inputs or the method changes, and recomputes Comp when dGross
 * or dStd changes. Because PdGross is itself set through its P setter, one input change flows
 * through to Comp in the same call chain.
 */
using Entry.TestBase;
using System;
using Utlity;

namespace Entry.TestBase.Test14
{
    /// <summary>
    /// 相对密度测定明细开实体对象类
    /// </summary>
    [Serializable]
    public class Test140203DetailEntry : BaseEntry
    {
        #region 属性
        //试验方法
        private int _testmethod = 0;
        /// <summary>
        /// 试验方法
        /// </summary>
        public int TestMethod
        {
            get { return _testmethod; }
            set { _testmethod = value; }
        }
        //石蜡的相对密度
        private decimal? _dwaxrelative;
        //石蜡的相对密度
        public decimal? dWaxRelative
        {
            get { return _dwaxrelative; }
            set { _dwaxrelative = value; }
        }
        //dStd
        private decimal? _dstd;
        /// <summary>
        /// dStd
        /// </summary>
        public decimal? dStd
        {
            get { return _dstd; }
            set { _dstd = value; }
        }
        //试验序号
        private int? _testserial;
        /// <summary>
        /// 试验序号
        /// </summary>
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }
        //桩号
        private string _stake;
        /// <summary>
        /// 桩号
        /// </summary>
        public string Stake
        {
            get { return _stake; }
            set { _stake = value; }
        }
        //位置
        private string _position;
        /// <summary>
        /// 位置
        /// </summary>
        public string Position
        {
            get { return _position; }
            set { _position = value; }
        }
        //深度
        private decimal? _depth;
        /// <summary>
        /// 深度
        /// </summary>
        public decimal? Depth
        {
            get { return _depth; }
            set { _depth = value; }
        }
        //空气中质量
        private decimal? _mair;
        /// <summary>
        /// 空气中质量
        /// </summary>
        public decimal? mAir
        {
            get { return _mair; }
            set { _mair = value; }
        }
        //水中质量
        private decimal? _mwater;
        /// <summary>
        /// 水中质量
        /// </summary>
        public decimal? mWater
        {
            get { return _mwater; }
            set { _mwater = value; }
        }
        //甲醛溶液中质量
        private decimal? _maprt;
        /// <summary>
        /// 甲醛溶液中质量
        /// </summary>
        public decimal? mAprt
        {
            get { return _maprt; }
            set { _maprt = value; }
        }
        //毛体积相对密度
        private decimal? _dgross;
        /// <summary>
        /// 毛体积相对密度
        /// </summary>
        public decimal? dGross
        {
            get { return _dgross; }
            set { _dgross = value; }
        }
        //压实度
        private decimal? _comp;
        /// <summary>
        /// 压实度
        /// </summary>
        public decimal? Comp
        {
            get { return _comp; }
            set { _comp = value; }
        }
        //水的密度
        private decimal? _dwater;
        /// <summary>
        /// 水的密度
        /// </summary>
        public decimal? dWater
        {
            get { return _dwater; }
            set { _dwater = value; }
        }
        #region 由属性变化联动的计算属性，只通知页面属性变化
        //试验方法
        public int PTestMethod
        {
            // The value picks the dGross formula in OnValueChangedCals: 0 and 1 each select a
            // formula of their own, and any other value falls to the third branch. A new instance
            // starts at 0.
            get { return _testmethod; }
            set
            {
                _testmethod = value;
                // Changing the method recomputes dGross with the newly selected formula, and Comp
                // follows from it.
                OnValueChangedCals("PTestMethod");
            }
        }
        //石蜡的相对密度
        public decimal? PdWaxRelative
        {
            get { return _dwaxrelative; }
            set
            {
                _dwaxrelative = value;
                OnValueChangedCals("PdWaxRelative");
            }
        }
        //dStd
        public decimal? PdStd
        {
            get { return _dstd; }
            set
            {
                _dstd = value;
                OnValueChangedCals("PdStd");
            }
        }
        //试验序号
        public int? PTestSerial
        {
            get { return _testserial; }
            set
            {
                _testserial = value;
                OnValueChangedCals("PTestSerial");
            }
        }
        //桩号
        public string PStake
        {
            get { return _stake; }
            set
            {
                _stake = value;
                OnValueChangedCals("PStake");
            }
        }
        //位置
        public string PPosition
        {
            get { return _position; }
            set
            {
                _position = value;
                OnValueChangedCals("PPosition");
            }
        }
        //深度
        public decimal? PDepth
        {
            get { return _depth; }
            set
            {
                _depth = value;
                OnValueChangedCals("PDepth");
            }
        }
        //空气中质量
        public decimal? PmAir
        {
            get { return _mair; }
            set
            {
                _mair = value;
                OnValueChangedCals("PmAir");
            }
        }
        //水中质量
        public decimal? PmWater
        {
            get { return _mwater; }
            set
            {
                _mwater = value;
                OnValueChangedCals("PmWater");
            }
        }
        //甲醛溶液中质量
        public decimal? PmAprt
        {
            get { return _maprt; }
            set
            {
                _maprt = value;
                OnValueChangedCals("PmAprt");
            }
        }
        //毛体积相对密度
        public decimal? PdGross
        {
            get { return _dgross; }
            set
            {
                // Notifying here is what triggers the Comp recalculation, both when the user types
                // a dGross and when OnValueChangedCals computes one.
                _dgross = value;
                OnValueChangedCals("PdGross");
            }
        }
        //压实度
        public decimal? PComp
        {
            get { return _comp; }
            set
            {
                // PComp is in neither name list in OnValueChangedCals, so setting it ends the
                // chain.
                _comp = value;
                OnValueChangedCals("PComp");
            }
        }
        //水的密度
        public decimal? PdWater
        {
            get { return _dwater; }
            set
            {
                _dwater = value;
                OnValueChangedCals("PdWater");
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// 值属性(自动计算变化)
        /// </summary>
        /// <param name="propertyName">属性名称</param>
        public override void OnValueChangedCals(string propertyName)
        {
            // The base handling runs first, and the recalculation follows it.
            base.OnValueChangedCals(propertyName);
            #region 当"毛体积相对密度","压实度“属性是自动计算属性，发送通知，传递通知信号
            // PdGross is left out of this list, so the PdGross assignments below do not re-enter
            // this branch and recurse. PdStd is also left out because it affects only Comp.
            if (propertyName == "PdWater" || propertyName=="PmAir" || propertyName=="PmWater" ||
                propertyName == "PmAprt" || propertyName == "PdWaxRelative" || propertyName =="PTestMethod")
            {
                if (PTestMethod == 0) //表干法
                {
                    // Computes mAir / (mAir − mWater) × dWater, and the guard prevents a decimal
                    // division by zero. Example: 1200, 700 and 1 give 1200 / 500 × 1 = 2.400.
                    if (PmAir != null && PmWater != null && PmAir - PmWater != 0 && PdWater != null)
                    {
                        PdGross = DataConvert.RoundNumeric(GetdGross1(PmAir.Value, PmWater.Value, PdWater.Value), 3);
                    }
                    else PdGross = null;
                }
                else if (PTestMethod == 1) //蜡封法
                {
                    // GetdGross2 takes mAprt before mWater and divides by mAprt − mWater. Example:
                    // mAir 1200, mAprt 1210, mWater 705 and dWater 0.9971 give 1200 / 505 × 0.9971
                    // ≈ 2.369.
                    if (PmAir != null && PmWater != null && PmAprt != null && PmAprt - PmWater != 0 && PdWater != null)
                    {
                        PdGross = DataConvert.RoundNumeric(GetdGross2(PmAir.Value, PmAprt.Value, PmWater.Value, PdWater.Value), 3);
                    }
                    else PdGross = null;
                }
                else //石蜡法
                {
                    // Both PdWaxRelative and the whole denominator must be non-zero, since both
                    // are divisors. Example: mAir 1200, mWater 1230, mAprt 700, wax 0.9 and dWater
                    // 1 give 1230 − 700 − 30 / 0.9 ≈ 496.667, then 1200 / 496.667 ≈ 2.416.
                    if (PdWater != null &&PmAir != null && PmWater != null && PmAprt != null && PdWaxRelative != null &&
                        PdWaxRelative != 0 && PmWater.Value - PmAprt.Value - (PmWater.Value - PmAir.Value) / PdWaxRelative.Value != 0)
                    {
                        PdGross =
                        DataConvert.RoundNumeric
                        (
                            PmAir.Value / (PmWater.Value - PmAprt.Value - (PmWater.Value - PmAir.Value) / PdWaxRelative.Value) * PdWater.Value,
                        3);
                    }
                    else PdGross = null;
                }
            }
            // Also reached through the nested call from the PdGross setter. A failed dGross
            // computation sets PdGross to null, which in turn clears Comp.
            if (propertyName == "PdGross" || propertyName =="PdStd")
            {
                // Comp is dGross as a percentage of dStd, rounded to 1 decimal place. Example:
                // 2.369 / 2.420 × 100 ≈ 97.9.
                if(PdGross!=null && PdStd!=null && PdStd.Value!=0)
                    PComp=DataConvert.RoundNumeric(GetComp(PdGross.Value,PdStd.Value),1);
                else PComp=null;
            }
            #endregion
        }
        /// <summary>
        /// 检验是否为空行
        /// </summary>
        /// <returns>空行为true,不为空为false</returns>
        public bool CheckIsNull()
        {
            // Only the user-entered fields and the two results are checked; TestSerial,
            // TestMethod, dWater, dWaxRelative and dStd are ignored, so a row with only those set
            // still counts as empty.
            if (String.IsNullOrEmpty(Stake) && String.IsNullOrEmpty(Position) && Depth == null &&
                mAir == null && mWater == null && mAprt == null && dGross == null && Comp == null)
            {
                return true;
            }
            return false;
        }

        #region 与控件事件关联的函数
        /// <summary>
        /// The argument order is (mAir, mWater, dWater). These delegates are instance fields
        /// created with each object, and the callers' guards keep their divisors non-zero.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetdGross1 = (arg1, arg2, arg3) =>
        {
            return arg1/(arg1-arg2)*arg3;
        };
        /// <summary>
        /// The argument order is (mAir, mAprt, mWater, dWater), and the divisor is arg2 − arg3.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal, decimal> GetdGross2 = (arg1, arg2, arg3, arg4) =>
        {
            return arg1/(arg2-arg3)*arg4;
        };
        /// <summary>
        /// The arguments are (dGross, dStd), and the result is a percentage.
        /// </summary>
        private Func<decimal,decimal,decimal> GetComp=(arg1,arg2) =>
        {
            return arg1/arg2*100;
        };
        #endregion
    }
}
