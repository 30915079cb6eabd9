/*
 * Holds one sieve row of a sieve-analysis record: the retained masses and base masses for up to
 * two runs, and the percentages derived from them. Each plain property and its P-prefixed twin
 * share one backing field. Only the P setters of the masses, the method flag and the two residue
 * percentages call OnDetailPropertyChanged, so the plain properties can be filled without any
 * recalculation. Changing a mass or PTestMethod recomputes PAvgPctSieveResi, which invokes
 * AutoAccPctSieveResi, and setting PAccPctSieveResi derives PPctPass as 100 minus it. Each such
 * change then invokes RefreshData and recomputes IsNullEntry.
 */
using System;
namespace Entry.TestBase.Test09
{
    /// <summary>
    /// 细集料标准颗粒筛筛析结果记录表
    /// </summary>
    [Serializable]
    public class Test090601DetailEntry : BaseEntry
    {
        /// <summary>
        /// 是否是空的实体
        /// </summary>
        public bool IsNullEntry { get; private set; }
        /// <summary>
        /// 刷新数据
        /// </summary>
        [NonSerialized]
        public Test090601EntryRefreshData RefreshData;
        /// <summary>
        /// 刷新信息
        /// </summary>
        [NonSerialized]
        public Test090601EntryShowAvgMessage RefreshMsg;
        /// <summary>
        /// 通过累计百分数筛余计算
        /// </summary>
        [NonSerialized]
        public Test090601EntryAutoAccPctSieveResi AutoAccPctSieveResi;
        /// <summary>
        /// Plain properties such as TestSerial and TestData2ID below only store and return their
        /// field; nothing is recalculated when they change.
        /// </summary>
        private int _testserial; //整数,试验序号
                                 /// <summary>
                                 /// 试验序号
                                 /// </summary>
        public int TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }
        private int _testdata2id; //整数,细分表ID
                                  /// <summary>
                                  /// 细分表ID
                                  /// </summary>
        public int TestData2ID
        {
            get { return _testdata2id; }
            set { _testdata2id = value; }
        }
        private string _testserialid; //string(40),筛孔序号ID。若是2孔，用逗号隔开。
                                      /// <summary>
                                      /// 筛孔序号ID。若是2孔，用逗号隔开。
                                      /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        private decimal? _sievehole; //decimal(6,2),筛孔尺寸。若是2孔，用逗号隔开。
                                     /// <summary>
                                     /// 筛孔尺寸。若是2孔，用逗号隔开。
                                     /// </summary>
        public decimal? SieveHole
        {
            get { return _sievehole; }
            set { _sievehole = value; }
        }
        private decimal? _maxstdpctpass; //decimal(4,1),标准百分数通过率（上限）
                                         /// <summary>
                                         /// 标准百分数通过率（上限）
                                         /// </summary>
        public decimal? MaxStdPctPass
        {
            get { return _maxstdpctpass; }
            set { _maxstdpctpass = value; }
        }
        private decimal? _minstdpctpass; //decimal(4,1),标准百分数通过率（下限）
                                         /// <summary>
                                         /// 标准百分数通过率（下限）
                                         /// </summary>
        public decimal? MinStdPctPass
        {
            get { return _minstdpctpass; }
            set { _minstdpctpass = value; }
        }
        /// <summary>
        /// A value set through mSieveResi1 is stored without recalculation; a value set through
        /// PmSieveResi1 rebuilds the average percent retained.
        /// </summary>
        private decimal? _msieveresi1; //decimal(7,2),每个筛孔上的筛余质量
                                       /// <summary>
                                       /// 每个筛孔上的筛余质量
                                       /// </summary>
        public decimal? mSieveResi1
        {
            get { return _msieveresi1; }
            set { _msieveresi1 = value; }
        }
        private decimal? _msieveresi2; //decimal(7,2),每个筛孔上的筛余质量
                                       /// <summary>
                                       /// 每个筛孔上的筛余质量
                                       /// </summary>
        public decimal? mSieveResi2
        {
            get { return _msieveresi2; }
            set { _msieveresi2 = value; }
        }
        /// <summary>
        /// This is a derived value: OnDetailPropertyChanged overwrites it from the per-run
        /// percentages whenever a mass or the method flag changes through a P setter.
        /// </summary>
        private decimal? _avgpctsieveresi; //decimal(4,1),平均百分数筛余
                                           /// <summary>
                                           /// 平均百分数筛余
                                           /// </summary>
        public decimal? AvgPctSieveResi
        {
            get { return _avgpctsieveresi; }
            set { _avgpctsieveresi = value; }
        }
        /// <summary>
        /// This class never computes this value; it only reads it to derive PPctPass when
        /// PAccPctSieveResi is set.
        /// </summary>
        private decimal? _accpctsieveresi; //decimal(4,1),累计百分数筛余
                                           /// <summary>
                                           /// 累计百分数筛余
                                           /// </summary>
        public decimal? AccPctSieveResi
        {
            get { return _accpctsieveresi; }
            set { _accpctsieveresi = value; }
        }
        /// <summary>
        /// Derived as 100 minus the accumulated percent retained, and cleared to null when that
        /// value is null.
        /// </summary>
        private decimal? _pctpass; //decimal(4,1),百分数通过率
                                   /// <summary>
                                   /// 百分数通过率
                                   /// </summary>
        public decimal? PctPass
        {
            get { return _pctpass; }
            set { _pctpass = value; }
        }


        /// <summary>
        /// 筛孔尺寸。若是2孔，用逗号隔开。
        /// </summary>
        public decimal? PSieveHole
        {
            // The P twins of sieve size and the standard limits share the plain fields and trigger
            // no recalculation, since none of the calculations here read them.
            get { return _sievehole; }
            set { _sievehole = value; }
        }
        /// <summary>
        /// 标准百分数通过率（上限）
        /// </summary>
        public decimal? PMaxStdPctPass
        {
            get { return _maxstdpctpass; }
            set { _maxstdpctpass = value; }
        }
        /// <summary>
        /// 标准百分数通过率（下限）
        /// </summary>
        public decimal? PMinStdPctPass
        {
            get { return _minstdpctpass; }
            set { _minstdpctpass = value; }
        }
        /// <summary>
        /// 每个筛孔上的筛余质量（列1/常规）
        /// </summary>
        public decimal? PmSieveResi1
        {
            get { return _msieveresi1; }
            // Any change here feeds the average percent retained; column 1 is divided by
            // PmDrySmpl1 or PmBefore1, depending on PTestMethod.
            set { _msieveresi1 = value; OnDetailPropertyChanged("PmSieveResi1"); }
        }
        /// <summary>
        /// 每个筛孔上的筛余质量（列2/横流）
        /// </summary>
        public decimal? PmSieveResi2
        {
            get { return _msieveresi2; }
            set { _msieveresi2 = value; OnDetailPropertyChanged("PmSieveResi2"); }
        }
        /// <summary>
        /// 平均百分数筛余
        /// </summary>
        public decimal? PAvgPctSieveResi
        {
            get { return _avgpctsieveresi; }
            // Setting this value, including the assignment made by the recalculation itself,
            // invokes AutoAccPctSieveResi, so accumulated values are refreshed after every change
            // to the average.
            set { _avgpctsieveresi = value; OnDetailPropertyChanged("PAvgPctSieveResi"); }
        }
        /// <summary>
        /// 累计百分数筛余
        /// </summary>
        public decimal? PAccPctSieveResi
        {
            get { return _accpctsieveresi; }
            // Setting this value derives PPctPass; assigning null clears PPctPass.
            set { _accpctsieveresi = value; OnDetailPropertyChanged("PAccPctSieveResi"); }
        }
        /// <summary>
        /// 百分数通过率
        /// </summary>
        public decimal? PPctPass
        {
            get { return _pctpass; }
            // This setter sends no notification, so writing PPctPass ends the cascade instead of
            // re-entering OnDetailPropertyChanged.
            set { _pctpass = value; }
        }


        /// <summary>
        /// 试验方法（列2是否为横流）
        /// </summary>
        public System.Boolean TestMethod
        {
            // TestMethod writes the flag silently; set PTestMethod instead to have the averages
            // recomputed with the other base mass.
            get { return _testmethod; }
            set { _testmethod = value; }
        }

        /// <summary>
        /// Gives the percent of a base mass as retained / base * 100; for example, 12.34 on a base
        /// of 500 gives 2.468. Decimal division by zero throws, so callers check the base mass
        /// first.
        /// </summary>
        private Func<decimal, decimal, decimal> GetPerPctSieveResi = (arg1, arg2) => arg1 / arg2 * 100;

        /// <summary>
        /// Gives percent passing from the accumulated percent retained; for example, 37.4 gives
        /// 62.6.
        /// </summary>
        private Func<decimal, decimal> GetPctPass = arg1 => 100 - arg1;

        /// <summary>
        /// False selects the dry-sample masses as denominators; true selects the pre-sieve masses.
        /// </summary>
        private bool _testmethod = false; //bit,试验方法（列2是否为横流）

        /// <summary>
        /// 试验方法（列2是否为横流）
        /// </summary>
        public System.Boolean PTestMethod
        {
            get { return _testmethod; }
            set { _testmethod = value; OnDetailPropertyChanged("PTestMethod"); }
        }

        /// <summary>
        /// The pre-sieve masses are the denominators only when PTestMethod is true; the dry-sample
        /// masses below are used when it is false.
        /// </summary>
        private decimal? _mbefore1;
        /// <summary>
        /// 筛前质量(kg)
        /// </summary>
        public decimal? mBefore1
        {
            get { return _mbefore1; }
            set { _mbefore1 = value; }
        }

        private decimal? _mbefore2;
        /// <summary>
        /// 筛前质量(kg)
        /// </summary>
        public decimal? mBefore2
        {
            get { return _mbefore2; }
            set { _mbefore2 = value; }
        }

        private decimal? _mdrysmpl1;
        /// <summary>
        /// 干样质量
        /// </summary>
        public decimal? mDrySmpl1
        {
            get { return _mdrysmpl1; }
            set { _mdrysmpl1 = value; }
        }

        private decimal? _mdrysmpl2;
        /// <summary>
        /// 干样质量
        /// </summary>
        public decimal? mDrySmpl2
        {
            get { return _mdrysmpl2; }
            set { _mdrysmpl2 = value; }
        }

        /// <summary>
        /// 筛前质量(kg)
        /// </summary>
        public decimal? PmBefore1
        {
            get { return _mbefore1; }
            // Changing a base mass always triggers the recalculation, even when PTestMethod
            // currently ignores that mass; in that case the result does not change.
            set { _mbefore1 = value; OnDetailPropertyChanged("PmBefore1"); }
        }

        /// <summary>
        /// 筛前质量(kg)
        /// </summary>
        public decimal? PmBefore2
        {
            get { return _mbefore2; }
            set { _mbefore2 = value; OnDetailPropertyChanged("PmBefore2"); }
        }

        /// <summary>
        /// 干样质量
        /// </summary>
        public decimal? PmDrySmpl1
        {
            get { return _mdrysmpl1; }
            set { _mdrysmpl1 = value; OnDetailPropertyChanged("PmDrySmpl1"); }
        }

        /// <summary>
        /// 干样质量
        /// </summary>
        public decimal? PmDrySmpl2
        {
            get { return _mdrysmpl2; }
            set { _mdrysmpl2 = value; OnDetailPropertyChanged("PmDrySmpl2"); }
        }

        /// <summary>
        /// 构造筛析结果记录表属性实体
        /// </summary>
        public Test090601DetailEntry() { IsNullEntry = true; }

        /// <summary>
        /// 当子实体某个属性改变时触发的事件
        /// </summary>
        /// <param name="propertyName">改变的属性名称</param>
        private void OnDetailPropertyChanged(string propertyName)
        {
            // Exceptions from any step are logged with their message and stack trace and then
            // rethrown, so the caller of the P setter still sees the failure.
            try
            {
                // These are all the inputs to the average: the masses of either run and the method
                // flag.
                if (propertyName == "PmSieveResi1" || propertyName == "PmSieveResi2" || propertyName == "PTestMethod"
                    || propertyName == "PmBefore1" || propertyName == "PmBefore2"
                    || propertyName == "PmDrySmpl1" || propertyName == "PmDrySmpl2")
                {
                    // Collects one percentage for each run that has both a retained mass and a
                    // non-zero base mass; incomplete runs are left out rather than counted as
                    // zero.
                    var arr = new System.Collections.Generic.List<decimal>();
                    // Both runs use the same kind of base mass, chosen by the flag: dry-sample
                    // when it is false, pre-sieve when it is true.
                    if (PTestMethod == false)
                    {
                        if (PmSieveResi1 != null && PmDrySmpl1 != null &&
                            PmDrySmpl1 != 0)
                        {
                            // Each run's percentage goes through RoundNumeric with 1 as the digits
                            // argument before averaging, so the average is taken over the rounded
                            // values.
                            var value = Utlity.DataConvert.RoundNumeric(GetPerPctSieveResi(PmSieveResi1.Value, PmDrySmpl1.Value), 1);
                            if (value != null)
                                arr.Add(value.Value);
                        }
                        if (PmSieveResi2 != null && PmDrySmpl2 != null &&
                         PmDrySmpl2 != 0)
                        {
                            var value = Utlity.DataConvert.RoundNumeric(GetPerPctSieveResi(PmSieveResi2.Value, PmDrySmpl2.Value), 1);
                            if (value != null)
                                arr.Add(value.Value);
                        }
                    }
                    else
                    {
                        if (PmSieveResi1 != null && PmBefore1 != null &&
                         PmBefore1 != 0)
                        {
                            var value = Utlity.DataConvert.RoundNumeric(GetPerPctSieveResi(PmSieveResi1.Value, PmBefore1.Value), 1);
                            if (value != null)
                                arr.Add(value.Value);
                        }
                        if (PmSieveResi2 != null && PmBefore2 != null &&
                       PmBefore2 != 0)
                        {
                            var value = Utlity.DataConvert.RoundNumeric(GetPerPctSieveResi(PmSieveResi2.Value, PmBefore2.Value), 1);
                            if (value != null)
                                arr.Add(value.Value);
                        }
                    }
                    // AutoAvg receives only the percentages of complete runs; a null result clears
                    // PAvgPctSieveResi instead of being rounded.
                    var avgval = Utlity.TestCalculate.AutoAvg(arr);
                    // This assignment goes through the P setter and re-enters this method with
                    // PAvgPctSieveResi. That nested call invokes AutoAccPctSieveResi, RefreshData
                    // and CheckNull before the outer call continues, so RefreshData runs twice for
                    // each mass change.
                    PAvgPctSieveResi = avgval == null ? avgval : Utlity.DataConvert.RoundNumeric((avgval).Value, 1);
                }

                if (propertyName == "PAvgPctSieveResi")
                {
                    if (AutoAccPctSieveResi != null)
                        AutoAccPctSieveResi();
                }

                // The guard reads AccPctSieveResi, which shares its field with PAccPctSieveResi,
                // so .Value below is never read on null.
                if (propertyName == "PAccPctSieveResi")
                {
                    if (AccPctSieveResi != null)
                    {
                        PPctPass = Utlity.DataConvert.RoundNumeric(GetPctPass(PAccPctSieveResi.Value), 1);
                    }
                    else
                    {
                        PPctPass = null;
                    }
                }

                // RefreshData runs after every handled change, whatever the property name. The
                // field is NonSerialized, so after deserialization it is null and is skipped until
                // it is reassigned.
                if (RefreshData != null)
                    RefreshData();
                // The entry counts as empty only while both retained masses are null; base masses,
                // percentages and the flag do not affect this.
                CheckNull();
            }
            catch (Exception e)
            {
                Utlity.LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }

        /// <summary>
        /// 检查是否是空实体
        /// </summary>
        private void CheckNull()
        { IsNullEntry = mSieveResi1 == null && mSieveResi2 == null; }

        /// <summary>
        /// 设置非空实体
        /// </summary>
        public void SetNoNull()
        {
            // Sets IsNullEntry to true, the empty state; the next P setter call recomputes it
            // through CheckNull.
            IsNullEntry = true;
        }
    }
}
