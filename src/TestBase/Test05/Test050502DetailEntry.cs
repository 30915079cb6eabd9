/*
 * Stores two Vebe consistency times for one specimen, their average, and the consistency grade
 * derived from that average. The P-prefixed properties share backing fields with the plain ones
 * but raise OnPropertyChanged. OnValueChangedCals recomputes the average when called for either
 * time and recomputes the grade when called for the average.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test05
{
    /// <summary>
    ///  Test050502 明细实体类
    /// </summary>
    [Serializable]
    public class Test050502DetailEntry : BaseEntry
    {

        #region /// <summary>
        /// 对象的属性
        /// </summary>
        /// <summary>
        /// 维勃稠度秒数1
        /// </summary>
        private decimal? _vebetime1;
        /// <summary>
        /// The plain setters write the same fields as the P properties, without notification or
        /// recalculation.
        /// </summary>
        public decimal? VebeTime1
        {
            set { this._vebetime1 = value; }
            get { return _vebetime1; }
        }
        /// <summary>
        /// 维勃稠度秒数2
        /// </summary>
        private decimal? _vebetime2;
        public decimal? VebeTime2
        {
            set { this._vebetime2 = value; }
            get { return _vebetime2; }
        }
        /// <summary>
        /// 维勃稠度秒数平均值
        /// </summary>
        private decimal? _avgvebetime;
        public decimal? AvgVebeTime
        {
            set { this._avgvebetime = value; }
            get { return _avgvebetime; }
        }
        /// <summary>
        /// 稠度等级
        /// </summary>
        private string _cstcgrade;
        public string CstcGrade
        {
            set { this._cstcgrade = value; }
            get { return _cstcgrade; }
        }
        #endregion

        #region /// <summary>
        /// 页面绑定属性
        /// </summary>
        /// <summary>
        /// 维勃稠度秒数1
        /// </summary>
        public decimal? PVebeTime1
        {
            set
            {
                this._vebetime1 = value;
                OnPropertyChanged(() => PVebeTime1);
            }
            get { return _vebetime1; }
        }
        /// <summary>
        /// 维勃稠度秒数2
        /// </summary>
        public decimal? PVebeTime2
        {
            set { this._vebetime2 = value; OnPropertyChanged(() => PVebeTime2); }
            get { return _vebetime2; }
        }
        /// <summary>
        /// 维勃稠度秒数平均值
        /// </summary>
        public decimal? PAvgVebeTime
        {
            set { this._avgvebetime = value; OnPropertyChanged(() => PAvgVebeTime); }
            get { return _avgvebetime; }
        }
        /// <summary>
        /// 稠度等级
        /// </summary>
        public string PCstcGrade
        {
            set { this._cstcgrade = value; OnPropertyChanged(() => PCstcGrade); }
            get { return _cstcgrade; }
        }
        /// <summary>
        /// The two checks are independent: a call for either time updates PAvgVebeTime, and a call
        /// for PAvgVebeTime updates PCstcGrade.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            decimal? dValue;
            if (propertyName == GetPName(() => PVebeTime1) || propertyName == GetPName(() => PVebeTime2))
            {
                // Example: times of 12 and 14 average to 13, which is rounded with
                // DataConvert.RoundNumeric and stored.
                dValue = TestCalculate.GetAve(new List<decimal?>() { PVebeTime1, PVebeTime2 });

                // A null result from TestCalculate.GetAve clears the stored average instead of
                // being rounded.
                if (dValue == null)
                {
                    dValue = null;
                    PAvgVebeTime = dValue;
                }
                else
                {
                    PAvgVebeTime = DataConvert.RoundNumeric((decimal)dValue);
                }
            }
            if (propertyName == GetPName(() => PAvgVebeTime))
            {
                // A cleared average also clears the grade, so the grade does not outlive the value
                // it came from.
                if (PAvgVebeTime != null)
                {
                    PCstcGrade = GetCstcGrade((decimal)PAvgVebeTime);
                }
                else
                {
                    PCstcGrade = null;
                }
            }


        }
        /// <summary>
        /// 获取稠度迟缓等级
        /// </summary>
        private string GetCstcGrade(decimal vebeTime)
        {
            // Thresholds in seconds: 31 or more, 21 to 30, 11 to 20, 5 to 10, and 4 or less select
            // the first five grades in that order. An average of 13 falls in the 11 to 20 branch.
            string grade = string.Empty;
            if (vebeTime >= 31)
            {
                grade = CONTENT_CstcGrade[(int) Enum_CstcGrade.特干硬];
            }
            else if (vebeTime >= 21 && vebeTime <= 30)
            {
                grade = CONTENT_CstcGrade[(int) Enum_CstcGrade.很干稠];
            }
            else if (vebeTime >= 11 && vebeTime <= 20)
            {
                grade = CONTENT_CstcGrade[(int) Enum_CstcGrade.干稠];
            }
            else if (vebeTime >= 5 && vebeTime <= 10)
            {
                grade = CONTENT_CstcGrade[(int) Enum_CstcGrade.低塑];
            }
            else if (vebeTime <= 4)
            {
                grade = CONTENT_CstcGrade[(int) Enum_CstcGrade.塑性];
            }
            return grade;
        }
        /// <summary>
        /// Indexed by the integer value of Enum_CstcGrade, so the order of these strings must match
        /// that enum's order.
        /// </summary>
        private readonly string[] CONTENT_CstcGrade =
        {
       "特干硬",
           "很干稠",
           "干稠",
           "低塑",
           "塑性",
           "流态"
        };
        #endregion
    }
}
