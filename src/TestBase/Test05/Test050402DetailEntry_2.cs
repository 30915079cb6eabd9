/*
 * Keeps the inputs of one mortar mix design and derives two values from them: the trial strength
 * PrepStrth and the calculated cement content per cubic metre, CalcUnitCementUsage. Setting
 * MortarDesignStrth, CementStrthGrade or CementCmprStrth, directly or through the Set methods,
 * calls OnValueChangedCals with that property's name, and that method recomputes whichever derived
 * value depends on it. The other setters only raise OnPropertyChanged. Each new PrepStrth is
 * copied into row 0 of DetailList2, and each new CalcUnitCementUsage is spread over rows 0 to 2 of
 * DetailList1 by InitDetailList1. Both lists must therefore be assigned, and long enough, before a
 * recalculating setter runs.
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
	public class Test050402DetailEntry_2 : BaseEntry
	{
		/// <summary>
		/// Every field starts null or zero and both lists start null, so DetailList1 and
		/// DetailList2 have to be assigned before PrepStrth or CalcUnitCementUsage is set.
		/// </summary>
		public Test050402DetailEntry_2(){}


        #region Model
		/// <summary>
		/// The numeric inputs are nullable; if any input a formula needs is null, that formula
		/// stores null instead of a number.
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
                // Calls OnValueChangedCals with this name, which recomputes PrepStrth from this
                // value and Smortar.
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
                // Read only by the grade-based cement formula, which applies while CementCmprStrth
                // is null; GetCementStrthGradeValue turns this text into a number.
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
                // A non-null value here selects the measured-strength cement formula; setting it
                // back to null makes OnValueChangedCals fall back to the grade-based one.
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
                // This setter calls OnPropertyChanged, not OnValueChangedCals.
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

                // Copies the new value, null included, into row 0 of DetailList2; the list must
                // hold at least one row or the indexer throws.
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

                // Runs on every assignment, so the cement column of DetailList1 always follows
                // this value, and a null clears it.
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
        /// InitDetailList1 writes Cement on rows 0, 1 and 2, which hold the lower, middle and upper
        /// amounts.
        /// </summary>
        private List<Test050402DetailList_1> detailList1;
        public List<Test050402DetailList_1> DetailList1
        {
            get { return this.detailList1; }
            set { this.detailList1 = value; }
        }


        /// <summary>
        /// Row 0 receives each new PrepStrth from that property's setter.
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
            // The base recalculation runs before this class derives its own values.
            base.OnValueChangedCals(PropertyName);

            #region 试配强度(PrepStrth)
            // PrepStrth is MortarDesignStrth times Smortar; for example, 10 and 1.15 give 11.5,
            // which is passed to RoundNumeric with 1 digit. A null in either input clears
            // PrepStrth.
            if (PropertyName == "MortarDesignStrth" || PropertyName == "Smortar")
            {
                if (this.MortarDesignStrth != null && this.Smortar != null)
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
            // Any input of the cement formulas being reported triggers a recalculation; which
            // formula applies depends on whether a measured CementCmprStrth is set.
            if (PropertyName == "CementCmprStrth" || PropertyName == "CementStrthGrade" || PropertyName == "CoefExtra" || PropertyName == "PrepStrth" || PropertyName == "CoefChar1" || PropertyName == "CoefChar2")
            {
                // Grade-based formula: 1000 × (PrepStrth − CoefChar2) / (CoefChar1 × grade value ×
                // CoefExtra). For example, PrepStrth 11.5, CoefChar2 −10, CoefChar1 2, grade
                // "32.5" and CoefExtra 1 give 21500 / 65 ≈ 330.77 before RoundNumeric with 0
                // digits. The grade is parsed twice, once for the zero test and once for the
                // division, and only after its null test.
                if (this.CementCmprStrth == null)
                {
                    // A zero divisor is excluded here to avoid division by zero.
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
            // Measured-strength formula, run only while CementCmprStrth is present; that value
            // takes the place of grade × CoefExtra, so those two inputs are not among its trigger
            // names.
            if (this.CementCmprStrth != null && (PropertyName == "CementCmprStrth" || PropertyName == "PrepStrth" || PropertyName == "CoefChar1" || PropertyName == "CoefChar2"))
            {
                // A missing input, or a zero product of CoefChar1 and CementCmprStrth, stores null
                // instead of dividing.
                if (this.CementCmprStrth != null && this.PrepStrth != null && this.CoefChar1 != null && this.CoefChar2 != null && this.CoefChar1.Value * this.CementCmprStrth.Value != 0)
                {
                    // For example, PrepStrth 11.5, CoefChar2 −10, CoefChar1 2 and CementCmprStrth
                    // 40 give 21500 / 80 = 268.75 before RoundNumeric with 0 digits.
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

            // A null or empty grade yields null.
            if (string.IsNullOrEmpty(cementStrthGrade))
            {
                return null;
            }

            // If the grade contains an R anywhere, the last character is removed, so "42.5R"
            // becomes "42.5".
            if (cementStrthGrade.IndexOf("R") >= 0)
            {
                cementStrthGrade = cementStrthGrade.Substring(0, cementStrthGrade.Length - 1);
            }

            // Convert.ToDecimal parses with the current culture and throws FormatException for
            // text that is not a number.
            cementStrthGradeValue = Convert.ToDecimal(cementStrthGrade);

            return cementStrthGradeValue;
        }

        /// <summary>
        /// The Set methods assign through the properties, so the same recalculation runs as for a
        /// direct property set.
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
            // The three rows get 90 %, 100 % and 110 % of the calculated usage; for example, 331
            // gives 297.9, 331 and 364.1, with the outer two passed to RoundNumeric with 0 digits.
            if (this.CalcUnitCementUsage != null)
            {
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
