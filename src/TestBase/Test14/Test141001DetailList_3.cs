/*
 * Holds one row of slope measurements and keeps two derived values current. Every property setter
 * passes its own name to OnValueChangedCals, which recomputes ActualSlope from the elevations and
 * width, then DiffSlope from the actual and design slopes. Because the derived properties go
 * through the same setters, one input change cascades through both steps. The cascade ends by
 * raising RefreshData, which Test141001DetailEntry_3 subscribes with its own callback when it
 * creates rows.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test14
{
    [Serializable]
    public class Test141001DetailList_3 : BaseEntry
    {
        /// <summary>
        /// The backing delegate is NonSerialized, so subscriptions are lost on deserialization and
        /// must be attached again.
        /// </summary>
        [field: NonSerialized]
        public event Test141001EntryRefreshData RefreshData;

        #region 声明变量
        private int? _testserial;
        private string _stake;
        private string _side;
        private decimal? _centralelevation;
        private decimal? _edgeelevation;
        private decimal? _width;
        private decimal? _designslope;
        private decimal? _actualslope;
        private decimal? _diffslope;
        #endregion

        #region 所有属性
        public int? TestSerial
        {
            get { return _testserial; }
            set
            {
                _testserial = value;
                OnValueChangedCals("TestSerial");
            }
        }
        public string Stake
        {
            get { return _stake; }
            set
            {
                _stake = value;
                OnValueChangedCals("Stake");
            }
        }
        public string Side
        {
            get { return _side; }
            set
            {
                _side = value;
                OnValueChangedCals("Side");
            }
        }
        public decimal? CentralElevation
        {
            get { return _centralelevation; }
            set
            {
                _centralelevation = value;
                OnValueChangedCals("CentralElevation");
            }
        }
        public decimal? EdgeElevation
        {
            get { return _edgeelevation; }
            set
            {
                _edgeelevation = value;
                OnValueChangedCals("EdgeElevation");
            }
        }
        public decimal? Width
        {
            get { return _width; }
            set
            {
                _width = value;
                OnValueChangedCals("Width");
            }
        }
        public decimal? DesignSlope
        {
            get { return _designslope; }
            set
            {
                _designslope = value;
                OnValueChangedCals("DesignSlope");
            }
        }
        public decimal? ActualSlope
        {
            get { return _actualslope; }
            set
            {
                _actualslope = value;
                OnValueChangedCals("ActualSlope");
            }
        }
        public decimal? DiffSlope
        {
            get { return _diffslope; }
            set
            {
                _diffslope = value;
                OnValueChangedCals("DiffSlope");
            }
        }
        #endregion

        #region 自动计算功能
        /// <summary>
        /// Example: central 10.50, edge 10.44 and width 3 give (0.06 / 3) * 1000 = 20.0 for
        /// ActualSlope. Its setter re-enters this method, so with DesignSlope 18, DiffSlope becomes
        /// 2. That setter re-enters once more and raises RefreshData.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {

            base.OnValueChangedCals(propertyName);

            if (propertyName == "CentralElevation" || propertyName == "EdgeElevation" || propertyName == "Width")
            {
                // A width of 0 counts as a missing value, which keeps the decimal division from
                // throwing DivideByZeroException. Any missing input clears ActualSlope, and that
                // null then clears DiffSlope too.
                if (this.CentralElevation != null && this.EdgeElevation != null &&
                    this.Width != null && this.Width != 0)
                {
                    this.ActualSlope = DataConvert.RoundNumeric((this.CentralElevation.Value - this.EdgeElevation.Value) / this.Width.Value * 1000, 1);
                }
                else
                {
                    this.ActualSlope = null;
                }
            }

            if (propertyName == "ActualSlope" || propertyName == "DesignSlope")
            {
                if (this.DesignSlope != null && this.ActualSlope != null)
                {
                    this.DiffSlope = DataConvert.RoundNumeric(this.ActualSlope.Value - this.DesignSlope.Value, 0);
                }
                else
                {
                    this.DiffSlope = null;
                }
            }

            // Raised only when DiffSlope is assigned. That happens on every ActualSlope or
            // DesignSlope change, including when DiffSlope is set to null.
            if (propertyName == "DiffSlope")
            {
                if (RefreshData != null)
                {
                    RefreshData();
                };
            }
        }
        #endregion

        #region 其它
        /// <summary>
        /// TestSerial is not checked, so a row holding only the serial set by the detail entry
        /// still counts as empty. A row given a non-empty stake by StageList does not.
        /// </summary>
        public bool CheckIsNull()
        {
            if (String.IsNullOrEmpty(Stake) &&
                       String.IsNullOrEmpty(Side) &&
                      CentralElevation == null &&
                      EdgeElevation == null &&
                      Width == null &&
                      DesignSlope == null &&
                      ActualSlope == null &&
                      DiffSlope == null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }
}
