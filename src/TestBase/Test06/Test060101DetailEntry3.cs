/*
 * Holds one row of a free carbon dioxide determination: sample quantity, solution type and
 * concentration, two titration volumes, and the derived volume difference and content. Each value
 * is exposed twice over the same field. The plain properties load and save silently, while the
 * P-prefixed ones raise OnPropertyChanged with their own name. When OnValueChangedCals receives
 * the name of a P-prefixed input, it recomputes PVcspt and PFreeCO2 through their P setters, so
 * the derived values also raise notifications. SoluType is stored but takes no part in any
 * calculation.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test06
{
    /// <summary>
    /// 游离二氧化碳含量测定明细
    /// </summary>
    [Serializable]
    public class Test060101DetailEntry3 : BaseEntry
    {
        private decimal? _v;
        private string _solutype;
        private decimal? _conc;
        private decimal? _v1;
        private decimal? _v2;
        private decimal? _vcspt;
        private decimal? _freeco2;

        /// <summary>
        /// Absolute difference, so the order of the two titrations does not matter: V1 = 12.50 and
        /// V2 = 10.25 give 2.25, and so does the reverse.
        /// </summary>
        private Func<decimal, decimal, decimal> GetVcspt = (arg1, arg2) =>
            {
                return Math.Abs(arg1 - arg2);
            };

        /// <summary>
        /// Arguments are (concentration, V1, V2, sample quantity): Conc × |V1 − V2| × 44 × 1000 /
        /// V. Example: 0.05 × 2.25 × 44 × 1000 / 100 = 49.5. The lambda itself does not guard a
        /// zero divisor; the caller does.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal, decimal> GetFreeCO2 = (arg1, arg2, arg3, arg4) =>
            {
                return (arg1 * Math.Abs(arg2 - arg3) * 44 * 1000) / arg4;
            };

        /// <summary>
        /// 试样重量
        /// </summary>
        public decimal? V
        {
            get { return _v; }
            set { _v = value; }
        }

        /// <summary>
        /// 溶液类型
        /// (复选)
        /// LCO2F
        /// H2SO4
        /// H2O					
        /// </summary>
        public string SoluType
        {
            get { return _solutype; }
            set { _solutype = value; }
        }

        /// <summary>
        /// 溶液浓度
        /// </summary>
        public decimal? Conc
        {
            get { return _conc; }
            set { _conc = value; }
        }

        /// <summary>
        /// 第一次滴定至由黄不间兰终点消耗的标准溶液体积
        /// </summary>
        public decimal? V1
        {
            get { return _v1; }
            set { _v1 = value; }
        }

        /// <summary>
        /// 第二次滴定至由黄不间兰终点消耗的标准溶液体积
        /// </summary>
        public decimal? V2
        {
            get { return _v2; }
            set { _v2 = value; }
        }

        /// <summary>
        /// 消耗的酸体积差
        /// </summary>
        public decimal? Vcspt
        {
            get { return _vcspt; }
            set { _vcspt = value; }
        }

        /// <summary>
        /// 游离二氧化碳含量
        /// </summary>
        public decimal? FreeCO2
        {
            get { return _freeco2; }
            set { _freeco2 = value; }
        }

        /// <summary>
        /// 试样重量
        /// </summary>
        public decimal? PV
        {
            // Shares _v with V, so writing either changes both, but only this form raises a
            // notification.
            get { return _v; }
            set { _v = value; OnPropertyChanged("PV"); }
        }

        /// <summary>
        /// 溶液类型
        /// (复选)
        /// LCO2F
        /// H2SO4
        /// H2O					
        /// </summary>
        public string PSoluType
        {
            get { return _solutype; }
            set { _solutype = value; OnPropertyChanged("PSoluType"); }
        }

        /// <summary>
        /// 溶液浓度
        /// </summary>
        public decimal? PConc
        {
            get { return _conc; }
            set { _conc = value; OnPropertyChanged("PConc"); }
        }

        /// <summary>
        /// 第一次滴定至由黄不间兰终点消耗的标准溶液体积
        /// </summary>
        public decimal? PV1
        {
            get { return _v1; }
            set { _v1 = value; OnPropertyChanged("PV1"); }
        }

        /// <summary>
        /// 第二次滴定至由黄不间兰终点消耗的标准溶液体积
        /// </summary>
        public decimal? PV2
        {
            get { return _v2; }
            set { _v2 = value; OnPropertyChanged("PV2"); }
        }

        /// <summary>
        /// 消耗的酸体积差
        /// </summary>
        public decimal? PVcspt
        {
            get { return _vcspt; }
            set { _vcspt = value; OnPropertyChanged("PVcspt"); }
        }

        /// <summary>
        /// 游离二氧化碳含量
        /// </summary>
        public decimal? PFreeCO2
        {
            get { return _freeco2; }
            set { _freeco2 = value; OnPropertyChanged("PFreeCO2"); }
        }

        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // The base handling runs first, then the two derived values are refreshed.
                base.OnValueChangedCals(propertyName);

                // Only the two volumes feed the difference, so a change to concentration or
                // quantity leaves PVcspt alone.
                if (propertyName == "PV1" || propertyName == "PV2")
                {
                    // Null unless both volumes are present; rounded to 3 places and assigned
                    // through PVcspt so listeners see it.
                    this.PVcspt = (PV1 != null && PV2 != null) ? DataConvert.RoundNumeric(this.GetVcspt(PV1.Value, PV2.Value), 3) : (decimal?)null;
                }
                if (propertyName == "PV1" || propertyName == "PV2" || propertyName == "PConc" || propertyName == "PV")
                {
                    // Null unless all four inputs are present and PV is non-zero, which avoids
                    // dividing by zero. The content uses the raw volume difference, not the
                    // rounded PVcspt. It is rounded to 4 places, so the example above stores
                    // 49.5000.
                    this.PFreeCO2 = (PV1 != null && PV2 != null && PConc != null && PV != null && PV.Value != 0) ? DataConvert.RoundNumeric(this.GetFreeCO2(PConc.Value, PV1.Value, PV2.Value, PV.Value), 4) : (decimal?)null; ;
                }
            }
            catch (Exception ex)
            {
                // The error is logged with its stack and then rethrown, so the caller still sees
                // the failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
    }
}
