/*
 * Holds one row of a two-pan water-content test: a serial number, a soil figure, and for an upper
 * and a lower pan a pan label, three masses and a computed water content, plus the average of the
 * two contents. Each value has two properties over one backing field. The plain property only
 * stores the value. The P-prefixed property stores it and then calls OnValueChangedCals. That
 * handler recomputes a pan's water content when one of its masses changes through a P setter, then
 * refreshes the average, so automatic calculation happens only when callers write through the P
 * properties. CheckIsNull reports whether the row holds anything.
 */
using System;

namespace Entry.TestBase.Test01
{
    [Serializable]
    public class Test010202DetailEntry : BaseEntry
    {

        #region Properties
        /// <summary>
        /// 序号
        /// </summary>
        private int? _testserial;
        /// <summary>
        /// 土重
        /// </summary>
        private decimal? _soildepth;
        /// <summary>
        /// 铝盆号（1#-上）
        /// </summary>
        private string _box1st;
        /// <summary>
        /// 盘重(1#-上)
        /// </summary>
        private decimal? _m1_1st;
        /// <summary>
        /// 盘和原料(1#-上)
        /// </summary>
        private decimal? _m2_1st;
        /// <summary>
        /// 盘和干料(1#-上)
        /// </summary>
        private decimal? _m3_1st;
        /// <summary>
        /// 含水量(1#-上)
        /// </summary>
        private decimal? _w1st;
        /// <summary>
        /// 铝盆号（2#-下）
        /// </summary>
        private string _box2nd;
        /// <summary>
        /// 盘重(2#-下)
        /// </summary>
        private decimal? _m1_2nd;
        /// <summary>
        /// 盘和原料(2#-下)
        /// </summary>
        private decimal? _m2_2nd;
        /// <summary>
        /// 盘和干料(2#-下)
        /// </summary>
        private decimal? _m3_2nd;
        /// <summary>
        /// 含水量(2#-下)
        /// </summary>
        private decimal? _w2nd;
        /// <summary>
        /// 平均(两盘含水量误差小于1%)
        /// </summary>
        private decimal? _wavg;

        /// <summary>
        /// 序号
        /// </summary>
        public int? TestSerial
        {
            // The plain accessors from here to wAvg read and write the backing fields with no side
            // effects, so setting them never recomputes water content or the average.
            get { return _testserial; }
            set { _testserial = value;
            }
        }
        /// <summary>
        /// 土重
        /// </summary>
        public decimal? SoilDepth
        {
            get { return _soildepth; }
            set { _soildepth = value;
            }
        }
        /// <summary>
        /// 铝盆号（1#-上）
        /// </summary>
        public string Box1st
        {
            get { return _box1st; }
            set { _box1st = value;
            }
        }
        /// <summary>
        /// 盘重(1#-上)
        /// </summary>
        public decimal? m1_1st
        {
            get { return _m1_1st; }
            set { _m1_1st = value;
            }
        }
        /// <summary>
        /// 盘和原料(1#-上)
        /// </summary>
        public decimal? m2_1st
        {
            get { return _m2_1st; }
            set { _m2_1st = value;
            }
        }
        /// <summary>
        /// 盘和干料(1#-上)
        /// </summary>
        public decimal? m3_1st
        {
            get { return _m3_1st; }
            set { _m3_1st = value;
            }
        }
        /// <summary>
        /// 含水量(1#-上)
        /// </summary>
        public decimal? w1st
        {
            get { return _w1st; }
            set { _w1st = value;
            }
        }
        /// <summary>
        /// 铝盆号（2#-下）
        /// </summary>
        public string Box2nd
        {
            get { return _box2nd; }
            set { _box2nd = value;
            }
        }
        /// <summary>
        /// 盘重(2#-下)
        /// </summary>
        public decimal? m1_2nd
        {
            get { return _m1_2nd; }
            set { _m1_2nd = value;
            }
        }
        /// <summary>
        /// 盘和原料(2#-下)
        /// </summary>
        public decimal? m2_2nd
        {
            get { return _m2_2nd; }
            set { _m2_2nd = value;
            }
        }
        /// <summary>
        /// 盘和干料(2#-下)
        /// </summary>
        public decimal? m3_2nd
        {
            get { return _m3_2nd; }
            set { _m3_2nd = value;
            }
        }
        /// <summary>
        /// 含水量(2#-下)
        /// </summary>
        public decimal? w2nd
        {
            get { return _w2nd; }
            set { _w2nd = value;
            }
        }
        /// <summary>
        /// 平均(两盘含水量误差小于1%)
        /// </summary>
        public decimal? wAvg
        {
            get { return _wavg; }
            set { _wavg = value;
            }
        }
        /// <summary>
        /// 序号
        /// </summary>
        public int? PTestSerial
        {
            // The P-prefixed accessors share the plain ones' backing fields; each setter writes
            // the field first and then calls OnValueChangedCals with its own property name, so the
            // handler already sees the new value.
            get { return _testserial; }
            set { _testserial = value;
            OnValueChangedCals("PTestSerial");
            }
        }
        /// <summary>
        /// 土重
        /// </summary>
        public decimal? PSoilDepth
        {
            get { return _soildepth; }
            set { _soildepth = value;
            // The override has no branch for this name, so only the base handler reacts to it.
            OnValueChangedCals("PSoilDepth");
            }
        }
        /// <summary>
        /// 铝盆号（1#-上）
        /// </summary>
        public string PBox1st
        {
            get { return _box1st; }
            set { _box1st = value;
            OnValueChangedCals("PBox1st");
            }
        }
        /// <summary>
        /// 盘重(1#-上)
        /// </summary>
        public decimal? Pm1_1st
        {
            get { return _m1_1st; }
            set { _m1_1st = value;
            // A change to any of the three pan-1 masses (Pm1_1st, Pm2_1st, Pm3_1st) recomputes
            // Pw1st and PwAvg.
            OnValueChangedCals("Pm1_1st");
            }
        }
        /// <summary>
        /// 盘和原料(1#-上)
        /// </summary>
        public decimal? Pm2_1st
        {
            get { return _m2_1st; }
            set { _m2_1st = value;
            OnValueChangedCals("Pm2_1st");
            }
        }
        /// <summary>
        /// 盘和干料(1#-上)
        /// </summary>
        public decimal? Pm3_1st
        {
            get { return _m3_1st; }
            set { _m3_1st = value;
            OnValueChangedCals("Pm3_1st");
            }
        }
        /// <summary>
        /// 含水量(1#-上)
        /// </summary>
        public decimal? Pw1st
        {
            get { return _w1st; }
            set { _w1st = value;
            // OnValueChangedCals itself assigns Pw1st, so this call re-enters the handler; "Pw1st"
            // matches neither mass branch, so the re-entry stops at the base handler and cannot
            // loop.
            OnValueChangedCals("Pw1st");
            }
        }
        /// <summary>
        /// 铝盆号（2#-下）
        /// </summary>
        public string PBox2nd
        {
            get { return _box2nd; }
            set { _box2nd = value;
            OnValueChangedCals("PBox2nd");
            }
        }
        /// <summary>
        /// 盘重(2#-下)
        /// </summary>
        public decimal? Pm1_2nd
        {
            get { return _m1_2nd; }
            set { _m1_2nd = value;
            // The three pan-2 masses feed Pw2nd in the same way that pan 1's masses feed Pw1st.
            OnValueChangedCals("Pm1_2nd");
            }
        }
        /// <summary>
        /// 盘和原料(2#-下)
        /// </summary>
        public decimal? Pm2_2nd
        {
            get { return _m2_2nd; }
            set { _m2_2nd = value;
            OnValueChangedCals("Pm2_2nd");
            }
        }
        /// <summary>
        /// 盘和干料(2#-下)
        /// </summary>
        public decimal? Pm3_2nd
        {
            get { return _m3_2nd; }
            set { _m3_2nd = value;
            OnValueChangedCals("Pm3_2nd");
            }
        }
        /// <summary>
        /// 含水量(2#-下)
        /// </summary>
        public decimal? Pw2nd
        {
            get { return _w2nd; }
            set { _w2nd = value;
            OnValueChangedCals("Pw2nd");
            }
        }
        /// <summary>
        /// 平均(两盘含水量误差小于1%)
        /// </summary>
        public decimal? PwAvg
        {
            get { return _wavg; }
            set { _wavg = value;
            // Assigned by both mass branches; the re-entrant call with "PwAvg" only reaches the
            // base handler.
            OnValueChangedCals("PwAvg");
            }
        }
        #endregion
        #region Method
        /// <summary>
        /// The base handler runs first, then the derived values are rebuilt from all current masses
        /// of the affected pan. Names other than the six masses, including the computed properties
        /// this method assigns, fall through both branches. This keeps the nested calls from
        /// recursing.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (propertyName == "Pm1_1st" || propertyName == "Pm2_1st" || propertyName == "Pm3_1st")
            {
                // All three masses must be present, and m3 minus m1 must be non-zero because it is
                // Getw's divisor, and decimal division by zero throws DivideByZeroException.
                // Example: m1 = 20, m2 = 70, m3 = 60 gives (70 - 60) / (60 - 20) * 100 = 25, which
                // is then rounded with precision 1.
                if (Pm1_1st != null && Pm2_1st != null && Pm3_1st != null && (Pm3_1st - Pm1_1st) != 0)
                {
                    Pw1st = Utlity.DataConvert.RoundNumeric(Getw(Pm1_1st.Value, Pm2_1st.Value, Pm3_1st.Value), 1);
                }
                else
                {
                    // A missing mass, or m3 equal to m1, clears the content so no value from
                    // earlier masses is left behind.
                    Pw1st = null;
                }
                // The average is refreshed even when Pw1st was just cleared; it then falls back to
                // Pw2nd alone, or to null.
                PwAvg = GetAvg(Pw1st, Pw2nd, 1);
            }
            if (propertyName == "Pm1_2nd" || propertyName == "Pm2_2nd" || propertyName == "Pm3_2nd")
            {
                if (Pm1_2nd != null && Pm2_2nd != null && Pm3_2nd != null && (Pm3_2nd - Pm1_2nd) != 0)
                {
                    // Same formula and zero-divisor guard as pan 1, applied to the pan-2 masses.
                    Pw2nd = Utlity.DataConvert.RoundNumeric(Getw(Pm1_2nd.Value, Pm2_2nd.Value, Pm3_2nd.Value), 1);
                }
                else
                {
                    Pw2nd = null;
                }
                // Both branches pass both pans to GetAvg, so the order in which the pans are
                // filled does not change the average.
                PwAvg = GetAvg(Pw1st, Pw2nd, 1);
            }
        }
        /// <summary>
        /// 获取两数之平均值
        /// </summary>
        /// <param name="exp1"></param>
        /// <param name="exp2"></param>
        /// <returns></returns>
        private decimal? GetAvg(decimal? exp1, decimal? exp2, int len)
        {
            // Starts as null, and stays null when both inputs are null.
            decimal? result = null;
            if (exp1 != null && exp2 != null)
            {
                // Both present: the mean, rounded through RoundNumeric with len. Example: 24.6 and
                // 25.3 give (24.6 + 25.3) / 2 = 24.95 before rounding.
                result = Utlity.DataConvert.RoundNumeric((exp1.Value + exp2.Value) / 2, len);
            }
            else if (exp1 == null && exp2 != null)
            {
                // Only one present: that value is returned on its own (not halved), passed through
                // the same rounding.
                result = Utlity.DataConvert.RoundNumeric(exp2.Value, len);
            }
            else if (exp1 != null && exp2 == null)
            {
                result = Utlity.DataConvert.RoundNumeric(exp1.Value, len);
            }
            return result;
        }

        /// <summary>
        /// Returns a percentage from pan mass (arg1), pan plus wet material (arg2) and pan plus dry
        /// material (arg3), computed as (arg2 - arg3) / (arg3 - arg1) * 100. It makes no checks of
        /// its own; the callers guard arg3 - arg1 against zero.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> Getw = (arg1, arg2, arg3) =>
        {
            return ((arg2 - arg3) / (arg3 - arg1) * 100);
        };

        /// <summary>
        /// Returns false as soon as any listed value is non-null or either pan label is non-empty,
        /// and true otherwise. Computed values count too, so a row that holds only a water content
        /// is not empty. PTestSerial is not examined, so a row that holds only a serial still
        /// reports true.
        /// </summary>
        public bool CheckIsNull()
        {
            if ((!string.IsNullOrEmpty(this.PBox1st)) || this.PSoilDepth != null || this.Pm1_1st != null || this.Pm2_1st != null || this.Pm3_1st != null ||
                this.Pw1st != null || (!string.IsNullOrEmpty(this.PBox2nd)) || this.Pm1_2nd != null || this.Pm2_2nd != null || this.Pm3_2nd != null ||
                this.Pw2nd != null || this.PwAvg != null)
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
