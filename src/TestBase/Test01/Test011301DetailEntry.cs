/*
 * Holds one row of a two-trial moisture test, where each trial records three masses and setting
 * any of them recomputes that trial's derived masses and percentage. The m1, m2 and m3 setters
 * call OnValueChanged with 0 for the first trial or 1 for the second. OnValueChanged rewrites the
 * derived properties through plain setters, so those writes trigger no further recalculation. It
 * then checks the two percentages against a tolerance that depends on their mean and passes the
 * result to the OverProof callback, if one is assigned. wAvg is filled only when the pair passes.
 * CheckIsNull reports whether no mass has been entered at all.
 */
using System;
using System.Collections.Generic;
using Utlity;
using Test.Model;

namespace Entry.TestBase.Test01
{
    /// <summary>
    /// 表01-13-01 含水率试验
    /// </summary>
    [Serializable]
    public class Test011301DetailEntry : BaseEntry
    {
        /// <summary>
        /// Receives JudgeOut's result after every recalculation. It gets false when the two
        /// percentages differ by more than the allowed limit, and true otherwise, including while
        /// either trial is incomplete. NonSerialized keeps the callback target out of the
        /// serialized row.
        /// </summary>
        [NonSerialized]
        public SetOverProofInfo OverProof;

        #region 字段Field
        private Int32? _testserial;
        private String _box1st;
        /// <summary>
        /// OnValueChanged derives mWater1st as m2 minus m3 and mSoil1st as m3 minus m1, both
        /// rounded to 2 places; the second trial uses the same formulas on its own fields.
        /// </summary>
        private Decimal? _m1_1st, _m2_1st, _m3_1st;
        private Decimal? _mwater1st;
        private Decimal? _msoil1st;
        /// <summary>
        /// Trial-one percentage: mWater1st × 100 / mSoil1st, rounded to 1 place. It is null while
        /// any needed mass is missing or while mSoil1st is zero.
        /// </summary>
        private Decimal? _w1st;

        private String _box2nd;
        private Decimal? _m1_2nd, _m2_2nd, _m3_2nd;
        private Decimal? _mwater2nd;
        private Decimal? _msoil2nd;
        private Decimal? _w2nd;

        /// <summary>
        /// Pair result, rounded to 1 place. It is set only while JudgeOut passes and is null
        /// otherwise.
        /// </summary>
        private Decimal? _wavg;

        #endregion
        #region 属性Property
        public Int32? TestSerial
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

        public String Box1st
        {
            get
            {
                return _box1st;
            }
            set
            {
                _box1st = value;
            }
        }

        public Decimal? m1_1st
        {
            get
            {
                return _m1_1st;
            }
            set
            {
                _m1_1st = value;
                // Passing 0 rebuilds only the first-trial values, but the tolerance check that
                // follows still reads the current w2nd.
                OnValueChanged(0);
            }
        }

        public Decimal? m2_1st
        {
            get
            {
                return _m2_1st;
            }
            set
            {
                _m2_1st = value;
                OnValueChanged(0);
            }
        }

        public Decimal? m3_1st
        {
            get
            {
                return _m3_1st;
            }
            set
            {
                _m3_1st = value;
                OnValueChanged(0);
            }
        }

        /// <summary>
        /// This is a derived value and its setter does not recalculate anything, so a direct
        /// assignment is overwritten at the next first-trial mass change.
        /// </summary>
        public Decimal? mWater1st
        {
            get
            {
                return _mwater1st;
            }
            set
            {
                _mwater1st = value;
            }
        }

        public Decimal? mSoil1st
        {
            get
            {
                return _msoil1st;
            }
            set
            {
                _msoil1st = value;
            }
        }

        public Decimal? w1st
        {
            get
            {
                return _w1st;
            }
            set
            {
                _w1st = value;
            }
        }

        public String Box2nd
        {
            get
            {
                return _box2nd;
            }
            set
            {
                _box2nd = value;
            }
        }

        public Decimal? m1_2nd
        {
            get
            {
                return _m1_2nd;
            }
            set
            {
                _m1_2nd = value;
                OnValueChanged(1);
            }
        }

        public Decimal? m2_2nd
        {
            get
            {
                return _m2_2nd;
            }
            set
            {
                _m2_2nd = value;
                OnValueChanged(1);
            }
        }

        public Decimal? m3_2nd
        {
            get
            {
                return _m3_2nd;
            }
            set
            {
                _m3_2nd = value;
                OnValueChanged(1);
            }
        }

        public Decimal? mWater2nd
        {
            get
            {
                return _mwater2nd;
            }
            set
            {
                _mwater2nd = value;
            }
        }

        public Decimal? mSoil2nd
        {
            get
            {
                return _msoil2nd;
            }
            set
            {
                _msoil2nd = value;
            }
        }

        public Decimal? w2nd
        {
            get
            {
                return _w2nd;
            }
            set
            {
                _w2nd = value;
            }
        }

        public Decimal? wAvg
        {
            get
            {
                return _wavg;
            }
            set
            {
                _wavg = value;
            }
        } 
        #endregion
        #region 方法Function
        /// <summary>
        /// Recomputes one trial's derived values, then the pair check and the average. Example for
        /// trial 0: m1 = 20.00, m2 = 50.00 and m3 = 45.00 give mWater1st = 5.00, mSoil1st = 25.00
        /// and w1st = 500 / 25 = 20.0.
        /// </summary>
        void OnValueChanged(int ser)
        {
            Boolean bFlag;
            Decimal? result;
            switch (ser)
            {
                case 0:
                    if (m2_1st!=null && m3_1st!=null)
                    {
                        mWater1st = DataConvert.RoundNumeric((m2_1st.Value - m3_1st.Value), 2) ;
                    }
                    else
                    {
                        mWater1st = null;
                    }
                    if (m1_1st != null && m3_1st != null)
                    {
                        mSoil1st = DataConvert.RoundNumeric((m3_1st.Value - m1_1st.Value), 2);
                    }
                    else
                    {
                        mSoil1st = null;
                    }

                    // The zero test on mSoil1st avoids a division by zero when m3 equals m1.
                    if (mSoil1st != null && mWater1st != null && mSoil1st != 0)
                    {
                        w1st = DataConvert.RoundNumeric((mWater1st.Value * 100) / mSoil1st.Value, 1);
                    }
                    else
                    {
                        w1st = null;
                    }

                    break;
                case 1:
                    if (m2_2nd != null && m3_2nd != null)
                    {
                        mWater2nd = DataConvert.RoundNumeric((m2_2nd.Value - m3_2nd.Value), 2);
                    }
                    else
                    {
                        mWater2nd = null;
                    }
                    if (m1_2nd != null && m3_2nd != null)
                    {
                        mSoil2nd = DataConvert.RoundNumeric((m3_2nd.Value - m1_2nd.Value), 2);
                    }
                    else
                    {
                        mSoil2nd = null; ;
                    }

                    if (mSoil2nd != null && mWater2nd != null && mSoil2nd != 0)
                    {
                        w2nd = DataConvert.RoundNumeric((mWater2nd.Value * 100) / mSoil2nd.Value, 1);
                    }
                    else
                    {
                        w2nd = null;
                    }

                    break;
            }

            // The check runs whichever trial changed, because it always needs both percentages. If
            // either percentage is null, JudgeOut returns true.
            bFlag = JudgeOut(w1st, w2nd);
            if (OverProof != null)
            {
                OverProof(bFlag);
            }

            if (bFlag)
            {
                // The average comes from TestCalculate.GetAve over both percentages and is rounded
                // to 1 place. A null result leaves wAvg null.
                result = TestCalculate.GetAve(new List<decimal?> { w1st, w2nd });
                if (result == null)
                {
                    wAvg = null;
                }
                else
                {
                    wAvg = DataConvert.RoundNumeric( result.Value,1);
                }
            }
            else
            {
                wAvg = null;
            }

        }

        /// <summary>
        /// Returns false when the absolute difference exceeds a limit chosen from the mean: 0.3
        /// below 5, 1 from 5 up to 40, and 2 from 40 upward. Otherwise, or if either value is null,
        /// it returns true. Example: 4.0 and 4.5 have mean 4.25 and differ by 0.5 &gt; 0.3, so
        /// false; 45.0 and 46.5 differ by 1.5 ≤ 2, so true.
        /// </summary>
        Boolean JudgeOut(Decimal? w1, Decimal? w2)
        {
            //-	两次质量含水率的平行差值不大于0.3%(当W小于5%时)，不大于1%(当W为等于或大于5%而小于40%时)，不大于2%(当W等于或大于40%时)
          
            if (w1 != null && w2 != null)
            {
                Decimal w1_decmial = w1.Value;
                Decimal w2_decmial = w2.Value;
                // The band is picked from the mean, not from either trial alone, so a pair
                // straddling 5 is judged by a single limit.
                Decimal wAvg = (w1_decmial + w2_decmial) / 2;
                if (wAvg < 5)
                {
                    if (Math.Abs(w1_decmial-w2_decmial)>0.3m)
                    {
                        return false;
                    }
                }
                if (wAvg >= 5 && wAvg < 40)
                {
                    if (Math.Abs(w1_decmial - w2_decmial) >1)
                    {
                        return false;
                    }
                }
                if (wAvg >= 40)
                {
                    if (Math.Abs(w1_decmial - w2_decmial) > 2)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 判断各项质量是否都为空
        /// </summary>
        /// <returns></returns>
        public Boolean CheckIsNull()
        {
            // Only the six entered masses are checked. Derived fields are ignored, so a row
            // holding just mWater or w values still counts as empty.
            if (m1_1st==null && m1_2nd==null && m2_1st==null &&
                m2_2nd == null && m3_1st == null && m3_2nd == null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion
        /// <summary>
        /// Signature of the OverProof callback; its argument is the result of JudgeOut.
        /// </summary>
        public delegate void SetOverProofInfo(Boolean over);
        
        private Int32 _upload = 0;
        private Int32 _download = 0;
    }
}
