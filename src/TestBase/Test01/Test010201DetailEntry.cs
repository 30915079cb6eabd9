/*
 * One group's row for a two-trial test that records two cone penetration depths and two
 * moisture-content measurements, together with the values derived from them. Each measurement has
 * a plain property (h1, m1_1st, and so on) and a P-prefixed twin marked IgnoreProperty that shares
 * the same backing field but also raises OnPropertyChanged. OnValueChangedCals receives a changed
 * property name, recomputes the dependent P values, and writes any out-of-tolerance message into
 * OverProofInfo. Setting OverProofInfo calls straight back into OnValueChangedCals, which forwards
 * the message through SetMsg. The arithmetic lives in public static Func fields, which can be
 * called or replaced from outside.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test01
{
    /// <summary>
    /// 无需保存到数据库的数据用于界面展示
    /// </summary>
    [Serializable]
    public class Test010201DetailEntry : TestGroupDetail
    {
        /// <summary>
        /// GroupSerial is nullable, so a row that has not yet been placed in a group reads null.
        /// </summary>
        private int? _groupserial;
        private decimal? _h1;
        private decimal? _h2;
        private decimal? _havg;
        private string _box1st;
        private decimal? _m1_1st;
        private decimal? _m2_1st;
        private decimal? _m3_1st;
        private decimal? _mwater1st;
        private decimal? _msoil1st;
        //第一次含水率
        private decimal? _w1st;
        private string _box2nd;
        private decimal? _m1_2nd;
        private decimal? _m2_2nd;
        private decimal? _m3_2nd;
        private decimal? _mwater2nd;
        private decimal? _msoil2nd;
        //第二次含水率
        private decimal? _w2nd;
        private decimal? _wavg;

        /// <summary>
        /// Stored in OverProofInfo by AutoWAvg when IsOverDiff reports that the two moisture
        /// results are too far apart.
        /// </summary>
        private const String WAvgMessage = "两个含水率的平行差值超限，请重新试验！";

        /// <summary>
        /// Stored in OverProofInfo by AutoHAvg when the two depths differ by more than 0.5.
        /// </summary>
        private const String HOverDiffMessage = "入土深度允许平行误差为0.5mm！";

        /// <summary>
        /// 组序号
        /// </summary>
        public Int32? GroupSerial
        {
            get { return _groupserial; }
            set { _groupserial = value; }
        }
        /// <summary>
        /// h1 and Ph1 read and write the same _h1 field, but only Ph1 raises a change notification,
        /// so assigning h1 directly bypasses the notification and the recalculation it would lead
        /// to.
        /// </summary>
        public decimal? h1
        {
            get { return _h1; }
            set { _h1 = value; }
        }
        public decimal? h2
        {
            get { return _h2; }
            set { _h2 = value; }
        }
        public decimal? hAvg
        {
            get { return _havg; }
            set { _havg = value; }
        }
        public String Box1st
        {
            get { return _box1st; }
            set { _box1st = value; }
        }
        public decimal? m1_1st
        {
            get { return _m1_1st; }
            set { _m1_1st = value; }
        }
        public decimal? m2_1st
        {
            get { return _m2_1st; }
            set { _m2_1st = value; }
        }
        public decimal? m3_1st
        {
            get { return _m3_1st; }
            set { _m3_1st = value; }
        }
        public decimal? mWater1st
        {
            get { return _mwater1st; }
            set { _mwater1st = value; }
        }
        public decimal? mSoil1st
        {
            get { return _msoil1st; }
            set { _msoil1st = value; }
        }
        public decimal? w1st
        {
            get { return _w1st; }
            set { _w1st = value; }
        }
        public String Box2nd
        {
            get { return _box2nd; }
            set { _box2nd = value; }
        }
        public decimal? m1_2nd
        {
            get { return _m1_2nd; }
            set { _m1_2nd = value; }
        }
        public decimal? m2_2nd
        {
            get { return _m2_2nd; }
            set { _m2_2nd = value; }
        }
        public decimal? m3_2nd
        {
            get { return _m3_2nd; }
            set { _m3_2nd = value; }
        }
        public decimal? mWater2nd
        {
            get { return _mwater2nd; }
            set { _mwater2nd = value; }
        }
        public decimal? mSoil2nd
        {
            get { return _msoil2nd; }
            set { _msoil2nd = value; }
        }
        public decimal? w2nd
        {
            get { return _w2nd; }
            set { _w2nd = value; }
        }
        public decimal? wAvg
        {
            get { return _wavg; }
            set { _wavg = value; }
        }

        /// <summary>
        /// 第1次试验时圆锥入土深度
        /// </summary>
        [IgnoreProperty]
        public decimal? Ph1
        {
            get { return _h1; }
            set { _h1 = value; OnPropertyChanged("Ph1"); }
        }

        /// <summary>
        /// 第2次试验时圆锥入土深度
        /// </summary>
        [IgnoreProperty]
        public decimal? Ph2
        {
            get { return _h2; }
            set { _h2 = value; OnPropertyChanged("Ph2"); }
        }

        /// <summary>
        /// PhAvg is written by AutoHAvg, and assigning it by hand is overwritten the next time Ph1
        /// or Ph2 changes.
        /// </summary>
        [IgnoreProperty]
        public decimal? PhAvg
        {
            get { return _havg; }
            set { _havg = value; OnPropertyChanged("PhAvg"); }
        }

        [IgnoreProperty]
        public String PBox1st
        {
            get { return _box1st; }
            set { _box1st = value; OnPropertyChanged("PBox1st"); }
        }
        /// <summary>
        /// 第1次试验时盒质量
        /// </summary>
        [IgnoreProperty]
        public decimal? Pm1_1st
        {
            get { return _m1_1st; }
            set { _m1_1st = value; OnPropertyChanged("Pm1_1st"); }
        }

        [IgnoreProperty]
        public decimal? Pm2_1st
        {
            get { return _m2_1st; }
            set { _m2_1st = value; OnPropertyChanged("Pm2_1st"); }
        }
        /// <summary>
        /// 第1次试验时干土+盒质量
        /// </summary>
        [IgnoreProperty]
        public decimal? Pm3_1st
        {
            get { return _m3_1st; }
            set { _m3_1st = value; OnPropertyChanged("Pm3_1st"); }
        }
        /// <summary>
        /// 第1次试验时水质量
        /// </summary>
        [IgnoreProperty]
        public decimal? PmWater1st
        {
            get { return _mwater1st; }
            set { _mwater1st = value; OnPropertyChanged("PmWater1st"); }
        }
        /// <summary>
        /// 第1次试验时干土质量
        /// </summary>
        [IgnoreProperty]
        public decimal? PmSoil1st
        {
            get { return _msoil1st; }
            set { _msoil1st = value; OnPropertyChanged("PmSoil1st"); }
        }
        /// <summary>
        /// 第1次试验时含水率(%)
        /// </summary>
        [IgnoreProperty]
        public decimal? Pw1st
        {
            get { return _w1st; }
            set { _w1st = value; OnPropertyChanged("Pw1st"); }
        }
        /// <summary>
        /// The box labels are strings and take no part in any calculation.
        /// </summary>
        [IgnoreProperty]
        public String PBox2nd
        {
            get { return _box2nd; }
            set { _box2nd = value; OnPropertyChanged("PBox2nd"); }
        }
        /// <summary>
        /// 第2次试验时盒质量
        /// </summary>
        [IgnoreProperty]
        public decimal? Pm1_2nd
        {
            get { return _m1_2nd; }
            set { _m1_2nd = value; OnPropertyChanged("Pm1_2nd"); }
        }

        [IgnoreProperty]
        public decimal? Pm2_2nd
        {
            get { return _m2_2nd; }
            set { _m2_2nd = value; OnPropertyChanged("Pm2_2nd"); }
        }
        /// <summary>
        /// 第2次试验时干土+盒质量
        /// </summary>
        [IgnoreProperty]
        public decimal? Pm3_2nd
        {
            get { return _m3_2nd; }
            set { _m3_2nd = value; OnPropertyChanged("Pm3_2nd"); }
        }
        /// <summary>
        /// 第2次试验时水质量
        /// </summary>
        [IgnoreProperty]
        public decimal? PmWater2nd
        {
            get { return _mwater2nd; }
            set { _mwater2nd = value; OnPropertyChanged("PmWater2nd"); }
        }
        /// <summary>
        /// 第2次试验时干土质量
        /// </summary>
        [IgnoreProperty]
        public decimal? PmSoil2nd
        {
            get { return _msoil2nd; }
            set { _msoil2nd = value; OnPropertyChanged("PmSoil2nd"); }
        }
        /// <summary>
        /// 第2次试验时含水率(%)
        /// </summary>
        [IgnoreProperty]
        public decimal? Pw2nd
        {
            get { return _w2nd; }
            set { _w2nd = value; OnPropertyChanged("Pw2nd"); }
        }

        /// <summary>
        /// PwAvg is set only by the moisture branch of OnValueChangedCals and by AutoWAvg; it is
        /// null when neither result exists or when the pair is out of tolerance.
        /// </summary>
        [IgnoreProperty]
        public decimal? PwAvg
        {
            get { return _wavg; }
            set { _wavg = value; OnPropertyChanged("PwAvg"); }
        }

        /// <summary>
        /// AutoHAvg and AutoWAvg both write this single message, so whichever of them runs last
        /// decides what is shown.
        /// </summary>
        private String _overProofInfo;
        [IgnoreProperty]
        public String OverProofInfo
        {
            get { return _overProofInfo; }
            // Calls OnValueChangedCals directly instead of OnPropertyChanged, so every assignment,
            // including String.Empty, passes through SetMsg and RefreshData.
            set { _overProofInfo = value; OnValueChangedCals("OverProofInfo"); }
        }

        /// <summary>
        /// The event and the callback fields are excluded from serialization, so handlers are not
        /// carried into a serialized copy and must be attached again afterwards.
        /// </summary>
        [field: NonSerialized]
        public event Action<String> SetMsg;
        [NonSerialized]
        public Action RefreshMsg;

        [NonSerialized]
        public Action SetColor;

        /// <summary>
        /// Invoked at the end of every OnValueChangedCals call, including the nested calls caused
        /// by setting OverProofInfo, so it can fire several times for one edit.
        /// </summary>
        [NonSerialized]
        public Action RefreshData;

        public Test010201DetailEntry()
            : base()
        {

        }

        /// <summary>
        /// Chooses the recalculation from the name of the changed property. Each branch reads the
        /// current P values, and if any input is null it sets the output to null rather than
        /// leaving a stale result. The branches keyed on PmWater1st, PmSoil1st, Pw1st and Pw2nd run
        /// only when this method is called with those names.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // The base handling runs first, before any derived values are recomputed.
                base.OnValueChangedCals(propertyName);

                if (propertyName == "Ph1" || propertyName == "Ph2")
                {
                    //第1、2次圆锥入土深度取平行值 h1+h2/2

                    AutoHAvg();
                }
                // Water mass depends on Pm2 and Pm3 of the same trial; for example, Pm2_1st 45.30
                // and Pm3_1st 40.10 give PmWater1st 5.20.
                if (propertyName == "Pm2_1st" || propertyName == "Pm3_1st")
                {
                    //第1次试验时含水率:水质量:=盆+湿土质量-盆+干土质量
                    if (Pm2_1st != null && Pm3_1st != null)
                    {
                        PmWater1st = AutoMWater(Pm2_1st.Value, Pm3_1st.Value);
                    }
                    else
                    {
                        PmWater1st = null;
                    }
                }
                if (propertyName == "Pm2_2nd" || propertyName == "Pm3_2nd")
                {
                    //第2次试验时含水率:水质量:=盆+湿土质量-盆+干土质量
                    if (Pm2_2nd != null && Pm3_2nd != null)
                    {
                        PmWater2nd = AutoMWater(Pm2_2nd.Value, Pm3_2nd.Value);
                    }
                    else
                    {
                        PmWater2nd = null;
                    }
                }
                // Pm3_1st appears in both this test and the water test above, so a change to
                // Pm3_1st updates both water mass and dry-soil mass: for example, 40.10 minus
                // Pm1_1st 20.10 gives 20.00.
                if (propertyName == "Pm3_1st" || propertyName == "Pm1_1st")
                {
                    //第1次试验时含水率:干土质量:=盆+干土质量-盆质量
                    if (Pm3_1st != null && Pm1_1st != null)
                    {
                        PmSoil1st = AutoMSoil(Pm3_1st.Value, Pm1_1st.Value);
                    }
                    else
                    {
                        PmSoil1st = null;
                    }
                }
                if (propertyName == "Pm3_2nd" || propertyName == "Pm1_2nd")
                {
                    //第2次试验时含水率:干土质量:=盆+干土质量-盆质量
                    if (Pm3_2nd != null && Pm1_2nd != null)
                    {
                        PmSoil2nd = AutoMSoil(Pm3_2nd.Value, Pm1_2nd.Value);
                    }
                    else
                    {
                        PmSoil2nd = null;
                    }
                }
                // With PmWater1st 5.20 and PmSoil1st 20.00, AutoW gives Pw1st 26.0.
                if (propertyName == "PmWater1st" || propertyName == "PmSoil1st")
                {
                    //第1次试验含水率:=水质量/干土质量*100
                    if (PmWater1st != null && PmSoil1st != null)
                    {
                        Pw1st = AutoW(PmWater1st.Value, PmSoil1st.Value);
                    }
                    else
                    {
                        Pw1st = null;
                    }
                }
                if (propertyName == "PmWater2nd" || propertyName == "PmSoil2nd")
                {
                    //第2次试验含水率:=水质量/干土质量*100
                    if (PmWater2nd != null && PmSoil2nd != null)
                    {
                        Pw2nd = AutoW(PmWater2nd.Value, PmSoil2nd.Value);
                    }
                    else
                    {
                        Pw2nd = null;
                    }
                }
                // The average follows whichever results exist; only when both are present are they
                // checked against the tolerance.
                if (propertyName == "Pw1st" || propertyName == "Pw2nd")
                {
                    //含水率两平行含水率

                    if (Pw1st == null && Pw2nd == null)
                    {
                        PwAvg = null;
                    }
                    else if (Pw1st != null && Pw2nd == null)
                    {
                        // With a single result, that value is copied unchanged, with no tolerance
                        // check and no further rounding.
                        PwAvg = Pw1st;
                    }
                    else if (Pw1st == null && Pw2nd != null)
                    {
                        PwAvg = Pw2nd;
                    }
                    else if (Pw1st != null && Pw2nd != null)
                    {
                        // AutoWAvg sets PwAvg itself, either to the average or to null when the
                        // pair is out of tolerance.
                        AutoWAvg(Pw1st.Value, Pw2nd.Value);
                    }
                }


                // This branch is reached from the OverProofInfo setter, so SetMsg also receives an
                // empty string when the message is cleared.
                if (propertyName == "OverProofInfo")
                {
                    //实时显示超限弹框信息

                    if (SetMsg != null)
                    {
                        SetMsg(this.OverProofInfo);
                    }
                }

                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then rethrows so that the caller still sees
                // the failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 自动计算第1、2次圆锥入土深度取平行值 h1+h2/2
        /// </summary>
        private void AutoHAvg()
        {
            // Clearing first drops any earlier message, including one left by the moisture check,
            // before the depth tolerance is evaluated again.
            OverProofInfo = String.Empty;
            if (Ph1 != null && Ph2 != null)
            {
                // GetHAvg divides the sum by two; for example, h1 17.2 and h2 17.9 give PhAvg
                // 17.55, and because their difference of 0.7 is over 0.5 the message is set as
                // well.
                PhAvg = DataConvert.RoundNumeric(Test010201DetailEntry.GetHAvg(h1.Value, h2.Value), 2);
                //入土深度允许平行误差为0.5mm
                if (Math.Abs(Ph1.Value - Ph2.Value) > 0.5M)
                {
                    OverProofInfo = HOverDiffMessage;
                }

                // SetColor runs only when both depths exist, and always after OverProofInfo has
                // been decided.
                if (SetColor != null)
                {
                    SetColor();
                }
            }
            else
            {
                // If either depth is missing, the average is cleared and OverProofInfo stays
                // empty.
                PhAvg = null;
            }
        }

        /// <summary>
        /// 自动计算第1或第2次试验时含水率:水质量:=盆+湿土质量-盆+干土质量
        /// </summary>
        private decimal? AutoMWater(decimal m2, decimal m3)
        {
            var data = GetMWater(m2, m3);
            // Both masses are rounded to two decimals; nothing rejects a negative result, for
            // instance when Pm3 is larger than Pm2.
            return DataConvert.RoundNumeric(data, 2);
        }

        /// <summary>
        /// 自动计算第1或第2次试验时含水率:干土质量:=盆+干土质量-盆质量
        /// </summary>
        private decimal? AutoMSoil(decimal m3, decimal m1)
        {
            var data = GetMSoil(m3, m1);
            return DataConvert.RoundNumeric(data, 2);
        }

        /// <summary>
        /// 自动计算第1或第2次试验含水率:=水质量/干土质量*100
        /// </summary>
        private decimal? AutoW(decimal mWater, decimal mSoil)
        {
            // A dry-soil mass of zero would make GetW divide by zero, so the result is null
            // instead.
            if (mSoil == 0)
            {
                return null;
            }
            var data = GetW(mWater, mSoil);
            // The moisture content is rounded to one decimal, for example 5.20 * 100 / 20.00 =
            // 26.0.
            return DataConvert.RoundNumeric(data, 1);
        }

        /// <summary>
        /// 自动计算含水率两平行含水率
        /// </summary>
        private void AutoWAvg(decimal w1st, decimal w2nd)
        {
            // The message is cleared before the check, so a pair that is back within tolerance
            // removes the earlier warning.
            OverProofInfo = String.Empty;

            // Out of tolerance: for example, 4.1 and 4.5 average 4.3, and their difference of 0.4
            // is over 0.3, so PwAvg becomes null and the message is set.
            if (IsOverDiff(w1st, w2nd))
            {
                PwAvg = null;
                OverProofInfo = WAvgMessage;
            }
            else
            {
                // Within tolerance: for example, 26.0 and 26.8 average 26.4, and their difference
                // of 0.8 is within 1, so PwAvg is 26.4.
                PwAvg = DataConvert.RoundNumeric(GetWAvg(w1st, w2nd), 1);
            }
        }

        /// <summary>
        /// 两个入土平均值
        /// </summary>
        public static Func<decimal, decimal, decimal> GetHAvg = (h1, h2) => { return (h1 + h2) / 2; };

        /// <summary>
        /// 水质量
        /// </summary>
        public static Func<decimal, decimal, decimal> GetMWater = (m2, m3) => { return m2 - m3; };

        /// <summary>
        /// 干土质量
        /// </summary>
        public static Func<decimal, decimal, decimal> GetMSoil = (m3, m) => { return m3 - m; };

        /// <summary>
        /// 含水率
        /// </summary>
        public static Func<decimal, decimal, decimal> GetW = (mWater, mSoil) => { return mWater * 100 / mSoil; };

        /// <summary>
        /// GetWAvg reads GetHAvg each time it is called, so replacing the public static GetHAvg
        /// also changes how moisture averages are computed and how IsOverDiff picks its band.
        /// </summary>
        public static Func<decimal, decimal, decimal> GetWAvg = (w1, w2) => { return GetHAvg(w1, w2); };

        /// <summary>
        /// 含水率的平行差值超限
        /// </summary>
        public static Func<decimal, decimal, bool> IsOverDiff = (w1, w2) =>
        {
            // The difference is taken from the unrounded results, while the band is chosen from
            // the average rounded to one decimal.
            decimal diffW1W2 = Math.Abs(w1 - w2);
            decimal? wAvg = DataConvert.RoundNumeric(GetWAvg(w1, w2), 1);
            // If rounding yields null, the pair is treated as not out of tolerance.
            if (wAvg == null)
            {
                return false;
            }
            // An average of exactly 5 or exactly 40 falls in the middle band, where the limit is
            // 1; for example, 41 and 44 average 42.5 with a difference of 3, which exceeds the
            // upper band's limit of 2.
            if (wAvg < 5M && diffW1W2 > 0.3M)
            {
                //小于5时两个结果平行差值不大于0.3
                return true;
            }
            else if (wAvg >= 5M && wAvg <= 40M && diffW1W2 > 1)
            {
                //5%-40%时两个结果差值不大于1
                return true;
            }
            else if (wAvg > 40M && diffW1W2 > 2)
            {
                //大于40%含水率两个结果平行差值不大于2；
                return true;
            }
            // Reached when the difference is within its band's limit.
            return false;
        };
    }
}
