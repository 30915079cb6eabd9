/*
 * Holds one record of a test measured in two runs: for each run a water temperature, a correction
 * coefficient and several masses in grams, plus values derived from them (two absorption rates,
 * three relative densities and three densities), and averages over both runs. Each backing field
 * is exposed twice: the unprefixed property only stores the value, while the P-prefixed property
 * stores it and then calls OnDetailPropertyChanged, which recomputes the values that depend on it.
 * Recomputed values are also written through P setters, so one edit ripples from masses to rates
 * and relative densities, then to densities and averages. The average setters do not notify, so
 * the chain ends there. When both runs have a value, the water-absorption, surface-dry and bulk
 * averages are checked against each run; if the gap is too large, the average is cleared and a
 * warning is put in MSG1 or MSG2.
 */
using System;
using Utlity;
using System.Windows.Forms;

namespace Entry.TestBase.Test02
{
    /// <summary>
    /// The type is marked serializable, so its fields travel with it. The two delegate fields below
    /// are excluded, so after deserialization they are null until they are attached again.
    /// </summary>
    [Serializable]
    public class Test020803DetailEntry : BaseEntry
    {
        /// <summary>
        /// Invoked with no arguments at the end of every OnDetailPropertyChanged pass, nested
        /// passes included. A null value is skipped, so no listener is required.
        /// </summary>
        [NonSerialized]
        public Test020803EntryRefreshData RefreshData;

        /// <summary>
        /// Excluded from serialization like RefreshData. Nothing in this class assigns it, so it is
        /// null unless outside code sets it.
        /// </summary>
        [NonSerialized]
        public Test020803EntryShowAvgMessage RefreshMsg;

        /// <summary>
        /// Copied into MSG1 by AutoAvgWaterAbsoRate when either run's water absorption rate differs
        /// from the rounded average by more than 0.02.
        /// </summary>
        private const string AVG_MSG1 = "吸水率试验结果与平均值之差＞0.02%，请重新试验！";
        /// <summary>
        /// Copied into MSG2 by AutodSurfDryAvg or AutodBulkAvg when a run's density differs from
        /// the rounded average by more than 0.01.
        /// </summary>
        private const string AVG_MSG2 = "毛体积密度或表干密度结果与平均值差值＞0.01，请重新试验！";

        /// <summary>
        /// Each field below backs two properties: an unprefixed one that only stores, and a
        /// P-prefixed one that stores and then triggers recomputation. Writing through either one
        /// changes the same value.
        /// </summary>
        private int _testdata1id;
        private string _testserialid;
        /// <summary>
        /// Fields ending in 1 belong to the first run. The Auto*1 methods read only these fields.
        /// </summary>
        private decimal? _twater1;
        private decimal? _coefcorrect1;
        private decimal? _mdrysmpl1;
        private decimal? _mwaterbottle1;
        private decimal? _msmplwaterbottle1;
        private decimal? _msmpl1;
        private decimal? _waterabsorate1;
        private decimal? _drywaterabsorate1;
        private decimal? _daprtrelative1;
        private decimal? _dsurfdryrelative1;
        private decimal? _dbulkrelative1;
        private decimal? _daprt1;
        private decimal? _dsurfdry1;
        private decimal? _dbulk1;
        /// <summary>
        /// Fields ending in 2 mirror the first-run set for the second run, and the Auto*2 methods
        /// read only these.
        /// </summary>
        private decimal? _twater2;
        private decimal? _coefcorrect2;
        private decimal? _mdrysmpl2;
        private decimal? _mwaterbottle2;
        private decimal? _msmplwaterbottle2;
        private decimal? _msmpl2;
        private decimal? _waterabsorate2;
        private decimal? _drywaterabsorate2;
        private decimal? _daprtrelative2;
        private decimal? _dsurfdryrelative2;
        private decimal? _dbulkrelative2;
        private decimal? _daprt2;
        private decimal? _dsurfdry2;
        private decimal? _dbulk2;
        /// <summary>
        /// Written only by the Auto*Avg methods, or from outside through the plain or P average
        /// setters. They combine the matching run-1 and run-2 fields.
        /// </summary>
        private decimal? _avgwaterabsorate;
        private decimal? _avgdrywaterabsorate;
        private decimal? _daprtrelativeavg;
        private decimal? _dsurfdryrelativeavg;
        private decimal? _dbulkrelativeavg;
        private decimal? _daprtavg;
        private decimal? _dsurfdryavg;
        private decimal? _dbulkavg;


        /// <summary>
        /// False by default. The setter is private, so SetNoNull is the only way to turn it on, and
        /// nothing here turns it back off.
        /// </summary>
        public bool IsNullEntry { get; private set; }


        /// <summary>
        /// 记录表ID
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
        /// 检测编号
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
        /// 第1次水温
        /// </summary>
        public decimal? Twater1
        {
            get
            {
                return this._twater1;
            }
            // Stores the temperature without recalculating CoefCorrect1 or anything downstream.
            // This lets values, computed ones included, be filled in without firing RefreshData.
            set
            {
                this._twater1 = value;
            }
        }
        /// <summary>
        /// 第1次水温修正系数
        /// </summary>
        public decimal? CoefCorrect1
        {
            get
            {
                return this._coefcorrect1;
            }
            set
            {
                this._coefcorrect1 = value;
            }
        }
        /// <summary>
        /// 第1次烘干质量g
        /// </summary>
        public decimal? mDrySmpl1
        {
            get
            {
                return this._mdrysmpl1;
            }
            // Changing the dry mass here leaves the rates and relative densities derived from it
            // stale. PmDrySmpl1 is the setter that recomputes them.
            set
            {
                this._mdrysmpl1 = value;
            }
        }
        /// <summary>
        /// 第1次水和容量瓶总质量g
        /// </summary>
        public decimal? mWaterBottle1
        {
            get
            {
                return this._mwaterbottle1;
            }
            set
            {
                this._mwaterbottle1 = value;
            }
        }
        /// <summary>
        /// 第1次试样和水和水瓶总质量g
        /// </summary>
        public decimal? mSmplWaterBottle1
        {
            get
            {
                return this._msmplwaterbottle1;
            }
            set
            {
                this._msmplwaterbottle1 = value;
            }
        }
        /// <summary>
        /// 第1次试样质量（饱和内表干状态）
        /// </summary>
        public decimal? mSmpl1
        {
            get
            {
                return this._msmpl1;
            }
            set
            {
                this._msmpl1 = value;
            }
        }
        /// <summary>
        /// 第1次吸水率%
        /// </summary>
        public decimal? WaterAbsoRate1
        {
            get
            {
                return this._waterabsorate1;
            }
            // Leaves AvgWaterAbsoRate and MSG1 untouched. Only PWaterAbsoRate1 re-runs the average
            // and its spread check.
            set
            {
                this._waterabsorate1 = value;
            }
        }
        /// <summary>
        /// 第1次干吸水率%
        /// </summary>
        public decimal? DryWaterAbsoRate1
        {
            get
            {
                return this._drywaterabsorate1;
            }
            set
            {
                this._drywaterabsorate1 = value;
            }
        }
        /// <summary>
        /// 第1次表观相对密度
        /// </summary>
        public decimal? dAprtRelative1
        {
            get
            {
                return this._daprtrelative1;
            }
            set
            {
                this._daprtrelative1 = value;
            }
        }
        /// <summary>
        /// 第1次表干密度相对密度
        /// </summary>
        public decimal? dSurfDryRelative1
        {
            get
            {
                return this._dsurfdryrelative1;
            }
            set
            {
                this._dsurfdryrelative1 = value;
            }
        }
        /// <summary>
        /// 第1次毛体积相对密度
        /// </summary>
        public decimal? dBulkRelative1
        {
            get
            {
                return this._dbulkrelative1;
            }
            set
            {
                this._dbulkrelative1 = value;
            }
        }
        /// <summary>
        /// 第1次表观密度
        /// </summary>
        public decimal? dAprt1
        {
            get
            {
                return this._daprt1;
            }
            set
            {
                this._daprt1 = value;
            }
        }
        /// <summary>
        /// 第1次表干密度
        /// </summary>
        public decimal? dSurfDry1
        {
            get
            {
                return this._dsurfdry1;
            }
            // Leaves dSurfDryAvg and MSG2 as they were. PdSurfDry1 re-runs the average and the
            // 0.01 check.
            set
            {
                this._dsurfdry1 = value;
            }
        }
        /// <summary>
        /// 第1次毛体积密度
        /// </summary>
        public decimal? dBulk1
        {
            get
            {
                return this._dbulk1;
            }
            set
            {
                this._dbulk1 = value;
            }
        }
        /// <summary>
        /// 第2次水温
        /// </summary>
        public decimal? Twater2
        {
            get
            {
                return this._twater2;
            }
            // Second-run counterpart of Twater1. It stores only, and CoefCorrect2 is not
            // recomputed.
            set
            {
                this._twater2 = value;
            }
        }
        /// <summary>
        /// 第2次水温修正系数
        /// </summary>
        public decimal? CoefCorrect2
        {
            get
            {
                return this._coefcorrect2;
            }
            set
            {
                this._coefcorrect2 = value;
            }
        }
        /// <summary>
        /// 第2次烘干质量g
        /// </summary>
        public decimal? mDrySmpl2
        {
            get
            {
                return this._mdrysmpl2;
            }
            set
            {
                this._mdrysmpl2 = value;
            }
        }
        /// <summary>
        /// 第2次水和容量瓶总质量g
        /// </summary>
        public decimal? mWaterBottle2
        {
            get
            {
                return this._mwaterbottle2;
            }
            set
            {
                this._mwaterbottle2 = value;
            }
        }
        /// <summary>
        /// 第2次试样和水和水瓶总质量g
        /// </summary>
        public decimal? mSmplWaterBottle2
        {
            get
            {
                return this._msmplwaterbottle2;
            }
            set
            {
                this._msmplwaterbottle2 = value;
            }
        }
        /// <summary>
        /// 第2次试样质量（饱和内表干状态）
        /// </summary>
        public decimal? mSmpl2
        {
            get
            {
                return this._msmpl2;
            }
            set
            {
                this._msmpl2 = value;
            }
        }
        /// <summary>
        /// 第2次吸水率%
        /// </summary>
        public decimal? WaterAbsoRate2
        {
            get
            {
                return this._waterabsorate2;
            }
            set
            {
                this._waterabsorate2 = value;
            }
        }
        /// <summary>
        /// 第2次干吸水率%
        /// </summary>
        public decimal? DryWaterAbsoRate2
        {
            get
            {
                return this._drywaterabsorate2;
            }
            set
            {
                this._drywaterabsorate2 = value;
            }
        }
        /// <summary>
        /// 第2次表观相对密度
        /// </summary>
        public decimal? dAprtRelative2
        {
            get
            {
                return this._daprtrelative2;
            }
            set
            {
                this._daprtrelative2 = value;
            }
        }
        /// <summary>
        /// 第2次表干密度相对密度
        /// </summary>
        public decimal? dSurfDryRelative2
        {
            get
            {
                return this._dsurfdryrelative2;
            }
            set
            {
                this._dsurfdryrelative2 = value;
            }
        }
        /// <summary>
        /// 第2次毛体积相对密度
        /// </summary>
        public decimal? dBulkRelative2
        {
            get
            {
                return this._dbulkrelative2;
            }
            set
            {
                this._dbulkrelative2 = value;
            }
        }
        /// <summary>
        /// 第2次表观密度
        /// </summary>
        public decimal? dAprt2
        {
            get
            {
                return this._daprt2;
            }
            set
            {
                this._daprt2 = value;
            }
        }
        /// <summary>
        /// 第2次表干密度
        /// </summary>
        public decimal? dSurfDry2
        {
            get
            {
                return this._dsurfdry2;
            }
            set
            {
                this._dsurfdry2 = value;
            }
        }
        /// <summary>
        /// 第2次毛体积密度
        /// </summary>
        public decimal? dBulk2
        {
            get
            {
                return this._dbulk2;
            }
            set
            {
                this._dbulk2 = value;
            }
        }
        /// <summary>
        /// 吸水率%平均值
        /// </summary>
        public decimal? AvgWaterAbsoRate
        {
            get
            {
                return this._avgwaterabsorate;
            }
            // Backs the same field as PAvgWaterAbsoRate. Neither setter notifies, so the two
            // behave the same.
            set
            {
                this._avgwaterabsorate = value;
            }
        }
        /// <summary>
        /// 干吸水率%平均值
        /// </summary>
        public decimal? AvgDryWaterAbsoRate
        {
            get
            {
                return this._avgdrywaterabsorate;
            }
            set
            {
                this._avgdrywaterabsorate = value;
            }
        }
        /// <summary>
        /// 表观相对密度平均值
        /// </summary>
        public decimal? dAprtRelativeAvg
        {
            get
            {
                return this._daprtrelativeavg;
            }
            set
            {
                this._daprtrelativeavg = value;
            }
        }
        /// <summary>
        /// 表干密度相对密度平均值
        /// </summary>
        public decimal? dSurfDryRelativeAvg
        {
            get
            {
                return this._dsurfdryrelativeavg;
            }
            set
            {
                this._dsurfdryrelativeavg = value;
            }
        }
        /// <summary>
        /// 毛体积相对密度平均值
        /// </summary>
        public decimal? dBulkRelativeAvg
        {
            get
            {
                return this._dbulkrelativeavg;
            }
            set
            {
                this._dbulkrelativeavg = value;
            }
        }
        /// <summary>
        /// 表观密度平均值
        /// </summary>
        public decimal? dAprtAvg
        {
            get
            {
                return this._daprtavg;
            }
            set
            {
                this._daprtavg = value;
            }
        }
        /// <summary>
        /// 表干密度平均值
        /// </summary>
        public decimal? dSurfDryAvg
        {
            get
            {
                return this._dsurfdryavg;
            }
            set
            {
                this._dsurfdryavg = value;
            }
        }
        /// <summary>
        /// 毛体积密度平均值
        /// </summary>
        public decimal? dBulkAvg
        {
            get
            {
                return this._dbulkavg;
            }
            set
            {
                this._dbulkavg = value;
            }
        }

        /// <summary>
        /// 第1次水温
        /// </summary>
        public decimal? PTwater1
        {
            get
            {
                return this._twater1;
            }
            // The field is assigned before OnDetailPropertyChanged runs because the Auto methods
            // read the unprefixed properties. Reversing the two lines would make the cascade use
            // the old temperature.
            set
            {
                this._twater1 = value;
                // Leads to AutoCoefCorrect1, whose write to PCoefCorrect1 in turn recomputes
                // dAprt1, dSurfDry1, dBulk1 and their averages.
                OnDetailPropertyChanged("PTwater1");
            }
        }
        /// <summary>
        /// 第1次水温修正系数
        /// </summary>
        public decimal? PCoefCorrect1
        {
            get
            {
                return this._coefcorrect1;
            }
            set
            {
                this._coefcorrect1 = value;
                // Recomputes dAprt1, dSurfDry1 and dBulk1, each as its relative density minus this
                // coefficient. Each of those then updates its average.
                OnDetailPropertyChanged("PCoefCorrect1");
            }
        }
        /// <summary>
        /// 第1次烘干质量g
        /// </summary>
        public decimal? PmDrySmpl1
        {
            get
            {
                return this._mdrysmpl1;
            }
            set
            {
                this._mdrysmpl1 = value;
                // Dry mass feeds WaterAbsoRate1, DryWaterAbsoRate1, dAprtRelative1 and
                // dBulkRelative1. It does not feed dSurfDryRelative1, which uses only the
                // saturated mass.
                OnDetailPropertyChanged("PmDrySmpl1");
            }
        }
        /// <summary>
        /// 第1次水和容量瓶总质量g
        /// </summary>
        public decimal? PmWaterBottle1
        {
            get
            {
                return this._mwaterbottle1;
            }
            set
            {
                this._mwaterbottle1 = value;
                // The bottle-and-water mass feeds all three relative densities of run 1 (apparent,
                // surface-dry and bulk) but neither absorption rate.
                OnDetailPropertyChanged("PmWaterBottle1");
            }
        }
        /// <summary>
        /// 第1次试样和水和水瓶总质量g
        /// </summary>
        public decimal? PmSmplWaterBottle1
        {
            get
            {
                return this._msmplwaterbottle1;
            }
            set
            {
                this._msmplwaterbottle1 = value;
                // The total with the sample also feeds all three run-1 relative densities. The
                // same three are recomputed as for PmWaterBottle1.
                OnDetailPropertyChanged("PmSmplWaterBottle1");
            }
        }
        /// <summary>
        /// 第1次试样质量（饱和内表干状态）
        /// </summary>
        public decimal? PmSmpl1
        {
            get
            {
                return this._msmpl1;
            }
            set
            {
                this._msmpl1 = value;
                // Saturated mass feeds both absorption rates, dSurfDryRelative1 and
                // dBulkRelative1, but not dAprtRelative1.
                OnDetailPropertyChanged("PmSmpl1");
            }
        }
        /// <summary>
        /// 第1次吸水率%
        /// </summary>
        public decimal? PWaterAbsoRate1
        {
            get
            {
                return this._waterabsorate1;
            }
            set
            {
                this._waterabsorate1 = value;
                // Triggers only AutoAvgWaterAbsoRate, which may clear the average and set MSG1.
                OnDetailPropertyChanged("PWaterAbsoRate1");
            }
        }
        /// <summary>
        /// 第1次干吸水率%
        /// </summary>
        public decimal? PDryWaterAbsoRate1
        {
            get
            {
                return this._drywaterabsorate1;
            }
            set
            {
                this._drywaterabsorate1 = value;
                // Triggers only AutoAvgDryWaterAbsoRate. That method has no spread check and does
                // not touch MSG1.
                OnDetailPropertyChanged("PDryWaterAbsoRate1");
            }
        }
        /// <summary>
        /// 第1次表观相对密度
        /// </summary>
        public decimal? PdAprtRelative1
        {
            get
            {
                return this._daprtrelative1;
            }
            set
            {
                this._daprtrelative1 = value;
                // Updates both dAprt1 (with the current CoefCorrect1) and dAprtRelativeAvg.
                OnDetailPropertyChanged("PdAprtRelative1");
            }
        }
        /// <summary>
        /// 第1次表干密度相对密度
        /// </summary>
        public decimal? PdSurfDryRelative1
        {
            get
            {
                return this._dsurfdryrelative1;
            }
            set
            {
                this._dsurfdryrelative1 = value;
                // Updates dSurfDry1 and dSurfDryRelativeAvg. Through dSurfDry1 it can also reach
                // dSurfDryAvg and MSG2.
                OnDetailPropertyChanged("PdSurfDryRelative1");
            }
        }
        /// <summary>
        /// 第1次毛体积相对密度
        /// </summary>
        public decimal? PdBulkRelative1
        {
            get
            {
                return this._dbulkrelative1;
            }
            set
            {
                this._dbulkrelative1 = value;
                // Updates dBulk1 and dBulkRelativeAvg. Through dBulk1 it can reach dBulkAvg and
                // overwrite MSG2.
                OnDetailPropertyChanged("PdBulkRelative1");
            }
        }
        /// <summary>
        /// 第1次表观密度
        /// </summary>
        public decimal? PdAprt1
        {
            get
            {
                return this._daprt1;
            }
            set
            {
                this._daprt1 = value;
                // Triggers AutodAprtAvg only. No spread check applies to apparent density.
                OnDetailPropertyChanged("PdAprt1");
            }
        }
        /// <summary>
        /// 第1次表干密度
        /// </summary>
        public decimal? PdSurfDry1
        {
            get
            {
                return this._dsurfdry1;
            }
            set
            {
                this._dsurfdry1 = value;
                // Triggers AutodSurfDryAvg, which clears MSG2 first and may set it again.
                OnDetailPropertyChanged("PdSurfDry1");
            }
        }
        /// <summary>
        /// 第1次毛体积密度
        /// </summary>
        public decimal? PdBulk1
        {
            get
            {
                return this._dbulk1;
            }
            set
            {
                this._dbulk1 = value;
                // Triggers AutodBulkAvg, which also clears MSG2 first, so it can replace a message
                // left by the surface-dry average.
                OnDetailPropertyChanged("PdBulk1");
            }
        }
        /// <summary>
        /// 第2次水温
        /// </summary>
        public decimal? PTwater2
        {
            get
            {
                return this._twater2;
            }
            set
            {
                this._twater2 = value;
                // Second-run counterpart of PTwater1. It reaches CoefCorrect2, then dAprt2,
                // dSurfDry2, dBulk2 and their averages.
                OnDetailPropertyChanged("PTwater2");
            }
        }
        /// <summary>
        /// 第2次水温修正系数
        /// </summary>
        public decimal? PCoefCorrect2
        {
            get
            {
                return this._coefcorrect2;
            }
            set
            {
                this._coefcorrect2 = value;
                // Recomputes the three run-2 densities from their relative densities.
                OnDetailPropertyChanged("PCoefCorrect2");
            }
        }
        /// <summary>
        /// 第2次烘干质量g
        /// </summary>
        public decimal? PmDrySmpl2
        {
            get
            {
                return this._mdrysmpl2;
            }
            set
            {
                this._mdrysmpl2 = value;
                // Feeds WaterAbsoRate2, DryWaterAbsoRate2, dAprtRelative2 and dBulkRelative2.
                OnDetailPropertyChanged("PmDrySmpl2");
            }
        }
        /// <summary>
        /// 第2次水和容量瓶总质量g
        /// </summary>
        public decimal? PmWaterBottle2
        {
            get
            {
                return this._mwaterbottle2;
            }
            set
            {
                this._mwaterbottle2 = value;
                // Feeds the three run-2 relative densities.
                OnDetailPropertyChanged("PmWaterBottle2");
            }
        }
        /// <summary>
        /// 第2次试样和水和水瓶总质量g
        /// </summary>
        public decimal? PmSmplWaterBottle2
        {
            get
            {
                return this._msmplwaterbottle2;
            }
            set
            {
                this._msmplwaterbottle2 = value;
                // Feeds the three run-2 relative densities, like PmWaterBottle2.
                OnDetailPropertyChanged("PmSmplWaterBottle2");
            }
        }
        /// <summary>
        /// 第2次试样质量（饱和内表干状态）
        /// </summary>
        public decimal? PmSmpl2
        {
            get
            {
                return this._msmpl2;
            }
            set
            {
                this._msmpl2 = value;
                // Feeds both run-2 absorption rates, dSurfDryRelative2 and dBulkRelative2.
                OnDetailPropertyChanged("PmSmpl2");
            }
        }
        /// <summary>
        /// 第2次吸水率%
        /// </summary>
        public decimal? PWaterAbsoRate2
        {
            get
            {
                return this._waterabsorate2;
            }
            set
            {
                this._waterabsorate2 = value;
                // Re-runs the shared water-absorption average, which reads both runs.
                OnDetailPropertyChanged("PWaterAbsoRate2");
            }
        }
        /// <summary>
        /// 第2次干吸水率%
        /// </summary>
        public decimal? PDryWaterAbsoRate2
        {
            get
            {
                return this._drywaterabsorate2;
            }
            set
            {
                this._drywaterabsorate2 = value;
                // Re-runs the shared dry-absorption average.
                OnDetailPropertyChanged("PDryWaterAbsoRate2");
            }
        }
        /// <summary>
        /// 第2次表观相对密度
        /// </summary>
        public decimal? PdAprtRelative2
        {
            get
            {
                return this._daprtrelative2;
            }
            set
            {
                this._daprtrelative2 = value;
                // Updates dAprt2 and the shared apparent relative-density average.
                OnDetailPropertyChanged("PdAprtRelative2");
            }
        }
        /// <summary>
        /// 第2次表干密度相对密度
        /// </summary>
        public decimal? PdSurfDryRelative2
        {
            get
            {
                return this._dsurfdryrelative2;
            }
            set
            {
                this._dsurfdryrelative2 = value;
                // Updates dSurfDry2 and the shared surface-dry relative average.
                OnDetailPropertyChanged("PdSurfDryRelative2");
            }
        }
        /// <summary>
        /// 第2次毛体积相对密度
        /// </summary>
        public decimal? PdBulkRelative2
        {
            get
            {
                return this._dbulkrelative2;
            }
            set
            {
                this._dbulkrelative2 = value;
                // Updates dBulk2 and the shared bulk relative average.
                OnDetailPropertyChanged("PdBulkRelative2");
            }
        }
        /// <summary>
        /// 第2次表观密度
        /// </summary>
        public decimal? PdAprt2
        {
            get
            {
                return this._daprt2;
            }
            set
            {
                this._daprt2 = value;
                // Re-runs the apparent-density average over both runs.
                OnDetailPropertyChanged("PdAprt2");
            }
        }
        /// <summary>
        /// 第2次表干密度
        /// </summary>
        public decimal? PdSurfDry2
        {
            get
            {
                return this._dsurfdry2;
            }
            set
            {
                this._dsurfdry2 = value;
                // Re-runs the surface-dry average, including its 0.01 check and MSG2.
                OnDetailPropertyChanged("PdSurfDry2");
            }
        }
        /// <summary>
        /// 第2次毛体积密度
        /// </summary>
        public decimal? PdBulk2
        {
            get
            {
                return this._dbulk2;
            }
            set
            {
                this._dbulk2 = value;
                // Re-runs the bulk average, including its 0.01 check and MSG2.
                OnDetailPropertyChanged("PdBulk2");
            }
        }
        /// <summary>
        /// 吸水率%平均值
        /// </summary>
        public decimal? PAvgWaterAbsoRate
        {
            get
            {
                return this._avgwaterabsorate;
            }
            // None of the average setters call OnDetailPropertyChanged. This is where a
            // recomputation chain stops, and it also means RefreshData is not invoked for a direct
            // write here.
            set
            {
                this._avgwaterabsorate = value;
            }
        }
        /// <summary>
        /// 干吸水率%平均值
        /// </summary>
        public decimal? PAvgDryWaterAbsoRate
        {
            get
            {
                return this._avgdrywaterabsorate;
            }
            set
            {
                this._avgdrywaterabsorate = value;
            }
        }
        /// <summary>
        /// 表观相对密度平均值
        /// </summary>
        public decimal? PdAprtRelativeAvg
        {
            get
            {
                return this._daprtrelativeavg;
            }
            set
            {
                this._daprtrelativeavg = value;
            }
        }
        /// <summary>
        /// 表干密度相对密度平均值
        /// </summary>
        public decimal? PdSurfDryRelativeAvg
        {
            get
            {
                return this._dsurfdryrelativeavg;
            }
            set
            {
                this._dsurfdryrelativeavg = value;
            }
        }
        /// <summary>
        /// 毛体积相对密度平均值
        /// </summary>
        public decimal? PdBulkRelativeAvg
        {
            get
            {
                return this._dbulkrelativeavg;
            }
            set
            {
                this._dbulkrelativeavg = value;
            }
        }
        /// <summary>
        /// 表观密度平均值
        /// </summary>
        public decimal? PdAprtAvg
        {
            get
            {
                return this._daprtavg;
            }
            set
            {
                this._daprtavg = value;
            }
        }
        /// <summary>
        /// 表干密度平均值
        /// </summary>
        public decimal? PdSurfDryAvg
        {
            get
            {
                return this._dsurfdryavg;
            }
            set
            {
                this._dsurfdryavg = value;
            }
        }
        /// <summary>
        /// 毛体积密度平均值
        /// </summary>
        public decimal? PdBulkAvg
        {
            get
            {
                return this._dbulkavg;
            }
            set
            {
                this._dbulkavg = value;
            }
        }

        /// <summary>
        /// Null until the first recomputation of the related average. After that, each holds either
        /// an empty string or a warning constant, and outside code can also overwrite them.
        /// </summary>
        public string MSG1 { get; set; }
        public string MSG2 { get; set; }

        /// <summary>
        /// Runs every branch whose name matches, in order. Names are compared as string literals,
        /// so renaming a P property means changing its literal here too. Each Auto method writes
        /// through a P setter, which re-enters this method depth-first. For example, setting
        /// PmDrySmpl1 reaches AutodAprtRelative1, then PdAprtRelative1, then AutodAprt1, then
        /// PdAprt1, then AutodAprtAvg, before the outer pass moves to its next branch.
        /// </summary>
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                // A temperature change reaches the densities only through the PCoefCorrect1
                // notification raised inside AutoCoefCorrect1, not by a direct branch here.
                if (propertyName == "PTwater1")
                {
                    AutoCoefCorrect1();
                }

                if (propertyName == "PTwater2")
                {
                    AutoCoefCorrect2();
                }

                // This condition matches the one guarding AutoDryWaterAbsoRate1 below, so for
                // these two names the wet-based rate is recomputed first and the dry-based rate
                // second.
                if (propertyName == "PmSmpl1" || propertyName == "PmDrySmpl1")
                {
                    AutoWaterAbsoRate1();
                }

                if (propertyName == "PmSmpl2" || propertyName == "PmDrySmpl2")
                {
                    AutoWaterAbsoRate2();
                }

                if (propertyName == "PmSmpl1" || propertyName == "PmDrySmpl1")
                {
                    AutoDryWaterAbsoRate1();
                }

                if (propertyName == "PmSmpl2" || propertyName == "PmDrySmpl2")
                {
                    AutoDryWaterAbsoRate2();
                }

                // Apparent relative density depends on the dry mass and the two bottle totals. A
                // change to mSmpl1 therefore does not trigger it.
                if (propertyName == "PmDrySmpl1" || propertyName == "PmWaterBottle1" || propertyName == "PmSmplWaterBottle1")
                {
                    AutodAprtRelative1();
                }

                if (propertyName == "PmDrySmpl2" || propertyName == "PmWaterBottle2" || propertyName == "PmSmplWaterBottle2")
                {
                    AutodAprtRelative2();
                }

                // Surface-dry relative density uses the saturated mass and the bottle totals. Dry
                // mass plays no part.
                if (propertyName == "PmSmpl1" || propertyName == "PmWaterBottle1" || propertyName == "PmSmplWaterBottle1")
                {
                    AutodSurfDryRelative1();
                }

                if (propertyName == "PmSmpl2" || propertyName == "PmWaterBottle2" || propertyName == "PmSmplWaterBottle2")
                {
                    AutodSurfDryRelative2();
                }

                // Bulk relative density reads four inputs: dry mass on top and saturated mass in
                // the denominator. A change to any of them recomputes it.
                if (propertyName == "PmDrySmpl1" || propertyName == "PmSmpl1" || propertyName == "PmWaterBottle1" ||
                    propertyName == "PmSmplWaterBottle1")
                {
                    AutodBulkRelative1();
                }

                if (propertyName == "PmDrySmpl2" || propertyName == "PmSmpl2" || propertyName == "PmWaterBottle2" ||
                    propertyName == "PmSmplWaterBottle2")
                {
                    AutodBulkRelative2();
                }

                // Each density reacts to its own relative density or to the run's coefficient,
                // since it is computed as their difference.
                if (propertyName == "PdAprtRelative1" || propertyName == "PCoefCorrect1")
                {
                    AutodAprt1();
                }

                if (propertyName == "PdAprtRelative2" || propertyName == "PCoefCorrect2")
                {
                    AutodAprt2();
                }

                if (propertyName == "PdSurfDryRelative1" || propertyName == "PCoefCorrect1")
                {
                    AutodSurfDry1();
                }

                if (propertyName == "PdSurfDryRelative2" || propertyName == "PCoefCorrect2")
                {
                    AutodSurfDry2();
                }

                if (propertyName == "PdBulkRelative1" || propertyName == "PCoefCorrect1")
                {
                    AutodBulk1();
                }

                if (propertyName == "PdBulkRelative2" || propertyName == "PCoefCorrect2")
                {
                    AutodBulk2();
                }

                // Averages react only to their per-run values. Changing both runs in one step
                // still runs the average once per run.
                if (propertyName == "PWaterAbsoRate1" || propertyName == "PWaterAbsoRate2")
                {
                    AutoAvgWaterAbsoRate();
                }

                if (propertyName == "PDryWaterAbsoRate1" || propertyName == "PDryWaterAbsoRate2")
                {
                    AutoAvgDryWaterAbsoRate();
                }

                if (propertyName == "PdAprtRelative1" || propertyName == "PdAprtRelative2")
                {
                    AutodAprtRelativeAvg();
                }

                if (propertyName == "PdSurfDryRelative1" || propertyName == "PdSurfDryRelative2")
                {
                    AutodSurfDryRelativeAvg();
                }

                if (propertyName == "PdBulkRelative1" || propertyName == "PdBulkRelative2")
                {
                    AutodBulkRelativeAvg();
                }

                if (propertyName == "PdAprt1" || propertyName == "PdAprt2")
                {
                    AutodAprtAvg();
                }

                if (propertyName == "PdSurfDry1" || propertyName == "PdSurfDry2")
                {
                    AutodSurfDryAvg();
                }

                if (propertyName == "PdBulk1" || propertyName == "PdBulk2")
                {
                    AutodBulkAvg();
                }
                // Called at the end of each nested pass as well. A listener can therefore be
                // invoked several times for one edit, sometimes before later branches of the outer
                // pass have updated their values.
                if (RefreshData != null)
                    RefreshData();

                // Runs after RefreshData on every pass, nested ones included.
                CheckNull();
            }
            catch (Exception e)
            {
                // Each nested pass has its own try/catch. An exception raised deep in a chain is
                // logged once per pass it unwinds through, and then passed on to the caller.
                LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;

            }
        }

        /// <summary>
        /// A new lookup object is created on every call. A null temperature gives a null
        /// coefficient, and through the PCoefCorrect1 cascade that makes all three run-1 densities
        /// null.
        /// </summary>
        private void AutoCoefCorrect1()
        {
            ISGwMapCache map = new CorrectCache010102();
            this.PCoefCorrect1 = Twater1 == null ? null : map.GetCoefCorrect(Twater1.Value);
        }

        /// <summary>
        /// Same as AutoCoefCorrect1 but for run 2. It writes PCoefCorrect2 and so recomputes the
        /// run-2 densities.
        /// </summary>
        private void AutoCoefCorrect2()
        {
            ISGwMapCache map = new CorrectCache010102();
            this.PCoefCorrect2 = Twater2 == null ? null : map.GetCoefCorrect(Twater2.Value);
        }

        /// <summary>
        /// Null if either mass is missing or the dry mass is zero. Example: mSmpl1 = 1020 and
        /// mDrySmpl1 = 1000 give (1020 - 1000) × 100 / 1000 = 2.00, rounded to two places.
        /// </summary>
        private void AutoWaterAbsoRate1()
        {
            //(mSmpl-mDrySmpl)×100/mDrySmpl
            this.PWaterAbsoRate1 = (this.mSmpl1 == null || this.mDrySmpl1 == null || this.mDrySmpl1 == 0) ? null : DataConvert.RoundNumeric(GetWaterAbsoRate(this.mSmpl1.Value, this.mDrySmpl1.Value), 2);
        }

        /// <summary>
        /// Run-2 version of AutoWaterAbsoRate1, with the same null and zero checks and two-place
        /// rounding.
        /// </summary>
        private void AutoWaterAbsoRate2()
        {
            //(mSmpl-mDrySmpl)×100/mDrySmpl
            this.PWaterAbsoRate2 = (this.mSmpl2 == null || this.mDrySmpl2 == null || this.mDrySmpl2 == 0) ? null : DataConvert.RoundNumeric(GetWaterAbsoRate(this.mSmpl2.Value, this.mDrySmpl2.Value), 2);
        }

        /// <summary>
        /// Divides by the saturated mass rather than the dry mass. With mSmpl1 = 1020 and mDrySmpl1
        /// = 1000, it gives 2000 / 1020 ≈ 1.9608, which is 1.96 at two places.
        /// </summary>
        private void AutoDryWaterAbsoRate1()
        {
            //(mSmpl-mDrySmpl)×100/mSmpl
            this.PDryWaterAbsoRate1 = (this.mSmpl1 == null || this.mDrySmpl1 == null || this.mDrySmpl1 == 0) ? null : DataConvert.RoundNumeric(GetDryWaterAbsoRate(this.mSmpl1.Value, this.mDrySmpl1.Value), 2);
        }

        /// <summary>
        /// Run-2 version of AutoDryWaterAbsoRate1.
        /// </summary>
        private void AutoDryWaterAbsoRate2()
        {
            //(mSmpl-mDrySmpl)×100/mSmpl
            this.PDryWaterAbsoRate2 = (this.mSmpl2 == null || this.mDrySmpl2 == null || this.mDrySmpl2 == 0) ? null : DataConvert.RoundNumeric(GetDryWaterAbsoRate(this.mSmpl2.Value, this.mDrySmpl2.Value), 2);
        }

        /// <summary>
        /// The denominator is compared with zero before dividing, so a zero denominator yields null
        /// instead of an exception. Example: dry mass 1000, bottle 1500, bottle with sample 2100
        /// give 1000 / (1000 + 1500 - 2100) = 1000 / 400 = 2.500.
        /// </summary>
        private void AutodAprtRelative1()
        {
            //mDrySmpl/(mDrySmpl+mWaterBottle-mSmplWaterBottle)
            this.PdAprtRelative1 = (this.mDrySmpl1 == null || this.mWaterBottle1 == null || this.mSmplWaterBottle1 == null || (this.mDrySmpl1.Value + this.mWaterBottle1.Value - this.mSmplWaterBottle1.Value) == 0) ? null : DataConvert.RoundNumeric(GetdAprtRelative(this.mDrySmpl1.Value, this.mWaterBottle1.Value, this.mSmplWaterBottle1.Value), 3);
        }

        /// <summary>
        /// Run-2 version of AutodAprtRelative1, rounded to three places.
        /// </summary>
        private void AutodAprtRelative2()
        {
            //mDrySmpl/(mDrySmpl+mWaterBottle-mSmplWaterBottle)
            this.PdAprtRelative2 = (this.mDrySmpl2 == null || this.mWaterBottle2 == null || this.mSmplWaterBottle2 == null || (this.mDrySmpl2.Value + this.mWaterBottle2.Value - this.mSmplWaterBottle2.Value) == 0) ? null : DataConvert.RoundNumeric(GetdAprtRelative(this.mDrySmpl2.Value, this.mWaterBottle2.Value, this.mSmplWaterBottle2.Value), 3);
        }

        /// <summary>
        /// Same shape as the apparent ratio, with the saturated mass in place of the dry mass.
        /// Example: mSmpl1 = 1024, bottle 1500, total 2124 give 1024 / 400 = 2.560.
        /// </summary>
        private void AutodSurfDryRelative1()
        {
            //mSmpl/(mSmpl+mWaterBottle-mSmplWaterBottle)
            this.PdSurfDryRelative1 = (this.mSmpl1 == null || this.mWaterBottle1 == null || this.mSmplWaterBottle1 == null || (this.mSmpl1.Value + this.mWaterBottle1.Value - this.mSmplWaterBottle1.Value) == 0) ? null : DataConvert.RoundNumeric(GetdSurfDryRelative(this.mSmpl1.Value, this.mWaterBottle1.Value, this.mSmplWaterBottle1.Value), 3);
        }

        /// <summary>
        /// Run-2 version of AutodSurfDryRelative1.
        /// </summary>
        private void AutodSurfDryRelative2()
        {
            //mSmpl/(mSmpl+mWaterBottle-mSmplWaterBottle)
            this.PdSurfDryRelative2 = (this.mSmpl2 == null || this.mWaterBottle2 == null || this.mSmplWaterBottle2 == null || (this.mSmpl2.Value + this.mWaterBottle2.Value - this.mSmplWaterBottle2.Value) == 0) ? null : DataConvert.RoundNumeric(GetdSurfDryRelative(this.mSmpl2.Value, this.mWaterBottle2.Value, this.mSmplWaterBottle2.Value), 3);
        }

        /// <summary>
        /// Shares its denominator with the surface-dry ratio but has dry mass on top. With the
        /// numbers above and a dry mass of 1000, it gives 1000 / 400 = 2.500. Any of the four
        /// inputs being null gives null.
        /// </summary>
        private void AutodBulkRelative1()
        {
            //mDrySmpl/(mSmpl+mWaterBottle-mSmplWaterBottle)
            this.PdBulkRelative1 = (this.mDrySmpl1 == null || this.mSmpl1 == null || this.mWaterBottle1 == null || this.mSmplWaterBottle1 == null || (this.mSmpl1.Value + this.mWaterBottle1.Value - this.mSmplWaterBottle1.Value) == 0) ? null : DataConvert.RoundNumeric(GetdBulkRelative(this.mDrySmpl1.Value, this.mSmpl1.Value, this.mWaterBottle1.Value, this.mSmplWaterBottle1.Value), 3);
        }

        /// <summary>
        /// Run-2 version of AutodBulkRelative1.
        /// </summary>
        private void AutodBulkRelative2()
        {
            //mDrySmpl/(mSmpl+mWaterBottle-mSmplWaterBottle)
            this.PdBulkRelative2 = (this.mDrySmpl2 == null || this.mSmpl2 == null || this.mWaterBottle2 == null || this.mSmplWaterBottle2 == null || (this.mSmpl2.Value + this.mWaterBottle2.Value - this.mSmplWaterBottle2.Value) == 0) ? null : DataConvert.RoundNumeric(GetdBulkRelative(this.mDrySmpl2.Value, this.mSmpl2.Value, this.mWaterBottle2.Value, this.mSmplWaterBottle2.Value), 3);
        }

        /// <summary>
        /// Null unless both the relative density and the coefficient are present. Example: 2.500
        /// minus a coefficient of 0.002 gives 2.498, rounded to three places.
        /// </summary>
        private void AutodAprt1()
        {
            //dAprtRelative-CoefCorrect
            this.PdAprt1 = (this.dAprtRelative1 == null || this.CoefCorrect1 == null) ? null : DataConvert.RoundNumeric(GetdAprt(this.dAprtRelative1.Value, this.CoefCorrect1.Value), 3);
        }

        /// <summary>
        /// Run-2 version of AutodAprt1, using CoefCorrect2.
        /// </summary>
        private void AutodAprt2()
        {
            //dAprtRelative-CoefCorrect
            this.PdAprt2 = (this.dAprtRelative2 == null || this.CoefCorrect2 == null) ? null : DataConvert.RoundNumeric(GetdAprt(this.dAprtRelative2.Value, this.CoefCorrect2.Value), 3);
        }

        /// <summary>
        /// Same subtraction as AutodAprt1, applied to the surface-dry relative density.
        /// </summary>
        private void AutodSurfDry1()
        {
            //dSurfDryRelative-CoefCorrect
            this.PdSurfDry1 = (this.dSurfDryRelative1 == null || this.CoefCorrect1 == null) ? null : DataConvert.RoundNumeric(GetdSurfDry(this.dSurfDryRelative1.Value, this.CoefCorrect1.Value), 3);
        }

        /// <summary>
        /// Run-2 version of AutodSurfDry1.
        /// </summary>
        private void AutodSurfDry2()
        {
            //dSurfDryRelative-CoefCorrect
            this.PdSurfDry2 = (this.dSurfDryRelative2 == null || this.CoefCorrect2 == null) ? null : DataConvert.RoundNumeric(GetdSurfDry(this.dSurfDryRelative2.Value, this.CoefCorrect2.Value), 3);
        }

        /// <summary>
        /// Same subtraction, applied to the bulk relative density.
        /// </summary>
        private void AutodBulk1()
        {
            //dBulkRelative-CoefCorrect
            this.PdBulk1 = (this.dBulkRelative1 == null || this.CoefCorrect1 == null) ? null : DataConvert.RoundNumeric(GetdBulk(this.dBulkRelative1.Value, this.CoefCorrect1.Value), 3);
        }

        /// <summary>
        /// Run-2 version of AutodBulk1.
        /// </summary>
        private void AutodBulk2()
        {
            //dBulkRelative-CoefCorrect
            this.PdBulk2 = (this.dBulkRelative2 == null || this.CoefCorrect2 == null) ? null : DataConvert.RoundNumeric(GetdBulk(this.dBulkRelative2.Value, this.CoefCorrect2.Value), 3);
        }

        /// <summary>
        /// Four cases: if only one run has a rate, that rate (rounded) becomes the average; if both
        /// do, the mean is checked; if neither does, the average is null. MSG1 is cleared first, so
        /// a warning disappears once the values agree again.
        /// </summary>
        private void AutoAvgWaterAbsoRate()
        {
            this.MSG1 = string.Empty;

            if (this.WaterAbsoRate1 == null && this.WaterAbsoRate2 != null)
            {
                this.PAvgWaterAbsoRate = this.WaterAbsoRate2 == null ? null : DataConvert.RoundNumeric(this.WaterAbsoRate2.Value, 2);
                return;
            }
            if (this.WaterAbsoRate1 != null && this.WaterAbsoRate2 == null)
            {
                this.PAvgWaterAbsoRate = this.WaterAbsoRate1 == null ? null : DataConvert.RoundNumeric(this.WaterAbsoRate1.Value, 2);
                return;
            }
            if (this.WaterAbsoRate1 != null && this.WaterAbsoRate2 != null)
            {
                decimal? avgValue = this.WaterAbsoRate1 == null || this.WaterAbsoRate2 == null ? null : DataConvert.RoundNumeric(GetAvg(this.WaterAbsoRate1.Value, this.WaterAbsoRate2.Value), 2);
                if(avgValue == null)
                {
                    this.PAvgWaterAbsoRate = null;
                    return;
                }
                // Each run is compared with the rounded mean, so the test is effectively on half
                // the gap between runs. Rates 2.00 and 2.04 give 2.02, with gaps of 0.02, which is
                // not greater than 0.02 and so is kept. Rates 2.00 and 2.06 give 2.03, a gap of
                // 0.03, so the average is cleared and MSG1 is set.
                if (GetIsOverDiffWAR(this.WaterAbsoRate1.Value, avgValue.Value) || GetIsOverDiffWAR(avgValue.Value, this.WaterAbsoRate2.Value))
                {
                    this.PAvgWaterAbsoRate = null;
                    this.MSG1 = AVG_MSG1;
                    return;
                }

                // Reached only when both runs passed the check, so the stored average is the
                // rounded mean.
                this.PAvgWaterAbsoRate = avgValue;
                return;
            }
            else
            {
                this.PAvgWaterAbsoRate = null;
                return;
            }
        }

        /// <summary>
        /// Same four cases as the water-absorption average, but with no spread check and no
        /// message. A single present run is rounded to two places, and the mean of two runs to
        /// three.
        /// </summary>
        private void AutoAvgDryWaterAbsoRate()
        {
            if (this.DryWaterAbsoRate1 == null && this.DryWaterAbsoRate2 != null)
            {
                this.PAvgDryWaterAbsoRate = this.DryWaterAbsoRate2 == null ? null : DataConvert.RoundNumeric(this.DryWaterAbsoRate2.Value, 2);
                return;
            }
            if (this.DryWaterAbsoRate1 != null && this.DryWaterAbsoRate2 == null)
            {
                this.PAvgDryWaterAbsoRate = this.DryWaterAbsoRate1 == null ? null : DataConvert.RoundNumeric(this.DryWaterAbsoRate1.Value, 2);
                return;
            }
            if (this.DryWaterAbsoRate1 != null && this.DryWaterAbsoRate2 != null)
            {
                this.PAvgDryWaterAbsoRate = this.DryWaterAbsoRate1 == null || this.DryWaterAbsoRate2 == null ? null : DataConvert.RoundNumeric(GetAvg(this.DryWaterAbsoRate1.Value, this.DryWaterAbsoRate2.Value), 3);
                return;
            }
            else
            {
                this.PAvgDryWaterAbsoRate = null;
                return;
            }
        }

        /// <summary>
        /// A single present run passes through rounded to three places. With both present, for
        /// example 2.500 and 2.510, the result is 2.505. If neither is present, the average is
        /// null.
        /// </summary>
        private void AutodAprtRelativeAvg()
        {
            if (this.dAprtRelative1 == null && this.dAprtRelative2 != null)
            {
                this.PdAprtRelativeAvg = this.dAprtRelative2 == null ? null : DataConvert.RoundNumeric(this.dAprtRelative2.Value, 3);
                return;
            }
            if (this.dAprtRelative1 != null && this.dAprtRelative2 == null)
            {
                this.PdAprtRelativeAvg = this.dAprtRelative1 == null ? null : DataConvert.RoundNumeric(this.dAprtRelative1.Value, 3);
                return;
            }
            if (this.dAprtRelative1 != null && this.dAprtRelative2 != null)
            {
                this.PdAprtRelativeAvg = this.dAprtRelative1 == null || this.dAprtRelative2 == null ? null : DataConvert.RoundNumeric(GetAvg(this.dAprtRelative1.Value, this.dAprtRelative2.Value), 3);
                return;
            }
            else
            {
                this.PdAprtRelativeAvg = null;
                return;
            }
        }

        /// <summary>
        /// Same pattern as AutodAprtRelativeAvg, for the surface-dry relative densities, with no
        /// check.
        /// </summary>
        private void AutodSurfDryRelativeAvg()
        {
            if (this.dSurfDryRelative1 == null && this.dSurfDryRelative2 != null)
            {
                this.PdSurfDryRelativeAvg = this.dSurfDryRelative2 == null ? null : DataConvert.RoundNumeric(this.dSurfDryRelative2.Value, 3);
                return;
            }
            if (this.dSurfDryRelative1 != null && this.dSurfDryRelative2 == null)
            {
                this.PdSurfDryRelativeAvg = this.dSurfDryRelative1 == null ? null : DataConvert.RoundNumeric(this.dSurfDryRelative1.Value, 3);
                return;
            }
            if (this.dSurfDryRelative1 != null && this.dSurfDryRelative2 != null)
            {
                this.PdSurfDryRelativeAvg = this.dSurfDryRelative1 == null || this.dSurfDryRelative2 == null ? null : DataConvert.RoundNumeric(GetAvg(this.dSurfDryRelative1.Value, this.dSurfDryRelative2.Value), 3);
                return;
            }
            else
            {
                this.PdSurfDryRelativeAvg = null;
                return;
            }
        }

        /// <summary>
        /// Same pattern, for the bulk relative densities, with no check.
        /// </summary>
        private void AutodBulkRelativeAvg()
        {
            if (this.dBulkRelative1 == null && this.dBulkRelative2 != null)
            {
                this.PdBulkRelativeAvg = this.dBulkRelative2 == null ? null : DataConvert.RoundNumeric(this.dBulkRelative2.Value, 3);
                return;
            }
            if (this.dBulkRelative1 != null && this.dBulkRelative2 == null)
            {
                this.PdBulkRelativeAvg = this.dBulkRelative1 == null ? null : DataConvert.RoundNumeric(this.dBulkRelative1.Value, 3);
                return;
            }
            if (this.dBulkRelative1 != null && this.dBulkRelative2 != null)
            {
                this.PdBulkRelativeAvg = this.dBulkRelative1 == null || this.dBulkRelative2 == null ? null : DataConvert.RoundNumeric(GetAvg(this.dBulkRelative1.Value, this.dBulkRelative2.Value), 3);
                return;
            }
            else
            {
                this.PdBulkRelativeAvg = null;
                return;
            }

        }

        /// <summary>
        /// Same pattern, for the apparent densities. No threshold applies here, unlike the
        /// surface-dry and bulk averages.
        /// </summary>
        private void AutodAprtAvg()
        {
            if (this.dAprt1 == null && this.dAprt2 != null)
            {
                this.PdAprtAvg = this.dAprt2 == null ? null : DataConvert.RoundNumeric(this.dAprt2.Value, 3);
                return;
            }
            if (this.dAprt1 != null && this.dAprt2 == null)
            {
                this.PdAprtAvg = this.dAprt1 == null ? null : DataConvert.RoundNumeric(this.dAprt1.Value, 3);
                return;
            }
            if (this.dAprt1 != null && this.dAprt2 != null)
            {
                this.PdAprtAvg = this.dAprt1 == null || this.dAprt2 == null ? null : DataConvert.RoundNumeric(GetAvg(this.dAprt1.Value, this.dAprt2.Value), 3);
                return;
            }
            else
            {
                this.PdAprtAvg = null;
                return;
            }
        }

        /// <summary>
        /// MSG2 is shared with AutodBulkAvg, and each clears it on entry, so MSG2 shows the outcome
        /// of whichever of the two ran last.
        /// </summary>
        private void AutodSurfDryAvg()
        {
            this.MSG2 = string.Empty;

            if (this.dSurfDry1 == null && this.dSurfDry2 != null)
            {
                this.PdSurfDryAvg = this.dSurfDry2 == null ? null : DataConvert.RoundNumeric(this.dSurfDry2.Value, 3);
                return;
            }
            if (this.dSurfDry1 != null && this.dSurfDry2 == null)
            {
                this.PdSurfDryAvg = this.dSurfDry1 == null ? null : DataConvert.RoundNumeric(this.dSurfDry1.Value, 3);
                return;
            }
            if (this.dSurfDry1 != null && this.dSurfDry2 != null)
            {
                decimal? avgValue = this.dSurfDry1 == null || this.dSurfDry2 == null ? null : DataConvert.RoundNumeric(GetAvg(this.dSurfDry1.Value, this.dSurfDry2.Value), 3);

                if (avgValue == null)
                {
                    this.PdSurfDryAvg = null;
                    return;
                }

                // The 0.01 threshold is applied against the rounded mean. 2.500 and 2.520 give
                // 2.510, with a gap of 0.010, which is accepted. 2.500 and 2.530 give 2.515, with
                // a gap of 0.015, so the average is cleared and MSG2 is set.
                if (GetIsOverDiff(this.dSurfDry1.Value, avgValue.Value) || GetIsOverDiff(avgValue.Value, this.dSurfDry2.Value))
                {
                    this.PdSurfDryAvg = null;
                    this.MSG2 = AVG_MSG2;
                    return;
                }

                this.PdSurfDryAvg = avgValue;
                
                return;
            }
            else
            {
                this.PdSurfDryAvg = null;
                return;
            }
        }

        /// <summary>
        /// A passing bulk recomputation clears MSG2 even if the last surface-dry check had failed,
        /// and the reverse also holds.
        /// </summary>
        private void AutodBulkAvg()
        {
            this.MSG2 = string.Empty;

            if (this.dBulk1 == null && this.dBulk2 != null)
            {
                this.PdBulkAvg = this.dBulk2 == null ? null : DataConvert.RoundNumeric(this.dBulk2.Value, 3);
                return;
            }
            if (this.dBulk1 != null && this.dBulk2 == null)
            {
                this.PdBulkAvg = this.dBulk1 == null ? null : DataConvert.RoundNumeric(this.dBulk1.Value, 3);
                return;
            }
            if (this.dBulk1 != null && this.dBulk2 != null)
            {
                decimal? avgValue = this.dBulk1 == null || this.dBulk2 == null ? null : DataConvert.RoundNumeric(GetAvg(this.dBulk1.Value, this.dBulk2.Value), 3);

                if (avgValue == null)
                {
                    this.PdBulkAvg = null;
                    return;
                }

                // Same rule as for the surface-dry average: either run further than 0.01 from the
                // rounded mean clears the average.
                if (GetIsOverDiff(this.dBulk1.Value, avgValue.Value) || GetIsOverDiff(avgValue.Value, this.dBulk2.Value))
                {
                    this.PdBulkAvg = null;
                    this.MSG2 = AVG_MSG2;
                    return;
                }

                this.PdBulkAvg = avgValue;

                return;
            }
            else
            {
                this.PdBulkAvg = null;
                return;
            }

        }

        private void CheckNull()
        {
        }

        /// <summary>
        /// The only code path that sets IsNullEntry. Once set, it stays true for the life of the
        /// object.
        /// </summary>
        public void SetNoNull()
        {
            this.IsNullEntry = true;
        }

        /// <summary>
        /// Parameters are the saturated mass, then the dry mass, and the result is divided by the
        /// dry mass. Callers supply values that have already passed their null checks, and they
        /// round the result.
        /// </summary>
        private Func<decimal, decimal, decimal> GetWaterAbsoRate = delegate(decimal ms, decimal mds)
        {
            return (ms - mds) * 100 / mds;
        };

        /// <summary>
        /// Same inputs as GetWaterAbsoRate, but divided by the saturated mass.
        /// </summary>
        private Func<decimal, decimal, decimal> GetDryWaterAbsoRate = delegate(decimal ms, decimal mds)
        {
            return (ms - mds) * 100 / ms;
        };

        /// <summary>
        /// Parameters are dry mass, bottle with water, and bottle with water and sample. Callers
        /// check the denominator for zero before calling.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetdAprtRelative = delegate(decimal mds, decimal mwb, decimal mswb)
        {
            return mds / (mds + mwb - mswb);
        };

        /// <summary>
        /// Parameters are saturated mass, bottle with water, and bottle with water and sample.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetdSurfDryRelative = delegate(decimal ms, decimal mwb, decimal mswb)
        {
            return ms / (ms + mwb - mswb);
        };

        /// <summary>
        /// Parameters are dry mass, saturated mass and the two bottle totals. The denominator is
        /// the same as in GetdSurfDryRelative.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal, decimal> GetdBulkRelative = delegate(decimal mds, decimal ms, decimal mwb, decimal mswb)
        {
            return mds / (ms + mwb - mswb);
        };

        /// <summary>
        /// Subtracts the correction coefficient from the relative density. Rounding is left to the
        /// caller.
        /// </summary>
        private Func<decimal, decimal, decimal> GetdAprt = delegate(decimal dar, decimal cc)
        {
            return dar - cc;
        };

        private Func<decimal, decimal, decimal> GetdSurfDry = delegate(decimal dsdr, decimal cc)
        {
            return dsdr - cc;
        };

        private Func<decimal, decimal, decimal> GetdBulk = delegate(decimal dbr, decimal cc)
        {
            return dbr - cc;
        };

        /// <summary>
        /// Plain mean of two values, not rounded. Every caller rounds it, to two or three places.
        /// </summary>
        private Func<decimal, decimal, decimal> GetAvg = delegate(decimal v1, decimal v2)
        {
            return (v1 + v2) / 2;
        };

        /// <summary>
        /// The comparison is strictly greater than, so a gap of exactly 0.01 is accepted. It is
        /// used by the surface-dry and bulk averages.
        /// </summary>
        private Func<decimal, decimal, bool> GetIsOverDiff = delegate(decimal v1, decimal v2)
        {
            return Math.Abs(v1 - v2) > 0.01m;
        };

        /// <summary>
        /// The same strict comparison with a 0.02 limit, used only by the water-absorption average.
        /// </summary>
        private Func<decimal, decimal, bool> GetIsOverDiffWAR = delegate(decimal v1, decimal v2)
        {
            return Math.Abs(v1 - v2) > 0.02m;
        };
    }
}
