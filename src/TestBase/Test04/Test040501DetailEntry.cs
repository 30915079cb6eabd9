/*
 * Holds one row of two diameter readings and derives PMobility as their rounded mean. The plain
 * properties only store values. The P-prefixed properties share the same fields and call
 * OnValueChangedCals on each set, and that is where a change to PD1 or PD2 recomputes PMobility.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test04
{
    #region /* 压实度试验 */

    [Serializable]
    public class Test040501DetailEntry : BaseEntry
    {
        #region 全局变量
        //序列号
        private int? _testserial;
        //D1(cm)
        private decimal? _d1;
        //D2(cm)
        private decimal? _d2;
        //压实度(%)
        private decimal? _mobility;

        /// <summary>
        /// The field is static and public, so every row shares this formula and replacing it
        /// changes the result for all rows at once. The default is the plain mean.
        /// </summary>
        public static Func<decimal, decimal, decimal> GetMobility = (arg1, arg2) => (arg1 + arg2) / 2;
        #endregion
        /// <summary>
        /// 序列号
        /// </summary>
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        /// <summary>
        /// D1(cm)
        /// </summary>
        public decimal? D1
        {
            get { return _d1; }
            set { _d1 = value; }
        }

        /// <summary>
        /// D2(cm)
        /// </summary>
        public decimal? D2
        {
            get { return _d2; }
            set { _d2 = value; }
        }

        /// <summary>
        /// 压实度(%)
        /// </summary>
        public decimal? Mobility
        {
            get { return _mobility; }
            set { _mobility = value; }
        }

        /// <summary>
        /// 序列号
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
        /// D1(cm)
        /// </summary>
        public decimal? PD1
        {
            get { return _d1; }
            set
            {
                _d1 = value;
                OnValueChangedCals("PD1");
            }
        }

        /// <summary>
        /// D2(cm)
        /// </summary>
        public decimal? PD2
        {
            get { return _d2; }
            set
            {
                _d2 = value;
                OnValueChangedCals("PD2");
            }
        }

        /// <summary>
        /// 压实度(%)
        /// </summary>
        public decimal? PMobility
        {
            get { return _mobility; }
            set
            {
                _mobility = value;
                OnValueChangedCals("PMobility");
            }
        }

        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);

            // Setting PMobility here calls OnValueChangedCals with PMobility, which matches
            // neither name, so the recalculation stops after one step.
            if (propertyName == "PD1" || propertyName == "PD2")
            {
                if (PD1.HasValue && PD2.HasValue)
                {
                    // For example, PD1 of 10 and PD2 of 13 give (10+13)/2 = 11.5, which
                    // RoundNumeric then rounds to zero decimals. If either value is null, the
                    // result is cleared.
                    PMobility = DataConvert.RoundNumeric(GetMobility(PD1.Value, PD2.Value), 0);
                }
                else
                {
                    PMobility = null;
                }
            }
        }

        public bool CheckIsNull()
        {
            // A row counts as empty only when both D1 and D2 are null. TestSerial and Mobility are
            // not checked, so a row holding only a serial or a Mobility value still counts as
            // empty.
            if (D1.HasValue || D2.HasValue)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }

    #endregion
}
