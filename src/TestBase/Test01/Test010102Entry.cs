/*
 * Keeps the header of a densimeter sedimentation test and recomputes its derived values as fields
 * change. The header holds soil specific gravity, its correction, sample mass and densimeter type,
 * and DetailList maps each SinkingTime to one detail row. OnValueChangedCals dispatches on header
 * property names. DetailChanged, installed as every row's myCalc callback, dispatches on row
 * property names. Both call Auto methods that write null when an input is missing or the type
 * string is neither 甲种密度计 nor 乙种密度计; otherwise they evaluate a formula delegate, some after a
 * CorrectCache010102 lookup. Results go through P-prefixed setters, whose names the dispatchers
 * also handle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test01
{
    /// <summary>
    /// The formula delegates below are public instance fields, and every Auto method calls through
    /// them, so reassigning one on an instance changes that instance's results.
    /// </summary>
    [Serializable]
    public class Test010102Entry:BaseEntry
    {
        /// <summary>
        /// 土粒比重 / (土粒比重 – 0.99802) × 1.65198 / 2.65   甲
        /// </summary>
        public Func<decimal, decimal> GetSGsoilCorrectValue_d1st 
            = (sg) => { return sg / (sg - 0.99802m) * 1.65198m / 2.65m; };
        /// <summary>
        /// 土粒比重 / (土粒比重 – 0.99802)       乙
        /// </summary>
        public Func<decimal, decimal> GetSGsoilCorrectValue_d2nd 
            = (sg) => { return sg / (sg - 0.99802m); };
        /**
         * 甲种密度计：
         * R = R’ + Δt - Δd + Δm    （Δm 为液⾯弯月⾯校正值）          
         * 
         * 乙种密度计：
         * R = R’ + Δt + Δm - Δd’   （Δm 为液⾯弯月⾯校正值）
         */
        /// <summary>
        /// 悬液中土颗粒含量
        /// R = D + Δt + Δm - Δd
        /// </summary>
        public Func<decimal,decimal,decimal,decimal,decimal> GetRValue = (d, t, m,dps) => { return (d +t+m-dps); };
        /// <summary>
        /// 小于Dmm颗粒占总质量百分数
        /// </summary>
        public Func<decimal, decimal, decimal> GetRHValue = (r, sgc) => { return (r * sgc); };
        /// <summary>
        /// 颗粒直径  d = k * (h / (t * 60))^(1/2)
        /// </summary>
        public Func<decimal, decimal, decimal,decimal> GetDgrainValue 
            = (k, dd, st) => { return (decimal)(k * (decimal)Math.Sqrt((double)(dd / (st * 60)))); };
        /// <summary>
        /// 常g值
        /// </summary>
        public Func<decimal, decimal, decimal, decimal> GetKValue = (ckv, sgs, sg) => { return (decimal)Math.Sqrt((double)(18 * ckv / (981m * (sgs - sg)))); };
        /// <summary>
        /// 小于某粒径的颗粒占土总质量的百分数
        /// md为分散后的土液中干颗粒质量（g）；
        /// </summary>
        public Func<decimal, decimal, decimal, decimal> GetPctLtValue_d1st
            = (md, sgc, r) => { return (100 / md) * sgc *r; };
        /// <summary>
        /// Type 乙 variant, where (r - 1) × 1000 × 0.99802 takes the place of r. Example: md 50, sgc
        /// 1.586 and r 1.020 give 2 × 1.586 × 19.9604 ≈ 63.31, which AutoPctLt stores as 63.3. An
        /// md of zero throws DivideByZeroException.
        /// </summary>
        public Func<decimal, decimal, decimal, decimal> GetPctLtValue_d2nd
            = (md, sgc, r) => { return (100 / md) * sgc * (r-1) * 1000 * (0.99802m); };

        /// <summary>
        /// Builds the default rows and wires them before any property is set, so DetailList is not
        /// null after construction.
        /// </summary>
        public Test010102Entry()
        {
            InitDetail();
        }

        #region 扩展字段
        /// <summary>
        /// 土粒比重校正值
        /// </summary>
        private decimal? edtSGsoilCorrect;
        /// <summary>
        /// The plain SGsoilCorrect, SGsoil, mDensimeterSmpl and DensimeterType properties share
        /// backing fields with their P-prefixed twins but never call OnPropertyChanged, so no
        /// property name is raised when they are set; the Auto methods read these plain getters.
        /// </summary>
        public decimal? SGsoilCorrect
        {
            get { return edtSGsoilCorrect; }
            set { edtSGsoilCorrect = value; }
        }
        /// <summary>
        /// 土粒比重
        /// </summary>
        private decimal? edtSGsoil;
        public decimal? SGsoil
        {
            get { return edtSGsoil; }
            set { edtSGsoil = value; }
        }
        /// <summary>
        /// 取土样质量
        /// </summary>
        private decimal? edtmDensimeterSmpl;
        public decimal? mDensimeterSmpl
        {
            get { return edtmDensimeterSmpl; }
            set { edtmDensimeterSmpl = value; }
        }
        /// <summary>
        /// 密度计类型
        /// </summary>
        private string edtDensimeterType;
        /// <summary>
        /// 密度计类型
        /// </summary>
        public string DensimeterType
        {
            get { return edtDensimeterType; }
            set { edtDensimeterType = value; }
        }
        /// <summary>
        /// 颗粒分析性试验流水号
        /// </summary>
        private string testSerialID;
        /// <summary>
        /// 颗粒分析性试验流水号
        /// </summary>
        public string TestSerialID
        {
            get { return testSerialID; }
            // Copies the ID into every row present at that moment; rows supplied later through
            // DetailList keep their own ID until this is assigned again.
            set
            {
                testSerialID = value;
                InitDetailTestSerialID();
            }
        }
        /// <summary>
        /// 土粒比重校正值
        /// </summary>
        public decimal? PSGsoilCorrect
        {
            get { return edtSGsoilCorrect; }
            set { edtSGsoilCorrect = value; this.OnPropertyChanged("PSGsoilCorrect"); }
        }
        /// <summary>
        /// 土粒比重
        /// </summary>
        public decimal? PSGsoil
        {
            get { return edtSGsoil; }
            set { edtSGsoil = value; this.OnPropertyChanged("PSGsoil"); }
        }
        /// <summary>
        /// 取土样质量
        /// </summary>
        public decimal? PmDensimeterSmpl
        {
            get { return edtmDensimeterSmpl; }
            set { edtmDensimeterSmpl = value; this.OnPropertyChanged("PmDensimeterSmpl"); }
        }
        /// <summary>
        /// 密度计类型
        /// </summary>
        public string PDensimeterType
        {
            get { return edtDensimeterType; }
            set { edtDensimeterType = value; this.OnPropertyChanged("PDensimeterType"); }
        }
        /// <summary>
        /// 明细集合
        /// </summary>
        private Dictionary<SinkingTime,Test010102DetailEntry> detailList;
        /// <summary>
        /// 明细集合
        /// </summary>
        public Dictionary<SinkingTime, Test010102DetailEntry> DetailList
        {
            get { return detailList; }
            // The passed dictionary is kept, not copied, and then run through InitDetail: null is
            // replaced by the defaults, missing SinkingTime keys are added, and every row is
            // rewired to this header's DetailChanged.
            set { detailList = value; InitDetail(); }
        }
        /// <summary>
        /// 初始化明细
        /// </summary>
        private void InitDetail()
        {
            try
            {
                // The explicit defaults run only for a null dictionary; the loop below then adds
                // any SinkingTime member still missing, so a supplied dictionary ends with one row
                // per member.
                if (this.detailList == null)
                {
                    this.detailList = new Dictionary<SinkingTime, Test010102DetailEntry>();
                    this.detailList[SinkingTime.ST05] = new Test010102DetailEntry();
                    this.detailList[SinkingTime.ST1] = new Test010102DetailEntry();
                    this.detailList[SinkingTime.ST5] = new Test010102DetailEntry();
                    this.detailList[SinkingTime.ST15] = new Test010102DetailEntry();
                    this.detailList[SinkingTime.ST30] = new Test010102DetailEntry();
                    this.detailList[SinkingTime.ST60] = new Test010102DetailEntry();
                    this.detailList[SinkingTime.ST120] = new Test010102DetailEntry();
                    this.detailList[SinkingTime.ST240] = new Test010102DetailEntry();
                    this.detailList[SinkingTime.ST1440] = new Test010102DetailEntry();
                }
                // Enum.GetValues plus Enum.Parse of the integer text yields each SinkingTime
                // member in turn. Every row, old or new, gets myCalc set to DetailChanged,
                // replacing whatever callback it held before.
                var x = Enum.GetValues(typeof(SinkingTime));
                foreach (int v in x.Cast<int>())
                {
                    SinkingTime st = (SinkingTime)Enum.Parse(typeof(SinkingTime), v.ToString());
                    if (!this.detailList.Keys.Contains(st))
                    {
                        this.detailList[st] = new Test010102DetailEntry();
                    }
                    this.DetailList[st].myCalc = this.DetailChanged;
                    // SinkTime is seeded only when empty, so a value loaded with the row survives.
                    if (this.DetailList[st].SinkTime == null)
                    {
                        decimal val = (decimal)((int)st);
                        // The member's integer value becomes the sink time, except ST05, which is
                        // set to 0.5 because an integer enum value cannot hold a fraction.
                        if (st == SinkingTime.ST05)
                        {
                            this.DetailList[st].SinkTime = 0.5m;
                        }
                        else
                        {
                            this.DetailList[st].SinkTime = val;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then rethrows so the caller still sees the
                // failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        /// <summary>
        /// 初始化明细TestSerialID
        /// </summary>
        private void InitDetailTestSerialID()
        {
            foreach (SinkingTime key in this.DetailList.Keys)
            {
                this.DetailList[key].TestSerialID = this.TestSerialID;
            }
        }
        #endregion

        /// <summary>
        /// 头实体字段变更时
        /// </summary>
        /// <param name="propertyName"></param>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // Base handling runs before any dependent field here is recomputed.
                base.OnValueChangedCals(propertyName);

                SinkingTime st;
                // Both the cached table and the fallback formula for the gravity correction depend
                // on the type, so the correction is refreshed first, then every row's temperature
                // correction.
                if ("PDensimeterType" == propertyName)
                {
                    this.ValueChangedHead();
                    foreach (SinkingTime key in this.DetailList.Keys)
                    {
                        st = key;
                        this.AutoTCorrect(this.DetailList[st]);
                    }
                }
                // Sample mass feeds only the percentage, so only PctLt is refreshed for each row.
                if ("PmDensimeterSmpl".Equals(propertyName))
                {
                    foreach (SinkingTime key in this.DetailList.Keys)
                    {
                        st = key;
                        this.AutoPctLt(this.DetailList[st]);
                    }
                }
                // Specific gravity feeds the correction through ValueChangedHead and the grain
                // diameter through GetKValue, so both are refreshed.
                if ("PSGsoil".Equals(propertyName))
                {
                    this.ValueChangedHead();
                    foreach (SinkingTime key in this.DetailList.Keys)
                    {
                        st = key;
                        this.AutoDgrain(this.DetailList[st]);
                    }
                }
                // The correction multiplies R in both RH and PctLt, so both are recomputed per
                // row; AutoSGsoilCorrect writes through PSGsoilCorrect, which raises this same
                // name.
                if ("PSGsoilCorrect".Equals(propertyName))
                {
                    foreach (SinkingTime key in this.DetailList.Keys)
                    {
                        st = key;
                        this.AutoRH(this.DetailList[st]);
                        this.AutoPctLt(this.DetailList[st]);
                    }
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        private void ValueChangedHead()
        {
            this.AutoSGsoilCorrect();
        }

        /// <summary>
        /// 明细实体字段变更时
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="propertyName"></param>
        private void DetailChanged(Test010102DetailEntry entry, string propertyName)
        {
            // Refreshes only the row that changed. Names written by the Auto methods, such as
            // PTcorrect and PR, are handled here too, so a row that reports them through myCalc
            // cascades: T gives Tcorrect and Dgrain, Tcorrect gives R, and R gives RH and PctLt.
            try
            {
                // Temperature keys both the correction lookup and the two lookups AutoDgrain uses.
                if ("PT".Equals(propertyName))
                {
                    this.AutoTCorrect(entry);
                    this.AutoDgrain(entry);
                }
                if ("PDensimeter".Equals(propertyName))
                {
                    // A change to any of the four terms of R recomputes R.
                    this.AutoR(entry);
                }
                if ("PTcorrect".Equals(propertyName))
                {
                    this.AutoR(entry);
                }
                if ("PDpstCorrect".Equals(propertyName))
                {
                    this.AutoR(entry);
                }
                if ("PMeniCorrect".Equals(propertyName))
                {
                    this.AutoR(entry);
                }
                if ("PR".Equals(propertyName))
                {
                    this.AutoRH(entry);
                    this.AutoPctLt(entry);
                }
                if ("PDropDist".Equals(propertyName))
                {
                    this.AutoDgrain(entry);
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        private void AutoSGsoilCorrect()
        {
            // A missing gravity or empty type clears the correction.
            if (this.PSGsoil == null || string.IsNullOrEmpty(this.DensimeterType))
            {
                this.PSGsoilCorrect = null;
            }
            else
            {
                DensimeterType dt = 0;
                var func = this.GetSGsoilCorrectValue_d1st;
                // Type strings are matched exactly; any text other than the two names clears the
                // correction rather than picking a formula.
                if (this.DensimeterType == "乙种密度计")
                {
                    dt = Utlity.DensimeterType.乙;
                    func = this.GetSGsoilCorrectValue_d2nd;
                }
                else if (this.DensimeterType != "甲种密度计")
                {
                    this.PSGsoilCorrect = null;
                    return;
                }
                // A cache hit for this gravity and type wins; the formula is used only when the
                // lookup returns null. Example with type 甲 and no cache entry: 2.70 / (2.70 −
                // 0.99802) ≈ 1.5864, × 1.65198 / 2.65 ≈ 0.9889, stored as 0.989; type 乙 stops at
                // 1.5864, stored as 1.586. A gravity of exactly 0.99802 would throw
                // DivideByZeroException in the formula.
                ISGsoilCorrectCache c = new CorrectCache010102();
                decimal? val = c.GetSGsoilCorrect(this.SGsoil.Value, dt);
                if (val != null)
                {
                    this.PSGsoilCorrect = val.Value.RoundNumeric(3);
                }
                else
                {
                    this.PSGsoilCorrect = func(this.SGsoil.Value).RoundNumeric(3);
                }
            }
        }
        private void AutoTCorrect(Test010102DetailEntry entry)
        {
            // Without a temperature or type the correction is cleared; otherwise it comes solely
            // from the cache, keyed by temperature and type.
            if (entry.T == null || string.IsNullOrEmpty(this.DensimeterType))
            {
                entry.PTcorrect = null;
            }
            else
            {
                DensimeterType dt = 0;
                if (this.DensimeterType == "乙种密度计")
                {
                    dt = Utlity.DensimeterType.乙;
                }
                else if (this.DensimeterType != "甲种密度计")
                {
                    entry.PTcorrect = null;
                    return;
                }
                IDTCorrectCache c = new CorrectCache010102();
                entry.PTcorrect = c.GetDTCorrect(entry.T.Value, dt);
            }
        }

        private void AutoR(Test010102DetailEntry entry)
        {
            if ((entry.Densimeter == null || entry.Tcorrect == null
                || entry.MeniCorrect == null || entry.DpstCorrect == null))
            {
                entry.PR = null;
            }
            else
            {
                // R = reading + temperature correction + meniscus correction - dispersant
                // correction, rounded to 2 places (type 乙: 4). All four values must be present.
                entry.PR = this.GetRValue(entry.Densimeter.Value,
                    entry.Tcorrect.Value, entry.MeniCorrect.Value, entry.DpstCorrect.Value).RoundNumeric(this.DensimeterType == "乙种密度计" ? 4 : 2);
            }
        }

        private void AutoRH(Test010102DetailEntry entry)
        {
            if (entry.R == null || this.SGsoilCorrect == null)
            {
                entry.PRH = null;
            }
            else
            {
                // RH is R times the gravity correction; e.g. R 20 with correction 0.989 gives
                // 19.78.
                entry.PRH = this.GetRHValue(entry.R.Value, this.SGsoilCorrect.Value).RoundNumeric(2);
            }
        }

        private void AutoDgrain(Test010102DetailEntry entry)
        {
            // All four inputs are required before diameter is attempted.
            if (entry.DropDist == null || entry.SinkTime == null ||
                entry.T == null || this.SGsoil == null)
            {
                entry.PDgrain = null;
            }
            else
            {
                // Both lookups are keyed on the row's temperature, and either one returning null
                // clears the diameter.
                ICkvWaterCache cws = new CorrectCache010102();
                decimal? cw = cws.GetCkvWater(entry.T.Value);
                if (cw == null)
                {
                    entry.PDgrain = null;
                }
                else
                {
                    ISGwMapCache sgw = new CorrectCache010102();
                    decimal? weight = sgw.GetSGwMap(entry.T.Value);
                    if (weight == null)
                    {
                        entry.PDgrain = null;
                    }
                    else
                    {
                        // K = √(18·ckv / (981·(SGsoil − weight))), computed in double. Equal
                        // gravity and weight throw DivideByZeroException, and a negative radicand
                        // gives NaN, which the decimal cast rejects with OverflowException. The
                        // diameter is K·√(DropDist / (SinkTime·60)); e.g. K 0.01, DropDist 16 and
                        // SinkTime 1 give 0.01 × √0.2667 ≈ 0.005164, stored as 0.0052.
                        decimal k = this.GetKValue(cw.Value, this.SGsoil.Value, weight.Value);
                        entry.PDgrain = this.GetDgrainValue(k, entry.DropDist.Value, entry.SinkTime.Value).RoundNumeric(4);
                    }
                }
            }
        }

        private void AutoPctLt(Test010102DetailEntry entry)
        {
            // Mass, correction, R and type must all be present.
            if (this.mDensimeterSmpl == null ||
                this.SGsoilCorrect == null || entry.R == null
                || string.IsNullOrEmpty(this.DensimeterType))
            {
                entry.PPctLt = null;
            }
            else
            {
                DensimeterType dt = 0;
                var func = this.GetPctLtValue_d1st;
                // Type 乙 swaps in the (R − 1) × 1000 × 0.99802 formula; an unknown type string
                // clears the value.
                if (this.DensimeterType == "乙种密度计")
                {
                    dt = Utlity.DensimeterType.乙;
                    func = this.GetPctLtValue_d2nd;
                }
                else if (this.DensimeterType != "甲种密度计")
                {
                    dt = Utlity.DensimeterType.甲;
                    entry.PPctLt = null;
                    return;
                }
                // Type 甲 example: mass 30, correction 0.989 and R 20 give 100 / 30 × 0.989 × 20 ≈
                // 65.93, stored as 65.9. A mass of zero throws DivideByZeroException.
                entry.PPctLt = func(this.mDensimeterSmpl.Value, this.SGsoilCorrect.Value, entry.R.Value).RoundNumeric(1);
            }
        }
    }
}
