/*
 * Keeps a specimen record's two binder dose readings and their mean, and recomputes the mean
 * whenever either P-prefixed dose is set. Each value has a plain property and a P-prefixed
 * property over the same field. Only the P-prefixed setters call OnValueChangedCals, which
 * averages the two doses and writes the result back through PAvgBinderDose. CheckIsNull flags a
 * record in which neither dose was entered.
 */
using System;
using System.Collections.Generic;
using Test.Model;
using Utlity;

namespace Entry.TestBase.Test07
{
    /// <summary>
    /// 试件记录实体_力学指标
    /// </summary>
    [Serializable]
    public class Test070302DetailEntry : BaseEntry
    {
        public const int DEATIL_MAX_COUNT = 10;

        private int? _testserial;
        private decimal? _binderdose1;
        private decimal? _binderdose2;
        private decimal? _avgbinderdose;

        #region Property

        /// <summary>
        /// 材料试验序号
        /// </summary>
        public int? TestSerial
        {
            get { return _testserial; }
            set
            {
                _testserial = value;
            }
        }

        /// <summary>
        /// 沥青用量1
        /// </summary>
        public decimal? BinderDose1
        {
            get { return _binderdose1; }
            set
            {
                _binderdose1 = value;
            }
        }

        /// <summary>
        /// 沥青用量2
        /// </summary>
        public decimal? BinderDose2
        {
            get { return _binderdose2; }
            set
            {
                _binderdose2 = value;
            }
        }

        /// <summary>
        /// 沥青用量均值
        /// </summary>
        public decimal? AvgBinderDose
        {
            get { return _avgbinderdose; }
            set
            {
                _avgbinderdose = value;
            }
        }

        /// <summary>
        /// 沥青用量1
        /// </summary>
        public decimal? PBinderDose1
        {
            get { return _binderdose1; }
            set
            {
                _binderdose1 = value;
                // Writes the same field as BinderDose1 and then starts the average recalculation.
                // Setting BinderDose1 stores the value without recalculating.
                OnValueChangedCals("PBinderDose1");
            }
        }

        /// <summary>
        /// 沥青用量2
        /// </summary>
        public decimal? PBinderDose2
        {
            get { return _binderdose2; }
            set
            {
                _binderdose2 = value;
                OnValueChangedCals("PBinderDose2");
            }
        }

        /// <summary>
        /// 沥青用量均值
        /// </summary>
        public decimal? PAvgBinderDose
        {
            get { return _avgbinderdose; }
            set
            {
                _avgbinderdose = value;
                // OnValueChangedCals does not match this name, so writing the average from there
                // does not start another recalculation.
                OnValueChangedCals("PAvgBinderDose");
            }
        }
        #endregion
        #region Method

        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (propertyName == "PBinderDose1" || propertyName == "PBinderDose2")
            {
                // A blank dose is passed in as null, and TestCalculate.GetAve decides how it
                // counts toward the mean.
                var temp = new List<decimal?> { PBinderDose1, PBinderDose2 };
                var avgData = TestCalculate.GetAve(temp);

                // The mean is rounded to one decimal place, and a null mean clears the stored
                // average. For example, doses 4.8 and 5.0 give a mean of 4.9, which is stored
                // unchanged.
                PAvgBinderDose = avgData.HasValue ? DataConvert.RoundNumeric(avgData.Value, 1) : null;
            }
        }

        /// <summary>
        /// 检查是否为空试验
        /// </summary>
        /// <returns>False=正常记录,True=空试验记录</returns>
        public bool CheckIsNull()
        {
            // Returns true only when both doses are blank. The stored average is not consulted, so
            // a record with just one dose counts as a real record.
            if (PBinderDose1.HasValue == false && PBinderDose2.HasValue == false)
            {
                return true;
            }

            return false;
        }

        #endregion

    }
}
