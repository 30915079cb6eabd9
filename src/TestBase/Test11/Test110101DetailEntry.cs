/*
 * A detail row for the connector tensile test that turns load and cross-sectional area into
 * strength. OnValueChangedCals recomputes the proportional-load strength when Area or FpLoad is
 * named. It recomputes the maximum-force strength when Area or MaxForceLoad is named. Only the
 * Area setter calls OnValueChangedCals directly; the other setters call OnPropertyChanged.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test11
{
    /// <summary>
    /// 连接器拉伸试验明细
    /// </summary>
    [Serializable]
    public class Test110101DetailEntry : BaseEntry
    {
        private decimal? _area;
        public decimal? Area
        {
            get { return _area; }
            // Goes through OnValueChangedCals rather than OnPropertyChanged, so a change of area
            // recomputes both strengths.
            set { _area = value; OnValueChangedCals("Area"); }
        }

        private decimal? _gauge;
        public decimal? Gauge
        {
            get { return _gauge; }
            set { _gauge = value; OnPropertyChanged("Gauge"); }
        }

        private decimal? _fpload;
        public decimal? FpLoad
        {
            get { return _fpload; }
            set { _fpload = value; OnPropertyChanged("FpLoad"); }
        }

        private decimal? _fpstrth;
        public decimal? FpStrth
        {
            get { return _fpstrth; }
            set { _fpstrth = value; OnPropertyChanged("FpStrth"); }
        }

        private decimal? _maxforceload;
        public decimal? MaxForceLoad
        {
            get { return _maxforceload; }
            set { _maxforceload = value; OnPropertyChanged("MaxForceLoad"); }
        }

        private decimal? _maxforcestrth;
        public decimal? MaxForceStrth
        {
            get { return _maxforcestrth; }
            set { _maxforcestrth = value; OnPropertyChanged("MaxForceStrth"); }
        }

        private decimal? _maxforceelonrate;
        public decimal? MaxForceElonRate
        {
            get { return _maxforceelonrate; }
            set { _maxforceelonrate = value; OnPropertyChanged("MaxForceElonRate"); }
        }

        private decimal? _e;
        public decimal? E
        {
            get { return _e; }
            set { _e = value; OnPropertyChanged("E"); }
        }

        public override void OnValueChangedCals(string propertyName)
        {
            // Base handling runs before the strength calculations.
            base.OnValueChangedCals(propertyName);

            #region 计算强度
            if (propertyName == "Area" || propertyName == "FpLoad")
            {
                if (Area != null && FpLoad != null && Area != 0)
                {
                    // Load is multiplied by 1000 before dividing by area and rounded to zero
                    // decimals. For example, FpLoad 100 and Area 50 give 100 × 1000 / 50 = 2000.
                    FpStrth = ((FpLoad.Value * 1000) / Area.Value).RoundNumeric(0);
                }
                else
                {
                    // A missing load, a missing area or an area of zero clears the strength
                    // instead of dividing by zero.
                    FpStrth = null;
                }
            }

            if (propertyName == "Area" || propertyName == "MaxForceLoad")
            {
                if (Area != null && MaxForceLoad != null && Area != 0)
                {
                    // Same rule as above for maximum force. For example, MaxForceLoad 150 and Area
                    // 50 give 3000.
                    MaxForceStrth = ((MaxForceLoad.Value * 1000) / Area.Value).RoundNumeric(0);
                }
                else
                {
                    MaxForceStrth = null;
                }
            }
            #endregion
        }
    }
}
