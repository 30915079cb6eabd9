/*
 * Holds one group's record for a ring-sample density and water-content test: ring and wet-soil
 * masses, two box weighings, the water content from each, their average, and wet and dry density.
 * Each value sits in a private field behind a plain property that only stores it and a P-prefixed
 * twin that stores it and calls OnValueChangedCals with its own name. That method maps the name to
 * AutoGet helpers, which write dependent values through P setters, so one edit cascades: ring
 * mass, then wet mass, then wet density, then dry density. Box masses come from BoxList by box
 * code. A water-content pair that differs by more than 1 is reported through SetMsg, and
 * RefreshData is raised after each step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entry.TestBase.Test01;
using Entry.TestBase.Test07;
using Utlity;

namespace Entry.TestBase.Test07
{
    /// <summary>
    /// 土易损性 试验记录表-塑限
    /// </summary>
    [Serializable]
    public class Test070102DetailEntry : TestGroupDetail
    {
        #region 构造函数
        /// <summary>
        /// Binds each calculation delegate to its formula. The AutoGet helpers compute only through
        /// these public fields, so reassigning one changes how the matching value is derived.
        /// </summary>
        public Test070102DetailEntry()
        {
            //计算函数
            GetmWet = (mTubeAndWet, mTube) =>
            {
                return mTubeAndWet - mTube;
            };
            GetdWet = (mWet, Vtube) =>
            {
                // Has no zero check of its own. AutoGetdWet calls it only with a non-zero volume.
                return mWet / Vtube;
            };
            GetmWater = (m2, m3) =>
            {
                return m2 - m3;
            };
            GetmDry = (m3, m1) =>
            {
                return m3 - m1;
            };
            Getw = (m1, m2) =>
            {
                // Returns the first argument as a percentage of the second: water 6.30 g over dry
                // soil 32.10 g gives about 19.63. AutoGetw1 and AutoGetw2 keep the divisor from
                // being zero.
                return m1 / m2 * 100;
            };
            GetdDry = (dWet, wAvg) =>
            {
                // Turns the percentage into a fraction before dividing: wet density 2.34 with an
                // average water content of 20 gives 2.34 / 1.2 = 1.95.
                return dWet / (1 + (decimal)0.01 * wAvg);
            };
            GetwAvg = (w1, w2) =>
            {
                // Plain mean of the two water contents: 19.6 and 20.1 give 19.85.
                return (w1 + w2) / 2;
            };
        }

        #endregion

        #region 计算函数

        /// <summary>
        /// 进行湿土质量计算
        /// formula：
        /// 湿土质量=环刀与湿土质量－环刀质量
        /// </summary>
        public Func<decimal, decimal, decimal> GetmWet;
        /// <summary>
        /// formula：
        ///湿密度=湿土质量/湿土体积
        /// </summary>
        public Func<decimal, decimal, decimal> GetdWet;
        /// <summary>
        /// formula：
        ///水质量=(湿土+盒质量)-(干土+盒质量）
        /// </summary>
        public Func<decimal, decimal, decimal> GetmWater;
        /// <summary>
        /// formula：
        ///干土质量=(干土+盒质量)-(盒质量）
        /// </summary>
        public Func<decimal, decimal, decimal> GetmDry;
        /// <summary>
        /// formula：
        ///含水率（％）=水质量/干土质量*100
        /// </summary>
        public Func<decimal, decimal, decimal> Getw;
        /// <summary>
        /// formula：
        ///干密度=（湿密度/（1．0+0．01W）
        /// </summary>
        public Func<decimal, decimal, decimal> GetdDry;
        /// <summary>
        /// formula：
        ///平均值=（WA1+WA2）/2
        /// </summary>
        public Func<decimal, decimal, decimal> GetwAvg;

        /// <summary>
        /// Returns true when the two water contents differ by more than 1, so true means the pair
        /// is rejected. 20.3 and 21.5 differ by 1.2 and fail; a gap of exactly 1 still passes.
        /// </summary>
        private bool ValidatawAvg(decimal w1, decimal w2)
        {
            decimal d = Math.Abs(w1 - w2);
            if (d > 1)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Text sent through SetMsg when AutoGetwAvg rejects a pair.
        /// </summary>
        private const string AVG_MSG1 = "两个含水量的平行差值超限，请重新试验！";
        /// <summary>
        /// The field: target keeps the event's subscriber list out of serialization of this
        /// [Serializable] object. After deserialization it is null until something subscribes,
        /// which the null checks before every raise allow.
        /// </summary>
        [field: NonSerialized]
        public event Action<string> SetMsg;
        #endregion


        /// <summary>
        /// Table of box codes and masses used by Autom1_1st and Autom1_2nd. BoxList and PBoxList
        /// share this field, and setting either recalculates nothing. Box masses are looked up
        /// again only when PBox1st or PBox2nd changes.
        /// </summary>
        private List<BoxMassMappingEntry> boxList;
        public List<BoxMassMappingEntry> BoxList { get { return boxList; } set { boxList = value; } }
        public List<BoxMassMappingEntry> PBoxList { get { return boxList; } set { boxList = value; } }

        #region 属性

        /// <summary>
        /// 组序号
        /// </summary>
        private int? _groupserial;
        /// <summary>
        /// Plain properties like this one only store the value. Their P-prefixed twins further down
        /// write the same field and start recalculation, so values loaded through the plain
        /// properties never refresh derived fields.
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
        /// 试验序号
        /// </summary>
        private int? _testserial;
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
        /// 水的质量/g 
        /// </summary>
        private decimal? _mwater;
        public decimal? mWater
        {
            get
            {
                return _mwater;
            }
            set
            {
                _mwater = value;
            }
        }
        /// <summary>
        /// 环刀加湿样质量/g 
        /// </summary>
        private decimal? _mtubeandwet;
        public decimal? mTubeAndWet
        {
            get
            {
                return _mtubeandwet;
            }
            set
            {
                _mtubeandwet = value;
            }
        }
        /// <summary>
        /// 环刀质量/g 
        /// </summary>
        private decimal? _mtube;
        public decimal? mTube
        {
            get
            {
                return _mtube;
            }
            set
            {
                _mtube = value;
            }
        }
        /// <summary>
        /// 湿土质量/g 
        /// </summary>
        private decimal? _mwet;
        public decimal? mWet
        {
            get
            {
                return _mwet;
            }
            set
            {
                _mwet = value;
            }
        }
        /// <summary>
        /// 湿密度/(g/cm3）
        /// </summary>		
        private decimal? _dwet;
        public decimal? dWet
        {
            get
            {
                return _dwet;
            }
            set
            {
                _dwet = value;
            }
        }
        /// <summary>
        /// 干密度/(g/cm3）
        /// </summary>		
        private decimal? _ddry;
        public decimal? dDry
        {
            get
            {
                return _ddry;
            }
            set
            {
                _ddry = value;
            }
        }
        /// <summary>
        /// 第一次的盒编号 
        /// </summary>		
        private string _box1st;
        public string Box1st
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
        /// <summary>
        /// 第一次的盒的质量/g 
        /// </summary>		
        private decimal? _m1_1st;
        public decimal? m1_1st
        {
            get
            {
                return _m1_1st;
            }
            set
            {
                _m1_1st = value;
            }
        }
        /// <summary>
        /// 第一次的湿土样加盒质量/g 
        /// </summary>		
        private decimal? _m2_1st;
        public decimal? m2_1st
        {
            get
            {
                return _m2_1st;
            }
            set
            {
                _m2_1st = value;
            }
        }
        /// <summary>
        /// 第一次的干土样加盒质量/g 
        /// </summary>
        private decimal? _m3_1st;
        public decimal? m3_1st
        {
            get
            {
                return _m3_1st;
            }
            set
            {
                _m3_1st = value;
            }
        }
        /// <summary>
        /// 第一次的水的质量/g 
        /// </summary>		
        private decimal? _mwater1st;
        public decimal? mWater1st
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
        /// <summary>
        /// 第一次的干土的质量/g 
        /// </summary>		
        private decimal? _mdry1st;
        public decimal? mDry1st
        {
            get
            {
                return _mdry1st;
            }
            set
            {
                _mdry1st = value;
            }
        }
        /// <summary>
        /// 第一次的含水率/% 
        /// </summary>		
        private decimal? _w1st;
        public decimal? w1st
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
        /// <summary>
        /// 第二次的盒编号 
        /// </summary>		
        private string _box2nd;
        public string Box2nd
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
        /// <summary>
        /// 第二次的盒的质量/g 
        /// </summary>
        private decimal? _m1_2nd;
        public decimal? m1_2nd
        {
            get
            {
                return _m1_2nd;
            }
            set
            {
                _m1_2nd = value;
            }
        }
        /// <summary>
        /// 第二次的湿土样加盒质量/g 
        /// </summary>
        private decimal? _m2_2nd;
        public decimal? m2_2nd
        {
            get
            {
                return _m2_2nd;
            }
            set
            {
                _m2_2nd = value;
            }
        }
        /// <summary>
        /// 第二次的干土样加盒质量/g 
        /// </summary>
        private decimal? _m3_2nd;
        public decimal? m3_2nd
        {
            get
            {
                return _m3_2nd;
            }
            set
            {
                _m3_2nd = value;
            }
        }
        /// <summary>
        /// 第二次的水的质量/g 
        /// </summary>
        private decimal? _mwater2nd;
        public decimal? mWater2nd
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
        /// <summary>
        /// 第二次的干土的质量/g 
        /// </summary>
        private decimal? _mdry2nd;
        public decimal? mDry2nd
        {
            get
            {
                return _mdry2nd;
            }
            set
            {
                _mdry2nd = value;
            }
        }
        /// <summary>
        /// 第二次的含水率/% 
        /// </summary>
        private decimal? _w2nd;
        public decimal? w2nd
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
        /// <summary>
        /// 平均含水率/% 
        /// </summary>	
        private decimal? _wavg;
        public decimal? wAvg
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
        /// <summary>
        /// 击振状态
        /// </summary>	
        private string _vibrationstate;
        public string VibrationState
        {
            get
            {
                return _vibrationstate;
            }
            set
            {
                _vibrationstate = value;
            }
        }

        /// <summary>
        /// 组序号
        /// </summary>
        [IgnoreProperty]
        public int? PGroupSerial
        {
            get
            {
                return _groupserial;
            }
            set
            {
                _groupserial = value;
                // OnValueChangedCals has no branch for this name, so the call only leads to
                // RefreshData.
                OnValueChangedCals("PGroupSerial");
            }
        }
        /// <summary>
        /// 试验序号
        /// </summary>
        [IgnoreProperty]
        public int? PTestSerial
        {
            get
            {
                return _testserial;
            }
            set
            {
                _testserial = value;
                OnValueChangedCals("PTestSerial");
            }
        }
        /// <summary>
        /// 水的质量/g 
        /// </summary>
        [IgnoreProperty]
        public decimal? PmWater
        {
            get
            {
                return _mwater;
            }
            set
            {
                _mwater = value;
                // No branch reacts to PmWater either, so this setter only triggers RefreshData.
                OnValueChangedCals("PmWater");
            }
        }
        /// <summary>
        /// 环刀加湿样质量/g 
        /// </summary>
        [IgnoreProperty]
        public decimal? PmTubeAndWet
        {
            get
            {
                return _mtubeandwet;
            }
            set
            {
                _mtubeandwet = value;
                // Starts the longest chain: wet mass, then wet density through PmWet, then dry
                // density through PdWet.
                OnValueChangedCals("PmTubeAndWet");
            }
        }
        /// <summary>
        /// 环刀质量/g 
        /// </summary>
        [IgnoreProperty]
        public decimal? PmTube
        {
            get
            {
                return _mtube;
            }
            set
            {
                _mtube = value;
                OnValueChangedCals("PmTube");
            }
        }
        /// <summary>
        /// 湿土质量/g 
        /// </summary>
        [IgnoreProperty]
        public decimal? PmWet
        {
            get
            {
                return _mwet;
            }
            set
            {
                _mwet = value;
                OnValueChangedCals("PmWet");
            }
        }
        /// <summary>
        /// 湿密度/(g/cm3）
        /// </summary>		
        [IgnoreProperty]
        public decimal? PdWet
        {
            get
            {
                return _dwet;
            }
            set
            {
                _dwet = value;
                // Triggers AutoGetdDry, so a new wet density carries through to dry density
                // straight away.
                OnValueChangedCals("PdWet");
            }
        }
        /// <summary>
        /// 干密度/(g/cm3）
        /// </summary>		
        [IgnoreProperty]
        public decimal? PdDry
        {
            get
            {
                return _ddry;
            }
            set
            {
                _ddry = value;
                // Dry density is the end of the chain; no branch reacts to this name.
                OnValueChangedCals("PdDry");
            }
        }
        /// <summary>
        /// 第一次的盒编号 
        /// </summary>		
        [IgnoreProperty]
        public string PBox1st
        {
            get
            {
                return _box1st;
            }
            set
            {
                _box1st = value;
                // Triggers the box-mass lookup in BoxList for the new first box code.
                OnValueChangedCals("PBox1st");
            }
        }
        /// <summary>
        /// 第一次的盒的质量/g 
        /// </summary>		
        [IgnoreProperty]
        public decimal? Pm1_1st
        {
            get
            {
                return _m1_1st;
            }
            set
            {
                _m1_1st = value;
                // A new box mass recomputes the first dry mass and then the first water content.
                OnValueChangedCals("Pm1_1st");
            }
        }
        /// <summary>
        /// 第一次的湿土样加盒质量/g 
        /// </summary>		
        [IgnoreProperty]
        public decimal? Pm2_1st
        {
            get
            {
                return _m2_1st;
            }
            set
            {
                _m2_1st = value;
                OnValueChangedCals("Pm2_1st");
            }
        }
        /// <summary>
        /// 第一次的干土样加盒质量/g 
        /// </summary>
        [IgnoreProperty]
        public decimal? Pm3_1st
        {
            get
            {
                return _m3_1st;
            }
            set
            {
                _m3_1st = value;
                OnValueChangedCals("Pm3_1st");
            }
        }
        /// <summary>
        /// 第一次的水的质量/g 
        /// </summary>		
        [IgnoreProperty]
        public decimal? PmWater1st
        {
            get
            {
                return _mwater1st;
            }
            set
            {
                _mwater1st = value;
                // No branch reacts to this name. The helpers that set it call AutoGetw1
                // themselves.
                OnValueChangedCals("PmWater1st");
            }
        }
        /// <summary>
        /// 第一次的干土的质量/g 
        /// </summary>		
        [IgnoreProperty]
        public decimal? PmDry1st
        {
            get
            {
                return _mdry1st;
            }
            set
            {
                _mdry1st = value;
                OnValueChangedCals("PmDry1st");
            }
        }
        /// <summary>
        /// 第一次的含水率/% 
        /// </summary>		
        [IgnoreProperty]
        public decimal? Pw1st
        {
            get
            {
                return _w1st;
            }
            set
            {
                _w1st = value;
                // A new first water content recomputes the average, which in turn recomputes dry
                // density.
                OnValueChangedCals("Pw1st");
            }
        }
        /// <summary>
        /// 第二次的盒编号 
        /// </summary>		
        [IgnoreProperty]
        public string PBox2nd
        {
            get
            {
                return _box2nd;
            }
            set
            {
                _box2nd = value;
                OnValueChangedCals("PBox2nd");
            }
        }
        /// <summary>
        /// 第二次的盒的质量/g 
        /// </summary>
        [IgnoreProperty]
        public decimal? Pm1_2nd
        {
            get
            {
                return _m1_2nd;
            }
            set
            {
                _m1_2nd = value;
                OnValueChangedCals("Pm1_2nd");
            }
        }
        /// <summary>
        /// 第二次的湿土样加盒质量/g 
        /// </summary>
        [IgnoreProperty]
        public decimal? Pm2_2nd
        {
            get
            {
                return _m2_2nd;
            }
            set
            {
                _m2_2nd = value;
                OnValueChangedCals("Pm2_2nd");
            }
        }
        /// <summary>
        /// 第二次的干土样加盒质量/g 
        /// </summary>
        [IgnoreProperty]
        public decimal? Pm3_2nd
        {
            get
            {
                return _m3_2nd;
            }
            set
            {
                _m3_2nd = value;
                OnValueChangedCals("Pm3_2nd");
            }
        }
        /// <summary>
        /// 第二次的水的质量/g 
        /// </summary>
        [IgnoreProperty]
        public decimal? PmWater2nd
        {
            get
            {
                return _mwater2nd;
            }
            set
            {
                _mwater2nd = value;
                OnValueChangedCals("PmWater2nd");
            }
        }
        /// <summary>
        /// 第二次的干土的质量/g 
        /// </summary>
        [IgnoreProperty]
        public decimal? PmDry2nd
        {
            get
            {
                return _mdry2nd;
            }
            set
            {
                _mdry2nd = value;
                OnValueChangedCals("PmDry2nd");
            }
        }
        /// <summary>
        /// 第二次的含水率/% 
        /// </summary>
        [IgnoreProperty]
        public decimal? Pw2nd
        {
            get
            {
                return _w2nd;
            }
            set
            {
                _w2nd = value;
                OnValueChangedCals("Pw2nd");
            }
        }
        /// <summary>
        /// 平均含水率/% 
        /// </summary>	
        [IgnoreProperty]
        public decimal? PwAvg
        {
            get
            {
                return _wavg;
            }
            set
            {
                _wavg = value;
                // Triggers AutoGetdDry, including when AutoGetwAvg clears the average to null.
                OnValueChangedCals("PwAvg");
            }
        }
        /// <summary>
        /// 击振状态
        /// </summary>	
        [IgnoreProperty]
        public string PVibrationState
        {
            get
            {
                return _vibrationstate;
            }
            set
            {
                _vibrationstate = value;
                // No branch reacts to this name, so the setter only triggers RefreshData.
                OnValueChangedCals("PVibrationState");
            }
        }

        private decimal? _vtube;
        /// <summary>
        /// Ring volume. This plain setter triggers nothing; only PVtube recomputes wet density.
        /// </summary>
        public decimal? Vtube
        {
            get
            {
                return _vtube;
            }
            set
            {
                _vtube = value;
            }
        }
        /// <summary>
        /// 环刀体积/cm3 
        /// </summary>
        [IgnoreProperty]
        public decimal? PVtube
        {
            get
            {
                return _vtube;
            }
            set
            {
                _vtube = value;
                // Recomputes wet density from the current wet mass and the new volume.
                OnValueChangedCals("PVtube");
            }
        }
        #endregion

        /// <summary>
        /// Maps a P property name to the helpers that depend on it. Each helper writes through P
        /// setters, which call back into this method, so dependents further down the chain update
        /// recursively. Names without a branch fall through to RefreshData.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // Either ring-related mass changes the wet mass, and PmWet's setter then continues
                // to wet density.
                if (propertyName == "PmTubeAndWet" || propertyName == "PmTube")//质量-湿土+环刀 、质量-环刀
                {
                    AutoGetmWet();//mtubeandwet,mtube
                }
                // Water mass comes first because AutoGetw1 reads PmWater1st. Setting PmWater1st
                // has no branch of its own, so the water content must be recomputed here
                // explicitly.
                if (propertyName == "Pm2_1st")
                {
                    AutoGetmWater1();//质量-水分
                    AutoGetw1();
                }
                if (propertyName == "Pm2_2nd")
                {
                    AutoGetmWater2();//质量-水分
                    AutoGetw2();

                }
                // The box mass is subtracted in the dry-mass formula, so both the dry mass and the
                // water content change.
                if (propertyName == "Pm1_1st")//盒质量
                {
                    AutoGetmDry1();
                    AutoGetw1();
                }
                if (propertyName == "Pm1_2nd")//盒质量
                {
                    AutoGetmDry2();
                    AutoGetw2();
                }
                // Autom1_1st sets Pm1_1st, which re-enters this method and already recomputes dry
                // mass and the first water content. The AutoGetw1 call afterwards repeats that
                // with the same inputs.
                if (propertyName == "PBox1st")//获取盒质量1
                {
                    Autom1_1st();
                    AutoGetw1();
                }
                if (propertyName == "PBox2nd")//获取盒质量2
                {
                    Autom1_2nd();
                    AutoGetw2();
                }
                // Only the volume is checked against zero in AutoGetdWet, so clearing or zeroing
                // it clears wet density.
                if (propertyName == "PVtube") // 环刀体积
                {
                    AutoGetdWet();
                }
                // The dry-soil-plus-box mass feeds both water mass and dry mass, so both run
                // before AutoGetw1, which reads them.
                if (propertyName == "Pm3_1st") // 干土样加盒质量
                {
                    AutoGetmWater1();
                    AutoGetmDry1();
                    AutoGetw1();
                }
                if (propertyName == "Pm3_2nd") // 干土样加盒质量
                {
                    AutoGetmWater2();
                    AutoGetmDry2();
                    AutoGetw2();
                }
                if (propertyName == "PmWet")
                {
                    AutoGetdWet();
                }
                // Either water content can complete or break the pair, so both names recompute the
                // average.
                if (propertyName == "Pw1st" || propertyName == "Pw2nd")
                {
                    AutoGetwAvg();
                }
                // Dry density needs both wet density and the average water content, so a change to
                // either recomputes it.
                if (propertyName == "PdWet" || propertyName == "PwAvg")
                {
                    AutoGetdDry();
                }
                // Forwards the OverProofInfo text to SetMsg subscribers when this name is passed
                // in. No other branch reads it.
                if (propertyName == "OverProofInfo")
                {
                    if (SetMsg != null)
                    {
                        SetMsg(OverProofInfo);
                    }
                }
                //刷新界面数据显示
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                // Nested calls log and rethrow too, so a failure deep in a cascade is logged once
                // at each level it passes through.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        #region 计算项

        #region 湿密度

        /// <summary>
        /// 进行湿土质量计算
        /// formula：
        /// 湿土质量=环刀与湿土质量－环刀质量
        /// </summary>
        private void AutoGetmWet()
        {
            // A missing ring mass or ring-plus-wet mass clears the wet mass, and through PmWet's
            // setter also wet and dry density.
            if (PmTubeAndWet == null || PmTube == null)
            {
                this.PmWet = null;
            }
            else
            {
                // Ring-plus-wet 185.6 g minus ring 45.2 g gives 140.4 g, passed to RoundNumeric
                // with argument 1.
                this.PmWet = DataConvert.RoundNumeric(GetmWet((decimal)PmTubeAndWet, (decimal)PmTube), 1);
            }
        }
        /// <summary>
        /// formula：
        ///湿密度=湿土质量/湿土体积
        /// </summary>
        private void AutoGetdWet()
        {
            // A null or zero volume clears wet density instead of dividing by zero.
            if (PmWet == null || PVtube == null || PVtube == 0)
            {
                this.PdWet = null;
            }
            else
            {
                // 140.4 g over a 60 cm3 ring gives 2.34. Setting PdWet then recomputes dry
                // density.
                this.PdWet = DataConvert.RoundNumeric(GetdWet((decimal)PmWet, (decimal)PVtube), 3);
            }
        }


        #endregion


        #region 含水量

        /// <summary>
        /// formula：
        ///水质量=(湿土+盒质量)-(干土+盒质量）
        /// </summary>
        private void AutoGetmWater1()
        {
            // Water mass needs both the wet-plus-box and the dry-plus-box weighings of the first
            // box.
            if (Pm2_1st == null || Pm3_1st == null)
            {
                this.PmWater1st = null;
            }
            else
            {
                // GetmWater takes the wet weighing first: 58.40 minus 52.10 gives 6.30 g.
                this.PmWater1st = DataConvert.RoundNumeric(GetmWater((decimal)Pm2_1st, (decimal)Pm3_1st), 2);
            }
        }
        /// <summary>
        /// formula：
        ///水质量=(湿土+盒质量)-(干土+盒质量）
        /// </summary>
        private void AutoGetmWater2()
        {
            // Same calculation for the second box, writing PmWater2nd.
            if (Pm2_2nd == null || Pm3_2nd == null)
            {
                this.PmWater2nd = null;
            }
            else
            {
                this.PmWater2nd = DataConvert.RoundNumeric(GetmWater((decimal)Pm2_2nd, (decimal)Pm3_2nd), 2);
            }
        }
        /// <summary>
        /// formula：
        ///干土质量=(干土+盒质量)-(盒质量）
        /// </summary>
        private void AutoGetmDry1()
        {
            // The dry mass needs both the box mass and the dry-plus-box weighing.
            if (Pm1_1st == null || Pm3_1st == null)
            {
                this.PmDry1st = null;
            }
            else
            {
                // GetmDry takes the dry-plus-box weighing first and the box mass second: 52.10
                // minus 20.00 gives 32.10 g.
                this.PmDry1st = DataConvert.RoundNumeric(GetmDry((decimal)Pm3_1st, (decimal)Pm1_1st), 2);
            }
        }
        /// <summary>
        /// formula：
        ///干土质量=(干土+盒质量)-(盒质量）
        /// </summary>
        private void AutoGetmDry2()
        {
            // Same calculation for the second box, writing PmDry2nd.
            if (Pm1_2nd == null || Pm3_2nd == null)
            {
                this.PmDry2nd = null;
            }
            else
            {
                this.PmDry2nd = DataConvert.RoundNumeric(GetmDry((decimal)Pm3_2nd, (decimal)Pm1_2nd), 2);
            }
        }


        /// <summary>
        /// formula：
        ///含水率（％）=水质量/干土质量*100
        /// </summary>
        private void AutoGetw1()
        {
            // A zero dry mass clears the water content instead of dividing by zero.
            if (PmWater1st == null || PmDry1st == null || PmDry1st == 0)
            {
                this.Pw1st = null;
            }
            else
            {
                // 6.30 over 32.10 gives about 19.63 before RoundNumeric with argument 1. Setting
                // Pw1st then recomputes the average.
                this.Pw1st = DataConvert.RoundNumeric(Getw((decimal)PmWater1st, (decimal)PmDry1st), 1);
            }
        }
        /// <summary>
        /// formula：
        ///含水率（％）=水质量/干土质量*100
        /// </summary>
        private void AutoGetw2()
        {
            // Same guard for the second box, so a zero dry mass clears Pw2nd.
            if (PmWater2nd == null || PmDry2nd == null || PmDry2nd == 0)
            {
                this.Pw2nd = null;

            }
            else
            {
                // Setting Pw2nd recomputes the average just as Pw1st does.
                this.Pw2nd = DataConvert.RoundNumeric(Getw((decimal)PmWater2nd, (decimal)PmDry2nd), 1);
            }
        }
        #endregion


        /// <summary>
        /// formula：
        ///干密度=（湿密度/（1．0+0．01W）
        /// </summary>
        private void AutoGetdDry()
        {
            // A rejected water-content pair leaves PwAvg null, so dry density is cleared along
            // with it.
            if (PdWet == null || PwAvg == null)
            {
                this.PdDry = null;
            }
            else
            {
                // With wet density 2.34 and an average of 20, this gives 1.95 before RoundNumeric
                // with argument 3.
                this.PdDry = DataConvert.RoundNumeric(GetdDry((decimal)PdWet, (decimal)PwAvg), 3);
            }
        }

        /// <summary>
        /// formula：
        ///平均值=（WA1+WA2）/2
        /// </summary>
        private void AutoGetwAvg()
        {
            // Sends string.Empty first, so subscribers replace any earlier over-limit message on
            // every recomputation.
            if (SetMsg != null)
            {
                SetMsg(string.Empty);
            }
            // When one water content is missing, the other one stands in as the average. When both
            // are missing, PwAvg ends as null.
            if (Pw1st == null || Pw2nd == null)
            {
                if (!Pw1st.HasValue)
                {
                    PwAvg = Pw2nd;
                }

                if (!Pw2nd.HasValue)
                {
                    PwAvg = Pw1st;
                }
            }
            else
            {
                // Averages only when the pair passes ValidatawAvg, meaning the values differ by at
                // most 1.
                if (!ValidatawAvg((decimal)Pw1st, (decimal)Pw2nd))
                {
                    // 19.6 and 20.1 differ by 0.5, so the average 19.85 is passed to RoundNumeric
                    // with argument 1.
                    PwAvg = DataConvert.RoundNumeric(GetwAvg((decimal)Pw1st, (decimal)Pw2nd), 1);
                }
                else
                {
                    // Clearing the average cascades through PwAvg's setter to clear dry density
                    // before the warning text is sent.
                    PwAvg = null;

                    if (SetMsg != null)
                    {
                        SetMsg(AVG_MSG1);
                    }
                }
            }
        }
        #region 盒质量
        /// <summary>
        ///第一次的盒的质量/g 
        /// </summary>
        private void Autom1_1st()
        {
            // Without a box table there is nothing to match, so the first box mass is cleared.
            if (BoxList == null)
            {
                Pm1_1st = null;
            }
            else
            {
                // Compares BoxCode with Box1st using string equality. If several entries share the
                // code, the first in list order wins.
                var query = from box in BoxList
                            where box.BoxCode == this.Box1st
                            select box.mBox;
                var list = query.ToList();
                if (list.Count > 0)
                {
                    Pm1_1st = list[0];
                }
                else
                {
                    // An unknown or null box code clears the mass, which through Pm1_1st's setter
                    // also clears the first dry mass and water content.
                    Pm1_1st = null;
                }
            }
        }


        /// <summary>
        ///第二次的盒的质量/g 
        /// </summary>
        private void Autom1_2nd()
        {
            // Same lookup for the second box, keyed by Box2nd and writing Pm1_2nd. A missing table
            // or unmatched code clears it.
            if (BoxList == null)
            {
                Pm1_2nd = null;
            }
            else
            {
                var query = from box in BoxList
                            where box.BoxCode == this.Box2nd
                            select box.mBox;
                var list = query.ToList();
                if (list.Count > 0)
                {
                    Pm1_2nd = list[0];
                }
                else
                {
                    Pm1_2nd = null;
                }
            }
        }


        #endregion

        #endregion
    }
}
