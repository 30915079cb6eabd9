/*
 * Stores one detail record of a soil test and recomputes dependent values whenever a P-prefixed
 * property is set. Each P setter writes the shared field and calls OnValueChangedCals with its own
 * name. That method recomputes the expansion ratio from two heights, wet density from masses and
 * volume, dry density from wet density and water content, and water mass from two masses. Computed
 * values are assigned through their own P setters, so one edit can cascade. The final results
 * raise AutoAvgExpaRatio, AutoAvgDry or AutoAvgWater to any listeners.
 */
using System;

using Utlity;

namespace Entry.TestBase.Test01
{
    //强夯试验详细参数实体类
    [Serializable]
    public class Test010402DetailEntry_2 : TestDetailGroupBase<Test010402DetailEntry_2>
    {
        /// <summary>
        /// Percentage change from d2 to d1: after 105 and before 100 give (105 - 100) / 100 * 100 =
        /// 5.
        /// </summary>
        private Func<decimal, decimal, decimal> GetExp = (d1, d2) => { return (d1 - d2) / d2 * 100; };
        /// <summary>
        /// Mass difference divided by volume: 250 and 50 over 100 give (250 - 50) / 100 = 2.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetWet = (d1, d2, d3) => { return (d1 - d2) / d3; };
        /// <summary>
        /// Wet density divided by 1 + w/100: wet density 2.00 at w = 25 gives 2.00 / 1.25 = 1.6.
        /// </summary>
        private Func<decimal, decimal, decimal> GetDry = (d1, d2) => { return (d1) / (1 + (decimal)0.01 * d2); };
        /// <summary>
        /// Plain difference of the wet and the plain tube-plus-sample masses.
        /// </summary>
        private Func<decimal, decimal, decimal> GetWater = (d1, d2) => { return (d1 - d2); };

        /// <summary>
        /// The delegates behind the three events are not serialized, so after deserialization they
        /// are null until listeners subscribe again; the null checks before each call depend on
        /// that.
        /// </summary>
        [NonSerialized]
        private Action dc;
        [NonSerialized]
        private Action de;
        [NonSerialized]
        private Action df;

        /// <summary>
        /// Explicit add and remove route subscriptions into the non-serialized delegate fields.
        /// </summary>
        public event Action AutoAvgExpaRatio
        {
            add
            {
                dc += value;
            }
            remove
            {
                dc -= value;
            }
        }

        public event Action AutoAvgDry
        {
            add
            {
                de += value;
            }
            remove
            {
                de -= value;
            }
        }

        public event Action AutoAvgWater
        {
            add
            {
                df += value;
            }
            remove
            {
                df -= value;
            }
        }

        protected int? _testtimes;
        /// <summary>
        /// 测量次数，一次记为1，两次记为2
        /// </summary>
        public int? TestTimes
        {
            get { return _testtimes; }
            set { _testtimes = value; }
        }

        protected string _tube;

        public string Tube
        {
            get { return _tube; }
            set { _tube = value; }
        }

        protected decimal? _hbefore;
        /// <summary>
        /// 破坏密封前高度
        /// </summary>
        public decimal? hBefore
        {
            get { return _hbefore; }
            set { _hbefore = value; }
        }

        protected decimal? _hafter;
        /// <summary>
        /// 破坏密封后高度
        /// </summary>
        public decimal? hAfter
        {
            get { return _hafter; }
            set { _hafter = value; }
        }

        protected decimal? _exparatio;
        /// <summary>
        /// 体积膨胀率
        /// </summary>
        public decimal? ExpaRatio
        {
            get { return _exparatio; }
            set { _exparatio = value; }
        }

        protected decimal? _mtube;

        public decimal? mTube
        {
            get { return _mtube; }
            set { _mtube = value; }
        }

        protected decimal? _mtubesmpl;

        public decimal? mTubeSmpl
        {
            get { return _mtubesmpl; }
            set { _mtubesmpl = value; }
        }

        protected decimal? _v;
        /// <summary>
        /// 环刀体积
        /// </summary>
        public decimal? V
        {
            get { return _v; }
            set { _v = value; }
        }

        protected decimal? _dwet;
        /// <summary>
        /// 湿密度
        /// </summary>
        public decimal? dWet
        {
            get { return _dwet; }
            set { _dwet = value; }
        }

        protected decimal? _w;
        /// <summary>
        /// 含水率
        /// </summary>
        public decimal? w
        {
            get { return _w; }
            set { _w = value; }
        }

        protected decimal? _ddry;
        /// <summary>
        /// 干密度
        /// </summary>
        public decimal? dDry
        {
            get { return _ddry; }
            set { _ddry = value; }
        }

        protected decimal? _mwettubesmpl;

        public decimal? mWetTubeSmpl
        {
            get { return _mwettubesmpl; }
            set { _mwettubesmpl = value; }
        }

        protected decimal? _mwater;

        public decimal? mWater
        {
            get { return _mwater; }
            set { _mwater = value; }
        }

        #region Propertys
        /// <summary>
        /// The P-prefixed properties share fields with the plain ones above; only the P setters run
        /// OnValueChangedCals, so values assigned through the plain properties recompute nothing.
        /// </summary>
        [IgnoreProperty]
        public string PTube
        {
            get { return _tube; }
            // PTube matches no calculation branch; setting it only runs the base handler and
            // RefreshData.
            set { _tube = value; OnValueChangedCals("PTube"); }
        }

        [IgnoreProperty]
        public decimal? PhBefore
        {
            get { return _hbefore; }
            set { _hbefore = value; OnValueChangedCals("PhBefore"); }
        }

        [IgnoreProperty]
        public decimal? PhAfter
        {
            get { return _hafter; }
            set { _hafter = value; OnValueChangedCals("PhAfter"); }
        }

        [IgnoreProperty]
        public decimal? PExpaRatio
        {
            get { return _exparatio; }
            set { _exparatio = value; OnValueChangedCals("PExpaRatio"); }
        }

        [IgnoreProperty]
        public decimal? PmTube
        {
            get { return _mtube; }
            set { _mtube = value; OnValueChangedCals("PmTube"); }
        }

        [IgnoreProperty]
        public decimal? PmTubeSmpl
        {
            get { return _mtubesmpl; }
            set { _mtubesmpl = value; OnValueChangedCals("PmTubeSmpl"); }
        }

        [IgnoreProperty]
        public decimal? PV
        {
            get { return _v; }
            set { _v = value; OnValueChangedCals("PV"); }
        }

        [IgnoreProperty]
        public decimal? PdWet
        {
            get { return _dwet; }
            set { _dwet = value; OnValueChangedCals("PdWet"); }
        }

        [IgnoreProperty]
        public decimal? Pw
        {
            get { return _w; }
            set { _w = value; OnValueChangedCals("Pw"); }
        }

        [IgnoreProperty]
        public decimal? PdDry
        {
            get { return _ddry; }
            set { _ddry = value; OnValueChangedCals("PdDry"); }
        }

        [IgnoreProperty]
        public decimal? PmWetTubeSmpl
        {
            get { return _mwettubesmpl; }
            set { _mwettubesmpl = value; OnValueChangedCals("PmWetTubeSmpl"); }
        }

        [IgnoreProperty]
        public decimal? PmWater
        {
            get { return _mwater; }
            set { _mwater = value; OnValueChangedCals("PmWater"); }
        }
        #endregion
        
        //改变参数调用相关的计算
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // The base handler runs first, before any value in this class is recomputed.
                base.OnValueChangedCals(propertyName);

                // A missing height or a zero PhBefore sets PExpaRatio to null instead of dividing;
                // either assignment goes through the PExpaRatio setter, which re-enters this
                // method and raises AutoAvgExpaRatio.
                if (propertyName == "PhAfter" || propertyName == "PhBefore")
                {
                    // ExpaRatio
                    if (PhAfter != null && PhBefore != null && PhBefore != 0)
                    {
                        PExpaRatio = DataConvert.RoundNumeric(this.GetExp(PhAfter.Value, PhBefore.Value), 2);
                    }
                    else
                    {
                        PExpaRatio = null;
                    }
                }

                // Changing any of the three inputs recomputes PdWet, which re-enters this method
                // and then recomputes PdDry.
                if (propertyName == "PmTubeSmpl" || propertyName == "PmTube" || propertyName == "PV")
                {
                    // dWet
                    if (PmTubeSmpl != null && PmTube != null && PV != null && PV != 0)
                    {
                        PdWet = DataConvert.RoundNumeric(this.GetWet(PmTubeSmpl.Value, PmTube.Value, PV.Value), 2);
                    }
                    else
                    {
                        PdWet = null;
                    }
                }

                // The guard rejects Pw = -100, where 1 + 0.01 * Pw is zero; a null wet density or
                // water content clears PdDry and still raises AutoAvgDry.
                if (propertyName == "PdWet" || propertyName == "Pw")
                {
                    //dDry
                    if (PdWet != null && Pw != null && (1 + (decimal)0.01 * Pw) != 0)
                    {
                        PdDry = DataConvert.RoundNumeric(this.GetDry(PdWet.Value, Pw.Value), 2);
                    }
                    else
                    {
                        PdDry = null;
                    }
                }

                // PmTubeSmpl feeds both PdWet and PmWater, so setting it starts two cascades in
                // one call.
                if (propertyName == "PmWetTubeSmpl" || propertyName == "PmTubeSmpl")
                {
                    //mWater
                    if (PmWetTubeSmpl != null && PmTubeSmpl != null)
                    {
                        // Rounded to zero places, so 260.4 - 250 = 10.4 is stored as a whole
                        // number.
                        PmWater = DataConvert.RoundNumeric(this.GetWater(PmWetTubeSmpl.Value, PmTubeSmpl.Value), 0);
                    }
                    else
                    {
                        PmWater = null;
                    }
                }                

                // Each event fires only for the name of its final result; the nested calls made by
                // the assignments above reach these checks with that result's name.
                if (propertyName == "PExpaRatio")
                {
                    if (dc != null)
                    {
                        dc();
                    }
                }

                if (propertyName == "PdDry")
                {
                    if (de != null)
                    {
                        de();
                    }
                }

                if (propertyName == "PmWater")
                {
                    if (df != null)
                    {
                        df();
                    }
                }

                // Runs at the end of every call, nested ones included, so a cascade invokes it
                // once per level: setting PhAfter reaches it for PExpaRatio and again for PhAfter.
                RefreshData?.Invoke();
            }
            catch (Exception ex)
            {
                // Logs and rethrows, so a failing formula propagates out of the property setter
                // that started the cascade.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
    }

}
