/*
 * Stores one trial-mix row: water-cement ratio, sand rate, water usage, design and measured
 * apparent density and the 28-day strengths. P-prefixed setters write the same fields as the plain
 * properties but also call OnPropertyChanged; OnValueChangedCals passes a density change to
 * SetDesignAndActual listeners with the row itself, then calls RefreshData for any name.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test04
{
    /// <summary>
    /// 体积法试配D4明细（三个水灰比的试拌配合比、表观密度、28d抗压强度）
    /// </summary>
    [Serializable]
    public class Test050401DetailE1D4 : BaseEntry
    {
        /// <summary>
        /// 设计与实测表观密度改变事件
        /// </summary>
        [field: NonSerialized]
        public event Action<Test050401DetailE1D4> SetDesignAndActual;

        /// <summary>
        /// Code and the two strength values have no P-prefixed counterpart, so setting them reports
        /// no change.
        /// </summary>
        private int _code;
        /// <summary>
        /// 序号
        /// </summary>
        public int Code
        {
            get { return _code; }
            set { _code = value; }
        }

        private decimal? _watercementratio;
        /// <summary>
        /// 水灰比
        /// </summary>
        public decimal? WaterCementRatio
        {
            get { return _watercementratio; }
            set { _watercementratio = value; }
        }

        private decimal? _sandrate;
        /// <summary>
        /// 砂率
        /// </summary>
        public decimal? SandRate
        {
            get { return _sandrate; }
            set { _sandrate = value; }
        }

        private decimal? _waterusage;
        /// <summary>
        /// 单位用水量
        /// </summary>
        public decimal? WaterUsage
        {
            get { return _waterusage; }
            set { _waterusage = value; }
        }

        private decimal? _ddesign;
        /// <summary>
        /// 表观密度设计值
        /// </summary>
        public decimal? dDesign
        {
            get { return _ddesign; }
            set { _ddesign = value; }
        }

        /// <summary>
        /// Plain dDesign and dActual write the same fields silently, so loading saved densities
        /// does not fire SetDesignAndActual.
        /// </summary>
        private decimal? _dactual;
        /// <summary>
        /// 表观密度实测值
        /// </summary>
        public decimal? dActual
        {
            get { return _dactual; }
            set { _dactual = value; }
        }

        private decimal? _cmprstrth28actual;
        /// <summary>
        /// 28天抗压强度(实测)
        /// </summary>
        public decimal? CmprStrth28Actual
        {
            get { return _cmprstrth28actual; }
            set { _cmprstrth28actual = value; }
        }

        private decimal? _cmprstrth28calc;
        /// <summary>
        /// 28天抗压强度（换算）
        /// </summary>
        public decimal? CmprStrth28Calc
        {
            get { return _cmprstrth28calc; }
            set { _cmprstrth28calc = value; }
        }

        /// <summary>
        /// 水灰比
        /// </summary>
        public decimal? PWaterCementRatio
        {
            // Ratio, sand rate and water usage report a change, but OnValueChangedCals only
            // refreshes for them; no value in this row is derived from them.
            get { return _watercementratio; }
            set { _watercementratio = value; OnPropertyChanged("PWaterCementRatio"); }
        }

        /// <summary>
        /// 砂率
        /// </summary>
        public decimal? PSandRate
        {
            get { return _sandrate; }
            set { _sandrate = value; OnPropertyChanged("PSandRate"); }
        }

        /// <summary>
        /// 单位用水量
        /// </summary>
        public decimal? PWaterUsage
        {
            get { return _waterusage; }
            set { _waterusage = value; OnPropertyChanged("PWaterUsage"); }
        }

        /// <summary>
        /// 表观密度设计值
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
        /// 属性发生改变导致的计算
        /// </summary>
        /// <param name="propertyName">属性值</param>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // Only the two density names fire the event; passing this lets one handler shared
                // by several rows tell which row changed.
                if (propertyName == "PdDesign" || propertyName == "PdActual")
                {
                    // Without a subscriber the density change only reaches RefreshData below.
                    if (SetDesignAndActual != null)
                    {
                        SetDesignAndActual(this);
                    }
                }
                // Runs for every property name, including those that matched nothing above, so any
                // reported change calls the refresh delegate.
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                // Logged then rethrown, so the error still reaches the code that set the property.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
    }
}
