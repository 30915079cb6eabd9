/*
 * Holds one surface-dry test record: the inputs and results of two parallel runs (names ending in
 * 1 and 2) plus their averages, all as nullable decimals. Each value has two properties over the
 * same field. The plain property only reads and writes the field. The P-prefixed property does the
 * same, and most P setters also call OnDetailPropertyChanged, which recomputes whatever depends on
 * that value. Stored values can therefore be loaded through the plain properties without starting
 * a recomputation, while edits made through P properties ripple through the derived fields.
 * RoundMode and WaterAbsoRateMode are flags that the computation code reads, and MSG1 to MSG4
 * receive the messages it writes.
 */
using System;

namespace Entry.TestBase.Test02
{
    /// <summary>
    /// 表观相对密度试验 
    /// </summary> 
    [Serializable]
    public partial class Test020802DetailEntry:BaseEntry
    {
        #region 字段
        /// <summary>
        /// Key that links this record to a row elsewhere. Only TestData1ID reads or writes it, and
        /// no computation uses it.
        /// </summary>
        private int _testdata1id;
        /// <summary>
        /// Serial text for the record. None of the computation methods read it.
        /// </summary>
        private string _testserialid;
        /// <summary>
        /// Run-1 water temperature. AutodWater1 uses only this value to fill _dwater1, and a null
        /// here makes it set _dwater1 to null.
        /// </summary>
        private System.Nullable<decimal> _twater1;
        /// <summary>
        /// Run-1 water density, filled from _twater1 by AutodWater1. All three run-1 density values
        /// in _daprt1, _dsurfdry1 and _dbulk1 use it as the second operand: multiplied in normal
        /// mode, subtracted in round mode.
        /// </summary>
        private System.Nullable<decimal> _dwater1;
        /// <summary>
        /// Run-1 oven-dry mass, the most widely used input. It feeds the absorption rate, _w1, and
        /// the apparent and bulk relative densities. As a divisor in the absorption rate and _w1, a
        /// zero value makes those two results null.
        /// </summary>
        private System.Nullable<decimal> _maggrdry1;
        /// <summary>
        /// Run-1 water, bottle and glass mass. Every run-1 relative density uses a denominator of
        /// sample mass plus this value minus _mwaterbottleglasssmpl1.
        /// </summary>
        private System.Nullable<decimal> _mwaterbottleglass1;
        /// <summary>
        /// The same total as above with the sample added; it is subtracted in that denominator. For
        /// example, 300 + 1800 - 1988 gives a denominator of 112, and any inputs that make it
        /// exactly 0 leave the affected relative densities null.
        /// </summary>
        private System.Nullable<decimal> _mwaterbottleglasssmpl1;
        /// <summary>
        /// Run-1 surface-dry mass. It is the numerator of the surface-dry relative density and the
        /// first term of the denominator shared by the surface-dry and bulk relative densities. The
        /// absorption rate also uses it as its divisor when WaterAbsoRateMode is true.
        /// </summary>
        private System.Nullable<decimal> _maggrsurfdry1;
        /// <summary>
        /// Run-1 input read only when computing _w1, as (mAggrWet1 - mAggrDry1) * 100 / mAggrDry1.
        /// For example, 505 and 500 give 1.
        /// </summary>
        private System.Nullable<decimal> _maggrwet1;
        /// <summary>
        /// Run-1 absorption rate, derived from the dry and surface-dry masses and passed through
        /// RoundNumeric with 1 digit. Its only consumer is _avgwaterabsorate.
        /// </summary>
        private System.Nullable<decimal> _waterabsorate1;
        /// <summary>
        /// Derived from _maggrwet1 and _maggrdry1, with RoundNumeric given 1 digit. Its only
        /// consumer is _wavg.
        /// </summary>
        private System.Nullable<decimal> _w1;
        /// <summary>
        /// Run-1 apparent relative density: dry mass divided by the bottle denominator, with
        /// RoundNumeric given 3 digits. It feeds both _daprt1 and _daprtrelativeavg.
        /// </summary>
        private System.Nullable<decimal> _daprtrelative1;
        /// <summary>
        /// Run-1 surface-dry relative density: surface-dry mass divided by its own bottle
        /// denominator. It feeds _dsurfdry1 and _dsurfdryrelativeavg.
        /// </summary>
        private System.Nullable<decimal> _dsurfdryrelative1;
        /// <summary>
        /// Run-1 bulk relative density: dry mass divided by the surface-dry denominator. Using the
        /// surface-dry denominator is why this is smaller than the surface-dry value whenever the
        /// surface-dry mass is the larger mass.
        /// </summary>
        private System.Nullable<decimal> _dbulkrelative1;
        /// <summary>
        /// Density values for run 1, each combining one relative density with _dwater1 through
        /// GetdAprt, GetdSurfDry or GetdBulk. Their arithmetic therefore depends on RoundMode.
        /// </summary>
        private System.Nullable<decimal> _daprt1;
        private System.Nullable<decimal> _dsurfdry1;
        private System.Nullable<decimal> _dbulk1;
        /// <summary>
        /// The fields from here to _dbulk2 mirror the run-1 group one for one. They are computed by
        /// the run-2 twin of each run-1 method, and the two runs' inputs are never mixed.
        /// </summary>
        private System.Nullable<decimal> _twater2;
        private System.Nullable<decimal> _dwater2;
        private System.Nullable<decimal> _maggrdry2;
        private System.Nullable<decimal> _mwaterbottleglass2;
        private System.Nullable<decimal> _mwaterbottleglasssmpl2;
        private System.Nullable<decimal> _maggrsurfdry2;
        private System.Nullable<decimal> _maggrwet2;
        private System.Nullable<decimal> _waterabsorate2;
        private System.Nullable<decimal> _w2;
        private System.Nullable<decimal> _daprtrelative2;
        private System.Nullable<decimal> _dsurfdryrelative2;
        private System.Nullable<decimal> _dbulkrelative2;
        private System.Nullable<decimal> _daprt2;
        private System.Nullable<decimal> _dsurfdry2;
        private System.Nullable<decimal> _dbulk2;

        /// <summary>
        /// Averages of the two runs. Each is filled only by its own Auto...Avg method. That method
        /// copies the single value when only one run has a value, and sets null when neither run
        /// has one.
        /// </summary>
        private System.Nullable<decimal> _avgwaterabsorate;
        private System.Nullable<decimal> _wavg;
        /// <summary>
        /// The three relative-density averages and the absorption average are also set to null
        /// whenever the two runs differ by more than their allowed limit.
        /// </summary>
        private System.Nullable<decimal> _daprtrelativeavg;
        private System.Nullable<decimal> _dsurfdryrelativeavg;
        private System.Nullable<decimal> _dbulkrelativeavg;
        private System.Nullable<decimal> _daprtavg;
        private System.Nullable<decimal> _dsurfdryavg;
        private System.Nullable<decimal> _dbulkavg;
        #endregion
        #region 属性
        /// <summary>
        /// TestData1表中的ID
        /// </summary>
        public int TestData1ID
        {
            get
            {
                // Plain accessors like this one read and write the field directly and trigger no
                // recomputation.
                return this._testdata1id;
            }
            set
            {
                this._testdata1id=value;
            }
        }
        
        /// <summary>
        /// 序号
        /// </summary>
        public string TestSerialID
        {
            get
            {
                return this._testserialid;
            }
            set
            {
                this._testserialid=value;
            }
        }
        
        /// <summary>
        /// 表干法-I：水温℃
        /// </summary>
        public System.Nullable<decimal> Twater1
        {
            get
            {
                // The computation methods read their inputs through plain getters such as this
                // one, after the matching P setter has already stored the new value.
                return this._twater1;
            }
            set
            {
                // Writing through this plain setter leaves _dwater1 and everything derived from it
                // unchanged until PTwater1 is set or another trigger recomputes them.
                this._twater1=value;
            }
        }
        
        /// <summary>
        /// 表干法-I：水的密度（kg/m3）
        /// </summary>
        public System.Nullable<decimal> dWater1
        {
            get
            {
                return this._dwater1;
            }
            set
            {
                this._dwater1=value;
            }
        }
        
        /// <summary>
        /// 表干法-I：烘干质量（g）
        /// </summary>
        public System.Nullable<decimal> mAggrDry1
        {
            get
            {
                // Read by the null and zero guards in AutoWaterAbsoRate1, AutoW1,
                // AutodAprtRelative1 and AutodBulkRelative1 before any division happens.
                return this._maggrdry1;
            }
            set
            {
                this._maggrdry1=value;
            }
        }
        
        /// <summary>
        /// 表干法-I：水、瓶和玻璃片总质量1（g）
        /// </summary>
        public System.Nullable<decimal> mWaterBottleGlass1
        {
            get
            {
                return this._mwaterbottleglass1;
            }
            set
            {
                this._mwaterbottleglass1=value;
            }
        }
        
        /// <summary>
        /// 表干法-I：水、瓶、玻璃片和试样总质量1（g）
        /// </summary>
        public System.Nullable<decimal> mWaterBottleGlassSmpl1
        {
            get
            {
                return this._mwaterbottleglasssmpl1;
            }
            set
            {
                this._mwaterbottleglasssmpl1=value;
            }
        }
        
        /// <summary>
        /// 表干法-I：表干质量1（g）
        /// </summary>
        public System.Nullable<decimal> mAggrSurfDry1
        {
            get
            {
                return this._maggrsurfdry1;
            }
            set
            {
                this._maggrsurfdry1=value;
            }
        }
        
        /// <summary>
        /// 表干法-I：水中质量1（g）
        /// </summary>
        public System.Nullable<decimal> mAggrWet1
        {
            get
            {
                return this._maggrwet1;
            }
            set
            {
                this._maggrwet1=value;
            }
        }
        
        /// <summary>
        /// 表干法-I：吸水率（%）
        /// </summary>
        public System.Nullable<decimal> WaterAbsoRate1
        {
            get
            {
                // AutoAvgWaterAbsoRate reads this after AutoWaterAbsoRate1 has written it through
                // PWaterAbsoRate1, so the average sees the freshly rounded rate.
                return this._waterabsorate1;
            }
            set
            {
                this._waterabsorate1=value;
            }
        }
        
        /// <summary>
        /// 表干法-I：水中质量
        /// </summary>
        public System.Nullable<decimal> w1
        {
            get
            {
                return this._w1;
            }
            set
            {
                this._w1=value;
            }
        }
        
        /// <summary>
        /// 表干法-I：表观相对密度（23℃时）
        /// </summary>
        public System.Nullable<decimal> dAprtRelative1
        {
            get
            {
                // Read by AutodAprt1, which combines it with dWater1, and by AutodAprtRelativeAvg,
                // which pairs it with run 2.
                return this._daprtrelative1;
            }
            set
            {
                this._daprtrelative1=value;
            }
        }
        
        /// <summary>
        /// 表干法-I：表干相对密度
        /// </summary>
        public System.Nullable<decimal> dSurfDryRelative1
        {
            get
            {
                return this._dsurfdryrelative1;
            }
            set
            {
                this._dsurfdryrelative1=value;
            }
        }
        
        /// <summary>
        /// 表干法-I：毛体积相对密度
        /// </summary>
        public System.Nullable<decimal> dBulkRelative1
        {
            get
            {
                return this._dbulkrelative1;
            }
            set
            {
                this._dbulkrelative1=value;
            }
        }
        
        /// <summary>
        /// 表干法-I：表观相对密度（kg/m3）
        /// </summary>
        public System.Nullable<decimal> dAprt1
        {
            get
            {
                // Holds whatever GetdAprt returned, so its meaning follows RoundMode. For example,
                // 2.679 with a water value of 0.998 gives 2.673642 in normal mode before rounding,
                // and 2.679 minus the water value in round mode.
                return this._daprt1;
            }
            set
            {
                this._daprt1=value;
            }
        }
        
        /// <summary>
        /// 表干法-I：表干相对密度（kg/m3）
        /// </summary>
        public System.Nullable<decimal> dSurfDry1
        {
            get
            {
                return this._dsurfdry1;
            }
            set
            {
                this._dsurfdry1=value;
            }
        }
        
        /// <summary>
        /// 表干法-I：毛体积相对密度（kg/m3）
        /// </summary>
        public System.Nullable<decimal> dBulk1
        {
            get
            {
                return this._dbulk1;
            }
            set
            {
                this._dbulk1=value;
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：水温℃
        /// </summary>
        public System.Nullable<decimal> Twater2
        {
            get
            {
                // Run-2 temperature. It drives only AutodWater2 and never touches run 1.
                return this._twater2;
            }
            set
            {
                this._twater2=value;
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：水的密度（kg/m3）
        /// </summary>
        public System.Nullable<decimal> dWater2
        {
            get
            {
                return this._dwater2;
            }
            set
            {
                this._dwater2=value;
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：烘干质量（g）
        /// </summary>
        public System.Nullable<decimal> mAggrDry2
        {
            get
            {
                return this._maggrdry2;
            }
            set
            {
                this._maggrdry2=value;
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：水、瓶和玻璃片总质量1（g）
        /// </summary>
        public System.Nullable<decimal> mWaterBottleGlass2
        {
            get
            {
                return this._mwaterbottleglass2;
            }
            set
            {
                this._mwaterbottleglass2=value;
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：水、瓶、玻璃片和试样总质量1（g）
        /// </summary>
        public System.Nullable<decimal> mWaterBottleGlassSmpl2
        {
            get
            {
                return this._mwaterbottleglasssmpl2;
            }
            set
            {
                this._mwaterbottleglasssmpl2=value;
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：表干质量1（g）
        /// </summary>
        public System.Nullable<decimal> mAggrSurfDry2
        {
            get
            {
                return this._maggrsurfdry2;
            }
            set
            {
                this._maggrsurfdry2=value;
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：水中质量1（g）
        /// </summary>
        public System.Nullable<decimal> mAggrWet2
        {
            get
            {
                return this._maggrwet2;
            }
            set
            {
                this._maggrwet2=value;
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：吸水率（%）
        /// </summary>
        public System.Nullable<decimal> WaterAbsoRate2
        {
            get
            {
                return this._waterabsorate2;
            }
            set
            {
                this._waterabsorate2=value;
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：水中质量
        /// </summary>
        public System.Nullable<decimal> w2
        {
            get
            {
                return this._w2;
            }
            set
            {
                this._w2=value;
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：表观相对密度（23℃时）
        /// </summary>
        public System.Nullable<decimal> dAprtRelative2
        {
            get
            {
                return this._daprtrelative2;
            }
            set
            {
                this._daprtrelative2=value;
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：表干相对密度
        /// </summary>
        public System.Nullable<decimal> dSurfDryRelative2
        {
            get
            {
                return this._dsurfdryrelative2;
            }
            set
            {
                this._dsurfdryrelative2=value;
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：毛体积相对密度
        /// </summary>
        public System.Nullable<decimal> dBulkRelative2
        {
            get
            {
                return this._dbulkrelative2;
            }
            set
            {
                this._dbulkrelative2=value;
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：表观相对密度（t/m3）
        /// </summary>
        public System.Nullable<decimal> dAprt2
        {
            get
            {
                return this._daprt2;
            }
            set
            {
                this._daprt2=value;
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：表干相对密度（t/m3）
        /// </summary>
        public System.Nullable<decimal> dSurfDry2
        {
            get
            {
                return this._dsurfdry2;
            }
            set
            {
                this._dsurfdry2=value;
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：毛体积相对密度（t/m3）
        /// </summary>
        public System.Nullable<decimal> dBulk2
        {
            get
            {
                return this._dbulk2;
            }
            set
            {
                this._dbulk2=value;
            }
        }
        


        /// <summary>
        /// 平均吸水率（%）
        /// </summary>
        public System.Nullable<decimal> AvgWaterAbsoRate
        {
            get
            {
                // The average fields are overwritten whenever their Auto...Avg method runs, so a
                // value set here lasts only until a run value changes through a P property.
                return this._avgwaterabsorate;
            }
            set
            {
                this._avgwaterabsorate = value;
            }
        }

        /// <summary>
        /// 平均水中质量（g）
        /// </summary>
        public System.Nullable<decimal> wAvg
        {
            get
            {
                return this._wavg;
            }
            set
            {
                this._wavg=value;
            }
        }

        /// <summary>
        /// 平均表观相对密度
        /// </summary>
        public System.Nullable<decimal> dAprtRelativeAvg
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
        /// 平均表干相对密度
        /// </summary>
        public System.Nullable<decimal> dSurfDryRelativeAvg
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
        /// 平均毛体积相对密度
        /// </summary>
        public System.Nullable<decimal> dBulkRelativeAvg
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
        /// 平均表观相对密度（t/m3）
        /// </summary>
        public System.Nullable<decimal> dAprtAvg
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
        /// 平均表干相对密度（t/m3）
        /// </summary>
        public System.Nullable<decimal> dSurfDryAvg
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
        /// 平均毛体积相对密度（t/m3）
        /// </summary>
        public System.Nullable<decimal> dBulkAvg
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
        #endregion
        #region 监视属性
        /// <summary>
        /// 表干法-I：水温℃
        /// </summary>
        public System.Nullable<decimal> PTwater1
        {
            // P properties share fields with the plain properties, so PTwater1 and Twater1 always
            // return the same value. Only the setters behave differently.
            get
            {
                return this._twater1;
            }
            set
            {
                // The field is stored before notifying, so AutodWater1, reached through
                // OnDetailPropertyChanged, reads the new temperature.
                this._twater1 = value;
                // Starts the chain. The temperature yields PdWater1, whose own notification
                // recomputes the three run-1 density values and, through those, their averages.
                OnDetailPropertyChanged("PTwater1");
            }
        }
        
        /// <summary>
        /// 表干法-I：水的密度（kg/m3）
        /// </summary>
        public System.Nullable<decimal> PdWater1
        {
            get
            {
                return this._dwater1;
            }
            set
            {
                this._dwater1 = value;
                // A new water density recomputes PdAprt1, PdSurfDry1 and PdBulk1, each of which
                // then notifies in turn.
                OnDetailPropertyChanged("PdWater1");
            }
        }
        
        /// <summary>
        /// 表干法-I：烘干质量（g）
        /// </summary>
        public System.Nullable<decimal> PmAggrDry1
        {
            get
            {
                return this._maggrdry1;
            }
            set
            {
                this._maggrdry1 = value;
                // The dry mass appears in four dependency checks, so one edit recomputes the
                // absorption rate, Pw1, and the apparent and bulk relative densities.
                OnDetailPropertyChanged("PmAggrDry1");
            }
        }
        
        /// <summary>
        /// 表干法-I：水、瓶和玻璃片总质量1（g）
        /// </summary>
        public System.Nullable<decimal> PmWaterBottleGlass1
        {
            get
            {
                return this._mwaterbottleglass1;
            }
            set
            {
                this._mwaterbottleglass1 = value;
                // Triggers the apparent, surface-dry and bulk relative densities, because all
                // three denominators contain this mass.
                OnDetailPropertyChanged("PmWaterBottleGlass1");
            }
        }
        
        /// <summary>
        /// 表干法-I：水、瓶、玻璃片和试样总质量1（g）
        /// </summary>
        public System.Nullable<decimal> PmWaterBottleGlassSmpl1
        {
            get
            {
                return this._mwaterbottleglasssmpl1;
            }
            set
            {
                this._mwaterbottleglasssmpl1 = value;
                // Same three recomputations as the bottle-and-glass mass, since this value is the
                // subtracted term in the same denominators.
                OnDetailPropertyChanged("PmWaterBottleGlassSmpl1");
            }
        }
        
        /// <summary>
        /// 表干法-I：表干质量1（g）
        /// </summary>
        public System.Nullable<decimal> PmAggrSurfDry1
        {
            get
            {
                return this._maggrsurfdry1;
            }
            set
            {
                this._maggrsurfdry1 = value;
                // Triggers the absorption rate, surface-dry relative density and bulk relative
                // density. It does not trigger the apparent relative density, which does not use
                // this mass.
                OnDetailPropertyChanged("PmAggrSurfDry1");
            }
        }
        
        /// <summary>
        /// 表干法-I：水中质量1（g）
        /// </summary>
        public System.Nullable<decimal> PmAggrWet1
        {
            get
            {
                return this._maggrwet1;
            }
            set
            {
                this._maggrwet1 = value;
                // Triggers only AutoW1, which fills Pw1.
                OnDetailPropertyChanged("PmAggrWet1");
            }
        }
        
        /// <summary>
        /// 表干法-I：吸水率（%）
        /// </summary>
        public System.Nullable<decimal> PWaterAbsoRate1
        {
            get
            {
                return this._waterabsorate1;
            }
            set
            {
                this._waterabsorate1 = value;
                // Raised when AutoWaterAbsoRate1 writes the rate, and leads on to the average
                // absorption rate and its difference check.
                OnDetailPropertyChanged("PWaterAbsoRate1");
            }
        }
        
        /// <summary>
        /// 表干法-I：水中质量
        /// </summary>
        public System.Nullable<decimal> Pw1
        {
            get
            {
                return this._w1;
            }
            set
            {
                this._w1 = value;
                // Leads on to AutowAvg, which has no difference limit.
                OnDetailPropertyChanged("Pw1");
            }
        }
        
        /// <summary>
        /// 表干法-I：表观相对密度（23℃时）
        /// </summary>
        public System.Nullable<decimal> PdAprtRelative1
        {
            get
            {
                return this._daprtrelative1;
            }
            set
            {
                this._daprtrelative1 = value;
                // Triggers both the run-1 density value PdAprt1 and the apparent relative-density
                // average.
                OnDetailPropertyChanged("PdAprtRelative1");
            }
        }
        
        /// <summary>
        /// 表干法-I：表干相对密度
        /// </summary>
        public System.Nullable<decimal> PdSurfDryRelative1
        {
            get
            {
                return this._dsurfdryrelative1;
            }
            set
            {
                this._dsurfdryrelative1 = value;
                // Triggers PdSurfDry1 and the surface-dry relative-density average.
                OnDetailPropertyChanged("PdSurfDryRelative1");
            }
        }
        
        /// <summary>
        /// 表干法-I：毛体积相对密度
        /// </summary>
        public System.Nullable<decimal> PdBulkRelative1
        {
            get
            {
                return this._dbulkrelative1;
            }
            set
            {
                this._dbulkrelative1 = value;
                // Triggers PdBulk1 and the bulk relative-density average.
                OnDetailPropertyChanged("PdBulkRelative1");
            }
        }
        
        /// <summary>
        /// 表干法-I：表观相对密度（kg/m3）
        /// </summary>
        public System.Nullable<decimal> PdAprt1
        {
            get
            {
                return this._daprt1;
            }
            set
            {
                this._daprt1 = value;
                // While the round-mode branch runs, IsRoundModeChanged is true, so this setter
                // stores the value without recomputing PdAprtAvg. That branch calls AutodAprtAvg
                // itself once both runs' water densities are updated.
                if (!IsRoundModeChanged)
                {
                    OnDetailPropertyChanged("PdAprt1");
                }
            }
        }
        
        /// <summary>
        /// 表干法-I：表干相对密度（kg/m3）
        /// </summary>
        public System.Nullable<decimal> PdSurfDry1
        {
            get
            {
                return this._dsurfdry1;
            }
            set
            {
                this._dsurfdry1 = value;
                // Same guard as PdAprt1. During a mode switch, the surface-dry average is left to
                // the single AutodSurfDryAvg call in the round-mode branch.
                if (!IsRoundModeChanged)
                {
                    OnDetailPropertyChanged("PdSurfDry1");
                }
            }
        }
        
        /// <summary>
        /// 表干法-I：毛体积相对密度（kg/m3）
        /// </summary>
        public System.Nullable<decimal> PdBulk1
        {
            get
            {
                return this._dbulk1;
            }
            set
            {
                this._dbulk1 = value;
                // Same guard, which defers the bulk average to the round-mode branch.
                if (!IsRoundModeChanged)
                {
                    OnDetailPropertyChanged("PdBulk1");
                }
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：水温℃
        /// </summary>
        public System.Nullable<decimal> PTwater2
        {
            get
            {
                return this._twater2;
            }
            set
            {
                this._twater2 = value;
                // The run-2 P setters trigger the run-2 twins of the same recomputations that the
                // run-1 setters do.
                OnDetailPropertyChanged("PTwater2");
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：水的密度（kg/m3）
        /// </summary>
        public System.Nullable<decimal> PdWater2
        {
            get
            {
                return this._dwater2;
            }
            set
            {
                this._dwater2 = value;
                OnDetailPropertyChanged("PdWater2");
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：烘干质量（g）
        /// </summary>
        public System.Nullable<decimal> PmAggrDry2
        {
            get
            {
                return this._maggrdry2;
            }
            set
            {
                this._maggrdry2 = value;
                OnDetailPropertyChanged("PmAggrDry2");
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：水、瓶和玻璃片总质量1（g）
        /// </summary>
        public System.Nullable<decimal> PmWaterBottleGlass2
        {
            get
            {
                return this._mwaterbottleglass2;
            }
            set
            {
                this._mwaterbottleglass2 = value;
                OnDetailPropertyChanged("PmWaterBottleGlass2");
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：水、瓶、玻璃片和试样总质量1（g）
        /// </summary>
        public System.Nullable<decimal> PmWaterBottleGlassSmpl2
        {
            get
            {
                return this._mwaterbottleglasssmpl2;
            }
            set
            {
                this._mwaterbottleglasssmpl2 = value;
                OnDetailPropertyChanged("PmWaterBottleGlassSmpl2");
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：表干质量1（g）
        /// </summary>
        public System.Nullable<decimal> PmAggrSurfDry2
        {
            get
            {
                return this._maggrsurfdry2;
            }
            set
            {
                this._maggrsurfdry2 = value;
                OnDetailPropertyChanged("PmAggrSurfDry2");
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：水中质量1（g）
        /// </summary>
        public System.Nullable<decimal> PmAggrWet2
        {
            get
            {
                return this._maggrwet2;
            }
            set
            {
                this._maggrwet2 = value;
                OnDetailPropertyChanged("PmAggrWet2");
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：吸水率（%）
        /// </summary>
        public System.Nullable<decimal> PWaterAbsoRate2
        {
            get
            {
                return this._waterabsorate2;
            }
            set
            {
                this._waterabsorate2 = value;
                OnDetailPropertyChanged("PWaterAbsoRate2");
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：水中质量
        /// </summary>
        public System.Nullable<decimal> Pw2
        {
            get
            {
                return this._w2;
            }
            set
            {
                this._w2 = value;
                OnDetailPropertyChanged("Pw2");
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：表观相对密度（23℃时）
        /// </summary>
        public System.Nullable<decimal> PdAprtRelative2
        {
            get
            {
                return this._daprtrelative2;
            }
            set
            {
                this._daprtrelative2 = value;
                OnDetailPropertyChanged("PdAprtRelative2");
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：表干相对密度
        /// </summary>
        public System.Nullable<decimal> PdSurfDryRelative2
        {
            get
            {
                return this._dsurfdryrelative2;
            }
            set
            {
                this._dsurfdryrelative2 = value;
                if (!IsRoundModeChanged)
                {
                    OnDetailPropertyChanged("PdSurfDryRelative2");
                }
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：毛体积相对密度
        /// </summary>
        public System.Nullable<decimal> PdBulkRelative2
        {
            get
            {
                return this._dbulkrelative2;
            }
            set
            {
                this._dbulkrelative2 = value;
                OnDetailPropertyChanged("PdBulkRelative2");
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：表观相对密度（t/m3）
        /// </summary>
        public System.Nullable<decimal> PdAprt2
        {
            get
            {
                return this._daprt2;
            }
            set
            {
                this._daprt2 = value;
                if (!IsRoundModeChanged)
                {
                    // Guarded like PdAprt1, so during a mode switch the apparent-density average
                    // is computed only by the round-mode branch.
                    OnDetailPropertyChanged("PdAprt2");
                }
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：表干相对密度（t/m3）
        /// </summary>
        public System.Nullable<decimal> PdSurfDry2
        {
            get
            {
                return this._dsurfdry2;
            }
            set
            {
                this._dsurfdry2 = value;
                OnDetailPropertyChanged("PdSurfDry2");
            }
        }
        
        /// <summary>
        /// 表干法-Ⅱ：毛体积相对密度（t/m3）
        /// </summary>
        public System.Nullable<decimal> PdBulk2
        {
            get
            {
                return this._dbulk2;
            }
            set
            {
                this._dbulk2 = value;
                if (!IsRoundModeChanged)
                {
                    // Guarded like PdBulk1, deferring the bulk average during a mode switch.
                    OnDetailPropertyChanged("PdBulk2");
                }
            }
        }
        


        /// <summary>
        /// 平均吸水率（%）
        /// </summary>
        public System.Nullable<decimal> PAvgWaterAbsoRate
        {
            get
            {
                return this._avgwaterabsorate;
            }
            set
            {
                // The average P setters only store the value and never notify. Nothing depends on
                // an average, so every recomputation chain ends at these setters.
                this._avgwaterabsorate = value;
            }
        }

        /// <summary>
        /// 平均水中质量（g）
        /// </summary>
        public System.Nullable<decimal> PwAvg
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
        /// 平均表观相对密度
        /// </summary>
        public System.Nullable<decimal> PdAprtRelativeAvg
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
        /// 平均表干相对密度
        /// </summary>
        public System.Nullable<decimal> PdSurfDryRelativeAvg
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
        /// 平均毛体积相对密度
        /// </summary>
        public System.Nullable<decimal> PdBulkRelativeAvg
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
        /// 平均表观相对密度（t/m3）
        /// </summary>
        public System.Nullable<decimal> PdAprtAvg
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
        /// 平均表干相对密度（t/m3）
        /// </summary>
        public System.Nullable<decimal> PdSurfDryAvg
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
        /// 平均毛体积相对密度（t/m3）
        /// </summary>
        public System.Nullable<decimal> PdBulkAvg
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
        #endregion
        #region 事件
        /// <summary>
        /// NonSerialized keeps the delegate fields out of the serialized form, so a deserialized
        /// entry starts with no subscribers.
        /// </summary>
        [NonSerialized]
        public Test020802EntryRefreshData RefreshData;
        [NonSerialized]
        public Test020802EntryShowAvgMessage RefreshMsg;
        [NonSerialized]
        public Test020802EntryRoundModeChanged RoundModeChanged;
        #endregion

        /// <summary>
        /// Shared by RoundMode and PRoundMode. When true, AutodWater1 and AutodWater2 use
        /// GetCoefCorrect instead of GetSGwMap, and GetdAprt, GetdSurfDry and GetdBulk subtract the
        /// water value instead of multiplying by it.
        /// </summary>
        private bool _roundmode=false;
        /// <summary>
        /// 修约模式
        /// </summary>
        public bool RoundMode
        {
            get
            {
                return _roundmode;
            }
            set
            {
                // The plain setter switches the mode without recomputing anything, so existing
                // water and density values keep the previous mode's results.
                _roundmode = value;
            }
        }

        /// <summary>
        /// 修约模式
        /// </summary>
        public bool PRoundMode
        {
            get
            {
                return _roundmode;
            }
            set
            {
                _roundmode = value;
                // Switching through PRoundMode recomputes both water densities and the three
                // density averages under the IsRoundModeChanged guard.
                OnDetailPropertyChanged("PRoundMode");
            }
        }

        /// <summary>
        /// Picks the absorption-rate formula. When false, the mass difference is divided by the dry
        /// mass; when true, by the surface-dry mass.
        /// </summary>
        private bool _waterabsoratemode = false;
        public bool WaterAbsoRateMode
        {
            get
            {
                return _waterabsoratemode;
            }
            set
            {
                _waterabsoratemode = value;
            }
        }

        public bool PWaterAbsoRateMode
        {
            get
            {
                return _waterabsoratemode;
            }
            set
            {
                _waterabsoratemode = value;
                // Matches both absorption-rate checks, so both runs are recomputed with the new
                // formula, and through them the average.
                OnDetailPropertyChanged("PWaterAbsoRateMode");
            }
        }

        /// <summary>
        /// MSG1 to MSG4 receive the difference-limit messages for absorption rate and for apparent,
        /// surface-dry and bulk relative density. Each is reset to empty whenever its average is
        /// recomputed, and setting one triggers nothing.
        /// </summary>
        private string _msg1;

        public string MSG1
        {
            get { return _msg1; }
            set { _msg1 = value; }
        }

        private string _msg2;

        public string MSG2
        {
            get { return _msg2; }
            set { _msg2 = value; }
        }

        private string _msg3;

        public string MSG3
        {
            get { return _msg3; }
            set { _msg3 = value; }
        }

        private string _msg4;

        public string MSG4
        {
            get { return _msg4; }
            set { _msg4 = value; }
        }
    }
}
