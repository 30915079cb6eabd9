/*
 * Holds one row of the D5 detail of a mass-method trial mix as nullable decimals and passes change
 * notifications on to two delegates. Cement and both aggregates each have a plain property and a
 * P-prefixed twin over the same backing field: the plain setter only stores the value, while the P
 * setter also calls OnPropertyChanged. Water and the two admixture usages have no P twin. Their
 * Set methods store the value and then call OnValueChangedCals with a P-style name. That call
 * raises SetE2D5R2 for material changes, and then RefreshData for any name.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test04
{
    /// <summary>
    /// 质量法试配D5明细（第一行为单位用量，第二行为以水泥为1的配合比）
    /// </summary>
    [Serializable]
    public class Test050401DetailE2D5 : BaseEntry
    {
        /// <summary>
        /// 用量改变后通知换算第二行
        /// </summary>
        [field: NonSerialized]
        public event Action SetE2D5R2;

        /// <summary>
        /// A backing field is shared by its plain property and, where one exists, its P-prefixed
        /// twin, so writing either changes what both read.
        /// </summary>
        private int? _mixpropcode;
        private decimal? _watercementratio;
        private decimal? _cement;
        private decimal? _coarseaggr;
        private decimal? _fineaggr;
        private decimal? _water;
        private decimal? _admixture3;
        private decimal? _admixture4;
        private decimal? _admixtureusage1;
        private decimal? _admixtureusage2;

        /// <summary>
        /// 配合比编号
        /// </summary>
        public int? MixPropCode
        {
            get { return _mixpropcode; }
            set { _mixpropcode = value; }
        }

        /// <summary>
        /// 水灰比
        /// </summary>
        public decimal? PWaterCementRatio
        {
            get { return _watercementratio; }
            // The ratio exists only as this notifying property, and its name is not in the list
            // that raises SetE2D5R2.
            set { _watercementratio = value; OnPropertyChanged("PWaterCementRatio"); }
        }

        /// <summary>
        /// 水泥
        /// </summary>
        public decimal? Cement
        {
            get { return _cement; }
            // Writing here skips OnPropertyChanged, so nothing is notified; PCement is the path
            // that reports the change.
            set { _cement = value; }
        }

        /// <summary>
        /// 水泥
        /// </summary>
        public decimal? PCement
        {
            get { return _cement; }
            set { _cement = value; OnPropertyChanged("PCement"); }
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
        /// 粗骨料
        /// </summary>
        public decimal? PCoarseAggr
        {
            get { return _coarseaggr; }
            set { _coarseaggr = value; OnPropertyChanged("PCoarseAggr"); }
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
        /// 细骨料
        /// </summary>
        public decimal? PFineAggr
        {
            get { return _fineaggr; }
            set { _fineaggr = value; OnPropertyChanged("PFineAggr"); }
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
        /// 外加剂3（第二行：用量1/100）
        /// </summary>
        public decimal? Admixture3
        {
            get { return _admixture3; }
            // Admixture3 and Admixture4 have no notifying path, so changing them raises neither
            // SetE2D5R2 nor RefreshData.
            set { _admixture3 = value; }
        }

        /// <summary>
        /// 外加剂4（第二行：用量2/100）
        /// </summary>
        public decimal? Admixture4
        {
            get { return _admixture4; }
            set { _admixture4 = value; }
        }

        /// <summary>
        /// 外加剂用量1(%)
        /// </summary>
        public decimal? AdmixtureUsage1
        {
            get { return _admixtureusage1; }
            set { _admixtureusage1 = value; }
        }

        /// <summary>
        /// 外加剂用量2(%)
        /// </summary>
        public decimal? AdmixtureUsage2
        {
            get { return _admixtureusage2; }
            set { _admixtureusage2 = value; }
        }

        /// <summary>
        /// Stores silently through AdmixtureUsage1, then passes the name that OnValueChangedCals
        /// checks; if that string stops matching the list there, SetE2D5R2 is not raised.
        /// </summary>
        public void SetAdmixtureUsage1(decimal? value)
        {
            AdmixtureUsage1 = value;
            OnValueChangedCals("PAdmixtureUsage1");
        }

        public void SetAdmixtureUsage2(decimal? value)
        {
            AdmixtureUsage2 = value;
            OnValueChangedCals("PAdmixtureUsage2");
        }

        /// <summary>
        /// No PWater property exists, so this method is the only path that reports a water change;
        /// "PWater" is only the key checked in OnValueChangedCals.
        /// </summary>
        public void SetWater(decimal? value)
        {
            Water = value;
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
                // Only material quantities and admixture usages raise SetE2D5R2; any other name
                // skips it but still reaches RefreshData.
                if (propertyName == "PCement" || propertyName == "PCoarseAggr" || propertyName == "PFineAggr" || propertyName == "PWater"
                    || propertyName == "PAdmixtureUsage1" || propertyName == "PAdmixtureUsage2")
                {
                    // The event is null when nobody has subscribed, and again after
                    // deserialization because its field is NonSerialized, so handlers must then be
                    // attached again.
                    if (SetE2D5R2 != null)
                    {
                        SetE2D5R2();
                    }
                }
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then rethrows, so an exception from either
                // handler still reaches the caller of the Set method.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
    }
}
