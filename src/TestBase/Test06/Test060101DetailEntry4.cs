/*
 * Holds one detail row made of two liquid-level readings, a concentration and a volume, and
 * derives the reading difference Vcspt and ErosionCO2 from them. Each value has a plain property
 * and a P-prefixed binding property over the same backing field, and only the P setters raise
 * change notifications. OnValueChangedCals takes the name of a changed P property, recomputes the
 * dependent values and writes them back through their P setters.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test06
{
    /// <summary>
    /// 02路面 - 06水泥和水泥混凝土 - 01水泥胶砂强度试验
    /// </summary>
    [Serializable]
    public class Test060101DetailEntry4 : BaseEntry
    {
        #region 定义数据属性
        private decimal? _v;
        /// <summary>
        /// 计量瓶2体积刻度
        /// </summary>
        public decimal? V
        {
            get { return _v; }
            set { _v = value; }
        }
        private string _solutype;
        /// <summary>
        /// 溶液种类,酚酞指示剂,甲基橙指示剂等
        /// </summary>
        public string SoluType
        {
            get { return _solutype; }
            set { _solutype = value; }
        }
        private decimal? _conc;
        /// <summary>
        /// 浓度
        /// </summary>
        public decimal? Conc
        {
            get { return _conc; }
            set { _conc = value; }
        }
        private decimal? _v1;
        /// <summary>
        /// 液面读数V1
        /// </summary>
        public decimal? V1
        {
            get { return _v1; }
            set { _v1 = value; }
        }
        private decimal? _v2;
        /// <summary>
        /// 液面读数V2
        /// </summary>
        public decimal? V2
        {
            get { return _v2; }
            set { _v2 = value; }
        }
        private decimal? _vcspt;
        /// <summary>
        /// 液面读数差 = abs(V1 - V2)
        /// </summary>
        public decimal? Vcspt
        {
            get { return _vcspt; }
            set { _vcspt = value; }
        }
        /// <summary>
        /// Absolute difference, so the order of V1 and V2 does not matter: 12.5 and 10.0 give 2.5.
        /// </summary>
        private Func<decimal, decimal, decimal> GetVcspt = (arg1, arg2) =>
        {
            return Math.Abs(arg1 - arg2);
        };

        private decimal? _erosionco2;

        public decimal? ErosionCO2
        {
            get { return _erosionco2; }
            set { _erosionco2 = value; }
        }

        /// <summary>
        /// Arguments are concentration, V1, V2 and V, in that order. The volume is the divisor, and
        /// the caller checks it for zero.
        /// </summary>
        Func<decimal, decimal, decimal, decimal, decimal> GetErosionCO2 = (arg1, arg2, arg3, arg4) =>
                {
                    return arg1 * Math.Abs(arg2 - arg3) * 22 * 1000 / (arg4);
                };
        #endregion

        #region 定义绑定用数据属性

        /// <summary>
        /// Binding properties share the backing fields of the plain ones above, so a value set
        /// either way is read by both; only these setters notify.
        /// </summary>
        public decimal? PV
        {
            get { return _v; }
            set
            {
                _v = value;
                this.OnPropertyChanged("PV");
            }
        }
        public string PSoluType
        {
            get { return _solutype; }
            set
            {
                _solutype = value;
                this.OnPropertyChanged("PSoluType");
            }
        }
        public decimal? PConc
        {
            get { return _conc; }
            set
            {
                _conc = value;
                this.OnPropertyChanged("PConc");
            }
        }
        public decimal? PV1
        {
            get { return _v1; }
            set
            {
                _v1 = value;
                this.OnPropertyChanged("PV1");
            }
        }
        public decimal? PV2
        {
            get { return _v2; }
            set
            {
                _v2 = value;
                this.OnPropertyChanged("PV2");
            }
        }
        public decimal? PVcspt
        {
            get { return _vcspt; }
            set
            {
                _vcspt = value;
                this.OnPropertyChanged("PVcspt");
            }
        }
        public decimal? PErosionCO2
        {
            get { return _erosionco2; }
            set
            {
                _erosionco2 = value;
                this.OnPropertyChanged("PErosionCO2");
            }
        }
        #endregion

        public Test060101DetailEntry4()
        { }

        /// <summary>
        /// Runs the base handling first, then recomputes only the values fed by the changed
        /// property. Names other than the P properties tested below cause no recalculation here.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);

                if (propertyName == "PV1" || propertyName == "PV2")
                {
                    // If either reading is missing, the difference is cleared rather than left at
                    // an old value. The result is rounded with RoundNumeric(3).
                    if (PV1.HasValue && PV2.HasValue)
                    {
                        PVcspt = GetVcspt(PV1.Value, PV2.Value).RoundNumeric(3);
                    }
                    else { PVcspt = null; }
                }
                // ErosionCO2 also depends on the concentration and the volume, so it reacts to a
                // wider set of names than the difference does.
                if (propertyName == "PV1" || propertyName == "PV2" || propertyName == "PConc" || propertyName == "PV")
                {
                    // Example: Conc 0.05, V1 10.0, V2 12.5 and V 100 give 0.05 * 2.5 * 22 * 1000 /
                    // 100 = 27.5 before RoundNumeric(4). A V of 0 or any missing input gives null.
                    if (PV1.HasValue && PV2.HasValue && PConc.HasValue && PV.HasValue && PV.Value != 0)
                    {
                        PErosionCO2 = GetErosionCO2(PConc.Value, PV1.Value, PV2.Value, PV.Value).RoundNumeric(4);
                    }
                    else { PErosionCO2 = null; }
                }
            }
            catch (Exception e)
            {
                // Errors are logged with message and stack trace, then rethrown to the caller.
                Utlity.LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }
    }
}
