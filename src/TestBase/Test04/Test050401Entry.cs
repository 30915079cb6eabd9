/*
 * Holds the header fields of a concrete mix-proportion trial notice and owns its four sub-entries:
 * the sample entry and three detail report entries, all created by the constructor. Setting the
 * strength grade or specimen size pushes the value down into the detail entries. SetDatailEvent
 * subscribes detail-entry setters to the sample entry's delegates, so later sample edits flow into
 * the reports. It indexes into the detail D5 lists, so those rows must exist before it runs.
 * SetChart builds strength points from DetailEntry1's D4 rows, and the two private handlers fill
 * the second D5 row from the first.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test04
{
    /// <summary>
    /// 《普通砼强度等级试配》通知单（表4.4.1-2）
    /// </summary>
    [Serializable]
    public class Test050401Entry : BaseEntry
    {
        #region 配合比试验计算方式-标准常量
        /// <summary>
        /// Stored as the TestMethod text; iTestMethod maps these three strings to tab indexes 0, 1
        /// and 2 in this order.
        /// </summary>
        public const string TESTMETHOD_STANDARD = "标准试配";
        public const string TESTMETHOD_STRAIGHT = "直接掺配";
        public const string TESTMETHOD_NOTHING = "不计算";
        #endregion

        /// <summary>委托Tab页签显示隐藏操作</summary>
        [NonSerialized]
        public Action<int?> SetTabVisible;

        /// <summary>
        /// The parameterless constructor runs first for both constructors, so every instance starts
        /// with non-null sample and detail entries and the two admixture unit options.
        /// </summary>
        public Test050401Entry()
        {
            // Two unit choices for admixture usage: a percentage or a mass in kilograms.
            AdmixtureUsageUnitItem = new List<string>(new string[2] { "用量(%)", "用量(kg)" });

            // Created before any setter that writes into the detail entries can run;
            // SetConcreteDesignStrth and SetSpecSize dereference these without null checks.
            SampleEntry = new Test050401SampleEntry();
            DetailEntry1 = new Test050401DetailEntry1();
            DetailEntry2 = new Test050401DetailEntry2();
            DetailEntry3 = new Test050401DetailEntry3();
        }

        /// <summary>
        /// Chains to the default constructor, then keeps the refresh callback and the
        /// tab-visibility callback supplied by the host.
        /// </summary>
        public Test050401Entry(Action refreshData, Action<int?> setTabVisible) : this()
        {
            this.RefreshData = refreshData;
            // SetTabVisible is marked NonSerialized, so a deserialized entry has no callback until
            // one is assigned again, and the TestMethod setters then skip the notification.
            this.SetTabVisible = setTabVisible;
        }

        /// <summary>
        /// Backing store for DicAB, built lazily on first read and then shared by every instance.
        /// </summary>
        private static Dictionary<string, AnB> dicAB;
        /// <summary>碎石、卵石特征系数A,B初始值存储字典</summary>
        public static Dictionary<string, AnB> DicAB
        {
            get
            {
                // The two starting entries are added only once; later reads return the same
                // dictionary, including any changes callers made to it.
                if (dicAB == null)
                {
                    dicAB = new Dictionary<string, AnB>();
                    dicAB.Add("碎石", new AnB { A = 0.53M, B = 0.2M });
                    dicAB.Add("卵石", new AnB { A = 0.49M, B = 0.13M });
                }
                return dicAB;
            }
        }

        /// <summary>
        /// 外加剂用量单位选项
        /// </summary>
        public List<string> AdmixtureUsageUnitItem;

        /// <summary>
        /// The fields below back both the plain properties and the P-prefixed duplicates further
        /// down, so the two names always read the same value.
        /// </summary>
        private string _testserialid;
        /// <summary>委托编号</summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        private decimal? _concretedesignstrth;
        /// <summary>砼设计强度等级</summary>
        public decimal? ConcreteDesignStrth
        {
            get { return _concretedesignstrth; }
            // Assigns first, then copies the new grade into DetailEntry1 and DetailEntry2 as plain
            // property writes.
            set { _concretedesignstrth = value; SetConcreteDesignStrth(); }
        }

        private string _specsize;
        /// <summary>试件尺寸</summary>
        public string SpecSize
        {
            get { return _specsize; }
            // Pushes the new size into DetailEntry2 only; DetailEntry1 and DetailEntry3 are not
            // updated.
            set { _specsize = value; SetSpecSize(); }
        }

        private string _maintenmode;
        /// <summary>养护方式</summary>
        public string MaintenMode
        {
            get { return _maintenmode; }
            set { _maintenmode = value; }
        }

        private string _designslump;
        /// <summary>设计坍落度</summary>
        public string DesignSlump
        {
            get { return _designslump; }
            set { _designslump = value; }
        }

        private string _mixmode;
        /// <summary>搅拌方式</summary>
        public string MixMode
        {
            get { return _mixmode; }
            set { _mixmode = value; }
        }

        private string _tampmethod;
        /// <summary>振实方式</summary>
        public string TampMethod
        {
            get { return _tampmethod; }
            set { _tampmethod = value; }
        }

        private string _testmethod;
        /// <summary>试验计算方式</summary>
        public string TestMethod
        {
            get { return _testmethod; }
            set
            {
                // A null assignment falls back to the standard trial method, so the field holds a
                // method string after any use of this setter.
                _testmethod = value;
                if (_testmethod == null) _testmethod = TESTMETHOD_STANDARD;
                //试验计算方式变化时-操作Tab页隐藏操作
                if (SetTabVisible != null)
                {
                    // Passes the index derived from the stored text, so an unrecognised string
                    // reports tab 0 just as the standard method does.
                    SetTabVisible(iTestMethod);
                }
            }
        }

        /// <summary>
        /// Integer view of TestMethod used for tab switching; any string other than the three
        /// constants reads as 0.
        /// </summary>
        public int iTestMethod
        {
            get
            {
                switch (_testmethod)
                {
                    case TESTMETHOD_STANDARD: return 0;
                    case TESTMETHOD_STRAIGHT: return 1;
                    case TESTMETHOD_NOTHING: return 2;
                    default: return 0;
                }
            }
            set
            {
                // Values outside 0 to 2 leave the stored method text unchanged, yet the raw value
                // is still passed to SetTabVisible below.
                switch (value)
                {
                    case 0: _testmethod = TESTMETHOD_STANDARD; break;
                    case 1: _testmethod = TESTMETHOD_STRAIGHT; break;
                    case 2: _testmethod = TESTMETHOD_NOTHING; break;
                    default: break;
                }
                if (SetTabVisible != null)
                {
                    SetTabVisible(value);
                }
            }
        }

        #region 重复字段类型-保留

        /// <summary>混凝土设计强度等级</summary>
        public decimal? PConcreteDesignStrth
        {
            // Same field as ConcreteDesignStrth. The setter routes through
            // SetPConcreteDesignStrth, which calls the detail entries' SetConcreteDesignStrth
            // methods instead of assigning their properties.
            get { return _concretedesignstrth; }
            set { _concretedesignstrth = value; SetPConcreteDesignStrth(); }
        }

        /// <summary>试件尺寸</summary>
        public string PSpecSize
        {
            get { return _specsize; }
            // Same field as SpecSize; the setter writes DetailEntry2.PSpecSize instead of
            // DetailEntry2.SpecSize.
            set { _specsize = value; SetPSpecSize(); }
        }

        /// <summary>养护方式</summary>
        public string PMaintenMode
        {
            // The remaining P-prefixed properties share fields with their plain counterparts and
            // trigger no extra work.
            get { return _maintenmode; }
            set { _maintenmode = value; }
        }

        /// <summary>设计坍落度</summary>
        public string PDesignSlump
        {
            get { return _designslump; }
            set { _designslump = value; }
        }

        /// <summary>搅拌方式</summary>
        public string PMixMode
        {
            get { return _mixmode; }
            set { _mixmode = value; }
        }

        /// <summary>振实方式</summary>
        public string PTampMethod
        {
            get { return _tampmethod; }
            set { _tampmethod = value; }
        }
        #endregion

        private Test050401SampleEntry _test050401sampleentry;
        /// <summary>标养试件制作与养护</summary>
        public Test050401SampleEntry SampleEntry
        {
            get { return _test050401sampleentry; }
            set { _test050401sampleentry = value; } 
        }

        private Test050401DetailEntry1 _test050401detailentry1;
        /// <summary>构成配合比试验报告1</summary>
        public Test050401DetailEntry1 DetailEntry1
        {
            get { return _test050401detailentry1; }
            set { _test050401detailentry1 = value; }
        }

        private Test050401DetailEntry2 _test050401detailentry2;
        /// <summary>构成配合比试验报告2</summary>
        public Test050401DetailEntry2 DetailEntry2
        {
            get { return _test050401detailentry2; }
            set { _test050401detailentry2 = value; }
        }

        private Test050401DetailEntry3 _test050401detailentry3;
        /// <summary>构成配合比试验报告3</summary>
        public Test050401DetailEntry3 DetailEntry3
        {
            get { return _test050401detailentry3; }
            set { _test050401detailentry3 = value; }
        }

        /// <summary>
        /// Clears the admixture inputs that do not belong to the chosen method. Under direct
        /// blending, admixtures 2 and 3 are emptied. Under any other method, including the
        /// no-calculation one, the water-reduction rate is cleared.
        /// </summary>
        public void CleanAdmixtureDate()
        {     
            // Plain ordinal string comparison, so the text must match the constant exactly.
            if (this.TestMethod == Test050401Entry.TESTMETHOD_STRAIGHT)
            {
                this.SampleEntry.AdmixtureType2 = string.Empty;
                this.SampleEntry.AdmixtureUsage2 = null;
                this.SampleEntry.AdmixtureOrigin2 = string.Empty;
                this.SampleEntry.AdmixtureType3 = string.Empty;
                this.SampleEntry.AdmixtureUsage3 = null;
                this.SampleEntry.AdmixtureOrigin3 = string.Empty;
            }
            else
            {
                this.SampleEntry.AdmixtureReduceWater = null;
            }
        }

        public void SetConcreteDesignStrth()
        {
            DetailEntry1.ConcreteDesignStrth = this.ConcreteDesignStrth;
            DetailEntry2.ConcreteDesignStrth = this.ConcreteDesignStrth;
        }

        public void SetPConcreteDesignStrth()
        {
            // Reads ConcreteDesignStrth, which returns the value just written through
            // PConcreteDesignStrth because both share the same field.
            DetailEntry1.SetConcreteDesignStrth(this.ConcreteDesignStrth);
            DetailEntry2.SetConcreteDesignStrth(this.ConcreteDesignStrth);
        }

        /// <summary>
        /// Passing true subscribes and false unsubscribes the same set of handlers. Unsubscribing
        /// works with fresh delegate objects because .NET delegate equality compares the target and
        /// the method. Calling it twice with true adds every handler twice, so each sample change
        /// then fires twice.
        /// </summary>
        public void SetDatailEvent(bool value)
        {
            if (value)
            {
                this.SampleEntry.SetCAT += new Action<string>(DetailEntry1.SetCoarseAggrType);
                this.SampleEntry.SetCCS += new Action<decimal?>(DetailEntry1.SetCementCmprStrth);
                this.SampleEntry.SetCSG += new Action<string>(DetailEntry1.SetCementStrthGrade);
                this.SampleEntry.SetdAFA += new Action<decimal?>(DetailEntry1.SetddAprtFineAggr);
                // Indexes D5List directly: DetailEntry1 needs at least one D5 row and DetailEntry2
                // at least two when this runs, otherwise the call throws.
                this.SampleEntry.SetdAFA += new Action<decimal?>(DetailEntry1.D5List[0].SetdAprtFineAggr);
                this.SampleEntry.SetdACA += new Action<decimal?>(DetailEntry1.SetdAprtCoarseAggr);
                this.SampleEntry.SetdACA += new Action<decimal?>(DetailEntry1.D5List[0].SetdAprtCoarseAggr);
                this.SampleEntry.SetdC += new Action<decimal?>(DetailEntry1.SetdCement);
                this.SampleEntry.SetdC += new Action<decimal?>(DetailEntry1.D5List[0].SetdCement);
                // Besides the sample-to-report links, DetailEntry1's own prepared-strength and
                // water notifications are forwarded to its first D5 row.
                DetailEntry1.SetPrepStrth += new Action<decimal?>(DetailEntry1.D5List[0].SetPrepStrth);
                DetailEntry1.SetWater += new Action<decimal?>(DetailEntry1.D5List[0].SetPWater);
                // A change in the first D5 row of report 1 makes this entry try to copy it into
                // the second row.
                DetailEntry1.D5List[0].SetE1D5R2 += new Action(SetE1D5R2);

                this.SampleEntry.SetCAT += new Action<string>(DetailEntry2.SetCoarseAggrType);
                this.SampleEntry.SetCCS += new Action<decimal?>(DetailEntry2.SetCementCmprStrth);
                this.SampleEntry.SetCSG += new Action<string>(DetailEntry2.SetCementStrthGrade);
                this.SampleEntry.SetdAFA += new Action<decimal?>(DetailEntry2.SetddAprtFineAggr);
                this.SampleEntry.SetdACA += new Action<decimal?>(DetailEntry2.SetdAprtCoarseAggr);
                this.SampleEntry.SetdC += new Action<decimal?>(DetailEntry2.SetdCement);
                this.SampleEntry.SetdARW += new Action<decimal?>(DetailEntry2.SetAdmixtureReduceWater);
                // Each admixture usage value feeds both D5 rows of report 2, and a change in
                // either row recomputes the second row through SetE2D5R2.
                this.SampleEntry.SetdAU1 += new Action<decimal?>(DetailEntry2.D5List[0].SetAdmixtureUsage1);
                this.SampleEntry.SetdAU2 += new Action<decimal?>(DetailEntry2.D5List[0].SetAdmixtureUsage2);
                this.SampleEntry.SetdAU1 += new Action<decimal?>(DetailEntry2.D5List[1].SetAdmixtureUsage1);
                this.SampleEntry.SetdAU2 += new Action<decimal?>(DetailEntry2.D5List[1].SetAdmixtureUsage2);
                DetailEntry2.SetWater += new Action<decimal?>(DetailEntry2.D5List[0].SetWater);
                DetailEntry2.D5List[0].SetE2D5R2 += new Action(SetE2D5R2);
                DetailEntry2.D5List[1].SetE2D5R2 += new Action(SetE2D5R2);
            }
            else
            {
                // Mirrors the subscription block handler for handler, so the lists must stay in
                // step when a link is added or removed.
                this.SampleEntry.SetCAT -= new Action<string>(DetailEntry1.SetCoarseAggrType);
                this.SampleEntry.SetCCS -= new Action<decimal?>(DetailEntry1.SetCementCmprStrth);
                this.SampleEntry.SetCSG -= new Action<string>(DetailEntry1.SetCementStrthGrade);
                this.SampleEntry.SetdAFA -= new Action<decimal?>(DetailEntry1.SetddAprtFineAggr);
                this.SampleEntry.SetdAFA -= new Action<decimal?>(DetailEntry1.D5List[0].SetdAprtFineAggr);
                this.SampleEntry.SetdACA -= new Action<decimal?>(DetailEntry1.SetdAprtCoarseAggr);
                this.SampleEntry.SetdACA -= new Action<decimal?>(DetailEntry1.D5List[0].SetdAprtCoarseAggr);
                this.SampleEntry.SetdC -= new Action<decimal?>(DetailEntry1.SetdCement);
                this.SampleEntry.SetdC -= new Action<decimal?>(DetailEntry1.D5List[0].SetdCement);
                DetailEntry1.SetPrepStrth -= new Action<decimal?>(DetailEntry1.D5List[0].SetPrepStrth);
                DetailEntry1.SetWater -= new Action<decimal?>(DetailEntry1.D5List[0].SetPWater);
                DetailEntry1.D5List[0].SetE1D5R2 -= new Action(SetE1D5R2);

                this.SampleEntry.SetCAT -= new Action<string>(DetailEntry2.SetCoarseAggrType);
                this.SampleEntry.SetCCS -= new Action<decimal?>(DetailEntry2.SetCementCmprStrth);
                this.SampleEntry.SetCSG -= new Action<string>(DetailEntry2.SetCementStrthGrade);
                this.SampleEntry.SetdAFA -= new Action<decimal?>(DetailEntry2.SetddAprtFineAggr);
                this.SampleEntry.SetdACA -= new Action<decimal?>(DetailEntry2.SetdAprtCoarseAggr);
                this.SampleEntry.SetdC -= new Action<decimal?>(DetailEntry2.SetdCement);
                this.SampleEntry.SetdARW -= new Action<decimal?>(DetailEntry2.SetAdmixtureReduceWater);
                this.SampleEntry.SetdAU1 -= new Action<decimal?>(DetailEntry2.D5List[0].SetAdmixtureUsage1);
                this.SampleEntry.SetdAU2 -= new Action<decimal?>(DetailEntry2.D5List[0].SetAdmixtureUsage2);
                this.SampleEntry.SetdAU1 -= new Action<decimal?>(DetailEntry2.D5List[1].SetAdmixtureUsage1);
                this.SampleEntry.SetdAU2 -= new Action<decimal?>(DetailEntry2.D5List[1].SetAdmixtureUsage2);
                DetailEntry2.SetWater -= new Action<decimal?>(DetailEntry2.D5List[0].SetWater);
                DetailEntry2.D5List[0].SetE2D5R2 -= new Action(SetE2D5R2);
                DetailEntry2.D5List[1].SetE2D5R2 -= new Action(SetE2D5R2);
            }
        }

        public void SetSpecSize()
        {
            DetailEntry2.SpecSize = this.SpecSize;
        }

        public void SetPSpecSize()
        {
            DetailEntry2.PSpecSize = this.SpecSize;
        }

        /// <summary>
        /// Builds the points for a linear fit of 28-day strength against the inverse of the
        /// water-cement ratio and stores the result in DetailEntry1's first D5 row. isAuto selects
        /// the SetLE method over a direct write to the LE property.
        /// </summary>
        public void SetChart(bool isAuto)
        {
            List<ChartPoint> items = new List<ChartPoint>();
           
            bool isF = true;//所有设计砼强度等级有值
            bool isCSR28 = true;//抗压强度28M值
            bool isCSR28RJ = true;//抗压强度28M计算值
            // One missing or zero water-cement ratio stops the scan and disables the chart. Each
            // strength flag stays true only if every row has that value.
            foreach (var item in DetailEntry1.D4List)
            {
                if (!item.WaterCementRatio.HasValue || item.WaterCementRatio.Value == 0)
                {
                    isF = false;
                    break;
                }
                if (!item.CmprStrth28Actual.HasValue)
                {
                    isCSR28 = false;
                }
                if (!item.CmprStrth28Calc.HasValue)
                {
                    isCSR28RJ = false;
                }             
            }
            // A Y source is needed for all rows: either every row has an actual 28-day strength or
            // every row has a calculated one, otherwise no chart is made.
            if (!isCSR28 && !isCSR28RJ)
            {
                isF = false;
            }

            if (isF)
            {
                foreach (var item in DetailEntry1.D4List)
                {
                    ChartPoint point = new ChartPoint();
                    // X is the cement-water ratio; for example, a water-cement ratio of 0.50 gives
                    // X = 1.00 / 0.50 = 2.0. Zero was excluded above, so the division is defined.
                    point.X = (double)(1.00M/item.WaterCementRatio.Value);
                    // Actual strengths take precedence; calculated strengths are used only when
                    // some actual value is missing but all calculated values exist.
                    if (isCSR28)
                    {
                        point.Y = (double)item.CmprStrth28Actual.Value;
                    }
                    else if (isCSR28RJ)
                    {
                        point.Y = (double)item.CmprStrth28Calc.Value;
                    }
                    else
                    {
                        continue;
                    }                   
                    items.Add(point);
                }
                if (items.Count != 3)
                {
                    if (isAuto)
                    {
                        DetailEntry1.D5List[0].SetLE(null);
                    }
                    else
                    {
                        DetailEntry1.D5List[0].LE = null; 
                    }
                }
                if (isAuto)
                {
                    DetailEntry1.D5List[0].SetLE(MathChart.GetLRE(items));
                }
                else
                {
                     DetailEntry1.D5List[0].LE = MathChart.GetLRE(items);
                }

            }
            else
            {
                if (isAuto)
                {
                    DetailEntry1.D5List[0].SetLE(null);
                }
                else
                {
                    DetailEntry1.D5List[0].LE = null;
                }                
            }
        }

        /// <summary>1-5报告中水灰比与水用量联动:点击D4中水灰比按钮时，要将第一次报告的水灰比、水泥、粗骨、细骨，
        /// 水用量复制到第二次报告（将第一次报告中相应的数值赋给第二次报告）</summary>
        private void SetE1D5R2()
        {
            if (DetailEntry1.D5List == null || DetailEntry1.D5List.Count != 2) { return; }

            // The first row must be complete: all five values present.
            if (!DetailEntry1.D5List[0].WaterCementRatio.HasValue ||
                !DetailEntry1.D5List[0].Cement.HasValue ||
                !DetailEntry1.D5List[0].CoarseAggr.HasValue ||
                !DetailEntry1.D5List[0].FineAggr.HasValue ||
                !DetailEntry1.D5List[0].Water.HasValue)
            {
                return;
            }

            // Copies only into a fully empty second row, so a value already typed into any of its
            // five fields blocks the copy and is never overwritten.
            if (DetailEntry1.D5List[1].WaterCementRatio.HasValue ||
                DetailEntry1.D5List[1].Cement.HasValue ||
                DetailEntry1.D5List[1].CoarseAggr.HasValue ||
                DetailEntry1.D5List[1].FineAggr.HasValue ||
                DetailEntry1.D5List[1].Water.HasValue)
            {
                return;
            }

            DetailEntry1.D5List[1].WaterCementRatio = DetailEntry1.D5List[0].WaterCementRatio;
            DetailEntry1.D5List[1].Cement = DetailEntry1.D5List[0].Cement;
            DetailEntry1.D5List[1].CoarseAggr = DetailEntry1.D5List[0].CoarseAggr;
            DetailEntry1.D5List[1].FineAggr = DetailEntry1.D5List[0].FineAggr;
            DetailEntry1.D5List[1].Water = DetailEntry1.D5List[0].Water;
        }

        /// <summary>2-5报告中的水泥、粗骨、细骨、水、外加剂自动换算</summary>
        private void SetE2D5R2()
        { 
            // Needs exactly two rows; with any other count both rows are left as they are.
            if (DetailEntry2.D5List == null || DetailEntry2.D5List.Count != 2) { return; }

            if (DetailEntry2.D5List[0].Cement != null && DetailEntry2.D5List[0].Cement != 0)
            {
                // Cement divided by itself always yields 1.00; a null or zero cement value clears
                // this and every ratio below.
                DetailEntry2.D5List[1].Cement = DataConvert.RoundNumeric(DetailEntry2.D5List[0].Cement.Value / DetailEntry2.D5List[0].Cement.Value, 2);
            }
            else
            {
                DetailEntry2.D5List[1].Cement = null;
            }

            if (DetailEntry2.D5List[0].CoarseAggr != null && DetailEntry2.D5List[0].Cement != null && DetailEntry2.D5List[0].Cement != 0)
            {
                DetailEntry2.D5List[1].CoarseAggr = DataConvert.RoundNumeric(DetailEntry2.D5List[0].CoarseAggr.Value / DetailEntry2.D5List[0].Cement.Value, 2);
            }
            else
            {
                DetailEntry2.D5List[1].CoarseAggr = null;
            }

            if (DetailEntry2.D5List[0].FineAggr != null && DetailEntry2.D5List[0].Cement != null && DetailEntry2.D5List[0].Cement != 0)
            {
                DetailEntry2.D5List[1].FineAggr = DataConvert.RoundNumeric(DetailEntry2.D5List[0].FineAggr.Value / DetailEntry2.D5List[0].Cement.Value, 2);
            }
            else
            {
                DetailEntry2.D5List[1].FineAggr = null;
            }

            if (DetailEntry2.D5List[0].Water != null && DetailEntry2.D5List[0].Cement != null && DetailEntry2.D5List[0].Cement != 0)
            {
                DetailEntry2.D5List[1].Water = DataConvert.RoundNumeric(DetailEntry2.D5List[0].Water.Value / DetailEntry2.D5List[0].Cement.Value, 2);
            }
            else
            {
                DetailEntry2.D5List[1].Water = null;
            }

            // Converts the second row's percentage usages into fractions to three places, for
            // example 1.8 becomes 0.018; a missing usage stays null.
            DetailEntry2.D5List[1].Admixture3 = DetailEntry2.D5List[1].AdmixtureUsage1.HasValue ? DataConvert.RoundNumeric(DetailEntry2.D5List[1].AdmixtureUsage1.Value / 100, 3) : DetailEntry2.D5List[1].AdmixtureUsage1;
            DetailEntry2.D5List[1].Admixture4 = DetailEntry2.D5List[1].AdmixtureUsage2.HasValue ? DataConvert.RoundNumeric(DetailEntry2.D5List[1].AdmixtureUsage2.Value / 100, 3) : DetailEntry2.D5List[1].AdmixtureUsage2;
        }
    }

    /// <summary>
    /// Pair of coefficients A and B stored as values in DicAB, one pair per aggregate type.
    /// </summary>
    [Serializable]
    public class AnB
    {
        public decimal A { get; set; }

        public decimal B { get; set; }
    }
}
