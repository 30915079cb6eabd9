/*
 * Holds one result row with two sets of properties over the same backing fields. The plain
 * properties such as p1, pAvg and Area only store a value. The P-prefixed properties marked
 * IgnoreProperty store the value and then call OnValueChangedCals with their own name. That method
 * chains the derived values: a new Pp1 or Pp2 recomputes PpAvg, and because PpAvg is assigned
 * through its own P-setter, that nested call recomputes PPntrResitance from PpAvg and PArea. Every
 * call, nested ones included, ends by invoking RefreshData when it is set, so one edit of Pp1
 * refreshes three times as the calls unwind. CheckNull reports whether all the entered inputs are
 * empty.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 检测结果明细(o1)
    /// </summary>
    [Serializable]
    public class Test050701DetailEntry : TestDetailGroupBase<Test050701DetailEntry>
    {
        /// <summary>
        /// 组号
        /// </summary>
        private int? _groupserial;

        /// <summary>
        /// 测试编号
        /// </summary>
        private int? _testserial;

        /// <summary>
        /// 时间
        /// </summary>
        private decimal? _testtime;

        /// <summary>
        /// 稳定读数1
        /// </summary>
        private decimal? _p1;

        /// <summary>
        /// 稳定读数2
        /// </summary>
        private decimal? _p2;

        /// <summary>
        /// 稳定读数平均
        /// </summary>
        private decimal? _pavg;

        /// <summary>
        /// 承压板面积
        /// </summary>
        private decimal? _area;

        /// <summary>
        /// 材料温度
        /// </summary>
        private decimal? _t;

        /// <summary>
        /// 路表回弹模量
        /// </summary>
        private decimal? _pntrresitance;

        /// <summary>
        /// 组号
        /// </summary>
        public int? GroupSerial
        {
            get
            {
                return _groupserial;
            }
            set
            {
                _groupserial = value;
            }
        }

        /// <summary>
        /// 测试编号
        /// </summary>
        public int? TestSerial
        {
            get
            {
                return _testserial;
            }
            set
            {
                _testserial = value;
            }
        }

        /// <summary>
        /// 时间
        /// </summary> 
        public decimal? TestTime
        {
            get
            {
                return _testtime;
            }
            set
            {
                _testtime = value;
            }
        }


        /// <summary>
        /// 稳定读数1
        /// </summary>
        public decimal? p1
        {
            get
            {
                return _p1;
            }
            set
            {
                _p1 = value;
            }
        }
        /// <summary>
        /// 稳定读数2
        /// </summary>
        public decimal? p2
        {
            get
            {
                return _p2;
            }
            set
            {
                _p2 = value;
            }
        }

        /// <summary>
        /// 稳定读数
        /// </summary>
        public decimal? pAvg
        {
            get
            {
                return _pavg;
            }
            set
            {
                _pavg = value;
            }
        }

        /// <summary>
        /// 承压板面积
        /// </summary>
        public decimal? Area
        {
            get
            {
                return _area;
            }
            set
            {
                _area = value;
            }
        }

        /// <summary>
        /// 材料温度
        /// </summary>
        public decimal? T
        {
            get
            {
                return _t;
            }
            set
            {
                _t = value;
            }
        }

        /// <summary>
        /// 路表回弹模量
        /// </summary>
        public decimal? PntrResitance
        {
            get
            {
                return _pntrresitance;
            }
            set
            {
                _pntrresitance = value;
            }
        }



        /// <summary>
        /// 时间
        /// </summary>
        [IgnoreProperty]
        public decimal? PTestTime
        {
            // Reads the same _testtime as TestTime. Only writes through this setter start a
            // recalculation; writes through TestTime do not.
            get
            {
                return _testtime;
            }
            set
            {
                _testtime = value;
                // The new value is already stored when the recalculation reads it. PTestTime
                // matches no calculation branch, so the call only reaches the base method and
                // RefreshData.
                OnValueChangedCals("PTestTime");
            }
        }


        /// <summary>
        /// 稳定读数1
        /// </summary>
        [IgnoreProperty]
        public decimal? Pp1
        {
            get
            {
                return _p1;
            }
            set
            {
                _p1 = value;
                // Pp1 is one of the two names that recompute PpAvg, which then cascades into
                // PPntrResitance.
                OnValueChangedCals("Pp1");
            }

        }

        /// <summary>
        /// 稳定读数2
        /// </summary>
        [IgnoreProperty]
        public decimal? Pp2
        {
            get
            {
                return _p2;
            }
            set
            {
                _p2 = value;
                // Same path as Pp1: the average is rebuilt from both readings, whichever one
                // changed.
                OnValueChangedCals("Pp2");
            }

        }

        /// <summary>
        /// 稳定读数平均
        /// </summary>
        [IgnoreProperty]
        public decimal? PpAvg
        {
            get
            {
                return _pavg;
            }
            set
            {
                _pavg = value;
                // A value written here, by hand or by the averaging step, recomputes
                // PPntrResitance. A later change of Pp1 or Pp2 overwrites a hand-typed value.
                OnValueChangedCals("PpAvg");
            }

        }

        /// <summary>
        /// 承压板面积
        /// </summary>
        [IgnoreProperty]
        public decimal? PArea
        {
            get
            {
                return _area;
            }
            set
            {
                _area = value;
                // PArea is the divisor for PPntrResitance, so changing it recomputes that result.
                OnValueChangedCals("PArea");
            }

        }

        /// <summary>
        /// 材料温度
        /// </summary>
        [IgnoreProperty]
        public decimal? PT
        {
            get
            {
                return _t;
            }
            set
            {
                _t = value;
                OnValueChangedCals("PT");
            }

        }

        /// <summary>
        /// 路表回弹模量
        /// </summary>
        [IgnoreProperty]
        public decimal? PPntrResitance
        {
            get
            {
                return _pntrresitance;
            }
            set
            {
                _pntrresitance = value;
                // PPntrResitance matches no branch, so this call ends the cascade after the base
                // call and RefreshData.
                OnValueChangedCals("PPntrResitance");
            }

        }

        /// <summary>
        /// 路表回弹模量
        /// </summary>
        private Func<decimal, decimal, decimal> GetPntrResitance = (arg1, arg2) =>
        {
            // Plain decimal division. A zero arg2 throws DivideByZeroException, which the caller's
            // catch logs and rethrows.
            return arg1 / arg2;
        };


        /// <summary>
        /// 构造函数
        /// </summary>
        public Test050701DetailEntry()
        {

        }

        /// <summary>
        /// 重写：根据改变属性值对关联的值进行计算
        /// </summary>
        /// <param name="propertyName"></param>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // The base calculation runs first, for every property name, before the branches
                // below.
                base.OnValueChangedCals(propertyName);
                if (propertyName == "Pp1" || propertyName == "Pp2")
                {
                    // Both readings are passed as nullable values. When GetAve returns null, PpAvg
                    // is cleared, and that clears PPntrResitance through the nested call.
                    var d = Utlity.TestCalculate.GetAve(new List<decimal?>() { this.Pp1, this.Pp2 });
                    if (d != null)
                    {
                        // Rounded with 0 digits. Assigning through PpAvg rather than _pavg
                        // re-enters this method with "PpAvg", so the next branch runs inside that
                        // nested call.
                        this.PpAvg = Utlity.DataConvert.RoundNumeric(d.Value, 0);
                    }
                    else
                    {
                        this.PpAvg = null;
                    }
                }

                // Matches direct PpAvg or PArea changes. In the outer call for Pp1 or Pp2 it is
                // skipped, because propertyName still names the reading.
                if (propertyName == "PpAvg" || propertyName == "PArea")
                {
                    if (this.PpAvg != null && this.PArea != null)
                    {
                        // Example: PpAvg 102 and PArea 0.5 give 102 / 0.5 = 204, passed to
                        // RoundNumeric with 1 digit. pAvg and PpAvg read the same _pavg field.
                        this.PPntrResitance = Utlity.DataConvert.RoundNumeric(this.GetPntrResitance(this.pAvg.Value, this.PArea.Value), 1);
                    }
                    else
                    {
                        // Either input missing clears the result, so it never shows a value
                        // computed from older inputs.
                        this.PPntrResitance = null;
                    }
                }

                if (RefreshData != null)
                {
                    // Invoked on every call, including each nested one.
                    RefreshData.Invoke();
                }
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then throws again. The setter that started the
                // call has already stored its new field value, so that value stays even though the
                // calculation failed.
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 检测试件是否为空
        /// </summary>
        /// <returns>为空则返回true</returns>
        public bool CheckNull()
        {
            bool flag;
            // Only the five entered inputs are checked. The derived PpAvg and PPntrResitance are
            // ignored, so a row holding only derived values still counts as empty.
            if (this.PTestTime == null && this.Pp1 == null && this.Pp2 == null && this.PArea == null && this.PT == null)
            {
                flag = false;
            }
            else
            {
                flag = true;
            }

            // flag is true when any input has a value, so the result is its inverse: true means
            // every checked input is null.
            if (!flag)
            {
                return true;
            }
            return false;
        }
    }
}
