/*
 * Holds one sand-replacement density test row and keeps its computed values up to date. Every
 * property setter stores its value and then calls OnValueChangedCals with the property's name,
 * which recomputes whatever depends on that input. Computed values are also assigned through their
 * setters, so one edit cascades down a chain: box masses give a moisture content, and the two
 * moisture contents give their average; sand masses give wet density; wet density and average
 * moisture give dry density; dry density and maximum dry density give compaction. A missing input
 * or a zero divisor sets the affected value to null, and that null flows down the same chain.
 */
using System;
using Utlity;


namespace Entry.TestBase.Test14
{
    /// <summary>
    /// 灌砂法灌砂法灌砂法含水率含水率含水率
    /// </summary>
    [Serializable]
    public class Test140202DetailEntry : BaseEntry
    {

        #region Fields
        #region Fields
        /// <summary>
        /// 试验方式
        /// </summary>
        private bool _testmethod=false;

        /// <summary>
        /// 砂单位体积质量(kg/m3)
        /// </summary>
        private decimal? _dstdsand;

        /// <summary>
        /// 锥形体中的砂质量约(g)
        /// </summary>
        private decimal? _mconesand;

        /// <summary>
        /// 最大干密度
        /// </summary>
        private decimal? _dmaxdry;

        /// <summary>
        /// 次数(第几次试验)
        /// </summary>
        private int? _testserial;

        /// <summary>
        /// 桩号
        /// </summary>
        private string _stake;

        /// <summary>
        /// 中线、左右位置
        /// </summary>
        private string _position;
        
        /// <summary>
        /// 量砂筒、灌砂简和中的质量
        /// </summary>
        private decimal? _mtotal;

        /// <summary>
        /// 量砂筒、灌砂简和中注满砂容器的质量
        /// </summary>
        private decimal? _mtotalboard;

        /// <summary>
        /// 剩余砂的质量(g)
        /// </summary>
        private decimal? _mtotalrsdl;

        /// <summary>
        /// 试坑中取出的砂的质量(g)
        /// </summary>
        private decimal? _mmtrl;
        
        /// <summary>
        /// 试坑材料的湿密度(g/m3)
        /// </summary>
        private decimal? _dwet;

        /// <summary>
        /// 1
        /// </summary>
        private string _box1st;

        /// <summary>
        /// 盒
        /// </summary>
        private decimal? _m1_1st;

        /// <summary>
        /// 盒+湿土
        /// </summary>
        private decimal? _m2_1st;

        /// <summary>
        /// 盒+干土
        /// </summary>
        private decimal? _m3_1st;

        /// <summary>
        /// 含水率1
        /// </summary>
        private decimal? _w1st;

        /// <summary>
        /// 2
        /// </summary>
        private string _box2nd;

        /// <summary>
        /// 盒
        /// </summary>
        private decimal? _m1_2nd;

        /// <summary>
        /// 盒+湿土
        /// </summary>
        private decimal? _m2_2nd;

        /// <summary>
        /// 盒+干土
        /// </summary>
        private decimal? _m3_2nd;

        /// <summary>
        /// 含水率2
        /// </summary>
        private decimal? _w2nd;

        /// <summary>
        /// 平均含水率
        /// </summary>
        private decimal? _wavg;

        /// <summary>
        /// 试坑材料的干密度(g/cm3)
        /// </summary>
        private decimal? _ddry;

        /// <summary>
        /// 压实度(%)
        /// </summary>
        private decimal? _comp;
        #endregion Fields
        #region Properties
        /// <summary>
        /// 试验方式
        /// </summary>
        public bool TestMethod
        {
            get { return _testmethod; }
            // False selects the pit-volume divisor that subtracts mTotalBoard, and true selects
            // the one that subtracts mConeSand. Toggling it recomputes dWet with the other formula
            // at once.
            set { _testmethod = value; OnValueChangedCals("TestMethod"); }
        }

        /// <summary>
        /// 砂单位体积质量(kg/m3)
        /// </summary>
        public decimal? dStdSand
        {
            get { return _dstdsand; }
            // Multiplier in both dWet formulas, so a change recomputes dWet whichever TestMethod
            // is set.
            set { _dstdsand = value; OnValueChangedCals("dStdSand"); }
        }

        /// <summary>
        /// 锥形体中的砂质量约(g)
        /// </summary>
        public decimal? mConeSand
        {
            get { return _mconesand; }
            // Read only when TestMethod is true. With TestMethod false, a null here does not block
            // dWet.
            set { _mconesand = value; OnValueChangedCals("mConeSand"); }
        }

        /// <summary>
        /// 最大干密度
        /// </summary>
        public decimal? dMaxDry
        {
            get { return _dmaxdry; }
            // Divisor of Comp, so a null or zero value makes Comp null. A change recomputes Comp
            // from the stored dDry.
            set { _dmaxdry = value; OnValueChangedCals("dMaxDry"); }
        }

        /// <summary>
        /// 次数(第几次试验)
        /// </summary>
        public int? TestSerial
        {
            get { return _testserial; }
            // Only the base hook sees this notification. No calculation in this class reads
            // TestSerial, Stake or Position.
            set { _testserial = value; OnValueChangedCals("TestSerial"); }
        }

        /// <summary>
        /// 桩号
        /// </summary>
        public string Stake
        {
            get { return _stake; }
            set { _stake = value; OnValueChangedCals("Stake"); }
        }

        /// <summary>
        /// 中线、左右位置
        /// </summary>
        public string Position
        {
            get { return _position; }
            set { _position = value; OnValueChangedCals("Position"); }
        }
 
        /// <summary>
        /// 量砂筒、灌砂简和中的质量
        /// </summary>
        public decimal? mTotal
        {
            get { return _mtotal; }
            set { _mtotal = value; OnValueChangedCals("mTotal"); }
        }

        /// <summary>
        /// 量砂筒、灌砂简和中注满砂容器的质量
        /// </summary>
        public decimal? mTotalBoard
        {
            get { return _mtotalboard; }
            // Subtracted only in the TestMethod false formula. With TestMethod true, a null here
            // does not block dWet.
            set { _mtotalboard = value; OnValueChangedCals("mTotalBoard"); }
        }

        /// <summary>
        /// 剩余砂的质量(g)
        /// </summary>
        public decimal? mTotalRsdl
        {
            get { return _mtotalrsdl; }
            // Subtracted in both pit-volume divisors.
            set { _mtotalrsdl = value; OnValueChangedCals("mTotalRsdl"); }
        }

        /// <summary>
        /// 试坑中取出的砂的质量(g)
        /// </summary>
        public decimal? mMtrl
        {
            get { return _mmtrl; }
            set { _mmtrl = value; OnValueChangedCals("mMtrl"); }
        }
 
        /// <summary>
        /// 试坑材料的湿密度(g/m3)
        /// </summary>
        public decimal? dWet
        {
            get { return _dwet; }
            // A computed or hand-entered value lands here, and either way the dWet branch then
            // recomputes dDry and, through it, Comp.
            set { _dwet = value; OnValueChangedCals("dWet"); }
        }

        /// <summary>
        /// 1
        /// </summary>
        public string Box1st
        {
            get { return _box1st; }
            set { _box1st = value; OnValueChangedCals("Box1st"); }
        }

        /// <summary>
        /// 盒
        /// </summary>
        public decimal? m1_1st
        {
            get { return _m1_1st; }
            set { _m1_1st = value; OnValueChangedCals("m1_1st"); }
        }

        /// <summary>
        /// 盒+湿土
        /// </summary>
        public decimal? m2_1st
        {
            get { return _m2_1st; }
            set { _m2_1st = value; OnValueChangedCals("m2_1st"); }
        }

        /// <summary>
        /// 盒+干土
        /// </summary>
        public decimal? m3_1st
        {
            get { return _m3_1st; }
            set { _m3_1st = value; OnValueChangedCals("m3_1st"); }
        }

        /// <summary>
        /// 含水率1
        /// </summary>
        public decimal? w1st
        {
            get { return _w1st; }
            // Normally assigned by the first-specimen mass branch. A direct assignment notifies
            // under the name w1st, which no branch handles, so wAvg stays as it was until one of
            // m1_1st, m2_1st or m3_1st changes.
            set { _w1st = value; OnValueChangedCals("w1st"); }
        }

        /// <summary>
        /// 2
        /// </summary>
        public string Box2nd
        {
            get { return _box2nd; }
            set { _box2nd = value; OnValueChangedCals("Box2nd"); }
        }

        /// <summary>
        /// 盒
        /// </summary>
        public decimal? m1_2nd
        {
            get { return _m1_2nd; }
            set { _m1_2nd = value; OnValueChangedCals("m1_2nd"); }
        }

        /// <summary>
        /// 盒+湿土
        /// </summary>
        public decimal? m2_2nd
        {
            get { return _m2_2nd; }
            set { _m2_2nd = value; OnValueChangedCals("m2_2nd"); }
        }

        /// <summary>
        /// 盒+干土
        /// </summary>
        public decimal? m3_2nd
        {
            get { return _m3_2nd; }
            set { _m3_2nd = value; OnValueChangedCals("m3_2nd"); }
        }

        /// <summary>
        /// 含水率2
        /// </summary>
        public decimal? w2nd
        {
            get { return _w2nd; }
            // Same rule as w1st: only a change to m1_2nd, m2_2nd or m3_2nd refreshes wAvg.
            set { _w2nd = value; OnValueChangedCals("w2nd"); }
        }

        /// <summary>
        /// 平均含水率
        /// </summary>
        public decimal? wAvg
        {
            get { return _wavg; }
            // Assigning this reaches the wAvg branch, which recomputes dDry and then Comp.
            set { _wavg = value; OnValueChangedCals("wAvg"); }
        }
        
        /// <summary>
        /// 试坑材料的干密度(g/cm3)
        /// </summary>
        public decimal? dDry
        {
            get { return _ddry; }
            // Assigning this reaches the dDry branch, which recomputes Comp.
            set { _ddry = value; OnValueChangedCals("dDry"); }
        }

        /// <summary>
        /// 压实度(%)
        /// </summary>
        public decimal? Comp
        {
            get { return _comp; }
            set { _comp = value; OnValueChangedCals("Comp"); }
        }
        #endregion Properties
        #endregion Fields

        /// <summary>
        /// Called by every setter with that property's name. Each if block matches a group of input
        /// names and reassigns a computed property. That assignment calls this method again with
        /// the computed property's name, so later blocks run in nested calls rather than falling
        /// through.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            // The base hook runs first, before any value is recomputed for this name.
            base.OnValueChangedCals(propertyName);
            if (propertyName == "m1_1st" || propertyName == "m2_1st" || propertyName == "m3_1st")
            {
                // The divisor is m3 - m1, the dry soil mass (盒+干土 minus 盒). If they are equal the
                // result is null, and so is any missing mass.
                if (m1_1st != null && m2_1st != null && m3_1st != null && (m3_1st - m1_1st) != 0)
                {
                    // Moisture as a percentage, rounded to one place. For example box 20, wet 70,
                    // dry 60 gives (70 - 60) / (60 - 20) * 100 = 25.0.
                    w1st = Utlity.DataConvert.RoundNumeric((decimal)((m2_1st - m3_1st) / (m3_1st - m1_1st)) * 100, 1);
                }
                else
                {
                    // Clearing also runs through the setter, and wAvg below then falls back to the
                    // second reading alone.
                    w1st = null;
                }

                // Runs after w1st is settled, so the average pairs the new first reading with the
                // stored second reading.
                wAvg = GetAvg(w1st, w2nd, 1);
            }
            if (propertyName == "m1_2nd" || propertyName == "m2_2nd" || propertyName == "m3_2nd")
            {
                // Same rule as the first specimen: any missing mass, or equal dry and box masses,
                // gives null.
                if (m1_2nd != null && m2_2nd != null && m3_2nd != null && (m3_2nd - m1_2nd) != 0)
                {
                    // Percentage rounded to one place. For example, box 15, wet 65 and dry 55 give
                    // (65 - 55) / (55 - 15) * 100 = 25.0.
                    w2nd = Utlity.DataConvert.RoundNumeric((decimal)((m2_2nd - m3_2nd) / (m3_2nd - m1_2nd)) * 100, 1);
                }
                else
                {
                    w2nd = null;
                }
                wAvg = GetAvg(w1st, w2nd, 1);
            }

            // Each name here feeds one of the two wet-density formulas, so any change re-evaluates
            // dWet.
            if (propertyName == "TestMethod" || propertyName == "mMtrl" || propertyName == "dStdSand" || propertyName == "mTotal"||propertyName == "mTotalBoard" || propertyName == "mTotalRsdl" || propertyName == "mConeSand")
            {
                if (TestMethod == false)
                {
                    // mConeSand is not required on this path. For example, mMtrl 3000, dStdSand
                    // 1.50, mTotal 6000, mTotalBoard 800 and mTotalRsdl 2200 give 3000 * 1.50 /
                    // 3000 = 1.50.
                    if (mMtrl != null && dStdSand != null && mTotal != null && mTotalBoard != null && mTotalRsdl != null && (mTotal - mTotalBoard - mTotalRsdl) != 0)
                    {
                        dWet = Utlity.DataConvert.RoundNumeric((decimal)(mMtrl * dStdSand / (mTotal - mTotalBoard - mTotalRsdl)), 2);
                    } 
                    else
                    {
                        dWet = null;
                    }
                }
                else
                {
                    // mTotalBoard is not required on this path. For example, mMtrl 3000, dStdSand
                    // 1.50, mTotal 6000, mTotalRsdl 2400 and mConeSand 600 give 3000 * 1.50 / 3000
                    // = 1.50.
                    if (mMtrl != null && dStdSand != null && mTotal != null && mTotalRsdl != null && mConeSand != null && (mTotal - mTotalRsdl - mConeSand) != 0)
                    {
                        dWet = Utlity.DataConvert.RoundNumeric((decimal)(mMtrl * dStdSand / (mTotal - mTotalRsdl - mConeSand)), 2);
                    }
                    else
                    {
                        dWet = null;
                    }
                }
                
            }

            if (propertyName == "dWet" || propertyName == "wAvg")
            {
                // The divisor is zero only when wAvg is -100, and that case yields null.
                if (dWet != null && wAvg != null && ((decimal)0.01 * wAvg + 1)!=0)
                {
                    // Wet density over (1 + moisture/100), rounded to two places. For example,
                    // dWet 2.20 and wAvg 10.0 give 2.20 / 1.10 = 2.00.
                    dDry = Utlity.DataConvert.RoundNumeric((decimal)(dWet / ((decimal)0.01 * (decimal)wAvg + 1)), 2);
                }
                else
                {
                    dDry = null;
                }
            }

            if (propertyName == "dDry" || propertyName == "dMaxDry")
            {
                if (dDry != null && dMaxDry != null && dMaxDry != 0)
                {
                    // Percentage of maximum dry density, rounded to one place. For example, dDry
                    // 2.00 and dMaxDry 2.10 give 200 / 2.10 = 95.238, shown as 95.2.
                    Comp = Utlity.DataConvert.RoundNumeric((decimal)(dDry * 100) / (decimal)dMaxDry, 1);
                }
                else
                {
                    Comp = null;
                }
            }
        }


        /// <summary>
        /// Combines two optional readings, each rounded to len places. Both present gives their
        /// mean, one present gives that value alone, and neither gives null. For example, 12.3 and
        /// 12.5 average to 12.4.
        /// </summary>
        private decimal? GetAvg(decimal? exp1, decimal? exp2, int len)
        {
            decimal? tmp;
            tmp = null;
            if (exp1.HasValue && exp2.HasValue)
            {
                tmp = Utlity.DataConvert.RoundNumeric(((decimal)exp1 + (decimal)exp2) / 2, len);
            }
            else if (exp1.HasValue == false && exp2.HasValue)
            {
                tmp = Utlity.DataConvert.RoundNumeric((decimal)exp2, len);
            }
            else if (exp1.HasValue && exp2.HasValue == false)
            {
                tmp = Utlity.DataConvert.RoundNumeric((decimal)exp1, len);
            }
            return tmp;
        }

        /// <summary>
        /// Reports whether a row holds none of the entered or computed data listed. TestMethod,
        /// dStdSand, mConeSand, dMaxDry and TestSerial are not consulted, so a row with only those
        /// filled still counts as empty.
        /// </summary>
        public bool CheckIsNull()
        {
            if (string.IsNullOrEmpty(Stake) && string.IsNullOrEmpty(Position) && mTotal == null && mTotalBoard == null && mTotalRsdl == null &&
                mMtrl == null && dWet == null && string.IsNullOrEmpty(Box1st) && m1_1st == null && m2_1st == null && m3_1st == null && w1st == null &&
                string.IsNullOrEmpty(Box2nd) && m1_2nd == null && m2_2nd == null && m3_2nd == null && w2nd == null && wAvg == null && dWet == null && dDry == null && Comp==null)
            {
                return true;
            }
            return false;
        }
    }
}
