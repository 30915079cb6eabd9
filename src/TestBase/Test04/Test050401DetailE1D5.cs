/*
 * Derives a concrete mix proportion for one row: a strength versus cement-water-ratio line and the
 * prepared strength give the water-cement ratio, report-1 water gives cement, the volume method
 * splits the remainder into fine and coarse aggregate, and the density correction scales all four
 * amounts. Most inputs arrive through Set methods that write a field and call OnValueChangedCals
 * with a tag; the two densities arrive through P setters. Each listed tag recomputes everything in
 * AutoMixProp, then SetE1D5R2 and RefreshData are called. Results are written to fields directly,
 * so they raise no further notification.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test04
{
    /// <summary>
    /// 体积法试配D5明细（由强度-灰水比回归直线定出的配合比，按表观密度校正）
    /// </summary>
    [Serializable]
    public class Test050401DetailE1D5 : BaseEntry
    {
        /// <summary>
        /// 配合比算出后通知第二次报告复制
        /// </summary>
        [field: NonSerialized]
        public event Action SetE1D5R2;

        private int _mixpropcode;
        /// <summary>
        /// Uncorrected unit water from report 1; the corrected value is kept apart in _water, so
        /// recomputing never compounds the density factor.
        /// </summary>
        private decimal? _tempwater;
        private decimal? _prepstrth;
        /// <summary>
        /// Regression line read for its K and B; null leaves the ratio and everything derived from
        /// it null.
        /// </summary>
        private LinerEquation _le;
        private decimal? _sandrate;
        private decimal? _dcement;
        private decimal? _daprtfineaggr;
        private decimal? _daprtcoarseaggr;
        private decimal? _ddesign;
        private decimal? _dactual;
        private decimal? _watercementratio;
        private decimal? _cement;
        private decimal? _coarseaggr;
        private decimal? _fineaggr;
        private decimal? _water;

        /// <summary>
        /// 配合比编号
        /// </summary>
        public int MixPropCode
        {
            get { return _mixpropcode; }
            set { _mixpropcode = value; }
        }

        /// <summary>
        /// 报告1的单位用水量（校正前）
        /// </summary>
        public decimal? TempWater
        {
            get { return _tempwater; }
            set { _tempwater = value; }
        }

        /// <summary>
        /// 强度-灰水比回归直线
        /// </summary>
        public LinerEquation LE
        {
            get { return _le; }
            set { _le = value; }
        }

        /// <summary>
        /// 表观密度计算值
        /// </summary>
        public decimal? PdDesign
        {
            get { return _ddesign; }
            set { _ddesign = value; OnPropertyChanged("PdDesign"); }
        }

        /// <summary>
        /// 表观密度实测值
        /// </summary>
        public decimal? PdActual
        {
            get { return _dactual; }
            set { _dactual = value; OnPropertyChanged("PdActual"); }
        }

        /// <summary>
        /// 水灰比
        /// </summary>
        public decimal? WaterCementRatio
        {
            get { return _watercementratio; }
            set { _watercementratio = value; }
        }

        /// <summary>
        /// 水泥
        /// </summary>
        public decimal? Cement
        {
            get { return _cement; }
            set { _cement = value; }
        }

        /// <summary>
        /// 粗骨料
        /// </summary>
        public decimal? CoarseAggr
        {
            get { return _coarseaggr; }
            set { _coarseaggr = value; }
        }

        /// <summary>
        /// 细骨料
        /// </summary>
        public decimal? FineAggr
        {
            get { return _fineaggr; }
            set { _fineaggr = value; }
        }

        /// <summary>
        /// 水
        /// </summary>
        public decimal? Water
        {
            get { return _water; }
            set { _water = value; }
        }

        /// <summary>
        /// The LE setter stores silently; this method adds the recalculation.
        /// </summary>
        public void SetLE(LinerEquation value)
        {
            LE = value;
            OnValueChangedCals("LE");
        }

        public void SetSandRate(decimal? value)
        {
            _sandrate = value;
            OnValueChangedCals("PSandRate");
        }

        public void SetdAprtFineAggr(decimal? value)
        {
            _daprtfineaggr = value;
            OnValueChangedCals("PdAprtFineAggr");
        }

        public void SetdAprtCoarseAggr(decimal? value)
        {
            _daprtcoarseaggr = value;
            OnValueChangedCals("PdAprtCoarseAggr");
        }

        public void SetdCement(decimal? value)
        {
            _dcement = value;
            OnValueChangedCals("PdCement");
        }

        public void SetPrepStrth(decimal? value)
        {
            _prepstrth = value;
            OnValueChangedCals("PPrepStrth");
        }

        /// <summary>
        /// The water goes into TempWater, not Water, which AutoMixProp overwrites with the
        /// corrected amount.
        /// </summary>
        public void SetPWater(decimal? value)
        {
            TempWater = value;
            OnValueChangedCals("PWater");
        }

        /// <summary>
        /// 属性发生改变导致的计算
        /// </summary>
        /// <param name="propertyName">属性值</param>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // The tags are the names passed by the Set methods and the two density setters;
                // several have no property of that name here.
                if (propertyName == "LE" || propertyName == "PPrepStrth" || propertyName == "PWater" || propertyName == "PSandRate"
                    || propertyName == "PdCement" || propertyName == "PdAprtFineAggr" || propertyName == "PdAprtCoarseAggr"
                    || propertyName == "PdDesign" || propertyName == "PdActual")
                {
                    AutoMixProp();
                    // Fires after every recompute, even when some results came out null.
                    if (SetE1D5R2 != null)
                    {
                        SetE1D5R2();
                    }
                }
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 水灰比、水泥、细骨料、粗骨料、水
        /// </summary>
        private void AutoMixProp()
        {
            // The line is strength = K × (C/W) + B, so the cement-water ratio for the target
            // strength is (PrepStrth − B) / K and the water-cement ratio is its reciprocal.
            _watercementratio = null;
            // Both divisors must be nonzero. Example: K = 20, B = 10, prepared strength 48.2 give
            // 20 / 38.2 ≈ 0.5236, rounded to 0.52.
            if (_le != null && _prepstrth != null && _le.K != 0 && (double)_prepstrth.Value - _le.B != 0)
            {
                _watercementratio = DataConvert.RoundNumeric(_le.K / ((double)_prepstrth.Value - _le.B), 2);
            }
            // Water is the unit water of report 1; cement = water / ratio.
            decimal? water = _tempwater;
            decimal? cement = null;
            // Example: water 185 and ratio 0.52 give 355.77, rounded to 356.
            if (water != null && _watercementratio != null && _watercementratio.Value != 0)
            {
                cement = DataConvert.RoundNumeric(water.Value / _watercementratio.Value, 0);
            }
            // Volume method of JGJ 55 with α = 1 (no air-entraining agent): the volume left after
            // water and cement is split by the sand rate over the apparent densities.
            decimal? fine = null;
            decimal? coarse = null;
            // Every value used by the fine-aggregate calculation must be present, and the cement
            // density, the sand rate and the expression in the last condition must be nonzero;
            // otherwise fine and coarse both stay null.
            if (water != null && cement != null && _dcement != null && _dcement.Value != 0 && _daprtfineaggr != null
                && _daprtcoarseaggr != null && _sandrate != null && _sandrate.Value != 0
                && _daprtfineaggr.Value * (100 / _sandrate.Value - 1) + _daprtcoarseaggr.Value != 0)
            {
                fine = DataConvert.RoundNumeric(Test050401DetailEntry1.GetFineAggrUsage2(water.Value, cement.Value, _dcement.Value, 1,
                    _daprtfineaggr.Value, _daprtcoarseaggr.Value, _sandrate.Value), 0);
                // Coarse follows from fine and the sand rate in percent. Example: sand rate 35 and
                // fine 650 give 650 × 65 / 35 ≈ 1207.1, rounded to 1207.
                coarse = DataConvert.RoundNumeric(fine.Value * (100 - _sandrate.Value) / _sandrate.Value, 0);
            }
            // JGJ 55 density correction: when the measured density differs from the calculated one
            // by more than 2 %, every amount is multiplied by δ = measured / calculated.
            decimal delta = 1;
            // Example: calculated 2400 and measured 2460 differ by 60, above 48 (2 %), so δ =
            // 1.025; measured 2440 differs by 40 and δ stays 1.
            if (_ddesign != null && _dactual != null && _ddesign.Value != 0
                && Math.Abs(_dactual.Value - _ddesign.Value) > 0.02M * _ddesign.Value)
            {
                delta = _dactual.Value / _ddesign.Value;
            }
            // An amount whose inputs failed stays null; the others are scaled by δ and rounded to
            // whole units, e.g. water 185 × 1.025 = 189.625 → 190.
            _water = water == null ? null : DataConvert.RoundNumeric(water.Value * delta, 0);
            _cement = cement == null ? null : DataConvert.RoundNumeric(cement.Value * delta, 0);
            _fineaggr = fine == null ? null : DataConvert.RoundNumeric(fine.Value * delta, 0);
            _coarseaggr = coarse == null ? null : DataConvert.RoundNumeric(coarse.Value * delta, 0);
        }
    }
}
