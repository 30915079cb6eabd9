/*
 * Holds one mix row in which the water-cement ratio links the unit water and unit cement amounts,
 * with water = cement × ratio and cement = water ÷ ratio. Plain properties and P-prefixed ones
 * share backing fields, and only the P-prefixed setters notify. OnValueChangedCals derives the
 * missing amount, writes it straight to the backing field and then calls RefreshData. The flow,
 * bleeding and expansion strings are only stored and take part in no calculation.
 */
using System;
using Utlity;
using System.Data.Common;
using System.Windows.Forms;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 用水量
    /// </summary>
    [Serializable]
    public class Test050405DetailEntry2 : BaseEntry
    {
        private decimal? _selectwatercementratio;
        /// <summary>
        /// 配合比水灰比
        /// </summary>
        public decimal? SelectWaterCementRatio
        {
            get { return _selectwatercementratio; }
            set { _selectwatercementratio = value; }
        }

        private decimal? _unitwaterusage;
        /// <summary>
        /// 单位用水量 kg/m3
        /// </summary>
        public decimal? UnitWaterUsage
        {
            get { return _unitwaterusage; }
            set { _unitwaterusage = value; }
        }

        private decimal? _unitcementusage;
        /// <summary>
        /// 单位水泥用量 kg/m3
        /// </summary>
        public decimal? UnitCementUsage
        {
            get { return _unitcementusage; }
            set { _unitcementusage = value; }
        }

        private string _mobility;
        /// <summary>
        /// 流动度
        /// </summary>
        public string Mobility
        {
            get { return _mobility; }
            set { _mobility = value; }
        }

        private string _bleerate;
        /// <summary>
        /// 泌水率
        /// </summary>
        public string BleeRate
        {
            get { return _bleerate; }
            set { _bleerate = value; }
        }

        private string _exparate;
        /// <summary>
        /// 膨胀率
        /// </summary>
        public string ExpaRate
        {
            get { return _exparate; }
            set { _exparate = value; }
        }

        /// <summary>
        /// 配合比水灰比
        /// </summary>
        public decimal? PSelectWaterCementRatio
        {
            get { return _selectwatercementratio; }
            set { _selectwatercementratio = value; OnPropertyChanged("PSelectWaterCementRatio"); }
        }

        /// <summary>
        /// 单位用水量 kg/m3
        /// </summary>
        public decimal? PUnitWaterUsage
        {
            get { return _unitwaterusage; }
            set { _unitwaterusage = value; OnPropertyChanged("PUnitWaterUsage"); }
        }

        /// <summary>
        /// 单位水泥用量 kg/m3
        /// </summary>
        public decimal? PUnitCementUsage
        {
            get { return _unitcementusage; }
            set { _unitcementusage = value; OnPropertyChanged("PUnitCementUsage"); }
        }

        /// <summary>
        /// 流动度
        /// </summary>
        public string PMobility
        {
            get { return _mobility; }
            set { _mobility = value; OnPropertyChanged("PMobility"); }
        }

        /// <summary>
        /// 泌水率
        /// </summary>
        public string PBleeRate
        {
            get { return _bleerate; }
            set { _bleerate = value; OnPropertyChanged("PBleeRate"); }
        }

        /// <summary>
        /// 膨胀率
        /// </summary>
        public string PExpaRate
        {
            get { return _exparate; }
            set { _exparate = value; OnPropertyChanged("PExpaRate"); }
        }

        /// <summary>
        /// 值改变计算
        /// </summary>
        /// <param name="propertyName"></param>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);

            // When the ratio changes, a known water amount wins and cement is recomputed from it.
            // Water is computed from cement only when water is empty or the ratio is 0. Example:
            // water 180 and ratio 0.45 give cement 400.
            if (propertyName == "PSelectWaterCementRatio")
            {
                if (PSelectWaterCementRatio.HasValue && PSelectWaterCementRatio.Value != 0 && PUnitWaterUsage.HasValue)//单位用水量ok
                {
                    // Written to the field, not the property, so no change is notified for the
                    // derived amount; the RefreshData call at the end is the only signal sent
                    // after it.
                    _unitcementusage = DataConvert.RoundNumeric(GetUnitCementUsage(PUnitWaterUsage.Value, PSelectWaterCementRatio.Value), 0);
                }
                else if (PSelectWaterCementRatio.HasValue && PUnitCementUsage.HasValue)//单位水泥用量
                {
                    _unitwaterusage = DataConvert.RoundNumeric(GetUnitWaterUsage(PUnitCementUsage.Value, PSelectWaterCementRatio.Value), 0);
                }
                else//为空
                {
                    // Reached when the ratio is empty, or when cement is empty while the ratio is
                    // 0 or water is empty. Both amounts are cleared together, so, for example,
                    // ratio 0 with water 180 and no cement also wipes the water.
                    _unitwaterusage = null;
                    _unitcementusage = null;
                }
            }

            if (propertyName == "PUnitWaterUsage")
            {
                if (PSelectWaterCementRatio.HasValue && PSelectWaterCementRatio.Value != 0 && PUnitWaterUsage.HasValue)//单位用水量ok
                {
                    _unitcementusage = DataConvert.RoundNumeric(GetUnitCementUsage(PUnitWaterUsage.Value, PSelectWaterCementRatio.Value), 0);
                }
                else//为空
                {
                    // A ratio of 0 also lands here, because dividing by it would throw
                    // DivideByZeroException; cement is cleared instead.
                    _unitcementusage = null;
                }
            }

            if (propertyName == "PUnitCementUsage")
            {
                if (PSelectWaterCementRatio.HasValue && PUnitCementUsage.HasValue)//单位水泥用量
                {
                    // No zero check is needed for a product, and a ratio of 0 gives a water amount
                    // of 0. Example: cement 400 and ratio 0.45 give 180.
                    _unitwaterusage = DataConvert.RoundNumeric(GetUnitWaterUsage(PUnitCementUsage.Value, PSelectWaterCementRatio.Value), 0);
                }
                else//为空
                {
                    _unitwaterusage = null;
                }
            }

            // Runs after every property change, including the string fields that calculate
            // nothing.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// 获取单位用水量
        /// </summary>
        private Func<decimal, decimal, decimal> GetUnitWaterUsage = (arg1, arg2) => { return arg1 * arg2; };

        /// <summary>
        /// 获取单位水泥用量
        /// </summary>
        private Func<decimal, decimal, decimal> GetUnitCementUsage = (arg1, arg2) => { return arg1 / arg2; };
    }
}
