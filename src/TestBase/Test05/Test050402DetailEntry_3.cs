/*
 * Keeps the inputs of one mortar mix design and derives two values from them: the trial strength
 * PrepStrth, computed as design strength times Smortar, and the calculated cement content per
 * cubic metre, CalcUnitCementUsage. Setting MortarDesignStrth, CementStrthGrade or
 * CementCmprStrth, directly or through the Set methods, calls OnValueChangedCals with the property
 * name, and that method recomputes the derived values that depend on it. All other setters only
 * raise OnPropertyChanged. The cement content comes from the measured cement strength when one is
 * set, and otherwise from the parsed cement grade and CoefExtra. The final unit usages of cement,
 * sand and water, and DetailList3, are only stored; no method here reads or writes them.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test05
{
	/// <summary>
	/// 砂浆配合比设计实体类(Test050402DetailEntry)
	/// </summary>
	[Serializable]
	public class Test050402DetailEntry_3 : BaseEntry
	{
		/// <summary>
		/// Fields start null or zero and DetailList3 stays null; no member of this class indexes a
		/// list, so recalculation works without it being assigned.
		/// </summary>
		public Test050402DetailEntry_3(){}


        #region Model
		/// <summary>
		/// If any input a formula needs is null, OnValueChangedCals stores null for that derived
		/// value.
		/// </summary>
		private decimal? _mortardesignstrth;
		private string _cementstrthgrade;
		private decimal? _cementcmprstrth;
		private decimal? _smortar;
		private decimal? _prepstrth;
		private decimal? _coefextra;
		private decimal? _coefchar1;
		private decimal? _coefchar2;
		private decimal? _calcunitcementusage;
		/// <summary>
		/// These three usages are plain stored values set from outside; OnValueChangedCals neither
		/// reads nor writes them.
		/// </summary>
		private decimal? _unitcementusage;
		private decimal? _unitsandusage;
		private decimal? _unitwaterusage;

        /// <summary>
        ///砂浆设计强度(MPa)
        /// </summary>
        public decimal? MortarDesignStrth
        {
            set
            {
                _mortardesignstrth = value;
                // The recalculation after this set recomputes PrepStrth from this value and
                // Smortar.
                OnValueChangedCals("MortarDesignStrth");
            }
            get { return _mortardesignstrth; }
        }
        /// <summary>
        ///水泥强度等级
        /// </summary>
        public string CementStrthGrade
        {
            set
            {
                _cementstrthgrade = value;
                // Used only by the grade-based cement formula, and only while CementCmprStrth is
                // null.
                OnValueChangedCals("CementStrthGrade");
            }
            get { return _cementstrthgrade; }
        }
        /// <summary>
        ///水泥抗压强度(MPa)
        /// </summary>
        public decimal? CementCmprStrth
        {
            set
            {
                _cementcmprstrth = value;
                // Setting a value switches the cement calculation to the measured-strength
                // formula; null switches it back to the grade-based formula.
                OnValueChangedCals("CementCmprStrth");
            }
            get { return _cementcmprstrth; }
        }
        /// <summary>
        ///试配强度计算参数
        /// </summary>
        public decimal? Smortar
        {
            set
            {
                _smortar = value;
                // Calls OnPropertyChanged only, not OnValueChangedCals.
                OnPropertyChanged("Smortar");
            }
            get { return _smortar; }
        }
        /// <summary>
        ///试配强度(MPa)
        /// </summary>
        public decimal? PrepStrth
        {
            set
            {
                _prepstrth = value;
                // Only stored and announced; no list is updated from this setter.
                OnPropertyChanged("PrepStrth");
            }
            get { return _prepstrth; }
        }
        /// <summary>
        ///水泥强度等级值系数
        /// </summary>
        public decimal? CoefExtra
        {
            set
            {
                _coefextra = value;
                OnPropertyChanged("CoefExtra");
            }
            get { return _coefextra; }
        }
        /// <summary>
        ///经验系数a
        /// </summary>
        public decimal? CoefChar1
        {
            set
            {
                _coefchar1 = value;
                OnPropertyChanged("CoefChar1");
            }
            get { return _coefchar1; }
        }
        /// <summary>
        ///经验系数b
        /// </summary>
        public decimal? CoefChar2
        {
            set
            {
                _coefchar2 = value;
                OnPropertyChanged("CoefChar2");
            }
            get { return _coefchar2; }
        }
        /// <summary>
        ///每立方米砂浆水泥计算用量(kg)
        /// </summary>
        public decimal? CalcUnitCementUsage
        {
            set
            {
                _calcunitcementusage = value;
                // Storing the calculated usage does not change UnitCementUsage; the two remain
                // separate values.
                OnPropertyChanged("CalcUnitCementUsage");
            }
            get { return _calcunitcementusage; }
        }
        /// <summary>
        ///每立方米砂浆水泥用量(kg)
        /// </summary>
        public decimal? UnitCementUsage
        {
            set
            {
                _unitcementusage = value;
                OnPropertyChanged("UnitCementUsage");
            }
            get { return _unitcementusage; }
        }
        /// <summary>
        ///每立方米砂浆砂用量(kg)
        /// </summary>
        public decimal? UnitSandUsage
        {
            set
            {
                _unitsandusage = value;
                OnPropertyChanged("UnitSandUsage");
            }
            get { return _unitsandusage; }
        }
        /// <summary>
        ///每立方米砂浆水用量(kg)
        /// </summary>
        public decimal? UnitWaterUsage
        {
            set
            {
                _unitwaterusage = value;
                OnPropertyChanged("UnitWaterUsage");
            }
            get { return _unitwaterusage; }
        }

        /// <summary>
        ///上载
        /// </summary>
        private int _upload = 0;
        /// <summary>
        ///0:未上载 1已上载,缺省值0未上载
        /// </summary> 
        public int Upload
        {
            set { _upload = value; }
            get { return _upload; }
        }


        /// <summary>
        ///下载
        /// </summary>
        private int _download = 0;
        /// <summary>
        ///0:未下载 1已下载,缺省值0未下载
        /// </summary> 
        public int Download
        {
            set { _download = value; }
            get { return _download; }
        }

        /// <summary>
        /// Held for the caller; nothing in this class reads or fills it.
        /// </summary>
        private List<Test050402DetailList_3> detailList3;
        public List<Test050402DetailList_3> DetailList3
        {
            get { return detailList3; }
            set { detailList3 = value; }
        }
        #endregion Model

        /// <summary>
        /// 字段值发生变化的时候,重新计算相关的其他值
        /// </summary>
        public override void OnValueChangedCals(string PropertyName)
        {
            // The base recalculation runs first, then this class's values.
            base.OnValueChangedCals(PropertyName);

            #region 试配强度(PrepStrth)
            // For example, MortarDesignStrth 7.5 and Smortar 1.2 give 9.0, which is passed to
            // RoundNumeric with 1 digit. A null in either input clears PrepStrth.
            if (PropertyName == "MortarDesignStrth" || PropertyName == "Smortar")
            {
                if (this.MortarDesignStrth != null &&  this.Smortar != null)
                {
                    this.PrepStrth = Utlity.DataConvert.RoundNumeric(this.MortarDesignStrth.Value * this.Smortar.Value, 1);
                }
                else
                {
                    PrepStrth = null;
                }
            }
            #endregion
            #region 每立方米砂浆水泥计算用量(CalcUnitCementUsage)
            // Any input of the cement formulas being reported triggers a recalculation; the branch
            // below is taken only while no measured strength is set.
            if (PropertyName == "CementCmprStrth" || PropertyName == "CementStrthGrade" || PropertyName == "CoefExtra" || PropertyName == "PrepStrth" || PropertyName == "CoefChar1" || PropertyName == "CoefChar2")
            {
                // Grade-based formula: 1000 × (PrepStrth − CoefChar2) / (CoefChar1 × grade value ×
                // CoefExtra). For example, PrepStrth 9, CoefChar2 −10, CoefChar1 2, grade "42.5R"
                // (parsed as 42.5) and CoefExtra 1 give 19000 / 85 ≈ 223.53 before RoundNumeric
                // with 0 digits. The grade is parsed only after the null test passes.
                if (this.CementCmprStrth == null)
                {
                    // A zero divisor is excluded to avoid division by zero.
                    if (this.CementStrthGrade != null && this.CoefExtra != null && this.CoefExtra != 0 && this.PrepStrth != null && this.CoefChar1 != null && this.CoefChar2 != null && this.CoefChar1.Value * GetCementStrthGradeValue(this.CementStrthGrade).Value * this.CoefExtra.Value != 0)
                    {
                        this.CalcUnitCementUsage = Utlity.DataConvert.RoundNumeric((1000 * (this.PrepStrth.Value - this.CoefChar2.Value)) / (this.CoefChar1.Value * GetCementStrthGradeValue(this.CementStrthGrade).Value * this.CoefExtra.Value), 0);
                    }
                    else
                    {
                        this.CalcUnitCementUsage = null;
                    }
                }
            }
            #endregion
            // Measured-strength branch: CementCmprStrth replaces grade × CoefExtra, so
            // CementStrthGrade and CoefExtra are not among its trigger names.
            if (this.CementCmprStrth != null && (PropertyName == "CementCmprStrth" || PropertyName == "PrepStrth" || PropertyName == "CoefChar1" || PropertyName == "CoefChar2"))
            {
                // Null inputs, or a zero product of CoefChar1 and CementCmprStrth, store null
                // instead of dividing.
                if (this.CementCmprStrth != null && this.PrepStrth != null && this.CoefChar1 != null && this.CoefChar2 != null && this.CoefChar1.Value * this.CementCmprStrth.Value != 0)
                {
                    // For example, PrepStrth 9, CoefChar2 −10, CoefChar1 2 and CementCmprStrth 38
                    // give 19000 / 76 = 250 before RoundNumeric with 0 digits.
                    this.CalcUnitCementUsage = Utlity.DataConvert.RoundNumeric((1000 * (this.PrepStrth.Value - this.CoefChar2.Value)) / (this.CoefChar1.Value * this.CementCmprStrth.Value), 0);
                }
                else
                {
                    this.CalcUnitCementUsage = null;
                }
            }
        }


        /// <summary>
        /// 获得水泥强度等级值
        /// </summary>
        public decimal? GetCementStrthGradeValue(string cementStrthGrade)
        {
            decimal? cementStrthGradeValue = 0;

            // The argument must not be null, because IndexOf is called on it; OnValueChangedCals
            // tests CementStrthGrade for null before calling. An R anywhere in the text removes
            // the last character, so "42.5R" becomes "42.5".
            if (cementStrthGrade.IndexOf("R") >= 0)
            {
                cementStrthGrade = cementStrthGrade.Substring(0, cementStrthGrade.Length - 1);
            }

            // Convert.ToDecimal parses with the current culture; text that is not a number,
            // including an empty string, makes it throw FormatException.
            cementStrthGradeValue = Convert.ToDecimal(cementStrthGrade);

            return cementStrthGradeValue;
        }

        /// <summary>
        /// The Set methods go through the properties, so the recalculation for the matching
        /// property runs as well.
        /// </summary>
        public void SetMortarDesignStrth(decimal? value)
        {
            this.MortarDesignStrth = value;
        }

        public void SetCementStrthGrade(string value)
        {
            this.CementStrthGrade = value;
        }

        public void SetCementCmprStrth(decimal? value)
        {
            this.CementCmprStrth = value;
        }
    }
}
