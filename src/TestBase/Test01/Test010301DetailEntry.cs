/*
 * Models one row of a soil moisture-content and density test and recalculates its derived values
 * as inputs change. Each P-prefixed setter writes a backing field shared with a same-named plain
 * property, then calls OnPropertyChanged, which dispatches by name to AutoGet helpers. Those
 * helpers assign further P properties, so one entry cascades: ring-knife masses give wet soil, wet
 * density and dry density, while box masses give water, dry soil, both moisture contents, their
 * average and dry density. Tare masses come from BoxList by box code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test01
{
    /// <summary>
    /// 土的含水率--从各区间值具体数值计算 Entry
    /// </summary>
    [Serializable]
    public class Test010301DetailEntry : TestGroupDetail
    {
        #region Fields

        /// <summary>
        /// Written to OverProofInfo by AutoGetwAvg when ValidatawAvg reports that the two moisture
        /// readings lie too far apart.
        /// </summary>
        private const string AVG_MSG1 = "两个含水率的平行差值超限，请重新试验！";


        //土样特例--调用公式接口(湿土)
        public Func<decimal, decimal, decimal> GetmWetSoil;
        //土样特例--调用公式接口(水分)
        public Func<decimal, decimal, decimal> GetmWater;
        //土样特例--调用公式接口(干土)
        public Func<decimal, decimal, decimal> GetmSoil;
        //土样特例--调用公式接口(湿密度)
        public Func<decimal, decimal, decimal> GetdWet;
        //土样特例--调用公式接口(含水率)
        public Func<decimal, decimal, decimal> Getw;
        //土样特例--含水率计算--调用公式接口
        public Func<decimal, decimal, decimal> GetwAvg;
        //土样特例--调用公式接口(干密度)
        public Func<decimal, decimal, decimal> GetdDry;

        [NonSerialized]
        public Action RefreshMsg;
        /// <summary>
        /// 全局提示信息
        /// </summary>
        [NonSerialized]
        private Action<string> bnt;

        /// <summary>
        /// Subscribers receive each value assigned to OverProofInfo, including the empty string.
        /// The backing delegate is NonSerialized, so a deserialized copy starts with no
        /// subscribers.
        /// </summary>
        public event Action<string> SetMsg
        {
            // Add and remove lock on the instance, so concurrent subscriptions cannot overwrite
            // one another while the delegate is combined or removed.
            add { lock (this) { bnt += value; } }
            remove { lock (this) { bnt -= value; } }
        }
        /// <summary>
        /// BoxList and PBoxList read and write this one list, so assigning either replaces the
        /// lookup used by Autom1_1st and Autom1_2nd. Assigning the list does not by itself
        /// recompute any tare mass.
        /// </summary>
        List<BoxMassMappingEntry> boxList;
        /// <summary>
        /// 铝盒V2.1.2.0-明细Entry类
        /// </summary>
        public List<BoxMassMappingEntry> BoxList { get { return boxList; } set { boxList = value; } }
        /// <summary>
        /// 铝盒-明细Entry类
        /// </summary>
        public List<BoxMassMappingEntry> PBoxList { get { return boxList; } set { boxList = value; } }

        int? _groupserial;                      //序号
        string _Box1st;                         //1st铝盒编号
        string _Box2nd;                         //2st铝盒编号
        /// <summary>
        /// All masses and results are nullable: null means not entered or not computable. Every
        /// AutoGet helper writes null rather than a partial result when an input is missing.
        /// </summary>
        decimal? _mTubeSoil;                    //m.1.土+环刀
        decimal? _mTube;                        //m.1.环刀
        decimal? _mWetSoil;                     //m.1.湿土
        decimal? _dWet;                         //ρwet(g.cm,3) 湿密度
        decimal? _dDry;                         //ρdry(g.cm,3) 干密度

        /// <summary>
        /// The 1st and 2nd groups are two parallel determinations: m1 is the box tare, m2 is box
        /// plus wet soil, and m3 is box plus dry soil.
        /// </summary>
        decimal? _m2_1st;                       //1st.g.铝盒+湿土
        decimal? _m3_1st;                       //1st.g.铝盒+干土
        decimal? _m1_1st;                       //1st.g.铝盒
        decimal? _mWater1st;                    //1st.g.水分
        decimal? _mSoil1st;                     //1st.g.干土
        decimal? _w1st;                         //1st.g.含水率1 w1

        decimal? _m2_2nd;                       //2nd.g.铝盒+湿土
        decimal? _m3_2nd;                       //2nd.g.铝盒+干土
        decimal? _m1_2nd;                       //2nd.g.铝盒
        decimal? _mWater2nd;                    //2nd.g.水分
        decimal? _mSoil2nd;                     //2nd.g.干土
        decimal? _w2nd;                         //2nd.g.含水率2 w2

        /// <summary>
        /// Holds the rounded mean of w1 and w2, the single reading when only one exists, or null
        /// when the pair is out of tolerance.
        /// </summary>
        decimal? _wAvg;                         //4.含水率平行结果名义值
        /// <summary>
        /// Divisor for wet density; AutoGetdWet treats zero the same as null.
        /// </summary>
        decimal? _Vtube;                        //试筒体积(cm3)
        #endregion

        /// <summary>
        /// 初始化 - 公式
        /// </summary>
        public Test010301DetailEntry()
        {
            //mTubeSoil - mTube  mTubeSoil - mTube
            GetmWetSoil = (decimal mTubeSoil, decimal mTube) =>
            {
                // The formula delegates are public fields, so a caller may replace one after
                // construction. Every AutoGet helper calls through them, so a replacement takes
                // effect on the next recalculation.
                return mTubeSoil - mTube;
            };

            //m2 - m3
            GetmWater = (decimal m2, decimal m3) =>
            {
                return m2 - m3;
            };

            //m3 - m1
            GetmSoil = (decimal m3, decimal m1) =>
            {
                return m3 - m1;
            };

            //mWetSoil / Vtube
            GetdWet = (decimal mWetSoil, decimal Vtube) =>
            {
                // There is no zero check here, and decimal division by zero throws. AutoGetdWet
                // avoids that by producing null for a zero or missing volume.
                return mWetSoil / Vtube;
            };
            //100*(mWater / mSoil)
            Getw = (decimal mWater, decimal mSoil) =>
            {
                // Yields a percentage: water 3.70 g over dry soil 16.50 g gives 22.4242…, which
                // AutoGetw1 rounds to 22.4.
                return 100 * (mWater / mSoil);
            };
            //(w1+w2)/2
            GetwAvg = (decimal w1, decimal w2) =>
            {
                // Plain arithmetic mean; both ValidatawAvg and AutoGetwAvg call it and round the
                // result to one decimal.
                return (w1 + w2) / 2;
            };
            // Converts wet density to dry density, treating wAvg as a percent: 2.34 / (1 + 0.01 ×
            // 12.9) = 2.34 / 1.129 ≈ 2.0726, which AutoGetdDry stores as 2.07.
            GetdDry = (decimal dWet, decimal wAvg) =>
            {
                //dWet / ( 1 + 0.01M * wAvg)
                return dWet / (1 + 0.01M * wAvg);
            };
        }

        /// <summary>
        /// 含水率平行误差判定
        /// </summary>
        /// <returns></returns>
        bool ValidatawAvg(decimal w1, decimal w2)
        {
            //含水率(四舍六入保留到0.1)
            decimal? w = Utlity.DataConvert.RoundNumeric(GetwAvg(w1, w2), 1);

            // Returns true when the readings differ by more than allowed, which makes AutoGetwAvg
            // reject the average. Returns false when they are acceptable; a null rounded mean also
            // counts as acceptable.
            if ((!w.HasValue))
            {
                return false;
            }

            //含水率差值绝对值
            decimal tmp = Math.Abs(w1 - w2);
            // The allowed difference depends on the rounded mean; below 5 it is 0.3. Example: 3.1
            // and 3.3 average 3.2 with a difference of 0.2, so this returns false and the mean is
            // kept.
            if (w < 5 && w.HasValue && tmp > 0.3M)
                return true;

            // From 5 up to and including 40 the limit is 1. Example: 12.3 and 13.5 average 12.9
            // with a difference of 1.2, so this returns true and the average is cleared. At
            // exactly 40 this test already applies the limit of 1.
            if ((w >= 5 && w.HasValue && w <= 40 && w.HasValue) && tmp > 1)
                return true;

            // Above 40 the allowed difference widens to 2.
            if (w >= 40 && w.HasValue && tmp > 2)
                return true;

            // The difference is within the limit for its band.
            return false;
        }

        #region GenerateProperty

        /// <summary>
        /// 序号(字段'GroupSerial')
        /// </summary>
        public int? GroupSerial
        {
            get { return _groupserial; }
            set
            {
                _groupserial = value;
            }
        }

        /// <summary>
        /// 1st铝盒编号(字段'Box1st')
        /// </summary>
        public string Box1st
        {
            // The plain properties write the same fields as their P-prefixed counterparts but
            // raise no notification. Values assigned through them, such as a saved row being
            // loaded, stay as given and trigger no recalculation.
            get { return _Box1st; }
            set
            {
                _Box1st = value;
            }
        }

        /// <summary>
        /// 2st铝盒编号(字段'Box2nd')
        /// </summary>
        public string Box2nd
        {
            get { return _Box2nd; }
            set
            {
                _Box2nd = value;
            }
        }

        /// <summary>
        /// (土+筒) mTubeSoil (字段'mTubeSoil')
        /// </summary>
        public decimal? mTubeSoil
        {
            get { return _mTubeSoil; }
            set
            {
                _mTubeSoil = value;
            }
        }

        /// <summary>
        /// (筒)  mTube(字段'mTube')
        /// </summary>
        public decimal? mTube
        {
            get { return _mTube; }
            set
            {
                _mTube = value;
            }
        }

        /// <summary>
        ///  湿土 mWetSoil (字段'mWetSoil')
        /// </summary>
        public decimal? mWetSoil
        {
            get { return _mWetSoil; }
            set
            {
                _mWetSoil = value;
            }
        }

        /// <summary>
        ///  (湿密度 dWet (3位) ) (字段'dWet')
        /// </summary>
        public decimal? dWet
        {
            get { return _dWet; }
            set
            {
                _dWet = value;
            }
        }

        /// <summary>
        /// (干密度dDry (3位) ) (字段'dDry')
        /// </summary>
        public decimal? dDry
        {
            get { return _dDry; }
            set
            {
                _dDry = value;
            }
        }

        /// <summary>
        /// 1st.g.铝盒+湿土(字段'm2_1st')
        /// </summary>
        public decimal? m2_1st
        {
            get { return _m2_1st; }
            set
            {
                _m2_1st = value;
            }
        }

        /// <summary>
        /// 1st.g.铝盒+干土(字段'm3_1st')
        /// </summary>
        public decimal? m3_1st
        {
            get { return _m3_1st; }
            set
            {
                _m3_1st = value;
            }
        }

        /// <summary>
        /// 1st.g.铝盒(字段'm1_1st')
        /// </summary>
        public decimal? m1_1st
        {
            get { return _m1_1st; }
            set
            {
                _m1_1st = value;
            }
        }

        /// <summary>
        /// 1st.g.水分(字段'mWater1st')
        /// </summary>
        public decimal? mWater1st
        {
            get { return _mWater1st; }
            set
            {
                _mWater1st = value;
            }
        }

        /// <summary>
        /// 1st.g.干土(字段'mSoil1st')
        /// </summary>
        public decimal? mSoil1st
        {
            get { return _mSoil1st; }
            set
            {
                _mSoil1st = value;
            }
        }

        /// <summary>
        /// 1st.g.含水率1(字段'w1st')
        /// </summary>
        public decimal? w1st
        {
            get { return _w1st; }
            set
            {
                _w1st = value;
            }
        }

        /// <summary>
        /// 2nd.g.铝盒+湿土(字段'm2_2nd')
        /// </summary>
        public decimal? m2_2nd
        {
            get { return _m2_2nd; }
            set
            {
                _m2_2nd = value;
            }
        }

        /// <summary>
        /// 2nd.g.铝盒+干土(字段'm3_2nd')
        /// </summary>
        public decimal? m3_2nd
        {
            get { return _m3_2nd; }
            set
            {
                _m3_2nd = value;
            }
        }

        /// <summary>
        /// 2nd.g.铝盒(字段'm1_2nd')
        /// </summary>
        public decimal? m1_2nd
        {
            get { return _m1_2nd; }
            set
            {
                _m1_2nd = value;
            }
        }

        /// <summary>
        /// 2nd.g.水分(字段'mWater2nd')
        /// </summary>
        public decimal? mWater2nd
        {
            get { return _mWater2nd; }
            set
            {
                _mWater2nd = value;
            }
        }

        /// <summary>
        /// 2nd.g.干土(字段'mSoil2nd')
        /// </summary>
        public decimal? mSoil2nd
        {
            get { return _mSoil2nd; }
            set
            {
                _mSoil2nd = value;
            }
        }

        /// <summary>
        /// 2nd.g.含水率2(字段'w2nd')
        /// </summary>
        public decimal? w2nd
        {
            get { return _w2nd; }
            set
            {
                _w2nd = value;
            }
        }

        /// <summary>
        /// 含水率平行结果名义值(字段'wAvg')
        /// </summary>
        public decimal? wAvg
        {
            get { return _wAvg; }
            set
            {
                _wAvg = value;
            }
        }

        /// <summary>
        /// 试筒体积(cm3)(字段'Vtube')
        /// </summary>
        public decimal? Vtube
        {
            get { return _Vtube; }
            set
            {
                _Vtube = value;
            }
        }

        #endregion

        #region BusinessProperty

        #region 计算阶段数据

        /// <summary>
        /// 1st铝盒编号
        /// </summary>
        [IgnorePropertyAttribute]
        public string PBox1st
        {
            get { return _Box1st; }

            set
            {
                _Box1st = value;
                // Changing the box code looks up tare mass m1 in BoxList and then recomputes dry
                // soil and w1 from it.
                OnPropertyChanged("PBox1st");
            }
        }

        /// <summary>
        /// 2nd铝盒编号
        /// </summary>
        [IgnorePropertyAttribute]
        public string PBox2nd
        {
            get { return _Box2nd; }
            set
            {
                _Box2nd = value;
                OnPropertyChanged("PBox2nd");
            }
        }

        /// <summary>
        /// 1.土+环刀 = mTubeSoil(1) 必须数据
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? PmTubeSoil
        {
            get { return _mTubeSoil; }
            set
            {
                _mTubeSoil = value;
                // A change to either ring-knife mass recomputes wet soil, which in turn updates
                // wet density and dry density.
                OnPropertyChanged("PmTubeSoil");
            }
        }

        /// <summary>
        /// 1.环刀 = mTube 必须数据
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? PmTube
        {
            get { return _mTube; }
            set
            {
                _mTube = value;
                OnPropertyChanged("PmTube");
            }
        }

        /// <summary>
        /// 1.湿土 = mTubeSoil - mTube
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? PmWetSoil
        {
            get { return _mWetSoil; }
            set
            {
                _mWetSoil = value;
                // Normally assigned by AutoGetmWetSoil; setting it directly still runs
                // AutoGetdWet.
                OnPropertyChanged("PmWetSoil");
            }
        }


        /// <summary>
        /// 湿密度 = DIV(mTubeSoil - mTube, Vtube)
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? PdWet
        {
            get { return _dWet; }
            set
            {
                _dWet = value;
                OnPropertyChanged("PdWet");
            }
        }

        /// <summary>
        /// 1.干密度 = dWet / ( 1 + 0.01 * wAvg)  dDry
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? PdDry
        {
            get { return _dDry; }
            set
            {
                _dDry = value;
                OnPropertyChanged("PdDry");
            }
        }


        /// <summary>
        /// 1st.g.铝盒+湿土(饱和水) Pm2
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? Pm2_1st
        {
            get { return _m2_1st; }
            set
            {
                _m2_1st = value;
                // A change to the wet-box mass updates water mass and w1. Dry soil is unaffected
                // because it depends only on m3 and m1.
                OnPropertyChanged("Pm2_1st");
            }
        }

        /// <summary>
        /// 1st.g.铝盒+干土 Pm3
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? Pm3_1st
        {
            get { return _m3_1st; }
            set
            {
                _m3_1st = value;
                OnPropertyChanged("Pm3_1st");
            }
        }

        /// <summary>
        /// 1st.g.铝盒 Pm1
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? Pm1_1st
        {
            get { return _m1_1st; }
            set
            {
                _m1_1st = value;
                OnPropertyChanged("Pm1_1st");
            }
        }

        /// <summary>
        /// 1st.g.水分 mWater
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? PmWater1st
        {
            get { return _mWater1st; }
            set
            {
                _mWater1st = value;
                // No branch in OnPropertyChanged reacts to the water or dry-soil properties.
                // Assigning them directly leaves w1 unchanged until an m1, m2, m3 or box code
                // changes.
                OnPropertyChanged("PmWater1st");
            }
        }

        /// <summary>
        /// 1st.g.干土 mSoil
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? PmSoil1st
        {
            get { return _mSoil1st; }
            set
            {
                _mSoil1st = value;
                OnPropertyChanged("PmSoil1st");
            }
        }

        /// <summary>
        /// 1st.g.含水率1 Pw1st
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? Pw1st
        {
            get { return _w1st; }
            set
            {
                _w1st = value;
                // Each change of w1 or w2 reruns AutoGetwAvg and with it the tolerance check.
                OnPropertyChanged("Pw1st");
            }
        }


        /// <summary>
        /// 2nd.g.铝盒+湿土(饱和水) Pm2
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? Pm2_2nd
        {
            get { return _m2_2nd; }
            set
            {
                _m2_2nd = value;
                OnPropertyChanged("Pm2_2nd");
            }
        }

        /// <summary>
        /// 2nd.g.铝盒+干土 Pm3
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? Pm3_2nd
        {
            get { return _m3_2nd; }
            set
            {
                _m3_2nd = value;
                OnPropertyChanged("Pm3_2nd");
            }
        }

        /// <summary>
        /// 2nd.g.铝盒 Pm1
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? Pm1_2nd
        {
            get { return _m1_2nd; }
            set
            {
                _m1_2nd = value;
                OnPropertyChanged("Pm1_2nd");
            }
        }

        /// <summary>
        /// 2nd.g.水分 mWater
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? PmWater2nd
        {
            get { return _mWater2nd; }
            set
            {
                _mWater2nd = value;
                OnPropertyChanged("PmWater2nd");
            }
        }

        /// <summary>
        /// 2nd.g.干土 mSoil
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? PmSoil2nd
        {
            get { return _mSoil2nd; }
            set
            {
                _mSoil2nd = value;
                OnPropertyChanged("PmSoil2nd");
            }
        }

        /// <summary>
        /// 2nd.g.含水率1 Pw2nd
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? Pw2nd
        {
            get { return _w2nd; }
            set
            {
                _w2nd = value;
                OnPropertyChanged("Pw2nd");
            }
        }


        /// <summary>
        /// 4.含水率平行结果名义值 w
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? PwAvg
        {
            get { return _wAvg; }
            set
            {
                _wAvg = value;
                // A new average recomputes dry density.
                OnPropertyChanged("PwAvg");
            }
        }

        /// <summary>
        /// 3.试筒体积(cm3) Vtube
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? PVtube
        {
            get { return _Vtube; }
            set
            {
                _Vtube = value;
                OnPropertyChanged("PVtube");
            }
        }
        #endregion

        /// <summary>
        /// 界面 提示：两个含水率的平行差值超限，请重新试验
        /// </summary>
        string _overProofInfo;
        [IgnorePropertyAttribute]
        public string OverProofInfo
        {
            get { return _overProofInfo; }
            set
            {
                _overProofInfo = value;
                // Besides the usual handling, OnPropertyChanged forwards this value to SetMsg
                // subscribers.
                OnPropertyChanged("OverProofInfo");
            }
        }
        #endregion

        /// <summary>
        ///  界面数值改变触发--各项数据校验
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // The branches are independent ifs keyed by property name. A helper's assignments to
            // further P properties re-enter this method, so the whole chain of dependent values
            // completes before the outermost setter returns.
            try
            {
                if (
                    "PmTubeSoil".Equals(propertyName)
                    || "PmTube".Equals(propertyName)
                   )
                {
                    AutoGetmWetSoil();
                }

                if ("Pm2_1st".Equals(propertyName))
                {
                    AutoGetmWater1();
                    AutoGetw1();
                }

                if ("Pm2_2nd".Equals(propertyName))
                {
                    AutoGetmWater2();
                    AutoGetw2();
                }

                // A new tare changes dry soil only, and then w1.
                if ("Pm1_1st".Equals(propertyName))
                {
                    AutoGetmSoil1();
                    AutoGetw1();
                }

                if ("Pm1_2nd".Equals(propertyName))
                {
                    AutoGetmSoil2();
                    AutoGetw2();
                }

                if ("PmWetSoil".Equals(propertyName))
                {
                    AutoGetdWet();
                }

                if (
                    "Pw1st".Equals(propertyName)
                    || "Pw2nd".Equals(propertyName)
                    )
                {
                    AutoGetwAvg();
                }

                // Dry density needs both wet density and the average, so a change in either one
                // reruns it.
                if (
                    "PdWet".Equals(propertyName)
                    || "PwAvg".Equals(propertyName)
                    )
                {
                    AutoGetdDry();
                }

                if (
                    "PBox1st".Equals(propertyName)
                    )
                {
                    // Assigning Pm1_1st inside Autom1_1st already runs the Pm1_1st branch (dry
                    // soil and w1). This line then recomputes w1 again from the same values.
                    Autom1_1st();
                    AutoGetw1();
                }

                if (
                    "PBox2nd".Equals(propertyName)
                    )
                {
                    Autom1_2nd();
                    AutoGetw2();
                }

                if (
                    "PVtube".Equals(propertyName)
                    )
                {
                    AutoGetdWet();
                }

                // m3 feeds both water (m2 − m3) and dry soil (m3 − m1), so both are refreshed
                // before w1 reads them.
                if (
                    "Pm3_1st".Equals(propertyName)
                    )
                {
                    AutoGetmWater1();
                    AutoGetmSoil1();

                    AutoGetw1();
                }
                if (
                   "Pm3_2nd".Equals(propertyName)
                   )
                {
                    AutoGetmWater2();
                    AutoGetmSoil2();

                    AutoGetw2();
                }

                if ("OverProofInfo" == propertyName)
                {
                    // Invoked only when at least one handler is attached, since bnt is null
                    // otherwise.
                    if (bnt != null)
                    {
                        //处理函数【注册了委托】
                        bnt(OverProofInfo);
                    }
                }

                // Runs after every property change, including each intermediate one in a cascade,
                // so a single entry can invoke it several times.
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                // The failure is logged with its stack trace and rethrown, so the setter that
                // started the chain fails too.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        #region 				SubMethod

        /// <summary>
        ///  VV.1.湿土 = mTubeSoil - mTube
        /// </summary>
        private void AutoGetmWetSoil()
        {
            // Wet soil stays null unless both masses are present. Example: 185.3 − 45.0 = 140.3.
            if (PmTubeSoil == null || PmTube == null)
            {
                PmWetSoil = null;
                return;
            }
            // Wet soil is rounded to one decimal, while the water and dry-soil masses keep two.
            PmWetSoil = DataConvert.RoundNumeric(GetmWetSoil(PmTubeSoil.Value, PmTube.Value), 1);
        }

        /// <summary>
        ///  VV.1.水 = m(2) - m(3)1st
        /// </summary>
        private void AutoGetmWater1()
        {
            if (Pm2_1st == null || Pm3_1st == null)
            {
                PmWater1st = null;
                return;
            }
            PmWater1st = DataConvert.RoundNumeric(GetmWater(Pm2_1st.Value, Pm3_1st.Value), 2);
        }

        /// <summary>
        ///  VV.1.水 = m(2) - m(3)2nd
        /// </summary>
        private void AutoGetmWater2()
        {
            if (Pm2_2nd == null || Pm3_2nd == null)
            {
                PmWater2nd = null;
                return;
            }
            PmWater2nd = DataConvert.RoundNumeric(GetmWater(Pm2_2nd.Value, Pm3_2nd.Value), 2);
        }

        /// <summary>
        ///  VV.1.干土 = m(3) - m(1) 1st
        /// </summary>
        private void AutoGetmSoil1()
        {
            if (Pm1_1st == null || Pm3_1st == null)
            {
                PmSoil1st = null;
                return;
            }
            // Arguments are passed as m3 then m1, matching GetmSoil's m3 − m1. Example: 31.50 −
            // 15.00 = 16.50.
            PmSoil1st = DataConvert.RoundNumeric(GetmSoil(Pm3_1st.Value, Pm1_1st.Value), 2);
        }

        /// <summary>
        ///  VV.1.干土 = m3 - m1 2nd
        /// </summary>
        private void AutoGetmSoil2()
        {
            if (Pm1_2nd == null || Pm3_2nd == null)
            {
                PmSoil2nd = null;
                return;
            }
            PmSoil2nd = DataConvert.RoundNumeric(GetmSoil(Pm3_2nd.Value, Pm1_2nd.Value), 2);
        }

        /// <summary>
        ///  湿密度 = DIV(mTubeSoil - mTube, Vtube)
        /// </summary>
        private void AutoGetdWet()
        {
            // Missing wet soil, or a missing or zero volume, yields null, which keeps GetdWet from
            // dividing by zero.
            if (PmWetSoil == null || (PVtube == null || PVtube == 0))
            {
                PdWet = null;
                return;
            }
            // Example: 140.3 / 60 = 2.3383…, stored as 2.34.
            PdWet = DataConvert.RoundNumeric(GetdWet(PmWetSoil.Value, PVtube.Value), 2);
        }

        /// <summary>
        ///  含水率1 w1
        /// </summary>
        private void AutoGetw1()
        {
            // Zero dry soil is treated like a missing value so that Getw never divides by zero.
            if (PmWater1st == null || (PmSoil1st == null || PmSoil1st == 0))
            {
                Pw1st = null;
                return;
            }
            Pw1st = DataConvert.RoundNumeric(Getw(PmWater1st.Value, PmSoil1st.Value), 1);
        }

        /// <summary>
        ///  含水率2 w2
        /// </summary>
        private void AutoGetw2()
        {
            if (PmWater2nd == null || (PmSoil2nd == null || PmSoil2nd == 0))
            {
                Pw2nd = null;
                return;
            }
            Pw2nd = DataConvert.RoundNumeric(Getw(PmWater2nd.Value, PmSoil2nd.Value), 1);
        }

        /// <summary>
        ///  4.含水率平行结果名义值 = w
        /// </summary>
        private void AutoGetwAvg()
        {
            // Clearing the message first notifies subscribers with an empty string, which removes
            // any earlier warning before the new pair is judged.
            OverProofInfo = string.Empty;

            // With only one reading, the average takes that reading without a tolerance check.
            // With none, both assignments set null.
            if (Pw1st == null || Pw2nd == null)
            {
                if (Pw1st == null)
                    PwAvg = Pw2nd;
                if (Pw2nd == null)
                    PwAvg = Pw1st;
                return;
            }

            // ValidatawAvg returns true for an out-of-tolerance pair, so the mean is stored only
            // when it returns false.
            if (!ValidatawAvg(Pw1st.Value, Pw2nd.Value))
            {
                //平均值
                PwAvg = DataConvert.RoundNumeric(GetwAvg(Pw1st.Value, Pw2nd.Value), 1);
            }
            else
            {
                // Clearing the average also clears dry density through the PwAvg notification.
                PwAvg = null;

                OverProofInfo = AVG_MSG1;
            }
        }
        /// <summary>
        ///  5.干密度 = dWet / ( 1 + 0.01M * wAvg) dDry
        /// </summary>
        private void AutoGetdDry()
        {
            // Dry density stays null until both wet density and an accepted average exist.
            if (PdWet == null || PwAvg == null)
            {
                PdDry = null;
                return;
            }
            PdDry = DataConvert.RoundNumeric(GetdDry(PdWet.Value, PwAvg.Value), 2);
        }

        #region 自动取m1

        /// <summary>
        /// Pm1获取
        /// </summary>
        private void Autom1_1st()
        {
            if (BoxList == null)
            {
                Pm1_1st = null;
                return;
            }
            // Matches on Box1st, which shares its field with PBox1st. When box codes repeat, the
            // first entry in list order supplies the mass.
            var query = BoxList.Where(box => box.BoxCode == this.Box1st).Select(box => box.mBox);
            List<decimal?> mass = query.ToList();
            // A missing box, like a missing list, leaves m1 null, which in turn nulls dry soil and
            // w1.
            if (mass.Count > 0)
            {
                Pm1_1st = mass[0];
            }
            else
            {
                Pm1_1st = null;
            }
        }

        /// <summary>
        /// Pm1获取
        /// </summary>
        private void Autom1_2nd()
        {
            if (BoxList == null)
            {
                Pm1_2nd = null;
                return;
            }
            // Same lookup for the second box, keyed by Box2nd.
            var query = BoxList.Where(box => box.BoxCode == this.Box2nd).Select(box => box.mBox);
            List<decimal?> mass = query.ToList();
            if (mass.Count > 0)
            {
                Pm1_2nd = mass[0];
            }
            else
            {
                Pm1_2nd = null;
            }
        }

        #endregion

        #endregion
    }
}
