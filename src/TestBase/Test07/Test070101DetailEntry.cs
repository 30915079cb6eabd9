/*
 * Holds one row of a soil moisture-content and density test and recomputes its derived values
 * whenever an input changes. Entered values go through the P-prefixed setters, which write the
 * shared backing fields and call OnDetailPropertyChanged. That method dispatches by property name
 * to the AutoGet methods, whose results are themselves assigned through P setters, so one input
 * cascades down the chain: masses, then moisture contents, then their average, then wet and dry
 * density. The plain-named properties share the same fields but set them without any
 * recalculation. When the two moisture contents differ by more than 1, the average is cleared and
 * a message reaches SetMsg subscribers through OverProofInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utlity;
using Entry.TestBase.Test01;

namespace Entry.TestBase.Test07
{
    /// <summary>
    /// 土的含水率试验（T0118.1）计算录入实体
    /// </summary>
    [Serializable]
    public class Test070101DetailEntry : TestGroupDetail 
    {
        /// <summary>
        /// 含水量平行差值超限提示
        /// </summary>
        private const string Msg = "两个含水量的平行差值超限，请重新试验！";
        /// <summary>
        /// 显示是否是不显示的空行
        /// </summary>
        private bool _isNullEntry;
        /// <summary>
        /// 自动计算 湿土质量(mw)的Func
        /// </summary>
        public Func<decimal, decimal, decimal> GetmWet = (mTubeAndWet, mTube) => mTubeAndWet - mTube;
        /// <summary>
        /// 自动计算水的质量的Func
        /// </summary>
        public Func<decimal, decimal, decimal> GetmWater = (m2, m3) => (m2 - m3);
        /// <summary>
        /// 自动计算干土质量的Func
        /// </summary>
        public Func<decimal, decimal, decimal> GetmSoil = (m3, m1) => (m3 - m1);
        /// <summary>
        /// 自动计算湿密度的Func
        /// </summary>
        public Func<decimal, decimal, decimal> GetdWet = (mWet, Vtube) => mWet / Vtube;
        /// <summary> 
        /// 自动计算含水率的Func
        /// </summary>
        public Func<decimal, decimal, decimal, decimal> Getw = (m2_1st, m3_1st, m1_1st) => ((m2_1st - m3_1st) / (m3_1st - m1_1st) * 100);
        /// <summary>
        /// 自动计算两次含水率平均值的Func
        /// </summary>
        public Func<decimal, decimal, decimal> GetwAvg = (w1, w2) => (w1 + w2) / 2;
        /// <summary>
        /// 自动计算干密度的Func
        /// </summary>
        public Func<decimal, decimal, decimal> GetdDry = (dWet, wAvg) => dWet / (1.00M + (0.01M * wAvg));
        /// <summary>
        /// 表示已输入控件即将刷新
        /// </summary>
        [NonSerialized]
        public Action RefreshMsg;
        /// <summary>
        /// 目前控件已有数据的刷新提示事件
        /// </summary>
        [NonSerialized]
        private Action<string> setMsgHandler;
        /// <summary>
        /// 含水率平行差值超限提示被注册外部调用的函数
        /// </summary>
        public event Action<string> SetMsg
        {
            // Subscribers are kept in setMsgHandler, which is NonSerialized, so a deserialized
            // instance starts with no subscribers and has to be subscribed again.
            add { this.setMsgHandler += value; }
            remove { this.setMsgHandler -= value; }
        }
        /// <summary>
        /// 含水量平行差值超限判断函数，返回值为true则两个值相差超过了1
        /// </summary>
        /// <param name="w1">含水量的第一个值</param>
        /// <param name="w2">含水量的第二个值</param>
        private bool ValidatawAvg(decimal w1, decimal w2)
        {
            // Exactly 1 apart is within the limit: 20.0 and 21.0 give 1.0, which is not greater
            // than 1, so the result is false; 20.0 and 21.5 give 1.5, so it is true. Math.Abs
            // makes the order of w1 and w2 irrelevant.
            decimal value = Math.Abs(w1 - w2);
            if (value > 1)
                return true;
            else 
                return false;
        }
        /// <summary>
        /// 盒质量绑定数据
        /// </summary>
        private List<BoxMassMappingEntry> boxList;
        /// <summary>
        /// 构造函数
        /// </summary>
        public Test070101DetailEntry()
        {
            // The flag starts false, SetNoNull is the only member that sets it to true, and the
            // private setter keeps outside code from changing it directly.
            IsNullEntry = false;
        }
        /// <summary>
        /// 判断是否是不显示的空行
        /// </summary>
        public bool IsNullEntry
        {
            get { return this._isNullEntry; }
            private set { this._isNullEntry = value; }
        }
        /// <summary>
        /// 盒质量绑定数据
        /// </summary>
        public List<BoxMassMappingEntry> BoxList
        {
            get
            {
                return this.boxList;
            }
            set
            {
                // Replacing the list does not recompute Pm1_1st or Pm1_2nd; box masses are looked
                // up again only when PBox1st or PBox2nd is set.
                this.boxList = value;
                this.BoxListChanged();
            }
        }
        #region 属性
        /// <summary>
        /// PK
        /// </summary>
        private int _testdata1id;
        /// <summary>
        /// 表单PK
        /// </summary>
        private string _testserialid;
        /// <summary>
        /// 组次，一组对应多行，根据组次查询，计入明细list
        /// </summary>
        private int? _groupserial;
        /// <summary>
        /// 行次，一组中有几行，按几行填入并计算
        /// </summary>
        private int? _testserial;
        /// <summary>
        /// 水的质量(g)  (自动计算)
        /// </summary>
        private decimal? _mwater;
        /// <summary>
        /// 环刀加湿土质量(g)
        /// </summary>
        private decimal? _mtubeandwet;
        /// <summary>
        /// 环刀质量(g)
        /// </summary>
        private decimal? _mtube;
        /// <summary>
        /// 湿土质量(g)  (自动计算)
        /// </summary>
        private decimal? _mwet;
        /// <summary>
        /// 湿密度(g/cm3)  (自动计算)
        /// </summary>
        private decimal? _dwet;
        /// <summary>
        /// 干密度(g/cm3)  (自动计算)
        /// </summary>
        private decimal? _ddry;
        /// <summary>
        /// 第一次盒号
        /// </summary>
        private string _box1st;
        /// <summary>
        /// 第一次_盒质量(g) 
        /// </summary>
        private decimal? _m1_1st;
        /// <summary>
        /// 第一次_盒加湿土质量(g) 
        /// </summary>
        private decimal? _m2_1st;
        /// <summary>
        /// 第一次_盒加干土质量(g) 
        /// </summary>
        private decimal? _m3_1st;
        /// <summary>
        /// 第一次_水的质量(g) (自动计算)
        /// </summary>
        private decimal? _mwater1st;
        /// <summary>
        /// 第一次_干土质量(g) (自动计算)
        /// </summary>
        private decimal? _mdry1st;
        /// <summary>
        /// 第一次_含水率(%) (自动计算)
        /// </summary>
        private decimal? _w1st;
        /// <summary>
        /// 第二次盒号
        /// </summary>
        private string _box2nd;
        /// <summary>
        /// 第二次_盒质量(g) 
        /// </summary>
        private decimal? _m1_2nd;
        /// <summary>
        /// 第二次_盒加湿土质量(g) 
        /// </summary>
        private decimal? _m2_2nd;
        /// <summary>
        /// 第二次_盒加干土质量(g) 
        /// </summary>
        private decimal? _m3_2nd;
        /// <summary>
        /// 第二次_水的质量(g) (自动计算)
        /// </summary>
        private decimal? _mwater2nd;
        /// <summary>
        /// 第二次_干土质量(g) (自动计算)
        /// </summary>
        private decimal? _mdry2nd;
        /// <summary>
        /// 第二次_含水率(%) (自动计算)
        /// </summary>
        private decimal? _w2nd;
        /// <summary>
        /// 两次含水率平均值(%) (自动计算)
        /// </summary>
        private decimal? _wavg;
        /// <summary>
        /// Vtube1.21-1.设计公式
        /// </summary>
        private decimal? _Vtube;
        /// <summary>
        /// 自动计算过程中，如果有超限值，在此添加提示信息
        /// </summary>
        private string _overProofInfo;
        /// <summary>
        /// PK
        /// </summary>
        public int TestData1ID
        {
            get
            {
                return this._testdata1id;
            }
            set
            {
                this._testdata1id = value;
            }
        }
        /// <summary>
        /// 表单PK
        /// </summary>
        public string TestSerialID
        {
            get
            {
                return this._testserialid;
            }
            set
            {
                this._testserialid = value;
            }
        }
        /// <summary>
        /// 组次，一组对应多行，根据组次查询，计入明细list
        /// </summary>
        public int? GroupSerial
        {
            get
            {
                return this._groupserial;
            }
            set
            {
                this._groupserial = value;
            }
        }
        /// <summary>
        /// 行次，一组中有几行，按几行填入并计算
        /// </summary>
        public int? TestSerial
        {
            get
            {
                return this._testserial;
            }
            set
            {
                this._testserial = value;
            }
        }
        /// <summary>
        /// 水的质量(g)  (自动计算)
        /// </summary>
        public decimal? mWater
        {
            get
            {
                return this._mwater;
            }
            set
            {
                this._mwater = value;
            }
        }
        /// <summary>
        /// 环刀加湿土质量(g)
        /// </summary>
        public decimal? mTubeAndWet
        {
            get
            {
                return this._mtubeandwet;
            }
            set
            {
                this._mtubeandwet = value;
            }
        }
        /// <summary>
        /// 环刀质量(g)
        /// </summary>
        public decimal? mTube
        {
            get
            {
                return this._mtube;
            }
            set
            {
                this._mtube = value;
            }
        }
        /// <summary>
        /// 湿土质量(g)  (自动计算)
        /// </summary>
        public decimal? mWet
        {
            get
            {
                return this._mwet;
            }
            set
            {
                this._mwet = value;
            }
        }
        /// <summary>
        /// 湿密度(g/cm3)  (自动计算)
        /// </summary>
        public decimal? dWet
        {
            get
            {
                return this._dwet;
            }
            set
            {
                this._dwet = value;
            }
        }
        /// <summary>
        /// 干密度(g/cm3)  (自动计算)
        /// </summary>
        public decimal? dDry
        {
            get
            {
                return this._ddry;
            }
            set
            {
                this._ddry = value;
            }
        }
        /// <summary>
        /// 第一次盒号
        /// </summary>
        public string Box1st
        {
            get
            {
                return this._box1st;
            }
            set
            {
                this._box1st = value;
            }
        }
        /// <summary>
        /// 第一次_盒质量(g) 
        /// </summary>
        public decimal? m1_1st
        {
            get
            {
                return this._m1_1st;
            }
            set
            {
                this._m1_1st = value;
            }
        }
        /// <summary>
        /// 第一次_盒加湿土质量(g) 
        /// </summary>
        public decimal? m2_1st
        {
            get
            {
                return this._m2_1st;
            }
            set
            {
                this._m2_1st = value;
            }
        }
        /// <summary>
        /// 第一次_盒加干土质量(g) 
        /// </summary>
        public decimal? m3_1st
        {
            get
            {
                return this._m3_1st;
            }
            set
            {
                this._m3_1st = value;
            }
        }
        /// <summary>
        /// 第一次_水的质量(g) (自动计算)
        /// </summary>
        public decimal? mWater1st
        {
            get
            {
                return this._mwater1st;
            }
            set
            {
                this._mwater1st = value;
            }
        }
        /// <summary>
        /// 第一次_干土质量(g) (自动计算)
        /// </summary>
        public decimal? mDry1st
        {
            get
            {
                return this._mdry1st;
            }
            set
            {
                this._mdry1st = value;
            }
        }
        /// <summary>
        /// 第一次_含水率(%) (自动计算)
        /// </summary>
        public decimal? w1st
        {
            get
            {
                return this._w1st;
            }
            set
            {
                this._w1st = value;
            }
        }
        /// <summary>
        /// 第二次盒号
        /// </summary>
        public string Box2nd
        {
            get
            {
                return this._box2nd;
            }
            set
            {
                this._box2nd = value;
            }
        }
        /// <summary>
        /// 第二次_盒质量(g) 
        /// </summary>
        public decimal? m1_2nd
        {
            get
            {
                return this._m1_2nd;
            }
            set
            {
                this._m1_2nd = value;
            }
        }
        /// <summary>
        /// 第二次_盒加湿土质量(g) 
        /// </summary>
        public decimal? m2_2nd
        {
            get
            {
                return this._m2_2nd;
            }
            set
            {
                this._m2_2nd = value;
            }
        }
        /// <summary>
        /// 第二次_盒加干土质量(g) 
        /// </summary>
        public decimal? m3_2nd
        {
            get
            {
                return this._m3_2nd;
            }
            set
            {
                this._m3_2nd = value;
            }
        }
        /// <summary>
        /// 第二次_水的质量(g) (自动计算)
        /// </summary>
        public decimal? mWater2nd
        {
            get
            {
                return this._mwater2nd;
            }
            set
            {
                this._mwater2nd = value;
            }
        }
        /// <summary>
        /// 第二次_干土质量(g) (自动计算)
        /// </summary>
        public decimal? mDry2nd
        {
            get
            {
                return this._mdry2nd;
            }
            set
            {
                this._mdry2nd = value;
            }
        }
        /// <summary>
        /// 第二次_含水率(%) (自动计算)
        /// </summary>
        public decimal? w2nd
        {
            get
            {
                return this._w2nd;
            }
            set
            {
                this._w2nd = value;
            }
        }
        /// <summary>
        /// 两次含水率平均值(%) (自动计算)
        /// </summary>
        public decimal? wAvg
        {
            get
            {
                return this._wavg;
            }
            set
            {
                this._wavg = value;
            }
        }
        /// <summary>
        /// 水的质量(g)  (自动计算)
        /// </summary>
        [IgnoreProperty]
        public decimal? PmWater
        {
            // PmWater writes _mwater without calling OnDetailPropertyChanged, so unlike the other
            // P properties it triggers no recalculation or refresh.
            get
            {
                return this._mwater;
            }
            set
            {
                this._mwater = value;
            }
        }
        /// <summary>
        /// 环刀加湿土质量(g)
        /// </summary>
        [IgnoreProperty]
        public decimal? PmTubeAndWet
        {
            get
            {
                return this._mtubeandwet;
            }
            set
            {
                this._mtubeandwet = value;
                // Changing either ring-knife reading recomputes PmWet, whose own setter then
                // cascades to PdWet and PdDry.
                this.OnDetailPropertyChanged("PmTubeAndWet");
            }
        }
        /// <summary>
        /// 环刀质量(g)
        /// </summary>
        [IgnoreProperty]
        public decimal? PmTube
        {
            get
            {
                return this._mtube;
            }
            set
            {
                this._mtube = value;
                this.OnDetailPropertyChanged("PmTube");
            }
        }
        /// <summary>
        /// 湿土质量(g)  (自动计算)
        /// </summary>
        [IgnoreProperty]
        public decimal? PmWet
        {
            get
            {
                return this._mwet;
            }
            set
            {
                this._mwet = value;
                // A new wet mass recomputes wet density, and through it dry density.
                this.OnDetailPropertyChanged("PmWet");
            }
        }
        /// <summary>
        /// 湿密度(g/cm3)  (自动计算)
        /// </summary>
        [IgnoreProperty]
        public decimal? PdWet
        {
            get
            {
                return this._dwet;
            }
            set
            {
                this._dwet = value;
                // Setting PdWet makes OnDetailPropertyChanged recompute PdDry, so dry density
                // always follows the latest wet density.
                this.OnDetailPropertyChanged("PdWet");
            }
        }
        /// <summary>
        /// 干密度(g/cm3)  (自动计算)
        /// </summary>
        [IgnoreProperty]
        public decimal? PdDry
        {
            get
            {
                return this._ddry;
            }
            set
            {
                this._ddry = value;
                // Dry density is the end of the chain; setting it leads only to RefreshData and
                // CheckNull.
                this.OnDetailPropertyChanged("PdDry");
            }
        }
        /// <summary>
        /// 第一次盒号
        /// </summary>
        [IgnoreProperty]
        public string PBox1st
        {
            get
            {
                return this._box1st;
            }
            set
            {
                this._box1st = value;
                // Assigning a box number looks up that box's mass in BoxList and stores it through
                // Pm1_1st, which in turn recomputes the first dry mass and moisture content.
                this.OnDetailPropertyChanged("PBox1st");
            }
        }
        /// <summary>
        /// 第一次_盒质量(g) 
        /// </summary>
        [IgnoreProperty]
        public decimal? Pm1_1st
        {
            get
            {
                return this._m1_1st;
            }
            set
            {
                this._m1_1st = value;
                this.OnDetailPropertyChanged("Pm1_1st");
            }
        }
        /// <summary>
        /// 第一次_盒加湿土质量(g) 
        /// </summary>
        [IgnoreProperty]
        public decimal? Pm2_1st
        {
            get
            {
                return this._m2_1st;
            }
            set
            {
                this._m2_1st = value;
                this.OnDetailPropertyChanged("Pm2_1st");
            }
        }
        /// <summary>
        /// 第一次_盒加干土质量(g) 
        /// </summary>
        [IgnoreProperty]
        public decimal? Pm3_1st
        {
            get
            {
                return this._m3_1st;
            }
            set
            {
                this._m3_1st = value;
                this.OnDetailPropertyChanged("Pm3_1st");
            }
        }
        /// <summary>
        /// 第一次_水的质量(g) (自动计算)
        /// </summary>
        [IgnoreProperty]
        public decimal? PmWater1st
        {
            get
            {
                return this._mwater1st;
            }
            set
            {
                this._mwater1st = value;
                // Water mass has no dependants in OnDetailPropertyChanged; the call still runs
                // RefreshData and CheckNull.
                this.OnDetailPropertyChanged("PmWater1st");
            }
        }
        /// <summary>
        /// 第一次_干土质量(g) (自动计算)
        /// </summary>
        [IgnoreProperty]
        public decimal? PmDry1st
        {
            get
            {
                return this._mdry1st;
            }
            set
            {
                this._mdry1st = value;
                this.OnDetailPropertyChanged("PmDry1st");
            }
        }
        /// <summary>
        /// 第一次_含水率(%) (自动计算)
        /// </summary>
        [IgnoreProperty]
        public decimal? Pw1st
        {
            get
            {
                return this._w1st;
            }
            set
            {
                this._w1st = value;
                // Each new first moisture content re-runs the average and the over-limit check.
                this.OnDetailPropertyChanged("Pw1st");
            }
        }
        /// <summary>
        /// 第二次盒号
        /// </summary>
        [IgnoreProperty]
        public string PBox2nd
        {
            get
            {
                return this._box2nd;
            }
            set
            {
                this._box2nd = value;
                this.OnDetailPropertyChanged("PBox2nd");
            }
        }
        /// <summary>
        /// 第二次_盒质量(g) 
        /// </summary>
        [IgnoreProperty]
        public decimal? Pm1_2nd
        {
            get
            {
                return this._m1_2nd;
            }
            set
            {
                this._m1_2nd = value;
                this.OnDetailPropertyChanged("Pm1_2nd");
            }
        }
        /// <summary>
        /// 第二次_盒加湿土质量(g) 
        /// </summary>
        [IgnoreProperty]
        public decimal? Pm2_2nd
        {
            get
            {
                return this._m2_2nd;
            }
            set
            {
                this._m2_2nd = value;
                this.OnDetailPropertyChanged("Pm2_2nd");
            }
        }
        /// <summary>
        /// 第二次_盒加干土质量(g) 
        /// </summary>
        [IgnoreProperty]
        public decimal? Pm3_2nd
        {
            get
            {
                return this._m3_2nd;
            }
            set
            {
                this._m3_2nd = value;
                this.OnDetailPropertyChanged("Pm3_2nd");
            }
        }
        /// <summary>
        /// 第二次_水的质量(g) (自动计算)
        /// </summary>
        [IgnoreProperty]
        public decimal? PmWater2nd
        {
            get
            {
                return this._mwater2nd;
            }
            set
            {
                this._mwater2nd = value;
                this.OnDetailPropertyChanged("PmWater2nd");
            }
        }
        /// <summary>
        /// 第二次_干土质量(g) (自动计算)
        /// </summary>
        [IgnoreProperty]
        public decimal? PmDry2nd
        {
            get
            {
                return this._mdry2nd;
            }
            set
            {
                this._mdry2nd = value;
                this.OnDetailPropertyChanged("PmDry2nd");
            }
        }
        /// <summary>
        /// 第二次_含水率(%) (自动计算)
        /// </summary>
        [IgnoreProperty]
        public decimal? Pw2nd
        {
            get
            {
                return this._w2nd;
            }
            set
            {
                this._w2nd = value;
                this.OnDetailPropertyChanged("Pw2nd");
            }
        }
        /// <summary>
        /// 两次含水率平均值(%) (自动计算)
        /// </summary>
        [IgnoreProperty]
        public decimal? PwAvg
        {
            get
            {
                return this._wavg;
            }
            set
            {
                this._wavg = value;
                // A new average, including null, recomputes PdDry.
                this.OnDetailPropertyChanged("PwAvg");
            }
        }
        /// <summary>
        /// Vtube1.21-1.设计公式
        /// </summary>
        [IgnoreProperty]
        public decimal? PVtube
        {
            get
            {
                return this._Vtube;
            }
            set
            {
                this._Vtube = value;
                // A new ring volume recomputes wet density and, through it, dry density.
                this.OnDetailPropertyChanged("PVtube");
            }
        }
        /// <summary>
        /// 自动计算过程中，如果有超限值，在此添加提示信息
        /// </summary>
        [IgnoreProperty]
        public string OverProofInfo
        {
            get
            {
                return this._overProofInfo;
            }
            set
            {
                this._overProofInfo = value;
                // Every assignment is forwarded to SetMsg subscribers, including the empty string
                // that AutoGetwAvg writes first. An earlier warning is therefore replaced each
                // time the average is recalculated.
                this.OnDetailPropertyChanged("OverProofInfo");
            }
        }
        /// <summary>
        /// 自动计算含水量与计算过程中有超限情况的提示信息
        /// </summary>
        /// <param name="propertyName">改动的属性</param>
        private void OnDetailPropertyChanged(string propertyName)
        {
            // The branches are independent ifs checked in order, and each name matches at most one
            // of them. The AutoGet methods called here assign other P properties, which re-enter
            // this method recursively before this call reaches RefreshData and CheckNull. Example:
            // setting Pm3_1st recomputes PmWater1st, PmDry1st and Pw1st. The re-entry for Pw1st
            // runs AutoGetwAvg, which sets PwAvg, whose own re-entry runs AutoGetdDry.
            try
            {
                if ("PmTubeAndWet".Equals(propertyName) ||
                    "PmTube".Equals(propertyName))
                {
                    this.AutoGetmWet();
                }
                if ("Pm2_1st".Equals(propertyName))
                {
                    // A new wet-soil-plus-box mass changes the water mass and the moisture content
                    // but not the dry soil mass, so AutoGetmSoil1 is not needed here.
                    this.AutoGetmWater1();
                    this.AutoGetw1();
                }
                if ("Pm2_2nd".Equals(propertyName))
                {
                    this.AutoGetmWater2();
                    this.AutoGetw2();
                }
                if ("Pm1_1st".Equals(propertyName))
                {
                    // A new box mass changes the dry soil mass and the moisture content; the water
                    // mass depends only on m2 and m3.
                    this.AutoGetmSoil1();
                    this.AutoGetw1();
                }
                if ("Pm1_2nd".Equals(propertyName))
                {
                    this.AutoGetmSoil2();
                    this.AutoGetw2();
                }
                if ("PmWet".Equals(propertyName))
                {
                    this.AutoGetdWet();
                }
                if ("Pw1st".Equals(propertyName) ||
                    "Pw2nd".Equals(propertyName))
                {
                    // Either moisture content feeds the average, so both names lead to the same
                    // recalculation.
                    AutoGetwAvg();
                }
                if ("PdWet".Equals(propertyName) ||
                    "PwAvg".Equals(propertyName))
                {
                    AutoGetdDry();
                }
                if ("PBox1st".Equals(propertyName))
                {
                    Autom1_1st();
                }
                if ("PBox2nd".Equals(propertyName))
                {
                    Autom1_2nd();
                }
                //在VTube变化时，计算重新计算湿密度的值
                if ("PVtube".Equals(propertyName))
                {
                    this.AutoGetdWet();
                }
                if ("Pm3_1st".Equals(propertyName))
                {
                    // The dry-soil-plus-box mass enters all three formulas, so all three are
                    // redone.
                    this.AutoGetmWater1();
                    this.AutoGetmSoil1();
                    this.AutoGetw1();
                }
                if ("Pm3_2nd".Equals(propertyName))
                {
                    this.AutoGetmWater2();
                    this.AutoGetmSoil2();
                    this.AutoGetw2();
                }
                if (propertyName == "OverProofInfo")
                {
                    // The message reaches subscribers only if one is registered, and RefreshMsg
                    // runs only after such a delivery.
                    if (this.setMsgHandler != null)
                    {
                        this.setMsgHandler(this.OverProofInfo);
                        if (this.RefreshMsg != null)
                        {
                            this.RefreshMsg();
                        }
                    }
                }
                // RefreshData and CheckNull run after every name, once per nested call, so a
                // single input can trigger several refreshes as the cascade unwinds.
                if (this.RefreshData != null)
                {
                    this.RefreshData();
                }
                this.CheckNull();
            }
            catch (Exception ex)
            {
                // Because calls nest, an exception raised deep in a cascade is logged by every
                // enclosing OnDetailPropertyChanged frame as it is rethrown.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        #endregion

        #region 自动计算
        /// <summary>
        /// 自动计算湿土质量(mw)
        /// </summary>
        private void AutoGetmWet()
        {
            // If either reading is missing, the wet mass is cleared, which in turn clears PdWet
            // and PdDry through the cascade.
            if ((this.PmTubeAndWet == null) ||
                (this.PmTube == null))
            {
                this.PmWet = null;
            }
            else
            {
                // Example: ring plus wet soil 245.3 and ring 125.1 give 120.2, rounded with
                // precision argument 1.
                this.PmWet = DataConvert.RoundNumeric(GetmWet(this.PmTubeAndWet.Value, this.PmTube.Value), 1);
            }
        }
        /// <summary>
        /// 自动计算第一次水的质量
        /// </summary>
        private void AutoGetmWater1()
        {
            if ((this.Pm2_1st == null) ||
                (this.Pm3_1st == null))
            {
                this.PmWater1st = null;
            }
            else
            {
                // Example: m2 of 50.00 and m3 of 45.00 give 5.00 g of water, rounded with
                // precision argument 2.
                this.PmWater1st = DataConvert.RoundNumeric(GetmWater(this.Pm2_1st.Value, this.Pm3_1st.Value), 2);
            }
        }
        /// <summary>
        /// 自动计算第二次水的质量
        /// </summary>
        private void AutoGetmWater2()
        {
            if ((this.Pm2_2nd == null) ||
                (this.Pm3_2nd == null))
            {
                this.PmWater2nd = null;
            }
            else
            {
                this.PmWater2nd = DataConvert.RoundNumeric(GetmWater(this.Pm2_2nd.Value, this.Pm3_2nd.Value), 2);
            }
        }
        /// <summary>
        /// 自动计算第一次干土质量
        /// </summary>
        private void AutoGetmSoil1()
        {
            if ((this.Pm1_1st == null) ||
                (this.Pm3_1st == null))
            {
                this.PmDry1st = null;
            }
            else
            {
                // GetmSoil takes m3 first: m3 of 45.00 minus m1 of 20.00 gives 25.00 g of dry
                // soil.
                this.PmDry1st = DataConvert.RoundNumeric(GetmSoil(this.Pm3_1st.Value, this.Pm1_1st.Value), 2);
            }
        }
        /// <summary>
        /// 自动计算第二次干土质量
        /// </summary>
        private void AutoGetmSoil2()
        {
            if ((this.Pm1_2nd == null) ||
                (this.Pm3_2nd == null))
            {
                this.PmDry2nd = null;
            }
            else
            {
                this.PmDry2nd = DataConvert.RoundNumeric(GetmSoil(this.Pm3_2nd.Value, this.Pm1_2nd.Value), 2);
            }
        }
        /// <summary>
        /// 自动计算湿密度
        /// </summary>
        private void AutoGetdWet()
        {
            // A zero volume is treated like a missing one, so GetdWet never divides by zero.
            if ((this.PmWet == null) ||
                (this.PVtube == null) ||
                (this.PVtube == 0))
            {
                this.PdWet = null;
            }
            else
            {
                // Example: 120.2 g over a volume of 60 gives 2.00333…, rounded with precision
                // argument 3 to 2.003. RefreshData then runs here as well as in the handling of
                // the PdWet setter.
                this.PdWet = DataConvert.RoundNumeric(GetdWet(this.PmWet.Value, this.PVtube.Value), 3);
                if (this.RefreshData != null)
                {
                    this.RefreshData();
                }
            }
        }
        /// <summary>
        /// 自动计算第一次含水量w
        /// </summary>
        private void AutoGetw1()
        {
            // A zero dry-soil mass (m3 equal to m1) is treated as missing, so Getw never divides
            // by zero.
            if ((this.Pm2_1st == null) ||
                (this.Pm3_1st == null) ||
                (this.Pm1_1st == null) ||
                ((this.Pm3_1st.Value - this.Pm1_1st.Value) == 0))
            {
                this.Pw1st = null;
            }
            else
            {
                // Example: m2 of 50.00, m3 of 45.00 and m1 of 20.00 give (5.00 / 25.00) × 100 =
                // 20.0 percent, rounded with precision argument 1.
                this.Pw1st = DataConvert.RoundNumeric(Getw(this.Pm2_1st.Value, this.Pm3_1st.Value, this.Pm1_1st.Value), 1);
            }
        }
        /// <summary>
        /// 自动计算第二次含水量w
        /// </summary>
        private void AutoGetw2()
        {
            // The same guards as AutoGetw1, applied to the second box's readings.
            if ((this.Pm2_2nd == null) ||
                (this.Pm3_2nd == null) ||
                (this.Pm1_2nd == null) ||
                ((this.Pm3_2nd.Value - this.Pm1_2nd.Value) == 0))
            {
                this.Pw2nd = null;
            }
            else
            {
                this.Pw2nd = DataConvert.RoundNumeric(Getw(this.Pm2_2nd.Value, this.Pm3_2nd.Value, this.Pm1_2nd.Value), 1);
            }
        }
        /// <summary>
        /// 自动计算含水量平均值
        /// </summary>
        private void AutoGetwAvg()
        {
            // Clearing first withdraws any earlier over-limit message, and subscribers receive an
            // empty string before the new result is decided.
            this.OverProofInfo = string.Empty;
            if ((this.Pw1st == null) ||
                (this.Pw2nd == null))
            {
                // With one value missing, the average is simply the other value. With both
                // missing, both assignments run and PwAvg ends null. Each assignment triggers the
                // dry-density recalculation.
                if (this.Pw1st == null)
                {
                    this.PwAvg = this.Pw2nd;
                }
                if (this.Pw2nd == null)
                {
                    this.PwAvg = this.Pw1st;
                }
            }
            else
            {
                // Example: 20.0 and 20.8 differ by 0.8, so the average is 20.4; 20.0 and 21.5
                // differ by 1.5, so the average is cleared and Msg is set.
                if (!this.ValidatawAvg(this.Pw1st.Value, this.Pw2nd.Value))
                {
                    this.PwAvg = DataConvert.RoundNumeric(GetwAvg(this.Pw1st.Value, this.Pw2nd.Value), 1);
                }
                else
                {
                    // Clearing the average before the message is set also clears PdDry through the
                    // cascade.
                    this.PwAvg = null;
                    this.OverProofInfo = Msg;
                }
            }
        }
        /// <summary>
        /// 自动计算干密度
        /// </summary>
        private void AutoGetdDry()
        {
            if ((this.PdWet == null) ||
                (this.PwAvg == null))
            {
                this.PdDry = null;
            }
            else
            {
                // Example: wet density 2.003 and an average of 20.4 give 2.003 / 1.204 = 1.6636…,
                // rounded with precision argument 3 to 1.664.
                this.PdDry = DataConvert.RoundNumeric(GetdDry(this.PdWet.Value, this.PwAvg.Value), 3);
                if (this.RefreshData != null)
                {
                    this.RefreshData();
                }
            }
        }
        /// <summary>
        /// 根据第1次盒号的变化，自动获得对应盒的质量
        /// </summary>
        private void Autom1_1st()
        {
            // Without a box list, the mass is cleared, which also clears PmDry1st and Pw1st.
            if (this.BoxList == null)
            {
                this.Pm1_1st = null;
            }
            else
            {
                // The box number must equal BoxCode exactly, and a null Box1st matches entries
                // whose BoxCode is null. If several entries share the code, the first in list
                // order wins; no match clears the mass.
                var vanlueList = this.BoxList.Where(box => box.BoxCode == this.Box1st).Select(box => box.mBox);
                var m1 = vanlueList.ToList();
                if (m1.Count > 0)
                {
                    this.Pm1_1st = m1[0];
                }
                else
                {
                    this.Pm1_1st = null;
                }
            }
        }
        /// <summary>
        /// 根据第2次盒号的变化，自动获得对应盒的质量
        /// </summary>
        private void Autom1_2nd()
        {
            // The same lookup as Autom1_1st, applied to the second box number and Pm1_2nd.
            if (this.BoxList == null)
            {
                this.Pm1_2nd = null;
            }
            else
            {
                var valueList = this.BoxList.Where(box => box.BoxCode == this.Box2nd).Select(box => box.mBox);
                var m1 = valueList.ToList();
                if (m1.Count > 0)
                {
                    this.Pm1_2nd = m1[0];
                }
                else
                {
                    this.Pm1_2nd = null;
                }
            }
        }
        #endregion
        #region 辅助方法
        //盒质量改变时，自动获取相应盒号的质量数值
        private void BoxListChanged()
        {
        }
        private void CheckNull()
        {
        }
        public void SetNoNull()
        {
            // Writes the field directly, so no recalculation or refresh is triggered.
            this._isNullEntry = true;
        }
        #endregion
    }
}
