/*
 * Computes a methylene blue adsorption value for each of two samples from three solution
 * concentrations, and then the average of the two. Each value has two properties over one backing
 * field. The plain property assigns silently, while the P-prefixed property also raises
 * OnPropertyChanged with its own name. OnValueChangedCals switches on those P names: an input
 * change recomputes that sample's PAlka through GetAlka, and a PAlka change recomputes PAvgAlka.
 * Writing through a plain property changes the same value but raises no notification.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test02
{
    [Serializable]
    public class Test022001DetailEntry : BaseEntry
    {
        #region 基本属性

        /// <summary>
        /// 1号标准溶液浓度 mg/10ml
        /// </summary>
        private decimal? _concstd1;
        /// <summary>
        /// Shares _concstd1 with PConcStd1, so a value set here is also what PConcStd1 returns, but
        /// without a notification.
        /// </summary>
        public decimal? ConcStd1
        {
            get { return _concstd1; }
            set { _concstd1 = value; }
        }
        /// <summary>
        /// 1号试样过筛0.15mm颗粒后的溶液浓度 mg/10ml
        /// </summary>
        private decimal? _concafteraggr1;
        public decimal? ConcAfterAggr1
        {
            get { return _concafteraggr1; }
            set { _concafteraggr1 = value; }
        }
        /// <summary>
        /// 1号试样加入CaCO3粉末过滤后的溶液浓度 mg/10ml
        /// </summary>
        private decimal? _concaftercaco3_1;
        public decimal? ConcAfterCaCO3_1
        {
            get { return _concaftercaco3_1; }
            set { _concaftercaco3_1 = value; }
        }
        /// <summary>
        /// 1号试样亚甲蓝溶液的吸附量 g/kg
        /// </summary>
        private decimal? _alka1;
        public decimal? Alka1
        {
            get { return _alka1; }
            set { _alka1 = value; }
        }
        /// <summary>
        /// 2号标准溶液浓度 mg/10ml
        /// </summary>
        private decimal? _concstd2;
        public decimal? ConcStd2
        {
            get { return _concstd2; }
            set { _concstd2 = value; }
        }
        /// <summary>
        /// 2号试样过筛0.15mm颗粒后的溶液浓度 mg/10ml
        /// </summary>
        private decimal? _concafteraggr2;
        public decimal? ConcAfterAggr2
        {
            get { return _concafteraggr2; }
            set { _concafteraggr2 = value; }
        }
        /// <summary>
        /// 2号试样加入CaCO3粉末过滤后的溶液浓度 mg/10ml
        /// </summary>
        private decimal? _concaftercaco3_2;
        public decimal? ConcAfterCaCO3_2
        {
            get { return _concaftercaco3_2; }
            set { _concaftercaco3_2 = value; }
        }
        /// <summary>
        /// 2号试样亚甲蓝溶液的吸附量 g/kg
        /// </summary>
        private decimal? _alka2;
        public decimal? Alka2
        {
            get { return _alka2; }
            set { _alka2 = value; }
        }
        /// <summary>
        /// 亚甲蓝溶液的吸附量平均值 
        /// </summary>
        private decimal? _avgalka;
        public decimal? AvgAlka
        {
            get { return _avgalka; }
            set { _avgalka = value; }
        }
        #endregion

        #region 用于展示的属性
        /// <summary>
        /// Each P property raises OnPropertyChanged with the name that OnValueChangedCals switches
        /// on.
        /// </summary>
        public decimal? PConcStd1
        {
            get { return _concstd1; }
            set
            {
                _concstd1 = value;
                OnPropertyChanged("PConcStd1");
            }
        }

        public decimal? PConcAfterAggr1
        {
            get { return _concafteraggr1; }
            set
            {
                _concafteraggr1 = value;
                OnPropertyChanged("PConcAfterAggr1");
            }
        }

        public decimal? PConcAfterCaCO3_1
        {
            get { return _concaftercaco3_1; }
            set
            {
                _concaftercaco3_1 = value;
                OnPropertyChanged("PConcAfterCaCO3_1");
            }
        }

        public decimal? PAlka1
        {
            get { return _alka1; }
            set
            {
                _alka1 = value;
                OnPropertyChanged("PAlka1");
            }
        }

        public decimal? PConcStd2
        {
            get { return _concstd2; }
            set
            {
                _concstd2 = value;
                OnPropertyChanged("PConcStd2");
            }
        }

        public decimal? PConcAfterAggr2
        {
            get { return _concafteraggr2; }
            set
            {
                _concafteraggr2 = value;
                OnPropertyChanged("PConcAfterAggr2");
            }
        }

        public decimal? PConcAfterCaCO3_2
        {
            get { return _concaftercaco3_2; }
            set
            {
                _concaftercaco3_2 = value;
                OnPropertyChanged("PConcAfterCaCO3_2");
            }
        }

        public decimal? PAlka2
        {
            get { return _alka2; }
            set
            {
                _alka2 = value;
                OnPropertyChanged("PAlka2");
            }
        }

        public decimal? PAvgAlka
        {
            get { return _avgalka; }
            set
            {
                _avgalka = value;
                OnPropertyChanged("PAvgAlka");
            }
        }
        #endregion

        #region 属性改变后的处理
        /// <summary>
        /// Samples 1 and 2 are handled independently, so a change to one sample's inputs leaves the
        /// other sample's result untouched.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            switch (propertyName)
            {
                case "PConcStd1":
                case "PConcAfterAggr1":
                case "PConcAfterCaCO3_1":
                    // The equality check stops a zero denominator in GetAlka. For example, a
                    // standard of 10, 4 after the aggregate and 2 after CaCO3 gives (10 - 4) / (10
                    // - 2) = 0.75.
                    if (PConcStd1 == null || PConcAfterAggr1 == null || PConcAfterCaCO3_1 == null || PConcStd1 == PConcAfterCaCO3_1)
                    {
                        PAlka1 = null;
                    }
                    else
                    {
                        PAlka1 = DataConvert.RoundNumeric(GetAlka(PConcStd1.Value, PConcAfterAggr1.Value, PConcAfterCaCO3_1.Value), 2);
                    }
                    break;
                case "PConcStd2":
                case "PConcAfterAggr2":
                case "PConcAfterCaCO3_2":
                    if (PConcStd2 == null || PConcAfterAggr2 == null || PConcAfterCaCO3_2 == null || PConcStd2 == PConcAfterCaCO3_2)
                    {
                        PAlka2 = null;
                    }
                    else
                    {
                        PAlka2 = DataConvert.RoundNumeric(GetAlka(PConcStd2.Value, PConcAfterAggr2.Value, PConcAfterCaCO3_2.Value), 2);
                    }
                    break;
            }
            // Runs after the switch. A null from TestCalculate.GetAve clears PAvgAlka, and any
            // other result is rounded to two places.
            if (propertyName == "PAlka1" || propertyName == "PAlka2")
            {
                decimal? res = TestCalculate.GetAve(new List<decimal?>() { PAlka1, PAlka2 });
                if (res == null)
                {
                    PAvgAlka = null;
                }
                else
                {
                    PAvgAlka = DataConvert.RoundNumeric(res.Value, 2);
                }
            }
        }

        /// <summary>
        /// Builds a new lambda on each access. Its arguments are, in order, the standard, the
        /// concentration after the aggregate and the concentration after CaCO3. The caller must
        /// keep the first and third arguments different.
        /// </summary>
        Func<decimal, decimal, decimal, decimal> GetAlka
        {
            get
            {
                return (decimal arg1, decimal arg2, decimal arg3) =>
                {
                    return (arg1 - arg2) / (arg1 - arg3);
                };
            }
        }
        #endregion
    }
}
