/*
 * Holds two parallel bulk density measurements, each from a tube volume, an empty tube mass and a
 * tube-plus-sand mass, and derives bulk density for each as (filled mass minus tube mass) divided
 * by volume, rounded to 3 places. Each value has two properties over one field: a plain one that
 * only stores, and a P-prefixed one that also calls OnPropertyChanged with its own name.
 * OnValueChangedCals reacts to those P names, recomputing PdStack1 or PdStack2, and reports a
 * density change through the SetExpaRate delegate if one is attached.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test02
{
    [Serializable]
    public class Test022201DetailEntry1 : BaseEntry
    {
        /// <summary>
        /// The plain properties share backing fields with the P-prefixed ones below but raise
        /// nothing, so writing through them does not reach the names OnValueChangedCals checks.
        /// </summary>
        private decimal? _vtube1;
        public decimal? Vtube1 {
            set { this._vtube1 = value; }
            get { return this._vtube1; }
        }

        private decimal? _mtube1;
        public decimal? mTube1 {
            set { this._mtube1 = value; }
            get { return this._mtube1; }
        }

        private decimal? _mtubestacksand1;
        public decimal? mTubeStackSand1 {
            set { this._mtubestacksand1 = value; }
            get { return this._mtubestacksand1; }
        }

        private decimal? _dstack1;
        public decimal? dStack1 {
            set { this._dstack1 = value; }
            get { return this._dstack1; }
        }

        private decimal? _vtube2;
        public decimal? Vtube2 {
            set { this._vtube2 = value; }
            get { return this._vtube2; }
        }

        private decimal? _mtube2;
        public decimal? mTube2 {
            set { this._mtube2 = value; }
            get { return this._mtube2; }
        }

        private decimal? _mtubestacksand2;
        public decimal? mTubeStackSand2 {
            set { this._mtubestacksand2 = value; }
            get { return this._mtubestacksand2; }
        }

        private decimal? _dstack2;
        public decimal? dStack2 {
            set { this._dstack2 = value; }
            get { return this._dstack2; }
        }


        #region 属性定义
        /// <summary>
        /// Vtube1
        /// </summary>
        public decimal? PVtube1
        {
            set { this._vtube1 = value; this.OnPropertyChanged("PVtube1"); }
            get { return this._vtube1; }
        }

        /// <summary>
        /// mTube1
        /// </summary>
        public decimal? PmTube1
        {
            set { this._mtube1 = value; this.OnPropertyChanged("PmTube1"); }
            get { return this._mtube1; }
        }

        /// <summary>
        /// mTubeStackSand1
        /// </summary>
        public decimal? PmTubeStackSand1
        {
            set { this._mtubestacksand1 = value; this.OnPropertyChanged("PmTubeStackSand1"); }
            get { return this._mtubestacksand1; }
        }

        /// <summary>
        /// 堆积密度
        /// </summary>
        public decimal? PdStack1
        {
            set { this._dstack1 = value; this.OnPropertyChanged("PdStack1"); }
            get { return this._dstack1; }
        }

        /// <summary>
        /// Vtube2
        /// </summary>
        public decimal? PVtube2
        {
            set { this._vtube2 = value; this.OnPropertyChanged("PVtube2"); }
            get { return this._vtube2; }
        }

        /// <summary>
        /// mTube2
        /// </summary>
        public decimal? PmTube2
        {
            set { this._mtube2 = value; this.OnPropertyChanged("PmTube2"); }
            get { return this._mtube2; }
        }

        /// <summary>
        /// mTubeStackSand2
        /// </summary>
        public decimal? PmTubeStackSand2
        {
            set { this._mtubestacksand2 = value; this.OnPropertyChanged("PmTubeStackSand2"); }
            get { return this._mtubestacksand2; }
        }

        /// <summary>
        /// 堆积密度
        /// </summary>
        public decimal? PdStack2
        {
            set { this._dstack2 = value; this.OnPropertyChanged("PdStack2"); }
            get { return this._dstack2; }
        }
        #endregion

        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);

            // Only a change to one of the three inputs of set 1 recomputes PdStack1; other names
            // leave it as it is.
            if (propertyName == "PmTubeStackSand1" || propertyName == "PmTube1" || propertyName == "PVtube1")
            {
                // All three inputs must be present and the volume non-zero, which keeps GetdStack
                // from dividing by zero. Example: 3.2, 1.8 and 0.9 give 1.4 / 0.9 = 1.5555…, then
                // rounded to 3 places.
                if (this.PmTubeStackSand1 != null && this.PmTube1 != null && this.PVtube1 != null && this.PVtube1 != 0)
                {
                    //堆积密度 = （单位筒堆积骨料质量 - 单位筒质量）/筒容积
                    this.PdStack1 = DataConvert.RoundNumeric(GetdStack(this.PmTubeStackSand1.Value, this.PmTube1.Value, this.PVtube1.Value), 3);
                }
                else
                {
                    // A missing input or zero volume clears the density instead of leaving a value
                    // computed from older inputs.
                    this.PdStack1 = null;
                }
            }

            // Set 2 follows the same rule independently, so the two densities can be filled at
            // different times.
            if (propertyName == "PmTubeStackSand2" || propertyName == "PmTube2" || propertyName == "PVtube2")
            {
                if (this.PmTubeStackSand2 != null && this.PmTube2 != null && this.PVtube2 != null && this.PVtube2 != 0)
                {
                    //堆积密度 = （单位筒堆积骨料质量 - 单位筒质量）/筒容积
                    this.PdStack2 = DataConvert.RoundNumeric(GetdStack(this.PmTubeStackSand2.Value, this.PmTube2.Value, this.PVtube2.Value), 3);
                }
                else
                {
                    this.PdStack2 = null;
                }
            }

            // Density changes are passed on rather than computed further here; the name tells the
            // receiver which of the two changed.
            if (propertyName == "PdStack1" || propertyName == "PdStack2")
            {
                // With no delegate attached the change is simply not reported.
                if (this.SetExpaRate != null)
                {
                    SetExpaRate(propertyName);
                }
            }
        }

        public delegate void Test022201SetExpaRate(string PropertyName);
        /// <summary>
        /// Public delegate field assigned directly; assigning again replaces any earlier receiver,
        /// and it is called with PdStack1 or PdStack2.
        /// </summary>
        public Test022201SetExpaRate SetExpaRate;

        #region 计算函数

        /// <summary>
        /// 堆积密度 = （单位筒堆积骨料质量 - 单位筒质量）/筒容积
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetdStack = (arg1, arg2, arg3) => { return (arg1 - arg2) / arg3; };

        #endregion

    }
}
