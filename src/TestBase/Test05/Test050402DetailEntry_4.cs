/*
 * Keeps the inputs of one mortar mix design and derives two values from them: the trial strength
 * PrepStrth, computed as design strength plus 0.645 times Smortar, and the calculated cement
 * content per cubic metre, CalcUnitCementUsage. Setting MortarDesignStrth, CementStrthGrade or
 * CementCmprStrth, directly or through the Set methods, calls OnValueChangedCals with that name,
 * and that method recomputes the dependent values; the other setters only raise OnPropertyChanged.
 * Each new PrepStrth is copied into row 0 of DetailList2, and each new CalcUnitCementUsage fills
 * the Cement of rows 0 to 2 of DetailList1 through InitDetailList1. Both lists must be assigned,
 * with enough rows, before these setters run.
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
	public class Test050402DetailEntry_4 : BaseEntry
	{
		/// <summary>
		/// Fields start null or zero and both lists start null, so DetailList1 and DetailList2 must
		/// be assigned before PrepStrth or CalcUnitCementUsage is set.
		/// </summary>
		public Test050402DetailEntry_4(){}


        #region Model
		/// <summary>
		/// The numeric inputs are nullable; a null in any input a formula needs makes that formula
		/// store null.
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
        ///砂浆设计强度(MPa)
        /// </summary>
        public decimal? MortarDesignStrth
        {
            set 
            {
                _mortardesignstrth = value;
                // Calls OnValueChangedCals, which recomputes PrepStrth from this value and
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
                // Read only by the grade-based cement formula, used while CementCmprStrth is null.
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
                // Any non-null value makes the cement content come from this measured strength
                // instead of the grade; null restores the grade-based formula.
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
                // Only OnPropertyChanged is called here, not OnValueChangedCals.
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
                OnPropertyChanged("PrepStrth");

                // Writes the value, null included, into row 0 of DetailList2; an empty or null
                // list makes this line throw.
                this.DetailList2[0].PrepStrth = PrepStrth;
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
                OnPropertyChanged("CalcUnitCementUsage");

                // Called on every assignment, so the DetailList1 cement amounts track this value
                // and are cleared when it is null.
                this.InitDetailList1();
            }
            get { return _calcunitcementusage; }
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
        /// Rows 0, 1 and 2 receive the lower, middle and upper cement amounts from InitDetailList1.
        /// </summary>
        private List<Test050402DetailList_1> detailList1;
        public List<Test050402DetailList_1> DetailList1
        {
            get { return this.detailList1; }
            set { this.detailList1 = value; }
        }


        /// <summary>
        /// Only row 0 is written, from the PrepStrth setter.
        /// </summary>
        private List<Test050402DetailList_2> detailList2;
        public List<Test050402DetailList_2> DetailList2
        {
            get { return detailList2; }
            set { detailList2 = value; }
        }
        #endregion Model

        /// <summary>
        /// 字段值发生变化的时候,重新计算相关的其他值
        /// </summary>
        public override void OnValueChangedCals(string PropertyName)
        {
            // The base recalculation runs before this class derives PrepStrth and the cement
            // content.
            base.OnValueChangedCals(PropertyName);

            #region 试配强度(PrepStrth)
            // PrepStrth is MortarDesignStrth plus 0.645 × Smortar; for example, 10 and 2.5 give 10
            // + 1.6125 = 11.6125, which is passed to RoundNumeric with 1 digit. A null in either
            // input clears PrepStrth.
            if (PropertyName == "MortarDesignStrth" || PropertyName == "Smortar")
            {
                if (this.MortarDesignStrth != null && this.Smortar != null)
                {
                    this.PrepStrth = Utlity.DataConvert.RoundNumeric(this.MortarDesignStrth.Value + (0.645M * this.Smortar.Value), 1);
                }
                else
                {
                    PrepStrth = null;
                }
            }
            #endregion
            #region 每立方米砂浆水泥计算用量(CalcUnitCementUsage)
            // Any input of the cement formulas being reported triggers a recalculation; the choice
            // of formula depends on whether CementCmprStrth is set.
            if (PropertyName == "CementCmprStrth" || PropertyName == "CementStrthGrade" || PropertyName == "CoefExtra" || PropertyName == "PrepStrth" || PropertyName == "CoefChar1" || PropertyName == "CoefChar2")
            {
                // Grade-based formula: 1000 × (PrepStrth − CoefChar2) / (CoefChar1 × grade value ×
                // CoefExtra). For example, PrepStrth 11.6, CoefChar2 −10, CoefChar1 2, grade
                // "32.5" and CoefExtra 1 give 21600 / 65 ≈ 332.31 before RoundNumeric with 0
                // digits. The grade is parsed for the zero test and again for the division.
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
            // Measured-strength formula, run only while CementCmprStrth is present; it replaces
            // grade × CoefExtra, so those two inputs are not among its trigger names.
            if (this.CementCmprStrth != null && (PropertyName == "CementCmprStrth" || PropertyName == "PrepStrth" || PropertyName == "CoefChar1" || PropertyName == "CoefChar2"))
            {
                // A missing input, or a zero product of CoefChar1 and CementCmprStrth, stores null
                // rather than dividing.
                if (this.CementCmprStrth != null && this.PrepStrth != null && this.CoefChar1 != null && this.CoefChar2 != null && this.CoefChar1.Value * this.CementCmprStrth.Value != 0)
                {
                    // For example, PrepStrth 11.6, CoefChar2 −10, CoefChar1 2 and CementCmprStrth
                    // 40 give 21600 / 80 = 270 before RoundNumeric with 0 digits.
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

            // The argument must be non-null, since IndexOf is called on it; the only caller here
            // tests for null first. Any R in the text removes the last character, so "42.5R"
            // becomes "42.5".
            if (cementStrthGrade.IndexOf("R") >= 0)
            {
                cementStrthGrade = cementStrthGrade.Substring(0, cementStrthGrade.Length - 1);
            }

            // Convert.ToDecimal parses with the current culture and throws FormatException for
            // non-numeric text, an empty string included.
            cementStrthGradeValue = Convert.ToDecimal(cementStrthGrade);

            return cementStrthGradeValue;
        }

        /// <summary>
        /// The Set methods assign through the properties, so the matching recalculation still runs.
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


        #region 初始化DetailList1
        public void InitDetailList1()
        {
            if (this.CalcUnitCementUsage != null)
            {
                // The three rows get 90 %, 100 % and 110 % of the usage; for example, 332 gives
                // 298.8, 332 and 365.2, with the outer two passed to RoundNumeric with 0 digits.
                this.DetailList1[0].Cement = Utlity.DataConvert.RoundNumeric(this.CalcUnitCementUsage.Value * 0.9M, 0);
                this.DetailList1[1].Cement = this.CalcUnitCementUsage;
                this.DetailList1[2].Cement = Utlity.DataConvert.RoundNumeric(this.CalcUnitCementUsage.Value * 1.1M, 0);
            }
            else
            {
                // A null usage clears all three rows, which must still exist.
                this.DetailList1[0].Cement = null;
                this.DetailList1[1].Cement = null;
                this.DetailList1[2].Cement = null;
            }
        }
        #endregion
    }
}
